using ElleLia.Core.Architecture.Data;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    /// <summary>
    /// Shows a fixed placeholder of "000"; there is no tick override, so the text is set once and
    /// never changes.
    /// </summary>
    internal class SettlementSummarySickSettlersStatisticUiController : SettlementSummaryStatisticController {
        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {
            Value.text = "000";
        }
    }
}
