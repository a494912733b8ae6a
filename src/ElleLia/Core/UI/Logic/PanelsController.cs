/*
 * Builds and runs the controllers of all panels under this object. Start makes one controller per
 * panel from its scheme, then links each panel to its nearest panel ancestor as a sub-panel, then
 * starts all controllers and hides them. Update then drives only the panels whose own object is
 * active.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Settlement.Logic;
using UnityEngine;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// Creates the controller of every panel under it from the panel's scheme, hands each panel to
    /// the panel above it as a sub-panel by its name, starts and hides them, and updates the shown ones.
    /// </summary>
    public class PanelsController : MonoBehaviour
    {
        /// <summary>
        /// Start reads its Container, so the installer's Awake must already have run.
        /// </summary>
        [SerializeField]
        private SettlementSceneInstaller _sceneInstaller;

        private readonly List<PanelController> _panels = new List<PanelController>();

        private void Start()
        {
            // Passing true includes inactive panels, and this object's own PanelReferences if it
            // has one.
            PanelReferences[] l_references = GetComponentsInChildren<PanelReferences>(true);
            // Each controller gets its own empty dictionary here; it is filled only after all
            // controllers exist, so a constructor that reads SubPanels finds it empty.
            var l_subPanels = new Dictionary<string, PanelController>[l_references.Length];
            for (int i = 0; i < l_references.Length; i++)
            {
                l_subPanels[i] = new Dictionary<string, PanelController>();
                var l_baseData = new PanelControllerBaseData
                {
                    SceneContainer = _sceneInstaller.Container,
                    PanelReferences = l_references[i],
                    SubPanels = l_subPanels[i]
                };
                _panels.Add(l_references[i].Scheme.CreatePanelController(ref l_baseData));
            }

            for (int i = 0; i < l_references.Length; i++)
                for (var l_parent = l_references[i].transform.parent; l_parent != null; l_parent = l_parent.parent)
                {
                    // Non-panel ancestors give a null component, which is not in the array, so the
                    // index is -1 and the walk goes on upward.
                    int l_parentIndex = Array.IndexOf(l_references, l_parent.GetComponent<PanelReferences>());
                    if (l_parentIndex < 0) continue;
                    // Keyed by the child's object name, so two sub-panels with the same name under
                    // one parent leave only the later one.
                    l_subPanels[l_parentIndex][l_references[i].gameObject.name] = _panels[i];
                    break;
                }

            // Every OnStart runs before any panel is hidden, and after the sub-panel lookups are
            // complete.
            foreach (var l_panel in _panels) l_panel.OnStart();
            // Only panels that start active get DeactivationLogic, because ShowHidePanel skips
            // panels already hidden.
            foreach (var l_panel in _panels) l_panel.ShowHidePanel(false);
        }

        private void Update()
        {
            // IsActive checks only the panel's own object, so a sub-panel whose parent is hidden
            // still updates.
            foreach (var l_panel in _panels)
                if (l_panel.IsActive) l_panel.OnUpdate();
        }
    }
}
