/*
 * Counts settlers assigned to workplaces by walking every construction of every type in the
 * construction manager's lookup. It sums the settler counts of those whose implementer is a
 * workplace but not a house.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Settlement.Logic;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    internal class SettlementSummaryWorkersStatisticUiController : SettlementSummaryStatisticController {
        private IConstructionSceneManager _constructionsManager = null;

        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {
            _constructionsManager = p_container.GetElement<IConstructionSceneManager>(true);
        }

        public override void OnTick(bool p_isSettlementStat = false) {
            int workersCount = 0;
            foreach (KeyValuePair<ConstructionTypeSO, List<IConstruction>> constructionsKvp in _constructionsManager.ConstructionsLookup) {
                foreach (IConstruction construction in constructionsKvp.Value) {
                    // The house check drops any house manager that also implements the workplace
                    // interface, so its settlers are not counted as workers.
                    if (construction.Implementer is IWorkplaceSettlersControllable settlerBuilding 
                            && construction.Implementer is not IHouseBuildingManager) {
                        workersCount += settlerBuilding.SettlersController.SettlerCount;
                    }
                }
            }
            // The count is rebuilt from zero on each tick, and the flag is not used.
            Value.text = workersCount.ToString();
        }
    }
}
