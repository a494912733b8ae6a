/*
 * Component for one summary attribute row: it shows a localized name and an icon, and exposes its
 * value text and attribute type so other code can find the row and fill in the value.
 */
using ElleLia.VF.Settlement.Summary.Data;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryAttributeController : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _nameElement;

        [SerializeField]
        private TextMeshProUGUI _valueElement;

        [SerializeField]
        private UnityEngine.UI.Image _imageElement;

        [SerializeField]
        private SettlementSummaryAttributeType _type;

        [SerializeField]
        private Sprite _iconAsset;
        
        [SerializeField]
        private LocalizedString _localizedName;

        public TextMeshProUGUI Value => _valueElement;
        public SettlementSummaryAttributeType Type => _type;

        /// <summary>
        /// Resolves the localized name once and synchronously, so a later change of locale is not
        /// reflected until this is called again.
        /// </summary>
        public void Initialize()
        {
            _nameElement.text = _localizedName.GetLocalizedString();
            _imageElement.sprite = _iconAsset;
        }

        private void AssignElementName()
        {
        }
    }
}
