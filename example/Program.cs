/*
 * Runs one scripted session against a SettlementScene: each Step does one action, sends one panel
 * Update, then prints the texts of whichever of the three boards is active. All steps share the
 * static s_scene that Main builds first, and state carries over from one step to the next, so the
 * order of the steps is part of what is printed. Actions reach the boards in three ways: plate
 * interactions and Escape through the scene, onClick listeners invoked directly, and changes to
 * scene data such as the raid, the day and the warehouse inventory.
 */
using System;
using System.Linq;
using ElleLia.Core.UI.Data;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Summary.Data;
using ElleLia.VF.Settlement.Summary.Presentation;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the engine's part for the settlement scene, then the player's: opens each board through a
    /// plate, sorts and selects settlers, lets game minutes pass, adds an item and presses Escape,
    /// printing what the open board shows after each step.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Assigned once at the start of Main; Step and Label read it, so neither may run before
        /// that.
        /// </summary>
        private static SettlementScene s_scene;

        public static void Main()
        {
            s_scene = new SettlementScene();
            // The empty action still gets the Update and the print, so the boards are shown before
            // any interaction.
            Step("Start: every board is created and hidden", () => { });

            Step("Interact with the Longhouse's plate", () => s_scene.Interact(s_scene.Longhouse));
            // Invokes the label's onClick listeners directly, with no input involved; the same
            // label is clicked twice in a row so the two prints can be compared.
            Step("Click the Happiness label", () => Label(SettlerSortingType.Happiness).Button.onClick.Invoke());
            Step("Click the Happiness label again", () => Label(SettlerSortingType.Happiness).Button.onClick.Invoke());
            // The search runs only when the step's action is invoked, not when Main builds the
            // lambda; First throws InvalidOperationException if no row on an active object has the
            // Name text "Bjorn".
            Step("Click Bjorn's row", () => s_scene.HouseBoard.GetComponentsInChildren<SettlementSummarySettlerReferences>()
                                                   .First(x => x.Name.text == "Bjorn").Button.onClick.Invoke());
            Step("Press Escape", s_scene.PressEscape);
            Step("Interact with the Hut's plate (an empty house)", () => s_scene.Interact(s_scene.Hut));
            Step("Press Escape", s_scene.PressEscape);

            // Fetched with the required lookup, which throws if the scene holds no
            // IDateTimeSceneManager; both minute steps below call AddMinutes on this same l_day.
            var l_day = s_scene.Get<IDateTimeSceneManager>().Day;
            Step("Interact with the Great Hall's plate", () => s_scene.Interact(s_scene.GreatHall));
            Step("A game minute passes; the raid has 65 seconds left", () =>
            {
                // The raid's time is changed before the minute is added, so the new value is in
                // place when AddMinutes runs and when Step's Update follows.
                s_scene.Raid.Time = 65;
                l_day.AddMinutes(1);
            });
            Step("A game minute passes; the raid is back", () =>
            {
                // Same order as the step above: the raid is changed first, then the minute passes.
                s_scene.Raid.IsRunning = false;
                l_day.AddMinutes(1);
            });
            Step("Press Escape", s_scene.PressEscape);

            var l_storages = s_scene.Get<IStorageSceneManager>();
            Step("Interact with the warehouse's plate", () => s_scene.Interact(s_scene.Warehouse));
            // The key is the same WarehouseType asset that SetSceneData used, so this adds to the
            // inventory that already got three axes and a ring there.
            Step("Two axes are added to the warehouse", () => l_storages.StorageItemsLookup[s_scene.WarehouseType].Inventory.AddItem(s_scene.Axe, 2));
            Step("Press Escape", s_scene.PressEscape);
            Step("Interact with the granary's plate", () => s_scene.Interact(s_scene.Granary));
            Step("Press Escape", s_scene.PressEscape);

            Step("Interact with the Smithy's plate (no board takes a workshop)", () => s_scene.Interact(s_scene.Smithy));
        }

        private static SettlementSummaryUISortingLabelRef Label(SettlerSortingType p_sorting)
        {
            // Picks a label by position, so the cast value must equal that label's place among the
            // five labels in the order BuildHouseBoard creates them (Name, Home, Profession,
            // Health, Happiness).
            return s_scene.HouseBoard.GetComponentsInChildren<SettlementSummaryUISortingLabelRef>()[(int)p_sorting];
        }

        /// <summary>
        /// Does the step, lets one frame pass and prints every active text of the open boards.
        /// </summary>
        private static void Step(string p_step, Action p_action)
        {
            Console.WriteLine($"== {p_step}");
            p_action();
            s_scene.Update();
            // A board counts as open when its own root object is active; the storage board's
            // nested inventory sub panel is printed as part of the storage board, because Texts
            // searches all of its children.
            var l_open = new[] { s_scene.GreatHallBoard, s_scene.HouseBoard, s_scene.StorageBoard }.Where(x => x.gameObject.activeSelf).ToList();
            if (l_open.Count == 0) Console.WriteLine("   (no board is open)");
            foreach (PanelReferences l_board in l_open)
            {
                foreach (var (l_path, l_text) in SettlementScene.Texts(l_board))
                    Console.WriteLine($"   {l_path}: {l_text.text}{(l_text.color.Equals(Color.white) ? "" : " (grey)")}");
                // Only labels whose Arrow object is active are listed; a positive y scale prints
                // "up", and zero or negative prints "down", e.g. -1 gives "down".
                foreach (var l_label in l_board.GetComponentsInChildren<SettlementSummaryUISortingLabelRef>().Where(x => x.Arrow.gameObject.activeSelf))
                    Console.WriteLine($"   sorted by {l_label.Sorting}, arrow {(l_label.Arrow.localScale.y > 0 ? "up" : "down")}");
            }
        }
    }
}
