// Stands in for Infragistics' UltraListBar (Infragistics4.Win.UltraWinListBar.v11.2): a plain Control holding groups of
// keyed items (text, tag, large image index, visibility), laid out top-down as the real bar draws its large icons (a
// group title, then one slot an item), and the ItemSelected event raised when an item is clicked or selected.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListBar
{
    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(Item item) { Item = item; }

        public Item Item { get; private set; }
    }

    public delegate void ItemEventHandler(object sender, ItemEventArgs e);

    public class Item
    {
        public Item(string key, string text) { Key = key; Text = text; Visible = true; }

        public string Key { get; private set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public int LargeImageIndex { get; set; } = -1;
        public bool Visible { get; set; }
        public Group Group { get; internal set; }

        /// <summary>Shown when it and its group are visible.</summary>
        public bool IsVisible { get { return Visible && (Group == null || Group.Visible); } }
    }

    public class ItemsCollection : IEnumerable<Item>
    {
        private readonly List<Item> _items = new List<Item>();
        private readonly Group _group;

        internal ItemsCollection(Group group) { _group = group; }

        public int Count { get { return _items.Count; } }
        public Item this[int index] { get { return _items[index]; } }

        public Item Add(string key, string text)
        {
            var item = new Item(key, text) { Group = _group };
            _items.Add(item);
            return item;
        }

        public void Clear() { _items.Clear(); }

        public IEnumerator<Item> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Group
    {
        public Group() : this(false) { }

        /// <summary>The real control's flag says whether the group starts with a default item; the bar here adds none.</summary>
        public Group(bool createDefaultItem) { Items = new ItemsCollection(this); Visible = true; }

        public string Text { get; set; }
        public bool Visible { get; set; }
        public ItemsCollection Items { get; private set; }
    }

    public class GroupsCollection : IEnumerable<Group>
    {
        private readonly List<Group> _groups = new List<Group>();

        public int Count { get { return _groups.Count; } }
        public Group this[int index] { get { return _groups[index]; } }

        public Group Add(Group group) { _groups.Add(group); return group; }

        public IEnumerator<Group> GetEnumerator() { return _groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraListBar : Control, ISupportInitialize
    {
        // The large-icon layout: a group title, then one slot (icon, caption and spacing) an item.
        internal const int GroupTitleHeight = 34;
        internal const int ItemSlotHeight = 58;

        public UltraListBar() { Groups = new GroupsCollection(); }

        public GroupsCollection Groups { get; private set; }
        public ImageList LargeImageList { get; set; }
        public bool ShowContextMenus { get; set; }
        public Item SelectedItem { get; private set; }

        public event ItemEventHandler ItemSelected;

        /// <summary>Selects the item and raises ItemSelected, as a click on it does.</summary>
        public void SelectItem(Item item)
        {
            SelectedItem = item;
            if (ItemSelected != null) ItemSelected(this, new ItemEventArgs(item));
        }

        /// <summary>The visible item of the first visible group drawn at the point, or null.</summary>
        public Item ItemFromPoint(int y)
        {
            foreach (var group in Groups)
            {
                if (!group.Visible) continue;
                var row = (y - GroupTitleHeight) / ItemSlotHeight;
                if (y < GroupTitleHeight) return null;
                foreach (var item in group.Items)
                {
                    if (!item.IsVisible) continue;
                    if (row-- == 0) return item;
                }
                return null;
            }
            return null;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var item = ItemFromPoint(e.Y);
            if (item != null) SelectItem(item);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
