/*
 * Wires the settlement scene when the object wakes. The databases are filled first, then the
 * player's interaction manager and the databases are wrapped in the project container, which the
 * scene container wraps. Each scene manager is then added once. Container is assigned last, so
 * panels that read it in Start get the finished container.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Gods.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Settlement.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// Creates the scene container with one of each of the settlement's managers, and the project
    /// container with the player's interaction and the databases.
    /// </summary>
    public class SettlementSceneInstaller : MonoBehaviour
    {
        [SerializeField]
        private List<ConstructionTypeSO> _constructionTypes = new List<ConstructionTypeSO>();

        [SerializeField]
        private List<StorageTypeSO> _storageTypes = new List<StorageTypeSO>();

        [SerializeField]
        private LargeResourcesDatabaseSO _largeResourcesDatabase;

        /// <summary>
        /// Null until Awake has run; only this class sets it.
        /// </summary>
        public ISceneContainer Container { get; private set; }

        private void Awake()
        {
            var l_databases = new DatabasesContainer();
            l_databases.Add(_largeResourcesDatabase);
            // Each construction type is added under its Id.
            foreach (var l_type in _constructionTypes) l_databases.Add(l_type.Id, l_type);

            // Made first, so the same instance is registered in the container and also given to
            // the taxes manager.
            var l_constructionSceneManager = new ConstructionSceneManager(_constructionTypes);
            // The project container wraps the player's interaction manager and the databases; the
            // scene container wraps that project container.
            var l_container = new SceneContainer(new ProjectContainer(new ElementsContainer(new InteractionPlayerManager()), l_databases));
            l_container.Add(new InputSceneManager());
            l_container.Add(new SettlementSceneManager());
            l_container.Add(new SettlementAiSceneManager());
            l_container.Add(new SettlersConsumptionSceneManager());
            l_container.Add(l_constructionSceneManager);
            l_container.Add(new StorageSceneManager(_storageTypes));
            l_container.Add(new TaxesSceneManager(l_constructionSceneManager));
            l_container.Add(new RaidsSceneManager());
            l_container.Add(new DateTimeSceneManager());
            l_container.Add(new GodsSceneManager());
            // Published only after every manager has been added.
            Container = l_container;
        }
    }
}
