// Stand-in for the vendor's tab control (DevExpress.XtraTab, shipped in the editors library), as the trial balance UI
// (129) uses it: a WinForms TabControl whose pages are XtraTabPages; it tells before a page change (which a handler
// may cancel) and after it, with the page left and the page shown.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    /// <summary>A tab page; a page made invisible leaves its tab control's tabs and comes back at its place when shown.</summary>
    public class XtraTabPage : TabPage
    {
        private TabControl m_Owner;
        private int m_Index;

        public bool PageVisible
        {
            get { return Parent != null || m_Owner == null; }
            set
            {
                var owner = Parent as TabControl;
                if (!value && owner != null)
                {
                    m_Owner = owner;
                    m_Index = owner.TabPages.IndexOf(this);
                    owner.TabPages.Remove(this);
                }
                else if (value && owner == null && m_Owner != null)
                {
                    m_Owner.TabPages.Insert(System.Math.Min(m_Index, m_Owner.TabPages.Count), this);
                    m_Owner = null;
                }
            }
        }
    }

    public class XtraTabControl : TabControl
    {
        private XtraTabPage m_ShownPage;

        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event TabPageChangedEventHandler SelectedPageChanged;

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            var args = new TabPageChangingEventArgs(SelectedTabPage, e.TabPage as XtraTabPage);
            if (SelectedPageChanging != null) SelectedPageChanging(this, args);
            e.Cancel = e.Cancel || args.Cancel;
        }

        protected override void OnSelected(TabControlEventArgs e)
        {
            base.OnSelected(e);
            var previous = m_ShownPage;
            m_ShownPage = e.TabPage as XtraTabPage;
            if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(previous, m_ShownPage));
        }
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
}
