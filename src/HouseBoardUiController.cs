/*
 * The panel reacts to interactions the player starts: when the target is a building plate holding
 * a house, it keeps that house and its plate interaction, sets the title and shows itself.
 * Activation binds the close input, shows the statistics for that house and rebuilds the settler
 * rows, and deactivation hides the statistics and unbinds the input. When a row raises its enter
 * event, the other rows are deselected, a sound plays and the attribute fields are filled from
 * that settler. Rows and attribute fields get their home, profession and health texts from the
 * same helpers.
 */
using ElleLia.Core.Input.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Summary.Data;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    /// <summary>
    /// Panel for a house, opened when the player interacts with a building plate that holds one.
    /// Shows the house's statistic lines, a sortable row per settler and the selected settler's
    /// attributes.
    /// </summary>
    public class HouseBoardUiController : PanelController
    {
        private readonly LocalizedString _assignHouseText;
        private readonly LocalizedString _homelessText;
        private readonly LocalizedString _noProfessionText;
        private readonly LocalizedString _maleText;
        private readonly LocalizedString _femaleText;
        private readonly LocalizedString _healthyText;
        private readonly LocalizedString _sickText;
        private readonly LocalizedString _verySickText;
        private readonly SettlementSummaryUiSFXCollection _sfxCollection;
        private readonly IInputSceneManager _inputSceneManager;
        private readonly IConstructionSceneManager _constructionSceneManager;
        private readonly ISettlementAiSceneManager _settlementAiSceneManager;
        private readonly TextMeshProUGUI _buildingName;
        private readonly TextMeshProUGUI _emptyListInfo;
        /// <summary>
        /// Found once at construction under panel element 2; shown for the current house on
        /// activation and ticked each update once content is loaded.
        /// </summary>
        private readonly SettlementSummaryStatisticController[] _statistics;
        private readonly UiElement _settlersElement;
        private readonly SettlementSummaryListUIController _settlersList;
        /// <summary>
        /// Only the attribute controllers that are active under panel element 4 at construction;
        /// each row's enter event writes into these.
        /// </summary>
        private readonly SettlementSummaryAttributeController[] _attributes;
        /// <summary>
        /// Null until a house plate is first used; activation passes it to the statistics and the
        /// row load reads its settler count, so the panel relies on InteractionStartedHandler
        /// setting it before showing.
        /// </summary>
        private IHouseBuildingManager _houseBuildingManager;
        private PlateInteraction _plateInteraction;
        /// <summary>
        /// False from the moment a new house is picked until activation has shown the statistics
        /// and loaded the rows; OnUpdate ticks nothing while it is false.
        /// </summary>
        private bool _isContentLoaded;

        public HouseBoardUiController(ref PanelControllerBaseData p_baseData, LocalizedString p_assignHouseText, SettlementSummaryStatisticsData p_statisticsData,
                                      LocalizedString p_homelessText, LocalizedString p_noProfessionText, LocalizedString p_maleText,
                                      LocalizedString p_femaleText, LocalizedString p_healthyText, LocalizedString p_sickText,
                                      LocalizedString p_verySickText, SettlementSummaryUiSFXCollection p_sfxCollection)
            : base(ref p_baseData)
        {
            _assignHouseText = p_assignHouseText;
            _homelessText = p_homelessText;
            _noProfessionText = p_noProfessionText;
            _maleText = p_maleText;
            _femaleText = p_femaleText;
            _healthyText = p_healthyText;
            _sickText = p_sickText;
            _verySickText = p_verySickText;
            _sfxCollection = p_sfxCollection;

            _inputSceneManager = SceneContainer.GetElement<IInputSceneManager>();
            _inputSceneManager.EnableUiInput += () => IsActive;
            // Subscribed for the panel's lifetime, so every interaction start reaches the handler,
            // whether or not the panel is showing; the handler itself filters for house plates.
            SceneContainer.Project.Player.GetElement<IInteractionPlayerManager>().OnStartInteraction += InteractionStartedHandler;
            _constructionSceneManager = SceneContainer.GetElement<IConstructionSceneManager>();
            _settlementAiSceneManager = SceneContainer.GetElement<ISettlementAiSceneManager>();

            // Panel elements are taken by fixed position: 1 holds the title and empty-list text, 2
            // the statistics, 3 the settler rows and their sort labels, 4 the attribute fields, so
            // reordering the panel's elements breaks these lookups.
            _buildingName = PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Building_Name");
            _emptyListInfo = PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Empty_List_Text");
            _statistics = PanelReferences.PanelElements[2].Transform.GetComponentsInChildren<SettlementSummaryStatisticController>();
            foreach (var l_statistic in _statistics) l_statistic.Initialize(SceneContainer, p_statisticsData);

            _settlersElement = PanelReferences.PanelElements[3];
            _settlersList = _settlersElement.GetReference<SettlementSummaryListUIController>("Settlers_List");
            // The settler element also serves as the group of sort labels.
            _settlersList.InitializeSortingLabels(_settlersElement);

            _attributes = PanelReferences.PanelElements[4].Transform.GetComponentsInChildren<SettlementSummaryAttributeController>();
            // Unlike the lookup above, this initializes every attribute controller in the whole
            // panel, inactive ones included, not just the active ones under element 4.
            foreach (var l_attribute in PanelReferences.GetComponentsInChildren<SettlementSummaryAttributeController>(true)) l_attribute.Initialize();
        }

        public override void OnUpdate()
        {
            if (!_isContentLoaded) return;

            foreach (var l_statistic in _statistics) l_statistic.Tick();
        }

        public override void ActivationLogic()
        {
            base.ActivationLogic();
            // Removing before adding keeps exactly one subscription: activating twice without a
            // deactivation still runs the handler once per close press.
            _inputSceneManager.UiInputLayout.ClosePanel.OnPerformed -= EscapeButtonClickedHandler;
            _inputSceneManager.UiInputLayout.ClosePanel.OnPerformed += EscapeButtonClickedHandler;
            SetCursorAvailability(true);
            foreach (var l_statistic in _statistics) l_statistic.Show(_houseBuildingManager);
            LoadSettlers();
            _isContentLoaded = true;
        }

        public override void DeactivationLogic()
        {
            base.DeactivationLogic();
            foreach (var l_statistic in _statistics) l_statistic.OnHide();
            _inputSceneManager.UiInputLayout.ClosePanel.OnPerformed -= EscapeButtonClickedHandler;
            SetCursorAvailability(false);
        }

        private void InteractionStartedHandler(IInteractableObjectManager p_interactableManager, RaycastHit p_raycastHit)
        {
            // Only building plates whose building is a house open this panel.
            if (!(p_interactableManager is IBuildingPlateObjectManager l_manager)) return;
            if (l_manager.GetBuilding<IHouseBuildingManager>() == null) return;

            _isContentLoaded = false;
            _houseBuildingManager = l_manager.GetBuilding<IHouseBuildingManager>();
            // Drops the previous plate's finish handler first, so a plate used earlier cannot
            // close the panel for this house, and using the same plate again does not add a second
            // handler.
            if (_plateInteraction != null) _plateInteraction.OnFinishInteraction -= PlateInteractionFinishedHandler;
            _plateInteraction = l_manager.PlateInteraction;
            _plateInteraction.OnFinishInteraction += PlateInteractionFinishedHandler;

            _buildingName.text = _houseBuildingManager.Construction.Blueprint.Name;
            ShowHidePanel(true);
        }

        private void EscapeButtonClickedHandler()
        {
            // Closing by input also finishes the plate interaction, whereas a plate that finishes
            // on its own only hides the panel.
            _plateInteraction.FinishInteraction();
            ShowHidePanel(false);
        }

        private void PlateInteractionFinishedHandler()
        {
            ShowHidePanel(false);
        }

        /// <summary>
        /// One row for every settler of the settlement; the house's own count decides the empty text.
        /// </summary>
        private void LoadSettlers()
        {
            // Rows from the previous opening are removed first, so each load starts empty and rows
            // do not pile up; each new row gets its own click listener below.
            _settlersElement.DestroyAllRuntimeElements();
            foreach (var l_settler in _settlementAiSceneManager.Objects)
            {
                var l_refs = _settlersElement.AddRuntimeElement().GetComponent<SettlementSummarySettlerReferences>();
                l_refs.CurrentSettler = l_settler;
                l_refs.Name.text = l_settler.BaseInfo.Name;
                l_refs.Home.text = GetHomeName(l_settler);
                l_refs.Profession.text = GetProfessionName(l_settler);
                l_refs.Health.text = GetHealthText(l_settler);
                l_refs.Happiness.text = l_settler.Happiness.Value.ToString();
                l_refs.Button.onClick.AddListener(l_refs.SelectButton);
                l_refs.OnSettlerEntryEnter += SettlerEntryEnterHandler;
            }

            // For example, a house with 0 settlers shows the assign-house text above a list that
            // may still hold rows for settlers of other houses.
            _emptyListInfo.text = _assignHouseText.GetLocalizedString();
            _emptyListInfo.enabled = _houseBuildingManager.SettlersController.SettlerCount == 0;
            // No sort sound here, since the load runs on every activation rather than on a click.
            _settlersList.SetDefaultSorting(false);
        }

        private void SettlerEntryEnterHandler(SettlementSummarySettlerReferences p_refs)
        {
            // Every row but the one that raised the event is deselected, leaving a single
            // highlighted row.
            foreach (RectTransform l_element in _settlersElement.RuntimeElements)
            {
                var l_row = l_element.GetComponent<SettlementSummarySettlerReferences>();
                if (l_row != p_refs) l_row.DeselectButton();
            }

            _sfxCollection.SettlerButtonSFX?.Post(p_refs.gameObject);
            // A null result, which only a type without a case gives, keeps the field's current
            // text instead of blanking it.
            foreach (var l_attribute in _attributes)
                l_attribute.Value.text = GetAttributeText(l_attribute.Type, p_refs.CurrentSettler) ?? l_attribute.Value.text;
        }

        private string GetAttributeText(SettlementSummaryAttributeType p_type, ISettlerAiManager p_settler)
        {
            switch (p_type)
            {
                case SettlementSummaryAttributeType.Gender:
                    // Any gender other than Male shows the female text.
                    return p_settler.BaseInfo.Gender == SettlerGender.Male ? _maleText.GetLocalizedString() : _femaleText.GetLocalizedString();
                case SettlementSummaryAttributeType.Strength: return p_settler.BaseInfo.Strength.ToString();
                case SettlementSummaryAttributeType.Intelligence: return p_settler.BaseInfo.Intelligence.ToString();
                case SettlementSummaryAttributeType.Perception: return p_settler.BaseInfo.Perception.ToString();
                case SettlementSummaryAttributeType.Agility: return p_settler.BaseInfo.Agility.ToString();
                case SettlementSummaryAttributeType.Endurance: return p_settler.BaseInfo.Endurance.ToString();
                case SettlementSummaryAttributeType.Happiness: return p_settler.Happiness.Value.ToString();
                case SettlementSummaryAttributeType.House: return GetHomeName(p_settler);
                case SettlementSummaryAttributeType.Health: return GetHealthText(p_settler);
                case SettlementSummaryAttributeType.Profession: return GetProfessionName(p_settler);
                default: return null;
            }
        }

        /// <summary>
        /// Walks every construction of every kind and returns the blueprint name of the first house
        /// whose settlers include this one; a settler in no house gets the homeless text. It runs
        /// for every row and for the house attribute, so its cost grows with settlers times
        /// constructions.
        /// </summary>
        private string GetHomeName(ISettlerAiManager p_settler)
        {
            foreach (var l_constructions in _constructionSceneManager.ConstructionsLookup.Values)
                foreach (var l_construction in l_constructions)
                    if (l_construction.Implementer is IHouseBuildingManager l_house && l_house.SettlersController.Settlers.Contains(p_settler))
                        return l_construction.Blueprint.Name;

            return _homelessText.GetLocalizedString();
        }

        private string GetProfessionName(ISettlerAiManager p_settler)
        {
            return p_settler.Profession != null ? p_settler.Profession.Name : _noProfessionText.GetLocalizedString();
        }

        private string GetHealthText(ISettlerAiManager p_settler)
        {
            // None maps to healthy, Sick to sick and any other state to very sick.
            return p_settler.Sickness.State == SicknessState.None
                       ? _healthyText.GetLocalizedString()
                       : p_settler.Sickness.State == SicknessState.Sick
                           ? _sickText.GetLocalizedString()
                           : _verySickText.GetLocalizedString();
        }
    }
}
