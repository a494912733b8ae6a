/*
 * Shows the clothing stock and the clothing the chosen settlers need. Initialize fetches the
 * settlement and consumption managers, and OnShow stores the house to report on. OnTick sums usage
 * over all settlement settlers or over that house's settlers, then fills Value and RequiredValue.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    internal class SettlementSummaryClothingConsumptionStatisticUiController : SettlementSummaryStatisticController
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
            float totalAmountOfClothings = 0;
            // With p_isSettlementStat false the house set by OnShow is read, so OnShow must have
            // run first.
            var enumerable = p_isSettlementStat ? _settlementManager.Objects : _buildingManager.SettlersController.Settlers;
            foreach (ISettlerAiManager controller in enumerable)
            {
                if (!controller.Flags.HasFlag(SettlerFlags.Resting))
                {
                    totalAmountOfClothings += _consumptionManager.Config.ClothesDurabilityUsage;
                }
            }
            Value.text = $"({_consumptionManager.ClothingAmount})";
            // Each non-resting settler adds the configured usage and the sum rounds up: 0.4 per
            // settler with 3 active settlers gives 1.2, shown as 2. A disabled need shows a grey
            // "0".
            RequiredValue.text = _consumptionManager.EnableClothingNeed ? $"{Mathf.Ceil(totalAmountOfClothings)}" : "0";
            RequiredValue.color =_consumptionManager.EnableClothingNeed ? Color.white : Color.grey;

        }
    }
}
