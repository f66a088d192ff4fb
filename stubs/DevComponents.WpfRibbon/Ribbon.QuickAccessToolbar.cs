// Stands in for more of DevComponents.WpfRibbon (DevComponents WPF ribbon), as the ribbon classes of the common WPF
// controls (068) call it: the quick access toolbar of the ribbon (adding, removing, its events and placement), the
// minimized state, the application menu, the selected tab, and the images, role and command of ribbon buttons.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevComponents.WpfRibbon
{
    public enum eButtonRole { Default, TabGroupHeader }

    public enum eButtonPartVisibility { Default, Image, Text, ImageAndText }

    public partial class Ribbon
    {
        public static readonly RoutedEvent BeforeAddToQatEvent = EventManager.RegisterRoutedEvent(
            "BeforeAddToQat", RoutingStrategy.Bubble, typeof(QatOperationAddEventHandler), typeof(Ribbon));

        public static readonly RoutedEvent AfterAddToQatEvent = EventManager.RegisterRoutedEvent(
            "AfterAddToQat", RoutingStrategy.Bubble, typeof(QatOperationAddEventHandler), typeof(Ribbon));

        public static readonly RoutedEvent BeforeRemoveFromQatEvent = EventManager.RegisterRoutedEvent(
            "BeforeRemoveFromQat", RoutingStrategy.Bubble, typeof(QatOperationEventHandler), typeof(Ribbon));

        public static readonly RoutedEvent AfterRemoveFromQatEvent = EventManager.RegisterRoutedEvent(
            "AfterRemoveFromQat", RoutingStrategy.Bubble, typeof(QatOperationEventHandler), typeof(Ribbon));

        public static readonly RoutedEvent BeforeCustomizeQatDialogEvent = EventManager.RegisterRoutedEvent(
            "BeforeCustomizeQatDialog", RoutingStrategy.Bubble, typeof(QatDialogEventHandler), typeof(Ribbon));

        public static readonly DependencyProperty IsMinimizedProperty = DependencyProperty.Register(
            "IsMinimized", typeof(bool), typeof(Ribbon), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsQuickAccessToolbarBelowProperty = DependencyProperty.Register(
            "IsQuickAccessToolbarBelow", typeof(bool), typeof(Ribbon), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty QuickAccessToolbarProperty = DependencyProperty.Register(
            "QuickAccessToolbar", typeof(Qat), typeof(Ribbon), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ApplicationMenuProperty = DependencyProperty.Register(
            "ApplicationMenu", typeof(ApplicationMenu), typeof(Ribbon), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(Ribbon), new FrameworkPropertyMetadata(null));

        public event QatOperationAddEventHandler BeforeAddToQat
        {
            add { AddHandler(BeforeAddToQatEvent, value); }
            remove { RemoveHandler(BeforeAddToQatEvent, value); }
        }

        public event QatOperationAddEventHandler AfterAddToQat
        {
            add { AddHandler(AfterAddToQatEvent, value); }
            remove { RemoveHandler(AfterAddToQatEvent, value); }
        }

        public event QatOperationEventHandler BeforeRemoveFromQat
        {
            add { AddHandler(BeforeRemoveFromQatEvent, value); }
            remove { RemoveHandler(BeforeRemoveFromQatEvent, value); }
        }

        public event QatOperationEventHandler AfterRemoveFromQat
        {
            add { AddHandler(AfterRemoveFromQatEvent, value); }
            remove { RemoveHandler(AfterRemoveFromQatEvent, value); }
        }

        public event QatDialogEventHandler BeforeCustomizeQatDialog
        {
            add { AddHandler(BeforeCustomizeQatDialogEvent, value); }
            remove { RemoveHandler(BeforeCustomizeQatDialogEvent, value); }
        }

        public bool IsMinimized
        {
            get { return (bool)GetValue(IsMinimizedProperty); }
            set { SetValue(IsMinimizedProperty, value); }
        }

        public bool IsQuickAccessToolbarBelow
        {
            get { return (bool)GetValue(IsQuickAccessToolbarBelowProperty); }
            set { SetValue(IsQuickAccessToolbarBelowProperty, value); }
        }

        public Qat QuickAccessToolbar
        {
            get { return (Qat)GetValue(QuickAccessToolbarProperty); }
            set { SetValue(QuickAccessToolbarProperty, value); }
        }

        public ApplicationMenu ApplicationMenu
        {
            get { return (ApplicationMenu)GetValue(ApplicationMenuProperty); }
            set { SetValue(ApplicationMenuProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool AutoExpand { get; set; }

        public bool AutoHideRibbonContent { get; set; }

        public bool IsRibbonMenuOpen { get; set; }

        /// <summary>Raises BeforeAddToQat and, unless a handler cancels, AfterAddToQat (no copy of the element is made here).</summary>
        public void AddToQat(object element)
        {
            if (element == null || QuickAccessToolbar == null)
                return;
            QatOperationAddEventArgs before = new QatOperationAddEventArgs(BeforeAddToQatEvent, element, null);
            RaiseEvent(before);
            if (before.Cancel)
                return;
            RaiseEvent(new QatOperationAddEventArgs(AfterAddToQatEvent, element, null));
        }

        /// <summary>Removes the element from the quick access toolbar unless a BeforeRemoveFromQat handler cancels.</summary>
        public void RemoveFromQat(object element)
        {
            if (element == null || QuickAccessToolbar == null)
                return;
            QatOperationEventArgs before = new QatOperationEventArgs(BeforeRemoveFromQatEvent, element);
            RaiseEvent(before);
            if (before.Cancel)
                return;
            QuickAccessToolbar.Items.Remove(element);
            RaiseEvent(new QatOperationEventArgs(AfterRemoveFromQatEvent, element));
        }
    }

    public partial class ButtonDropDown
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(ButtonDropDown), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(
            "IsPopupOpen", typeof(bool), typeof(ButtonDropDown), new FrameworkPropertyMetadata(false));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }

        public Image Image { get; set; }

        public string ImageSmallSource { get; set; }

        public eButtonPartVisibility PartVisibility { get; set; }

        public eButtonRole Role { get; set; }
    }

    public partial class RibbonBar
    {
        public Image CollapsedImage { get; set; }
    }

    public partial class RibbonTab
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            "IsSelected", typeof(bool), typeof(RibbonTab), new FrameworkPropertyMetadata(false));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>The panel holding the tab's ribbon bars.</summary>
        public object Content { get; set; }
    }

    public partial class QatCustomizeButton : ButtonDropDown
    {
    }
}
