/*
 * Shows how many houses are occupied out of all built houses. Initialize fetches a construction
 * type by a fixed database key and keeps the scene's construction list for that type. Each OnTick
 * recounts that list and writes "occupied/total" to the inherited Value label.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Settlement.Logic;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    internal class SettlementSummaryBuildingsStatisticUiController : SettlementSummaryStatisticController
    {
        private List<IConstruction> _housesConstructionLookup;
        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data)
        {
            var constructionManager = p_container.GetElement<IConstructionSceneManager>();
            ConstructionTypeSO constructionType = p_container.Project.Databases.GetDatabaseElement<ConstructionTypeSO>(1310726u);
            _housesConstructionLookup = constructionManager.ConstructionsLookup[constructionType];
        }
        
        public override void OnTick(bool p_isSettlementStat = false)
        {
            int totalCounter = 0;
            foreach (IConstruction construction in _housesConstructionLookup)
            {
                // Counts only house implementers with at least one settler, so 5 entries with 3
                // occupied houses show "3/5", and non-house entries still add to the total.
                if (construction.Implementer is IHouseBuildingManager house && house.SettlersController.SettlerCount > 0)
                {
                    totalCounter += 1;
                }
            }
            
            Value.text = $"{totalCounter}/{_housesConstructionLookup.Count}";
        }
    }
}
