/*
 * Inspector references for one sortable column: its button, an optional arrow and the sort type
 * that clicking it applies, read by the list controller.
 */
using ElleLia.VF.Settlement.Summary.Data;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryUISortingLabelRef : MonoBehaviour
    {
        [SerializeField]
        private Button _button;
       [SerializeField]
        private Transform _arrow;
        [SerializeField]
        private SettlerSortingType _sorting;

        public Button Button => _button;
        public Transform Arrow => _arrow;
        public SettlerSortingType Sorting => _sorting;
        
    }
}
