/*
 * Scriptable asset that creates the house board panel controller. Its serialized data is set in
 * the editor and handed unchanged to the controller's constructor. That data is localized labels
 * for house assignment, homelessness, no profession, male, female and three health states, plus a
 * statistics data asset and a sound effect collection.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Summary.Data;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    [CreateAssetMenu(menuName = "UI/Settlement/House Board Controller Scheme")]
    public class HouseBoardUiControllerSchemeSO : PanelControllerSchemeSO
    {
        #region Data

        [SerializeField]
        private LocalizedString _assignHouseText;

        [SerializeField]
        private SettlementSummaryStatisticsData _statisticsData;

        [SerializeField]
        private LocalizedString _homelessText;

        [SerializeField]
        private LocalizedString _noProfessionText;

        [SerializeField]
        private LocalizedString _maleText;

        [SerializeField]
        private LocalizedString _femaleText;

        [SerializeField]
        private LocalizedString _healthyText;

        [SerializeField]
        private LocalizedString _sickText;

        [SerializeField]
        private LocalizedString _verySickText;

        [SerializeField]
        private SettlementSummaryUiSFXCollection _sfxCollection;
        
        #endregion
        
        /// <summary>
        /// A new controller is built on every call. The arguments are positional, so swapping two
        /// localized strings of the same type would still compile but show the wrong labels.
        /// </summary>
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new HouseBoardUiController(ref p_baseData, _assignHouseText, _statisticsData, _homelessText, _noProfessionText, _maleText, _femaleText,
                                            _healthyText, _sickText, _verySickText, _sfxCollection);
        }
    }
}
