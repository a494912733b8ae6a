/*
 * Locates managers by type: a scene container holds the scene's elements and points to a project
 * container, which holds one player container and one databases container. In the classes here, a
 * lookup scans a list in the order the elements were added, or looks up an id in a dictionary for
 * database elements. Every lookup takes a required flag that turns a miss into an
 * InvalidOperationException instead of a default value.
 */
using System;
using System.Collections.Generic;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// The scene's managers, and the project's player and databases above them.
    /// </summary>
    public interface ISceneContainer
    {
        IProjectContainer Project { get; }
        T GetElement<T>(bool p_required = false);
    }

    public interface IProjectContainer
    {
        IPlayerContainer Player { get; }
        IDatabasesContainer Databases { get; }
    }

    public interface IPlayerContainer
    {
        T GetElement<T>(bool p_required = false);
    }

    public interface IObjectContainer
    {
        T GetElement<T>(bool p_required = false);
    }

    public interface IDatabasesContainer
    {
        T GetElement<T>(bool p_required = false);
        T GetDatabaseElement<T>(uint p_id, bool p_required = false);
    }

    /// <summary>
    /// Hands out the first element of the asked type; a required element that is missing is an error.
    /// </summary>
    public class ElementsContainer : IPlayerContainer, IObjectContainer
    {
        /// <summary>
        /// Kept in insertion order, so an element added earlier takes precedence over a later one
        /// of a matching type.
        /// </summary>
        private readonly List<object> _elements = new List<object>();

        public ElementsContainer(params object[] p_elements)
        {
            _elements.AddRange(p_elements);
        }

        public void Add(object p_element)
        {
            _elements.Add(p_element);
        }

        public T GetElement<T>(bool p_required = false)
        {
            // The match uses "is", so a subclass or an interface implementation satisfies T, and
            // null entries never match.
            foreach (var l_element in _elements)
                if (l_element is T l_found) return l_found;

            if (p_required) throw new InvalidOperationException($"No {typeof(T).Name} in the container.");
            // Returns null for reference types and the zero value for value types.
            return default;
        }
    }

    public class SceneContainer : ElementsContainer, ISceneContainer
    {
        /// <summary>
        /// Chains to the params constructor with an empty array, so the scene starts with no
        /// elements.
        /// </summary>
        public SceneContainer(IProjectContainer p_project)
        {
            Project = p_project;
        }

        public IProjectContainer Project { get; }
    }

    public class ProjectContainer : IProjectContainer
    {
        public ProjectContainer(IPlayerContainer p_player, IDatabasesContainer p_databases)
        {
            Player = p_player;
            Databases = p_databases;
        }

        public IPlayerContainer Player { get; }
        public IDatabasesContainer Databases { get; }
    }

    /// <summary>
    /// The databases, and their elements by id.
    /// </summary>
    public class DatabasesContainer : ElementsContainer, IDatabasesContainer
    {
        /// <summary>
        /// Separate from the inherited list: an element added by id is found only through
        /// GetDatabaseElement, and an element added without an id is found only through GetElement.
        /// </summary>
        private readonly Dictionary<uint, object> _elementsById = new Dictionary<uint, object>();

        public void Add(uint p_id, object p_element)
        {
            // A repeated id overwrites, e.g. adding x and then y under 5 leaves y.
            _elementsById[p_id] = p_element;
        }

        public T GetDatabaseElement<T>(uint p_id, bool p_required = false)
        {
            // An id whose element is of another type is treated the same as an id that is missing.
            if (_elementsById.TryGetValue(p_id, out var l_element) && l_element is T l_found) return l_found;

            if (p_required) throw new InvalidOperationException($"No {typeof(T).Name} with id {p_id} in the databases.");
            return default;
        }
    }
}
