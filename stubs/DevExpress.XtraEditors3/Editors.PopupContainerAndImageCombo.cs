// Stand-in for the vendor's editors library (DevExpress.XtraEditors*): what the workpaper properties dialogs
// (145_DorraVia) call besides Editors.cs and Editors.ButtonEditAndNavigator.cs: the popup container editor and its popup, the
// image combo box with its items, the label control, the repository collection of a grid, the editor
// validation and popup result events, and the error provider namespace.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    /// <summary>A label; its text may hold simple HTML tags.</summary>
    public partial class LabelControl : Label
    {
        public bool AllowHtmlString { get; set; }
        public new LabelAutoSizeMode AutoSizeMode { get; set; }
    }

    /// <summary>The control a popup container editor drops down; OwnerEdit is the editor showing it.</summary>
    public class PopupContainerControl : Panel, ISupportInitialize
    {
        public PopupContainerEdit OwnerEdit { get; internal set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>An editor that drops down a PopupContainerControl; closing the popup asks the item for the result value.</summary>
    public partial class PopupContainerEdit : Control
    {
        public PopupContainerEdit(RepositoryItemPopupContainerEdit properties) { Properties = properties; }
        public RepositoryItemPopupContainerEdit Properties { get; private set; }
        public object EditValue { get; set; }

        /// <summary>Opens the popup unless a QueryPopUp handler cancels it.</summary>
        public void ShowPopup()
        {
            if (Properties.RaiseQueryPopUp(this)) return;
            if (Properties.PopupControl != null) Properties.PopupControl.OwnerEdit = this;
        }

        /// <summary>Closes the popup and takes the value the QueryResultValue handlers give.</summary>
        public void ClosePopup()
        {
            EditValue = Properties.RaiseQueryResultValue(this, EditValue);
            if (Properties.PopupControl != null) Properties.PopupControl.OwnerEdit = null;
            RaiseClosed(PopupCloseMode.Normal);
        }
    }

    /// <summary>A combo box of ImageComboBoxItem entries.</summary>
    public class ImageComboBoxEdit : ComboBox
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem : ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public partial class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
        public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem item in items) List.Add(item); }
    }

    public partial class RepositoryItemImageComboBox
    {
        public RepositoryItemImageComboBox() { Items = new ImageComboBoxItemCollection(); Buttons = new EditorButtonCollection(); }
        public ImageComboBoxItemCollection Items { get; private set; }
        public EditorButtonCollection Buttons { get; private set; }
        public event EventHandler SelectedIndexChanged;

        /// <summary>Raised by the grid when the user picks another item in a cell that uses this item.</summary>
        public void RaiseSelectedIndexChanged(ImageComboBoxEdit editor)
        {
            EventHandler handler = SelectedIndexChanged;
            if (handler != null) handler(editor, EventArgs.Empty);
        }
    }

    public partial class RepositoryItemPopupContainerEdit : RepositoryItem
    {
        public RepositoryItemPopupContainerEdit() { Buttons = new EditorButtonCollection(); }
        public EditorButtonCollection Buttons { get; private set; }
        public PopupContainerControl PopupControl { get; set; }
        public bool ShowPopupCloseButton { get; set; }
        public event QueryResultValueEventHandler QueryResultValue;
        public event CancelEventHandler QueryPopUp;

        /// <summary>True when a QueryPopUp handler cancels the popup.</summary>
        internal bool RaiseQueryPopUp(PopupContainerEdit editor)
        {
            CancelEventArgs e = new CancelEventArgs();
            CancelEventHandler handler = QueryPopUp;
            if (handler != null) handler(editor, e);
            return e.Cancel;
        }

        internal object RaiseQueryResultValue(PopupContainerEdit editor, object value)
        {
            QueryResultValueEventArgs e = new QueryResultValueEventArgs(value);
            QueryResultValueEventHandler handler = QueryResultValue;
            if (handler != null) handler(editor, e);
            return e.Value;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class EditorButton
    {
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation,
            System.Drawing.Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, object superTip, bool enableImageTransparency)
            : this(kind)
        {
            Caption = caption; Enabled = enabled; Visible = visible; ToolTip = toolTip; Tag = tag;
        }
        public string Caption { get; set; }
        private bool _enabled = true;
        public bool Enabled { get { return _enabled; } set { _enabled = value; } }
        private bool _visible = true;
        public bool Visible { get { return _visible; } set { _visible = value; } }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
    }

    public partial class EditorButtonCollection
    {
        public void AddRange(EditorButton[] buttons) { foreach (EditorButton button in buttons) List.Add(button); }
    }

    /// <summary>An item of an image combo box: the text shown, the value stored and an image index (-1: none).</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }
        public override string ToString() { return Description; }
    }

    public class ImageComboBoxItemCollection : CollectionBase
    {
        public ImageComboBoxItem this[int index] { get { return (ImageComboBoxItem)List[index]; } }
        public void AddRange(object[] items) { foreach (object item in items) List.Add(item); }
    }

    public class QueryResultValueEventArgs : EventArgs
    {
        public QueryResultValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
    }
    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);

    /// <summary>The value an in-place editor is about to post; a handler may change it or mark it invalid with an error text.</summary>
    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; Valid = true; ErrorText = string.Empty; }
        public object Value { get; set; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>The kind of an error shown next to an editor.</summary>
    public enum ErrorType { Default, None, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }
}
