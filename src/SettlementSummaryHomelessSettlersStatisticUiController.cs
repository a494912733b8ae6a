/*
 * Shows how many settlers lack a home by subtracting the occupants of every house construction
 * from the settlement's total settler count. Initialize loads the house construction type from the
 * project database by a fixed id. It then keeps the list the construction manager stores under
 * that type, and OnTick walks that list again on every tick.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    internal class SettlementSummaryHomelessSettlersStatisticUiController : SettlementSummaryStatisticController {
        private ISettlementAiSceneManager _settlementAiManager = null;
        private List<IConstruction> _housesConstructionLookup = null;
        
        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {
            _settlementAiManager = p_container.GetElement<ISettlementAiSceneManager>(true);
            IConstructionSceneManager constructionManager = p_container.GetElement<IConstructionSceneManager>(true);

            ConstructionTypeSO housesSO = p_container.Project.Databases.GetDatabaseElement<ConstructionTypeSO> (1310726, true);
            _housesConstructionLookup = constructionManager.ConstructionsLookup[housesSO];
        }

        public override void OnTick(bool p_isSettlementStat = false) {
            int homeValue = 0;
            foreach (IConstruction construction in _housesConstructionLookup) {
                // A construction whose implementer is not a house manager adds nothing to the
                // occupant sum.
                if (construction.Implementer is IHouseBuildingManager houseConstruction) {
                    homeValue += houseConstruction.SettlersController.SettlerCount;
                }
            }

            // Example: 12 settlers with 9 housed shows 3. The subtraction has no lower bound, so
            // the shown value is simply total minus housed.
            Value.text = (_settlementAiManager.Objects.Count - homeValue).ToString();
        }
    }
}
