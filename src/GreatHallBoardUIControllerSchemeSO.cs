/*
 * Scriptable asset that builds the great hall board's panel controller. It passes the three
 * serialized localized strings for the healthy, sick and very sick states to the constructor,
 * together with the base data the caller supplies by reference.
 */
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Summary.Data;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    [CreateAssetMenu(menuName = "UI/Settlement/Great Hall Board Controller Scheme")]
    public class GreatHallBoardUIControllerSchemeSO : PanelControllerSchemeSO
    {
        #region Data

        [SerializeField]
        private LocalizedString _healthyText;

        [SerializeField]
        private LocalizedString _sickText;

        [SerializeField]
        private LocalizedString _verySickText;

        #endregion
        
        /// <summary>
        /// Each call returns a new controller, and the strings go in the positional order healthy,
        /// sick, very sick.
        /// </summary>
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new GreatHallBoardUIController(ref p_baseData, _healthyText, _sickText, _verySickText);
        }
    }
}
