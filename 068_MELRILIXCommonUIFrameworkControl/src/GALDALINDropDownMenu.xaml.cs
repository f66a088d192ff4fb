#region File Header

/********************************************************************************************
 * CREATION DATE     : 10/08/3014 11:24:26 PM
 * DESCRIPTION       : This is the cs file for the GALDALINDropDownMenu.
 * EXTERNAL DEPENDANCY:
 * ******************************************************************************************
 * Name of the File  : GALDALINDropDownMenu.xaml.cs
 * Version No 	     : 16.2
 * CHANGE LOG        : None
 * ******************************************************************************************/

#endregion File Header

using MELRILIX.CommonUIFramework.Controls.Buttons;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// This class is the interfce for dropDownMenu button
    /// </summary>
    public partial class GALDALINDropDownMenu : IDisposable
    {
        #region members

        /// <summary>
        /// Whether the click handlers of the menu items are attached
        /// </summary>
        private bool menuItemInitialized;
        #endregion

        #region Constructors

        /// <summary>
        /// initializes a new instance of the <see cref="GALDALINDropDownMenu"/> class
        /// </summary>
        public GALDALINDropDownMenu()
        {
            this.InitializeComponent();
            // Focusable is set so the button can take focus back after a menu item is chosen.
            this.Focusable = true;
            // The indexer throws KeyNotFoundException if the application resources lack
            // RibbonButtonStyle, and Application.Current must not be null, so this control needs a
            // running application that defines that key.
            this.Style = (Style)Application.Current.Resources["RibbonButtonStyle"];
            // The built-in context menu opening is suppressed so that the menu appears only
            // through a left click on the button.
            this.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(this.b_ContextMenuOpening);
            this.Click += new RoutedEventHandler(this.DropDownButton_Click);                  
        }

        /// <summary>
        /// initializes a new instance of the <see cref="GALDALINDropDownMenu"/> class.
        /// </summary>
        /// <param name="text">The text to display on the button</param>
        /// <param name="description">A description of the action the button applies</param>
        /// <param name="image">The image to display on the button</param>
        /// <param name="command">The command object to execute on click</param>
        public GALDALINDropDownMenu(string text, string description, ImageSource image, System.Windows.Input.ICommand command) : this()
        {   
            {
                Image = image;
                this.Command = command;
                this.ToolTip = text;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        ///Gets or sets the button image.
        /// </summary>
        /// <value>The image.</value>
        public ImageSource Image
        {
            get
            {
                return _buttonImage.Source;
            }
            set
            {
                _buttonImage.Source = value;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Used to handle the click event of the GALDALINDropDownMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void DropDownButton_Click(object sender, RoutedEventArgs e)
        {
            // OnLoad reads the first visual child, which throws if the template has not produced
            // one yet.
            this.OnLoad();
            if (this.ContextMenu != null)
            {
                this.ContextMenu.PlacementTarget = this;
                this.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                // The service placement is set in addition to the menu's own Placement, which
                // keeps the attached-property path consistent with it.
                ContextMenuService.SetPlacement(this, PlacementMode.Bottom);
                ContextMenuService.SetVerticalOffset(this, 100);
                this.ContextMenu.IsOpen = true;
                // Handlers are attached after the menu opens and only on the first click; menu
                // items added later never get the toggle handler.
                this.AddContextMenuEvents();
            }
        }

        /// <summary>
        /// Will add events to context menu items after drop down button click.
        /// </summary>
        private void AddContextMenuEvents()
        {
            if (!this.menuItemInitialized)
            {
                var dropDownMenu = this.ContextMenu;
                // Only direct MenuItem children are wired; separators, other content and nested
                // submenu items are skipped.
                for (var i = 0; i < dropDownMenu.Items.Count; i++)
                {
                    var menuItem = dropDownMenu.Items[i] as MenuItem;
                    if (menuItem != null)
                    {
                        menuItem.Click += this.item_Click;
                    }
                }

                // This flag keeps repeated clicks from adding the handler again, so each item
                // toggles once per click rather than several times.
                this.menuItemInitialized = true;
            }
        }

        /// <summary>
        /// Occurs when the Menu item is clicked.
        /// </summary>
        /// <param name="sender">Parameter to store the sender.</param>
        /// <param name="e">Parameter to store the Event</param>
        private void item_Click(object sender, RoutedEventArgs e)
        {
            var item = (MenuItem)sender;
            // The check state is toggled from the item's current IsChecked value.
            item.IsChecked = !item.IsChecked;
        }

        /// <summary>
        /// Find the control from logical tree
        /// </summary>
        public void OnLoad()
        {
            // The search result is discarded, so this call only matters for its side effect of
            // throwing when the control has no visual child.
            LogicalTreeHelper.FindLogicalNode(VisualTreeHelper.GetChild(this, 0), "DropDownButton");
        }

        /// <summary>
        /// The event arises when the context menu starts opening
        /// </summary>
        /// <param name="sender">Parameter to store the sender.</param>
        /// <param name="e">Parameter to store the Event</param>
        private void b_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            if (this.ContextMenu != null)
            {
                // The menu is forced closed and the event marked handled, so a right click never
                // opens it.
                this.ContextMenu.IsOpen = false;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Menu item clicked. Controls focus of button back on itself to ensure item is positioned correctly
        /// </summary>
        /// <param name="sender">Parameter to store the sender.</param>
        /// <param name="e">Parameter to store the Event</param>
        private void Item_Clicked(object sender, RoutedEventArgs e)
        {
            this.Focus();
        }
        #endregion Private Methods

        #region Public Members
        /// <summary>
        /// Call this method to make sure no memory leak.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null checks let Dispose run more than once without throwing.
                if (grdmain != null)
                {
                    grdmain.Children.RemoveRange(0, grdmain.Children.Count);
                    grdmain = null;
                }
                // A newly created delegate removes the earlier subscription because delegates that
                // wrap the same method on the same instance compare equal.
                this.ContextMenuOpening -= new System.Windows.Controls.ContextMenuEventHandler(this.b_ContextMenuOpening);
                this.Click -= new RoutedEventHandler(this.DropDownButton_Click);                                   
                this.Resources.Clear();
                this.Style = null;
                if (_buttonImage != null)
                {
                    _buttonImage.Source = null;
                    _buttonImage = null;
                }
            }
        }
        #endregion
    }
}
