/*
 * Shows the settlement's average settler happiness as a whole number, recomputed each tick from
 * the settlement AI manager fetched once in Initialize.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    internal class SettlementSummaryHappinessStatisticUiController : SettlementSummaryStatisticController {
        private ISettlementAiSceneManager _settlementManager = null;
        
        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {
            _settlementManager = p_container.GetElement<ISettlementAiSceneManager>(true);
        }

        public override void OnTick(bool p_isSettlementStat = false) {
            int happinessValue = 0;
            
            foreach (ISettlerAiManager ai in _settlementManager.Objects) {
                happinessValue += ai.Happiness.Value;
            }
            if (_settlementManager.Objects.Count > 0) {
                // Integer division truncates, so happiness values 5, 6 and 6 sum to 17 and show 5.
                // The count check keeps an empty settlement at 0 instead of dividing by zero.
                happinessValue /= _settlementManager.Objects.Count;
            }

            Value.text = happinessValue.ToString();
        }
    }
}
