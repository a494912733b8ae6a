/*
 * Base of the panels that list item stacks. Subclasses fill _slotsLookup with slots taken from the
 * pool and give the silver and weight texts, which are written each time the panel is shown. The
 * current tab decides which slots show, and sorting puts the listed slots in item-name order among
 * the content's children. Slots that are put back are deactivated and reused before any new slot
 * is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Data;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Items.Presentation
{
    [Serializable]
    public class ItemListUIData
    {
        [SerializeField]
        private ItemSlot _slotTemplate;

        public ItemSlot SlotTemplate => _slotTemplate;
    }

    /// <summary>
    /// A list of item slots, taken from a pool, shown by the current tab and ordered by item name.
    /// Element 0 holds the silver and weight texts, element 1 holds the slots.
    /// </summary>
    public abstract class ItemListUIController : PanelController
    {
        /// <summary>
        /// Maps an item's GUID to its slot, so each item has at most one slot. SetTab and sorting
        /// read only the slots in here.
        /// </summary>
        protected readonly Dictionary<uint, ItemSlot> _slotsLookup = new Dictionary<uint, ItemSlot>();

        /// <summary>
        /// Holds deactivated slots; pooled slots stay children of the content.
        /// </summary>
        private readonly Stack<ItemSlot> _slotsPool = new Stack<ItemSlot>();
        private readonly ItemListUIData _data;
        private readonly Transform _slotsContent;
        private readonly TextMeshProUGUI _silverText;
        private readonly TextMeshProUGUI _weightText;
        private int _currentTab;

        protected ItemListUIController(ref PanelControllerBaseData p_baseData, ItemListUIData p_data) : base(ref p_baseData)
        {
            _data = p_data;
            // Includes inactive tabs. A tab's index into this array is its place in the hierarchy,
            // and SetTab uses that index.
            Tabs = PanelReferences.GetComponentsInChildren<ItemTab>(true);
            // Element 0 must have descendants with these names; otherwise the texts are null and
            // ActivationLogic throws.
            _silverText = PanelReferences.PanelElements[0].GetReference<TextMeshProUGUI>("Silver_Text");
            _weightText = PanelReferences.PanelElements[0].GetReference<TextMeshProUGUI>("Weight_Text");
            _slotsContent = PanelReferences.PanelElements[1].Transform;
        }

        public ItemTab[] Tabs { get; }

        public override void ActivationLogic()
        {
            base.ActivationLogic();
            // The texts are written only when the panel is shown, not on each update.
            _silverText.text = GetSilverText();
            _weightText.text = GetWeightText();
        }

        protected abstract string GetSilverText();
        protected abstract string GetWeightText();
        protected abstract void OnItemSlotSpawn(ItemSlot p_slot);

        /// <summary>
        /// Reuses the most recently returned slot first. OnItemSlotSpawn runs only for new
        /// instances, so one-time setup of a slot belongs there.
        /// </summary>
        protected ItemSlot GetSlotFromPool()
        {
            ItemSlot l_slot;
            if (_slotsPool.Count > 0)
            {
                l_slot = _slotsPool.Pop();
            }
            else
            {
                // New slots are created under the slots content, next to the pooled ones.
                l_slot = UnityEngine.Object.Instantiate(_data.SlotTemplate, _slotsContent);
                OnItemSlotSpawn(l_slot);
            }

            l_slot.gameObject.SetActive(true);
            return l_slot;
        }

        /// <summary>
        /// Does not remove the slot from _slotsLookup; the caller has to keep the two in step.
        /// </summary>
        protected void PutBackSlotToPool(ItemSlot p_slot)
        {
            p_slot.gameObject.SetActive(false);
            _slotsPool.Push(p_slot);
        }

        /// <summary>
        /// The index is not checked, and an index outside Tabs throws on the first slot in the
        /// lookup.
        /// </summary>
        protected void SetTab(int p_tab)
        {
            _currentTab = p_tab;
            foreach (var l_guid in _slotsLookup.Keys) UpdateStackVisibility(l_guid);
        }

        /// <summary>
        /// A slot shows while the current tab takes all items or holds the item's category.
        /// </summary>
        protected void UpdateStackVisibility(uint p_guid)
        {
            // Throws if the GUID has no slot. Tabs[0] is read while no tab was set, so a list with
            // no tabs throws here.
            var l_slot = _slotsLookup[p_guid];
            var l_tab = Tabs[_currentTab];
            // A tab with All set shows every slot. Otherwise a slot for an item of category Food
            // shows only while Food is in the tab's list.
            l_slot.gameObject.SetActive(l_tab.All || l_tab.Categories.Contains(l_slot.ItemStack.Item.Category));
        }

        protected void UpdateSlotsWithCurrentSorting()
        {
            int l_order = 0;
            // OrderBy uses the default string comparer of the current culture and keeps equal
            // names in their lookup order. For items Bread and Axe, Axe gets sibling index 0 and
            // Bread 1, which pushes pooled slots after them.
            foreach (var l_slot in _slotsLookup.Values.OrderBy(x => x.ItemStack.Item.name)) l_slot.transform.SetSiblingIndex(l_order++);
        }
    }

    /// <summary>
    /// Shows a stack: its item's name and its amount.
    /// </summary>
    public class ItemSlot : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _name;

        [SerializeField]
        private TextMeshProUGUI _amount;

        public ItemStack ItemStack { get; private set; }

        /// <summary>
        /// Keeps the stack itself; if its Amount changes later, the label stays stale until
        /// ShowStack runs again.
        /// </summary>
        protected void ShowStack(ItemStack p_itemStack)
        {
            ItemStack = p_itemStack;
            _name.text = p_itemStack.Item.name;
            _amount.text = p_itemStack.Amount.ToString();
        }
    }

    /// <summary>
    /// A tab of an item list: it takes all items, or those of its categories.
    /// </summary>
    public class ItemTab : MonoBehaviour
    {
        [SerializeField]
        private bool _all;

        [SerializeField]
        private List<ItemCategorySO> _categories = new List<ItemCategorySO>();

        /// <summary>
        /// When true, the categories list is not read.
        /// </summary>
        public bool All => _all;
        public List<ItemCategorySO> Categories => _categories;
    }
}
