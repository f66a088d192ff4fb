/*
 * Extends the DevComponents Ribbon with Quick Access Toolbar (QAT) handling, context-menu
 * management, command catalogues for a customize dialog, and persistence through a
 * GaldalinRibbonPartInfo instance. When a ribbon button is added to the toolbar, the original and
 * the copy are flattened into matching lists, and a pair of property-change notifiers per original
 * pushes later Visibility and IsEnabled changes on to copies with the same Name. Context menus are
 * matched by display header text in several places. The right-button handler rewrites the
 * library's placeholder headers to these texts, the state refresh shows or hides entries by them,
 * and the click handlers dispatch on them. Setting ShowCustomizeQATDialog, or opening the dialog,
 * walks the ribbon tree to rebuild the tab, ribbon-command, application-menu and all-command lists
 * that the dialog uses. Persistence serializes or restores the part-info object as XML, and
 * failures are swallowed rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevComponents.WpfRibbon;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Windows;
using MELRILIX.CommonUIFramework.WeakEvents;

using MELRILIX.CommonUIFramework.Controls.QuickAccessToolbar;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <summary>
    /// This class is created for the sake for Persistence. It holds a GaldalinRibbonPartInfo object in it so the GaldaLinRibbon 
    /// will have a persitence ability without really implementing IPersistRibbonState
    /// </summary>
    public class GaldalinRibbon : DevComponents.WpfRibbon.Ribbon
    {
        #region Custom Events

        /// <summary>
        /// Bubbling routed event registered under the name "OnCustomizeQATHelpEvent"; it is raised
        /// from the ribbon itself whenever the customize dialog reports a help request.
        /// </summary>
        public static readonly RoutedEvent CustomizeQATHelpEvent = EventManager.RegisterRoutedEvent("OnCustomizeQATHelpEvent", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(GaldalinRibbon));

        /// <summary>
        /// CLR wrapper over the routed event, so handlers can be attached with += in code or in
        /// XAML.
        /// </summary>
        public event RoutedEventHandler OnCustomizeQATHelpEvent
        {
            add { AddHandler(CustomizeQATHelpEvent, value); }
            remove { RemoveHandler(CustomizeQATHelpEvent, value); }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Put in front of the button header to form the title sent to analytics; for a header
        /// "Print", the title is "QAT:Print".
        /// </summary>
        private const string QATTitleAnalyticsPrefix = "QAT:";
        /// <summary>
        /// Created in the constructor before any handler is attached, because the default-command
        /// setup, the minimize and placement toggles and persistence all read or write it.
        /// </summary>
        private GaldalinRibbonPartInfo _galdalinRibbonPartInfo;
        /// <summary>
        /// Button whose context menu was last opened by the right-button handler; menuItem_Click
        /// acts on this button, so it must be set before a menu entry is clicked.
        /// </summary>
        private ButtonDropDown _menuButton;
        //  This is to get the Top left corner button to right click option
        private ButtonDropDown _rightClickedRibbonElement;
        /// <summary>
        /// Button that last raised ContextMenuOpening; ProcessGroupPanelHit adds it to the toolbar
        /// when a whole group panel is the add target.
        /// </summary>
        private ButtonDropDown _contextButton;
        /// <summary>
        /// Keeps the notifiers that pass state changes of ribbon originals on to their toolbar copies.
        /// </summary>
        private List<PropertyChangeNotifier> _qatNotifiers = new List<PropertyChangeNotifier>();
        /// <summary>
        /// Sticky-notes button, treated specially: it is added to the default commands, listed
        /// among commands not in the ribbon, and hidden instead of removed when taken off the
        /// toolbar.
        /// </summary>
        private object stickyNotesCommand;
        /// <summary>
        /// Stays null until DefaultCommands is first set, and the setter appends rather than
        /// replaces.
        /// </summary>
        private List<object> defaultCommands;
        private List<CommandItem> otherModuleCommands;
        /// <summary>
        /// Appended to AllCommands by PopulateAllCommands, after the ribbon and application-menu
        /// commands.
        /// </summary>
        private List<ButtonDropDown> otherModuleQATButtons;
        /// <summary>
        /// Backing value for ShowCustomizeQATDialog; it decides whether the customize dialog can be
        /// opened from the menus and from "More Commands...".
        /// </summary>
        private bool showCustomizeQATDialog;
        /// <summary>
        /// Rebuilt by GetRibbonTabsFromRibbon, which leaves only visible tabs with a string header.
        /// </summary>
        private List<object> ribbonTabs = new List<object>();
        /// <summary>
        /// Used as the dialog title only when it is not null; otherwise the dialog keeps its own
        /// title.
        /// </summary>
        private string customizeQATDialogTitle;
        private List<object> managerCommands = new List<object>();
        private List<object> commandsNotInRibbon = new List<object>();
        private List<object> allCommands = new List<object>();
        private string ribbonName;

        #endregion

        #region Public Properties

        public List<object> RibbonTabs
        {
            get { return ribbonTabs; }
            set { ribbonTabs = value; }
        }

        public List<object> ManagerCommands
        {
            get { return managerCommands; }
            set { managerCommands = value; }
        }

        public List<object> CommandsNotInRibbon
        {
            get { return commandsNotInRibbon; }
            set { commandsNotInRibbon = value; }
        }

        public List<object> AllCommands
        {
            get { return allCommands; }
            set { allCommands = value; }
        }

        public object StickyNotesCommand
        {
            set { stickyNotesCommand = value; }
            get { return stickyNotesCommand; }
        }

        /// <summary>
        /// The setter appends the given items to the existing list instead of replacing it, so
        /// setting it twice with [A] and then [B] leaves [A, B]. A null list is created on the
        /// first set.
        /// </summary>
        public List<object> DefaultCommands
        {
            set {
                // Lazy creation lets AddToDefaultCommands start with "DefaultCommands = new
                // List<object>()", which only creates the empty list.
                if (defaultCommands == null)
                    defaultCommands = new List<object>();
                
                defaultCommands.AddRange(value); 
            }
            get { return defaultCommands; }
        }

        public List<CommandItem> OtherModuleCommands
        {
            set
            {
                otherModuleCommands = value;
            }
            get
            {
                return otherModuleCommands;
            }
        }

        /// <summary>
        /// List of QAT buttons from other modules. This is in GaldalinRibbon so GaldalinRibbon doesn't need to depend on other assemblies.
        /// </summary>
        public List<ButtonDropDown> OtherModuleQATButtons
        {
            set
            {
                otherModuleQATButtons = value;
            }
            get
            {
                return otherModuleQATButtons;
            }

        }

        /// <summary>
        /// Each set first makes sure the default commands are present, then sets the dialog hook,
        /// then rebuilds the tab and ribbon-command lists. Setting the value to the same thing
        /// again repeats all of this work.
        /// </summary>
        public bool ShowCustomizeQATDialog
        {
            set 
            {
                // Must come before the rest: it reads _galdalinRibbonPartInfo and the toolbar, and
                // it only inserts entries that are not yet present, so setting this property
                // several times does not duplicate them.
                AddToDefaultCommands();

                showCustomizeQATDialog = value; 
                // Removing a delegate that was never added is a no-op, so "-=" followed by "+="
                // leaves exactly one subscription however many times true is set.
                if (showCustomizeQATDialog)
                {
                    // unsubscribe so there is not more than one 'subscriber'
                    BeforeCustomizeQatDialog -= new QatDialogEventHandler(GaldalinRibbon_BeforeCustomizeQatDialog);
                    // and attach back
                    BeforeCustomizeQatDialog += new QatDialogEventHandler(GaldalinRibbon_BeforeCustomizeQatDialog);
                }
                else
                {
                    // unsubscribe so there is not more than one 'subscriber'
                    BeforeCustomizeQatDialog -= new QatDialogEventHandler(GaldalinRibbon_BeforeCustomizeQatDialog);
                }

                // Set ribbon tabs here
                GetRibbonTabsFromRibbon();
                // GetAllRibbonItemsFromRibbon calls GetRibbonTabsFromRibbon again and then fills
                // ManagerCommands from every visible tab.
                GetAllRibbonItemsFromRibbon();
                // The returned list is not kept here; the call runs after ManagerCommands is
                // filled, because it skips application-menu items that match those commands.
                GetAllItemsFromApplicationMenu();
            }
            get { return showCustomizeQATDialog; }
        }

        /// <summary>
        /// Write-only; the value is read only when the customize dialog is shown.
        /// </summary>
        public string CustomizeQATDialogTitle
        {
            set { customizeQATDialogTitle = value; }
        }

        public string RibbonName
        {
            get { return ribbonName; }
            set { ribbonName = value; }
        }

        #endregion

        #region Default Commands

        /// <summary>
        /// Puts the built-in commands at the front of DefaultCommands in a fixed order: Dashboard,
        /// Quick Print, sticky notes, then the control-wrapped command that is found by name.
        /// Entries already present are skipped, and insertIndex moves only on an insert. For
        /// example, with [X, Quick Print] the result is [Dashboard, X, Quick Print] when only
        /// Dashboard is missing.
        /// </summary>
        private void AddToDefaultCommands()
        {
            if (DefaultCommands == null)
                DefaultCommands = new List<object>();

            // Counts the entries inserted so far, so each new default lands right after the ones
            // added before it and ahead of any commands that were already in the list.
            int insertIndex = 0;
            if (GetDefaultCommandIndex("Dashboard") == -1)
            {
                DefaultCommands.Insert(insertIndex++, _galdalinRibbonPartInfo.GetItemFromQAT("Dashboard", "Dashboard"));
            }

            if (GetDefaultCommandIndex("Quick Print") == -1)
            {
                DefaultCommands.Insert(insertIndex++, _galdalinRibbonPartInfo.GetItemFromQAT("Quick Print", "Quick Print"));
            }

            // Sticky notes is checked by its string header against the defaults, but the inserted
            // item is the toolbar entry looked up by the button's Name.
            if (stickyNotesCommand != null && stickyNotesCommand is ButtonDropDown)
            {
                ButtonDropDown stickyNotes = stickyNotesCommand as ButtonDropDown;
                if (stickyNotes.Header is string && GetDefaultCommandIndex(stickyNotes.Header.ToString()) == -1)
                {
                    DefaultCommands.Insert(insertIndex++, GetItemFromQAT(stickyNotes.Name));
                }
            }

            // This entry is looked up by the Name of the control inside its wrapper rather than by
            // header, and it is inserted only when the lookup finds something.
            if (GetDefaultCommandIndexByName("IntelliConnect") == -1)
            {
                object intelliConnect = _galdalinRibbonPartInfo.GetItemFromQAT("IntelliConnect", "IntelliConnect");
                if (intelliConnect != null)
                {
                    DefaultCommands.Insert(insertIndex++, intelliConnect);
                }
            }
        }

        /// <summary>
        /// Returns the position of the first ButtonDropDown whose header text equals the argument
        /// exactly (case and access-key underscores count), or -1 when there is no match or the
        /// list is still null.
        /// </summary>
        private int GetDefaultCommandIndex(string header)
        {
            int index = -1;
            if (defaultCommands != null)
            {
                // Header.ToString() is called on each ButtonDropDown, so a button with a null
                // header in the defaults would throw here.
                index = defaultCommands.FindIndex(c => c is ButtonDropDown && ((ButtonDropDown)c).Header.ToString().Equals(header));
            }
            return index;
        }

        /// <summary>
        /// Like GetDefaultCommandIndex, but it matches only entries of the wrapper control type and
        /// compares the Name of the inner control it holds; wrappers with no inner control never
        /// match.
        /// </summary>
        private int GetDefaultCommandIndexByName(string name)
        {
            int index = -1;
            if (defaultCommands != null)
            {
                index = defaultCommands.FindIndex(c =>
                {
                    IntelliConnectControl.IntelliConnectControl control = c as IntelliConnectControl.IntelliConnectControl;
                    if (control != null && control.IntelliConnect != null)
                    {
                        return ((FrameworkElement)control.IntelliConnect).Name.ToString().Equals(name);
                    }
                    return false;
                });
            }
            return index;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// 	Default constructor to initialize the Ribbon
        /// </summary>
        public GaldalinRibbon()
        {
            // The part info gets a back-reference to this ribbon, and it must exist before any
            // event below can fire.
            _galdalinRibbonPartInfo = new GaldalinRibbonPartInfo(this);

            // Double-click toggles minimize on tabs, and the right and left button-up handlers
            // drive the custom context-menu and toolbar behaviour.
            this.PreviewMouseDoubleClick += new MouseButtonEventHandler(GaldalinRibbon_PreviewMouseDoubleClick);
            this.ContextMenuOpening += new ContextMenuEventHandler(GaldalinRibbon_ContextMenuOpening);
            this.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GaldalinRibbon_PreviewMouseLeftButtonUp);
            this.PreviewMouseRightButtonUp += new MouseButtonEventHandler(GaldalinRibbon_PreviewMouseRightButtonUp);
            // Toolbar hooks: after-add wires state tracking to the copy, before-add redirects
            // group-panel adds, before-remove keeps sticky notes from being removed, and
            // after-remove does nothing.
            AfterAddToQat += new QatOperationAddEventHandler(GaldalinRibbon_AfterAddToQat);
            AfterRemoveFromQat += new QatOperationEventHandler(GaldalinRibbon_AfterRemoveFromQat);
            BeforeAddToQat += new QatOperationAddEventHandler(GaldalinRibbon_BeforeAddToQat);
            BeforeRemoveFromQat += new QatOperationEventHandler(GaldalinRibbon_BeforeRemoveFromQat);
        }


        #endregion

        #region Quick Access Toolbar Event Handlers

        /// <summary>
        /// Called after an element has been added to the Quick Access Toolbar.
        /// </summary>
        /// <param name="sender">
        /// The Ribbon instance.
        /// </param> 
        /// <param name="e">
        /// Specifies the QatOperationEventArgs instance containing the event data.
        /// </param>
        private void GaldalinRibbon_AfterAddToQat(object sender, QatOperationAddEventArgs e)
        {
            // Stops early when the event data, the copy or the original source is missing; in
            // those cases no notifiers are created and the copy keeps whatever state the library
            // gave it.
            if (e == null)
                return;

            List<object> originalRibList = null;

            List<object> copiedRibList = null;
            FrameworkElement originalItem;
            // A direct cast: the library's copy must be a ButtonDropDown, or this throws
            // InvalidCastException.
            ButtonDropDown copiedItem = (ButtonDropDown)e.ItemCopy;
            if (copiedItem == null)
                return;
            //  check if it is from Other Hosted CommandItems
            if (_galdalinRibbonPartInfo.GetItemFromOtherModuleCommands(copiedItem.Name) != null)
            {
                //  we do not want duplicate implementation of the Commands. Instead let the other module have the implmentation
                copiedItem.Command = null;
            }
            // GetChildItems adds only ButtonDropDown instances, so both flattened lists hold
            // buttons in depth-first order: a parent, then its children.
            copiedRibList = this.GetChildItems(copiedItem, copiedRibList);

            originalItem = (FrameworkElement)e.OriginalSource;
            if (originalItem == null)
                return;

            // The original is flattened in the same order, so entry i of each list refers to the
            // same logical button.
            originalRibList = this.GetChildItems(originalItem as UIElement, originalRibList);

            // The copy's Tag records the Name of the original's parent dropdown, when it has one.
            if (originalItem.Parent is ButtonDropDown)
                copiedItem.Tag = ((ButtonDropDown)originalItem.Parent).Name;

            // A whole RibbonBar is copied as a single dropdown, so the copy takes the bar's Name.
            if (e.OriginalSource is RibbonBar)
            {
                copiedItem.Name = originalItem.Name;
                // Flattening a RibbonBar skips the bar itself, while the copy list starts with the
                // copy dropdown. Dropping index 0 lines the two lists up: bar items [A, B] against
                // copy [Copy, A', B'] becomes [A', B'].
                copiedRibList.RemoveAt(0);
            }

            // The pairing only runs when both lists have the same length; otherwise the copy gets
            // no notifiers and no state copied from the original.
            if (originalRibList != null && copiedRibList != null && originalRibList.Count == copiedRibList.Count)
            {
                for (int i = 0; i < originalRibList.Count; i++)
                {
                    // Two notifiers per original watch Visibility and IsEnabled;
                    // OnVisibleEnabledChanged then looks up every toolbar copy with the same Name
                    // and updates it.
                    _qatNotifiers.Add(new PropertyChangeNotifier(originalRibList[i] as FrameworkElement, ButtonDropDown.VisibilityProperty, OnVisibleEnabledChanged));
                    _qatNotifiers.Add(new PropertyChangeNotifier(originalRibList[i] as FrameworkElement, ButtonDropDown.IsEnabledProperty, OnVisibleEnabledChanged));
                    // Keeps the tooltip of the copy visible while the copy is disabled.
                    ToolTipService.SetShowOnDisabled(copiedRibList[i] as ButtonDropDown, true);

                    (copiedRibList[i] as ButtonDropDown).IsEnabled = (originalRibList[i] as ButtonDropDown).IsEnabled;
                    (copiedRibList[i] as ButtonDropDown).Visibility = (originalRibList[i] as ButtonDropDown).Visibility;
                    // Applied after the copy of IsEnabled, so the fixed default commands stay
                    // enabled on the toolbar even when their ribbon original is disabled.
                    if (IsAlwaysEnabledOnQat(copiedRibList[i] as ButtonDropDown))
                    {
                        (copiedRibList[i] as ButtonDropDown).IsEnabled = true;
                    }
                    // Index 0 is skipped, so the top-level copy keeps its own key tip, and only
                    // the nested copies take the key tip of their original.
                    if (i > 0)
                    {
                        Ribbon.SetKeyTip(copiedRibList[i] as ButtonDropDown, Ribbon.GetKeyTip(originalRibList[i] as ButtonDropDown));
                    }
                    // An original without its own tooltip but with a TextBlock header lends that
                    // TextBlock's tooltip to the copy.
                    if ((originalRibList[i] as ButtonDropDown).ToolTip == null && (originalRibList[i] as ButtonDropDown).Header is TextBlock)
                    {
                        TextBlock block = (TextBlock)(originalRibList[i] as ButtonDropDown).Header;
                        (copiedRibList[i] as ButtonDropDown).ToolTip = block.ToolTip;
                    }
                }
            }

        }

        /// <summary>
        /// Called by the notifiers with the ribbon original as sender; other sender types are
        /// ignored.
        /// </summary>
        private void OnVisibleEnabledChanged(object sender, EventArgs e)
        {
            if (sender != null && sender is ButtonDropDown)
                ChangeVisibilityStatus((ButtonDropDown)sender);
           
        }

        /// <summary>
        /// Tells whether a toolbar copy is one of the default commands (Dashboard, Quick Print,
        /// Sticky Notes, IntelliConnect) that stay enabled even when their ribbon original is
        /// disabled. Only a copy with a string header qualifies.
        /// </summary>
        private static bool IsAlwaysEnabledOnQat(ButtonDropDown button)
        {
            // The Name check is reached only for a string header, and both header and name are
            // trimmed, so " Dashboard " still counts.
            if (!(button.Header is string))
                return false;
            string header = button.Header.ToString().Trim();
            return header.Equals("Dashboard") ||
                   header.Equals("Quick Print") ||
                   header.Equals("Sticky Notes") ||
                   button.Name.Trim().Equals("IntelliConnect");
        }

        /// <summary>
        /// Recursively flattens a control into RibbonCommands, depth-first, and returns the list
        /// (it is created when null). A ButtonDropDown adds itself and then its items; GroupPanel
        /// and ButtonPanel recurse into their children; a RibbonBar adds its flattened items but
        /// not itself; other types add nothing. For dropdown A holding B (which holds D) and then
        /// C, the result is [A, B, D, C].
        /// </summary>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification="TODO: Review suppression.")]
        public List<object> GetChildItems(UIElement control, List<object> RibbonCommands)
        {
           // Callers pass null to start a new list; the recursive calls share the same list, so
           // every level appends to it.
           if (RibbonCommands == null)
                RibbonCommands = new List<object>();

           // Items that are not UIElements arrive here as null and match no branch, so they add
           // nothing.
           if (control is ButtonDropDown)
            {
                var cntrl = control as ButtonDropDown;
                RibbonCommands.Add(control);

                if (cntrl.Items != null && !cntrl.Items.IsEmpty)
                {
                    for (int i = 0; i < cntrl.Items.Count; i++)
                        GetChildItems(cntrl.Items[i] as UIElement, RibbonCommands);
                }
            }
            else if (control is GroupPanel)
            {
                var cntrl = control as GroupPanel;
                if (cntrl != null)
                {
                    foreach (UIElement element in cntrl.Children)
                    {
                        GetChildItems(element, RibbonCommands);
                    }
                }
            }
            else if (control is ButtonPanel)
            {
                var cntrl = control as ButtonPanel;
                if (cntrl != null)
                {
                    foreach (UIElement element in cntrl.Children)
                    {
                        GetChildItems(element, RibbonCommands);
                    }
                }
            }
            else if (control is RibbonBar)
            {
                var cntrl = control as RibbonBar;
                // Each bar item is flattened into its own list and then appended, which gives the
                // same order as passing RibbonCommands down directly.
                if (cntrl.Items != null && cntrl.Items.Count > 0)
                {
                    for (int i = 0; i < cntrl.Items.Count; i++)
                    {
                        List<object> list = null;
                        list = GetChildItems(cntrl.Items[i] as UIElement, list);
                        if (list != null && list.Count > 0)
                            RibbonCommands.AddRange(list);
                    }
                }
            }
            // Returns the list it was given when one was passed, so callers may also ignore the
            // return value.
            return RibbonCommands;
        }

        /// <summary>
        /// Called when [context menu opening].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.ContextMenuEventArgs"/> instance containing the event data.</param>
        void GaldalinRibbon_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Refreshes which entries of the element's context menu are enabled and visible just
            // before the menu is shown.
            if (e.Source is FrameworkElement)
            {
                FrameworkElement elem = (FrameworkElement)e.Source;
                EnableDisableContextMenuItems(elem);
            }

            // Remembered so that a later add of the whole group panel can be turned into an add of
            // this button.
            if (e.Source is ButtonDropDown)
            {
                _contextButton = e.Source as ButtonDropDown;
            }
        }

        /// <summary>
        /// Only used when the click landed on a text run: for a ButtonDropDown with value true, the
        /// "Add to Quick Access Toolbar" entry is disabled and collapsed. With value false this
        /// does nothing.
        /// </summary>
        private void EnableDisableContextMenuItems(FrameworkElement control, bool value)
        {
            if (value)
            {
                if (control is ButtonDropDown)
                {
                    for (int i = 0; i < control.ContextMenu.Items.Count; i++)
                    {
                        if (control.ContextMenu.Items[i] is MenuItem)
                        {
                            string header = ((MenuItem)control.ContextMenu.Items[i]).Header.ToString();
                            if (header == "_Add to Quick Access Toolbar")
                            {
                                ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets every context-menu entry for this element from the current state. Entries are found
        /// by their display header, so these strings must match the headers set in
        /// GaldalinRibbon_PreviewMouseRightButtonUp exactly.
        /// </summary>
        private void EnableDisableContextMenuItems(FrameworkElement control)
        {
            // Elements without a context menu, or with an empty one, are left untouched.
            if (control.ContextMenu != null && control.ContextMenu.Items != null && control.ContextMenu.Items.Count > 0)
            {
                //  disable all these feature if QAT is not present
                if (QuickAccessToolbar == null)
                {
                    // Without a toolbar only the minimize and maximize entries stay available;
                    // every other item in the menu is disabled and collapsed. The foreach casts
                    // each item to Control.
                    foreach (Control item in control.ContextMenu.Items)
                    {
                        if (item is MenuItem)
                        {
                            // The minimize and maximize headers are the display texts set in
                            // GaldalinRibbon_PreviewMouseRightButtonUp, not the library
                            // placeholders.
                            if (((MenuItem)item).Header.ToString().Equals("Mi_nimize the Ribbon") || ((MenuItem)item).Header.ToString().Equals("_Maximize the Ribbon"))
                            {
                                item.IsEnabled = true;
                                item.Visibility = Visibility.Visible;
                                continue;
                            }
                        }
                        item.IsEnabled = false;
                        item.Visibility = Visibility.Collapsed;
                    }
                }
                else 
                {

                    // Each Control entry is first reset to enabled and visible, so an entry whose
                    // header matches none of the cases below stays shown.
                    for (int i = 0; i < control.ContextMenu.Items.Count; i++)
                    {
                        Control item = control.ContextMenu.Items[i] as Control;
                        if (item != null)
                        {
                            item.IsEnabled = true;
                            item.Visibility = Visibility.Visible;
                        }

                        if (control.ContextMenu.Items[i] is MenuItem)
                        {
                            switch (((MenuItem)control.ContextMenu.Items[i]).Header.ToString())
                            {
                                case "_Add to Quick Access Toolbar":
                                    {
                                        // Add is offered only while the element is not on the
                                        // toolbar. IsElementPresentOnQat also returns true for
                                        // non-customizable elements, so for those Add is hidden.
                                        if (!IsElementPresentOnQat(control))
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = true;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                                        }
                                        break;
                                    }
                                case "_Remove from Quick Access Toolbar":
                                    {
                                        if (IsElementPresentOnQat(control))
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = true;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                                        }
                                        break;
                                    }
                                case "_Customize Quick Access Toolbar...":
                                    {
                                        // When the dialog is turned off, the customize entry stays
                                        // visible but disabled, unlike the other entries, which
                                        // collapse.
                                        if (ShowCustomizeQATDialog)
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = true;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Visible;
                                        }
                                        break;
                                    }
                                case "Mi_nimize the Ribbon":
                                    {
                                        if (!IsMinimized)
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = true;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                                        }
                                        break;
                                    }
                                case "_Maximize the Ribbon":
                                    {
                                        if (IsMinimized)
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = true;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                                        }
                                        break;
                                    }
                                case "_Show Quick Access Toolbar Below the Ribbon":
                                    {
                                        if (!IsQuickAccessToolbarBelow)
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = true;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                                        }
                                        break;
                                    }
                                case "_Show Quick Access Toolbar Above the Ribbon":
                                    {
                                        if (IsQuickAccessToolbarBelow)
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = true;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                                        }
                                        break;
                                    }
                            }
                        }
                    }

                    // A second pass for a disabled ribbon button that is already on the toolbar.
                    // It always hides Add and offers Remove, whatever the first pass decided.
                    if (!control.IsEnabled && control is ButtonDropDown && IsElementPresentOnQat(control))
                    {
                        // A null ancestor means the control sits in the ribbon itself, not inside
                        // the toolbar.
                        var rOwner = Infragistics.Windows.Utilities.GetAncestorFromType(control, typeof(Qat), true);
                        if (rOwner == null)
                        {
                            for (int i = 0; i < control.ContextMenu.Items.Count; i++)
                            {
                                if (control.ContextMenu.Items[i] is MenuItem)
                                {
                                switch (((MenuItem)control.ContextMenu.Items[i]).Header.ToString())
                                {
                                    case "_Add to Quick Access Toolbar":
                                        ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                        ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                                        break;
                                    case "_Remove from Quick Access Toolbar":
                                            // The button is recorded so that
                                            // GaldalinRibbonRemoveFromQatMenuItem_Click knows
                                            // which toolbar entry to remove.
                                            _rightClickedRibbonElement = control as ButtonDropDown;
                                            ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = true;
                                            ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Visible;
                                            ((MenuItem)control.ContextMenu.Items[i]).Click += new RoutedEventHandler(GaldalinRibbonRemoveFromQatMenuItem_Click);
                                            
                                            //  This is an ugly way of doing it, Devcomponents made the RoutedEditor event inside class so we can not
                                            //  remove the method. This may have a side effect, since this is executed 
                                            //  each and everytime

                                        break;
                                    }
                                    
                                }
                            }
                        } 

                    }

                    // Tabs cannot be put on the toolbar, so a tab's menu loses Add, Remove and
                    // Customize and keeps the minimize and placement entries.
                    if (control is RibbonTab)
                    {
                        for (int i = 0; i < control.ContextMenu.Items.Count; i++)
                        {
                            if (control.ContextMenu.Items[i] is MenuItem)
                            {
                                switch (((MenuItem)control.ContextMenu.Items[i]).Header.ToString())
                                {
                                    case "_Add to Quick Access Toolbar":
                                        ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                        ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                                        break;
                                    case "_Remove from Quick Access Toolbar":
                                        ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                        ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                                        break;
                                    case "_Customize Quick Access Toolbar...":
                                        ((MenuItem)control.ContextMenu.Items[i]).IsEnabled = false;
                                        ((MenuItem)control.ContextMenu.Items[i]).Visibility = Visibility.Collapsed;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies Visibility and IsEnabled from a ribbon button onto every toolbar entry whose
        /// flattened tree holds a button with the same Name, looking through nested dropdowns. It
        /// returns true when at least one copy was updated. A sender that is not a ButtonDropDown,
        /// or a missing toolbar, returns false.
        /// </summary>
        public bool ChangeVisibilityStatus(object sender)
        {
            bool success = false;
            ButtonDropDown control = null;
            if (sender is ButtonDropDown)
            {
                 control = (ButtonDropDown)sender;
            }
            
            if (control != null && QuickAccessToolbar != null)
            {
                // A direct cast: when a toolbar is present, it must be a GaldalinRibbonQat, or
                // this throws InvalidCastException.
                GaldalinRibbonQat galdalinQAT = (GaldalinRibbonQat)QuickAccessToolbar;
                for (int i = 0; i < galdalinQAT.Items.Count; i++)
                {
                    // The library's customize button at the end of the toolbar is not a copy of
                    // any ribbon button, so it is skipped.
                    if (!(galdalinQAT.Items[i] is QatCustomizeButton))
                    {
                        if (galdalinQAT.Items[i] is ButtonDropDown)
                        {
                            ButtonDropDown btn = galdalinQAT.Items[i] as ButtonDropDown;
                            List<object> btnchildren = null;
                            btnchildren = GetChildItems(btn, btnchildren);
                            if (btnchildren != null)
                            {
                                // Within one toolbar entry only the first name match is updated,
                                // but the loop goes on, so matches under several toolbar entries
                                // are all updated.
                                ButtonDropDown result = btnchildren.OfType<ButtonDropDown>().FirstOrDefault(x => x.Name == control.Name);
                                if (result != null)
                                {
                                    success = true;
                                    result.Visibility = control.Visibility;
                                    result.IsEnabled = control.IsEnabled;
                                    // The default commands stay enabled on the toolbar, as in GaldalinRibbon_AfterAddToQat.
                                    if (IsAlwaysEnabledOnQat(result))
                                        result.IsEnabled = true;
                                    if (control.ToolTip == null && control.Header is TextBlock)
                                    {
                                        TextBlock block = (TextBlock)control.Header;
                                        result.ToolTip = block.ToolTip;
                                    }
                                    
                                }
                            }
                        }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Returns the first top-level toolbar ButtonDropDown with a non-null header whose Name
        /// equals name; nested items are not searched. Returns null when there is no match or the
        /// toolbar is not a GaldalinRibbonQat.
        /// </summary>
        public object GetItemFromQAT(string name)
        {
            GaldalinRibbonQat qat = QuickAccessToolbar as GaldalinRibbonQat;
            Object returnValue = null;
            if (qat != null)
            {
                foreach (var qatItem in qat.Items)
                {
                    ButtonDropDown item = qatItem as ButtonDropDown;
                    // name must not be null once a candidate button is reached, because Equals is
                    // called on it.
                    if (item != null && item.Header != null && name.Equals(item.Name.ToString()))
                    {
                        returnValue = qatItem;
                        break;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Same match rule as GetItemFromQAT, but it returns the position in the toolbar's Items,
        /// which counts non-button items too; -1 when nothing matches.
        /// </summary>
        public int GetItemIndexFromQAT(string name)
        {
            int returnValue = -1;
            GaldalinRibbonQat qat = QuickAccessToolbar as GaldalinRibbonQat;
            if (qat != null)
            {
                for (int i = 0; i < qat.Items.Count; i++)
                {
                    if (qat.Items[i] is ButtonDropDown)
                    {
                        ButtonDropDown item = qat.Items[i] as ButtonDropDown;
                        if (item.Header != null && name.Equals(item.Name.ToString()))
                        {
                            returnValue = i;
                            break;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Depth-first search from element for the first tab, bar or button whose string header
        /// equals header exactly. It descends through the ribbon, the application menu, tab
        /// content, panels and bar items. The type checks are separate ifs, so when an element
        /// matches more than one of them, the later branch's result replaces the earlier one.
        /// </summary>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification="TODO: Review suppression.")]
        public object GetItemFromRibbonUsingHeader(string header ,UIElement element)
        {
            object returnValue = null;
            if (element is GaldalinRibbon)
            {
                foreach (var item in ((element as GaldalinRibbon).Items))
                {
                    returnValue = GetItemFromRibbonUsingHeader(header, item as UIElement);
                    if (returnValue != null)
                    {
                        break;
                    }
                }
            }
            if (element is DevComponents.WpfRibbon.ApplicationMenu)
            {
                foreach (var item in ((element as DevComponents.WpfRibbon.ApplicationMenu).Items))
                {
                    returnValue = GetItemFromRibbonUsingHeader(header, item as UIElement);
                    if (returnValue != null)
                    {
                        break;
                    }
                }
            }
            if (element is RibbonTab)
            {

                RibbonTab rt = element as RibbonTab;
                // A tab whose header matches is returned itself; otherwise only its content is
                // searched.
                if (rt.Header is string && rt.Header.ToString() == header)
                {
                    returnValue = element;
                }
                else
                {
                    returnValue = GetItemFromRibbonUsingHeader(header, rt.Content as UIElement);
                }
            }
            if (element is Panel)
            {
                foreach (var item in (element as Panel).Children)
                {
                    returnValue = GetItemFromRibbonUsingHeader(header, item as UIElement);
                    if (returnValue != null)
                    {
                        break;
                    }
                }
            }
            if (element is ButtonPanel)
            {
                foreach (var item in (element as ButtonPanel).Children)
                {
                    returnValue = GetItemFromRibbonUsingHeader(header, item as UIElement);
                    if (returnValue != null)
                    {
                        break;
                    }
                }
            }
            if (element is RibbonBarPanel)
            {
                foreach (var item in (element as RibbonBarPanel).Children)
                {
                    returnValue = GetItemFromRibbonUsingHeader(header, item as UIElement);
                    if (returnValue != null)
                    {
                        break;
                    }
                }
            }
            if (element is RibbonBar)
            {
                RibbonBar rb = element as RibbonBar;
                if (rb.Header is string && rb.Header.ToString() == header)
                {
                    returnValue = element;
                }
                else
                {
                    foreach (var item in (element as RibbonBar).Items)
                    {
                        returnValue = GetItemFromRibbonUsingHeader(header, item as UIElement);
                        if (returnValue != null)
                        {
                            break;
                        }
                    }
                }
            }
            if (element is ButtonDropDown)
            {
                ButtonDropDown result = element as ButtonDropDown;
                if (result.Header is string && result.Header.ToString() == header)
                {

                    returnValue = element;
                }
                else if (result.Items != null)
                {
                    ButtonDropDown temp = null;
                    List<object> children = null;
                    children = GetChildItems(result, children);
                    // The flattened list begins with the button itself, whose header has already
                    // failed to match, so in practice only descendants can match here.
                    for (int j = 0; j < children.Count; j++)
                    {
                        if (children[j] is ButtonDropDown)
                        {
                            temp = (ButtonDropDown)children[j];
                            // Equals(object) on the string matches only when the child's header is
                            // a string with the same text.
                            if (header != null && header != null && header.ToString().Equals(temp.Header))
                            {
                                returnValue = temp;
                                break;
                            }
                        }
                    }
                }
            }
            // Null when nothing under element matches.
            return returnValue;
        }

        /// <summary>
        /// Decides whether an element counts as already on the toolbar. It is true when the toolbar
        /// holds the element itself or when the element is not customizable. It is also true when a
        /// toolbar item of the same headered kind has the same header text, or, for other kinds,
        /// the same Name.
        /// </summary>
        private bool IsElementPresentOnQat(FrameworkElement elem)
        {
            FrameworkElement copyOfelem = elem;
            ItemsControl qat = QuickAccessToolbar as ItemsControl;
            if (elem != null && this != null && qat != null && qat.Items != null && qat.Items.Count > 0)
            {
                // The toolbar holds copies, so this direct containment check matches only when the
                // element itself is a toolbar item, such as a button right-clicked on the toolbar.
                if (qat.Items.Contains(elem))
                {
                   return true;
                }
            }
            // Non-customizable elements are reported as present, which hides Add in the menu
            // logic.
            if (!GetIsCustomizable(elem))
            {
                return true;
            }
            if (qat != null && qat.Items != null && qat.Items.Count > 0)
            {
                for (int i = 0; i < qat.Items.Count; i++)
                {
                    if (elem != null)
                    {
                        var fEle = qat.Items[i] as FrameworkElement;
                        if (fEle != null)
                        {
                            // When both are headered items controls (or both headered content
                            // controls), only the header text is compared, and a header mismatch
                            // does not fall back to Name. Two different buttons both headed
                            // "Print" therefore count as the same. The Name comparison applies
                            // only to pairs that are not of one of these two headered kinds.
                            if (fEle is HeaderedItemsControl && copyOfelem is HeaderedItemsControl)
                            {
                                if (fEle as HeaderedItemsControl != null && copyOfelem as HeaderedItemsControl != null
                                    && (fEle as HeaderedItemsControl).Header != null && (copyOfelem as HeaderedItemsControl).Header != null)
                                {
                                    if ((fEle as HeaderedItemsControl).Header.ToString() == (copyOfelem as HeaderedItemsControl).Header.ToString())
                                    {
                                        return true;
                                    }
                                }
                            }
                            else if (fEle is HeaderedContentControl && copyOfelem is HeaderedContentControl)
                            {
                                if (fEle as HeaderedContentControl != null && copyOfelem as HeaderedContentControl != null
                                    && (fEle as HeaderedContentControl).Header != null && (copyOfelem as HeaderedContentControl).Header != null)
                                {
                                    if ((fEle as HeaderedContentControl).Header.ToString() == (copyOfelem as HeaderedContentControl).Header.ToString())
                                    {
                                        return true;
                                    }
                                }
                            }
                            else if (fEle.Name.ToString() == copyOfelem.Name.ToString())
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region Mouse Events Handlers

        /// <summary>
        /// Occurs when a context menu is requested.
        /// </summary>
        /// <param name="sender">
        /// The Ribbon instance.
        /// </param>
        /// <param name="e">
        /// A MouseButtonEventArgs that contains data about the event.
        /// </param>
        /// <remarks>
        /// Context menu can be opened on every child item, not just only on the Ribbon bar.
        /// </remarks>
        private void GaldalinRibbon_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {

            // The library's shared context-menu resource is fetched and its placeholder headers
            // are rewritten into display texts, while the application menu still has no context
            // menu of its own. Every other handler in this class matches menu entries by these
            // display texts.
            if (this.ApplicationMenu != null && (this.ApplicationMenu as DevComponents.WpfRibbon.ApplicationMenu).ContextMenu == null)
            {
                
                // Looked up through the ComponentResourceKey that the DevComponents Ribbon type
                // defines for its toolbar context menu; when it is not found, the rewrite is
                // skipped.
                ContextMenu contextMenu = Application.Current.TryFindResource(new ComponentResourceKey(typeof(DevComponents.WpfRibbon.Ribbon), "QatCustomizeContextMenu")) as ContextMenu;
                if (contextMenu != null)
                {
                    foreach (var item in contextMenu.Items)
                    {
                        MenuItem mi = item as MenuItem;
                        if (mi != null)
                        {
                            // Headers that are already display texts match no case, so running
                            // this again changes nothing.
                            switch (mi.Header.ToString())
                            {
                                case "SystemAddToQatMenuItem":
                                    {
                                        mi.Header = "_Add to Quick Access Toolbar";
                                        break;
                                    }
                                case "SystemRemoveFromQatMenuItem":
                                    {
                                        mi.Header = "_Remove from Quick Access Toolbar";
                                        break;
                                    }
                                case "SystemCustomizeQatMenuItem":
                                    {
                                        mi.Header = "_Customize Quick Access Toolbar...";
                                        break;
                                    }
                                case "SystemQatChangePlacementName":
                                    {
                                        mi.Header = "_Show Quick Access Toolbar Below the Ribbon";
                                        break;
                                    }
                                case "SystemQatMinMaxRibbonMenuItem":
                                    {
                                        mi.Header = "Mi_nimize the Ribbon";
                                        break;
                                    }

                            }
                        }
                    }
                }
            }

            // A right-click on a tab-group header, on a nested dropdown item, or on the
            // application menu opens the custom menu here. The click handlers are wired, the
            // toggling headers are relabeled, and the event is marked handled.
            if (e.Source is ButtonDropDown)
            {
                _menuButton = e.Source as ButtonDropDown;

                //  Position : bottom:right Hit: Main-Level Tab
                //  Position : bottom:right Hit: Group-Level Tab

                if (_menuButton.Parent != null)
                {
                    // The Role and parent checks pick out buttons whose menu the library would not
                    // handle itself; other buttons fall through to the second block below.
                    if (_menuButton.Role == eButtonRole.TabGroupHeader || _menuButton.Parent is ButtonDropDown || _menuButton is GaldalinRibbonApplicationMenu)
                    {
                       
                        if (_menuButton.ContextMenu != null)
                        {
                            if (_menuButton.ContextMenu.Items != null && _menuButton.ContextMenu.Items.Count > 0)
                            {
                                for (int i = 0; i < _menuButton.ContextMenu.Items.Count; i++)
                                {
                                    if (_menuButton.ContextMenu.Items[i] is MenuItem)
                                    {
                                        MenuItem item = (MenuItem)_menuButton.ContextMenu.Items[i];
                                        // A Click handler is added each time the menu opens;
                                        // any earlier copy is removed first, so handlers
                                        // do not keep piling up across clicks.
                                        item.Click -= new RoutedEventHandler(menuItem_Click);
                                        item.Click += new RoutedEventHandler(menuItem_Click);
                                        // One menu entry serves both minimize and maximize; its
                                        // label follows the state kept in the part info, so the
                                        // click handler can dispatch on the label alone.
                                        if (item.Header.ToString().Equals("Mi_nimize the Ribbon") || item.Header.ToString().Equals("_Maximize the Ribbon"))
                                        {
                                            if (_galdalinRibbonPartInfo.IsMinimized)
                                                item.Header = "_Maximize the Ribbon";
                                            else
                                                item.Header = "Mi_nimize the Ribbon";
                                        }

                                        // Likewise, the placement entry always offers the opposite
                                        // of the current placement.
                                        if (item.Header.ToString().Equals("_Show Quick Access Toolbar Below the Ribbon")
                                            || item.Header.ToString().Equals("_Show Quick Access Toolbar Above the Ribbon"))
                                        {
                                            if (IsQuickAccessToolbarBelow)
                                                item.Header = "_Show Quick Access Toolbar Above the Ribbon";
                                            else
                                                item.Header = "_Show Quick Access Toolbar Below the Ribbon";
                                        }

                                        // Right-clicking on QAT buttons/dropdowns that are also in the ribbon should not display 'Remove from QAT'.
                                        //  We will not allow removal from the right click since removal can be done just by clicking on Customize QAT button.
                                        if (item.Header.ToString().Equals("_Remove from Quick Access Toolbar"))
                                        {
                                            item.Visibility = Visibility.Collapsed;
                                        }

                                        if (item.Header.ToString().Equals("_Add to Quick Access Toolbar"))
                                        {
                                            item.Visibility = Visibility.Visible;
                                        }

                                        if (item.Header.ToString().Equals("_Customize Quick Access Toolbar..."))
                                        {
                                            item.Visibility = Visibility.Visible;
                                        }
                                    }
                                }
                            }
                            // The header-based visibility set above is provisional; this call
                            // recomputes every entry it knows from the current ribbon and toolbar
                            // state.
                            if (e.Source is FrameworkElement)
                            {
                                FrameworkElement elem = (FrameworkElement)e.Source;
                                EnableDisableContextMenuItems(elem);
                            }
                            // When the click landed on a text run, Add is then hidden as well.
                            if (e.OriginalSource is System.Windows.Documents.Run)
                            {
                                FrameworkElement elem = (FrameworkElement)e.Source;
                                EnableDisableContextMenuItems(elem, true);
                            }

                            // Opening the menu directly and marking the event handled stops the
                            // usual context-menu opening for this click.
                            if (!_menuButton.ContextMenu.IsOpen)
                                _menuButton.ContextMenu.IsOpen = true;
                            e.Handled = true;

                        }
                    }
                }
            }

            // Runs for every right-clicked button, including ones handled above. Remove is offered
            // for a ribbon button that is on the toolbar but not inside it, and the button is
            // remembered for the remove handler.
            if (e.Source is ButtonDropDown)
            {
                _rightClickedRibbonElement = e.Source as ButtonDropDown;
                FrameworkElement dropdown1 = (FrameworkElement)e.Source;
                if (QuickAccessToolbar != null && dropdown1.ContextMenu != null && dropdown1.ContextMenu.Items != null && dropdown1.ContextMenu.Items.Count > 0)
                {
                    for (int i = 0; i < dropdown1.ContextMenu.Items.Count; i++)
                    {
                        if(dropdown1.ContextMenu.Items[i] is MenuItem) {
                            string header = ((MenuItem)dropdown1.ContextMenu.Items[i]).Header.ToString();

                            // The ancestor check excludes buttons inside the toolbar;
                            // IsElementPresentOnQat matches ribbon buttons with toolbar copies by
                            // header or Name.
                            if (header == "_Remove from Quick Access Toolbar" && IsElementPresentOnQat(dropdown1) &&
                                 Infragistics.Windows.Utilities.GetAncestorFromType(dropdown1, typeof(Qat), true) == null)
                            {
                                ((MenuItem)dropdown1.ContextMenu.Items[i]).Visibility = Visibility.Visible;
                                ((MenuItem)dropdown1.ContextMenu.Items[i]).IsEnabled = true;
                                //  This is an ugly way of doing it, Devcomponents made the RoutedEditor event inside class so we can not
                                //  remove the method. This may have a side effect, since this is executed 
                                //  each and everytime
                                ((MenuItem)dropdown1.ContextMenu.Items[i]).Click += new RoutedEventHandler(GaldalinRibbonRemoveFromQatMenuItem_Click);
                            }
                        }
                        
                    }
                }
                
            }
        }

        /// <summary>
        /// Runs when Remove is clicked on a ribbon button that has a toolbar copy. The handler
        /// detaches itself and removes the first top-level toolbar button whose Header is the same
        /// object as the right-clicked button's.
        /// </summary>
        private void GaldalinRibbonRemoveFromQatMenuItem_Click(object sender, RoutedEventArgs e)
        {
            
            MenuItem item = sender as MenuItem;
            if (item != null)
            {
                //  Executes this only one time
                //  This is an ugly way of doing it, Devcomponents made the RoutedEditor event inside class so we can not
                //  remove the method. This may have a side effect, since this is executed 
                //  each and everytime
                item.Click -= new RoutedEventHandler(GaldalinRibbonRemoveFromQatMenuItem_Click);
                // The same handler may be attached to other menu entries, so it acts only when the
                // clicked entry is Remove.
                if (item.Header.ToString().Equals("_Remove from Quick Access Toolbar"))
                {
                    //  If the right clicked item is one the buttons of ribbonbar or ribbonbarpannel remove it. 
                    if (_rightClickedRibbonElement != null && _rightClickedRibbonElement != null && IsElementPresentOnQat(_rightClickedRibbonElement))
                    {
                        if (QuickAccessToolbar != null && QuickAccessToolbar is GaldalinRibbonQat)
                        {
                            GaldalinRibbonQat qat = QuickAccessToolbar as GaldalinRibbonQat;
                            if (qat.Items != null && qat.Items.Count > 0)
                            {
                                ButtonDropDown btnQat = null;
                                for (int i = 0; i < qat.Items.Count; i++)
                                {
                                    // Header values are compared with == on object, which is
                                    // reference equality, so a copy whose header is a different
                                    // object with equal text does not match.
                                    if (qat.Items[i] is ButtonDropDown && (qat.Items[i] as ButtonDropDown).Header == _rightClickedRibbonElement.Header)
                                    {
                                        btnQat = qat.Items[i] as ButtonDropDown;
                                        break;
                                    }
                                }
                                if (btnQat != null)
                                {
                                    qat.Items.Remove(btnQat);
                                }
                            }
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// Called when [PF x_ ribbon_ preview mouse left button up].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void GaldalinRibbon_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            // Handles clicks on entries of the toolbar dropdown: "More Commands...", minimize or
            // maximize, and toolbar placement. Each one closes the parent popup, marks the event
            // handled and sends analytics. Clicks on toolbar buttons also send analytics.
            if (e.Source is ButtonDropDown)
            {
                ButtonDropDown dropDown = e.Source as ButtonDropDown;
                  if (dropDown != null && dropDown.Parent != null)
                {
                    //  Position : bottom:right Hit: Main-Level Tab
                    //  Position : bottom:right Hit: Group-Level Tab
                    if (dropDown.Role == eButtonRole.TabGroupHeader || dropDown.Parent is ButtonDropDown ||  _menuButton is GaldalinRibbonApplicationMenu)
                    {


                        if (dropDown.Header != null)
                        {
                           

                            // "More Commands..." opens the customize dialog only when
                            // ShowCustomizeQATDialog is true, but the popup is closed and
                            // analytics are sent either way.
                            if (dropDown.Header.ToString().Equals("_More Commands..."))
                            {
                                if (ShowCustomizeQATDialog)
                                    GaldalinRibbon_BeforeCustomizeQatDialog(null, null);
                                
                                // The parent is cast to ButtonDropDown; entries reached through
                                // the tab-group-header role must also have such a parent.
                                if (((ButtonDropDown)dropDown.Parent).IsPopupOpen)
                                    ((ButtonDropDown)dropDown.Parent).IsPopupOpen = false;
                            
                                e.Handled = true;
                                this.PublishAnalytics(dropDown);
                            }

                            // Flipping IsMinimized on the part info keeps the value that is
                            // persisted and the value shown in the labels the same.
                            if (dropDown.Header.ToString().Equals("Mi_nimize the Ribbon") || dropDown.Header.ToString().Equals("_Maximize the Ribbon"))
                            {
                                _galdalinRibbonPartInfo.IsMinimized = !_galdalinRibbonPartInfo.IsMinimized;
                                if (((ButtonDropDown)dropDown.Parent).IsPopupOpen)
                                    ((ButtonDropDown)dropDown.Parent).IsPopupOpen = false;
                                e.Handled = true;
                                this.PublishAnalytics(dropDown);
                            }

                            if (dropDown.Header.ToString().Equals("_Show Quick Access Toolbar Below the Ribbon") || dropDown.Header.ToString().Equals("_Show Quick Access Toolbar Above the Ribbon"))
                            {
                                _galdalinRibbonPartInfo.IsQuickAccessToolbarBelow = !_galdalinRibbonPartInfo.IsQuickAccessToolbarBelow;
                                if (((ButtonDropDown)dropDown.Parent).IsPopupOpen)
                                    ((ButtonDropDown)dropDown.Parent).IsPopupOpen = false;
                                e.Handled = true;
                                this.PublishAnalytics(dropDown);
                            }
                             
                        }
                    }

                    //  If the item from the Parent is GaldalinRibbonQat, then the user is on the QAT button
                    //  Header is Path - Up/down arrow we are not going to publish analytics
                    if (dropDown.Parent is GaldalinRibbonQat && !(dropDown.Header is System.Windows.Shapes.Path))
                    {
                        // Handle the QAT publish process when the mouse up event is handle by the GaldalinRibbon
                        this.PublishAnalytics(dropDown);
                    }
                }
            }
        }

        /// <summary>
        /// Called when [click event occurred on menu item].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void menuItem_Click(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself first, because the right-button handler attaches it
            // again each time the menu opens, and it dispatches on the clicked entry's display
            // header. It acts on _menuButton, so it does nothing unless a right-click has recorded
            // one.
            if (sender is MenuItem)
                (sender as MenuItem).Click -= menuItem_Click;
            
            // The same role and parent test as in the right-button handler, so only menus opened
            // there are handled.
            if (_menuButton != null && _menuButton.Parent != null)
            {
                if (_menuButton.Role == eButtonRole.TabGroupHeader || _menuButton.Parent is ButtonDropDown ||  _menuButton is GaldalinRibbonApplicationMenu)
                {

                    if (sender is MenuItem)
                    {
                        MenuItem menu = sender as MenuItem;
                        if (menu.Header.ToString().Equals("_Add to Quick Access Toolbar"))
                        {
                            AddToQat(_menuButton);
                        }

                        if (menu.Header.ToString().Equals("_Remove from Quick Access Toolbar"))
                        {
                            RemoveFromQat(_menuButton);
                        }

                        if (menu.Header.ToString().Equals("_Customize Quick Access Toolbar..."))
                        {
                            if (ShowCustomizeQATDialog)
                                GaldalinRibbon_BeforeCustomizeQatDialog(null, null);
                        }

                        // The label was chosen from the current state when the menu opened, so
                        // either label means toggle.
                        if (menu.Header.ToString().Equals("Mi_nimize the Ribbon") || menu.Header.ToString().Equals("_Maximize the Ribbon"))
                        {
                            _galdalinRibbonPartInfo.IsMinimized = !_galdalinRibbonPartInfo.IsMinimized;
                        }

                        if (menu.Header.ToString().Equals("_Show Quick Access Toolbar Below the Ribbon") || menu.Header.ToString().Equals("_Show Quick Access Toolbar Above the Ribbon"))
                        {
                            this._galdalinRibbonPartInfo.IsQuickAccessToolbarBelow = !_galdalinRibbonPartInfo.IsQuickAccessToolbarBelow;
                        }

                        e.Handled = true;
                    }


                }
                
            }
        }

        /// <summary>
        /// Double-clicking anywhere inside a tab toggles minimize on the ribbon.
        /// </summary>
        void GaldalinRibbon_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DependencyObject objFE = (DependencyObject)e.OriginalSource;
            // The walk starts at the parent of the original source, so a tab that is itself the
            // original source does not match. It ends when GetParent returns null, because null is
            // not a Visual. A non-visual source, such as a text element, skips the loop entirely.
            while ((objFE is Visual) || (objFE is System.Windows.Media.Media3D.Visual3D))
            {
                objFE = VisualTreeHelper.GetParent(objFE);
                if (objFE != null)
                {
                    // Only the nearest RibbonTab ancestor matters: once one is found, the toggle
                    // runs and the walk stops.
                    if (objFE as FrameworkElement is RibbonTab)
                    {
                        this.IsMinimized = !this.IsMinimized;
                        e.Handled = true;
                        break;
                    }
                }
            }
        }

        #endregion

        #region GaldalinRibbon Methods

        #region Helper Methods

        /// <summary>
        /// Removing the sticky-notes button from the toolbar is cancelled; the button is collapsed
        /// instead, so it stays among the toolbar items.
        /// </summary>
        private void GaldalinRibbon_BeforeRemoveFromQat(object sender, QatOperationEventArgs e)
        {
            ButtonDropDown item = null;
            if (e.OriginalSource is ButtonDropDown)
            {
                item = e.OriginalSource as ButtonDropDown;
                // Matched by Name against the stored sticky-notes button; other removals go ahead
                // as usual.
                if (stickyNotesCommand != null && stickyNotesCommand is ButtonDropDown)
                {
                    ButtonDropDown st = stickyNotesCommand as ButtonDropDown;
                    if (item.Name == st.Name)
                    {
                        item.Visibility = System.Windows.Visibility.Collapsed;
                        e.Cancel = true;
                        e.Handled = true;
                    }
                }

            }
        }

        /// <summary>
        /// Adds other than whole group panels go ahead unchanged. A group-panel add is cancelled
        /// and replaced by adding the button remembered from ContextMenuOpening.
        /// </summary>
        private void GaldalinRibbon_BeforeAddToQat(object sender, QatOperationAddEventArgs e)
        {
           if (!(e.OriginalSource is GroupPanel))
                return;
            
            // Runs before the cancel, and its own AddToQat call raises the toolbar add events
            // again, this time with a button as the source.
            ProcessGroupPanelHit(((GroupPanel)e.OriginalSource));
            // Invalidate Event
            e.Cancel = true;
        }

        /// <summary>
        /// The remembered button is added only when it is a direct child of the panel; otherwise
        /// nothing is added, and the cancelled panel add leaves the toolbar unchanged.
        /// </summary>
        private void ProcessGroupPanelHit(GroupPanel gp)
        {
            if (_contextButton != null) 
            {
                if (gp.Children.Contains(_contextButton))
                {
                    AddToQat(_contextButton as ButtonDropDown);
                }
            }
        }

        #endregion

        private void GaldalinRibbon_AfterRemoveFromQat(object sender, QatOperationEventArgs e)
        {
        }

        /// <summary>
        /// Also called directly with null arguments from the menu handlers; neither argument is
        /// read.
        /// </summary>
        private void GaldalinRibbon_BeforeCustomizeQatDialog(object sender, QatDialogEventArgs e)
        {
            QATDialog qatDialog = null;
            // The command lists are rebuilt right before the dialog is created, so the lists this
            // ribbon exposes reflect the current ribbon when the dialog receives it.
            PopulateAllCommands();
            // ShowDialog blocks until the dialog closes, and the using block then disposes it.
            using (qatDialog = new QATDialog(this))
            {
                qatDialog.OnHelpEvent += qatDialog_OnHelpEvent;
                // A null title leaves whatever title the dialog sets for itself.
                if (customizeQATDialogTitle != null)
                    qatDialog.Title = customizeQATDialogTitle;
                qatDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Rebuilds AllCommands as ribbon commands, then commands not in the ribbon, then the other
        /// modules' buttons. For example, ribbon [Bar, A], menu [M] and Dashboard present give
        /// [Bar, A, M, Dashboard] plus the sticky-notes and other-module entries.
        /// </summary>
        private void PopulateAllCommands()
        {
            // The lists are replaced, not cleared, so lists handed out earlier through the
            // properties keep their old contents.
            allCommands = new List<object>();
            commandsNotInRibbon = new List<object>();
            ManagerCommands = new List<object>();
            // Must run before the application-menu scan, which skips items that match
            // ManagerCommands.
            GetAllRibbonItemsFromRibbon();
            // Returns null when there is no GaldalinRibbonApplicationMenu, so the guard below
            // covers both null and empty.
            var result = GetAllItemsFromApplicationMenu();
            if (result != null && result.Count > 0)
                commandsNotInRibbon.AddRange(result);

            // Of the defaults, only Dashboard, sticky notes and the control-wrapped command are
            // listed as not in the ribbon; Quick Print is not added here.
            int index = GetDefaultCommandIndex("Dashboard");
            if (index > -1 && defaultCommands != null)
            {
                commandsNotInRibbon.Add(defaultCommands[index]);
            }

            if (stickyNotesCommand != null)
            {
                commandsNotInRibbon.Add(stickyNotesCommand);
            }

            int intelliConnectIndex = GetDefaultCommandIndexByName("IntelliConnect");
            if (intelliConnectIndex > -1 && defaultCommands != null)
            {
                commandsNotInRibbon.Add(defaultCommands[intelliConnectIndex]);
            }

            // The null checks cover lists that callers may have replaced through the public
            // setters.
            if (managerCommands != null)
                allCommands.AddRange(managerCommands);
            if (commandsNotInRibbon != null)
                allCommands.AddRange(commandsNotInRibbon);
            if (otherModuleQATButtons != null)
                allCommands.AddRange(otherModuleQATButtons);
        }

        /// <summary>
        /// Passes the dialog's help request on as this ribbon's bubbling routed event, raised from
        /// the ribbon itself.
        /// </summary>
        private void qatDialog_OnHelpEvent(object sender, RoutedEventArgs e)
        {
           RaiseEvent(new RoutedEventArgs(CustomizeQATHelpEvent, this)); 
        }

        /// <summary>
        /// Returns the part info as XML, or an empty string when serialization throws, so callers
        /// cannot tell a failure from empty data.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public string GetPersistenceRibbonData()
        {
            string result = string.Empty;
            try
            {
				result = Utility.XMLSerialize(_galdalinRibbonPartInfo, typeof(GaldalinRibbonPartInfo));
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Refreshes the part info's toolbar collection before returning it. The caller receives
        /// the ribbon's own instance, so changes made through it affect this ribbon.
        /// </summary>
        public GaldalinRibbonPartInfo GetPersistenceRibbonDataObject()
        {
            if (_galdalinRibbonPartInfo != null)
            {
                // Without this refresh the returned object could describe an earlier toolbar
                // layout.
                _galdalinRibbonPartInfo.populateQATCollection();
            }

            return _galdalinRibbonPartInfo;
        }

         /// <summary>
         /// Deserializes the XML and copies its values into the existing part info, which keeps its
         /// back-reference to this ribbon. Any exception is swallowed, so bad data does not reach
         /// the caller as an error.
         /// </summary>
         [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void SetPersistenceRibbonData(string data)
        {
            try
            {
                // The as cast yields null when the XML holds another type, and AssignValues then
                // receives null.
                GaldalinRibbonPartInfo tempRibbon = Utility.XMLDeSerialize(data, typeof(GaldalinRibbonPartInfo)) as GaldalinRibbonPartInfo;
                GaldalinRibbonPartInfo.AssignValues(_galdalinRibbonPartInfo, tempRibbon);
            }
            catch
            { }
        }

         /// <summary>
         /// Same as the string overload, but it copies from an object that is already built;
         /// exceptions are swallowed here as well.
         /// </summary>
         [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void SetPersistenceRibbonData(GaldalinRibbonPartInfo data)
        {
            try
            {
                GaldalinRibbonPartInfo.AssignValues(_galdalinRibbonPartInfo, data);
            }
            catch
            { }
        }

         /// <summary>
         /// Depth-first search for the first tab, bar, headered items control or button whose Name
         /// equals name, with the same traversal as GetItemFromRibbonUsingHeader. A ButtonDropDown
         /// whose own Name matches is returned at once; otherwise its flattened children are
         /// checked by Name. Returns null when nothing matches.
         /// </summary>
         [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification="TODO: Review suppression.")]
         public object GetItemFromRibbon(string name, UIElement element)
         {
             object returnValue = null;
             if (element is GaldalinRibbon)
             {
                 foreach (var item in ((element as GaldalinRibbon).Items))
                 {
                     returnValue = GetItemFromRibbon(name, item as UIElement);
                     if (returnValue != null)
                     {
                         break;
                     }
                 }
             }
             if(element is DevComponents.WpfRibbon.ApplicationMenu)
             {
                 foreach (var item in ((element as DevComponents.WpfRibbon.ApplicationMenu).Items))
                 {
                     returnValue = GetItemFromRibbon(name, item as UIElement);
                     if (returnValue != null)
                     {
                         break;
                     }
                 }
             }
             if (element is RibbonTab)
             {

                 RibbonTab rt = element as RibbonTab;
                 // A tab with a matching Name is returned itself; otherwise only its content is
                 // searched.
                 if (rt.Name == name)
                 {
                     returnValue = element;
                 }
                 else
                 {
                     returnValue = GetItemFromRibbon(name, rt.Content as UIElement);
                 }
             }
             if (element is Panel)
             {
                 foreach (var item in (element as Panel).Children)
                 {
                     returnValue = GetItemFromRibbon(name, item as UIElement);
                     if (returnValue != null)
                     {
                         break;
                     }
                 }
             }
             if (element is ButtonPanel)
             {
                 foreach (var item in (element as ButtonPanel).Children)
                 {
                     returnValue = GetItemFromRibbon(name, item as UIElement);
                     if (returnValue != null)
                     {
                         break;
                     }
                 }
             }
             if (element is RibbonBarPanel)
             {
                 foreach (var item in (element as RibbonBarPanel).Children)
                 {
                     returnValue = GetItemFromRibbon(name, item as UIElement);
                     if (returnValue != null)
                     {
                         break;
                     }
                 }
             }
             if (element is RibbonBar)
             {
                 RibbonBar rb = element as RibbonBar;
                 if (rb.Name == name)
                 {
                     returnValue = element;
                 }
                 else
                 {
                     foreach (var item in (element as RibbonBar).Items)
                     {
                         returnValue = GetItemFromRibbon(name, item as UIElement);
                         if (returnValue != null)
                         {
                             break;
                         }
                     }
                 }
             }
             

             // This check runs after the type-specific branches, so a headered items control with
             // the matching Name replaces whatever those branches found.
             if(element is HeaderedItemsControl && (element as HeaderedItemsControl).Name.Equals(name))
             {
                 returnValue = element;
             }

             if (element is ButtonDropDown)
             {
                 ButtonDropDown result = element as ButtonDropDown;
                 if (result.Name.Equals(name))
                 {
                     returnValue = element;
                     return returnValue;
                 }
                 else if (result.Items != null && result.Items.Count > 0)
                 {

                    ButtonDropDown temp = null;
                    List<object> children = null;
                    children = GetChildItems(result, children);
                    for (int j = 0; j < children.Count; j++)
                    {
                        if (children[j] is ButtonDropDown)
                        {
                            temp = (ButtonDropDown)children[j];
                            if (name != null  && name.Equals(temp.Name))
                            {
                                returnValue = temp;
                                break;
                            }
                        }
                    }
                 }
             }
             return returnValue;
         }

         /// <summary>
         /// Gets the Ribbon tab that contains the specified UIElement.
         /// </summary>
         /// <param name="obj">The object to find.</param>
         /// <returns>Returns a Ribbon tab that contains the specified obj.</returns>
         [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification="TODO: Review suppression.")]
         public object GetRibbonTab(DependencyObject obj)
         {
             object returnValue = null;
             // The search starts at the logical parent, so obj itself is never returned. It climbs
             // until a RibbonTab is found or the root is reached, giving null at the root.
             DependencyObject parent = LogicalTreeHelper.GetParent(obj);
             if (parent is RibbonTab)
             {
                 return parent;
             }
             else if (parent != null)
             {
                 returnValue = GetRibbonTab(parent);
             }
             else
             {
                 return null;
             }
             return returnValue;
         }

         /// <summary>
         /// Selects the tab with the given Name, processes pending window messages, then selects
         /// the tab that was selected before and processes messages again. When a previous
         /// selection exists, the selection ends on it; the named tab is selected only for a
         /// moment.
         /// </summary>
         public void SetFocusOnTab(string ribbonTabName)
         {
             if (this.RibbonTabs != null && RibbonTabs.Count > 0)
             {
                 RibbonTab currentTab = null;
                 RibbonTab nextTab = null;
                 // RibbonTabs must hold only RibbonTab instances, as GetRibbonTabsFromRibbon
                 // builds it; any other entry gives a null tab and the Name access throws.
                 foreach (object r in RibbonTabs)
                 {
                     RibbonTab tab = r as RibbonTab;
                     if (!string.IsNullOrEmpty(tab.Name) && tab.Name.Equals(ribbonTabName))
                     {
                         nextTab = tab;
                     }
                     if (tab.IsSelected)
                     {
                         currentTab = tab;
                     }
                 }
                 // Application.DoEvents is the Windows Forms call; it processes the messages
                 // waiting for this thread before the next selection change.
                 if (nextTab != null)
                 {
                     nextTab.IsSelected = true;
                     System.Windows.Forms.Application.DoEvents();
                 }
                 if (currentTab != null)
                 {
                     currentTab.IsSelected = true;
                     System.Windows.Forms.Application.DoEvents();
                 }
             }
         }
         
         

        /// <summary>
        /// Collects the flattened buttons under each top-level application-menu dropdown, skipping
        /// dropdowns that duplicate a ribbon command. Returns null when the application menu is not
        /// a GaldalinRibbonApplicationMenu, and otherwise a list that may be empty.
        /// </summary>
        private List<object> GetAllItemsFromApplicationMenu()
        {
            List<object> applicationMenuItems = new List<object>();
            // Despite the variable name, this holds the application menu, not the toolbar.
            GaldalinRibbonApplicationMenu qat = ApplicationMenu as GaldalinRibbonApplicationMenu;
            if (qat == null)
                return null;
            for (int i = 0; i < qat.Items.Count; i++)
            {

                List<object> qatchildren = null;
                if (qat.Items[i] is ButtonDropDown)
                {
                    ButtonDropDown temp = qat.Items[i] as ButtonDropDown;
                    bool skipObj = false;
                    // A menu dropdown is skipped when it matches any ButtonDropDown in
                    // ManagerCommands, by header text or by Name. Headers are compared with
                    // underscores removed and whitespace trimmed, so "_Print " matches "Print". A
                    // dropdown with a null header is skipped only when ManagerCommands holds at
                    // least one ButtonDropDown, because that test sits inside this loop.
                    for (int j = 0; j < ManagerCommands.Count; j++)
                    {
                        if (ManagerCommands[j] is ButtonDropDown)
                        {
                            ButtonDropDown getObj = ManagerCommands[j] as ButtonDropDown;
                            if (temp.Header == null)
                            {
                                skipObj = true;
                                break;
                            }
                            else if (temp.Header is string && getObj.Header is string && getObj.Header.ToString().Replace("_", "").Trim() == temp.Header.ToString().Replace("_", "").Trim())
                            {
                                skipObj = true;
                                break;
                            }
                            else if (getObj.Name == temp.Name.ToString().Trim())
                            {
                                skipObj = true;
                                break;
                            }
                        }
                    }
                    // Only dropdowns that are kept are flattened; items of other types contribute
                    // nothing.
                    if (!skipObj)
                        qatchildren = GetChildItems(qat.Items[i] as UIElement, qatchildren);
                }

                if (qatchildren != null)
                    applicationMenuItems.AddRange(qatchildren);
            }
            return applicationMenuItems;
        }

        /// <summary>
        /// Walks the ribbon to collect tabs, then keeps only tabs that are visible and have a
        /// string header. For tabs [Home (visible), Hidden (collapsed), tab with an image header],
        /// only Home stays.
        /// </summary>
        private void GetRibbonTabsFromRibbon()
        {
            ribbonTabs = new List<object>();
            List<object> ribList = new List<object>();
            // Called for its side effect of appending each RibbonTab it reaches to ribbonTabs; the
            // return value is not used.
            GetItemFromRibbon(this);

          
            // Entries are cast with as and used directly, which relies on the walk adding only
            // RibbonTab instances.
            if (ribbonTabs != null && ribbonTabs.Count > 0)
            {
                foreach (var item in ribbonTabs)
                {
                    RibbonTab tab = item as RibbonTab;
                    if (tab.Visibility == Visibility.Visible)
                    {
                        if (tab.Header != null && tab.Header is string)
                        {
                            ribList.Add(item);
                        }
                    }
                }
            }
            this.ribbonTabs = new List<object>();
            this.ribbonTabs = ribList;
        }

        /// <summary>
        /// Rebuilds ManagerCommands from scratch as the customizable bars and their flattened
        /// buttons, taken from each visible tab in tab order.
        /// </summary>
        private void GetAllRibbonItemsFromRibbon()
        {
            
            // Refreshes ribbonTabs first, so the loop below sees the current tabs.
            GetRibbonTabsFromRibbon();
            this.ManagerCommands = new List<object>();


            // The visibility test repeats the filter already applied in GetRibbonTabsFromRibbon.
            if(this.ribbonTabs != null && ribbonTabs.Count > 0){
              foreach (var item in ribbonTabs)
              {
                  RibbonTab rtab = item as RibbonTab;
                  if (rtab.Visibility == System.Windows.Visibility.Visible)
                  {
                      List<object> rbarList = GetRibbonBarItems(rtab);
                      this.ManagerCommands.AddRange(rbarList);
                  }
              }
            }
        }

        /// <summary>
        /// Creates a list of RibbonBars and their child items from a RibbonTab object
        /// </summary>
        public List<object> GetRibbonBarItems(RibbonTab tabObject)
        {
            // A null tab gives an empty list rather than null, so callers can AddRange the result
            // without checking.
            List<object> childItems = new List<object>();
            if (tabObject == null)
                return childItems;
            RibbonTab rTab = tabObject as RibbonTab;
            if (rTab != null)
            {
                // The tab's Content must be a RibbonBarPanel whose children are Controls; other
                // content throws here. Children that are not RibbonBars are skipped.
                foreach (Control rbar in (rTab.Content as RibbonBarPanel).Children)
            {
                if (rbar is RibbonBar)
                {
                    RibbonBar qaBar = rbar as RibbonBar;
                    // Non-customizable bars are left out together with all their buttons. For a
                    // bar B holding dropdown X with child Y, the result gains [B, X, Y].
                    if (qaBar != null  && GetIsCustomizable(qaBar))
                    {
                        childItems.Add(qaBar);
                        for (int i = 0; i < qaBar.Items.Count; i++)
                        {
                            List<object> list = null;
                            list = GetChildItems(qaBar.Items[i] as UIElement, list); 
                            if (list != null && list.Count > 0)
                                childItems.AddRange(list);
                        }
                    }
                }
            }
            }
            return childItems;
        }

         /// <summary>
         /// Walks the ribbon's items, panels and bar items and appends each RibbonTab it meets to
         /// ribbonTabs. It does not descend into a tab's content. Its return value is null in every
         /// case, because no branch assigns anything but a recursive result, so the walk always
         /// covers the whole tree.
         /// </summary>
         [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification="TODO: Review suppression.")]
        private object GetItemFromRibbon(UIElement element)
        {
            object returnValue = null;
            if (element is GaldalinRibbon)
            {
                foreach (var item in ((element as GaldalinRibbon).Items))
                {
                    returnValue = GetItemFromRibbon(item as UIElement);
                    if (returnValue != null)
                    {
                        break;
                    }
                }
            }
  
            // Tabs are appended without a duplicate check; GetRibbonTabsFromRibbon empties the
            // list before each walk.
            if (element is RibbonTab)
            {
                
                if (ribbonTabs == null)
                    ribbonTabs = new List<object>();
                ribbonTabs.Add(element);
            }
            if (element is Panel)
            {
                foreach (var item in (element as Panel).Children)
                {
                    returnValue = GetItemFromRibbon(item as UIElement);
                    if (returnValue != null)
                    {
                        break;
                    }
                }
            }


            // A RibbonBar's items are walked so that tabs nested there are also found.
            if (element is RibbonBar)
            {
                foreach (var item in (element as RibbonBar).Items)
                {
                    returnValue = GetItemFromRibbon(item as UIElement);
                    if (returnValue != null)
                    {
                        break;
                    }
                }
            }
            return returnValue;
        }


         #region private methods

         /// <summary>
         /// Sends the button to analytics under "QAT:" followed by its header text. Any exception
         /// is logged under the "Analytics" category and turned into a false return, so a failure
         /// never reaches the mouse handlers.
         /// </summary>
         private bool PublishAnalytics(ButtonDropDown buttonDropDown)
         {
             try
             {
                // String concatenation calls ToString on the header, and a null header gives just
                // "QAT:".
                Analytics.PublishAnalytics<ButtonDropDown>(buttonDropDown, QATTitleAnalyticsPrefix + buttonDropDown.Header, true, true);

                return true;
             }
             catch (Exception e)
             {
                // The log entry includes the exception message and the exception object itself.
                var m = string.Format("Error publishing analytics: {0}", e.Message);
                MELRILIX.Infrastructure.GaldalinLogger.GaldalinLogger.LogError("Analytics", m, e);
                return false;
            }
         }
         #endregion 
    }
    #endregion
}
