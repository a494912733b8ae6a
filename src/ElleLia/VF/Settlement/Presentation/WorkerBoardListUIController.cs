/*
 * Abstract base for a sortable list panel: it holds the sort buttons' sound event, the current
 * element and an ascending flag, and leaves label setup, default and current sorting, row refresh
 * and arrow flipping to subclasses.
 */
using ElleLia.Core.UI.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Presentation
{
    /// <summary>
    /// Base of a list of rows that its column labels sort.
    /// </summary>
    public abstract class WorkerBoardListUIController : MonoBehaviour
    {
        [SerializeField]
        protected AK.Wwise.Event _sortButtonSFX;

        protected UiElement _currentElement;
        protected bool _ascendingSorting;

        public abstract void InitializeSortingLabels(UiElement p_labelsGroup);
        public abstract void SetDefaultSorting(bool p_playSFX = true);
        public abstract void UpdateSlotsWithCurrentSorting();
        protected abstract void RefreshElements();
        protected abstract void ReverseSortingArrow();
    }
}
