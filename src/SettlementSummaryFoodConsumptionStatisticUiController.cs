/*
 * Shows the food stock and the nutrition the chosen settlers need. Initialize fetches the
 * settlement and consumption managers, and OnShow keeps the house whose settlers are counted.
 * OnTick sums nutrition usage over either the whole settlement or that house, then fills both
 * labels.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Presentation;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    internal class SettlementSummaryFoodConsumptionStatisticUiController : SettlementSummaryStatisticController
    {
        private ISettlementAiSceneManager _settlementManager;
        private ISettlersConsumptionSceneManager _consumptionManager;
        
        private IHouseBuildingManager _buildingManager;

        public override void Initialize(ISceneContainer p_container, SettlementSummaryStatisticsData p_data)
        {
            _settlementManager = p_container.GetElement<ISettlementAiSceneManager>();
            _consumptionManager = p_container.GetElement<ISettlersConsumptionSceneManager>();
        }
        
        public override void OnShow(IHouseBuildingManager p_houseManager)
        {
            _buildingManager = p_houseManager;
        }
        
        public override void OnTick(bool p_isSettlementStat = false)
        {
            float totalAmountOfFood = 0;
            // The per-house branch reads the house stored by OnShow, so a house must have been
            // shown before ticking with p_isSettlementStat false.
            var enumerable = p_isSettlementStat ? _settlementManager.Objects : _buildingManager.SettlersController.Settlers;
            foreach (ISettlerAiManager controller in enumerable)
            {
                if (!controller.Flags.HasFlag(SettlerFlags.Resting))
                {
                    totalAmountOfFood += _consumptionManager.Config.NutritionUsage;
                }
            }
            
            Value.text = $"({_consumptionManager.NutritionAmount})";
            // Resting settlers add nothing and the total rounds up, so usage 0.5 for 3 active
            // settlers shows 2. When the need is off, the required text is a grey "0".
            RequiredValue.text = _consumptionManager.EnableNutritionNeed ? $"{Mathf.Ceil(totalAmountOfFood)}" : "0";
            RequiredValue.color = _consumptionManager.EnableNutritionNeed ? Color.white : Color.grey;
        }
    }
}
