/*
 * Declares a ToolBarTray subclass and a ToolBar subclass whose static constructors point the
 * default style key at their own types. Each therefore takes its default style by its own type
 * rather than by the base class. The tray also implements IDisposable.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class GALDALINToolBarTray : ToolBarTray, IDisposable
    {
        static GALDALINToolBarTray()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINToolBarTray), new FrameworkPropertyMetadata(typeof(GALDALINToolBarTray)));
        }

        public GALDALINToolBarTray()
        {
             
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When called with true, clears the tray's command bindings, merged and local resources,
        /// and style; called with false, it does nothing.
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

    public class GALDALINToolBar : ToolBar
    {
        static GALDALINToolBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINToolBar), new FrameworkPropertyMetadata(typeof(GALDALINToolBar)));
        }
    }
    

}
