using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;
using UnityEngine;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// What a panel controller is created with: the scene, the panel's references and its sub-panels by name.
    /// </summary>
    public struct PanelControllerBaseData
    {
        public ISceneContainer SceneContainer;
        public PanelReferences PanelReferences;
        public Dictionary<string, PanelController> SubPanels;
    }

    /// <summary>
    /// Logic of one panel; the panel is shown while its object is active.
    /// </summary>
    public abstract class PanelController
    {
        protected PanelController(ref PanelControllerBaseData p_baseData)
        {
            SceneContainer = p_baseData.SceneContainer;
            PanelReferences = p_baseData.PanelReferences;
            SubPanels = p_baseData.SubPanels;
        }

        public bool IsActive => PanelReferences.gameObject.activeSelf;

        protected ISceneContainer SceneContainer { get; }
        protected PanelReferences PanelReferences { get; }
        protected Dictionary<string, PanelController> SubPanels { get; }

        public virtual void OnStart() { }
        public virtual void OnUpdate() { }
        public virtual void PreActivationLogic() { }
        public virtual void ActivationLogic() { }
        public virtual void DeactivationLogic() { }

        public void ShowHidePanel()
        {
            ShowHidePanel(!IsActive);
        }

        /// <summary>
        /// A panel already shown or hidden is left as it is.
        /// </summary>
        public void ShowHidePanel(bool p_show)
        {
            if (p_show == IsActive) return;

            if (p_show) PreActivationLogic();
            PanelReferences.gameObject.SetActive(p_show);
            if (p_show) ActivationLogic();
            else DeactivationLogic();
        }

        protected static void SetCursorAvailability(bool p_available)
        {
            Cursor.visible = p_available;
        }
    }

    public abstract class PanelControllerSchemeSO : ScriptableObject
    {
        public abstract PanelController CreatePanelController(ref PanelControllerBaseData p_baseData);
    }
}
