using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MelrilixGaldalinResLib = Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls
{
    #region GALDALIN TreeView Item
	
	/// <summary>
	/// Tree view item that supports in-place renaming and adding new child items.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "TODO: Review suppression.")]
    [Localizability(System.Windows.LocalizationCategory.Menu)]
    public class GALDALINTreeViewItem : System.Windows.Controls.TreeViewItem, IDisposable
    {
        private ContentPresenter _presenter;
        private GALDALINTextBox _textBox;
        private Image _image;
        private GALDALINImageButton _imagebutton;
        private DockPanel _dockPanel;
        private Grid _grid;
        private static string _newItemValue = System.String.Empty;
        private ToggleButton _expanderbutton;
        private Double _gridColumnWidth;
        private static RoutedCommand _renameItemCommand;
        private static RoutedCommand _newItemCommand;
        public static readonly DependencyProperty ImageSourceProperty;
        public static readonly DependencyProperty InplaceErrorMessageProperty;
        public static readonly DependencyProperty ShowInplaceErrorProperty;
        public static readonly DependencyProperty BitmapImageSourceProperty;
		public static readonly DependencyProperty ShowExpanderProperty;
        public static readonly DependencyProperty CanRenameProperty;
        public static readonly DependencyProperty CanAddNewProperty;
        public static readonly DependencyProperty MaxLengthProperty;
        public static readonly DependencyProperty IsCompletedProperty;
        private static readonly RoutedEvent _previewRenameEvent;
        private static readonly RoutedEvent _previewAddNewEvent;
        /// <summary>
        /// DockPanel Object for the GALDALINTreeViewItem
        /// </summary>
        /// <value>DockPanel property value.</value>
        /// <returns>DockPanel object for the GALDALINTreeViewItem</returns>
        public DockPanel GetDockPanel
        {
            get { return _dockPanel; }
        }
        /// <summary>
        /// Sets the grid Column width.
        /// </summary>
        /// <value>The grid column width.</value>
        public Double GridColumnWidth
        {
            set
            {
                _gridColumnWidth = value;
            }
        }
        /// <summary>
        /// Grid Object for the GALDALINTreeViewItem
        /// </summary>
        /// <value>Returns Grid object</value>
        /// <returns>Returns the Grid Object</returns>
        public Grid GetGrid
        {
            get
            {
                if (_grid == null)
                {
                    _grid = this.GetTemplateChild("grd") as Grid;
                }
                return _grid;
            }
        }
        /// <summary>
        /// GALDALINTextBox used for in-place editing.
        /// </summary>
        /// <value>Text Box Object for GALDALINTextBox</value>
        /// <returns>Returns a GALDALINTextBox</returns>
        public GALDALINTextBox GetTextBox
        {
            get { return _textBox; }
        }
        /// <summary>
        /// Sets focus to the text box when it is visible, otherwise to the item.
        /// </summary>
		public bool Focus()
        {
			if (_textBox == null) {
                base.Focus();
            }
            else {
                if (_textBox.Visibility != Visibility.Visible) {
                    base.Focus();
                }
                else {
                    _textBox.Focus();
                }
            }
            return true;
        }
        /// <summary>
        /// Function used to Get and Set the Image Source value
        /// </summary>
        /// <value>Image Source Property</value>
        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        /// <summary>
        ///  Function used to Get and Set the Inplace Error Message value
        /// </summary>
        /// <value>InplaceErrorMessage Property</value>
        public string InplaceErrorMessage
        {
            get { return (string)GetValue(InplaceErrorMessageProperty); }

            set { SetValue(InplaceErrorMessageProperty, value); }
        }
        /// <summary>
        /// Function used to Get and Set the Show Inplace Error value to show an error message
        /// </summary>
        /// <value>ShowInplaceError Property</value>
        public Boolean ShowInplaceError
        {
            get { return (Boolean)GetValue(ShowInplaceErrorProperty); }

            set
            {
                SetValue(ShowInplaceErrorProperty, value);
            }
        }
        /// <summary>
        /// Function used to Get and Set the IsCompleted value.
        /// </summary>
        /// <value>A boolean value.</value>
        public Boolean IsCompleted
        {
            get
            {
                return (Boolean)GetValue(IsCompletedProperty);
            }
            set
            {
                SetValue(IsCompletedProperty, value);
            }
        }
        /// <summary>
        /// Function used to Get and Set the Bitmap Source Image.
        /// </summary>
        /// <value>Bitmap Srouce Image</value>
        public ImageSource BitmapImageSource
        {
            get { return (ImageSource)GetValue(BitmapImageSourceProperty); }
            set { SetValue(BitmapImageSourceProperty, value); }
        }
		/// <summary>
        /// Get / Set a value that determine expander button is visible or not.
        /// </summary>
        /// <value><c>true</c> if [show expander]; otherwise, <c>false</c>.</value>
        public bool ShowExpander
        {
            get { return (bool)GetValue(ShowExpanderProperty); }
            set { SetValue(ShowExpanderProperty, value); }
        }
        /// <summary>
        /// Get /Set a value that determines if the node can be renamed. 
        /// </summary>
        /// <value><c>true</c> if this instance can rename; otherwise, <c>false</c>.</value>
        public bool CanRename
        {
            get { return (bool)GetValue(CanRenameProperty); }
            set { SetValue(CanRenameProperty, value); }
        }
        /// <summary>
        /// Get/Set a value that determines if child nodes can be created.
        /// </summary>
        /// <value><c> true</c> if this instance can add new; otherwise, <c>false</c>.</value>
        public bool CanAddNew
        {
            get { return (bool)GetValue(CanAddNewProperty); }
            set { SetValue(CanAddNewProperty, value); }
        }
        /// <summary>
        /// Gets or sets the maximum length.
        /// </summary>
        /// <value>The maximum length.</value>
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }
        /// <summary>
        /// Function used to rename the tree nodes.
        /// </summary>
        /// <value>Rename Command</value>
        public static RoutedCommand Rename
        {
            get { return _renameItemCommand; }
        }
        /// <summary>
        /// Function used to create new tree nodes.
        /// </summary>
        /// <value>New Command</value>
        public static RoutedCommand New
        {
            get { return _newItemCommand; }
        }
        /// <summary>
        /// Occurs before a rename operation begins.
        /// </summary>
        public event RoutedEventHandler PreviewRename
        {
            add { AddHandler(_previewRenameEvent, value); }
            remove { RemoveHandler(_previewRenameEvent, value); }
        }
        /// <summary>
        /// Occurs before an addition new node operation begins.
        /// </summary>
        public event RoutedEventHandler PreviewAddNew
        {
            add { AddHandler(_previewAddNewEvent, value); }
            remove { RemoveHandler(_previewAddNewEvent, value); }
        }
        /// <summary>
		/// Initializes static members of the GALDALINTreeViewItem class.
        /// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "TODO: Review suppression.")]
        static GALDALINTreeViewItem()
        {
            // Both preview events use Direct routing, so only handlers attached to this item
            // itself see them; a parent or the tree cannot catch them by bubbling.
            _previewRenameEvent = EventManager.RegisterRoutedEvent("PreviewRename", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(GALDALINTreeViewItem));
            _previewAddNewEvent = EventManager.RegisterRoutedEvent("PreviewAddNew", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(GALDALINTreeViewItem));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINTreeViewItem), new FrameworkPropertyMetadata(typeof(GALDALINTreeViewItem)));
            // An empty default means a new item shows no image until ImageSource or
            // BitmapImageSource is set; the change handler then collapses the image to zero size.
            ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(string), typeof(GALDALINTreeViewItem), new FrameworkPropertyMetadata("", OnImageSourceChanged));
            BitmapImageSourceProperty = DependencyProperty.Register("BitmapImageSource", typeof(ImageSource), typeof(GALDALINTreeViewItem), new FrameworkPropertyMetadata(null, OnBitmapImageSourceChanged));
            ShowExpanderProperty = DependencyProperty.Register("ShowExpander", typeof(bool), typeof(GALDALINTreeViewItem), new FrameworkPropertyMetadata(true));
            CanRenameProperty = DependencyProperty.Register("CanRename", typeof(bool), typeof(GALDALINTreeViewItem), new FrameworkPropertyMetadata(true));
            CanAddNewProperty = DependencyProperty.Register("CanAddNew", typeof(bool), typeof(GALDALINTreeViewItem), new FrameworkPropertyMetadata(false));
            // The default of 45 is pushed to the text box in OnApplyTemplate; later changes go
            // through OnMaxLengthChanged.
            MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(GALDALINTreeViewItem), new FrameworkPropertyMetadata(45, OnMaxLengthChanged));
            InplaceErrorMessageProperty = DependencyProperty.Register("InplaceErrorMessage", typeof(string), typeof(GALDALINTreeViewItem), new FrameworkPropertyMetadata(""));
            ShowInplaceErrorProperty = DependencyProperty.Register("ShowInplaceError", typeof(bool), typeof(GALDALINTreeViewItem));
            IsCompletedProperty = DependencyProperty.Register("IsCompleted", typeof(bool), typeof(GALDALINTreeViewItem));
            // Commands are created and bound at class level once per type, so every
            // GALDALINTreeViewItem shares the same Rename and New command instances.
            InitializeCommands();
        }

		#region System Overrides

		/// <summary>Raises the <see cref="E:System.Windows.Controls.TreeViewItem.Collapsed" /> routed event by using the event data that is provided.</summary>
		/// <param name="e">Event data for the event.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		protected override void OnCollapsed(RoutedEventArgs e)
		{
			try {
				base.OnCollapsed(e);
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
			return;
		}


        /// <summary>
        /// Creates the GALDALINTreeViewItem object
        /// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "TODO: Review suppression.")]
        public GALDALINTreeViewItem()
        {
            // Called before any template is applied, so every template part is still null here;
            // the fields are filled again when WPF applies the template.
            OnApplyTemplate();
            this.Loaded += new RoutedEventHandler(GALDALINTreeViewItem_Loaded);
        }
        /// <summary>
        /// Handles the Loaded event of the GALDALINTreeViewItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void GALDALINTreeViewItem_Loaded(object sender, RoutedEventArgs e)
        {
            if (_grid != null) 
            {  
                if (_grid.ColumnDefinitions.Count > 0)
                {
                    // Hidden rather than Collapsed keeps the expander's space, so leaf items stay
                    // aligned with items that have children.
                    if (this.Items.Count == 0 && _expanderbutton != null)
                    {
                        _expanderbutton.Visibility = System.Windows.Visibility.Hidden;
                    }
                    // Column 0 takes the width set through GridColumnWidth; if it was never set
                    // the width is 0.
                    _grid.ColumnDefinitions[0].Width = new GridLength(_gridColumnWidth);
                }
            }
        }
        /// <summary>
        /// Initializes the Rename and New commands.
        /// </summary>
        private static void InitializeCommands()
        {
            _renameItemCommand = new RoutedCommand("Rename", typeof(GALDALINTreeViewItem));
            _newItemCommand = new RoutedCommand("New", typeof(GALDALINTreeViewItem));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINTreeViewItem), new CommandBinding(_renameItemCommand, OnRenameItemCommand, RenameCmdCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINTreeViewItem), new CommandBinding(_newItemCommand, OnNewItemCommand, NewCmdCanExecute));
        }

        #endregion System Overrides
		#region Dependency Properties.
		
		/// <summary>
		/// Notification that the Image Source dependency property has changed.
		/// </summary>
		/// <param name="d">Object that contains the dependency property.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		private static void OnImageSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GALDALINTreeViewItem item = (GALDALINTreeViewItem)d;
			//apply the template to get the image control
			item.ApplyTemplate();
			if (item._image == null)
				return;
			if (!string.IsNullOrEmpty(e.NewValue as string))
			{
				BitmapImage b = new BitmapImage();
				b.BeginInit();
				// The path is taken as a relative URI, so an absolute path or pack URI string is
				// not accepted here.
				b.UriSource = new Uri(e.NewValue.ToString(), UriKind.Relative);
				item._image.Width = 16;
				item._image.ClearValue(FrameworkElement.HeightProperty);
				item._image.Source = b;
				// DecodePixelWidth is set between BeginInit and EndInit, so the image is decoded
				// at 16 pixels wide no matter how large the source file is.
				b.DecodePixelWidth = 16;
				b.EndInit();
			}
			else
			{
				// An empty or null path shrinks the image to 0 by 0 so that it takes no space
				// beside the header.
				item._image.Width = 0;
				item._image.Height = 0;
			}
		}
		/// <summary>
		/// Notification that the Bitmap Image Source dependency property has changed.
		/// </summary>
		/// <param name="d">Object that contains the dependency property.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		private static void OnBitmapImageSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GALDALINTreeViewItem item = (GALDALINTreeViewItem)d;
			item.ApplyTemplate();
			if (item._image == null)
				return;
			// Setting null or a value that is not an ImageSource hides the image by giving it zero
			// size; the old Source stays assigned.
			if (e.NewValue is ImageSource)
			{
				item._image.ClearValue(FrameworkElement.WidthProperty);
				item._image.ClearValue(FrameworkElement.HeightProperty);
				item._image.Source = e.NewValue as ImageSource;
			}
			else
			{
				item._image.Width = 0;
				item._image.Height = 0;
			}
		}
		/// <summary>
		/// Notification that the MaxLength dependency property has changed.
		/// </summary>
		/// <param name="d">Object that contains the dependency property.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		private static void OnMaxLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GALDALINTreeViewItem item = (GALDALINTreeViewItem)d;
			item.ApplyTemplate();
			// Convert.ToInt16 throws OverflowException for values above 32767, so MaxLength must
			// stay within the Int16 range.
			if (item._textBox != null)
				item._textBox.MaxLength = Convert.ToInt16(e.NewValue);
		}
		/// <summary>
		/// Handles the OnRenameItemCommand event.
		/// </summary>
		/// <param name="sender">Event Source</param>
		/// <param name="e">Event Arguments</param>
		private static void OnRenameItemCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GALDALINTreeViewItem item = sender as GALDALINTreeViewItem;
			if (item != null)
				item.OnRenameItem();
		}
		/// <summary>
		/// Defines when the RenameCommand should be executed.
		/// </summary>
		/// <param name="sender">Event Source</param>
		/// <param name="e">Event Arguments</param>
		private static void RenameCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (sender is GALDALINTreeViewItem)
			{
				GALDALINTreeViewItem item = sender as GALDALINTreeViewItem;
				GALDALINTreeView tree = item.GetTreeViewFormItem((object)item);
				// Rename is allowed only when the item permits it, the item sits inside a
				// GALDALINTreeView, and exactly one item is selected in that tree.
				if (item.CanRename == true && tree != null && tree.SelectedItems.Count == 1)
				{
					e.CanExecute = true;
				}
				else
				{
					e.CanExecute = false;
				}
			}
			else
				e.CanExecute = false;
		}
		/// <summary>
		/// Handles the OnNewItemCommand event.
		/// </summary>
		/// <param name="sender">Event Source</param>
		/// <param name="e">Event Arguments</param>
		private static void OnNewItemCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GALDALINTreeViewItem item = sender as GALDALINTreeViewItem;
			if (item != null)
			{
				_newItemValue = (e.Parameter as string) ?? System.String.Empty;
				item.OnNewItem();
			}
		}
		/// <summary>
		/// Defines when the NewCommand should be executed.
		/// </summary>
		/// <param name="sender">Event Source</param>
		/// <param name="e">Event Arguments</param>
		private static void NewCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (sender is GALDALINTreeViewItem)
			{
				GALDALINTreeViewItem item = sender as GALDALINTreeViewItem;
				GALDALINTreeView tree = item.GetTreeViewFormItem(item);

				// A string command parameter is kept in a static field by the last CanExecute query;
				// OnNewItemCommand replaces it with the executing command's own parameter.
				if (e.Parameter is string)
				{
					_newItemValue = e.Parameter as string;
				}
				// Same rule as for Rename: the item must permit adding, sit in a GALDALINTreeView, and
				// be the only selection.
				if (item.CanAddNew == true && tree != null && tree.SelectedItems.Count == 1)
				{
					e.CanExecute = true;
				}
				else
					e.CanExecute = false;
			}
			else
				e.CanExecute = false;
		}

		#endregion Dependency Properties.

		#region Rename Methods.

		/// <summary>
		/// Starts the renaming of the item.
		/// </summary>
		private void OnRenameItem()
		{
			// The item is selected first so the tree's selection matches the item being edited.
			IsSelected = true;
			_textBox.Visibility = Visibility.Visible;
			_textBox.Focus();
			// Click-to-select is turned off during editing so a click inside the box moves the
			// caret instead of selecting all text again.
			_textBox.IsSelectOnClick = false;
			// Hidden rather than Collapsed keeps the header's space, so the row does not change
			// size while the text box covers it.
			_presenter.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Generates TreeViewItem object
		/// </summary>
		private void OnNewItem()
		{
			GALDALINTreeViewItem treeViewItem = null;
			RoutedEventArgs args;

			try
			{
				// The parent is expanded before the child is added so the new child is visible and
				// can take focus.
				IsExpanded = true;
				treeViewItem = new GALDALINTreeViewItem();

				// A blank or whitespace-only parameter falls back to the localized default name
				// for new items.
				if (_newItemValue.Trim() == string.Empty)
				{
					treeViewItem.Header = MelrilixGaldalinResLib.CommonMessages.NewItem;
				}
				else
				{
					treeViewItem.Header = _newItemValue;
				}
                this.Items.Add(treeViewItem);
				treeViewItem.IsSelected = true;
				// PreviewAddNew is raised on this parent item, with the new child as its source,
				// after the child has already been added and selected.
				args = new RoutedEventArgs(_previewAddNewEvent, treeViewItem);
				this.RaiseEvent(args);
				// Layout and template are forced here so the child's template parts exist before
				// they are used below.
				treeViewItem.UpdateLayout();
				treeViewItem.ApplyTemplate();
				treeViewItem._presenter.Visibility = Visibility.Hidden;
				treeViewItem._textBox.Visibility = Visibility.Visible;
				treeViewItem._textBox.Focus();
				treeViewItem._textBox.SelectAll();
			}
			catch
			{
				// If any step fails, the half-built child is disposed and the exception is passed
				// on; the child is not removed from Items first.
				if (treeViewItem != null)
				{
					treeViewItem.Dispose();
                    treeViewItem = null;
				}
				throw;
            }

            return;
		}

		#endregion Rename Methods.

		#region Mouse Events.
		/// <summary>
		/// Invoked when an unhandled MouseLeftButtonDown attached event is raised on this element. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event Parameters</param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
			if (IsSelected == false) IsSelected = true;
		}
		/// <summary>
		/// Initialized Event Handler
		/// </summary>
		/// <param name="e">Event Arguments</param>
		protected override void OnInitialized(EventArgs e)
		{
			// Leaf items start without an expander; OnItemsChanged turns it back on once children
			// are added.
			if (this.Items.Count == 0) ShowExpander = false;
			base.OnInitialized(e);
		}
		/// <summary>
		/// Items Collection CHanged Event
		/// </summary>
		/// <param name="e">Event Notification</param>
		protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (this.Items.Count == 0) { ShowExpander = false; }
			else { ShowExpander = true; }
			base.OnItemsChanged(e);
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
				if (Items.Count > 0 && Items[0] is GALDALINTreeViewItem)
				{
					GALDALINTreeViewItem child = Items[0] as GALDALINTreeViewItem;
					// If the first child holds a nested GALDALINTreeView, alignment is skipped for the
					// whole collection.
					if (child.Items.Count > 0 && child.Items[0] is GALDALINTreeView) { return; }

					// Alignment runs only after an Add, and only when the first item is a
					// GALDALINTreeViewItem.
					TreeViewUtility.AlignTreeViewItems(Items, Items);

				}
		}
		/// <summary>
		/// Finds the GALDALINTreeView that hosts the item in the visual tree.
		/// </summary>
		/// <param name="item">Tree View Item</param>
		/// <returns>The hosting GALDALINTreeView, or null.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private GALDALINTreeView GetTreeViewFormItem(DependencyObject item)
		{
			// This walks visual parents up to the nearest GALDALINTreeView and returns null once the
			// root is reached without one.
			DependencyObject parentItem = VisualTreeHelper.GetParent(item);
            if (parentItem == null || parentItem is GALDALINTreeView)
                return parentItem as GALDALINTreeView;
            else
                return GetTreeViewFormItem(parentItem);
		}
        /// <summary>
        /// Gets the tree view form item.
        /// </summary>
        /// <param name="treeViewItem">The tree view item.</param>
        /// <returns>GALDALINTreeView.</returns>
        private GALDALINTreeView GetTreeViewFormItem(object treeViewItem)
        {
            if (treeViewItem is GALDALINTreeViewItem)
            {
                // This overload follows logical Parent links through nested items; it returns null
                // if any ancestor is neither a GALDALINTreeViewItem nor a GALDALINTreeView.
                if (((GALDALINTreeViewItem)treeViewItem).Parent is GALDALINTreeViewItem)
                {
                    return GetTreeViewFormItem(((GALDALINTreeViewItem)treeViewItem).Parent);
                }
                else if (((GALDALINTreeViewItem)treeViewItem).Parent is GALDALINTreeView)
                {
                    return ((GALDALINTreeViewItem)treeViewItem).Parent as GALDALINTreeView;
                }
            }
            return null;
        }

		#endregion Mouse Events.

		#region Overrides.

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			//apply the template and associate the controls
			_textBox = this.GetTemplateChild("PART_TextBox") as GALDALINTextBox;
			_presenter = this.GetTemplateChild("PART_Header") as ContentPresenter;
			_image = this.GetTemplateChild("PART_Image") as Image;
			_dockPanel = this.GetTemplateChild("Dp") as DockPanel;
			_grid = this.GetTemplateChild("grd") as Grid;
			_expanderbutton = this.GetTemplateChild("Expander") as ToggleButton;
			_imagebutton = this.GetTemplateChild("imgError1") as GALDALINImageButton;
			if (_image != null)
			{
				if (!string.IsNullOrEmpty(ImageSource))
					OnImageSourceChanged(this, new DependencyPropertyChangedEventArgs(ImageSourceProperty, null, ImageSource));
				if (BitmapImageSource != null)
					OnBitmapImageSourceChanged(this, new DependencyPropertyChangedEventArgs(BitmapImageSourceProperty, null, BitmapImageSource));
			}

			if (_textBox != null)
			{
				// These characters are blocked in the name typed during in-place editing.
				_textBox.InvalidCharacters = "\\\"*/";
				_textBox.PreviewLostKeyboardFocus += new KeyboardFocusChangedEventHandler(_textBox_PreviewLostKeyboardFocus);
				_textBox.KeyDown += new KeyEventHandler(_textBox_KeyDown);
				// This copies the current MaxLength once; later changes reach the box through
				// OnMaxLengthChanged.
				_textBox.MaxLength = MaxLength;
				_textBox.IsSelectOnClick = true;
			}
			if (_expanderbutton != null)
			{
				_expanderbutton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(_expanderbutton_PreviewMouseLeftButtonDown);
			}
			if (_grid != null)
			{
				if (_grid.ColumnDefinitions.Count > 0)
				{
					if ((this.Items.Count == 0) && (_expanderbutton != null))
					{
						_expanderbutton.Visibility = Visibility.Hidden;
					}
					_grid.ColumnDefinitions[0].Width = new GridLength(_gridColumnWidth);
					// The grid's Loaded handler can later replace the width set just above with 14
					// when the item has children.
					_grid.Loaded += new RoutedEventHandler(_grid_Loaded);
				}
			}
		}
        /// <summary>
        /// Handles the Loaded event of the _grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void _grid_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.Items.Count > 0)
			{
				// Items with children get a fixed first column of 14; leaves keep the
				// GridColumnWidth value.
				if (_gridColumnWidth != 14)
					_grid.ColumnDefinitions[0].Width = new GridLength(14);
			}
		}

		/// <summary>
		/// Handles the PreviewMouseLeftButtonDown event of the _Expanderbutton control.
		/// </summary>
		/// <param name="sender">The source of the Event.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void _expanderbutton_PreviewMouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
		{
			try
			{
				// Only items whose logical parent is the GALDALINTreeView itself clear the tree's
				// selection; nested items skip this. Any exception is swallowed so the expander
				// still toggles.
				GALDALINTreeView treeview = this.Parent as GALDALINTreeView;
				if (treeview != null)
				{
					GALDALINTreeViewItem item = treeview.SelectedItem as GALDALINTreeViewItem;
					if (item != null)
						item.IsSelected = false;
				}
			}
			catch { }
			return;
		}
		/// <summary>
		/// Raises the <see cref="E:System.Windows.UIElement.GotFocus" /> event.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		protected override void OnGotFocus(RoutedEventArgs e)
		{
			base.OnGotFocus(e);
			if (IsSelected == false)
				IsSelected = true;
		}

		#endregion Overrides.

		#region Helper Methods.
				
        /// <summary>
        /// Handles the PreviewLostKeyboardFocus event of the _textBox control
        /// </summary>
        private void _textBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Moving focus to a context menu keeps the edit open, so menu commands can act on the
            // item being renamed.
            if (e.NewFocus is System.Windows.Controls.ContextMenu)
                return;

            if (_textBox == e.NewFocus)
                return;

            // If a PreviewRename handler refuses the name, focus is kept in the text box by
            // handling the event. When focus was moving to an ancestor item, that ancestor is
            // expanded and the text is selected again for correction.
            if (!OnRenamed())
            {
                if ((e.NewFocus is GALDALINTreeViewItem && (e.NewFocus as GALDALINTreeViewItem).IsAncestorOf(this)))
                {
                    (e.NewFocus as GALDALINTreeViewItem).IsExpanded = true;
                    _textBox.SelectAll();
                    _textBox.Focus();
                }
                e.Handled = true;
                return;
            }

            return;
        }

        /// <summary>
        /// Handles the KeyDown event of the _textBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void _textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter || e.Key == System.Windows.Input.Key.Return)
            {
                // Enter on an empty box cancels the edit without raising PreviewRename, so the
                // header keeps its old text.
                if (_textBox.Text == string.Empty)
                {
                    _textBox.Visibility = Visibility.Collapsed;
                    _presenter.Visibility = Visibility.Visible;
                }
                else
                    OnRenamed();
            }
            // Escape closes the editor and leaves both Header and the text box's text unchanged.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                _textBox.Visibility = Visibility.Collapsed;
                _presenter.Visibility = Visibility.Visible;
            }
            if (e.Key == Key.Delete)
            {
                // Delete is marked handled so the key does not reach the tree and act on the item
                // while its name is being edited.
                e.Handled = true;
            }
            return;
        }
        /// <summary>
        /// Called when [renamed].
        /// </summary>
        /// <returns>True | False</returns>
        private bool OnRenamed()
        {
            // The text box is the event source, so handlers read the proposed name from it and set
            // Handled to refuse it.
            RoutedEventArgs args = new RoutedEventArgs(_previewRenameEvent, _textBox);
            this.RaiseEvent(args);
            if (args.Handled)
                return false;
            // An empty name never replaces the header; the box is refilled from Header instead,
            // and becomes null if Header is not a string.
            if (_textBox.Text != string.Empty)
                this.Header = _textBox.Text;
            else
                _textBox.Text = this.Header as string;
            _textBox.Visibility = Visibility.Collapsed;
            _presenter.Visibility = Visibility.Visible;
            return true;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.UIElement.KeyUp" /> event.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);            
        }

		#endregion Helper Methods.
		#region IDisposable Members
		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting managed resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Internal Function to Dispose. This function will be called internally and consits of actual Dispose logic.
		/// </summary>
		/// <param name="disposing">Bool Value</param>
		protected virtual void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				if (this.Items != null && this.Items.Count > 0)
				{
					// Child items are removed but not disposed here.
					this.Items.Clear();
				}
				// Clear the grid children.
				if (_grid != null)
				{
					// Template parts are detached and released, so the item cannot be edited again
					// after Dispose.
					_grid.Children.RemoveRange(0, _grid.Children.Count);
					_grid = null;

				}
				if (_image != null)
				{
					_image = null;
				}
				if (_textBox != null)
				{
					//Remove the Event Attached for the TextBox
					_textBox.PreviewLostKeyboardFocus -= new KeyboardFocusChangedEventHandler(_textBox_PreviewLostKeyboardFocus);
					_textBox.KeyDown -= new KeyEventHandler(_textBox_KeyDown);
					_textBox.Dispose();
					_textBox = null;
				}
				if (_expanderbutton != null)
				{
					//Remove the Event Attached for the ToggleButton
					_expanderbutton.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(_expanderbutton_PreviewMouseLeftButtonDown);
					_expanderbutton = null;
				}
				if (_dockPanel != null)
				{
					_dockPanel.Children.RemoveRange(0, _dockPanel.Children.Count);
					_dockPanel = null;
				}
				
				if (_presenter != null)
				{
					_presenter.Content = null;
					_presenter = null;
				}
				if (_imagebutton != null)
				{
					_imagebutton.Style = null;
					_imagebutton = null;
				}
				// Clear all the definitions for the style.
				this.CommandBindings.Clear();
				this.Resources.MergedDictionaries.Clear();
				this.Resources.Clear();
				this.Style = null;
			}
		}

		#endregion
	}

	#endregion GALDALIN TreeView Item
}
