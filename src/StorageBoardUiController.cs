/*
 * Opens a storage board when the player starts interacting with a building plate that holds a
 * storage building, and closes it when that plate's interaction finishes or the close-panel input
 * fires. The interaction handler records the plate and the storage building, sets the title from
 * the storage type and asks to show the panel. Activation then subscribes to input and inventory
 * updates, rebuilds the upgrade list, hides item tabs the storage type cannot hold, and fills the
 * sub-panel list from the shared inventory for that storage type. Activation reads the storage
 * building set by the interaction handler, so that handler must run first; deactivation undoes the
 * subscriptions and clears the building.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Construction.Presentation;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Presentation;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class StorageBoardUiController : PanelController
    {
        private StorageListUiController _storageListController;
        private IStorageSceneManager _storageSceneManager;
        private SettlementSceneManager _settlementSceneManager;
        private StorageTypeSO _warehouseType;
        private StorageTypeSO _granaryType;
        private IInteractionPlayerManager _interactionPlayerManager;
        private PlateInteraction _plateInteraction;
        private IStorage _storageBuildingManager;
        private bool _isContentLoaded;
        private TextMeshProUGUI _buildingName;
        private IInputSceneManager _inputSceneManager;
        private LocalizedString _warehouseName;
        private LocalizedString _granaryName;
        private TextMeshProUGUI _emptyUpgradeListInfo;
        private RuntimeElementsProvider _upgradesElement;

        public StorageBoardUiController(ref PanelControllerBaseData p_baseData, StorageTypeSO p_warehouseType, StorageTypeSO p_granaryType, LocalizedString p_warehouseName, LocalizedString p_granaryName)
            : base(ref p_baseData)
        {
            _inputSceneManager = SceneContainer.GetElement<IInputSceneManager>();
            // Adds a callback that reports whether this panel is active, so the input manager can
            // tie UI input to the panel being open.
            _inputSceneManager.EnableUiInput += () => IsActive;

            _interactionPlayerManager = SceneContainer.Project.Player.GetElement<IInteractionPlayerManager>();
            // Subscribed once for the controller's lifetime, so every interaction start reaches
            // the handler, whether the panel is open or not.
            _interactionPlayerManager.OnStartInteraction += InteractionStartedHandler;

            _settlementSceneManager = SceneContainer.GetElement<SettlementSceneManager>();
            _storageSceneManager = SceneContainer.GetElement<IStorageSceneManager>();

            // Panel element 1 holds the title and the empty-upgrades text; element 2 is the
            // container that upgrade entries are spawned into.
            _buildingName = PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Building_Name");
            _emptyUpgradeListInfo = PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Empty_List_Text");
            _upgradesElement = PanelReferences.PanelElements[2];

            _warehouseType = p_warehouseType;
            _warehouseName = p_warehouseName;
            _granaryType = p_granaryType;
            _granaryName = p_granaryName;
        }

        public override void OnStart()
        {
            // The sub-panel is found by name; the `as` cast yields null if the entry has another
            // type.
            _storageListController = SubPanels["Storage Inventory (SubPanel)"] as StorageListUiController;
        }

        public override void ActivationLogic()
        {
            base.ActivationLogic();

            // Removing before adding keeps exactly one subscription even if activation runs again
            // without a deactivation in between.
            _inputSceneManager.UiInputLayout.ClosePanel.OnPerformed -= EscapeButtonClickedHandler;
            _inputSceneManager.UiInputLayout.ClosePanel.OnPerformed += EscapeButtonClickedHandler;

            // The inventory is shared per storage type, not per building, so the lookup key is the
            // building's storage type and needs the building set.
            _storageSceneManager.StorageItemsLookup[_storageBuildingManager.Config.StorageType].Inventory.OnInventoryUpdate -= UpdateInventory;
            _storageSceneManager.StorageItemsLookup[_storageBuildingManager.Config.StorageType].Inventory.OnInventoryUpdate += UpdateInventory;

            SetCursorAvailability(true);

            // Upgrades and tabs are prepared before the inventory list is shown and filled.
            SetupUpgrades();
            SetupTabs();
            ActivateInventory();
        }

        public override void DeactivationLogic()
        {
            base.DeactivationLogic();

            DeactivateInventory();

            _inputSceneManager.UiInputLayout.ClosePanel.OnPerformed -= EscapeButtonClickedHandler;
            // Deactivation can happen without a storage building selected, and the lookup would
            // fail on a null building.
            if (_storageBuildingManager != null)
            {
                _storageSceneManager.StorageItemsLookup[_storageBuildingManager.Config.StorageType].Inventory.OnInventoryUpdate -= UpdateInventory;
            }
            // Cleared so a later activation uses only the building chosen by the next interaction.
            _storageBuildingManager = null;

            SetCursorAvailability(false);
        }

        private void InteractionStartedHandler(IInteractableObjectManager p_interactableManager, RaycastHit p_raycastHit)
        {
            IBuildingPlateObjectManager buildingPlateManager = p_interactableManager as IBuildingPlateObjectManager;
            // Interactions with anything other than a plate holding a storage building are
            // ignored, and the panel stays as it is.
            if (buildingPlateManager == null || buildingPlateManager.GetBuilding<IStorage>() == null)
            {
                return;
            }

            // Stays false until ActivateInventory has filled the list for this building.
            _isContentLoaded = false;

            // Only the current plate holds the finish handler, so handlers do not pile up.
            if (_plateInteraction != null)
            {
                _plateInteraction.OnFinishInteraction -= PlateInteractionFinishedHandler;
            }
            _plateInteraction = buildingPlateManager.PlateInteraction;
            _plateInteraction.OnFinishInteraction += PlateInteractionFinishedHandler;

            _storageBuildingManager = buildingPlateManager.GetBuilding<IStorage>();

            // Only the warehouse type gets the warehouse name; any other storage type is titled as
            // a granary.
            _buildingName.text = _storageBuildingManager.Config.StorageType == _warehouseType ? _warehouseName.GetLocalizedString() : _granaryName.GetLocalizedString();

            ShowHidePanel(true);
        }

        private void EscapeButtonClickedHandler()
        {
            // Ends the plate interaction and also hides the panel directly, so closing does not
            // depend on the plate raising its finish event.
            _plateInteraction.FinishInteraction();
            ShowHidePanel(false);
        }

        private void PlateInteractionFinishedHandler()
        {
            ShowHidePanel(false);
        }

        private void SetupTabs()
        {
            // The "All" tab is left untouched; each other tab is shown only if it shares at least
            // one category with the storage type. For example, if the type allows {Grain}, a tab
            // for {Grain, Fruit} stays visible and a tab for {Tools} is hidden.
            foreach (ItemTab itemTab in _storageListController.Tabs)
            {
                if (itemTab.All)
                {
                    continue;
                }

                bool dataContainsFilter = false;
                foreach (ItemCategorySO itemCategory in _storageBuildingManager.Config.StorageType.AllowedCategories)
                {
                    if (itemTab.Categories.Contains(itemCategory))
                    {
                        dataContainsFilter = true;
                        break;
                    }
                }

                itemTab.gameObject.SetActive(dataContainsFilter);
            }
        }

        private void SetupUpgrades()
        {
            // The empty-list text is shown only when the site offers zero upgrades.
            ConstructionStageElement[] upgrades = _storageBuildingManager.Construction.Site.GetUpgradesElements();
            _emptyUpgradeListInfo.enabled = upgrades.Length == 0;

            foreach (RectTransform element in _upgradesElement.RuntimeElements)
            {
                // Each old entry is disposed before the entries are destroyed, so it can release
                // what it holds before its object goes away.
                element.GetComponent<ConstructionUpgradeUiController>().Dispose();
            }
            _upgradesElement.DestroyAllRuntimeElements();

            LargeResourcesDatabaseSO database = SceneContainer.Project.Databases.GetElement<LargeResourcesDatabaseSO>();
            IConstructionSceneManager constructionSceneManager = SceneContainer.GetElement<IConstructionSceneManager>();
            // One new entry per upgrade element, each given the large-resources database and the
            // construction manager.
            foreach (ConstructionStageElement element in upgrades)
            {
                _upgradesElement.AddRuntimeElement().GetComponent<ConstructionUpgradeUiController>().Initialize(element, database, constructionSceneManager);
            }
        }


        private void ActivateInventory()
        {
            // The sub-panel is shown before it is filled.
            _storageListController.ShowHidePanel(true);
            UpdateInventory();
            _isContentLoaded = true;
        }

        private void DeactivateInventory()
        {
            _storageListController.ShowHidePanel(false);
        }

        private void UpdateInventory()
        {
            // Each inventory update replaces the whole list with every stack currently in the
            // shared inventory, rather than changing single slots.
            _storageListController.SetupList(_storageSceneManager.StorageItemsLookup[_storageBuildingManager.Config.StorageType].Inventory.GetAllStacks());
        }
    }
}
