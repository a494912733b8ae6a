/*
 * Shows net tax income each tick as the taxes manager's calculated income minus the raids
 * manager's total wage.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Settlement.Logic;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    internal class SettlementSummaryTaxIncomeStatisticUiController : SettlementSummaryStatisticController {
        private ITaxesSceneManager _taxesManager = null;
        private IRaidsSceneManager _raidsManager = null;

        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data) {
            _taxesManager = p_container.GetElement<ITaxesSceneManager>(true);
            _raidsManager = p_container.GetElement<IRaidsSceneManager>(true);
        }

        public override void OnTick(bool p_isSettlementStat = false) {
            // Example: an income of 120 with wages of 150 shows -30. Both calls run on every tick,
            // so the figure follows current taxes and wages.
            int income = _taxesManager.CalculateTaxIncome() - _raidsManager.WageController.GetTotalWage();
            Value.text = income.ToString();
        }
    }
}
