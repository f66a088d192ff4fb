using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics.CodeAnalysis;
using MELRILIX.CommonUIFramework.Controls.Buttons;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// The Image Button class which inherits the Common Button base
    /// </summary>
    public class GALDALINImageButton : AxcessCommonButtonBase, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINImageButton"/> class.
        /// </summary>
        public GALDALINImageButton()
        {
            // The handler is attached to the button's own event, so the sender here is normally
            // this button.
            this.ToolTipOpening += new ToolTipEventHandler(this.GALDALINImageButton_ToolTipOpening);
        }
       
        private void GALDALINImageButton_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                if (element.ToolTip != null)
                {
                    // Plain tooltip content such as a string is wrapped in a ToolTip once. Later
                    // openings find a ToolTip already in place and leave it alone.
                    if (!(element.ToolTip is ToolTip))
                    {
                        ToolTip toolTip = new ToolTip();

                        toolTip.Content = element.ToolTip;

                        element.ToolTip = toolTip;
                    }
                }
            }
        }

        #region dependency properties

        /// <summary>
        /// Depedency property for the image source
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(GALDALINImageButton));

        /// <summary>
        /// Gets or sets the image source
        /// </summary>
        public System.Windows.Media.ImageSource Source
        {
            get { return this.GetValue(SourceProperty) as System.Windows.Media.ImageSource; }
            set { this.SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Dependency property for Command Name
        /// </summary>
        public static readonly DependencyProperty CommandNameProperty = DependencyProperty.Register("CommandName", typeof(string), typeof(GALDALINImageButton));

        /// <summary>
        /// Gets or sets the Command Name
        /// </summary>
        public string CommandName
        {
            get { return this.GetValue(CommandNameProperty) as string; }
            set { this.SetValue(CommandNameProperty, value); }
        }

        /// <summary>
        /// Dependency property for Command Description
        /// </summary>
        public static readonly DependencyProperty CommandDescriptionProperty = DependencyProperty.Register("CommandDescription", typeof(string), typeof(GALDALINImageButton));

        /// <summary>
        /// Gets or sets the Command Description
        /// </summary>
        public string CommandDescription
        {
            get { return this.GetValue(CommandDescriptionProperty) as string; }
            set { this.SetValue(CommandDescriptionProperty, value); }
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // There is no finalizer in this class, so this call only matters for a derived class
            // that adds one.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Primary Dispose Method.
        /// </summary>
        /// <param name="disposing">True if Dispose was called by the users code, false if it was called by the destructor.</param>
        protected  virtual void Dispose(bool disposing)
        {
            // Only managed state is released here. Clearing Command, bindings, resources and Style
            // detaches the button from shared commands and dictionaries; there is no finalizer, so
            // disposing false does nothing.
            if (disposing)
            {
                this.Command = null;
                this.CommandTarget = null;
                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;
            }
        }

        #endregion
    }
}
