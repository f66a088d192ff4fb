using System;
using System.Collections.Generic;
using System.Windows;
using ELDETEC.Axcess.Analytics;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// This class implements an attached properties that can be placed on UI
    /// controls to control the reporting of controls to the analytics service
    /// </summary>
    public class Analytics
    {
        /// <summary>
        /// The IsEnabled property which determines if an element should be tracked.
        /// When set to null or it is not set, the value will be automatically determined at run-time
        /// </summary>
        public static DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached(
                "IsEnabled",
                typeof(bool?),
                typeof(Analytics),
                new PropertyMetadata(null));

        /// <summary>
        /// The Title property which customizes the title of the element that gets reported
        /// </summary>
        public static DependencyProperty TitleProperty =
            DependencyProperty.RegisterAttached(
                "Title",
                typeof(string),
                typeof(Analytics),
                new PropertyMetadata(null));

        /// <summary>
        /// The Metadata property which gets saved into the analytics data store associated with the title property
        /// </summary>
        public static DependencyProperty MetadataProperty = 
            DependencyProperty.RegisterAttached(
                "Metadata",
                typeof(string),
                typeof(Analytics),
                new PropertyMetadata(null));

        /// <summary>
        /// The NumLevelsToTraverseForViewID property which allows you to modify
        /// the depth of elements in the visual tree that will get reported
        /// upon publishing an event
        /// </summary>
        public static DependencyProperty NumLevelsToTraverseForViewIDProperty =
            DependencyProperty.RegisterAttached(
                "NumLevelsToTraverseForViewID",
                typeof(int),
                typeof(Analytics),
                new PropertyMetadata(0));

        /// <summary>
        /// This is a helper method to directly set an element's IsEnabled property
        /// </summary>
        public static void SetIsEnabled(UIElement obj, bool? value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        /// <summary>
        /// This is a helper method to directly get an element's IsEnabled property
        /// </summary>
        public static bool? GetIsEnabled(UIElement obj)
        {
            return (bool?)obj.GetValue(IsEnabledProperty);
        }

        /// <summary>
        /// This is a helper method to directly set an element's Title property
        /// </summary>
        public static void SetTitle(UIElement obj, string value)
        {
            obj.SetValue(TitleProperty, value);
        }

        /// <summary>
        /// This is a helper method to directly get an element's Title property
        /// </summary>
        public static string GetTitle(UIElement obj)
        {
            return (string)obj.GetValue(TitleProperty);
        }

        /// <summary>
        /// This is a helper method to directly set an element's Metadata property
        /// </summary>
        public static void SetMetadata(UIElement obj, string value)
        {
            obj.SetValue(MetadataProperty, value);
        }

        /// <summary>
        /// This is a helper method to directly get an element's Metadata property
        /// </summary>
        public static string GetMetadata(UIElement obj)
        {
            return (string)obj.GetValue(MetadataProperty);
        }

        /// <summary>
        /// This is a helper method to directly set an element's NumLevelsToTraverseForViewID property
        /// </summary>
        public static void SetNumLevelsToTraverseForViewID(UIElement obj, int value)
        {
            obj.SetValue(NumLevelsToTraverseForViewIDProperty, value);
        }

        /// <summary>
        /// This is a helper method to directly get an element's NumLevelsToTraverseForViewID property
        /// </summary>
        public static int GetNumLevelsToTraverseForViewID(UIElement obj)
        {
            return (int)obj.GetValue(NumLevelsToTraverseForViewIDProperty);
        }

        /// <summary>
        /// Publish's an event for the specified UI element.  The view id is gleaned from the element
        /// and its parent elements. The title comes from the Title attached property
        /// or, if that is not set, from the piece of text that is passed in. The Title, Metadata and IsEnabled attached properties
        /// can be set on the visual element from the XAML side and this method will automatically
        /// check against those properties and use them if they are set.
        /// </summary>
        /// <typeparam name="T">The type of the visual element that you are trying to publish from</typeparam>
        /// <param name="currentElement">The current visual element that you are trying to publish from</param>
        /// <param name="contentOrHeader">The content or the header of the visual element that you are trying to publish from</param>
        /// <param name="autoRemoveAccessKey">if set to <c>true</c> [automatic remove access key].</param>
        /// <param name="forceEnabled">if set to <c>true</c> [force enabled].</param>
        /// <returns>True if successful, false otherwise</returns>
        public static bool PublishAnalytics<T>(T currentElement, object contentOrHeader, bool autoRemoveAccessKey = true, bool forceEnabled = false) where T : FrameworkElement
        {
            // Only an exception whose message is empty propagates to the caller; any other failure
            // is swallowed and reported as false.
            try
            {
                // Enablement rule: if IsEnabled is unset (null), the element is tracked only when
                // it has a non-blank Title. An explicit IsEnabled value wins over that, and
                // forceEnabled overrides a false result.
                string currentElementTitle = GetTitle(currentElement);
                bool? isEnabled = GetIsEnabled(currentElement);
                bool enabled;
                if (!isEnabled.HasValue)
                    enabled = !string.IsNullOrWhiteSpace(currentElementTitle);
                else
                    enabled = isEnabled.Value;

                enabled = enabled || forceEnabled;
                if (!enabled)
                    return false;

                // The view ID always starts with the window's full type name when the element is
                // hosted in a window.
                Window currentWindow = Window.GetWindow(currentElement);
                var list = new List<string>();
                if (currentWindow != null)
                    list.Add(currentWindow.GetType().FullName);
                // The default of 0 means no ancestors are added, so the view ID is just the window
                // type name plus the element name.
                int numLevelsToTraverse = GetNumLevelsToTraverseForViewID(currentElement);
                FrameworkElement iterativeTest = (FrameworkElement)currentElement;
                while (true)
                {
                    // This walks the logical Parent chain, not the visual tree. It stops at the
                    // Window or at the first parent that is not a FrameworkElement, and keeps
                    // walking after the level budget is used up.
                    iterativeTest = iterativeTest.Parent as FrameworkElement;
                    if (iterativeTest == null || iterativeTest is Window)
                        break;


                    // Ancestors are appended nearest first. Example: window MyApp.MainWindow,
                    // element named SaveButton, levels 2, parents StackPanel then Grid gives
                    // "MyApp.MainWindow.StackPanel.Grid.SaveButton".
                    if (numLevelsToTraverse > 0)  // if 0, we skip this the automatic traverse because the user wants to do it manually
                    {
                        list.Add(iterativeTest.GetType().Name);
                        numLevelsToTraverse--;
                    }
                }
                //Finally add the current element that was clicked on and then join the result to set the viewID
                list.Add(string.IsNullOrWhiteSpace(currentElement.Name) ? currentElement.GetType().Name : currentElement.Name);
                var viewID = string.Join(".", list);
                if (string.IsNullOrWhiteSpace(viewID)) // no need to publish to the analytics service since viewId will not be valid
                    return false;

                var actualTitle = currentElementTitle;
                // The content or header is used as the title only when the Title property is
                // blank.
                if (string.IsNullOrWhiteSpace(actualTitle) && contentOrHeader != null)
                {
                    actualTitle = contentOrHeader.ToString();
                    // Every underscore is removed, not just the access-key marker: "_Save" becomes
                    // "Save" and "My_File" becomes "MyFile".
                    actualTitle = (!string.IsNullOrWhiteSpace(actualTitle)
                        && autoRemoveAccessKey) ? actualTitle.Replace("_", string.Empty) : actualTitle;
                }

                string currentElementMetadata = GetMetadata(currentElement);
                var dataItems = new Dictionary<string, string>();
                // Title and Options are sent only when non-blank. OwnerType is always sent and
                // comes from T, not the runtime type, so AxcessCommonCheckBox reports "CheckBox".
                if (!string.IsNullOrWhiteSpace(actualTitle))
                    dataItems["Title"] = actualTitle;
                if (!string.IsNullOrWhiteSpace(currentElementMetadata))
                    dataItems["Options"] = currentElementMetadata;
                dataItems["OwnerType"] = typeof(T).Name;

                // The result of PublishAsync is not inspected, so true only means this call
                // returned without throwing.
                AnalyticsProvider.PublishAsync(viewID, dataItems, false);
                return true;
            }
            catch (Exception e)
            {
                if (e.Message == string.Empty)
                    throw;
                return false;
            }
        }
    }
}
