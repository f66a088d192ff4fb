// Stand-in for the vendor's editors library (DevExpress.XtraEditors*): what the engagement UI (070) calls besides the
// other Editors files: the base editor with its edit value, the text editor (a TextBox inside), the combo box, the
// radio group, the drop-down button that opens a DXPopupMenu, the group box, the error provider and the text editor's
// repository item with its parse event.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ContextImageAlignment { Near, Far }
    public enum DropDownArrowStyle { Default, SplitButton, Show, Hide }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

    /// <summary>An editor with an edit value; EditValueChanged is raised when the value changes.</summary>
    public class BaseEdit : Control
    {
        private object m_EditValue;
        public object OldEditValue { get; private set; }
        public bool IsModified { get; set; }
        public virtual object EditValue
        {
            get { return m_EditValue; }
            set
            {
                if (Equals(m_EditValue, value)) return;
                OldEditValue = m_EditValue;
                m_EditValue = value;
                OnEditValueChanged();
            }
        }
        public event EventHandler EditValueChanged;
        /// <summary>The editor's settings.</summary>
        public RepositoryItem Properties { get { return GetProperties(); } }
        protected virtual RepositoryItem GetProperties() { return m_Properties ?? (m_Properties = new RepositoryItem()); }
        private RepositoryItem m_Properties;
        protected virtual void OnEditValueChanged() { if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty); GetProperties().RaiseEditValueChanged(this); }
    }

    /// <summary>A one-line text editor: a TextBox filling the control; its text is its edit value.</summary>
    public class TextEdit : BaseEdit, ISupportInitialize
    {
        protected readonly TextBox m_TextBox = new TextBox { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.None };

        public TextEdit()
        {
            m_TextProperties = new RepositoryItemTextEdit { OwnerEdit = this };
            Controls.Add(m_TextBox);
            Size = new Size(100, 20);
            m_TextBox.TextChanged += (s, e) => { base.EditValue = m_TextBox.Text; OnTextChanged(e); };
            m_TextBox.KeyUp += (s, e) => OnKeyUp(e);
            m_TextBox.KeyDown += (s, e) => { OnKeyDown(e); GetProperties().RaiseKeyDown(this, e); };
            m_TextBox.MouseDown += (s, e) => { OnMouseDown(e); Properties.RaiseMouseDown(this, e); };
            m_TextBox.MouseUp += (s, e) => { OnMouseUp(e); Properties.RaiseMouseUp(this, e); };
        }

        private readonly RepositoryItemTextEdit m_TextProperties;
        public new RepositoryItemTextEdit Properties { get { return m_TextProperties; } }
        protected override RepositoryItem GetProperties() { return m_TextProperties; }
        public override string Text { get { return m_TextBox.Text; } set { m_TextBox.Text = value; } }
        public override object EditValue
        {
            get { return base.EditValue; }
            // Setting the TextBox text first raises TextChanged, which stores the text as the edit
            // value. For a value that is not a string, such as 5, EditValueChanged therefore fires
            // twice in this stub (with "5", then with 5), where DevExpress raises it once.
            set { m_TextBox.Text = value == null ? string.Empty : value.ToString(); base.EditValue = value; }
        }
        internal TextBox InnerTextBox { get { return m_TextBox; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A text editor with a drop-down list of items.</summary>
    public class ComboBoxEdit : TextEdit
    {
        private readonly RepositoryItemComboBox m_ComboProperties = new RepositoryItemComboBox();
        public new RepositoryItemComboBox Properties { get { return m_ComboProperties; } }
        protected override RepositoryItem GetProperties() { return m_ComboProperties; }
        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }
    }

    /// <summary>A set of radio buttons, one a RadioGroupItem; the edit value is the checked item's value.</summary>
    public class RadioGroup : BaseEdit
    {
        private int m_SelectedIndex = -1;
        private readonly RepositoryItemRadioGroup m_RadioProperties = new RepositoryItemRadioGroup();
        public new RepositoryItemRadioGroup Properties { get { return m_RadioProperties; } }
        protected override RepositoryItem GetProperties() { return m_RadioProperties; }
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Only this setter moves the index. Setting EditValue directly leaves SelectedIndex
        /// unchanged in this stub, whereas DevExpress keeps SelectedIndex in step with the edit
        /// value.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_SelectedIndex; }
            set
            {
                if (value < -1 || value >= Properties.Items.Count) value = -1;
                if (m_SelectedIndex == value) return;
                m_SelectedIndex = value;
                EditValue = value < 0 ? null : Properties.Items[value].Value;
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>A push button that opens its DropDownControl (a DXPopupMenu) below itself when clicked.</summary>
    public class DropDownButton : SimpleButton
    {
        public BorderStyles ButtonStyle { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public object DropDownControl { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            var menu = DropDownControl as DXPopupMenu;
            if (menu != null) menu.ShowPopup(this, new Point(0, Height));
        }
    }

    /// <summary>A group box with a caption appearance.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        private readonly AppearanceObject m_AppearanceCaption = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get { return m_AppearanceCaption; } }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    /// <summary>Raised to convert an editor's value: handlers may replace Value and set Handled.</summary>
    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    /// <summary>One radio button of a RadioGroup: its value and its caption.</summary>
    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
    }

    public class RadioGroupItemCollection : List<RadioGroupItem> { }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The text editor's settings; password masking and the length limit go to the owner editor's TextBox.</summary>
    public partial class RepositoryItemTextEdit : RepositoryItem
    {
        private int m_MaxLength;
        private bool m_UseSystemPasswordChar;
        internal TextEdit OwnerEdit { get; set; }

        public BorderStyles BorderStyle { get; set; }
        public Image ContextImage { get; set; }
        public ContextImageAlignment ContextImageAlignment { get; set; }
        public int MaxLength
        {
            get { return m_MaxLength; }
            // A MaxLength of zero or less caps the TextBox at 32767 characters in this stub,
            // whereas in DevExpress zero means no limit.
            set { m_MaxLength = value; if (OwnerEdit != null) OwnerEdit.InnerTextBox.MaxLength = value > 0 ? value : 32767; }
        }
        public bool UseSystemPasswordChar
        {
            get { return m_UseSystemPasswordChar; }
            set { m_UseSystemPasswordChar = value; if (OwnerEdit != null) OwnerEdit.InnerTextBox.UseSystemPasswordChar = value; }
        }

        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event ConvertEditValueEventHandler ParseEditValue;

        internal void RaiseMouseDown(object sender, MouseEventArgs e) { if (MouseDown != null) MouseDown(sender, e); }
        internal void RaiseMouseUp(object sender, MouseEventArgs e) { if (MouseUp != null) MouseUp(sender, e); }

        /// <summary>Runs the ParseEditValue handlers on a value the user entered and returns the value they leave.</summary>
        public object RaiseParseEditValue(object sender, object value)
        {
            var args = new ConvertEditValueEventArgs(value);
            if (ParseEditValue != null) ParseEditValue(sender, args);
            return args.Value;
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items = new RadioGroupItemCollection(); }
        public RadioGroupItemCollection Items { get; private set; }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>Shows an error icon beside an editor; a WinForms ErrorProvider does the work.</summary>
    public class DXErrorProvider : Component, ISupportInitialize
    {
        private readonly ErrorProvider m_Provider = new ErrorProvider();
        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { if (container != null) container.Add(this); }
        public ContainerControl ContainerControl { get { return m_Provider.ContainerControl; } set { m_Provider.ContainerControl = value; } }
        public object DataSource { get { return m_Provider.DataSource; } set { m_Provider.DataSource = value; } }
        public void SetError(Control control, string errorText) { m_Provider.SetError(control, errorText ?? string.Empty); }
        public string GetError(Control control) { return m_Provider.GetError(control); }
        public void BeginInit() { }
        public void EndInit() { }
        protected override void Dispose(bool disposing) { if (disposing) m_Provider.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraEditors
{

    public partial class CheckEdit
    {
        private readonly RepositoryItemCheckEdit m_Properties = new RepositoryItemCheckEdit();
        /// <summary>The check box's settings; its caption is the check box's text.</summary>
        public new RepositoryItemCheckEdit Properties { get { m_Properties.Owner = this; return m_Properties; } }
        protected override RepositoryItem GetProperties() { return Properties; }
    }

    public partial class LabelControl
    {
        private readonly AppearanceObject m_Appearance = new AppearanceObject();
        public AppearanceObject Appearance { get { return m_Appearance; } }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
    }

    public partial class SimpleButton
    {
        public BorderStyles ButtonStyle { get; set; }
        public string ToolTip { get; set; }
    }

    /// <summary>The base of the lookup editors.</summary>
    public class LookUpEditBase : TextEdit { }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum EditValueChangedFiringMode { Default, Buffered }

    /// <summary>A column of a lookup editor's drop-down list.</summary>
    public partial class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption) { Width = width; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] columns) { base.AddRange(columns); }
    }

    public class ComboBoxItemCollection : List<object>
    {
        public void AddRange(object[] items) { base.AddRange(items); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public enum ExportMode { Default, Value, DisplayText }

    public partial class RepositoryItemCheckEdit
    {
        private string m_Caption;
        internal CheckEdit Owner { get; set; }
        /// <summary>The check box's caption (the text of the check box it belongs to).</summary>
        public string Caption { get { return Owner != null ? Owner.Text : m_Caption; } set { m_Caption = value; if (Owner != null) Owner.Text = value; } }
        public CheckStyles CheckStyle { get; set; }
        public int RadioGroupIndex { get; set; }
        public object DisplayValueChecked { get; set; }
        public object DisplayValueUnchecked { get; set; }
        public ExportMode ExportMode { get; set; }
        public object Images { get; set; }
        public int ImageIndexChecked { get; set; }
        public int ImageIndexUnchecked { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public DefaultBoolean AllowHtmlDraw { get; set; }
    }

    public partial class RepositoryItem
    {
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
    }

    public partial class RepositoryItemLookUpEdit
    {
        private readonly LookUpColumnInfoCollection m_Columns = new LookUpColumnInfoCollection();
        public LookUpColumnInfoCollection Columns { get { return m_Columns; } }
        public string KeyMember { get; set; }
    }

    public partial class RepositoryItemButtonEdit
    {
        public int MaxLength { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
    }

    public partial class RepositoryItemPictureEdit
    {
        public double ZoomAccelerationFactor { get; set; }
    }

    /// <summary>A combo box editor's settings: its item list.</summary>
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection m_Items = new ComboBoxItemCollection();
        public ComboBoxItemCollection Items { get { return m_Items; } }
    }
}
