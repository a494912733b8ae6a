/*
 * Shows the total wage reported by the raids manager's wage controller, re-read every tick. The
 * house flag is not used.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Raids.Logic;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    internal class SettlementSummarySalariesStatisticUiController : SettlementSummaryStatisticController {
        private IRaidsSceneManager _raidsManager = null;

        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {
            _raidsManager = p_container.GetElement<IRaidsSceneManager>(true);
        }

        public override void OnTick(bool p_isSettlementStat = false) {
            Value.text = _raidsManager.WageController.GetTotalWage().ToString();
        }
    }
}
