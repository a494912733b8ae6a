/*
 * Settlement buildings, each holding its construction, and the tax that houses bring in. The base
 * constructor creates a construction whose implementer is the building itself, so code that only
 * has an IConstruction can get back to the building by testing Implementer. Houses and workplaces
 * keep their own settler lists, and the taxes manager walks every registered construction and sums
 * the tax of the settlers living in houses.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Settlement.Data;
using System.Collections.Generic;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// A building of the settlement; it is the implementer of its own construction.
    /// </summary>
    public abstract class BuildingManager
    {
        protected BuildingManager(ConstructionBlueprint p_blueprint)
        {
            // Passing this makes the building the Implementer, which TaxesSceneManager tests with
            // is. It runs before the derived constructor's body, so Data or Config are not yet set
            // at this point.
            Construction = new BuildingConstruction(p_blueprint, this);
        }

        public IConstruction Construction { get; }
    }

    public class BuildingSettlersController
    {
        public List<ISettlerAiManager> Settlers { get; } = new List<ISettlerAiManager>();
        /// <summary>
        /// Reads the list's live count.
        /// </summary>
        public int SettlerCount => Settlers.Count;
    }

    public interface IHouseBuildingManager
    {
        IConstruction Construction { get; }
        BuildingSettlersController SettlersController { get; }
        HouseBuildingData Data { get; }
    }

    public class HouseBuildingManager : BuildingManager, IHouseBuildingManager
    {
        public HouseBuildingManager(ConstructionBlueprint p_blueprint, HouseBuildingData p_data) : base(p_blueprint)
        {
            Data = p_data;
        }

        /// <summary>
        /// Each house has its own settler list, which the tax income counts.
        /// </summary>
        public BuildingSettlersController SettlersController { get; } = new BuildingSettlersController();
        public HouseBuildingData Data { get; }
    }

    public class HouseBuildingData
    {
        public HouseBuildingData(ObjectInstaller p_taxChestInstaller)
        {
            TaxChestInstaller = p_taxChestInstaller;
        }

        /// <summary>
        /// Holds the installer of the house's tax chest object.
        /// </summary>
        public ObjectInstaller TaxChestInstaller { get; }
    }

    /// <summary>
    /// Holds the managers of an object placed in the scene.
    /// </summary>
    public class ObjectInstaller
    {
        public ObjectInstaller(IObjectContainer p_container)
        {
            Container = p_container;
        }

        public IObjectContainer Container { get; }
    }

    public interface ITaxChestObjectManager
    {
        /// <summary>
        /// Read-only through the interface; TaxChestObjectManager adds a setter.
        /// </summary>
        int CoinsToTake { get; }
    }

    public class TaxChestObjectManager : ITaxChestObjectManager
    {
        public int CoinsToTake { get; set; }
    }

    public interface IWorkplaceSettlersControllable
    {
        BuildingSettlersController SettlersController { get; }
    }

    public class WorkplaceBuildingManager : BuildingManager, IWorkplaceSettlersControllable
    {
        public WorkplaceBuildingManager(ConstructionBlueprint p_blueprint) : base(p_blueprint)
        {
        }

        /// <summary>
        /// Each workplace has its own settler list, separate from any house's list.
        /// </summary>
        public BuildingSettlersController SettlersController { get; } = new BuildingSettlersController();
    }

    public interface IMilitaryBuildingManager
    {
        IConstruction Construction { get; }
    }

    public class MilitaryBuildingManager : BuildingManager, IMilitaryBuildingManager
    {
        public MilitaryBuildingManager(ConstructionBlueprint p_blueprint) : base(p_blueprint)
        {
        }
    }

    public interface IStorage
    {
        IConstruction Construction { get; }
        StorageConfig Config { get; }
    }

    public class StorageBuildingManager : BuildingManager, IStorage
    {
        public StorageBuildingManager(ConstructionBlueprint p_blueprint, StorageTypeSO p_storageType) : base(p_blueprint)
        {
            // Wraps the storage type given to the constructor.
            Config = new StorageConfig(p_storageType);
        }

        public StorageConfig Config { get; }
    }

    public class StorageConfig
    {
        public StorageConfig(StorageTypeSO p_storageType)
        {
            StorageType = p_storageType;
        }

        public StorageTypeSO StorageType { get; }
    }

    public interface ITaxesSceneManager
    {
        int CalculateTaxIncome();
    }

    public class TaxesSceneManager : ITaxesSceneManager
    {
        private readonly IConstructionSceneManager _constructionSceneManager;

        public TaxesSceneManager(IConstructionSceneManager p_constructionSceneManager)
        {
            _constructionSceneManager = p_constructionSceneManager;
        }

        /// <summary>
        /// Starts at 0, so the income is 0 until it is set.
        /// </summary>
        public int TaxPerSettler { get; set; }

        /// <summary>
        /// The tax of every settler who lives in a house.
        /// </summary>
        public int CalculateTaxIncome()
        {
            // Only constructions registered in the lookup are counted.
            int l_income = 0;
            foreach (var l_constructions in _constructionSceneManager.ConstructionsLookup.Values)
                foreach (var l_construction in l_constructions)
                    if (l_construction.Implementer is IHouseBuildingManager l_house)
                        l_income += l_house.SettlersController.SettlerCount * TaxPerSettler;
            // Two houses with 3 and 2 settlers and a tax of 4 give 12 + 8 = 20. Constructions
            // whose implementer is not a house add nothing.
            return l_income;
        }
    }
}
