/*
 * Shows the stored meds amount next to the meds required, either by the whole settlement or by the
 * house passed to OnShow. For each living settler, OnTick adds the usage of every entry in the
 * consumption config's medicament list, then rounds the total up. When the meds need is disabled,
 * the required value reads 0 in grey.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    internal class SettlementSummaryMedsConsumptionStatisticUiController : SettlementSummaryStatisticController {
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
            // The per-house branch reads _buildingManager, so OnShow must have supplied a house
            // before any tick with p_isSettlementStat false.
            foreach (ISettlerAiManager ai in p_isSettlementStat ? _settlementManager.Objects : _buildingManager.SettlersController.Settlers) {
                if (ai.Flags.HasFlag(SettlerFlags.Dead)) { continue; }

                foreach (MedicamentsUsage medicament in _consumptionManager.Config.MedicamentsUsage) {
                    amountRequired += medicament.Usage;
                }
            }

            Value.text = $"({_consumptionManager.MedsAmount})";
            // Example: 3 living settlers with medicament usages 0.2 and 0.3 sum to 1.5, which
            // Mathf.Ceil shows as 2.
            RequiredValue.text = _consumptionManager.EnableMedsNeed ? $"{Mathf.Ceil(amountRequired)}" : "0";
            RequiredValue.color = _consumptionManager.EnableMedsNeed ? Color.white : Color.grey;
        }
    }
}
