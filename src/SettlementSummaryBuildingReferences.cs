/*
 * Component for one building row in the summary. It holds text references filled in by other code
 * and runtime properties for the building, its type and its settlers. It also keeps a selection
 * state: SelectButton and DeselectButton toggle a highlight background, and selecting raises an
 * event carrying this row.
 */
using System;
using System.Collections.Generic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Settlement.Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryBuildingReferences : MonoBehaviour
    {
        [SerializeField]
        private Button _button;

        [SerializeField]
        private TextMeshProUGUI _name;

        [SerializeField]
        private TextMeshProUGUI _settlerCount;

        [SerializeField]
        private TextMeshProUGUI _happiness;

        [SerializeField]
        private TextMeshProUGUI _totalChestWeight;

        [SerializeField]
        private TextMeshProUGUI _workEfficiency;

        [SerializeField]
        private Image _selectionBackground;
        
        /// <summary>
        /// Starts false. Only SelectButton sets it to true and only DeselectButton clears it.
        /// </summary>
        private bool _isSelected = false;

        public Button Button => _button;
        public TextMeshProUGUI Name => _name;
        public TextMeshProUGUI SettlerCount => _settlerCount;
        public TextMeshProUGUI Happiness => _happiness;
        public TextMeshProUGUI TotalChestWeight => _totalChestWeight;
        public TextMeshProUGUI WorkEfficiency => _workEfficiency;
        public IConstruction CurrentBuilding { get; set; }
        public ConstructionTypeSO Type { get; set; }
        public List<ISettlerAiManager> Settlers { get; set; }
        
        public event Action<SettlementSummaryBuildingReferences> OnBuildingEntryEnter;

        public void SelectButton()
        {
            // Selecting an already selected row returns early, so the event fires once per change
            // from deselected to selected.
            if (_isSelected)
            {
                return;
            }
            
            _isSelected = true;
            _selectionBackground.gameObject.SetActive(true);
            
            OnBuildingEntryEnter?.Invoke(this);
        }

        /// <summary>
        /// Has no guard and raises no event, so it can be called on a row that is not selected.
        /// </summary>
        public void DeselectButton()
        {
            _isSelected = false;
            _selectionBackground.gameObject.SetActive(false);
        }
    }
}
