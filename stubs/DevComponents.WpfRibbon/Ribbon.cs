// Stands in for DevComponents.WpfRibbon (DevComponents WPF ribbon): the ribbon, its window, buttons, panels and
// galleries, as plain WPF controls that the product's own ribbon classes derive from. Draws nothing of its own.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevComponents.WpfRibbon
{
    public partial class Ribbon : ItemsControl
    {
        public static readonly DependencyProperty KeyTipProperty = DependencyProperty.RegisterAttached(
            "KeyTip", typeof(string), typeof(Ribbon), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsCustomizableProperty = DependencyProperty.RegisterAttached(
            "IsCustomizable", typeof(bool), typeof(Ribbon), new FrameworkPropertyMetadata(true));

        public static string GetKeyTip(DependencyObject element)
        {
            return (string)element.GetValue(KeyTipProperty);
        }

        public static void SetKeyTip(DependencyObject element, string value)
        {
            element.SetValue(KeyTipProperty, value);
        }

        public static bool GetIsCustomizable(DependencyObject element)
        {
            return (bool)element.GetValue(IsCustomizableProperty);
        }

        public static void SetIsCustomizable(DependencyObject element, bool value)
        {
            element.SetValue(IsCustomizableProperty, value);
        }
    }

    public partial class RibbonWindow : Window
    {
    }

    public partial class AdvWindow : Window
    {
    }

    public partial class ButtonEx : Button
    {
    }

    public partial class ButtonDropDown : HeaderedItemsControl
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ButtonDropDown));

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        /// <summary>Raises the Click event.</summary>
        protected virtual void OnClick()
        {
            RaiseEvent(new RoutedEventArgs(ClickEvent, this));
        }
    }

    public partial class ApplicationMenu : ItemsControl
    {
        protected virtual void OnPopupOpened(RoutedEventArgs e)
        {
        }
    }

    public partial class Qat : ItemsControl
    {
    }

    public partial class RibbonTab : HeaderedItemsControl
    {
    }

    public partial class RibbonBar : HeaderedItemsControl
    {
    }

    public partial class RibbonBarPanel : StackPanel
    {
    }

    public partial class RibbonTabPanel : StackPanel
    {
    }

    public partial class RibbonContentPanel : StackPanel
    {
    }

    public partial class ButtonPanel : StackPanel
    {
    }

    public partial class GroupPanel : StackPanel
    {
    }

    public partial class TitlePanel : StackPanel
    {
    }

    public partial class RibbonBorder : Border
    {
    }

    public partial class ButtonBorder : Border
    {
    }

    public partial class RibbonBackgroundChrome : Decorator
    {
    }

    public partial class BasePopupControl : ContentControl
    {
    }

    public partial class SuperToolTip : ToolTip
    {
    }

    public partial class ContextGroup : DependencyObject
    {
    }

    public partial class ContextGroupCollection : ObservableCollection<ContextGroup>
    {
    }

    public partial class Gallery : ItemsControl
    {
    }

    public partial class GalleryScrollViewer : ScrollViewer
    {
    }

    public partial class GalleryWrapPanel : WrapPanel
    {
    }

    public partial class CollapsedRibbonBarButton : ToggleButton
    {
    }

    public partial class CollapsedRibbonBarControl : ContentControl
    {
    }

    public partial class CollapsedRibbonBarPanel : StackPanel
    {
    }

    public partial class NavigationPane : ItemsControl
    {
    }

    public partial class NavigationPaneCustomizeButton : Button
    {
    }

    public partial class NavigationPanePanel : StackPanel
    {
    }

    public partial class NavigationPaneSplitter : Thumb
    {
    }

    public partial class PaneItem : HeaderedContentControl
    {
    }
}
