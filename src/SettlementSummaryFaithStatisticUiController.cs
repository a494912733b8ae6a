/*
 * Names the settlement's faith level. OnTick rounds the average of all gods' favor points and
 * shows the localized name of the configured level with the highest threshold not above that
 * average.
 */
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Gods.Logic;
using ElleLia.VF.Settlement.Presentation;
using ElleLia.VF.Settlement.Summary.Data;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    internal class SettlementSummaryFaithStatisticUiController: SettlementSummaryStatisticController

    {
        private SettlementSummaryStatisticsData _data;
        private GodsSceneManager _godsSceneManager;
        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data)
        {
            _data = p_data;
            _godsSceneManager = p_container.GetElement<GodsSceneManager>();
        }
        
        public override void OnTick(bool p_isSettlementStat = false)
        {
            int[] favors = _godsSceneManager.GetFavorsPoints();
            int average = Mathf.RoundToInt(((float)favors.Sum()) / favors.Length);
        
            // With thresholds 0, 50 and 100, favors 40 and 70 average 55 and select the 50 level.
            // The array order does not matter, since the levels are sorted here.
            SettlementSummaryStatisticsData.PointsLevel pointsLevel = _data.FaithPointsLevels
                .Where((x) => x.PointsThreshold <= average)
                .OrderBy((x) => x.PointsThreshold)
                .LastOrDefault();

            // Null means every threshold is above the average, so the label falls back to "-".
            if (pointsLevel == null)
            {
                Debug.LogError($"Failed to get points level with threshold below {average}!");
                Value.text = "-";
                return;
            }
        
            Value.text = pointsLevel.LevelName.GetLocalizedString();
        }
    }
}
