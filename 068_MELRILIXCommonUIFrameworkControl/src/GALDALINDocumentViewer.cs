/*
 * Defines a DocumentViewer subclass that takes its default template from a style keyed by its own
 * type and, when disposed, detaches its command bindings, resources and style.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class GALDALINDocumentViewer : DocumentViewer, IDisposable
    {
        static GALDALINDocumentViewer()
        {
            // Points default-style lookup at this type instead of DocumentViewer, so the look
            // comes from a style keyed by GALDALINDocumentViewer.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINDocumentViewer), new FrameworkPropertyMetadata(typeof(GALDALINDocumentViewer)));
        }

        #region Constructors

        /// <summary>
        ///    for Maintain OOB
        /// </summary>
        public GALDALINDocumentViewer()
        {
        }
        #endregion Constructors

        #region IDisposable

        /// <summary>
        /// Release the resources held by the control
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs only on the explicit Dispose path; a call with false does nothing.
            if (disposing)
            {
                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;
                
            }
        }
        #endregion IDisposable
    }
}
