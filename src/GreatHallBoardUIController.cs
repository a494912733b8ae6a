/*
 * Drives a board panel for a military building that opens from its building plate. When the player
 * starts interacting with a plate that holds a military building, the handler stores that building
 * and its plate interaction, sets the title and calls ShowHidePanel. Activation wires the close
 * input, rebuilds the upgrade list and fills the warrior and expedition rows, and the expedition
 * rows are rebuilt on every minute tick of the day. Deactivation removes those subscriptions and
 * hides the statistics. The per-frame update ticks the warrior statistic widgets only while the
 * _isContentLoaded flag is set: it is cleared on each new interaction and set again at the end of
 * LoadTab.
 */
namespace ElleLia.VF.Settlement.Summary.Presentation
{
    using Core.Architecture.Data;
    using DateTime.Logic;
    using Interaction.Logic;
    using Logic;
    using Raids.Logic;
    using Settlement.Data;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Localization;

    public partial class GreatHallBoardUIController : Core.UI.Logic.PanelController
    {
        /// <summary>
        /// Resolves every manager from the scene container once, and reads widget references from
        /// the panel elements at indexes 1, 2 and 3 by name.
        /// </summary>
        public GreatHallBoardUIController(ref Core.UI.Logic.PanelControllerBaseData p_baseData, LocalizedString p_healthyText,
                                          LocalizedString p_sickText,
                                          LocalizedString p_verySickText) :
            base(ref p_baseData)
        {
            this._healthyText = p_healthyText;
            this._sickText = p_sickText;
            this._verySickText = p_verySickText;
            this._inputSceneManager = this.SceneContainer.GetElement<Core.Input.Logic.IInputSceneManager>();
            // Gives the input manager a callback that reports this panel's IsActive, so whether UI
            // input is enabled depends on the panel being active.
            this._inputSceneManager.EnableUiInput += () => this.IsActive;
            this._interactionPlayerManager = this.SceneContainer.Project.Player.GetElement<IInteractionPlayerManager>();
            this._interactionPlayerManager.OnStartInteraction += this.InteractionStartedHandler;
            this._settlementSceneManager = this.SceneContainer.GetElement<SettlementSceneManager>();
            this._happinessSceneManager = this.SceneContainer.GetElement<IHappinessSceneManager>();
            this._raidsSceneManager = this.SceneContainer.GetElement<IRaidsSceneManager>();
            this._dateTimeManager = this.SceneContainer.GetElement<IDateTimeSceneManager>();
            this._buildingName = this.PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Building_Name");
            this._emptyUpgradeListInfo = this.PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Empty_List_Text");
            this._militaryDetailsController =
                this.PanelReferences.PanelElements[1].GetReference<SettlementSummaryBuildingDetailsController>("Military_Details_Controller");
            this._expeditionsDetailsController =
                this.PanelReferences.PanelElements[1].GetReference<SettlementSummaryBuildingDetailsController>("Expeditions_Details_Controller");
            this._expeditionsAmount = this._militaryDetailsController.Element.GetReference<TextMeshProUGUI>("Amount");
            // Collects every statistic widget under element 2 and initializes each one with the
            // scene container before any tick can reach it.
            this._warriorsStatistics = this.PanelReferences.PanelElements[2].Transform.GetComponentsInChildren<GreatHallBoardStatisticController>();
            this._upgradesElement = this.PanelReferences.PanelElements[3];
            this._emptyUpgradeListInfo = this._upgradesElement.GetReference<TextMeshProUGUI>("Empty_List_Text");
            foreach (var l_statistic in this._warriorsStatistics) l_statistic.Initialize(this.SceneContainer);
        }

        /// <summary>
        /// Runs every frame, but TickConsumptionContent returns at once until the tab content has
        /// loaded.
        /// </summary>
        public override void OnUpdate() { this.TickConsumptionContent(); }

        public override void ActivationLogic()
        {
            base.ActivationLogic();
            // The handler is removed before it is added, so repeated activations leave only one
            // subscription and one Escape press finishes the interaction once.
            this._inputSceneManager.UiInputLayout.ClosePanel.OnPerformed -= this.EscapeButtonClickedHandler;
            this._inputSceneManager.UiInputLayout.ClosePanel.OnPerformed += this.EscapeButtonClickedHandler;
            SetCursorAvailability(true);
            // SetupUpgrades reads _militaryBuildingManager, so an interaction must have set it
            // before the panel is activated.
            this.SetupUpgrades();
            this.LoadTab();
        }

        public override void DeactivationLogic()
        {
            base.DeactivationLogic();
            this.Reset();
            this._inputSceneManager.UiInputLayout.ClosePanel.OnPerformed -= this.EscapeButtonClickedHandler;
            // Stops the minute tick from rebuilding expedition rows while the panel is hidden.
            this._dateTimeManager.Day.OnMinutesAdded -= this.ShowExpeditionsDetails;
            SetCursorAvailability(false);
        }

        private void InteractionStartedHandler(IInteractableObjectManager p_interactableManager, RaycastHit p_raycastHit)
        {
            // Interactions with anything other than a building plate holding a military building
            // are ignored and leave the panel as it is.
            if (!(p_interactableManager is IBuildingPlateObjectManager l_manager)) return;
            if (l_manager.GetBuilding<IMilitaryBuildingManager>() == null) return;

            // Stops statistic ticks from running against the previous building until LoadTab has
            // filled the new content.
            this._isContentLoaded = false;

            this._militaryBuildingManager = l_manager.GetBuilding<IMilitaryBuildingManager>();
            // Only the current plate holds the finish handler, so handlers do not pile up.
            if (this._plateInteraction != null) this._plateInteraction.OnFinishInteraction -= this.PlateInteractionFinishedHandler;
            this._plateInteraction = l_manager.PlateInteraction;
            this._plateInteraction.OnFinishInteraction += this.PlateInteractionFinishedHandler;

            this._buildingName.text = this._militaryBuildingManager.Construction.Blueprint.Name;
            this.ShowHidePanel();
        }

        private void Reset()
        {
            foreach (var l_statistic in this._warriorsStatistics) l_statistic.OnHide();
        }

        private void EscapeButtonClickedHandler()
        {
            // Ending the plate interaction also raises OnFinishInteraction, whose handler requests
            // the same hide.
            this._plateInteraction.FinishInteraction();
            this.ShowHidePanel(false);
        }

        private void PlateInteractionFinishedHandler() { this.ShowHidePanel(false); }

        private void SetupUpgrades()
        {
            var l_upgradesElements = this._militaryBuildingManager.Construction.Site.GetUpgradesElements();
            // The "empty list" text is shown only when the site has no upgrade elements.
            this._emptyUpgradeListInfo.enabled = l_upgradesElements.Length == 0;
            // Each upgrade controller is disposed before its object is destroyed, so nothing from
            // the old list survives a rebuild.
            foreach (RectTransform l_element in this._upgradesElement.RuntimeElements)
                l_element.GetComponent<Construction.Presentation.ConstructionUpgradeUiController>().Dispose();

            this._upgradesElement.DestroyAllRuntimeElements();

            var l_largeResourceDatabase = this.SceneContainer.Project.Databases.GetElement<LargeResources.Data.LargeResourcesDatabaseSO>();
            var l_constructionSceneManager = this.SceneContainer.GetElement<Construction.Logic.IConstructionSceneManager>();
            foreach (var l_element in l_upgradesElements)
                this._upgradesElement.AddRuntimeElement().GetComponent<Construction.Presentation.ConstructionUpgradeUiController>()
                    .Initialize(l_element, l_largeResourceDatabase, l_constructionSceneManager);
        }

        private void LoadTab()
        {
            this._dateTimeManager.Day.OnMinutesAdded -= this.ShowExpeditionsDetails;
            this._dateTimeManager.Day.OnMinutesAdded += this.ShowExpeditionsDetails;
            // Fills the expedition rows right away instead of waiting for the first minute tick.
            // The argument is not used.
            this.ShowExpeditionsDetails(0);
            // Warrior rows are cleared and recreated on every load, one row per warrior in the
            // raids manager.
            this._militaryDetailsController.Element.DestroyAllRuntimeElements();

            foreach (var l_warrior in this._raidsSceneManager.Warriors)
            {
                var l_refs = this._militaryDetailsController.Element.AddRuntimeElement().GetComponent<SettlementSummaryWarriorReferences>();
                this.SetWarriorEntryValues(l_warrior, l_refs);
            }

            this._isContentLoaded = true;
        }

        private void ShowExpeditionsDetails(byte p_minutes)
        {
            // All expedition rows are cleared and recreated on every call, and the count starts
            // again from zero.
            this._expeditionsDetailsController.Element.DestroyAllRuntimeElements();
            var l_expeditionsAmount = 0;
            foreach (var l_sector in this._raidsSceneManager.Sectors)
            {
                // Only running expeditions get a row and are counted. If no expedition in any
                // sector is running, the list stays empty and the count is 0.
                foreach (var l_expedition in l_sector.Expeditions)
                    if (l_expedition.IsRunning)
                    {
                        l_expeditionsAmount++;
                        var l_refs = this._expeditionsDetailsController.Element.AddRuntimeElement().GetComponent<SettlementSummaryMilitaryBuildingReferences>();
                        l_refs.Name.text = l_expedition.Definition.Name;
                        l_refs.Warriors.text = l_expedition.Warriors.Length.ToString();
                        l_refs.Attack.text = l_expedition.PowerPoints.ToString();
                        l_refs.Defence.text = l_expedition.DefencePoints.ToString();
                        // Splits Time into two-digit groups. With an integer Time of 125 this
                        // gives 2 and 5, shown as "02:05".
                        l_refs.Time.text = string.Format("{0:00}:{1:00}", l_expedition.Time / 60, l_expedition.Time % 60);
                    }
            }

            // Shows running expeditions against the boat limit. With 2 running and MaxBoats 3 the
            // text is "2/3". If BoatsController is null, nothing is printed after the slash,
            // giving "2/".
            this._expeditionsAmount.text = $"{l_expeditionsAmount}/{this._raidsSceneManager.BoatsController?.MaxBoats}";
        }

        private void SetWarriorEntryValues(WarriorController p_warrior, SettlementSummaryWarriorReferences p_refs)
        {
            p_refs.Name.text = p_warrior.Settler.BaseInfo.Name;
            p_refs.Rank.text = $"{p_warrior.Level} ({p_warrior.Rank.Name})";
            // None maps to the healthy text and Sick to the sick text. Any other sickness state
            // falls through to the very-sick text.
            p_refs.Health.text = p_warrior.Settler.Sickness.State == SicknessState.None
                                     ? this._healthyText.GetLocalizedString()
                                     : p_warrior.Settler.Sickness.State == SicknessState.Sick
                                         ? this._sickText.GetLocalizedString()
                                         : this._verySickText.GetLocalizedString();
            p_refs.Attack.text = p_warrior.PowerPoints.ToString();
            p_refs.Defence.text = p_warrior.DefencePoints.ToString();
            // The salary shown is the wage of the warrior's rank, not a value stored on the
            // warrior.
            p_refs.Salary.text = p_warrior.Rank.Wage.ToString();
        }

        private void TickConsumptionContent()
        {
            // Skips ticking while content is stale, which covers the time after a new interaction
            // and before LoadTab finishes.
            if (!this._isContentLoaded) return;

            foreach (var l_statistic in this._warriorsStatistics) l_statistic.OnTick();
        }
    }
}
