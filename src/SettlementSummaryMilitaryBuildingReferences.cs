/*
 * Component holding editor-assigned references for one military building row: a button plus text
 * fields for name, warriors, attack, defence and time. These are exposed through read-only
 * properties for other code to fill.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryMilitaryBuildingReferences : MonoBehaviour
    {
        [SerializeField]
        private Button _button;

        [SerializeField]
        private TextMeshProUGUI _name;
        
        [SerializeField]
        private TextMeshProUGUI _warriors;

        [SerializeField]
        private TextMeshProUGUI _attack;

        [SerializeField]
        private TextMeshProUGUI _defence;

        [SerializeField]
        private TextMeshProUGUI _time;

        public Button Button => _button;
        public TextMeshProUGUI Name => _name;
        public TextMeshProUGUI Warriors => _warriors;
        public TextMeshProUGUI Attack => _attack;
        public TextMeshProUGUI Defence => _defence;
        public TextMeshProUGUI Time => _time;
    }
}
