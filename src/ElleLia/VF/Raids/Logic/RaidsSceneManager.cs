/*
 * Holds the scene's raid state: warriors, sectors with their expeditions, the optional boats and
 * the wages. The wage controller reads the same warrior list the manager exposes, so warriors
 * added or removed later change the total wage at once. Expedition strength is the sum over its
 * assigned warriors, computed on each read.
 */
using System.Collections.Generic;
using System.Linq;
using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Raids.Logic
{
    public interface IRaidsSceneManager
    {
        List<WarriorController> Warriors { get; }
        List<RaidSector> Sectors { get; }

        /// <summary>
        /// Null while the settlement has no boats.
        /// </summary>
        BoatsController BoatsController { get; }

        WageController WageController { get; }
    }

    public class RaidsSceneManager : IRaidsSceneManager
    {
        public RaidsSceneManager()
        {
            // Field initializers run before this body, so Warriors already exists and is shared,
            // not copied.
            WageController = new WageController(Warriors);
        }

        public List<WarriorController> Warriors { get; } = new List<WarriorController>();
        public List<RaidSector> Sectors { get; } = new List<RaidSector>();
        /// <summary>
        /// Has a setter, so boats can be set after the manager is created; it stays null until
        /// then.
        /// </summary>
        public BoatsController BoatsController { get; set; }
        public WageController WageController { get; }
    }

    public class WarriorController
    {
        public ISettlerAiManager Settler { get; set; }
        public int Level { get; set; }
        public WarriorRank Rank { get; set; }
        public int PowerPoints { get; set; }
        public int DefencePoints { get; set; }
    }

    public class WarriorRank
    {
        public string Name { get; set; }
        public int Wage { get; set; }
    }

    public class RaidSector
    {
        public List<Expedition> Expeditions { get; } = new List<Expedition>();
    }

    public class Expedition
    {
        public ExpeditionDefinition Definition { get; set; }
        public WarriorController[] Warriors { get; set; }
        public bool IsRunning { get; set; }

        /// <summary>
        /// Seconds left.
        /// </summary>
        public int Time { get; set; }

        /// <summary>
        /// Summed on each read, and zero for an empty array. A null Warriors throws.
        /// </summary>
        public int PowerPoints => Warriors.Sum(x => x.PowerPoints);
        public int DefencePoints => Warriors.Sum(x => x.DefencePoints);
    }

    public class ExpeditionDefinition
    {
        public string Name { get; set; }
    }

    public class BoatsController
    {
        public int MaxBoats { get; set; }
    }

    public class WageController
    {
        private readonly IEnumerable<WarriorController> _warriors;

        public WageController(IEnumerable<WarriorController> p_warriors)
        {
            _warriors = p_warriors;
        }

        public int GetTotalWage()
        {
            // Two warriors whose ranks pay 5 and 8 give 13. A warrior with no rank makes this
            // throw.
            return _warriors.Sum(x => x.Rank.Wage);
        }
    }
}
