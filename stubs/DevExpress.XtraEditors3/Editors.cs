// Stand-in for the vendor's editors library (DevExpress.XtraEditors*): only the members the product and the
// first commit's GridView partial call.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A check box editor (a base editor, as the vendor's is, holding a CheckBox; its check state is its edit
    /// value); the grid hands one to the check edit's handlers as the sender and opens one in a check column's cell.</summary>
    public partial class CheckEdit : BaseEdit
    {
        private readonly CheckBox m_CheckBox = new CheckBox { Dock = DockStyle.Fill };
        public CheckEdit() { Controls.Add(m_CheckBox); m_CheckBox.CheckedChanged += (s, e) => { base.EditValue = m_CheckBox.Checked; CheckedChanged?.Invoke(this, e); }; }
        public event EventHandler CheckedChanged;
        public bool Checked { get { return m_CheckBox.Checked; } set { m_CheckBox.Checked = value; } }
        public CheckState CheckState { get { return m_CheckBox.CheckState; } set { m_CheckBox.CheckState = value; } }
        public override string Text { get { return m_CheckBox.Text; } set { m_CheckBox.Text = value; } }
        public override object EditValue { get { return base.EditValue; } set { Checked = value is bool && (bool)value; base.EditValue = value; } }
        /// <summary>Flips the check state, as a click does.</summary>
        public void Toggle() { Checked = !Checked; }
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
