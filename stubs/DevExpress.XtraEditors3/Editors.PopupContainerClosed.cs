// Stand-in for the vendor's editors library (DevExpress.XtraEditors*): what the knowledge-coach title controls'
// drop-down list (025) calls besides the other files here: a popup container editor made in the designer, its
// Closed event, popup appearance settings, and repository items created by editor name.
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class PopupContainerEdit
    {
        public PopupContainerEdit() : this(new RepositoryItemPopupContainerEdit()) { }

        /// <summary>Raised after the popup has closed.</summary>
        public event ClosedEventHandler Closed;

        private void RaiseClosed(PopupCloseMode closeMode)
        {
            ClosedEventHandler handler = Closed;
            if (handler != null) handler(this, new ClosedEventArgs(closeMode));
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        private readonly AppearanceObject m_Appearance = new AppearanceObject();
        public AppearanceObject Appearance { get { return m_Appearance; } }
        public string NullText { get; set; }
    }

    public partial class RepositoryItemPopupContainerEdit
    {
        public bool PopupSizeable { get; set; }
        public bool ShowPopupShadow { get; set; }
    }

    public partial class RepositoryItemCollection
    {
        /// <summary>Creates the repository item of the named editor (e.g. "CheckEdit" gives a RepositoryItemCheckEdit) and adds it.</summary>
        public RepositoryItem Add(string editorName)
        {
            Type type = typeof(RepositoryItem).Assembly.GetType(typeof(RepositoryItem).FullName + editorName, true);
            RepositoryItem item = (RepositoryItem)Activator.CreateInstance(type);
            List.Add(item);
            return item;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum PopupCloseMode { Normal, Cancel, Immediate, CloseUpKey, ButtonClick }

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);
}
