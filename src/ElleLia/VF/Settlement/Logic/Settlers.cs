/*
 * Plain data holders for the settlement's people and supplies. One settler manager bundles a
 * settler's base attributes, flags, happiness, sickness and optional profession. The AI scene
 * manager keeps every settler in one list, and the consumption manager keeps five stock amounts,
 * five need switches and a config. The interfaces expose getters only while the classes add
 * setters, so code holding just the interface reads these values but cannot reassign them. The
 * info, happiness, sickness and config objects are created with their owner and are changed in
 * place.
 */
using System.Collections.Generic;
using ElleLia.VF.Settlement.Data;

namespace ElleLia.VF.Settlement.Logic
{
    public interface ISettlerAiManager
    {
        SettlerBaseInfo BaseInfo { get; }
        SettlerFlags Flags { get; }
        SettlerHappiness Happiness { get; }
        SettlerSickness Sickness { get; }

        /// <summary>
        /// Null while the settler has no profession.
        /// </summary>
        SettlerProfession Profession { get; }
    }

    public class SettlerAiManager : ISettlerAiManager
    {
        public SettlerBaseInfo BaseInfo { get; } = new SettlerBaseInfo();
        public SettlerFlags Flags { get; set; }
        public SettlerHappiness Happiness { get; } = new SettlerHappiness();
        public SettlerSickness Sickness { get; } = new SettlerSickness();
        public SettlerProfession Profession { get; set; }
    }

    public class SettlerBaseInfo
    {
        public string Name { get; set; }
        public SettlerGender Gender { get; set; }
        public int Strength { get; set; }
        public int Intelligence { get; set; }
        public int Perception { get; set; }
        public int Agility { get; set; }
        public int Endurance { get; set; }
    }

    public class SettlerHappiness
    {
        /// <summary>
        /// Any int is accepted; nothing here clamps it, and the house board prints it as it stands.
        /// </summary>
        public int Value { get; set; }
    }

    public class SettlerSickness
    {
        /// <summary>
        /// The house board shows None as healthy, Sick as sick and every other state as very sick.
        /// </summary>
        public SicknessState State { get; set; }
    }

    public class SettlerProfession
    {
        public string Name { get; set; }
    }

    public interface ISettlementAiSceneManager
    {
        /// <summary>
        /// The live list is handed out, so callers add or remove settlers on it directly; the house
        /// board enumerates it to build one row per settler.
        /// </summary>
        List<ISettlerAiManager> Objects { get; }
    }

    public class SettlementAiSceneManager : ISettlementAiSceneManager
    {
        public List<ISettlerAiManager> Objects { get; } = new List<ISettlerAiManager>();
    }

    /// <summary>
    /// The settlement's stocks, the switches of its needs and what each settler uses.
    /// </summary>
    public interface ISettlersConsumptionSceneManager
    {
        SettlersConsumptionConfig Config { get; }
        int ClothingAmount { get; }
        int NutritionAmount { get; }
        int FuelAmount { get; }
        int MedsAmount { get; }
        int HydrationAmount { get; }
        bool EnableClothingNeed { get; }
        bool EnableNutritionNeed { get; }
        bool EnableFuelNeed { get; }
        bool EnableMedsNeed { get; }
        bool EnableHydrationNeed { get; }
    }

    public class SettlersConsumptionSceneManager : ISettlersConsumptionSceneManager
    {
        public SettlersConsumptionConfig Config { get; } = new SettlersConsumptionConfig();
        public int ClothingAmount { get; set; }
        public int NutritionAmount { get; set; }
        public int FuelAmount { get; set; }
        public int MedsAmount { get; set; }
        public int HydrationAmount { get; set; }
        public bool EnableClothingNeed { get; set; }
        public bool EnableNutritionNeed { get; set; }
        public bool EnableFuelNeed { get; set; }
        public bool EnableMedsNeed { get; set; }
        public bool EnableHydrationNeed { get; set; }
    }

    public class SettlementSceneManager
    {
    }

    public interface IHappinessSceneManager
    {
    }
}
