/*
 * Item list used as the storage board's read-only sub-panel: it opens on the first tab, shows no
 * silver or weight text, and makes its slots non-draggable. SetupList returns every current slot
 * to the pool and builds a slot per given stack, sorting only once at the end instead of after
 * each added item.
 */
using System.Collections.Generic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Presentation;
using ElleLia.VF.Items.Presentation;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    public class StorageListUiController : ItemListUIController
    {
        public StorageListUiController(ref PanelControllerBaseData p_baseData, ItemListUIData p_data)
            : base(ref p_baseData, p_data)
        {
        }

        public override void PreActivationLogic()
        {
            base.PreActivationLogic();

            // Runs before each activation, so the list always opens on the first tab.
            SetTab(0);
        }

        public override void DeactivationLogic()
        {
            base.DeactivationLogic();
        }

        protected override string GetSilverText()
        {
            // Empty text, so the storage list shows no silver total; the weight text below is
            // blank for the same purpose.
            return "";
        }

        protected override string GetWeightText()
        {
            return "";
        }

        protected override void OnItemSlotSpawn(ItemSlot p_slot)
        {
            // Slots that are not inventory slots keep their default settings.
            if (p_slot is not InventorySlot inventorySlot)
            {
                return;
            }

            inventorySlot.IsDraggable = false;
        }

        public void SetupList(List<ItemStack> p_items)
        {
            foreach (ItemSlot slot in _slotsLookup.Values)
            {
                PutBackSlotToPool(slot);
            }
            // Cleared after the pool return so the lookup holds no slots that are back in the
            // pool.
            _slotsLookup.Clear();

            foreach (ItemStack itemStack in p_items)
            {
                // Passing true skips sorting per item; with 20 stacks the list is sorted once
                // after the loop, not 20 times.
                AddItem(itemStack, true);
            }

            UpdateSlotsWithCurrentSorting();
        }

        public void AddItem(ItemStack p_itemStack, bool p_ignoreSorting = false)
        {
            InventorySlot slot = (InventorySlot)GetSlotFromPool();
            _slotsLookup.Add(p_itemStack.Item.GUID, slot);
            slot.SetLogicInventoryStack(p_itemStack);
            // Set again for each stack placed, since pooled slots are reused here.
            slot.IsDraggable = false;
            UpdateStackVisibility(slot.ItemStack.Item.GUID);

            if (!p_ignoreSorting)
            {
                UpdateSlotsWithCurrentSorting();
            }
        }
    }
}
