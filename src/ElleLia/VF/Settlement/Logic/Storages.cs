/*
 * Keeps one shared inventory for each storage type. The scene manager fills its lookup with an
 * empty item set for each type it is given, and each inventory merges additions into a single
 * stack per item and raises its update event after every addition.
 */
using System;
using System.Collections.Generic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Settlement.Data;

namespace ElleLia.VF.Settlement.Logic
{
    public interface IStorageSceneManager
    {
        Dictionary<StorageTypeSO, StorageItems> StorageItemsLookup { get; }
    }

    /// <summary>
    /// The items of each storage type, shared by all its buildings.
    /// </summary>
    public class StorageSceneManager : IStorageSceneManager
    {
        public StorageSceneManager(IEnumerable<StorageTypeSO> p_storageTypes)
        {
            // A type listed twice just gets a fresh empty set again, leaving one entry per type.
            foreach (var l_type in p_storageTypes) StorageItemsLookup[l_type] = new StorageItems();
        }

        public Dictionary<StorageTypeSO, StorageItems> StorageItemsLookup { get; } = new Dictionary<StorageTypeSO, StorageItems>();
    }

    public class StorageItems
    {
        public Inventory Inventory { get; } = new Inventory();
    }

    /// <summary>
    /// One stack per item.
    /// </summary>
    public class Inventory
    {
        private readonly List<ItemStack> _stacks = new List<ItemStack>();

        public event Action OnInventoryUpdate;

        public List<ItemStack> GetAllStacks()
        {
            return new List<ItemStack>(_stacks);
        }

        public void AddItem(ItemSO p_item, int p_amount)
        {
            // Stacks are matched by item reference: adding 3 and then 2 of one item leaves a
            // single stack of 5.
            var l_stack = _stacks.Find(x => x.Item == p_item);
            if (l_stack == null) _stacks.Add(new ItemStack(p_item, p_amount));
            else l_stack.Amount += p_amount;
            OnInventoryUpdate?.Invoke();
        }
    }
}
