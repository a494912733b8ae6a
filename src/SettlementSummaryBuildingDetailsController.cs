/*
 * Component holding a title text, a UI element and an editor-set list of construction types for
 * one building details section.
 */
using System.Collections.Generic;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Construction.Data;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryBuildingDetailsController : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _title;

        [SerializeField]
        private UiElement _element;

        public TextMeshProUGUI Title => _title;
        public UiElement Element => _element;
        /// <summary>
        /// Returns the serialized list itself, so a caller that adds or removes entries changes
        /// this component's list.
        /// </summary>
        public List<ConstructionTypeSO> ConstructionType => _constructionTypes;

        [SerializeField]
        private List<ConstructionTypeSO> _constructionTypes = new List<ConstructionTypeSO>();
    }
}
