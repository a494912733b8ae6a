/*
 * Assembles a settlement in memory: assets as fields, three boards as GameObject trees under one
 * canvas, and the managers' contents written through Get once the installer has had its Awake.
 * Hidden fields are filled with Serialized.With, so every field name passed as a string must exist
 * on the object's type or one of its base types, or construction throws MissingFieldException.
 * Child names form the paths that Program prints, and the order in which children are created is
 * the order in which GetComponentsInChildren returns them. Program then drives the scene through
 * Interact, PressEscape and Update.
 */
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Construction.Presentation;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Gods.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Presentation;
using ElleLia.VF.Items.Presentation;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Summary.Data;
using ElleLia.VF.Settlement.Summary.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// What the scene, its prefabs and its assets hold, built as the engine would load them, with the
    /// settlement's scene data set between Awake and Start.
    /// </summary>
    public class SettlementScene
    {
        public const uint c_housesTypeId = 1310726;

        /// <summary>
        /// The constant is a uint and the other ids carry the u suffix, because SetValue will not
        /// convert a boxed int to another numeric type; each boxed id must match _id's declared
        /// type.
        /// </summary>
        public readonly ConstructionTypeSO HouseType = Serialized.Asset<ConstructionTypeSO>("Houses").With("_id", c_housesTypeId);
        public readonly ConstructionTypeSO MilitaryType = Serialized.Asset<ConstructionTypeSO>("Military").With("_id", 1310727u);
        public readonly ConstructionTypeSO StorageType = Serialized.Asset<ConstructionTypeSO>("Storages").With("_id", 1310728u);
        public readonly ConstructionTypeSO WorkshopType = Serialized.Asset<ConstructionTypeSO>("Workshops").With("_id", 1310729u);
        /// <summary>
        /// Field initializers cannot refer to other instance fields, so only assets that need
        /// nothing else are made here. Axe, Ring and Bread, and the storage types' category lists,
        /// are filled in the constructor once these categories exist.
        /// </summary>
        public readonly ItemCategorySO Tools = Serialized.Asset<ItemCategorySO>("Tools");
        public readonly ItemCategorySO Food = Serialized.Asset<ItemCategorySO>("Food");
        public readonly ItemCategorySO Valuables = Serialized.Asset<ItemCategorySO>("Valuables");
        public readonly StorageTypeSO WarehouseType = Serialized.Asset<StorageTypeSO>("Warehouse");
        public readonly StorageTypeSO GranaryType = Serialized.Asset<StorageTypeSO>("Granary");
        public readonly ItemSO Axe;
        public readonly ItemSO Ring;
        public readonly ItemSO Bread;
        /// <summary>
        /// Both go to the house board: SortSound to the settlers list controller, SettlerSound to
        /// the scheme's SFX collection.
        /// </summary>
        public readonly AK.Wwise.Event SortSound = new AK.Wwise.Event("Play_Sort_Button");
        public readonly AK.Wwise.Event SettlerSound = new AK.Wwise.Event("Play_Settler_Button");

        /// <summary>
        /// Assigned in the constructor; each is the root of one board under the canvas and carries
        /// that board's PanelReferences.
        /// </summary>
        public readonly PanelReferences GreatHallBoard;
        public readonly PanelReferences HouseBoard;
        public readonly PanelReferences StorageBoard;

        /// <summary>
        /// Not readonly, because SetSceneData assigns them and readonly fields can be set only in a
        /// constructor or an initializer; Program also changes Raid's Time and IsRunning later.
        /// </summary>
        public HouseBuildingManager Longhouse;
        public HouseBuildingManager Hut;
        public MilitaryBuildingManager GreatHall;
        public StorageBuildingManager Warehouse;
        public StorageBuildingManager Granary;
        public WorkplaceBuildingManager Smithy;
        public Expedition Raid;

        private readonly SettlementSceneInstaller _installer;
        private readonly PanelsController _panels;

        public SettlementScene()
        {
            // Runs first so the "Summary" and "Attributes" entries exist before any
            // LocalizedString that names them is built; those table names and keys must match the
            // ones used by Text and by the attribute controllers.
            FillStringTables();
            // The warehouse accepts Tools and Valuables and the granary accepts Food, which
            // matches the category of each item stored in SetSceneData.
            WarehouseType.With("_allowedCategories", new List<ItemCategorySO> { Tools, Valuables });
            GranaryType.With("_allowedCategories", new List<ItemCategorySO> { Food });
            // Each item gets its own guid (1, 2, 3) and one category.
            Axe = Serialized.Asset<ItemSO>("Axe").With("_guid", 1u).With("_category", Tools);
            Ring = Serialized.Asset<ItemSO>("Silver Ring").With("_guid", 2u).With("_category", Valuables);
            Bread = Serialized.Asset<ItemSO>("Bread").With("_guid", 3u).With("_category", Food);

            new GameObject("Main Camera").AddComponent<Camera>();
            // The installer's type lists hold the same asset instances that the boards and
            // SetSceneData use, so lookups keyed by these assets resolve to the installer's
            // entries.
            _installer = new GameObject("Scene Installer").AddComponent<SettlementSceneInstaller>()
                .With("_constructionTypes", new List<ConstructionTypeSO> { HouseType, MilitaryType, StorageType, WorkshopType })
                .With("_storageTypes", new List<StorageTypeSO> { WarehouseType, GranaryType })
                .With("_largeResourcesDatabase", Serialized.Asset<LargeResourcesDatabaseSO>("Large Resources"));
            var l_canvas = new GameObject("Canvas");
            // The panels controller lives on the canvas, and all three boards are built as its
            // children before its Start is sent.
            _panels = l_canvas.AddComponent<PanelsController>().With("_sceneInstaller", _installer);
            GreatHallBoard = BuildGreatHallBoard(l_canvas.transform);
            HouseBoard = BuildHouseBoard(l_canvas.transform);
            StorageBoard = BuildStorageBoard(l_canvas.transform);

            // SetSceneData reaches the managers through Container, which belongs to the installer,
            // so it runs after the installer's Awake. The panels' Start comes last, after the
            // settlers, buildings and stores exist.
            Serialized.Send(_installer, "Awake");
            SetSceneData();
            Serialized.Send(_panels, "Start");
        }

        public ISceneContainer Container => _installer.Container;
        /// <summary>
        /// Both getters use the required lookup, so a missing manager throws; the cast also throws
        /// InvalidCastException if the element found is not this concrete class.
        /// </summary>
        public InteractionPlayerManager Player => (InteractionPlayerManager)Container.Project.Player.GetElement<IInteractionPlayerManager>(true);
        public InputSceneManager Input => (InputSceneManager)Container.GetElement<IInputSceneManager>(true);

        public T Get<T>() { return Container.GetElement<T>(true); }

        /// <summary>
        /// One simulated frame, sent only to the panels controller.
        /// </summary>
        public void Update() { Serialized.Send(_panels, "Update"); }

        /// <summary>
        /// Takes object so any of the building manager kinds can be wrapped in a plate; the
        /// RaycastHit is an empty default.
        /// </summary>
        public void Interact(object p_building) { Player.StartInteraction(new BuildingPlateObjectManager(p_building), new RaycastHit()); }

        /// <summary>
        /// Presses the UI layout's ClosePanel action on the scene's input manager.
        /// </summary>
        public void PressEscape() { Input.Press(Input.UiInputLayout.ClosePanel); }

        /// <summary>
        /// The active texts under a panel, by their path, in the order they stand.
        /// </summary>
        public static List<(string Path, TextMeshProUGUI Text)> Texts(PanelReferences p_panel)
        {
            // GetComponentsInChildren without includeInactive skips texts under inactive objects,
            // and Where drops disabled components, so a text is listed only when its object is
            // active and it is enabled.
            return p_panel.GetComponentsInChildren<TextMeshProUGUI>().Where(x => x.enabled).Select(x => (PathOf(x.transform, p_panel.transform), x)).ToList();
        }

        private static string PathOf(Transform p_transform, Transform p_root)
        {
            // Recurses up to p_root, e.g. a "Value" under "Population" under "Statistics" of
            // "House Board" gives "House Board/Statistics/Population/Value". A transform that is
            // not under p_root reaches a null parent and throws.
            return p_transform == p_root ? p_root.gameObject.name : PathOf(p_transform.parent, p_root) + "/" + p_transform.gameObject.name;
        }

        private static void FillStringTables()
        {
            foreach (var l_entry in new[]
                     {
                         ("Healthy", "Healthy"), ("Sick", "Sick"), ("VerySick", "Very sick"), ("AssignHouse", "Assign settlers to this house"),
                         ("Homeless", "Homeless"), ("NoProfession", "None"), ("Male", "Male"), ("Female", "Female"),
                         ("Warehouse", "Warehouse"), ("Granary", "Granary"), ("Faithless", "Faithless"), ("Devout", "Devout"),
                         ("Zealous", "Zealous"), ("Defenceless", "Defenceless"), ("Guarded", "Guarded"), ("Fortified", "Fortified")
                     })
                StringTables.Set("Summary", l_entry.Item1, l_entry.Item2);
            // Each attribute's key and shown text are both its enum name, e.g. "Strength".
            foreach (var l_type in AttributeTypes) StringTables.Set("Attributes", l_type.ToString(), l_type.ToString());
        }

        /// <summary>
        /// One attribute controller is built per entry, in this order; FillStringTables uses the
        /// same array for its keys.
        /// </summary>
        private static readonly SettlementSummaryAttributeType[] AttributeTypes =
        {
            SettlementSummaryAttributeType.Gender, SettlementSummaryAttributeType.Strength, SettlementSummaryAttributeType.Intelligence,
            SettlementSummaryAttributeType.Perception, SettlementSummaryAttributeType.Agility, SettlementSummaryAttributeType.Endurance,
            SettlementSummaryAttributeType.Happiness, SettlementSummaryAttributeType.House, SettlementSummaryAttributeType.Health,
            SettlementSummaryAttributeType.Profession
        };

        private static LocalizedString Text(string p_entry) { return new LocalizedString("Summary", p_entry); }

        /// <summary>
        /// Each new child goes after its existing siblings, and this creation order is the order in
        /// which Program's searches and Texts see them.
        /// </summary>
        private static GameObject Child(Transform p_parent, string p_name)
        {
            var l_child = new GameObject(p_name);
            l_child.transform.SetParent(p_parent);
            return l_child;
        }

        private static TextMeshProUGUI Label(Transform p_parent, string p_name)
        {
            return Child(p_parent, p_name).AddComponent<TextMeshProUGUI>();
        }

        /// <summary>
        /// A panel element; its rows are made from the prefab under the content, by default a "Rows" child.
        /// </summary>
        private static UiElement Element(GameObject p_root, RectTransform p_rowPrefab = null, GameObject p_content = null)
        {
            // Without a row prefab the element has only its transform. With one, rows go under
            // p_content, or under a new "Rows" child when none is given, e.g.
            // Military_Details_Controller/Rows.
            var l_element = new UiElement().With("_transform", p_root.transform);
            if (p_rowPrefab != null) l_element.With("_content", (p_content ?? Child(p_root.transform, "Rows")).transform).With("_template", p_rowPrefab);
            return l_element;
        }

        private static RectTransform Prefab<T>(string p_name, params string[] p_texts) where T : MonoBehaviour, new()
        {
            var l_prefab = new GameObject(p_name);
            var l_component = l_prefab.AddComponent<T>();
            // Each text name becomes a label child and the field named "_" plus the lowercased
            // name, e.g. "Defence" sets "_defence", so the names passed must match the component's
            // fields.
            foreach (var l_text in p_texts) l_component.With("_" + l_text.ToLowerInvariant(), Label(l_prefab.transform, l_text));
            return (RectTransform)l_prefab.transform;
        }

        /// <summary>
        /// A new row is made on every call, so the great hall and storage boards each get their own
        /// upgrade row.
        /// </summary>
        private static RectTransform UpgradePrefab() { return Prefab<ConstructionUpgradeUiController>("Upgrade Row", "Name"); }

        private PanelReferences BuildGreatHallBoard(Transform p_canvas)
        {
            // The health texts in this scheme reuse the same Summary keys as the house board's
            // scheme.
            var l_scheme = Serialized.Asset<GreatHallBoardUIControllerSchemeSO>("Great Hall Board Scheme")
                .With("_healthyText", Text("Healthy")).With("_sickText", Text("Sick")).With("_verySickText", Text("VerySick"));
            var l_root = new GameObject("Great Hall Board");
            l_root.transform.SetParent(p_canvas);

            var l_details = Child(l_root.transform, "Details");
            Label(l_details.transform, "Building_Name");
            var l_military = Child(l_details.transform, "Military_Details_Controller");
            Label(l_military.transform, "Amount");
            var l_warriorRow = Prefab<SettlementSummaryWarriorReferences>("Warrior Row", "Name", "Rank", "Health", "Attack", "Defence", "Salary");
            // Warrior rows are made under Military_Details_Controller/Rows, beside the Amount
            // label.
            l_military.AddComponent<SettlementSummaryBuildingDetailsController>().With("_element", Element(l_military, l_warriorRow));
            var l_expeditions = Child(l_details.transform, "Expeditions_Details_Controller");
            var l_expeditionRow = Prefab<SettlementSummaryMilitaryBuildingReferences>("Expedition Row", "Name", "Warriors", "Attack", "Defence", "Time");
            l_expeditions.AddComponent<SettlementSummaryBuildingDetailsController>().With("_element", Element(l_expeditions, l_expeditionRow));

            var l_stock = Child(l_root.transform, "Stock");
            // The five stock lines each get both a Value and a Required label, because p_isStock
            // defaults to true.
            AddLine<GreatHallBoardClothingConsumptionStatisticUiController>(l_stock, "Clothing");
            AddLine<GreatHallBoardFoodConsumptionStatisticUiController>(l_stock, "Food");
            AddLine<GreatHallBoardFuelConsumptionStatisticUiController>(l_stock, "Fuel");
            AddLine<GreatHallBoardMedsConsumptionStatisticUiController>(l_stock, "Meds");
            AddLine<GreatHallBoardWaterConsumptionStatisticUiController>(l_stock, "Water");

            var l_upgrades = Child(l_root.transform, "Upgrades");
            // Set directly rather than through a LocalizedString, so it reads the same whatever
            // the string tables hold.
            Label(l_upgrades.transform, "Empty_List_Text").text = "No upgrades left";
            // The element order is root, details, stock, upgrades; only the upgrades element has
            // rows.
            return l_root.AddComponent<PanelReferences>().With("_scheme", l_scheme).With("_panelElements",
                new[] { Element(l_root), Element(l_details), Element(l_stock), Element(l_upgrades, UpgradePrefab()) });
        }

        /// <summary>
        /// A statistic line; a stock line also shows what is required.
        /// </summary>
        private static void AddLine<T>(GameObject p_parent, string p_name, bool p_isStock = true) where T : MonoBehaviour, new()
        {
            var l_line = Child(p_parent.transform, p_name);
            // With searches T and each of its base types, so "value" and "_requiredValue" are
            // found wherever in T's hierarchy they are declared.
            var l_statistic = l_line.AddComponent<T>().With("value", Label(l_line.transform, "Value"));
            if (p_isStock) l_statistic.With("_requiredValue", Label(l_line.transform, "Required"));
        }

        private PanelReferences BuildHouseBoard(Transform p_canvas)
        {
            // Pairs a points threshold with the Summary entry that names that level.
            SettlementSummaryStatisticsData.PointsLevel Level(int p_threshold, string p_name) =>
                new SettlementSummaryStatisticsData.PointsLevel { PointsThreshold = p_threshold, LevelName = Text(p_name) };
            // The happiness levels are an empty array, while faith has thresholds 0, 3 and 6 and
            // protection has thresholds 1, 2 and 5.
            var l_data = new SettlementSummaryStatisticsData()
                .With("_happinessPointsLevels", new SettlementSummaryStatisticsData.PointsLevel[0])
                .With("_faithPointsLevels", new[] { Level(0, "Faithless"), Level(3, "Devout"), Level(6, "Zealous") })
                .With("_protectionPointsLevels", new[] { Level(1, "Defenceless"), Level(2, "Guarded"), Level(5, "Fortified") });
            // Only the settler button's sound is set in this collection.
            var l_sounds = new SettlementSummaryUiSFXCollection { SettlerButtonSFX = SettlerSound };
            var l_scheme = Serialized.Asset<HouseBoardUiControllerSchemeSO>("House Board Scheme")
                .With("_assignHouseText", Text("AssignHouse")).With("_statisticsData", l_data).With("_homelessText", Text("Homeless"))
                .With("_noProfessionText", Text("NoProfession")).With("_maleText", Text("Male")).With("_femaleText", Text("Female"))
                .With("_healthyText", Text("Healthy")).With("_sickText", Text("Sick")).With("_verySickText", Text("VerySick"))
                .With("_sfxCollection", l_sounds);
            var l_root = new GameObject("House Board");
            l_root.transform.SetParent(p_canvas);

            var l_header = Child(l_root.transform, "Header");
            Label(l_header.transform, "Building_Name");
            // Unlike the other two boards, no text is written into this Empty_List_Text here.
            Label(l_header.transform, "Empty_List_Text");

            var l_statistics = Child(l_root.transform, "Statistics");
            // The twelve count lines pass false and get only a Value label; the five consumption
            // lines below use the default and also get Required.
            AddLine<SettlementSummaryPopulationStatisticUiController>(l_statistics, "Population", false);
            AddLine<SettlementSummaryHappinessStatisticUiController>(l_statistics, "Happiness", false);
            AddLine<SettlementSummaryHomelessSettlersStatisticUiController>(l_statistics, "Homeless", false);
            AddLine<SettlementSummaryBuildingsStatisticUiController>(l_statistics, "Houses", false);
            AddLine<SettlementSummaryWorkersStatisticUiController>(l_statistics, "Workers", false);
            AddLine<SettlementSummarySalariesStatisticUiController>(l_statistics, "Salaries", false);
            AddLine<SettlementSummaryTaxIncomeStatisticUiController>(l_statistics, "Tax Income", false);
            AddLine<SettlementSummaryTaxDepositedStatisticUiController>(l_statistics, "Tax Deposited", false);
            AddLine<SettlementSummaryFaithStatisticUiController>(l_statistics, "Faith", false);
            AddLine<SettlementSummaryProtectionStatisticUiController>(l_statistics, "Protection", false);
            AddLine<SettlementSummaryHungrySettlersStatisticUiController>(l_statistics, "Hungry", false);
            AddLine<SettlementSummarySickSettlersStatisticUiController>(l_statistics, "Sick", false);
            AddLine<SettlementSummaryFoodConsumptionStatisticUiController>(l_statistics, "Food");
            AddLine<SettlementSummaryFuelConsumptionStatisticUiController>(l_statistics, "Fuel");
            AddLine<SettlementSummaryWaterConsumptionStatisticUiController>(l_statistics, "Water");
            AddLine<SettlementSummaryMedsConsumptionStatisticUiController>(l_statistics, "Meds");
            AddLine<SettlementSummaryClothingConsumptionStatisticUiController>(l_statistics, "Clothing");

            var l_settlers = Child(l_root.transform, "Settlers");
            var l_labels = Child(l_settlers.transform, "Labels");
            // Program's Label helper finds these labels by their position, so this creation order
            // is what its (int)SettlerSortingType index counts against.
            foreach (var l_sorting in new[] { SettlerSortingType.Name, SettlerSortingType.Home, SettlerSortingType.Profession, SettlerSortingType.Health, SettlerSortingType.Happiness })
            {
                var l_label = Child(l_labels.transform, l_sorting + " Label");
                var l_arrow = Child(l_label.transform, "Arrow");
                // The Button sits on the label's own object, and the Arrow child is what Program
                // reads for the active arrow and its direction.
                l_label.AddComponent<SettlementSummaryUISortingLabelRef>().With("_button", l_label.AddComponent<Button>())
                    .With("_arrow", l_arrow.transform).With("_sorting", l_sorting);
            }

            var l_list = Child(l_settlers.transform, "Settlers_List");
            var l_row = Prefab<SettlementSummarySettlerReferences>("Settler Row", "Name", "Home", "Profession", "Health", "Happiness");
            // The selection background is created inactive, so a new row starts unselected.
            var l_selection = Child(l_row, "Selection");
            l_selection.SetActive(false);
            l_row.GetComponent<SettlementSummarySettlerReferences>().With("_button", l_row.gameObject.AddComponent<Button>())
                .With("_selectionBackground", l_selection.AddComponent<Image>());
            // The settlers list controller gets the sort sound; the rows themselves are placed by
            // the settlers element below.
            l_list.AddComponent<SettlementSummaryListUIController>().With("_sortButtonSFX", SortSound);

            var l_attributes = Child(l_root.transform, "Attributes");
            foreach (var l_type in AttributeTypes)
            {
                var l_attribute = Child(l_attributes.transform, l_type.ToString());
                // Each attribute gets a Name and a Value label, an Icon image, a sprite named
                // after the type, and a LocalizedString keyed in the Attributes table by the enum
                // name.
                l_attribute.AddComponent<SettlementSummaryAttributeController>().With("_nameElement", Label(l_attribute.transform, "Name"))
                    .With("_valueElement", Label(l_attribute.transform, "Value")).With("_imageElement", Child(l_attribute.transform, "Icon").AddComponent<Image>())
                    .With("_type", l_type).With("_iconAsset", new Sprite { name = l_type + " Icon" })
                    .With("_localizedName", new LocalizedString("Attributes", l_type.ToString()));
            }

            // The settlers element puts rows made from l_row into Settlers_List rather than into a
            // new Rows child.
            return l_root.AddComponent<PanelReferences>().With("_scheme", l_scheme).With("_panelElements",
                new[] { Element(l_root), Element(l_header), Element(l_statistics), Element(l_settlers, l_row, l_list), Element(l_attributes) });
        }

        private PanelReferences BuildStorageBoard(Transform p_canvas)
        {
            // The scheme holds both storage type assets and a name for each.
            var l_scheme = Serialized.Asset<StorageBoardUiControllerSchemeSO>("Storage Board Scheme")
                .With("_warehouseType", WarehouseType).With("_granaryType", GranaryType)
                .With("_warehouseName", Text("Warehouse")).With("_granaryName", Text("Granary"));
            var l_root = new GameObject("Storage Board");
            l_root.transform.SetParent(p_canvas);

            var l_header = Child(l_root.transform, "Header");
            Label(l_header.transform, "Building_Name");
            // The storage board's upgrade rows go under Upgrades/Rows, separate from this header
            // text.
            Label(l_header.transform, "Empty_List_Text").text = "No upgrades left";
            var l_upgrades = Child(l_root.transform, "Upgrades");

            // Slot fields are "_name" and "_amount".
            var l_slot = Prefab<InventorySlot>("Item Slot", "Name", "Amount");
            var l_listScheme = Serialized.Asset<StorageListUiControllerSchemeSO>("Storage List Scheme")
                .With("_data", new ItemListUIData().With("_slotTemplate", l_slot.GetComponent<InventorySlot>()));
            var l_list = Child(l_root.transform, "Storage Inventory (SubPanel)");
            var l_tabs = Child(l_list.transform, "Tabs");
            // The null entry makes the "All" tab, with _all set and no category; each other tab
            // holds exactly one category, and its label shows the tab's object name.
            foreach (var l_category in new[] { null, Tools, Food, Valuables })
            {
                var l_tab = Child(l_tabs.transform, l_category?.name ?? "All");
                Label(l_tab.transform, "Label").text = l_tab.name;
                var l_itemTab = l_tab.AddComponent<ItemTab>().With("_all", l_category == null);
                if (l_category != null) l_itemTab.Categories.Add(l_category);
            }
            var l_totals = Child(l_list.transform, "Totals");
            // The totals start as the literal text "0".
            Label(l_totals.transform, "Silver_Text").text = "0";
            Label(l_totals.transform, "Weight_Text").text = "0";
            var l_slots = Child(l_list.transform, "Slots");
            // The sub panel has its own PanelReferences and list scheme; its Totals and Slots
            // elements have no row prefab, so no Rows child is made.
            l_list.AddComponent<PanelReferences>().With("_scheme", l_listScheme).With("_panelElements", new[] { Element(l_totals), Element(l_slots) });

            // The sub panel is not among this board's elements, but it is a child of the board
            // root, so Texts on the board includes its labels.
            return l_root.AddComponent<PanelReferences>().With("_scheme", l_scheme).With("_panelElements",
                new[] { Element(l_root), Element(l_header), Element(l_upgrades, UpgradePrefab()) });
        }

        /// <summary>
        /// The settlement: five settlers, two houses (one empty), a smithy, a great hall with two
        /// warriors and a running raid, a warehouse and a granary.
        /// </summary>
        private void SetSceneData()
        {
            SettlerAiManager Settler(string p_name, SettlerGender p_gender, int p_happiness, string p_profession, int p_strength)
            {
                // A null profession name leaves Profession null, as for Bjorn.
                var l_settler = new SettlerAiManager { Profession = p_profession == null ? null : new SettlerProfession { Name = p_profession } };
                l_settler.BaseInfo.Name = p_name;
                l_settler.BaseInfo.Gender = p_gender;
                l_settler.BaseInfo.Strength = p_strength;
                // Intelligence, Perception, Agility and Endurance are the same for all five
                // settlers (5, 6, 4, 7); only strength and happiness differ.
                l_settler.BaseInfo.Intelligence = 5;
                l_settler.BaseInfo.Perception = 6;
                l_settler.BaseInfo.Agility = 4;
                l_settler.BaseInfo.Endurance = 7;
                l_settler.Happiness.Value = p_happiness;
                // Every settler is registered with the settlement AI manager, whether or not it
                // gets a house.
                Get<ISettlementAiSceneManager>().Objects.Add(l_settler);
                return l_settler;
            }

            var l_astrid = Settler("Astrid", SettlerGender.Female, 7, "Farmer", 4);
            var l_bjorn = Settler("Bjorn", SettlerGender.Male, 4, null, 8);
            // Bjorn is the only sick and hungry settler; Sigrid is resting and Eirik is exploring.
            l_bjorn.Sickness.State = SicknessState.Sick;
            l_bjorn.Flags = SettlerFlags.Hungry;
            var l_sigrid = Settler("Sigrid", SettlerGender.Female, 9, "Smith", 6);
            l_sigrid.Flags = SettlerFlags.Resting;
            var l_ulf = Settler("Ulf", SettlerGender.Male, 5, "Warrior", 9);
            var l_eirik = Settler("Eirik", SettlerGender.Male, 6, "Warrior", 7);
            l_eirik.Flags = SettlerFlags.Exploring;

            var l_constructions = Get<ConstructionSceneManager>();
            // Registers the building's construction and returns the same object typed as T, so
            // each field keeps its concrete manager type.
            T Build<T>(T p_building) where T : BuildingManager
            {
                l_constructions.Register(p_building.Construction);
                return p_building;
            }

            // Astrid and Bjorn live in the Longhouse; the Hut has no settlers and a chest with 0
            // coins.
            Longhouse = Build(new HouseBuildingManager(Blueprint("Longhouse", HouseType, "Thatched Roof"), Chest(35)));
            Longhouse.SettlersController.Settlers.AddRange(new[] { l_astrid, l_bjorn });
            Hut = Build(new HouseBuildingManager(Blueprint("Hut", HouseType), Chest(0)));
            // Sigrid works in the Smithy and has no house.
            Smithy = Build(new WorkplaceBuildingManager(Blueprint("Smithy", WorkshopType)));
            Smithy.SettlersController.Settlers.Add(l_sigrid);
            GreatHall = Build(new MilitaryBuildingManager(Blueprint("Great Hall", MilitaryType, "Stone Walls", "Watchtower")));
            // Storage buildings are told their storage type; the blueprint names differ from the
            // storage type names.
            Warehouse = Build(new StorageBuildingManager(Blueprint("Storehouse", StorageType), WarehouseType));
            Granary = Build(new StorageBuildingManager(Blueprint("Grain Store", StorageType, "Second Floor"), GranaryType));
            // Each settler's tax is set to 3.
            Get<TaxesSceneManager>().TaxPerSettler = 3;

            var l_raids = Get<RaidsSceneManager>();
            // Ulf: level 3, rank wage 12, power 8, defence 6. Eirik: level 1, rank wage 5, power
            // 4, defence 3. Both are in the raid manager's list of warriors.
            var l_ulfWarrior = new WarriorController { Settler = l_ulf, Level = 3, Rank = new WarriorRank { Name = "Huscarl", Wage = 12 }, PowerPoints = 8, DefencePoints = 6 };
            var l_eirikWarrior = new WarriorController { Settler = l_eirik, Level = 1, Rank = new WarriorRank { Name = "Bondi", Wage = 5 }, PowerPoints = 4, DefencePoints = 3 };
            l_raids.Warriors.AddRange(new[] { l_ulfWarrior, l_eirikWarrior });
            // Eirik is the only warrior on the running raid, which starts at 125; Program later
            // sets its time to 65 and then stops it.
            Raid = new Expedition { Definition = new ExpeditionDefinition { Name = "Raid on the Coast" }, Warriors = new[] { l_eirikWarrior }, IsRunning = true, Time = 125 };
            var l_sector = new RaidSector();
            l_sector.Expeditions.Add(Raid);
            // The fishing trip has Ulf, a time of 0, and IsRunning left at its default.
            l_sector.Expeditions.Add(new Expedition { Definition = new ExpeditionDefinition { Name = "Fishing Trip" }, Warriors = new[] { l_ulfWarrior }, Time = 0 });
            l_raids.Sectors.Add(l_sector);
            // Up to three boats.
            l_raids.BoatsController = new BoatsController { MaxBoats = 3 };

            var l_consumption = Get<SettlersConsumptionSceneManager>();
            l_consumption.Config.ClothesDurabilityUsage = 0.4f;
            l_consumption.Config.NutritionUsage = 1.5f;
            l_consumption.Config.FuelUsage = 0.3f;
            l_consumption.Config.HydrationUsage = 1.5f;
            // Two meds usage entries, 0.5 and 0.25.
            l_consumption.Config.MedicamentsUsage.Add(new MedicamentsUsage { Usage = 0.5f });
            l_consumption.Config.MedicamentsUsage.Add(new MedicamentsUsage { Usage = 0.25f });
            l_consumption.ClothingAmount = 12;
            l_consumption.NutritionAmount = 40;
            l_consumption.FuelAmount = 20;
            l_consumption.MedsAmount = 5;
            l_consumption.HydrationAmount = 30;
            // The chained assignment sets the four named need flags to true.
            l_consumption.EnableClothingNeed = l_consumption.EnableNutritionNeed = l_consumption.EnableMedsNeed = l_consumption.EnableHydrationNeed = true;

            var l_gods = Get<GodsSceneManager>();
            // The indexer adds or overwrites each god's favor.
            l_gods.Favors["Odin"] = 4;
            l_gods.Favors["Thor"] = 3;
            l_gods.Favors["Freya"] = 4;

            var l_storages = Get<IStorageSceneManager>();
            // The warehouse starts with 3 axes and 1 ring, and the granary with 10 bread, each
            // item stored under the type that allows its category.
            l_storages.StorageItemsLookup[WarehouseType].Inventory.AddItem(Axe, 3);
            l_storages.StorageItemsLookup[WarehouseType].Inventory.AddItem(Ring, 1);
            l_storages.StorageItemsLookup[GranaryType].Inventory.AddItem(Bread, 10);
        }

        private static ConstructionBlueprint Blueprint(string p_name, ConstructionTypeSO p_type, params string[] p_upgrades)
        {
            // Each upgrade name becomes one stage element in the order given; with no names the
            // array is empty.
            return new ConstructionBlueprint { Name = p_name, Type = p_type, Upgrades = p_upgrades.Select(x => new ConstructionStageElement(x)).ToArray() };
        }

        private static HouseBuildingData Chest(int p_coins)
        {
            // The house data's object container holds only the tax chest, so a lookup for
            // TaxChestObjectManager through it finds this chest.
            return new HouseBuildingData(new ObjectInstaller(new ElementsContainer(new TaxChestObjectManager { CoinsToTake = p_coins })));
        }
    }
}
