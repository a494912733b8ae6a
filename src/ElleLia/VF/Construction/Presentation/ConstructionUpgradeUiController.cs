/*
 * Shows one upgrade of a building in a row of the board. Initialize keeps the upgrade and writes
 * its name into the label. Dispose drops the upgrade and leaves the label's text as it is.
 */
using System;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.LargeResources.Data;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Construction.Presentation
{
    /// <summary>
    /// One upgrade row of a building board.
    /// </summary>
    public class ConstructionUpgradeUiController : MonoBehaviour, IDisposable
    {
        [SerializeField]
        private TextMeshProUGUI _name;

        private ConstructionStageElement _upgrade;

        /// <summary>
        /// Must run before the row is read, because until then _upgrade is null and the label keeps
        /// its template text.
        /// </summary>
        public void Initialize(ConstructionStageElement p_upgrade, LargeResourcesDatabaseSO p_largeResourcesDatabase,
                               IConstructionSceneManager p_constructionSceneManager)
        {
            _upgrade = p_upgrade;
            _name.text = _upgrade.Name;
        }

        public void Dispose()
        {
            // Clears only the reference; the shown name stays until the next Initialize.
            _upgrade = null;
        }
    }
}
