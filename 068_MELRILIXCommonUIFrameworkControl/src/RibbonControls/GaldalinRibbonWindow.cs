/*
 * Ribbon window that exposes a bubbling F10 routed event, strips one particular menu item from the
 * context menus of certain ribbon elements, and reports itself for analytics. The creation time is
 * captured as the instance is built; on close, the elapsed time since then is passed with the
 * window to AxcessCommonWindowBase.PublishAnalytics before the base close handling runs. By
 * default the analytics members give the full type name as the view ID and null for both settings,
 * and derived windows can override them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevComponents.WpfRibbon;
using System.Windows.Controls;
using MELRILIX.CommonUIFramework.Controls.RibbonControls;
using Melrilix.Galdalin.ResourceLibrary;
using MELRILIX.CommonUIFramework.Controls.Dialogs;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <summary>
    /// Creates a Window compatible with the Ribbon.
    /// </summary>
    /// <exclude/>
    public class GaldalinRibbonWindow : RibbonWindow, IAnalyticsSupportedView
    {
        #region Events

        #region F10 functionality

        /// <summary>
        /// Defining the F10 pressed event
        /// </summary>
        public static readonly RoutedEvent F10PressedEvent =
            EventManager.RegisterRoutedEvent("OnF10PressedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GaldalinRibbonWindow));

        /// <summary>
        /// Creating Add and Remove Handlers for the F10PressedEvent 
        /// </summary>
        public event RoutedEventHandler OnF10PressedEvent
        {
            // Handlers run when F10PressedEvent is raised on this window or bubbles up to it from
            // a child element.
            add { AddHandler(F10PressedEvent, value); }
            remove { RemoveHandler(F10PressedEvent, value); }
        }
       
        #endregion

        #endregion

        /// <summary>
        /// Set once by the field initializer as the instance is constructed; OnClosed subtracts it
        /// from the close time, so a window opened at 10:00:00 and closed at 10:05:30 reports a
        /// duration of 5 minutes 30 seconds.
        /// </summary>
        readonly DateTime _timeWindowCreated = DateTime.Now;
        /// <summary>
        /// Assigned only in OnClosed.
        /// </summary>
        DateTime _timeWindowClose;

        public GaldalinRibbonWindow()
        {
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            // The base handler runs first; the removals below then act on the menu the source
            // element holds.
            base.OnContextMenuOpening(e);

            // All three checks need the exact type, so subclasses are not affected.
            if (e.Source.GetType() == typeof(HeaderedContentControl) && ((HeaderedContentControl)e.Source).ContextMenu != null)
            {
                // Each MenuItem whose header text equals CommonMessages.GaldalinCustom276 is
                // removed from the source's own context menu; entries that are not MenuItems, such
                // as separators, are left in place.
                for (int menuItemIndex = 0; menuItemIndex < ((HeaderedContentControl)e.Source).ContextMenu.Items.Count; ++menuItemIndex)
                {
                    if (((HeaderedContentControl)e.Source).ContextMenu.Items[menuItemIndex] is MenuItem)
                    {
                        MenuItem menuItem = ((HeaderedContentControl)e.Source).ContextMenu.Items[menuItemIndex] as MenuItem;
                        // Comparison uses the header's ToString text, so a non-string header
                        // matches only if its string form equals the message.
                        if (menuItem.Header.ToString() == CommonMessages.GaldalinCustom276)
                        {
                            ((HeaderedContentControl)e.Source).ContextMenu.Items.Remove(menuItem);
                        }
                    }
                }

            }
            if (e.Source.GetType() == typeof(ButtonDropDown) && ((ButtonDropDown)e.Source).ContextMenu != null)
            {
                for (int menuItemIndex = 0; menuItemIndex < ((ButtonDropDown)e.Source).ContextMenu.Items.Count; ++menuItemIndex)
                {
                    if (((ButtonDropDown)e.Source).ContextMenu.Items[menuItemIndex] is MenuItem)
                    {
                        MenuItem menuItem = ((ButtonDropDown)e.Source).ContextMenu.Items[menuItemIndex] as MenuItem;
                        if (menuItem.Header.ToString() == CommonMessages.GaldalinCustom276)
                        {
                            ((ButtonDropDown)e.Source).ContextMenu.Items.Remove(menuItem);
                        }
                    }
                }
            }

            // A GaldalinRibbonBar source, for example, fails this exact-type test and keeps the
            // item.
            if (e.Source.GetType() == typeof(RibbonBar) && ((RibbonBar)e.Source).ContextMenu != null)
            {
                for (int menuItemIndex = 0; menuItemIndex < ((RibbonBar)e.Source).ContextMenu.Items.Count; ++menuItemIndex)
                {
                    if (((RibbonBar)e.Source).ContextMenu.Items[menuItemIndex] is MenuItem)
                    {
                        MenuItem menuItem = ((RibbonBar)e.Source).ContextMenu.Items[menuItemIndex] as MenuItem;
                        if (menuItem.Header.ToString() == CommonMessages.GaldalinCustom276)
                        {
                            ((RibbonBar)e.Source).ContextMenu.Items.Remove(menuItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the namespace-qualified runtime type name, so each derived window reports its
        /// own ID without overriding this method.
        /// </summary>
        public virtual string GetViewID()
        {
            return this.GetType().FullName;
        }

        /// <summary>
        /// The base window supplies no value here; derived windows override this and the next
        /// method to report settings.
        /// </summary>
        public virtual string GetSingleValueSettingForAnalytics()
        {
            return null;
        }

        public virtual Dictionary<string, string> GetMultiValueSettingsForAnalytics()
        {
            return null;
        }

        /// <summary>
        /// Explicit interface member that hands analytics the window's own DialogResult property.
        /// </summary>
        bool? IAnalyticsSupportedView.DialogResult
        {
            get { return DialogResult; }
        }

        protected override void OnClosed(EventArgs e)
        {
            _timeWindowClose = DateTime.Now;
            // Analytics are published before base.OnClosed runs.
            AxcessCommonWindowBase.PublishAnalytics(this, _timeWindowClose - _timeWindowCreated);

            base.OnClosed(e);
        }
    }
}
