/*
 * Asset that creates the storage list panel controller, passing the base data by reference along
 * with the item list UI data serialized on the asset.
 */
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Raids.Logic;
using TMPro;
using UnityEngine;
using ElleLia.VF.Gods.Logic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Logic;
using UnityEngine.Localization;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    [CreateAssetMenu(menuName = "UI/Gameplay/Settlement/Storage List UI Controller Scheme")]
    internal class StorageListUiControllerSchemeSO : PanelControllerSchemeSO {

        [SerializeField] private Items.Presentation.ItemListUIData _data;
        /// <summary>
        /// Every call returns a new controller built from the same serialized _data field.
        /// </summary>
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData) {
            return new StorageListUiController(ref p_baseData, _data);
        }
    }
}
