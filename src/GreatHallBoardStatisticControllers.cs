/*
 * Five board statistics, one each for clothing, food, fuel, medicine and water, compare a supply's
 * stock with how much of it the warriors would use. Each one gets a consumption manager and a
 * raids manager from the scene container in Initialize, which must run before OnTick. OnTick adds
 * up a configured per-warrior usage over every warrior not flagged as exploring and rounds the sum
 * up. It then writes the stock and that total to the base class's two text fields. When a need is
 * switched off, the required figure reads 0 in grey.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    /// <summary>
    /// Shows clothing stock against the summed clothes durability usage of the warriors who are not
    /// exploring.
    /// </summary>
    internal class GreatHallBoardClothingConsumptionStatisticUiController : GreatHallBoardStatisticController
    {
        private ISettlersConsumptionSceneManager _consumptionManager;
        private IRaidsSceneManager _raidsSceneManager;

        /// <summary>
        /// Both references are resolved once here, and OnTick reads them without null checks, so
        /// calling OnTick before Initialize fails.
        /// </summary>
        public override void Initialize(ISceneContainer p_container)
        {
            _consumptionManager = p_container.GetElement<ISettlersConsumptionSceneManager>(true);
            _raidsSceneManager = p_container.GetElement<IRaidsSceneManager>(true);
        }
        
        public override void OnTick()
        {
            // Worked example: three warriors, one of them exploring, with ClothesDurabilityUsage
            // 0.4 give 0.8, which Mathf.Ceil turns into 1.
            float totalDurabilityConsumption = 0f;
            foreach (WarriorController warrior in _raidsSceneManager.Warriors)
            {
                // HasFlag is true only when all bits of Exploring are set, and warriors with that
                // flag are left out of the total.
                if (!warrior.Settler.Flags.HasFlag(SettlerFlags.Exploring))
                {
                    totalDurabilityConsumption += _consumptionManager.Config.ClothesDurabilityUsage;
                }
            }
            
            // The stock is wrapped in parentheses. The total is still computed when the need is
            // disabled, but it is not shown.
            Value.text = $"({_consumptionManager.ClothingAmount})";
            // With no warriors, or with every warrior exploring, the total stays 0 and the text
            // reads 0 whether the need is on or off.
            RequiredValue.text = _consumptionManager.EnableClothingNeed ? $"{Mathf.Ceil(totalDurabilityConsumption)}" : "0";
            RequiredValue.color = _consumptionManager.EnableClothingNeed ? Color.white : Color.grey;
        }
    }

    /// <summary>
    /// Same calculation as the clothing board, using NutritionUsage and the nutrition stock and
    /// switch.
    /// </summary>
    internal class GreatHallBoardFoodConsumptionStatisticUiController : GreatHallBoardStatisticController
    {
        private ISettlersConsumptionSceneManager _consumptionManager;
        private IRaidsSceneManager _raidsSceneManager;

        public override void Initialize(ISceneContainer p_container)
        {
            _consumptionManager = p_container.GetElement<ISettlersConsumptionSceneManager>(true);
            _raidsSceneManager = p_container.GetElement<IRaidsSceneManager>(true);
        }

        public override void OnTick()
        {
            float totalNutritionConsumption = 0f;
            foreach (WarriorController warrior in _raidsSceneManager.Warriors)
            {
                if (!warrior.Settler.Flags.HasFlag(SettlerFlags.Exploring))
                {
                    // Example: two warriors at home with NutritionUsage 1.5 give 3, shown as 3
                    // because the sum is already whole.
                    totalNutritionConsumption += _consumptionManager.Config.NutritionUsage;
                }
            }
            
            Value.text = $"({_consumptionManager.NutritionAmount})";
            RequiredValue.text = _consumptionManager.EnableNutritionNeed ? $"{Mathf.Ceil(totalNutritionConsumption)}" : "0";
            RequiredValue.color = _consumptionManager.EnableNutritionNeed ? Color.white : Color.grey;
        }
    }

    /// <summary>
    /// Same calculation, using FuelUsage and the fuel stock and need switch.
    /// </summary>
    internal class GreatHallBoardFuelConsumptionStatisticUiController : GreatHallBoardStatisticController
    {
        private ISettlersConsumptionSceneManager _consumptionManager;
        private IRaidsSceneManager _raidsSceneManager;

        public override void Initialize(ISceneContainer p_container)
        {
            _consumptionManager = p_container.GetElement<ISettlersConsumptionSceneManager>(true);
            _raidsSceneManager = p_container.GetElement<IRaidsSceneManager>(true);
        }

        public override void OnTick()
        {
            float totalFuelConsumption = 0f;
            foreach (WarriorController warrior in _raidsSceneManager.Warriors)
            {
                if (!warrior.Settler.Flags.HasFlag(SettlerFlags.Exploring))
                {
                    totalFuelConsumption += _consumptionManager.Config.FuelUsage;
                }
            }
            
            Value.text = $"({_consumptionManager.FuelAmount})";
            RequiredValue.text = _consumptionManager.EnableFuelNeed ? $"{Mathf.Ceil(totalFuelConsumption)}" : "0";
            RequiredValue.color = _consumptionManager.EnableFuelNeed ? Color.white : Color.grey;
        }
    }

    /// <summary>
    /// Unlike the others, each counted warrior adds every entry of the medicaments usage list
    /// rather than a single value.
    /// </summary>
    internal class GreatHallBoardMedsConsumptionStatisticUiController : GreatHallBoardStatisticController
    {
        private ISettlersConsumptionSceneManager _consumptionManager;
        private IRaidsSceneManager _raidsSceneManager;

        public override void Initialize(ISceneContainer p_container)
        {
            _consumptionManager = p_container.GetElement<ISettlersConsumptionSceneManager>(true);
            _raidsSceneManager = p_container.GetElement<IRaidsSceneManager>(true);
        }
        
        public override void OnTick()
        {
            float totalMedsConsumption = 0f;
            foreach (WarriorController warrior in _raidsSceneManager.Warriors)
            {
                if (!warrior.Settler.Flags.HasFlag(SettlerFlags.Exploring))
                {
                    // Example: usages 0.5 and 0.25 with two counted warriors give 1.5, which is
                    // displayed as 2 after rounding up. An empty list gives 0.
                    foreach (MedicamentsUsage usage in _consumptionManager.Config.MedicamentsUsage)
                    {
                        totalMedsConsumption += usage.Usage;
                    }
                }
            }
            
            Value.text = $"({_consumptionManager.MedsAmount})";
            RequiredValue.text = _consumptionManager.EnableMedsNeed ? $"{Mathf.Ceil(totalMedsConsumption)}" : "0";
            RequiredValue.color = _consumptionManager.EnableMedsNeed ? Color.white : Color.grey;
        }
    }

    /// <summary>
    /// Same calculation, using HydrationUsage and the hydration stock and switch.
    /// </summary>
    internal class GreatHallBoardWaterConsumptionStatisticUiController : GreatHallBoardStatisticController
    {
        private ISettlersConsumptionSceneManager _consumptionManager;
        private IRaidsSceneManager _raidsSceneManager;

        public override void Initialize(ISceneContainer p_container)
        {
            _consumptionManager = p_container.GetElement<ISettlersConsumptionSceneManager>(true);
            _raidsSceneManager = p_container.GetElement<IRaidsSceneManager>(true);
        }

        public override void OnTick()
        {
            float totalHydrationConsumption = 0f;
            foreach (WarriorController warrior in _raidsSceneManager.Warriors)
            {
                if (!warrior.Settler.Flags.HasFlag(SettlerFlags.Exploring))
                {
                    totalHydrationConsumption += _consumptionManager.Config.HydrationUsage;
                }
            }
            
            Value.text = $"({_consumptionManager.HydrationAmount})";
            RequiredValue.text = _consumptionManager.EnableHydrationNeed ? $"{Mathf.Ceil(totalHydrationConsumption)}" : "0";
            RequiredValue.color = _consumptionManager.EnableHydrationNeed ? Color.white : Color.grey;
        }
    }
}
