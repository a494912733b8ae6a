/*
 * Ties a building to its blueprint and to the progress of its upgrades, and groups all
 * constructions by their construction type. A BuildingConstruction creates its own site from the
 * same blueprint, so the site and the construction always read the same upgrade list. The scene
 * manager's lookup starts with an empty list for each known type and gains further types when
 * constructions of those types are registered.
 */
using System.Collections.Generic;
using System.Linq;
using ElleLia.VF.Construction.Data;

namespace ElleLia.VF.Construction.Logic
{
    public interface IConstruction
    {
        /// <summary>
        /// The building manager that this construction is.
        /// </summary>
        object Implementer { get; }
        ConstructionBlueprint Blueprint { get; }
        ConstructionSite Site { get; }
    }

    public class BuildingConstruction : IConstruction
    {
        public BuildingConstruction(ConstructionBlueprint p_blueprint, object p_implementer)
        {
            Blueprint = p_blueprint;
            Implementer = p_implementer;
            // The site keeps a reference to this blueprint, so later edits to Upgrades change what
            // the site reports.
            Site = new ConstructionSite(p_blueprint);
        }

        public object Implementer { get; }
        public ConstructionBlueprint Blueprint { get; }
        public ConstructionSite Site { get; }
    }

    public class ConstructionBlueprint
    {
        public string Name { get; set; }
        public ConstructionTypeSO Type { get; set; }
        /// <summary>
        /// Defaults to an empty array, so a new blueprint's site gives no upgrades instead of
        /// failing on null.
        /// </summary>
        public ConstructionStageElement[] Upgrades { get; set; } = new ConstructionStageElement[0];
    }

    public class ConstructionSite
    {
        private readonly ConstructionBlueprint _blueprint;

        public ConstructionSite(ConstructionBlueprint p_blueprint)
        {
            _blueprint = p_blueprint;
        }

        /// <summary>
        /// Counts the upgrades already built, taken from the front of Upgrades.
        /// </summary>
        public int BuiltUpgrades { get; set; }

        /// <summary>
        /// The blueprint's upgrades not yet built.
        /// </summary>
        public ConstructionStageElement[] GetUpgradesElements()
        {
            // With upgrades A, B and C and BuiltUpgrades 1, this gives B and C. A count of 3 or
            // more gives an empty array, and a negative count gives all three.
            return _blueprint.Upgrades.Skip(BuiltUpgrades).ToArray();
        }
    }

    public interface IConstructionSceneManager
    {
        Dictionary<ConstructionTypeSO, List<IConstruction>> ConstructionsLookup { get; }
    }

    public class ConstructionSceneManager : IConstructionSceneManager
    {
        public ConstructionSceneManager(IEnumerable<ConstructionTypeSO> p_types)
        {
            // A type listed twice gets a single list, because the indexer overwrites the first
            // one.
            foreach (var l_type in p_types) ConstructionsLookup[l_type] = new List<IConstruction>();
        }

        /// <summary>
        /// The constructions of each type; each list lives as long as the scene.
        /// </summary>
        public Dictionary<ConstructionTypeSO, List<IConstruction>> ConstructionsLookup { get; } = new Dictionary<ConstructionTypeSO, List<IConstruction>>();

        public void Register(IConstruction p_construction)
        {
            // A type not in the lookup gets a new list here. A null Type throws, because
            // Dictionary keys cannot be null.
            if (!ConstructionsLookup.TryGetValue(p_construction.Blueprint.Type, out var l_constructions))
                ConstructionsLookup[p_construction.Blueprint.Type] = l_constructions = new List<IConstruction>();
            l_constructions.Add(p_construction);
        }
    }
}
