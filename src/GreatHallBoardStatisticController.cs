/*
 * Base for a board statistic widget that writes into two serialized text fields, a current value
 * and a required value. Subclasses must implement Initialize with a scene container, and may
 * override the show, hide and tick hooks, which do nothing here.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Settlement.Logic;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public abstract class GreatHallBoardStatisticController : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI value;

        [SerializeField]
        private TextMeshProUGUI _requiredValue;

        public abstract void Initialize(ISceneContainer p_container);

        protected TextMeshProUGUI Value => value;

        protected TextMeshProUGUI RequiredValue => _requiredValue;
        
        public virtual void OnShow(IMilitaryBuildingManager p_militaryManager = null) { }
        
        public virtual void OnHide() { }
        
        public virtual void OnTick() { }
    }
}
