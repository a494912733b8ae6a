/*
 * Tests the house board's statistic lines after the Longhouse is opened. Settlers, houses,
 * consumption settings, taxes and god favors are changed through the scene's managers before or
 * after opening. Each line is read from House Board/Statistics/<name>/<text>, with Value as the
 * default text. Update is called so that the lines recompute after a change.
 */
using ElleLia.VF.Gods.Logic;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Summary.Presentation;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StatisticTests
    {
        private readonly SettlementScene _scene = new SettlementScene();

        /// <summary>
        /// Settlers are picked by their position in the settlement's object list.
        /// </summary>
        private SettlerAiManager Settler(int p_index) { return (SettlerAiManager)_scene.Get<ISettlementAiSceneManager>().Objects[p_index]; }

        private string Line(string p_name, string p_text = "Value")
        {
            return Shown.Text(_scene.HouseBoard, $"House Board/Statistics/{p_name}/{p_text}");
        }

        private void OpenLonghouse()
        {
            _scene.Interact(_scene.Longhouse);
            _scene.Update();
        }

        [Fact]
        public void HouseBoardLines_ShowTheSettlementsFigures_AndTheHousesStock()
        {
            OpenLonghouse();

            Assert.Equal("5", Line("Population"));
            Assert.Equal("3", Line("Homeless"));
            // Houses shows occupied houses over all houses.
            Assert.Equal("1/2", Line("Houses"));
            Assert.Equal("1", Line("Workers"));
            // 17 matches the 12 and 5 warrior salaries that the Great Hall board shows.
            Assert.Equal("17", Line("Salaries"));
            Assert.Equal("-11", Line("Tax Income"));
            Assert.Equal("35", Line("Tax Deposited"));
            Assert.Equal("1", Line("Hungry"));
            Assert.Equal("1", Line("Sick"));
            Assert.Equal("(40)", Line("Food"));
            Assert.Equal("3", Line("Food", "Required"));
        }

        [Fact]
        public void HungryAndSickLines_CountEverySettlerOfTheSettlement()
        {
            // These changes raise Hungry and Sick from 1 to 2 each, so the counts cover settlers
            // of the whole settlement.
            Settler(4).Flags |= SettlerFlags.Hungry;
            Settler(3).Sickness.State = SicknessState.VerySick;
            OpenLonghouse();

            Assert.Equal("2", Line("Hungry"));
            Assert.Equal("2", Line("Sick"));
        }

        [Fact]
        public void ConsumptionLines_SkipRestingOrDeadSettlers_ForTheHouseAndTheSettlement()
        {
            var l_consumption = _scene.Get<SettlersConsumptionSceneManager>();
            // Every usage is set to 1 and only one meds entry is kept, so each counted settler
            // needs exactly 1 of every kind.
            l_consumption.Config.ClothesDurabilityUsage = l_consumption.Config.NutritionUsage = l_consumption.Config.FuelUsage = l_consumption.Config.HydrationUsage = 1f;
            l_consumption.Config.MedicamentsUsage.RemoveAt(1);
            l_consumption.Config.MedicamentsUsage[0].Usage = 1f;
            l_consumption.EnableFuelNeed = true;
            // One settler resting and one dead must both be left out of the required amounts.
            Settler(0).Flags = SettlerFlags.Resting;
            Settler(1).Flags = SettlerFlags.Dead;
            OpenLonghouse();

            foreach (var l_line in new[] { "Food", "Fuel", "Clothing", "Water", "Meds" }) Assert.Equal("1", Line(l_line, "Required"));

            // Tick(true) switches the lines to settlement-wide figures: 3 for Food, Fuel and
            // Clothing, and 4 for Water and Meds.
            foreach (var l_statistic in _scene.HouseBoard.GetComponentsInChildren<SettlementSummaryStatisticController>()) l_statistic.Tick(true);
            foreach (var l_line in new[] { "Food", "Fuel", "Clothing" }) Assert.Equal("3", Line(l_line, "Required"));
            foreach (var l_line in new[] { "Water", "Meds" }) Assert.Equal("4", Line(l_line, "Required"));

            // Turning the nutrition need off shows Food as 0 after the next Update.
            l_consumption.EnableNutritionNeed = false;
            _scene.Update();
            Assert.Equal("0", Line("Food", "Required"));
        }

        [Fact]
        public void HappinessLine_TruncatesTheAverage_AndAnEmptySettlementShowsZero()
        {
            Settler(0).Happiness.Value = 10;
            OpenLonghouse();
            // With settler 0 at 10, the expected 6 shows the average truncated, not rounded.
            Assert.Equal("6", Line("Happiness"));

            // With no settlers left, Happiness is expected to read 0.
            _scene.Get<ISettlementAiSceneManager>().Objects.Clear();
            _scene.Update();
            Assert.Equal("0", Line("Happiness"));
        }

        [Fact]
        public void HousingLines_CountHomelessOccupiedHousesAndWorkers_LeavingWorkingHousesOutOfWorkers()
        {
            // Settler 2 moves into the Hut and settler 3 into a registered farmhouse that is both
            // a house and a workplace. Homeless drops from 3 to 1 and Houses becomes 3/3, while
            // Workers stays 1.
            _scene.Hut.SettlersController.Settlers.Add(Settler(2));
            var l_farmhouse = new WorkingHouse(_scene);
            l_farmhouse.SettlersController.Settlers.Add(Settler(3));
            _scene.Get<ElleLia.VF.Construction.Logic.ConstructionSceneManager>().Register(l_farmhouse.Construction);
            OpenLonghouse();

            Assert.Equal("1", Line("Homeless"));
            Assert.Equal("3/3", Line("Houses"));
            Assert.Equal("1", Line("Workers"));
        }

        [Fact]
        public void TaxLines_ShowIncomeLessWages_AndTheChestOfTheLastShownHouse()
        {
            // At 10 per settler, the expected income of 3 is 20 less the 17 in wages.
            _scene.Get<TaxesSceneManager>().TaxPerSettler = 10;
            // The chest controller is taken including inactive ones. A Tick before any house is
            // shown reads 0.
            var l_chest = _scene.HouseBoard.GetComponentsInChildren<SettlementSummaryTaxDepositedStatisticUiController>(true)[0];
            l_chest.Tick();
            Assert.Equal("0", l_chest.GetComponentsInChildren<TMPro.TextMeshProUGUI>(true)[0].text);

            OpenLonghouse();
            Assert.Equal("3", Line("Tax Income"));
            // After the Longhouse has been shown, Show(null) keeps that house's 35 in the chest.
            l_chest.Show(null);
            _scene.Update();
            Assert.Equal("35", Line("Tax Deposited"));
        }

        [Fact]
        public void FaithAndProtectionLines_PickTheHighestThresholdAtOrBelowTheRoundedAverage_OrShowADash()
        {
            var l_favors = _scene.Get<GodsSceneManager>().Favors;
            // The favors 6, 5 and 6 average about 5.67, which rounds to 6 and yields Zealous.
            l_favors["Odin"] = 6;
            l_favors["Thor"] = 5;
            l_favors["Freya"] = 6;
            OpenLonghouse();
            Assert.Equal("Zealous", Line("Faith"));
            Assert.Equal("Guarded", Line("Protection"));

            // All favors at -1 and every warrior at zero power meet no threshold, so both lines
            // show a dash.
            l_favors["Odin"] = l_favors["Thor"] = l_favors["Freya"] = -1;
            foreach (var l_warrior in _scene.Get<RaidsSceneManager>().Warriors) l_warrior.PowerPoints = 0;
            _scene.Update();
            Assert.Equal("-", Line("Faith"));
            Assert.Equal("-", Line("Protection"));
        }

        /// <summary>
        /// A house that is also a workplace. Its blueprint reuses the scene's house type.
        /// </summary>
        private class WorkingHouse : HouseBuildingManager, IWorkplaceSettlersControllable
        {
            public WorkingHouse(SettlementScene p_scene)
                : base(new ElleLia.VF.Construction.Logic.ConstructionBlueprint { Name = "Farmhouse", Type = p_scene.HouseType }, null)
            {
            }
        }
    }
}
