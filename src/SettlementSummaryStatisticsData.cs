/*
 * Inspector data for the summary: for happiness, faith and protection, an array of levels that
 * pair a points threshold with a localized level name.
 */
using System;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    [Serializable]
    public class SettlementSummaryStatisticsData
    {
        [Serializable]
        public class PointsLevel
        {
            /// <summary>
            /// A level applies when the points reach this value; the faith widget picks the highest
            /// such threshold.
            /// </summary>
            public int PointsThreshold;
            public LocalizedString LevelName;
        }

        [SerializeField]
        private PointsLevel[] _happinessPointsLevels;
        [SerializeField]
        private PointsLevel[] _faithPointsLevels;
        [SerializeField]
        private PointsLevel[] _protectionPointsLevels;

        public PointsLevel[] HappinessPointsLevels => _happinessPointsLevels;
        
        public PointsLevel[] FaithPointsLevels => _faithPointsLevels;
        
        public PointsLevel[] ProtectionPointsLevels => _protectionPointsLevels;
    }
}
