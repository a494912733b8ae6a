/*
 * Shows stored water next to the water required, either by the whole settlement or by the house
 * given to OnShow. OnTick adds the config's hydration usage once per living settler and rounds the
 * total up. With the hydration need disabled, the required value shows 0 in grey.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    internal class SettlementSummaryWaterConsumptionStatisticUiController : SettlementSummaryStatisticController {
        private ISettlementAiSceneManager _settlementManager = null;
        private ISettlersConsumptionSceneManager _consumptionManager = null;
        private IHouseBuildingManager _buildingManager = null;

        public override void Initialize (ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {
            _settlementManager = p_container.GetElement<ISettlementAiSceneManager>(true);
            _consumptionManager = p_container.GetElement<ISettlersConsumptionSceneManager>(true);
        }

        public override void OnShow(IHouseBuildingManager p_houseManager) {
            _buildingManager = p_houseManager;
        }
        
        public override void OnTick(bool p_isSettlementStat = false) {
            float amountRequired = 0;
            // With p_isSettlementStat false this reads the house from OnShow, which must have run
            // first.
            foreach (ISettlerAiManager ai in p_isSettlementStat ? _settlementManager.Objects : _buildingManager.SettlersController.Settlers) {
                if (ai.Flags.HasFlag(SettlerFlags.Dead)) { continue; }

                // Example: a usage of 0.4 for 4 living settlers gives 1.6, displayed as 2.
                amountRequired += _consumptionManager.Config.HydrationUsage;
            }

            // The stored amount is shown in parentheses, matching the meds statistic.
            Value.text = $"({_consumptionManager.HydrationAmount})";
            RequiredValue.text = _consumptionManager.EnableHydrationNeed ? $"{Mathf.Ceil(amountRequired)}" : "0";
            RequiredValue.color = _consumptionManager.EnableHydrationNeed ? Color.white : Color.grey;
        }
    }
}
