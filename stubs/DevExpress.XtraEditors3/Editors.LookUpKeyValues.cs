// Stand-in for the vendor's editors library (DevExpress.XtraEditors*): what the trial balance UI's lookup editors (129)
// call: the key events of an editor's settings, the lookup's columns filled from its data source, and the search of
// the data source row that holds a key value (the ValueMember), whose DisplayMember is the text shown for that key.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        /// <summary>Raised when a key is pressed in an editor that uses these settings.</summary>
        public event KeyEventHandler KeyDown;
        internal void RaiseKeyDown(object sender, KeyEventArgs e) { if (KeyDown != null) KeyDown(sender, e); }

        /// <summary>Raised when the value of an editor that uses these settings changes.</summary>
        public event EventHandler EditValueChanged;
        internal void RaiseEditValueChanged(object sender) { if (EditValueChanged != null) EditValueChanged(sender, EventArgs.Empty); }
    }

    public partial class RepositoryItemLookUpEdit
    {
        public bool ShowHeader { get; set; } = true;
        public Size PopupFormMinSize { get; set; }
        public int PopupWidth { get; set; }
        public int BestFitWidth { get; set; }
        public int SortColumnIndex { get; set; }

        /// <summary>Makes one column for each field of the data source's items.</summary>
        public void PopulateColumns()
        {
            Columns.Clear();
            foreach (PropertyDescriptor field in ListBindingHelper.GetListItemProperties(DataSource))
                Columns.Add(new LookUpColumnInfo(field.Name, field.DisplayName));
        }

        /// <summary>The stand-in defers no set-up, so there is nothing left to finish.</summary>
        public void ForceInitialize() { }

        /// <summary>The data source item whose ValueMember holds <paramref name="keyValue"/>; null when none does.</summary>
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            var key = ListBindingHelper.GetListItemProperties(DataSource).Find(ValueMember ?? string.Empty, true);
            if (key == null) return null;
            foreach (var row in (System.Collections.IList)ListBindingHelper.GetList(DataSource))
                if (Convert.ToString(key.GetValue(row)) == Convert.ToString(keyValue)) return row;
            return null;
        }

        /// <summary>The DisplayMember of the row that holds <paramref name="keyValue"/>; NullText for no value or no row.</summary>
        public virtual object GetDisplayValueByKeyValue(object keyValue)
        {
            var row = keyValue == null || keyValue is DBNull ? null : GetDataSourceRowByKeyValue(keyValue);
            var display = row == null ? null : ListBindingHelper.GetListItemProperties(DataSource).Find(DisplayMember ?? string.Empty, true);
            return display == null ? NullText : display.GetValue(row);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class LookUpColumnInfo
    {
        public ColumnSortOrder SortOrder { get; set; }
        public DefaultBoolean AllowSort { get; set; }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

    /// <summary>How an editor checks what is typed: the kind of mask and its pattern.</summary>
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; }
        public bool ShowPlaceHolders { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BestFitMode { None, BestFit, BestFitResizePopup }
    public enum ResizeMode { Default, FrameResize, LiveResize }

    public partial class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption, int width, DevExpress.Utils.FormatType formatType, string formatString,
            bool visible, DevExpress.Utils.HorzAlignment alignment) : this(fieldName, caption, width)
        {
            Visible = visible;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        /// <summary>Whether the user may clear the value (Ctrl+Delete / Ctrl+0 in the vendor's editors).</summary>
        public DefaultBoolean AllowNullInput { get; set; }
    }

    public partial class RepositoryItemTextEdit
    {
        private readonly FormatInfo m_DisplayFormat = new FormatInfo();
        private readonly FormatInfo m_EditFormat = new FormatInfo();
        private readonly DevExpress.XtraEditors.Mask.MaskProperties m_Mask = new DevExpress.XtraEditors.Mask.MaskProperties();
        public FormatInfo DisplayFormat { get { return m_DisplayFormat; } }
        public FormatInfo EditFormat { get { return m_EditFormat; } }
        public DevExpress.XtraEditors.Mask.MaskProperties Mask { get { return m_Mask; } }
        /// <summary>The grey hint shown while the editor is empty.</summary>
        public string NullValuePrompt { get; set; }
    }

    public partial class RepositoryItemDateEdit
    {
        private readonly EditorButtonCollection m_Buttons = new EditorButtonCollection();
        private readonly DevExpress.XtraEditors.Mask.MaskProperties m_Mask = new DevExpress.XtraEditors.Mask.MaskProperties();
        private RepositoryItemDateEdit m_VistaTimeProperties;
        public EditorButtonCollection Buttons { get { return m_Buttons; } }
        public DevExpress.XtraEditors.Mask.MaskProperties Mask { get { return m_Mask; } }
        /// <summary>The settings of the time part of the Vista-style calendar.</summary>
        public RepositoryItemDateEdit VistaTimeProperties { get { return m_VistaTimeProperties ?? (m_VistaTimeProperties = new RepositoryItemDateEdit()); } }
    }

    public partial class RepositoryItemLookUpEdit
    {
        public BestFitMode BestFitMode { get; set; }
        public ResizeMode PopupResizeMode { get; set; }
    }
}

// Lookup options the group classifications editor (129) sets in its designer: how the drop-down searches and tracks.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemLookUpEdit
    {
        public int AutoSearchColumnIndex { get; set; }
        public bool HotTrackItems { get; set; } = true;
        public bool ImmediatePopup { get; set; }
        public bool UseCtrlScroll { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, int width, string caption) : this(fieldName, caption, width) { }

        public LookUpColumnInfo(string fieldName, string caption, int width, DevExpress.Utils.FormatType formatType, string formatString,
            bool visible, DevExpress.Utils.HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder, DefaultBoolean allowSort)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment, sortOrder)
        {
            SortOrder = sortOrder;
            AllowSort = allowSort;
        }
    }
}
