using System;
using UnityEngine;

namespace ElleLia.VF.Construction.Data
{
    public class ConstructionTypeSO : ScriptableObject
    {
        [SerializeField]
        private uint _id;

        /// <summary>
        /// Its id in the databases.
        /// </summary>
        public uint Id => _id;
    }

    /// <summary>
    /// One stage of a building, its upgrades included.
    /// </summary>
    [Serializable]
    public class ConstructionStageElement
    {
        [SerializeField]
        private string _name;

        public ConstructionStageElement(string p_name)
        {
            _name = p_name;
        }

        public string Name => _name;
    }
}
