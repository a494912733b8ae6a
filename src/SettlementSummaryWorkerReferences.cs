/*
 * Component holding editor-assigned references for one worker row: a button and text fields for
 * name, home, profession, health and happiness. These are exposed through read-only properties for
 * other code to fill.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryWorkerReferences : MonoBehaviour 
    { 
        [SerializeField]
        private Button _button;

        [SerializeField]
        private TextMeshProUGUI _name;

        [SerializeField]
        private TextMeshProUGUI _home;

        [SerializeField]
        private TextMeshProUGUI _profession;

        [SerializeField]
        private TextMeshProUGUI _health;
        
        [SerializeField]
        private TextMeshProUGUI _happiness;

        public Button Button => _button;
        public TextMeshProUGUI Name => _name;
        public TextMeshProUGUI Home => _home;
        public TextMeshProUGUI Profession => _profession;
        public TextMeshProUGUI Health => _health;
        public TextMeshProUGUI Happiness => _happiness;
    }
}
