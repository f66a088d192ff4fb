#region File Header

/********************************************************************************************
 * CREATION DATE     : 10/08/3014 11:26:52 PM
 * DESCRIPTION       : This is the cs file for the GALDALINDropDownMenuButton controls.
 * EXTERNAL DEPENDANCY:
 * ******************************************************************************************
 * Name of the File  : GALDALINDropDownMenuButton.xaml.cs
 * Version No 	     : 16.2
 * CHANGE LOG        : None
 * ******************************************************************************************/

#endregion File Header

using System;
using MELRILIX.CommonUIFramework.Controls.Buttons;
using System.Windows.Controls;
using System.Windows.Media;
using Melrilix.Galdalin.ResourceLibrary;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls
{
    #region GALDALINDropDownMenuButton Class

    /// <summary>
    /// DropDownMenu button
    /// </summary>
    public partial class GALDALINDropDownMenuButton : IDisposable
    {
        /// <summary>
        /// The private data member for the Description property
        /// </summary>
        private string _description;            
                
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINDropDownMenuButton"/> class
        /// </summary>
        public GALDALINDropDownMenuButton()
        {
            this.InitializeComponent();
            this.Focusable = true;
            // The same RibbonButtonStyle resource is required here; a missing key throws while the
            // control is being constructed.
            this.Style = (Style)Application.Current.Resources["RibbonButtonStyle"];
            this.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(this.b_ContextMenuOpening);
            this.Click += new RoutedEventHandler(this.DropDownButton_Click);                        
        }

        /// <summary>
        /// initializes a new instance of the <see cref="GALDALINDropDownMenuButton"/> class.
        /// </summary>
        /// <param name="text">The text to display on the button</param>
        /// <param name="description">A description of the action the button applies</param>
        /// <param name="image">The image to display on the button</param>
        /// <param name="command">The command object to execute on click</param>
        /// <param name="tooltip">tootip text</param>
        public GALDALINDropDownMenuButton(object text, string description, ImageSource image, System.Windows.Input.ICommand command,string tooltip) : this()
        {   
            {
                // Text takes an object because it becomes the Label content, so either a string or
                // a UI element can be passed.
                this.Text = text;
                this.Description = description;
                this.Image = image;
                this.Command = command;
                // This sets the framework ToolTip; the auto-property Tooltip, spelled with a
                // lowercase t, is a separate member that this constructor never sets.
                this.ToolTip= tooltip;
            }
        }
        #endregion constructors

        #region Properties        
        /// <summary>
        /// Gets and Sets Tooltip
        /// </summary>
        public string Tooltip { get; set; }

       
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public object Text
        {
            get
            {
                return _nameTextBlock.Content;
            }
            set
            {
                _nameTextBlock.Content = value;
            }
        }

        /// <summary>
        /// Gets or sets the description of the button, used but not displayed on the button
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // no display for description property
                _description = value;
            }
        }

        /// <summary>
        /// Gets or sets the button image.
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

        /// <summary>
        /// Used for inserting keyword.
        /// </summary>
        public ImageSource LabelImage
        {
            set
            {
                // Each assignment creates a new image and inserts it at index 0 without removing
                // any earlier one, so setting LabelImage twice stacks two images in the panel.
                Image image = new Image();
                image.Source = value; 
                image.Height = 11;                
                image.HorizontalAlignment = HorizontalAlignment.Center;
                image.VerticalAlignment = System.Windows.VerticalAlignment.Center;                
                image.Width = 16;
                image.Stretch = System.Windows.Media.Stretch.UniformToFill;
                // Once the name label is removed, Text still reads and writes the detached label
                // but nothing shows on screen.
                dockpanel.Children.Remove(_nameTextBlock);
                dockpanel.Children.Insert(0, image);
                // The main image shrinks to a 5 by 5 marker beside the label image.
                _buttonImage.Height = 5;
                _buttonImage.Width = 5;
                _buttonImage.Margin = new Thickness(1,4,0,0);
                // The fixed tooltip overrides any tooltip passed to the constructor.
                ToolTip = CommonUIStrings.Insertkeyword;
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
            this.OnLoad();
            if (this.ContextMenu != null)
            {
                this.ContextMenu.PlacementTarget = this;
                this.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                ContextMenuService.SetPlacement(this, System.Windows.Controls.Primitives.PlacementMode.Bottom);                
                this.ContextMenu.IsOpen = true;
                // Because this loop runs on every click, each open adds one more handler to each
                // item; the handler only marks the event handled, so the repeats change nothing
                // visible.
                foreach (Object obj in this.ContextMenu.Items)
                {
                    if (obj is System.Windows.Controls.MenuItem)
                    {
                        ((System.Windows.Controls.MenuItem)obj).PreviewMouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(ContextMenu_MouseRightButtonUp);
                    }
                }
            }
        }
               
        /// <summary>
        /// Find the control from logical tree
        /// </summary>
        public void OnLoad()
        {
            LogicalTreeHelper.FindLogicalNode(VisualTreeHelper.GetChild(this, 0), "DropDownButton");
        }

        /// <summary>
        /// The event arises when the context menu starts opening
        /// </summary>
        /// <param name="sender">Parameter to store the sender.</param>
        /// <param name="e">Parameter to store the Event</param>
        private void b_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            if(this.ContextMenu != null)
            {                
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

        /// <summary>
        /// while right clicking the popup item in Quicklink fly out it should not show the context menu
        /// Handle that Event
        /// </summary>
        /// <param name="sender">Parameter to store the sender.</param>
        /// <param name="e">Parameter to store the Event</param>
        private void ContextMenu_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {            
            // Marking the preview event handled stops the right-button release from reaching the
            // item, so no nested context menu appears on it.
            e.Handled = true;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Releases all resources used by the <see cref="GALDALINDropDownMenuButton"/> object.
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
            // This runs whether or not disposing is true, and it clears every child of the dock
            // panel, including any label images that were inserted.
            if (dockpanel != null)
            {
                dockpanel.Children.RemoveRange(0, dockpanel.Children.Count);
            }
            if (_buttonImage != null)
            {
                _buttonImage.Source = null;
                _buttonImage = null;
            }
            if (_nameTextBlock != null)
            {
                _nameTextBlock.Content = null;
                _nameTextBlock = null;
            }
           
            // Unlike the menu's Dispose, this one leaves the Click and ContextMenuOpening handlers
            // and the style attached.
            this.CommandBindings.Clear();
            _description = string.Empty;
        }
        #endregion Public Members
    }
    

    #endregion
}
