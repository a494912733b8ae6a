/*
 * Shows the coins waiting in the tax chest of the house last given to OnShow, taking the chest
 * manager from that house's tax chest installer container. Initialize does nothing, so the value
 * reads 0 until a non-null house has been shown.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    internal class SettlementSummaryTaxDepositedStatisticUiController : SettlementSummaryStatisticController {
        private IHouseBuildingManager _buildingManager = null;
        private ITaxChestObjectManager _taxChestManager = null;
        
        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {

        }

        public override void OnShow(IHouseBuildingManager p_houseManager) {
            // A null house returns early and keeps the previous house's chest, so the display does
            // not reset to 0.
            if (p_houseManager == null) { return; }

            _buildingManager = p_houseManager;
            _taxChestManager = _buildingManager.Data.TaxChestInstaller.Container.GetElement<ITaxChestObjectManager>(true);
        }

        public override void OnTick(bool p_isSettlementStat = false) {
            Value.text = _taxChestManager != null? _taxChestManager.CoinsToTake.ToString () : "0";
        }
    }
}
