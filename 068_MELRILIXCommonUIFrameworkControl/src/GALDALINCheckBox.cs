using System;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls
{
    [Localizability(LocalizationCategory.CheckBox)]
    public class GALDALINCheckBox : AxcessCommonCheckBox, IDisposable
    {
        static GALDALINCheckBox()
        {
            // Points the default style lookup at GALDALINCheckBox, so a theme style keyed on this type
            // is used instead of the base control's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINCheckBox), new FrameworkPropertyMetadata(typeof(GALDALINCheckBox)));
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GALDALINCheckBox()
        {
  
        }

        /// <summary>Disposes Resources</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears bindings, resources and style only when disposing is true; the finalizer path
        /// does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;
            }
        }
    }
}
