/*
 * Component holding editor-assigned references for one warrior row: a button and text fields for
 * name, rank, health, attack, defence and salary. The fields are private for the inspector and
 * exposed read-only, so code can change the text but not swap the references.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryWarriorReferences : MonoBehaviour 
    {
        [SerializeField]
        private Button _button;

        [SerializeField]
        private TextMeshProUGUI _name;

        [SerializeField]
        private TextMeshProUGUI _rank;

        [SerializeField]
        private TextMeshProUGUI _health;

        [SerializeField]
        private TextMeshProUGUI _attack;

        [SerializeField]
        private TextMeshProUGUI _defence;
        
        [SerializeField]
        private TextMeshProUGUI _salary;

        public Button Button => _button;
        public TextMeshProUGUI Name => _name;
        public TextMeshProUGUI Rank => _rank;
        public TextMeshProUGUI Health => _health;
        public TextMeshProUGUI Attack => _attack;
        public TextMeshProUGUI Defence => _defence;
        public TextMeshProUGUI Salary => _salary;
    }
}
