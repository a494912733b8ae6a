using System.Collections.Generic;
using System.Linq;

namespace ElleLia.VF.Gods.Logic
{
    public class GodsSceneManager
    {
        /// <summary>
        /// The favor points of each god, by its name.
        /// </summary>
        public Dictionary<string, int> Favors { get; } = new Dictionary<string, int>();

        public int[] GetFavorsPoints()
        {
            return Favors.Values.ToArray();
        }
    }
}
