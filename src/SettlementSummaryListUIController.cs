/*
 * Lists settler rows and lets the player sort them by clicking column labels.
 * InitializeSortingLabels collects the label references under the labels group and wires each
 * button to SetSorting. SetSorting plays the click sound and SortingProcess decides the direction
 * and the arrow. UpdateSlotsWithCurrentSorting then rebuilds the row list from the group's runtime
 * elements, orders it by the text shown in the chosen column and reorders the row transforms to
 * match. The current sort type and the direction flag persist between clicks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Settlement.Presentation;
using ElleLia.VF.Settlement.Summary.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class SettlementSummaryListUIController : WorkerBoardListUIController
    {
        /// <summary>
        /// Indexed by the integer value of SettlerSortingType, so the label refs found under the
        /// group must appear in the same order as that enum's values.
        /// </summary>
        private SortingLabel[] _sortingLabels;
        /// <summary>
        /// Rebuilt from the group's runtime elements before every sort, so it tracks rows added or
        /// removed since the last pass.
        /// </summary>
        private List<SettlementSummarySettlerReferences> _listSettlers = new List<SettlementSummarySettlerReferences>();
        private Camera _currentCamera = null;

        private SettlerSortingType _currentSortingType;

        public override void InitializeSortingLabels(UiElement p_labelsGroup)
        {
            _currentElement = p_labelsGroup;
            _currentCamera = Camera.main;

            RefreshElements();

            SettlementSummaryUISortingLabelRef[] sortings = p_labelsGroup.Transform.GetComponentsInChildren<SettlementSummaryUISortingLabelRef>();
            _sortingLabels = new SortingLabel[sortings.Length];
            for (int i = 0; i < _sortingLabels.Length; i++)
            {
                _sortingLabels[i] = new SortingLabel
                {
                    SortingType = sortings[i].Sorting,
                    Button = sortings[i].Button,
                    Arrow = sortings[i].Arrow
                };
                // Arrows start hidden until a column is chosen. A label without an arrow is
                // allowed and skipped.
                if (_sortingLabels[i].Arrow != null)
                    _sortingLabels[i].Arrow.gameObject.SetActive(false);

                // Copying to a local gives each listener its own sort type; capturing i would make
                // every button use the loop's final value.
                SettlerSortingType sorting = _sortingLabels[i].SortingType;
                // Clearing first keeps a repeated call from stacking listeners on the same button.
                _sortingLabels[i].Button.onClick.RemoveAllListeners();
                _sortingLabels[i].Button.onClick.AddListener(() => SetSorting(sorting));
            }
        }

        public override void SetDefaultSorting(bool p_playSFX = true)
        {
            // Forcing resets the direction even when Name is already current, so the list always
            // opens by name in the default order.
            SetSorting(SettlerSortingType.Name, true, p_playSFX);
        }

        private void SetSorting(SettlerSortingType p_sortingType, bool p_force = false, bool p_playSFX = true)
        {
            if(p_playSFX)
                _sortButtonSFX?.Post(_currentCamera.gameObject);

            SortingProcess(p_sortingType, p_force);
            UpdateSlotsWithCurrentSorting();
        }

        public override void UpdateSlotsWithCurrentSorting()
        {
            RefreshElements();
            switch (_currentSortingType)
            {
                case SettlerSortingType.Name:
                    SortByName();
                    break;
                case SettlerSortingType.Happiness:
                    SortByHappiness();
                    break;
                case SettlerSortingType.Profession:
                    SortByProfession();
                    break;
                case SettlerSortingType.Health:
                    SortByHealth();
                    break;
                case SettlerSortingType.Home:
                    SortByHome();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
            // Sibling order drives the on-screen order, so the rows are moved to their sorted
            // positions one by one.
            int order = 0;
            foreach (SettlementSummarySettlerReferences settler in _listSettlers)
            {
                settler.transform.SetSiblingIndex(order);
                order += 1;
            }
        }

        protected override void RefreshElements()
        {
            _listSettlers.Clear();
            foreach (RectTransform element in _currentElement.RuntimeElements)
            {
                _listSettlers.Add(element.GetComponent<SettlementSummarySettlerReferences>());
            }
        }

        protected override void ReverseSortingArrow()
        {
            // Only the current column's arrow is flipped, by negating its y scale.
            if (_sortingLabels[(int)_currentSortingType].Arrow == null)
                return;

            Vector3 arrowScale = _sortingLabels[(int)_currentSortingType].Arrow.transform.localScale;
            _sortingLabels[(int)_currentSortingType].Arrow.transform.localScale = new Vector3(arrowScale.x, -arrowScale.y, arrowScale.z);
        }

        private void SortingProcess(SettlerSortingType p_sortingType, bool p_force = false)
        {
            // Clicking the current column again flips the direction and the arrow. Any other
            // column, or a forced call, hides the old arrow, resets the direction to false and
            // shows the new arrow at y scale 1.
            if (_currentSortingType == p_sortingType && p_force == false)
            {
                _ascendingSorting = !_ascendingSorting;
                ReverseSortingArrow();
                UpdateSlotsWithCurrentSorting();
            }
            else
            {
                _ascendingSorting = false;
                if (_sortingLabels[(int)_currentSortingType].Arrow != null)
                {
                    _sortingLabels[(int)_currentSortingType].Arrow?.gameObject.SetActive(false);
                }
                _currentSortingType = p_sortingType;
                if (_sortingLabels[(int)_currentSortingType].Arrow != null)
                {
                    Vector3 arrowScale = _sortingLabels[(int)_currentSortingType].Arrow.transform.localScale;
                    _sortingLabels[(int)_currentSortingType].Arrow.transform.localScale = new Vector3(arrowScale.x, 1f, arrowScale.z);
                    _sortingLabels[(int)_currentSortingType].Arrow.gameObject.SetActive(true);
                }
            }
        }
        
        private void SortByName()
        {
            // Every sort compares the displayed text, not the underlying values. When
            // _ascendingSorting is true, the rows come out in descending text order.
            _listSettlers = _ascendingSorting ? _listSettlers.OrderByDescending(x => x.Name.text).ToList() : _listSettlers.OrderBy(x => x.Name.text).ToList();
        }

        private void SortByHappiness()
        {
            _listSettlers = _ascendingSorting ? _listSettlers.OrderByDescending(x => x.Happiness.text).ToList() : _listSettlers.OrderBy(x => x.Happiness.text).ToList();
        }

        private void SortByHome()
        {
            _listSettlers = _ascendingSorting ? _listSettlers.OrderByDescending(x => x.Home.text).ToList() : _listSettlers.OrderBy(x => x.Home.text).ToList();
        }

        private void SortByProfession()
        {
            _listSettlers = _ascendingSorting ? _listSettlers.OrderByDescending(x => x.Profession.text).ToList() : _listSettlers.OrderBy(x => x.Profession.text).ToList();
        }

        private void SortByHealth()
        {
            _listSettlers = _ascendingSorting ? _listSettlers.OrderByDescending(x => x.Health.text).ToList() : _listSettlers.OrderBy(x => x.Health.text).ToList();
        }
        
        /// <summary>
        /// One clickable column: the sort it applies, its button and an optional arrow.
        /// </summary>
        private struct SortingLabel
        {
            public SettlerSortingType SortingType;
            public Button Button;
            public Transform Arrow;
        }
    }
}
