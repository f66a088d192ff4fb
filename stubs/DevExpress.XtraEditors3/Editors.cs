// Stand-in for the vendor's editors library (DevExpress.XtraEditors*): only the members the product and the
// first commit's GridView partial call.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A check box editor; the grid hands one to the check edit's handlers as the sender.</summary>
    public partial class CheckEdit : CheckBox
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an in-place editor of a grid column.</summary>
    public partial class RepositoryItem
    {
    }

    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        public event EventHandler CheckedChanged;

        /// <summary>Raised by the grid when the user changes the check state of a cell that uses this item.</summary>
        public void RaiseCheckedChanged(CheckEdit editor)
        {
            EventHandler handler = CheckedChanged;
            if (handler != null) handler(editor, EventArgs.Empty);
        }
    }

    public partial class RepositoryItemDateEdit : RepositoryItem { }
    public partial class RepositoryItemLookUpEdit : RepositoryItemButtonEdit { }
    public partial class RepositoryItemImageComboBox : RepositoryItem { }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum CheckStyles { Standard, Radio, UserDefined }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>Declared so that the namespace the GridView partial imports exists.</summary>
    public static class ViewInfoNamespace { }
}

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>Declared so that the namespace the GridView partial imports exists.</summary>
    public static class DrawingNamespace { }
}

namespace DevExpress.XtraEditors.Filtering
{
    /// <summary>Declared so that the namespace the GridView partial imports exists.</summary>
    public static class FilteringNamespace { }
}
