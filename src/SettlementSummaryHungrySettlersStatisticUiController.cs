/*
 * Counts settlers whose flags include Hungry across the settlement AI manager resolved in
 * Initialize, which must run before the first tick.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    /// <summary>
    /// Shows how many settlers of the settlement are hungry, refreshed every tick.
    /// </summary>
    internal class SettlementSummaryHungrySettlersStatisticUiController : SettlementSummaryStatisticController {
        private ISettlementAiSceneManager _settlementAiManager = null;

        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {
            _settlementAiManager = p_container.GetElement<ISettlementAiSceneManager>(true);
        }

        public override void OnTick(bool p_isSettlementStat = false) {
            int count = 0;
            foreach (ISettlerAiManager ai in _settlementAiManager.Objects) {
                // HasFlag needs every bit of Hungry to be set, so other flags alongside it do not
                // stop a settler from counting. The per-house flag is ignored, and the whole
                // settlement is always counted.
                if (ai.Flags.HasFlag(SettlerFlags.Hungry)) {
                    count += 1;
                }
            }
            Value.text = count.ToString();
        }
    }
}
