using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Presentation;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    /// <summary>
    /// A slot that shows a stack of an inventory.
    /// </summary>
    public class InventorySlot : ItemSlot
    {
        public bool IsDraggable { get; set; }

        public void SetLogicInventoryStack(ItemStack p_itemStack)
        {
            ShowStack(p_itemStack);
        }
    }
}
