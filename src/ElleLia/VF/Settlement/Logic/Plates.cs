using System;
using ElleLia.VF.Interaction.Logic;

namespace ElleLia.VF.Settlement.Logic
{
    public interface IBuildingPlateObjectManager : IInteractableObjectManager
    {
        PlateInteraction PlateInteraction { get; }

        /// <summary>
        /// The plate's building when it is of that kind, else null.
        /// </summary>
        T GetBuilding<T>() where T : class;
    }

    /// <summary>
    /// The plate in front of a building that the player interacts with.
    /// </summary>
    public class BuildingPlateObjectManager : IBuildingPlateObjectManager
    {
        private readonly object _building;

        public BuildingPlateObjectManager(object p_building)
        {
            _building = p_building;
        }

        public PlateInteraction PlateInteraction { get; } = new PlateInteraction();

        public T GetBuilding<T>() where T : class
        {
            return _building as T;
        }
    }

    public class PlateInteraction
    {
        public event Action OnFinishInteraction;

        public void FinishInteraction()
        {
            OnFinishInteraction?.Invoke();
        }
    }
}
