/*
 * Builds a tree node whose header is a DockPanel holding an image and a TextBox. The TextBox shows
 * the node's name and also serves as the in-place rename editor. Every constructor runs the
 * parameterless one first, because it creates the header controls that the Text, ImageSource and
 * size setters write into. A right press selects the node and picks a context menu: node commands
 * (new view, new folder, delete, rename) while the TextBox is read-only, or copy, paste and cut
 * while it is being edited. A rename is committed on Return or when the TextBox loses focus, after
 * a case-insensitive duplicate check among siblings, and events report renames, deletes, new
 * folders and new-view requests.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class GALDALINTreeViewImageItem : TreeViewItem
    {
        /// <summary>
        /// Shows the name when read-only and becomes the rename editor. Text keeps _text and this
        /// box in step, while typed edits stay only here until OnRenamed commits them.
        /// </summary>
        private TextBox _textBox;
        private Image _image;
        private DockPanel _panel;
        private MenuItem _renameMenu;
        private MenuItem _deleteMenu;
        private MenuItem _copyMenuItem;
        private MenuItem _pasteMenuItem;
        private MenuItem _cutMenuItem;
        private MenuItem _newMenuItem;
        private MenuItem _newFolder;
        private MenuItem _newView;

        /// <summary>
        /// Static, so one value is shared by all nodes. It is set by the copy command and by the
        /// shared-view check.
        /// </summary>
        private static bool isCopied;
        private static bool isShared;

        private string _imageSource;
        /// <summary>
        /// Last committed name. OnRenamed restores it when an edit is empty or clashes with a
        /// sibling.
        /// </summary>
        private string _text;
        private ContextMenu _contextMenu;
        private ContextMenu _textBoxContextMenu;

        private object _otherInfo;
        private string _imageWidth;
        private string _imageHeight;
        /// <summary>
        /// True from SetTextBoxEnabledMode until PrepareTextBox. It picks the context menu and
        /// makes the tree skip dragging.
        /// </summary>
        private bool _textBoxEnabled;

        public event EventHandler Renamed;
        public event EventHandler Deleted;
        public event EventHandler NewFolderCreated;
        public event EventHandler NewViewClicked;

        public static bool IsCopied
        {
            get { return isCopied; }
            set { isCopied = value; }
        }
        public static bool IsShared
        {
            get { return isShared; }
            set { isShared = value; }
        }

        /// <summary>
        /// Height and width arrive as strings and are converted to doubles by their setters, so
        /// non-numeric text throws.
        /// </summary>
        public GALDALINTreeViewImageItem(string _text, string _imageSource, string _imageHeight, string _imageWidth)
            : this()
        {
            this.Text = _text;
            this.ImageSource = _imageSource;
            this.ImageHeight = _imageHeight;
            this.ImageWidth = _imageWidth;
        }

        /// <summary>
        /// Copies the name, image and size, but not children, event handlers or OtherInfo. The drag
        /// tree uses it to paint the ghost.
        /// </summary>
        public GALDALINTreeViewImageItem(GALDALINTreeViewImageItem _item)
            : this()
        {
            this.Text = _item.Text;
            this.ImageSource = _item.ImageSource;
            this.ImageHeight = _item.ImageHeight;
            this.ImageWidth = _item.ImageWidth;
        }

        public GALDALINTreeViewImageItem(string _text)
            : this()
        {
            this.Text = _text;
        }

        public GALDALINTreeViewImageItem(string _text, string _imageSource)
            : this()
        {
            this.Text = _text;
            this.ImageSource = _imageSource;
        }

        public GALDALINTreeViewImageItem(string _text, string _imageSource, string _imageHeight)
            : this()
        {
            this.Text = _text;
            this.ImageSource = _imageSource;
            this.ImageHeight = _imageHeight;
        }

        /// <summary>
        /// AllowDrop lets the node receive drag events. CreateHeader must run before PrepareTextBox
        /// and CreateContextMenu, which both use the TextBox it creates.
        /// </summary>
        public GALDALINTreeViewImageItem()
        {
            this.AllowDrop = true;

            this.CreateHeader();

            this.PrepareTextBox();

            this.CreateContextMenu();
        }

        /// <summary>
        /// Builds both menus once. Only the node menu is attached here; EnableDisableContextMenu
        /// swaps in the edit menu.
        /// </summary>
        private void CreateContextMenu()
        {
            _contextMenu = new ContextMenu();
            this.ContextMenu = _contextMenu;
            // The same menu is set on the TextBox, so a right click on the name also shows the
            // node menu.
            _textBox.ContextMenu = _contextMenu;

            _newMenuItem = new MenuItem();
            _newMenuItem.Header = CommonUIStrings.New;

            _newView = new MenuItem();
            _newView.Header = CommonUIStrings.View;
            _newView.Click += new RoutedEventHandler(NewViewMenu_Click);

            

           

            _newFolder = new MenuItem();
            _newFolder.Header = CommonUIStrings.Folder;
            _newFolder.Click += new RoutedEventHandler(NewFolderMenu_Click);

            

            _newMenuItem.Items.Add(_newView);
            _newMenuItem.Items.Add(_newFolder);

            _renameMenu = new MenuItem();
            _renameMenu.Click += new RoutedEventHandler(RenameMenu_Click);
            _renameMenu.Header = CommonUIStrings.Rename;

            _deleteMenu = new MenuItem();
            _deleteMenu.Click += new RoutedEventHandler(DeleteMenu_Click);
            _deleteMenu.Header = CommonUIStrings.Delete;

            _contextMenu.Items.Add(_newMenuItem);
            _contextMenu.Items.Add(_deleteMenu);
            _contextMenu.Items.Add(_renameMenu);


            ///////////Textbox Context Menu ///////////

            _textBoxContextMenu = new ContextMenu();

            _copyMenuItem = new MenuItem();
            _copyMenuItem.Header = CommonUIStrings.Copy;
            _copyMenuItem.Click += new RoutedEventHandler(CopyMenuItem_Click);

            _pasteMenuItem = new MenuItem();
            _pasteMenuItem.Header = CommonUIStrings.Paste;
            _pasteMenuItem.Click += new RoutedEventHandler(PasteMenuItem_Click);

            _cutMenuItem = new MenuItem();
            _cutMenuItem.Header = CommonUIStrings.Cut;
            _cutMenuItem.Click += new RoutedEventHandler(CutMenuItem_Click);

            _textBoxContextMenu.Items.Add(_copyMenuItem);
            _textBoxContextMenu.Items.Add(_pasteMenuItem);
            _textBoxContextMenu.Items.Add(_cutMenuItem);
        }

        /// <summary>
        /// Runs on every right press, so the menu state matches the node's current name, place in
        /// the tree and edit mode.
        /// </summary>
        private void EnableDisableContextMenu()
        {
            // A node named SharedView cannot hold new folders. The static IsShared flag records
            // the result for the most recent right press on any node.
            if (Text == CommonUIStrings.SharedView)
            {
                _newFolder.IsEnabled = false;

                IsShared = true;
            }
            else
            {
                _newFolder.IsEnabled = true;

                IsShared = false;
            }

            if (!_textBoxEnabled)
            {
                _textBox.ContextMenu = _contextMenu;
                this.ContextMenu = _contextMenu;

                // Nodes directly under the TreeView get delete and rename disabled;
                // DeleteMenu_Click also refuses them.
                if (Parent is TreeView)
                {
                    _deleteMenu.IsEnabled = false;
                    _renameMenu.IsEnabled = false;
                }
            }
            else
            {
                this.ContextMenu = _textBoxContextMenu;
                _textBox.ContextMenu = _textBoxContextMenu;

                // Copy and cut need a selection, and paste needs text on the clipboard.
                _copyMenuItem.IsEnabled = !string.IsNullOrEmpty(_textBox.SelectedText);
                _cutMenuItem.IsEnabled = !string.IsNullOrEmpty(_textBox.SelectedText);

                _pasteMenuItem.IsEnabled = Clipboard.ContainsText(TextDataFormat.Text);
            }
        }
        /// <summary>
        /// on new view menu click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewViewMenu_Click(object sender, RoutedEventArgs e)
        {
            if (NewViewClicked != null)
            {
                NewViewClicked.Invoke(this, null);
            }
        }
        /// <summary>
        /// on new folder menu click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewFolderMenu_Click(object sender, RoutedEventArgs e)
        {
            // The new child copies this node's image and size and gets a unique default name.
            string folderName = GetFolderName();

            GALDALINTreeViewImageItem treeViewItem = new GALDALINTreeViewImageItem(folderName, _imageSource, _imageHeight, _imageWidth);
            treeViewItem.Text = folderName;
            // After the child is added, this node expands and the child is selected, and then
            // NewFolderCreated fires with the child as sender.
            this.AddChild(treeViewItem);

            this.IsExpanded = true;

            treeViewItem.IsSelected = true;

            if (NewFolderCreated != null)
            {
                NewFolderCreated.Invoke(treeViewItem, null);
            }
        }

        /// <summary>
        /// insetad of entering text, add an incremental number at the end
        /// </summary>
        /// <returns></returns>
        private string GetFolderName()
        {
            // Example: with children named NewFolder and NewFolder + " 1", count ends at 2 and the
            // name returned is NewFolder + " 2". With no clash, the plain name is returned.
            int count = 0;

            //if the folder name already exists then the new folder name will have an incremental number at the end   
            string initialFolderName = CommonUIStrings.NewFolder;

            // Passes repeat until no child holds the candidate name, so item order does not matter.
            bool found = true;
            while (found)
            {
                found = false;
                foreach (GALDALINTreeViewImageItem item in this.Items)
                {
                    // Matching ignores case, so a child with the same name in another casing also
                    // forces a number.
                    if (item.Text.Equals(initialFolderName, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        count++;

                        initialFolderName = CommonUIStrings.NewFolder + " " + count;
                        found = true;
                    }
                }
            }

            return initialFolderName;
        }
        /// <summary>
        /// menu item function to cut the contents of textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CutMenuItem_Click(object sender, RoutedEventArgs e)
        {
            _textBox.Cut();
        }
        /// <summary>
        /// menu item to paste the contents in textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PasteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            _textBox.Paste();
        }
        /// <summary>
        /// menu item to copy the contents of textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyMenuItem_Click(object sender, RoutedEventArgs e)
        {
            _textBox.Copy();
            // Records in the static flag that a copy was made from some node's TextBox.
            IsCopied = true;
        }
        
        /// <summary>
        /// menu item to delete the treeview item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteMenu_Click(object sender, RoutedEventArgs e)
        {
            // Nodes directly under the TreeView are never deleted.
            if ((this.Parent as TreeView) != null)
            {
                return;
            }
            
            string message = CommonMessages.GaldalinCustom173_1;

            // The node name replaces the {0} marker in the message.
            message = message.Replace("{0}", _text);

            string caption = CommonUIStrings.Delete;

            if (MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                (this.Parent as GALDALINTreeViewImageItem).Items.Remove(this);

                if (Deleted != null)
                {
                    Deleted.Invoke(this, null);
                }
            }
        }
        /// <summary>
        /// menu item to rename the text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RenameMenu_Click(object sender, RoutedEventArgs e)
        {
            this.SetTextBoxEnabledMode();

            e.Handled = true;
        }

        /// <summary>
        /// Turns the read-only label into an editor: a visible border, a white background, the
        /// whole name selected, and focus given so typing replaces the name. The LostFocus handler
        /// added here is what commits the rename, and PrepareTextBox removes it again.
        /// </summary>
        private void SetTextBoxEnabledMode()
        {
            _textBox.IsReadOnly = false;
            _textBox.BorderBrush = Brushes.Black;
            _textBox.SelectionStart = 0;
            _textBox.SelectionLength = _textBox.Text.Length;
            _textBox.Foreground = Brushes.Black;
            _textBox.Background = Brushes.White;

            _textBox.LostFocus += _textBox_LostFocus;
            _textBox.Focus();

            _textBoxEnabled = true;
        }

        /// <summary>
        /// Returns the TextBox to its label look and read-only mode. _textBoxEnabled becomes false,
        /// so the node menu and dragging come back.
        /// </summary>
        private void PrepareTextBox()
        {
            _textBox.IsReadOnly = true;
            _textBox.BorderBrush = Brushes.Transparent;
            _textBox.BorderThickness = new Thickness(0,1,1,1);
            _textBox.Background = Brushes.Transparent;
            _textBox.Foreground = Brushes.Black;
            _textBox.ContextMenu = _contextMenu;

            _textBox.SelectionStart = 0;
            _textBox.SelectionLength = 0;

            _textBox.LostFocus -= _textBox_LostFocus;
            _textBoxEnabled = false;

            this.AllowDrop = true;

        }

        /// <summary>
        /// Selecting on a right press makes the menu act on the node under the mouse rather than on
        /// the earlier selection.
        /// </summary>
        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseRightButtonDown(e);

            if (this.IsSelected == false)
            {
                this.IsSelected = true;
            }

            this.EnableDisableContextMenu();
        }

        /// <summary>
        /// The image is added before the TextBox. DockPanel lets its last child fill the remaining
        /// width by default, so the name takes the rest of the row.
        /// </summary>
        private void CreateHeader()
        {
            _textBox = new TextBox();
            _textBox.TextChanged += _textBox_TextChanged;
            _textBox.KeyDown += _textBox_KeyDown;

            _image = new Image();

            _panel = new DockPanel();
            _panel.Background = Brushes.Transparent;
            _panel.Children.Add(_image);
            _panel.Children.Add(_textBox);

            this.Header = _panel;
        }

        void _textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Return)
            {
                this.OnRenamed();
            }
        }

        void _textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Removes every character outside word characters, whitespace and the listed
            // punctuation, whether it was typed or pasted.
            var trimText = System.Text.RegularExpressions.Regex.Replace(_textBox.Text, @"[^\w\s!#$%&()*+,-./:;<=>?@[\\\] ^_`{|}~]", "", System.Text.RegularExpressions.RegexOptions.None);

            int positionCaretIndex = _textBox.CaretIndex;

            // The handler is detached while the cleaned text is written, so that assignment does
            // not re-enter this method.
            if (trimText.Length != _textBox.Text.Length)
            {
                _textBox.TextChanged -= _textBox_TextChanged;

                _textBox.Text = trimText;

                _textBox.TextChanged += _textBox_TextChanged;

                // Puts the caret back one place to the left, where the removed character was.
                // Typing a refused character after "ab" gives caret 3; the text becomes "ab" and
                // the caret 2.
                _textBox.SelectionStart = Math.Max(0, positionCaretIndex - 1);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Leaving the editor commits the edit the same way pressing Return does.
        /// </summary>
        void _textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.OnRenamed();
        }

        /// <summary>
        /// Commits an edit in three steps: refuse a clash with a sibling, leave edit mode, then
        /// accept or revert the new text.
        /// </summary>
        private void OnRenamed()
        {
            // to rename item if the name already exist in that level then alert the user error message like windows explorer
            foreach (GALDALINTreeViewImageItem item in (this.Parent as ItemsControl).Items)
            {
                // Compares with the other children of the parent ItemsControl, ignoring case and
                // skipping this node. On a clash the old name is restored, selected and focused,
                // and the node stays in edit mode.
                if (item != this && item.Text.Equals(_textBox.Text, StringComparison.OrdinalIgnoreCase))
                {
                    string message = CommonMessages.GaldalinCustom283.Replace("{0}", _text);

                    string caption = CommonMessages.GaldalinCustom284;
                    MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);

                    _textBox.Text = _text;
                    _textBox.SelectAll();
                    _textBox.Focus();

                    if (!IsSelected)
                    {
                        IsSelected = true;
                    }

                    return;
                }
            }

            // Edit mode ends before the empty check, so an empty name also returns the node to its
            // label look.
            this.PrepareTextBox();

            if (_textBox.Text == string.Empty)
            {

                // An empty name is not accepted: the last committed name is shown again and
                // Renamed is not raised.
                _textBox.Text = _text;

                return;
            }

            // Renamed fires only when the text really changed, so pressing Return on an unchanged
            // name raises nothing.
            if (this._text != _textBox.Text)
            {
                this._text = _textBox.Text;

                if (Renamed != null)
                {
                    Renamed.Invoke(this, null);
                }
            }

        }

        public int MaxLength
        {
            get { return _textBox.MaxLength; }
            set { _textBox.MaxLength = value; }
        }

        /// <summary>
        /// The path is taken as a relative URI, so a null path throws from the Uri constructor.
        /// </summary>
        public string ImageSource
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;

                var bi = new BitmapImage();
                bi.BeginInit();
                bi.UriSource = new Uri(value, UriKind.Relative);

                _image.Source = bi;

                bi.EndInit();
            }
        }

        /// <summary>
        /// Sets both the committed name and the shown text. The TextBox change runs the character
        /// filter, so the shown text can differ from _text.
        /// </summary>
        public string Text
        {
            get { return _text; }

            set
            {
                _text = value;
                _textBox.Text = value;

            }
        }

        /// <summary>
        /// Replaces only the stored field. The menu already attached to the node and TextBox stays
        /// until EnableDisableContextMenu attaches _contextMenu again.
        /// </summary>
        public ContextMenu ItemContextMenu
        {
            get
            {
                return _contextMenu;
            }
            set
            {
                _contextMenu = value;
            }
        }

        public ContextMenu TextBoxContextMenu
        {
            get
            {
                return _textBoxContextMenu;
            }
            set
            {
                _textBoxContextMenu = value;
            }
        }

        public object OtherInfo
        {
            get
            {
                return _otherInfo;
            }
            set
            {
                _otherInfo = value;
            }
        }

        public string ImageWidth
        {
            get
            {
                return _imageWidth;
            }
            set
            {
                _imageWidth = value;

                _image.Width = Convert.ToDouble(value);
            }
        }

        public string ImageHeight
        {
            get
            {
                return _imageHeight;
            }
            set
            {
                _imageHeight = value;

                _image.Height = Convert.ToDouble(value);
            }
        }

        /// <summary>
        /// Read by the drag tree to skip dragging while a node is edited. The setter stores the
        /// value and then applies edit mode through SetTextBoxEnabledMode.
        /// </summary>
        public bool IsTextBoxEnabled
        {
            get
            {
                return _textBoxEnabled;
            }
            set
            {
                _textBoxEnabled = value;

                this.SetTextBoxEnabledMode();
            }
        }
    }
}
