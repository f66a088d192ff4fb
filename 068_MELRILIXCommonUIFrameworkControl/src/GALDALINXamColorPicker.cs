using System;
using Infragistics.Controls.Editors;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
	/// Galdalin Xam ColorPicker.
	/// </summary>
    public class GALDALINXamColorPicker : XamColorPicker,IDisposable
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINXamColorPicker"/> class.
        /// </summary>
        public GALDALINXamColorPicker()
            : base()
        {
        }
        #endregion Constructor

        #region Protected virtual Dispose method
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed cleanup runs only on an explicit Dispose; bindings, resources and style are
            // cleared so they drop their references.
            if (disposing)
            {
                base.CommandBindings.Clear();
                base.Resources.MergedDictionaries.Clear();
                base.Resources.Clear();
                base.Style = null;
            }
        }
        #endregion Protected virtual Dispose method

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members
    }
}
