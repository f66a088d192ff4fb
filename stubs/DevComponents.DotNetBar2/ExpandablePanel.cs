// Stands in for the vendor control suite's collapsible panel (DevComponents.DotNetBar.ExpandablePanel), its docked bar,
// tab and container items, and AdvTree's node connector, as the knowledge-coach risk and diagnostic panes (025) use them:
// the panel shrinks to its title bar when collapsed and grows to its expanded height, raising ExpandedChanging (which may
// cancel) and ExpandedChanged; the bar is a plain panel; the items keep their settings.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eEventSource { Code, Mouse, Keyboard }
    public enum eMenuVisibility { VisibleAlways, VisibleIfRecentlyUsed }

    public class ExpandedChangeEventArgs : EventArgs
    {
        public ExpandedChangeEventArgs(eEventSource source, bool newExpandedValue) { EventSource = source; NewExpandedValue = newExpandedValue; }
        public eEventSource EventSource { get; private set; }
        public bool NewExpandedValue { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

    public class ExpandablePanel : PanelEx
    {
        private readonly ItemStyle m_TitleStyle = new ItemStyle(), m_TitleStyleMouseOver = new ItemStyle();
        private bool m_Expanded = true;

        public event ExpandChangeEventHandler ExpandedChanging;
        public event ExpandChangeEventHandler ExpandedChanged;

        public ItemStyle TitleStyle { get { return m_TitleStyle; } }
        public ItemStyle TitleStyleMouseOver { get { return m_TitleStyleMouseOver; } }
        public int TitleHeight { get; set; } = 26;
        public string TitleText { get; set; }
        public bool ExpandOnTitleClick { get; set; }
        public Rectangle ExpandedBounds { get; set; }

        public bool Expanded
        {
            get { return m_Expanded; }
            set { SetExpanded(value, eEventSource.Code); }
        }

        private void SetExpanded(bool value, eEventSource source)
        {
            if (m_Expanded == value) return;
            ExpandedChangeEventArgs e = new ExpandedChangeEventArgs(source, value);
            if (ExpandedChanging != null) ExpandedChanging(this, e);
            if (e.Cancel) return;
            m_Expanded = value;
            Height = value ? Math.Max(ExpandedBounds.Height, TitleHeight) : TitleHeight;
            if (ExpandedChanged != null) ExpandedChanged(this, e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (ExpandOnTitleClick && e.Y < TitleHeight) SetExpanded(!m_Expanded, eEventSource.Mouse);
        }
    }

    public class BaseItem : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class TabItem : BaseItem
    {
        public TabItem() { }
        public TabItem(IContainer container) { if (container != null) container.Add(this); }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
    }

    public class ControlContainerItem : BaseItem
    {
        public bool AllowItemResize { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
    }

    public class Bar : Panel, ISupportInitialize
    {
        public bool RoundCorners { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevComponents.AdvTree
{
    public class NodeConnector : Component
    {
        public Color LineColor { get; set; }
    }

    public partial class AdvTree
    {
        public NodeConnector NodesConnector { get; set; }
        public DevComponents.DotNetBar.ElementStyle NodeStyleMouseOver { get; set; }
    }
}
