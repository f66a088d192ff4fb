// Stand-in for the vendor's bar manager and popup menus (DevExpress.XtraBars), as the binder content viewer (070) uses
// them: a bar manager holding items, dock controls that take no room, and a popup menu that shows its linked items in
// a plain ContextMenuStrip; clicking an entry raises the item's ItemClick, closing the menu raises CloseUp.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemImageOptions { public Image Image { get; set; } }

    public class BarItem : Component
    {
        public BarItem() { ImageOptions = new BarItemImageOptions(); }
        public string Caption { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemImageOptions ImageOptions { get; private set; }
        public event ItemClickEventHandler ItemClick;
        public void PerformClick() { if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this)); }
    }

    public class BarButtonItem : BarItem { }

    public class BarItems : List<BarItem> { }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { DockControls = new List<BarDockControl>(); Items = new BarItems(); }
        public BarManager(IContainer container) : this() { if (container != null) container.Add(this); }
        public List<BarDockControl> DockControls { get; private set; }
        public BarItems Items { get; private set; }
        public ContainerControl Form { get; set; }
        public int MaxItemId { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    public class LinksInfo : List<LinkPersistInfo> { }

    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu() { LinksPersistInfo = new LinksInfo(); }
        public PopupMenu(IContainer container) : this() { if (container != null) container.Add(this); }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public event EventHandler CloseUp;

        /// <summary>Shows the linked items at the given screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            var menu = new ContextMenuStrip();
            foreach (var link in LinksPersistInfo)
            {
                var item = link.Item;
                menu.Items.Add(item.Caption, item.ImageOptions.Image, (s, e) => item.PerformClick());
            }
            menu.Closed += (s, e) => { if (CloseUp != null) CloseUp(this, EventArgs.Empty); };
            menu.Show(screenPoint);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Localization
{
    /// <summary>Declared so that the namespace the binder content viewer imports exists.</summary>
    public static class LocalizationNamespace { }
}

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>Declared so that the namespace the client review imports exists.</summary>
    public static class RibbonNamespace { }
}
