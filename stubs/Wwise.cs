// Stand-in for the Wwise sound engine's Unity events (AK.Wwise): a post is counted and logged; no
// sound device is driven.
using System;
using UnityEngine;

namespace AK.Wwise
{
    [Serializable]
    public class Event
    {
        [SerializeField]
        private string _name;

        public Event(string p_name) { _name = p_name; }

        public int PostCount { get; private set; }

        public uint Post(GameObject gameObject)
        {
            PostCount++;
            Console.WriteLine($"[sound] {_name} posted on {gameObject.name}");
            return (uint)PostCount;
        }
    }
}
