/*
 * Asset that builds the storage board panel controller. It hands the controller the warehouse and
 * granary storage types and their localized names, all serialized on the asset.
 */
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Settlement.Data;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Settlement.Summary.Presentation {
    [CreateAssetMenu(menuName = "UI/Settlement/Storage Board Controller Scheme")]
    public class StorageBoardUiControllerSchemeSO : PanelControllerSchemeSO {
        [SerializeField] private StorageTypeSO _warehouseType;
        [SerializeField] private StorageTypeSO _granaryType;

        [SerializeField] private LocalizedString _warehouseName;
        [SerializeField] private LocalizedString _granaryName;
        /// <summary>
        /// Each call creates a new controller, passing on the base data by reference as received.
        /// </summary>
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData) {
            return new StorageBoardUiController(ref p_baseData, _warehouseType, _granaryType, _warehouseName, _granaryName);
        }
    }
}
