// Stand-in for the vendor's editors library (DevExpress.XtraEditors*): what the data grid control
// (060_GaldalinDataGridControl) calls besides Editors.cs: the picture and button in-place editors, the
// button collection and its click event, and the grid's embedded record navigator.
using System;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>The record navigator a grid can show under its rows; the stand-in never shows it.</summary>
    public class ControlNavigator : Control
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemPictureEdit : RepositoryItem { }

    /// <summary>A text editor with buttons; a click on one of its buttons raises ButtonClick.</summary>
    public partial class RepositoryItemButtonEdit : RepositoryItem
    {
        public RepositoryItemButtonEdit() { Buttons = new EditorButtonCollection(); }
        public EditorButtonCollection Buttons { get; private set; }
        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raised by the grid when the user clicks <paramref name="button"/> of a cell that uses this item.</summary>
        public void RaiseButtonClick(object sender, EditorButton button)
        {
            ButtonPressedEventHandler handler = ButtonClick;
            if (handler != null) handler(sender, new ButtonPressedEventArgs(button));
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Undo, Redo, Combo, Delete, Search, OK, Plus, Minus }

    public partial class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    public partial class EditorButtonCollection : CollectionBase
    {
        public EditorButton this[int index] { get { return (EditorButton)List[index]; } }
        public int Add(EditorButton button) { return List.Add(button); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
