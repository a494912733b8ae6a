/*
 * Holds one settler row's UI references and selection state. The list controller reads its text
 * fields for sorting, and CurrentSettler ties the row to a settler. SelectButton highlights the
 * row and raises OnSettlerEntryEnter once per selection, until DeselectButton clears it.
 */
using System;
using ElleLia.VF.Settlement.Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummarySettlerReferences : MonoBehaviour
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

        [SerializeField]
        private Image _selectionBackground;
        
        /// <summary>
        /// Raised with this row only when it moves from unselected to selected.
        /// </summary>
        public event Action<SettlementSummarySettlerReferences> OnSettlerEntryEnter;

        public Button Button => _button;
        public TextMeshProUGUI Name => _name;
        public TextMeshProUGUI Home => _home;
        public TextMeshProUGUI Profession => _profession;
        public TextMeshProUGUI Health => _health;
        public TextMeshProUGUI Happiness => _happiness;

        public ISettlerAiManager CurrentSettler { get; set; }

        private bool _isSelected = false;
        
        public void SelectButton()
        {
            // Repeat calls while selected return early, so listeners are not notified twice.
            if (_isSelected)
                return;
            
            _isSelected = true;
            _selectionBackground.gameObject.SetActive(true);
            OnSettlerEntryEnter?.Invoke(this);
        }

        public void DeselectButton()
        {
            // Resetting the flag lets the next SelectButton show the highlight and raise the event
            // again.
            _isSelected = false;
            _selectionBackground.gameObject.SetActive(false);
        }
    }
}
