/*
 * Defines item assets with a numeric id and a category, and a stack that pairs an item with an
 * amount.
 */
using UnityEngine;

namespace ElleLia.VF.Items.Data
{
    public class ItemCategorySO : ScriptableObject
    {
    }

    public class ItemSO : ScriptableObject
    {
        [SerializeField]
        private uint _guid;

        [SerializeField]
        private ItemCategorySO _category;

        /// <summary>
        /// The list controllers use this id as the key of their slot lookup.
        /// </summary>
        public uint GUID => _guid;
        public ItemCategorySO Category => _category;
    }

    public class ItemStack
    {
        public ItemStack(ItemSO p_item, int p_amount)
        {
            Item = p_item;
            // Amount is not checked, so zero or negative values are kept as given.
            Amount = p_amount;
        }

        public ItemSO Item { get; }
        public int Amount { get; set; }
    }
}
