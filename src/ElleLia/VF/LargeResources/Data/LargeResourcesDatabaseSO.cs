/*
 * An asset type with no members; the installer adds its one assigned instance to the databases
 * container.
 */
using UnityEngine;

namespace ElleLia.VF.LargeResources.Data
{
    public class LargeResourcesDatabaseSO : ScriptableObject
    {
    }
}
