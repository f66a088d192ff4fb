using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Windows.Editors;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// GALDALINMaskedEditor class.
    /// </summary>
    [Localizability(LocalizationCategory.Text)]
    public class GALDALINMaskedEditor : Infragistics.Windows.Editors.XamMaskedEditor, IDisposable
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINMaskedEditor"/> class.
        /// </summary>
        public GALDALINMaskedEditor()
        {                       
        }

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look for a theme style keyed to GALDALINMaskedEditor
        /// instead of XamMaskedEditor. If no such style is defined, the editor gets no template.
        /// </summary>
        static GALDALINMaskedEditor()
        {
            //This OverrideMetadata call tells the system that this element wants to provide
            //a style that is different than its base class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINMaskedEditor), new FrameworkPropertyMetadata(typeof(GALDALINMaskedEditor)));
        }
        #endregion
        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Primary Dispose Method.
        /// </summary>
        /// <param name="disposing">True if Dispose was called by the users code, false if it was called by the destructor.</param>
        protected virtual void Dispose(bool disposing)
        {
            // This clears bindings, resources and Style so the editor releases shared
            // dictionaries. Nothing is done when disposing is false.
            if (disposing)
            {
                base.CommandBindings.Clear();
                base.Resources.MergedDictionaries.Clear();
                base.Resources.Clear();
                base.Style = null;
            }
        }

        #endregion
    }
}
