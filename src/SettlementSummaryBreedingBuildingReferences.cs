/*
 * Components holding editor-assigned references for breeding building list entries. The first type
 * covers a row's button, name, owned amount, required food text and icon, and a production
 * element. The second covers one product's amount text and icon.
 */
using ElleLia.Core.UI.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryBreedingBuildingReferences : MonoBehaviour
    {
        [SerializeField]
        private Button _button;

        [SerializeField]
        private TextMeshProUGUI _name;

        [SerializeField]
        private TextMeshProUGUI _ownedAmount;

        [SerializeField]
        private TextMeshProUGUI _requiredFood;
        
        [SerializeField]
        private Image _requiredFoodIcon;
        
        [SerializeField]
        private UiElement _production;

        public Button Button => _button;
        public TextMeshProUGUI Name => _name;
        public TextMeshProUGUI OwnedAmount => _ownedAmount;
        public TextMeshProUGUI RequiredFood => _requiredFood;
        public Image RequiredFoodIcon => _requiredFoodIcon;
        public UiElement Production => _production;
    }
    
    /// <summary>
    /// A separate component type, so each product entry carries its own amount and icon references
    /// independent of the building row.
    /// </summary>
    public class SettlementSummaryBreedingBuildingReferencesProduct : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _productAmount;
        
        [SerializeField]
        private Image _productIcon;
        
        public TextMeshProUGUI ProductAmount => _productAmount;
        public Image ProductIcon => _productIcon;
    }
}
