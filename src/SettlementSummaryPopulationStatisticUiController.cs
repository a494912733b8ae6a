/*
 * Shows the settlement's population as the number of objects currently held by the settlement AI
 * manager, refreshed each tick.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    internal class SettlementSummaryPopulationStatisticUiController : SettlementSummaryStatisticController {
        private ISettlementAiSceneManager _settlementAiManager = null;

        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {
            _settlementAiManager = p_container.GetElement<ISettlementAiSceneManager>(true);
        }

        public override void OnTick(bool p_isSettlementStat = false) {
            // The house flag is ignored, so this figure is always settlement-wide.
            Value.text = _settlementAiManager.Objects.Count.ToString();
        }
    }
}
