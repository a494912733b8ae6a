/*
 * Component holding editor-assigned references for one farming building row: its button and text
 * fields for the name, field count, end amount, and the numbers of fields growing, ready and
 * decayed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryFarmingBuildingReferences : MonoBehaviour
    {
        [SerializeField]
        private Button _button;

        [SerializeField]
        private TextMeshProUGUI _name;

        [SerializeField]
        private TextMeshProUGUI _fieldCount;

        [SerializeField]
        private TextMeshProUGUI _endAmount;

        [SerializeField]
        private TextMeshProUGUI _fieldsGrowing;

        [SerializeField]
        private TextMeshProUGUI _fieldsReady;

        [SerializeField]
        private TextMeshProUGUI _fieldsDecayed;

        /// <summary>
        /// Getters only: other code writes the displayed values through these references but cannot
        /// replace them.
        /// </summary>
        public Button Button => _button;
        public TextMeshProUGUI Name => _name;
        public TextMeshProUGUI FieldCount => _fieldCount;
        public TextMeshProUGUI EndAmount => _endAmount;
        public TextMeshProUGUI FieldsGrowing => _fieldsGrowing;
        public TextMeshProUGUI FieldsReady => _fieldsReady;
        public TextMeshProUGUI FieldsDecayed => _fieldsDecayed;
    }
}
