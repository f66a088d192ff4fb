/*
 * Shows a modal WPF dialog that lists the references to an entity being deleted or unassigned, and
 * reports which button the user pressed. The static Show overloads allow one open dialog at a
 * time. Each creates a fresh window, stores the entity, category and data, and fills the texts,
 * buttons and grid through SetDialogTextandImage or SetDialogTextandImageUnassign. It then blocks
 * in ShowDialog and returns the closed window. The button handlers write Results through the
 * shared static instance before closing, so callers read the choice from the returned object.
 * Around the grid, key handlers, a context menu and toolbar buttons offer sorting, printing,
 * export to an .xls file and email.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Melrilix.Galdalin.ResourceLibrary;
using Infragistics.Windows.DataPresenter;
using Microsoft.Win32;
using SystemColors = System.Windows.SystemColors;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for GALDALINDeleteFromTheSuites.xaml
    /// </summary>
    public partial class GALDALINDeleteFromTheSuites : Window, IPFXDeleteFromTheSuitesResults, IDisposable
    {
        /// <summary>
        /// Delegate for showing help dialog
        /// </summary>
        public delegate void HelpEventHandler();

        /// <summary>
        /// event for when Help clicked
        /// </summary>
        public static event HelpEventHandler ShowHelpWindow;

        /// <summary>
        /// Shared instance that the button handlers write Results into. Each Show call replaces it
        /// with a new window before ShowDialog, so while a dialog is open it refers to that same
        /// window. The initializer builds one window when the type is first used.
        /// </summary>
        private static GALDALINDeleteFromTheSuites galdalinDeleteFromTheSuites = new GALDALINDeleteFromTheSuites();

        /// <summary>
        /// Guard that stops a second dialog from opening while one is shown. Show sets it before
        /// ShowDialog and clears it after ShowDialog returns, and a call made in between gets null.
        /// </summary>
        private static bool isReferenceDialogOpen = false;

        private string _entityName;

        private string _categoryName;

        private IEnumerable _dataSource;

        /// <summary>
        /// Set when Alt alone is held in PreviewKeyDown. Nothing in this class clears it, so once
        /// set, the P/S/E suppression in that handler stays off for the life of this window.
        /// </summary>
        private bool isAltKeyPressed;

        private bool isForward = true;

        /// <summary>
        /// One-shot flag. Ctrl+P clears it before focusing the grid, so grddelete_GotFocus skips
        /// activating the first cell for that one focus change. grddelete_GotFocus then sets it
        /// back to true.
        /// </summary>
        private bool FocusKeyDown = true;

        private string EntityName
        {
            get
            {
                return this._entityName;
            }

            set
            {
                this._entityName = value;
            }
        }

        private IEnumerable Data
        {
            get
            {
                return this._dataSource;
            }

            set
            {
                this._dataSource = value;
            }
        }

        private string CategoryName
        {
            get
            {
                return this._categoryName;
            }

            set
            {
                this._categoryName = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom delete message
        /// </summary>
        public string CustomDeleteMessage
        {
            get
            {
                return this._deleteMessage;
            }

            set
            {
                this._deleteMessage = value;
            }
        }

        private const string uriSourcePath = ".\\images\\trash_16.png";
        /// <summary>
        /// Backing field of CustomDeleteMessage. Show creates a new window internally, so a
        /// non-empty value here comes from the third Show overload, and it replaces the generated
        /// confirmation and reference texts.
        /// </summary>
        private string _deleteMessage;

        /// <summary>
        /// Initializes a new instance of the GALDALINDeleteFromTheSuites class
        /// </summary>
        private GALDALINDeleteFromTheSuites()
        {
            // Must run first, because it creates the named controls (grddelete, imgPrint,
            // btnDelete and the others) that every later line uses.
            this.InitializeComponent();
            
            // The print button uses the grid's Print command aimed directly at grddelete, so it
            // prints the grid even when the button itself has focus.
            this.imgPrint.Command = DataGridCommands.Print;
            this.imgPrint.CommandTarget = this.grddelete;
            
            this.imgSaveAs.Click += new RoutedEventHandler(this.imgSaveAs_Click);
            this.imgEmail.Click += new RoutedEventHandler(this.imgEmail_Click);
            
            // Enter triggers Delete by default. The reference-type setup may hide this button
            // later.
            this.btnDelete.IsDefault = true;
            this.grddelete.FieldLayoutSettings.AllowFieldMoving = AllowFieldMoving.WithinLogicalRow;
            this.grddelete.GotFocus += new RoutedEventHandler(this.grddelete_GotFocus);
            this.grddelete.MouseUp += new MouseButtonEventHandler(this.grddelete_MouseUp);
            this.grddelete.ContextMenuOpening += new ContextMenuEventHandler(this.grddelete_ContextMenuOpening);
            
            // Adds an ascending ProductName sort only when the first field layout exists and has
            // such a field at construction time. Otherwise the grid starts unsorted.
            if (this.grddelete.FieldLayouts.Count > 0 && this.grddelete.FieldLayouts[0].Fields.IndexOf("ProductName") != -1)
            {
                FieldSortDescription fieldSortDescription = new FieldSortDescription(this.grddelete.FieldLayouts[0].Fields["ProductName"].Name, ListSortDirection.Ascending, false);
                this.grddelete.FieldLayouts[0].SortedFields.Add(fieldSortDescription);
            }

            this.Closing += new CancelEventHandler(this.GALDALINDeleteFromTheSuites_Closing);
            this.KeyDown += new KeyEventHandler(this.GALDALINDeleteFromTheSuites_KeyDown);
            this.PreviewKeyDown += new KeyEventHandler(this.GALDALINDeleteFromTheSuites_PreviewKeyDown);
            this.btnHelp.Click += new RoutedEventHandler(this.btnHelp_Click);
            // Hides the group-by area. grddelete_GotFocus only activates a cell when the records
            // are not grouped.
            this.grddelete.GroupByArea.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This method is used for handling context menu
        /// </summary>
        /// <param name="sender">Represent the sender object </param>
        /// <param name="e">Represent ContextMenuEventArgs</param>
        private void grddelete_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Items[0] is expected to be the Sort submenu built by CreateCustomContextMenu, with
            // Ascending at index 0 and Descending at index 1. A different menu layout makes this
            // handler return or skip.
            if (!(this.grddelete.ContextMenu.Items[0] is MenuItem))
            {
                return;
            }

            // Enables Sort Ascending only when the first sorted field is currently descending, so
            // the option that would change nothing is greyed out.
            if ((this.grddelete.ContextMenu.Items[0] as MenuItem).Items[0] is MenuItem)
            {
                ((this.grddelete.ContextMenu.Items[0] as MenuItem).Items[0] as MenuItem).IsEnabled = this.grddelete.FieldLayouts[0].SortedFields[0].Direction == ListSortDirection.Descending ? true : false;
            }

            // The mirror rule: Sort Descending is enabled for any direction other than descending.
            // For example, an ascending sort leaves only Descending clickable.
            if ((this.grddelete.ContextMenu.Items[0] as MenuItem).Items[1] is MenuItem)
            {
                ((this.grddelete.ContextMenu.Items[0] as MenuItem).Items[1] as MenuItem).IsEnabled = this.grddelete.FieldLayouts[0].SortedFields[0].Direction == ListSortDirection.Descending ? false : true;
            }
        }

        /// <param name="sender">Represents sender</param>
        /// <param name="e">Represents RoutedEventArgs</param>
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            // The event is static and may have no subscribers, so it is raised only when someone
            // has attached a handler.
            if (ShowHelpWindow != null)
            {
                ShowHelpWindow();
            }
        }

        /// <summary>
        /// This method is used handling KeyDown event
        /// </summary>
        /// <param name="sender">Represent the sender object </param>
        /// <param name="e">Represent the KeyEventArgs</param>        
        private void GALDALINDeleteFromTheSuites_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+P moves focus to the grid without activating its first cell and returns early,
            // so the P-key suppression below does not apply to it.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.P)
            {
                this.FocusKeyDown = false;
                this.grddelete.Focus();
                return;
            }
            else if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                // This test is true only when Alt is the only modifier held, so Alt+Shift does not
                // set the flag.
                this.isAltKeyPressed = true;
            }

            // Until Alt has been pressed once, bare P, S and E key presses are marked handled here
            // in the preview (tunnelling) phase. They then never reach the focused control or the
            // bubbling KeyDown handler.
            if (!this.isAltKeyPressed)
            {
                if (e.Key == Key.P || e.Key == Key.S || e.Key == Key.E)
                {
                    e.Handled = true;
                }
            }           
        }

        /// <summary>
        /// This method is used for Mouse Up event
        /// </summary>
        /// <param name="sender">Represent the sender object </param>
        /// <param name="e">Represent the MouseButtonEventArgs</param>  
        private void grddelete_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicks whose source is not a DependencyObject cannot be walked up the visual tree,
            // so they are ignored.
            DependencyObject originalSource = e.OriginalSource as DependencyObject;
            if (originalSource == null)
            {
                return;
            }

            // The grid first installs its default menus and disables the group-by entries. If that
            // leaves a context menu in place, it is kept and no custom menu is built.
            this.grddelete.SetDefaultContextMenus(sender, e);
            this.grddelete.DisableGroupByContextMenu();

            if (null != this.grddelete.ContextMenu)
            {
                return;
            }

            // Walks up from the clicked element, so a mouse-up anywhere inside the group-by area
            // never gets the custom sort/print menu.
            DependencyObject groupByAreaItem = Infragistics.Windows.Utilities.GetAncestorFromType(originalSource, typeof(GroupByArea), true);

            if (groupByAreaItem is GroupByArea)
            {
                return;
            }

            // Reached only when the grid still has no context menu after the default setup. The
            // menu is then created once and reused, because the next mouse-up finds it and returns
            // early.
            this.grddelete.ContextMenu = this.CreateCustomContextMenu();
        }

        /// <summary>
        /// This method is used handling KeyDown event
        /// </summary>
        /// <param name="sender">Represent the sender object </param>
        /// <param name="e">Represent the KeyEventArgs</param>        
        private void GALDALINDeleteFromTheSuites_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.imgEmail.IsFocused && Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.Tab)
            {
                this.isForward = false;
            }
            else if (Keyboard.Modifiers != ModifierKeys.Shift && e.Key == Key.Tab)
            {
                this.isForward = true;
            }

            // F12 and F1 mirror the Save As and Help buttons. Null event args are passed because
            // neither handler reads them.
            if (e.Key == Key.F12)
            {
                this.imgSaveAs_Click(sender, null);
            }

            if (e.Key == Key.F1)
            {
                this.btnHelp_Click(sender, null);             
            }
        }

        private void grddelete_GotFocus(object sender, RoutedEventArgs e)
        {
            // Acts only when the grid control itself receives focus, not a cell or other element
            // inside it, and only if Ctrl+P did not just clear FocusKeyDown.
            if (this.FocusKeyDown && e.OriginalSource is GALDALINDataGrid)
            {
                // Grouped records are GroupByRecordCollection items rather than data rows, so
                // activation is limited to a flat, non-empty list.
                if (!(this.grddelete.Records is GroupByRecordCollection) && this.grddelete.Records.Count > 0)
                {
                    // Makes the first cell of the first row active so keyboard navigation starts
                    // at the top-left of the grid.
                    DataRecord firstRecord = (DataRecord)this.grddelete.Records[0];
                    firstRecord.Cells[0].IsActive = true;
                }
            }

            // Reset after every focus change, so a Ctrl+P suppression lasts for exactly one
            // GotFocus.
            this.FocusKeyDown = true;
        }

        /// <summary>
        /// Displays GALDALINDeleteFromTheSuites and sets the text of confirmation message.
        /// </summary>
        /// <param name="entity">The name of entity </param>
        /// <param name="reference">The enum value of reference</param>
        /// <returns>The GALDALINDeleteFromTheSuitesResults interface</returns>
        public static IPFXDeleteFromTheSuitesResults Show(string entity, GALDALINDeleteFromTheSuiteReferencesType reference, IEnumerable Data)
        {
            // A null return means another reference dialog is already open, and callers must
            // handle it.
            if (isReferenceDialogOpen == false)
            {
                isReferenceDialogOpen = true;
                // A new window on every call, so no text, image or Results value is carried over
                // from a previous dialog.
                galdalinDeleteFromTheSuites = new GALDALINDeleteFromTheSuites();
                galdalinDeleteFromTheSuites.EntityName = entity;
                // This overload has no category, so the entity name also fills the {0} in the
                // window title.
                galdalinDeleteFromTheSuites.CategoryName = entity;
                galdalinDeleteFromTheSuites.Data = Data;

                galdalinDeleteFromTheSuites.SetDialogTextandImage(reference);
                // Blocks until a button handler or the title bar closes the window. If no button
                // was pressed, Results keeps the enum's default value because neither handler ran.
                galdalinDeleteFromTheSuites.ShowDialog();
                // Cleared only after the modal loop ends, so the guard covers the whole time the
                // dialog is on screen.
                isReferenceDialogOpen = false;
                
                // The closed window is returned so the caller can read Results.
                return galdalinDeleteFromTheSuites;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Displays GALDALINDeleteFromTheSuites and sets the text of confirmation message.
        /// </summary>
        /// <param name="entity">The name of entity</param>
        /// <param name="category">The name of category</param>
        /// <param name="reference">The enum value of reference type</param>
        /// <param name="data">The collection to bind to the datagrid</param>
        /// <param name="dFSServiceType">To refine contexpresent values are service, category and majorcategory</param>
        /// <returns>The GALDALINDeleteFromTheSuitesResults interface</returns>
        public static IPFXDeleteFromTheSuitesResults Show(string entity, string category, GALDALINDeleteFromTheSuiteReferencesType reference, IEnumerable data, DFSServiceType dFSServiceType)
        {
            if (isReferenceDialogOpen == false)
            {
                isReferenceDialogOpen = true;
                galdalinDeleteFromTheSuites = new GALDALINDeleteFromTheSuites();
                galdalinDeleteFromTheSuites.EntityName = entity;
                galdalinDeleteFromTheSuites.CategoryName = category;
                galdalinDeleteFromTheSuites.Data = data;

                // Only UnassignFromService gets the unassign wording, title and visible email
                // button. Every other service type gets the delete texts.
                if (dFSServiceType == DFSServiceType.UnassignFromService)
                {
                    galdalinDeleteFromTheSuites.SetDialogTextandImageUnassign(reference);
                }
                else
                {
                    galdalinDeleteFromTheSuites.SetDialogTextandImage(reference);
                }

                galdalinDeleteFromTheSuites.ShowDialog();
                isReferenceDialogOpen = false;                    
                return galdalinDeleteFromTheSuites;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Displays GALDALINDeleteFromTheSuites and sets the text of confirmation message.
        /// </summary>
        /// <param name="entity">The name of entity</param>
        /// <param name="category">The name of category</param>
        /// <param name="deleteMessage">ConfirmMessage</param>
        /// <param name="reference">The enum value of reference type</param>
        /// <param name="data">The collection to bind to the datagrid</param>
        /// <returns>The GALDALINDeleteFromTheSuitesResults interface</returns>
        public static IPFXDeleteFromTheSuitesResults Show(string entity, string category, string deleteMessage, GALDALINDeleteFromTheSuiteReferencesType reference, IEnumerable data)
        {
            if (isReferenceDialogOpen == false)
            {
                isReferenceDialogOpen = true;
                galdalinDeleteFromTheSuites = new GALDALINDeleteFromTheSuites();
                galdalinDeleteFromTheSuites.EntityName = entity;
                // Setting the custom message before the setup call makes the setup show it instead
                // of the generated messages. This overload always uses the unassign wording.
                galdalinDeleteFromTheSuites.CustomDeleteMessage = deleteMessage;
                galdalinDeleteFromTheSuites.CategoryName = category;
                galdalinDeleteFromTheSuites.Data = data;
                galdalinDeleteFromTheSuites.SetDialogTextandImageUnassign(reference);
                galdalinDeleteFromTheSuites.ShowDialog();
                isReferenceDialogOpen = false;
                return galdalinDeleteFromTheSuites;
            }
            else
            {
                return null;
            }
        }

        /// <param name="referenceType">Holds the type of the reference</param>
        private void SetDialogTextandImage(GALDALINDeleteFromTheSuiteReferencesType referenceType)
        {
            Inline confirmationMessage = null;
            Run boldReferences = null;
            Run referenceMessage = null;
            // Clears any earlier grid source and texts, so the setup can run on the window without
            // stacking inlines.
            this.grddelete.DataSource = null;
            this.txtblkConfirmation.Text = null;
            this.txtblkEntityText.Text = null;

            // Active references block the action: Delete is hidden, Cancel is captioned Close and
            // takes focus, so the only way out is to close. btnCloseClick turns that caption into
            // the Results value.
            if (referenceType == GALDALINDeleteFromTheSuiteReferencesType.ActiveReferences)
            {
                boldReferences = new Run(Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.ActiveReferences);
                referenceMessage = new Run(Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom176.Replace("{0}", this.EntityName));
                confirmationMessage = new Run(Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom175.Replace("{0}", this.EntityName));
                // Builds an image from the system Error icon. Int32Rect.Empty takes the whole
                // icon, and null keeps its native size.
                this.imgRecycleFull.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Error.Handle, Int32Rect.Empty, null);
                this.btnCancel.Content = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.Close;
                this.btnDelete.Visibility = Visibility.Hidden;
                this.btnCancel.Focus();
            }

            // Historical references only warn: Delete is visible and is the default button, and
            // the other button reads Cancel.
            if (referenceType == GALDALINDeleteFromTheSuiteReferencesType.HistoricalReferences)
            {
                boldReferences = new Run(Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.HistoricalReferences);
                referenceMessage = new Run(Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom178.Replace("{0}", this.EntityName));
                confirmationMessage = new Run(Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom173.Replace("{0}", this.EntityName));
                this.imgRecycleFull.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Error.Handle, Int32Rect.Empty, null);
                this.btnCancel.Content = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.Cancel;
                this.btnDelete.Visibility = Visibility.Visible;
                this.btnDelete.IsDefault = true;
            }

            // Fills {0} by plain text replacement rather than string.Format, so other braces in
            // the template cannot throw. For example, a template such as "Delete {0}" with
            // category Pump gives "Delete Pump".
            this.Title = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.DeleteTitle.Replace("{0}", this.CategoryName);
            // Doubles underscores because a WPF Label treats one underscore as an access-key
            // marker. For example, "Suite_A" becomes "Suite__A", which displays as "Suite_A".
            lblReferences.Content = Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom263.Replace("{0}", this.EntityName.Replace("_", "__"));
            // Parses the hex colour into a brush used only for the confirmation line.
            Brush brush = (Brush)new BrushConverter().ConvertFromString("#003399");
            confirmationMessage.Foreground = brush;
            // Without a custom message, the coloured confirmation goes in the upper text block and
            // the bold label plus reference text in the lower one. A custom message goes alone
            // into the lower block and leaves the upper one empty.
            if (string.IsNullOrEmpty(this._deleteMessage))
            {
                this.txtblkConfirmation.Inlines.Add(confirmationMessage);
                this.txtblkEntityText.Inlines.Add(boldReferences);
                this.txtblkEntityText.Inlines.Add(referenceMessage);
            }
            else
            {
                this.txtblkEntityText.Inlines.Add(this._deleteMessage);
            }

            // Binds the grid only when data was supplied, so a null collection leaves an empty
            // grid.
            if (this.Data != null)
            {
                this.grddelete.DataSource = this.Data;
            }
        }

        /// <summary>
        /// This method is used to set text in Delete dialog
        /// </summary>
        /// <param name="referenceType">Holds the type of the reference</param>
        private void SetDialogTextandImageUnassign(GALDALINDeleteFromTheSuiteReferencesType referenceType)
        {
            Inline confirmationMessage = null;
            Run boldReferences = null;
            Run referenceMessage = null;
            this.grddelete.DataSource = null;
            this.txtblkConfirmation.Text = null;
            this.txtblkEntityText.Text = null;

            // Same layout rules as SetDialogTextandImage, but with the unassign message resources
            // and an unassign title.
            if (referenceType == GALDALINDeleteFromTheSuiteReferencesType.ActiveReferences)
            {
                boldReferences = new Run(Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.ActiveReferences);
                referenceMessage = new Run(Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom265.Replace("{0}", this.EntityName));
                confirmationMessage = new Run(Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom177.Replace("{0}", this.EntityName));
                this.imgRecycleFull.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Error.Handle, Int32Rect.Empty, null);
                this.btnCancel.Content = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.Close;
                this.btnDelete.Visibility = Visibility.Hidden;
                this.btnCancel.Focus();
            }

            if (referenceType == GALDALINDeleteFromTheSuiteReferencesType.HistoricalReferences)
            {
                boldReferences = new Run(Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.HistoricalReferences);
                referenceMessage = new Run(Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom178.Replace("{0}", this.EntityName));
                confirmationMessage = new Run(Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom266.Replace("{0}", this.EntityName));
                this.imgRecycleFull.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Error.Handle, Int32Rect.Empty, null);
                this.btnCancel.Content = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.Cancel;
                this.btnDelete.Visibility = Visibility.Visible;
                this.btnDelete.IsDefault = true;
            }

            this.Title = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.UnassignTitle.Replace("{0}", this.CategoryName);
            // The email button is made visible only on this unassign path. The delete path leaves
            // it as the XAML defines it.
            this.imgEmail.Visibility = Visibility.Visible;
            // The label here is filled with the category name, taken as it is.
            lblReferences.Content = Melrilix.Galdalin.ResourceLibrary.CommonMessages.GaldalinCustom267.Replace("{0}", this.CategoryName);
            Brush brush = (Brush)new BrushConverter().ConvertFromString("#003399");
            confirmationMessage.Foreground = brush;
            if (string.IsNullOrEmpty(this._deleteMessage))
            {
                this.txtblkConfirmation.Inlines.Add(confirmationMessage);
                this.txtblkEntityText.Inlines.Add(boldReferences);
                this.txtblkEntityText.Inlines.Add(referenceMessage);
            }
            else
            {
                this.txtblkEntityText.Inlines.Add(this._deleteMessage);
            }

            if (this.Data != null)
            {
                this.grddelete.DataSource = this.Data;
            }

        }

        /// <summary>
        /// This method is used to get image
        /// </summary>
        /// <param name="imagePath">Represent Image path</param>
        /// <returns>Image</returns>
        private Image GetImage(string imagePath)
        {
            // Wraps a 16-pixel bitmap in an Image so it can serve as a menu item icon.
            Image imgIcon = new Image();

            BitmapImage image = new BitmapImage();
            // BitmapImage properties can only be set between BeginInit and EndInit. The URI is
            // relative, so the pack-style component paths passed by CreateCustomContextMenu
            // resolve against the application.
            image.BeginInit();
            image.UriSource = new Uri(imagePath, UriKind.Relative);
            // Decoding at 16 pixels wide keeps the icon small in memory, and the height scales to
            // keep the aspect ratio.
            image.DecodePixelWidth = 16;
            image.EndInit();
            imgIcon.Source = image;

            return imgIcon;
        }

        private void AddIcon(string urisourcepath)
        {
            BitmapImage bmp1 = new BitmapImage();
            UriBuilder build = new UriBuilder(new Uri(Path.GetFullPath(urisourcepath)));

            bmp1.BeginInit();
            bmp1.UriSource = build.Uri;
            try
            {
                bmp1.EndInit();
            }
            catch (Exception z)
            {
                Console.WriteLine(z.Message);
                throw;
            }

            this.imgRecycleFull.Source = bmp1;
        }

        /// <summary>
        /// get file name
        /// </summary>
        /// <param name="basePath">represent the base path</param>
        /// <param name="fileName">represent the passed file name</param>
        /// <param name="counter">represents the counter</param>
        /// <returns>file name along with counter value</returns>
        private string GetFileName(string basePath, string fileName, int counter)
        {
            string fullPath = basePath + @"\" + fileName;
            string returnFileName = string.Empty;

            if (counter > 0)
            {
                fullPath = basePath + @"\" + fileName + "(" + counter.ToString() + ")";
            }

            if (File.Exists(fullPath + ".xls"))
            {
                returnFileName = this.GetFileName(basePath, fileName, counter = counter + 1);
            }
            else
            {
                returnFileName = fullPath + ".xls";
            }

            return returnFileName;
        }

        /// <summary>
        /// This method is used handling btnDelete_Click event
        /// </summary>
        /// <param name="sender">Represent the sender object </param>
        /// <param name="e">Represent the RoutedEventArgs</param>
        private void btnDeleteClick(object sender, RoutedEventArgs e)
        {
            // Writes through the shared static instance, which is this window while it is open,
            // then closes so ShowDialog in Show returns.
            galdalinDeleteFromTheSuites.Results = GALDALINDeleteFromTheSuiteResults.Delete;
            this.Close();
        }

        /// <summary>
        /// This method is used handling btnCancel_Click event
        /// </summary>
        /// <param name="sender">Represent the sender object </param>
        /// <param name="e">Represent the RoutedEventArgs</param>
        private void btnCloseClick(object sender, RoutedEventArgs e)
        {
            GALDALINButton btnCancel = sender as GALDALINButton;
            // Cancel and Close share this handler, so the result is parsed from the button's own
            // caption, case-insensitively. The caption comes from the resource strings (Cancel or
            // Close) and must match a GALDALINDeleteFromTheSuiteResults member name, otherwise
            // Enum.Parse throws. A translated caption would therefore fail here.
            galdalinDeleteFromTheSuites.Results = (GALDALINDeleteFromTheSuiteResults)System.Enum.Parse(typeof(GALDALINDeleteFromTheSuiteResults), btnCancel.Content.ToString(), true);
            this.Close();
        }

        /// <summary>
        /// This method is used handling imgEmail_Click event
        /// </summary>
        /// <param name="sender">Represent the sender object </param>
        /// <param name="e">Represent the RoutedEventArgs</param>
        private void imgEmail_Click(object sender, RoutedEventArgs e)
        {
            // The email subject is the entity name followed directly by today's date, with no
            // separator. The date uses the resource format string in the current thread's culture.
            DateTime dtFileCreated = DateTime.Today.Date;
            string filedate = dtFileCreated.ToString(Melrilix.Galdalin.ResourceLibrary.CommonMessages.Null_Value_For_Date_Picker_format, System.Threading.Thread.CurrentThread.CurrentCulture);
            string subjectText = this.EntityName + filedate;

            this.grddelete.OnEmailAndExportToExcel(subjectText);
        }

        /// <summary>
        /// This method is used handling imgSaveAs_Click event
        /// </summary>
        /// <param name="sender">Represent the sender object </param>
        /// <param name="e">Represent the RoutedEventArgs</param>
        private void imgSaveAs_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            // DefaultExt adds .xls when the user types a name without an extension.
            fileDialog.DefaultExt = ".xls";
            DateTime dtFileCreated = DateTime.Today.Date;
            var filedate = dtFileCreated.ToString(Melrilix.Galdalin.ResourceLibrary.CommonMessages.Null_Value_For_Date_Picker_format, System.Threading.Thread.CurrentThread.CurrentCulture);
            // Suggests a file name such as "Pump References as of " followed by today's formatted
            // date and .xls. The format comes from the same resource used for email.
            fileDialog.FileName = this.EntityName + " References as of " + filedate + ".xls";
            fileDialog.Filter = "Microsoft Office Excel Workbook(.xls)|*.xls";

            // ShowDialog returns a nullable bool, and the grid is exported only on an explicit
            // true (Save pressed).
            if (fileDialog.ShowDialog() == true)
            {
                this.grddelete.OnExportToExcel(fileDialog.FileName);
            }
        }

        /// <param name="sender">Represent the sender object </param>
        /// <param name="e">Represent the RoutedEventArgs</param>
        private void GALDALINDeleteFromTheSuites_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Create the custom context menu
        /// </summary>
        /// <returns>returns ContextMenu</returns>
        private ContextMenu CreateCustomContextMenu()
        {
            // Item order matters: grddelete_ContextMenuOpening reads Items[0] as the Sort submenu,
            // with Ascending at index 0 and Descending at index 1.
            ContextMenu theNewContextMenu = new ContextMenu();

            // Parent entry only; its two children carry the grid sort commands.
            MenuItem sortMenuItem = new MenuItem();
            sortMenuItem.Header = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.SortAltS;

            MenuItem sortAscendingMenuItem = new MenuItem();
            sortAscendingMenuItem.Header = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.Sort_Ascending;
            sortAscendingMenuItem.Icon = this.GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/sort_a_to_z_16.png");
            sortAscendingMenuItem.Command = DataGridCommands.SortColumnAsc;
            sortMenuItem.Items.Add(sortAscendingMenuItem);

            MenuItem sortDescendingMenuItem = new MenuItem();
            sortDescendingMenuItem.Header = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.Sort_Descending;
            sortDescendingMenuItem.Icon = this.GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/sort_z_to_a_16.png");
            sortDescendingMenuItem.Command = DataGridCommands.SortColumnDesc;
            sortMenuItem.Items.Add(sortDescendingMenuItem);

            theNewContextMenu.Items.Add(sortMenuItem);

            Separator separator = new Separator();
            theNewContextMenu.Items.Add(separator);            

            // Print, sort and Select All use grid commands. Email and Save As are wired to the
            // same click handlers as the toolbar buttons, so both routes behave the same.
            MenuItem printContextMenu = new MenuItem();
            printContextMenu.Header = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings._Print;
            printContextMenu.Icon = this.GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/print_16.png");
            printContextMenu.Command = DataGridCommands.Print;
            theNewContextMenu.Items.Add(printContextMenu);

            MenuItem emailContextMenu = new MenuItem();
            emailContextMenu.Header = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.EmailAltE;
            emailContextMenu.Icon = this.GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/email_16.png");
            emailContextMenu.Click += new RoutedEventHandler(this.imgEmail_Click);
            theNewContextMenu.Items.Add(emailContextMenu);
            
            MenuItem saveAsContextMenu = new MenuItem();
            saveAsContextMenu.Header = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.SaveAsAltV;
            saveAsContextMenu.Icon = this.GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/save_as_16.png");
            saveAsContextMenu.Click += new RoutedEventHandler(this.imgSaveAs_Click);
            theNewContextMenu.Items.Add(saveAsContextMenu);
            
            MenuItem selectAllContextMenu = new MenuItem();
            selectAllContextMenu.Header = Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.Select_All;
            selectAllContextMenu.Icon = this.GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/select_all_16.png");
            selectAllContextMenu.Command = DataGridCommands.SelectAll;
            theNewContextMenu.Items.Add(selectAllContextMenu);
            
            // The caller assigns this menu to grddelete.ContextMenu, where it stays for later
            // right-clicks.
            return theNewContextMenu;
        }


        // Enum to use as reference for the button clicks
        public GALDALINDeleteFromTheSuiteResults Results { get; set; }

        /// <summary>
        /// implementing IDispodable
        /// </summary>
        public void Dispose()
        {
            // Standard dispose pattern: release everything now and skip finalization.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// used to Dispose
        /// </summary>
        /// <param name="disposing">parameter</param>
        protected virtual void Dispose(bool disposing)
        {
            // The whole teardown depends on LayoutRoot still existing. Everything is inside this
            // check, so the disposing argument does not change what runs.
            if (this.LayoutRoot != null)
            {
                if (this.LayoutRoot != null)
                {
                    this.LayoutRoot.Children.RemoveRange(0, this.LayoutRoot.Children.Count);
                }

                if (this.imgSaveAs != null)
                {
                    // Removing a newly created delegate works because delegates compare equal when
                    // they share target and method, so this detaches the handler added in the
                    // constructor.
                    this.imgSaveAs.Click -= new System.Windows.RoutedEventHandler(this.imgSaveAs_Click);
                }

                if (this.imgEmail != null)
                {
                    this.imgEmail.Click -= new System.Windows.RoutedEventHandler(this.imgEmail_Click);
                }

                this.KeyDown -= new KeyEventHandler(this.GALDALINDeleteFromTheSuites_KeyDown);
                this.PreviewKeyDown -= new KeyEventHandler(this.GALDALINDeleteFromTheSuites_PreviewKeyDown);
                this.btnHelp.Click -= new RoutedEventHandler(this.btnHelp_Click);

                if (this.grddelete != null)
                {
                    this.grddelete.GotFocus -= new RoutedEventHandler(this.grddelete_GotFocus);
                    this.grddelete.MouseUp -= new MouseButtonEventHandler(this.grddelete_MouseUp);
                    this.grddelete.ContextMenuOpening -= new ContextMenuEventHandler(this.grddelete_ContextMenuOpening);
                    // After disposal the grid field is nulled, so a second Dispose call skips this
                    // block.
                    grddelete.Dispose();
                    grddelete = null;
                }

                if (this.imgEmail != null)
                {
                    this.imgEmail.Dispose();
                }

                if (this.imgPrint != null)
                {
                    this.imgPrint.Dispose();
                }

                if (this.imgSaveAs != null)
                {
                    this.imgSaveAs.Dispose();
                }

                if (this.brddelete != null)
                {
                    this.brddelete.Child = null;
                }

                if (this.wrppnlHistorical != null)
                {
                    this.wrppnlHistorical.Children.RemoveRange(0, this.wrppnlHistorical.Children.Count);
                }

                if (this.wrppnlCommands != null)
                {
                    this.wrppnlCommands.Children.RemoveRange(0, this.wrppnlCommands.Children.Count);
                }

                if (this.wrppnlHistorical != null)
                {
                    this.wrppnlHistorical = null;
                }

                if (this.wrppnlCommands != null)
                {
                    this.wrppnlCommands = null;
                }

                if (this.Data != null)
                {
                    this.Data = null;
                }

                // ShowHelpWindow is static, so this clears the help handlers for every future
                // dialog too, and subscribers must attach again to get help.
                if (ShowHelpWindow != null)
                {
                    ShowHelpWindow = null;
                }

                if (this.lblReferences != null)
                {
                    this.lblReferences.Dispose();
                }

                if (this.lblReferences != null)
                {
                    this.lblReferences = null;
                }

                if (this.txtblkConfirmation != null)
                {
                    this.txtblkConfirmation = null;
                }

                // Drops command bindings, resources and style so the window holds no references to
                // them after disposal.
                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;

                // Clears the shared static reference. Callers should read Results from the object
                // Show returned, not rely on this field.
                if (galdalinDeleteFromTheSuites != null)
                {
                    galdalinDeleteFromTheSuites = null;
                }
            }
        }
    }
}
