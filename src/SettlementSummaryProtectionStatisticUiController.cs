/*
 * Rates settlement protection by averaging the power points of all raid warriors over the number
 * of settlers. It then names the highest configured level whose threshold the average reaches. The
 * levels come from the statistics data given to Initialize, and when no level fits, an error is
 * logged and a dash is shown.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Settlement.Logic;
using System.Linq;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    internal class SettlementSummaryProtectionStatisticUiController : SettlementSummaryStatisticController {
        private SettlementSummaryStatisticsData _data = null;
        private ISettlementAiSceneManager _settlementAiSceneManager = null;
        private RaidsSceneManager _raidsSceneManager = null;

        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {
            _data = p_data;
            _settlementAiSceneManager = p_container.GetElement<ISettlementAiSceneManager>(true);
            _raidsSceneManager = p_container.GetElement<RaidsSceneManager>(true);
        }

        public override void OnTick(bool p_isSettlementStat = false) {
            // The power is summed as a float, so the division below keeps its fraction until
            // Mathf.RoundToInt, which sends halves to the even integer.
            float sum = _raidsSceneManager.Warriors.Sum((x) => {
                return x.PowerPoints;
            });

            // With no settlers the average is 0 instead of a division by zero.
            int average = _settlementAiSceneManager.Objects.Count == 0 ? 0 : Mathf.RoundToInt(sum / _settlementAiSceneManager.Objects.Count);
            // Example: thresholds 0, 10 and 25 with an average of 14 keep 0 and 10, sort them
            // ascending and take 10. If every threshold exceeds the average, LastOrDefault returns
            // null.
            SettlementSummaryStatisticsData.PointsLevel level = _data.ProtectionPointsLevels
                .Where(x => x.PointsThreshold <= average)
                .OrderBy(x => x.PointsThreshold)
                .LastOrDefault();

            if (level == null) {
                Debug.LogError($"Failed to get points level with threshold below {average}!");
                Value.text = "-";
            } else {
                Value.text = level.LevelName.GetLocalizedString();
            }
        }
    }
}
