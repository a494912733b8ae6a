/*
 * Component pairing a tab's UI element with the construction type it stands for. Both are set in
 * the editor and exposed read-only.
 */
using ElleLia.Core.UI.Data;
using ElleLia.VF.Construction.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryBuildingTabRefs : MonoBehaviour
    {
        [SerializeField]
        private UiElement _element;

        [SerializeField]
        private ConstructionTypeSO _constructionType;

        public UiElement Element => _element;
        public ConstructionTypeSO ConstructionType => _constructionType;
    }
}
