/*
 * Tests the Great Hall and storage boards of a SettlementScene by reading what they display. Each
 * test opens a building plate, then drives the scene with Update, a minute added to the day or
 * Escape. It reads the board's texts by path through Shown and compares them with expected
 * strings. Test parallelization is switched off for the whole assembly, so the scenes of different
 * tests never run at the same time.
 */
using System.Linq;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Items.Inventory.Presentation;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Settlement.Logic;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BoardTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test starts from a
        /// fresh scene and nothing carries over between tests.
        /// </summary>
        private readonly SettlementScene _scene = new SettlementScene();

        /// <summary>
        /// Board paths start at the board's root object, so this adds the root name and callers
        /// give only the part below it.
        /// </summary>
        private string GreatHall(string p_path) { return Shown.Text(_scene.GreatHallBoard, "Great Hall Board/" + p_path); }

        /// <summary>
        /// Returns one entry per row under p_rows, in the order the rows are listed, taken from the
        /// column named p_column.
        /// </summary>
        private string[] GreatHallColumn(string p_rows, string p_column)
        {
            return Shown.Column(_scene.GreatHallBoard, "Great Hall Board/" + p_rows, p_column).ToArray();
        }

        [Fact]
        public void GreatHallBoard_ShowsTheHall_RebuildsExpeditionsEachMinute_AndEscapeFinishesTheInteraction()
        {
            bool l_finished = false;
            var l_plate = new BuildingPlateObjectManager(_scene.GreatHall);
            // The handler is attached before the interaction starts, so the finish raised later by
            // Escape is caught.
            l_plate.PlateInteraction.OnFinishInteraction += () => l_finished = true;
            _scene.Player.StartInteraction(l_plate, new RaycastHit());
            // One Update after starting the interaction lets the board fill its texts before they
            // are read.
            _scene.Update();

            Assert.Equal("Great Hall", GreatHall("Details/Building_Name"));
            Assert.Equal(new[] { "Ulf", "Eirik" }, GreatHallColumn("Details/Military", "Name"));
            Assert.Equal(new[] { "3 (Huscarl)", "1 (Bondi)" }, GreatHallColumn("Details/Military", "Rank"));
            Assert.Equal(new[] { "12", "5" }, GreatHallColumn("Details/Military", "Salary"));
            Assert.Equal(new[] { "Raid on the Coast" }, GreatHallColumn("Details/Expeditions", "Name"));
            Assert.Equal(new[] { "02:05" }, GreatHallColumn("Details/Expeditions", "Time"));
            // Amount shows running expeditions over the maximum number of boats.
            Assert.Equal("1/3", GreatHall("Details/Military_Details_Controller/Amount"));
            Assert.Equal("(40)", GreatHall("Stock/Food/Value"));
            Assert.Equal(new[] { "Stone Walls", "Watchtower" }, GreatHallColumn("Upgrades", "Name"));

            // Setting the raid time alone is not expected to change the row; the list is read
            // again only when the day advances a minute. The expected 100:01 matches 6001 as 100 ×
            // 60 + 1.
            _scene.Raid.Time = 6001;
            _scene.Get<IDateTimeSceneManager>().Day.AddMinutes(1);
            Assert.Equal(new[] { "100:01" }, GreatHallColumn("Details/Expeditions", "Time"));

            // Escape both raises the plate's finish event and hides the board.
            _scene.PressEscape();
            Assert.True(l_finished);
            Assert.False(_scene.GreatHallBoard.gameObject.activeSelf);
        }

        [Fact]
        public void ExpeditionCount_ShowsRunningOverMaxBoats_AndNoMaxWithoutBoats()
        {
            _scene.Interact(_scene.GreatHall);
            // Without a boats controller the maximum is left blank, which gives "0/" rather than
            // "0/3". A stopped raid leaves the expedition list empty. Both changes only show after
            // the minute tick.
            _scene.Get<RaidsSceneManager>().BoatsController = null;
            _scene.Raid.IsRunning = false;
            _scene.Get<IDateTimeSceneManager>().Day.AddMinutes(1);

            Assert.Equal("0/", GreatHall("Details/Military_Details_Controller/Amount"));
            Assert.Empty(GreatHallColumn("Details/Expeditions", "Name"));
        }

        [Fact]
        public void GreatHallStockLines_CountWarriorsAtHome_CeilTheNeed_AndShowAnOffNeedAsGreyZero()
        {
            _scene.Interact(_scene.GreatHall);
            _scene.Update();
            // Food and Meds show the rounded-up need of the warriors at home. Fuel shows 0 because
            // the fuel need is off, and that 0 is drawn in grey.
            Assert.Equal("2", GreatHall("Stock/Food/Required"));
            Assert.Equal("1", GreatHall("Stock/Meds/Required"));
            Assert.Equal("0", GreatHall("Stock/Fuel/Required"));
            // The colour is read from the text component itself, which is found by its path
            // suffix.
            Assert.Equal(Color.grey, SettlementScene.Texts(_scene.GreatHallBoard).Single(x => x.Path.EndsWith("Fuel/Required")).Text.color);

            // Giving the second warrior a settler is expected to raise food from 2 to 3. Enabling
            // the fuel need turns its 0 into 1 and its colour to white.
            _scene.Get<RaidsSceneManager>().Warriors[1].Settler = new SettlerAiManager();
            _scene.Get<SettlersConsumptionSceneManager>().EnableFuelNeed = true;
            _scene.Update();
            Assert.Equal("3", GreatHall("Stock/Food/Required"));
            Assert.Equal("1", GreatHall("Stock/Fuel/Required"));
            Assert.Equal(Color.white, SettlementScene.Texts(_scene.GreatHallBoard).Single(x => x.Path.EndsWith("Fuel/Required")).Text.color);
        }

        [Fact]
        public void UpgradeLists_ShowTheUpgradesNotBuilt_OrTheEmptyText()
        {
            // One built upgrade leaves only Watchtower, and two leave none, so built upgrades are
            // taken off the front of the list.
            _scene.GreatHall.Construction.Site.BuiltUpgrades = 1;
            _scene.Interact(_scene.GreatHall);
            Assert.Equal(new[] { "Watchtower" }, GreatHallColumn("Upgrades", "Name"));
            Assert.DoesNotContain(SettlementScene.Texts(_scene.GreatHallBoard), x => x.Path.EndsWith("Empty_List_Text"));
            // The board is closed before reopening so that it is built again from the new upgrade
            // count.
            _scene.PressEscape();

            _scene.GreatHall.Construction.Site.BuiltUpgrades = 2;
            _scene.Interact(_scene.GreatHall);
            Assert.Empty(GreatHallColumn("Upgrades", "Name"));
            Assert.Equal("No upgrades left", GreatHall("Upgrades/Empty_List_Text"));
        }

        [Fact]
        public void PlateOfAnotherKind_OpensNoBoard()
        {
            // The Smithy plate is of a kind that none of the three boards handles, so all of them
            // must stay hidden.
            _scene.Interact(_scene.Smithy);
            _scene.Update();

            Assert.DoesNotContain(new[] { _scene.GreatHallBoard, _scene.HouseBoard, _scene.StorageBoard }, x => x.gameObject.activeSelf);
        }

        [Fact]
        public void StorageBoard_ShowsTheAllowedTabs_AndAReadOnlyStockList_RefreshedOnEveryChange()
        {
            // The inventory is taken before the board opens so that later AddItem calls can be
            // checked against the open board.
            var l_inventory = _scene.Get<IStorageSceneManager>().StorageItemsLookup[_scene.WarehouseType].Inventory;
            _scene.Interact(_scene.Warehouse);
            _scene.Update();
            string Storage(string p_path) => Shown.Text(_scene.StorageBoard, "Storage Board/" + p_path);
            string[] List(string p_column) => Shown.Column(_scene.StorageBoard, "Storage Board/Storage Inventory (SubPanel)/Slots", p_column).ToArray();
            string[] Tabs() => Shown.Column(_scene.StorageBoard, "Storage Board/Storage Inventory (SubPanel)/Tabs", "Label").ToArray();

            Assert.Equal("Warehouse", Storage("Header/Building_Name"));
            Assert.Equal(new[] { "All", "Tools", "Valuables" }, Tabs());
            Assert.Equal(new[] { "Axe", "Silver Ring" }, List("Name"));
            Assert.Equal(new[] { "3", "1" }, List("Amount"));
            // No slot can be dragged, which makes the stock list read-only. The silver and weight
            // totals stay blank.
            Assert.All(_scene.StorageBoard.GetComponentsInChildren<InventorySlot>(), x => Assert.False(x.IsDraggable));
            Assert.Equal("", Storage("Storage Inventory (SubPanel)/Totals/Silver_Text"));
            Assert.Equal("", Storage("Storage Inventory (SubPanel)/Totals/Weight_Text"));

            // Adding 2 axes to the 3 already stored shows 5 at once, without reopening the board.
            l_inventory.AddItem(_scene.Axe, 2);
            Assert.Equal(new[] { "5", "1" }, List("Amount"));

            _scene.PressEscape();
            Assert.False(_scene.StorageBoard.gameObject.activeSelf);
            // The ring is added while the board is closed. The Granary then shows its own list,
            // tabs and header on the same board object.
            l_inventory.AddItem(_scene.Ring, 1);

            _scene.Interact(_scene.Granary);
            Assert.Equal("Granary", Storage("Header/Building_Name"));
            Assert.Equal(new[] { "All", "Food" }, Tabs());
            Assert.Equal(new[] { "Bread" }, List("Name"));
        }
    }
}
