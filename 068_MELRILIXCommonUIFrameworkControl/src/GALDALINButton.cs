#region File Header

/********************************************************************************************
 * CREATION DATE     : 10/08/3014 11:32:52 AM
 * DESCRIPTION       : This is the cs file for the PFXdropdown button controls.
 * EXTERNAL DEPENDANCY:
 * ******************************************************************************************
 * Name of the File  : GALDALINButton.cs
 * Version No 	     : 16.2
 * CHANGE LOG        : None
 * ******************************************************************************************/

#endregion File Header

using System.Windows;
using MELRILIX.CommonUIFramework.Controls.Buttons;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Define GALDALINButton
    /// </summary>
    public class GALDALINButton : AxcessCommonButtonBase, System.IDisposable
    {
        #region Constructor

        /// <summary>
        /// Initializes the <see cref="GALDALINButton"/> class. 
        /// </summary>
        static GALDALINButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINButton), new FrameworkPropertyMetadata(typeof(GALDALINButton)));
            // The empty-string default means InplaceErrorMessage reads as empty rather than null
            // until it is set.
            InplaceErrorMessageProperty = DependencyProperty.Register("InplaceErrorMessage", typeof(string), typeof(GALDALINButton), new FrameworkPropertyMetadata(""));
            // With no metadata, ShowInplaceError defaults to false.
            ShowInplaceErrorProperty = DependencyProperty.Register("ShowInplaceError", typeof(bool), typeof(GALDALINButton));
        }

        #endregion

        #region Properties

        /// <summary>
        /// InplaceErrorProperty
        /// </summary>
        public static readonly DependencyProperty InplaceErrorMessageProperty;

        /// <summary>
        /// ShowInplaceErrorProperty
        /// </summary>
        public static readonly DependencyProperty ShowInplaceErrorProperty;

        /// <summary>
        /// Gets or sets the error message.
        /// 
        /// </summary>
        /// <value>The error message.</value>
        public string InplaceErrorMessage
        {
            get { return (string)GetValue(InplaceErrorMessageProperty); }
            set { SetValue(InplaceErrorMessageProperty, value); }
        }

        /// <summary>
        /// Get Or Set ShowError.
        /// </summary>
        public bool ShowInplaceError
        {
            get
            {
                 return (bool)GetValue(ShowInplaceErrorProperty); 
            }
            set
            { 
                SetValue(ShowInplaceErrorProperty, value);
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            // The finalizer call is suppressed because Dispose(true) has already done all the
            // cleanup this class performs.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The cleanup detaches command bindings, resources and the style, so the button
                // loses its templated look and must not be shown again after Dispose.
                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;
            }
        }

        #endregion
    }
}
