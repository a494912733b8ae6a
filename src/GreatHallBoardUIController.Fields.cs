/*
 * Holds the state of the great hall board panel as fields of a partial class: localized health
 * texts; the input, interaction, settlement, happiness, raids and date-time managers it works
 * with; text and detail controllers for the building name, an empty upgrade list, the military and
 * the expeditions; the warriors' statistic controllers and the upgrades element; a content-loaded
 * flag; the military building manager and the current plate interaction.
 */
namespace ElleLia.VF.Settlement.Summary.Presentation
{
    using DateTime.Logic;
    using Interaction.Logic;
    using Logic;
    using Raids.Logic;
    using TMPro;
    using UnityEngine.Localization;

    public partial class GreatHallBoardUIController
    {
        private LocalizedString _healthyText;
        private LocalizedString _sickText;
        private LocalizedString _verySickText;
        private Core.Input.Logic.IInputSceneManager _inputSceneManager;
        private IInteractionPlayerManager _interactionPlayerManager;
        private SettlementSceneManager _settlementSceneManager;
        private IHappinessSceneManager _happinessSceneManager;
        private IRaidsSceneManager _raidsSceneManager;
        private IDateTimeSceneManager _dateTimeManager;
        private TextMeshProUGUI _buildingName;
        private TextMeshProUGUI _emptyUpgradeListInfo;
        private SettlementSummaryBuildingDetailsController _militaryDetailsController;
        private SettlementSummaryBuildingDetailsController _expeditionsDetailsController;
        private TextMeshProUGUI _expeditionsAmount;
        private GreatHallBoardStatisticController[] _warriorsStatistics;
        private Core.UI.Data.UiElement _upgradesElement;
        private bool _isContentLoaded;
        private IMilitaryBuildingManager _militaryBuildingManager;
        private PlateInteraction _plateInteraction;
    }
}
