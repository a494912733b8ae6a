/*
 * Base for the summary statistic widgets. Subclasses fetch their services in Initialize and fill
 * the Value and RequiredValue labels in OnTick. Show passes an optional house to OnShow and flags
 * a layout rebuild. Tick performs that rebuild once while the object is active, then calls OnTick.
 */
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Logic;
using TMPro;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{

    public abstract class SettlementSummaryStatisticController : UnityEngine.MonoBehaviour
    {
        
        [UnityEngine.SerializeField]
        private TextMeshProUGUI value;
        [UnityEngine.SerializeField]
        private TextMeshProUGUI _requiredValue;

        protected TextMeshProUGUI Value => value;
        protected TextMeshProUGUI RequiredValue => _requiredValue;

        /// <summary>
        /// Set by Show and cleared only after a rebuild, so a widget shown while inactive rebuilds
        /// on its first active tick.
        /// </summary>
        private bool _needsRecalculation;

        public void Show(IHouseBuildingManager p_houseManager = null)
        {
            _needsRecalculation = true;
            OnShow(p_houseManager);
        }

        public void Tick(bool p_isSettlementStat = false)
        {
            if (gameObject.activeSelf)
            {
                if (_needsRecalculation)
                {
                    Recalculate();
                    _needsRecalculation = false;
                }
            }

            // OnTick runs on every Tick, whether or not the object is active.
            OnTick(p_isSettlementStat);
        }

        public abstract void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data);

        public virtual void OnShow(IHouseBuildingManager p_houseManager = null){ }
        public virtual void OnHide(){ }
        public virtual void OnTick(bool p_isSettlementStat = false){ }


        private void Recalculate()
        {
            // Passing true includes inactive children. Reversing the depth-first list rebuilds
            // inner groups before the groups that contain them.
            LayoutGroup[] layoutGroups = gameObject.GetComponentsInChildren<LayoutGroup>(true);
            foreach (LayoutGroup group in layoutGroups.Reverse())
            {
                UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(group.transform as UnityEngine.RectTransform);
                UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(group.transform as UnityEngine.RectTransform);
            }
        }
    }
}
