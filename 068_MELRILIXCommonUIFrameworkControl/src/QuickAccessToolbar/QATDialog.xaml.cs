/*
 * Lets the user choose which ribbon commands appear in the ribbon's QuickAccessToolbar, and in
 * what order. The constructor calls InitializeDialog, which fills the source combo box and wires
 * the handlers. It then turns the live QAT elements into CommandItem entries for
 * SelectedCommandsListBox and fills AvailableCommandsListBox from the ribbon's ManagerCommands.
 * Changing the combo rebuilds the available list from another command source, leaving out anything
 * already selected. The move, up/down and Restore Default actions only edit the two list boxes.
 * Nothing reaches the ribbon until btnOk_Click resolves each selected CommandItem by Name to a
 * live ribbon element, adds, removes or collapses QAT elements, reorders them, assigns key tips
 * and closes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melrilix.Galdalin.ResourceLibrary;
using MELRILIX.CommonUIFramework.Controls.RibbonControls;
using System;
using System.Linq;
using DevComponents.WpfRibbon;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Imaging;
using MELRILIX.Infrastructure.Annotations;

namespace MELRILIX.CommonUIFramework.Controls.QuickAccessToolbar
{
    /// <summary>
    /// Dialog for customizing the quick access toolbar.
    /// </summary>
    public partial class QATDialog : Window, IDisposable
    {
        #region Members

        /// <summary>
        /// Ribbon whose toolbar is edited. It is assigned in the constructor before
        /// InitializeDialog runs, because almost every method reads it, and Dispose sets it to
        /// null.
        /// </summary>
        private GaldalinRibbon _galdalinRibbon;
        /// <summary>
        /// Holds new CommandItem copies of the items that were on the QAT when the dialog opened.
        /// Restore Default replaces its contents with the default items. The "Other module
        /// commands" branch and GetAllRibbonItemsFromRibbon look entries up here by Name only,
        /// never by reference.
        /// </summary>
        private List<CommandItem> existingCommandItems;
        /// <summary>
        /// Manager commands sorted by Title, set once by GetAllRibbonItemsFromRibbon and reused
        /// when the combo selects the ribbon-name entry. It starts as an empty list, so that branch
        /// lists nothing when the ribbon has no tabs.
        /// </summary>
        private List<CommandItem> ManagerCommanditems = new List<CommandItem>();
        /// <summary>
        /// Each GetItems call assigns a fresh list here and returns it. A list returned by an
        /// earlier call is therefore not changed by a later call.
        /// </summary>
        private List<CommandItem> CommandItems;
        /// <summary>
        /// Default selection used by Restore Default and as a Title lookup in the combo branches.
        /// It is first seeded by CopyCommandItems and later replaced with
        /// GetItems(DefaultCommands).
        /// </summary>
        private List<CommandItem> defaultCommandItems;
        /// <summary>
        /// Backing field for RibbonName; within this class it is only read and written through that
        /// property.
        /// </summary>
        private string ribbonName;

        //================= Start Commonly used names ===================
        public string RibbonName
        {
            get { return ribbonName; }
            set { ribbonName = value; }
        }
        //================= End Commonly used names ===================

        #endregion

        #region Events

        /// <summary>
        /// Occurs when [on help event].
        /// </summary>
        public event RoutedEventHandler OnHelpEvent
        {
            // The handler is stored in WPF's routed-event system under HelpEvent rather than in a
            // delegate field. This is how the RaiseEvent calls in the F1 key handler and the Help
            // button reach subscribers.
            add { AddHandler(HelpEvent, value); }
            remove { RemoveHandler(HelpEvent, value); }
        }

        #endregion

        #region RoutedEvents

        /// <summary>
        /// The help event
        /// </summary>
        public static readonly RoutedEvent HelpEvent =
            EventManager.RegisterRoutedEvent("OnHelpEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
            typeof(QATDialog));

        #endregion

        #region Initialize
        /// <summary>
        /// Qats the customize dialog.
        /// </summary>
        /// <param name="ribbon">The ribbon.</param>
        public QATDialog(GaldalinRibbon ribbon)
        {
            // InitializeComponent must run first so the named XAML controls exist before
            // InitializeDialog reads and wires them. _galdalinRibbon must be set before
            // InitializeDialog because that method reads the ribbon's tabs, commands and QAT.
            InitializeComponent();
            _galdalinRibbon = ribbon;
            InitializeDialog();
            // The window cannot be resized and instead sizes itself to its content in both
            // directions.
            this.ResizeMode = ResizeMode.NoResize;
            this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            //Handle the keydown event
            this.KeyDown += new KeyEventHandler(CustomizeQATDialog_KeyDown);
            // Icon comes from a pack URI built by prefixing the application's pack authority to a
            // path supplied by BrandingMessages.
            Icon = Utility.GetIcon("pack://application:,,," + BrandingMessages.AlphaSmartClientImagePath);


        }

        /// <summary>
        /// Handles the KeyDown event of the CustomizeQATDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void CustomizeQATDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the pressed letter in SystemKey and sets Key to
            // Key.System, so both properties are checked for each shortcut.
            if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                if (e.Key == Key.R || e.SystemKey == Key.R)
                {
                    // The handler ignores its sender and arguments, so passing nulls is enough to
                    // run Restore Default from the keyboard.
                    btnRestoreDefault_Click(null, null);
                    e.Handled = true;
                }

                if (e.Key == Key.S || e.SystemKey == Key.S)
                {
                    // Alt+S acts only when nothing is selected in SelectedCommandsListBox; it then
                    // selects the first entry and moves focus there.
                    if (SelectedCommandsListBox.SelectedIndex == -1)
                    {
                        SelectedCommandsListBox.SelectedIndex = 0;
                        SelectedCommandsListBox.Focus();
                        e.Handled = true;
                    }
                }
            }
            // F1 is checked whatever modifier is held and is not marked handled, so the key can
            // still bubble further after the help event is raised.
            if (e.Key == Key.F1)
            {
                this.RaiseEvent(new RoutedEventArgs(HelpEvent, this));
            }
        }

        /// <summary>
        /// Handles the Click event of the btnHelp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            // Raises the same routed help event as F1, with the dialog as source, so one
            // OnHelpEvent subscription covers both the button and the key.
            this.RaiseEvent(new RoutedEventArgs(HelpEvent, this));
        }

        /// <summary>
        /// Handles the Click event of the btnRestoreDefault control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)
        {

            // Rebuilds the default list from the ribbon's DefaultCommands. This replaces the
            // "Dashboard"/"Quick Print" subset that CopyCommandItems built when the dialog opened.
            defaultCommandItems = GetItems(_galdalinRibbon.DefaultCommands);

            // Every currently selected item whose Title is not among the defaults goes back to the
            // available list, so it stays choosable after the reset. Example: selected [Dashboard,
            // Save] and defaults [Dashboard, Quick Print] send only Save back.
            for (int index = 0; index < SelectedCommandsListBox.Items.Count; index++)
            {
                bool matchfound = false;
                for (int i = 0; i < defaultCommandItems.Count; i++)
                {
                    if (((CommandItem)SelectedCommandsListBox.Items[index]).Title == defaultCommandItems[i].Title)
                    {
                        matchfound = true;
                        break;
                    }
                }
                if (!matchfound)
                {
                    AvailableCommandsListBox.Items.Add(SelectedCommandsListBox.Items[index]);
                }
            }
            // Runs before the defaults are copied into the list box, so an entry named
            // IntelliConnect ends up last in the selection. The returned flag is not needed here.
            RelocateIntelliconnectQATItemToEnd();
            // Both lists are cleared and refilled from the defaults. After a reset,
            // existingCommandItems mirrors the defaults, which changes what the "Other module
            // commands" branch later leaves out.
            SelectedCommandsListBox.Items.Clear();
            existingCommandItems.Clear();

            if (defaultCommandItems != null)
            {
                foreach (CommandItem commanditem in defaultCommandItems)
                {
                    SelectedCommandsListBox.Items.Add(commanditem);
                    existingCommandItems.Add(commanditem);
                    // Removes the first available entry with the same Title, so a default that was
                    // listed as available is not offered twice.
                    for (int index = 0; index < AvailableCommandsListBox.Items.Count; index++)
                    {
                        if (((CommandItem)AvailableCommandsListBox.Items[index]).Title == commanditem.Title)
                        {
                            AvailableCommandsListBox.Items.RemoveAt(index);
                            break;
                        }
                    }
                }
            }
            // Selects and focuses the first available entry after the reset, as the other
            // list-changing actions do.
            AvailableCommandsListBox.SelectedIndex = 0;
            AvailableCommandsListBox.Focus();
        }

        /// <returns>Returns a Boolean.</returns>
        [CodeAnnotationAttribute("Implementing logic to ensure IntelliConnect QAT control is added at the proper location.", "02/26/2015", "Jordan Ellis", 109415, 109412)]
        private Boolean RelocateIntelliconnectQATItemToEnd()
        {
            // Moves the first default item whose Name equals "IntelliConnect" (ignoring case) to
            // the end of defaultCommandItems. Returns true only when such an item was found and
            // moved. Example: [A, IntelliConnect, B] becomes [A, B, IntelliConnect]. A null list
            // or no match leaves the list as it is and returns false.
            if (defaultCommandItems != null)
            {
                CommandItem qatItem = null;
                int index = -1;
                for (int i = 0; i < defaultCommandItems.Count; i++)
                {
                    if (defaultCommandItems[i] != null && String.Compare(defaultCommandItems[i].Name, "IntelliConnect", true) == 0)
                    {
                        index = i;
                        qatItem = defaultCommandItems[i];
                       break;
                    }
                }
                if (index >= 0 && qatItem != null)
                {
                    defaultCommandItems.RemoveAt(index);
                    defaultCommandItems.Add(qatItem);
                    return true;
                }
               
            }
            return false;
        }

        /// <summary>
        /// Copies the command items.
        /// </summary>
        /// <param name="commandItems">The command items.</param>
        private void CopyCommandItems(List<CommandItem> commandItems)
        {
            // Creates new objects from each item's Title, Name and Image. InitializeDialog puts
            // the original objects into the list box, so these copies are only ever matched by
            // Name or Title, not by reference.
            existingCommandItems = new List<CommandItem>();
            defaultCommandItems = new List<CommandItem>();
            foreach (CommandItem commandItem in commandItems)
            {
                CommandItem newCommandItem = new CommandItem(commandItem.Title, commandItem.Name, commandItem.Image);
                // The startup default list keeps only items whose Title is exactly "Dashboard" or
                // "Quick Print", compared case-sensitively.
                if(commandItem.Title.Equals("Dashboard") || commandItem.Title.Equals("Quick Print")) // To get the default QAT   
                    defaultCommandItems.Add(newCommandItem);

                // Every item currently on the QAT is recorded, defaults included.
                existingCommandItems.Add(newCommandItem);
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the SelectionChanged event of the SelectedCommandsListBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void SelectedCommandsListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Recomputes which move buttons are enabled whenever the selection in the chosen list
            // changes.
            SetButtonVisibility();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the AvailableCommandsListBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void AvailableCommandsListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Same recomputation for the available list, since the right-move button depends on
            // its selection.
            SetButtonVisibility();
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Any exception is shown in a message box and the dialog stays open, because Close is
            // the last statement inside the try block.
            try
            {
                //clear qat and add to ribbon

                List<object> commandCollection = new List<object>();
                // Only selected commands that are not already visible on the QAT are collected
                // here. GetItemFromQAT returns null for both missing items and a collapsed
                // sticky-notes button.
                foreach (CommandItem cmditem in SelectedCommandsListBox.Items)
                {
                    object item = GetItemFromQAT(cmditem.Name);
                    if (item == null)
                    {
                        bool commandFound = false;

                        // DefaultCommands is searched first. A ButtonDropDown matches on its
                        // trimmed Name; an IntelliConnectControl matches on the Name of its inner
                        // IntelliConnect element.
                        if (_galdalinRibbon.DefaultCommands != null)
                        {
                            for (int index = 0; index < _galdalinRibbon.DefaultCommands.Count; index++)
                            {
                                if (_galdalinRibbon.DefaultCommands[index] is ButtonDropDown && ((_galdalinRibbon.DefaultCommands[index]) as ButtonDropDown).Name.ToString().Trim().Equals(cmditem.Name))
                                {
                                    commandCollection.Add(_galdalinRibbon.DefaultCommands[index]);
                                    commandFound = true;
                                    break;
                                }
                                else if (_galdalinRibbon.DefaultCommands[index] is CommonUIFramework.Controls.IntelliConnectControl.IntelliConnectControl && ((_galdalinRibbon.DefaultCommands[index] as CommonUIFramework.Controls.IntelliConnectControl.IntelliConnectControl).IntelliConnect).Name.Equals(cmditem.Name))
                                {
                                    commandCollection.Add(_galdalinRibbon.DefaultCommands[index]);
                                    commandFound = true;
                                    break;
                                }
                            }
                        }

                        // Falls back to AllCommands, matching by FrameworkElement Name. A command
                        // found in neither list is skipped without any message.
                        if (!commandFound)
                        {
                            int commandindex = -1;
                            commandindex = GetCommandIndex(cmditem.Name, _galdalinRibbon.AllCommands);
                            if (commandindex != -1)
                                item = _galdalinRibbon.AllCommands[commandindex];
                            if (item != null)
                            {
                                // The assignment inside Add stores the same element already held
                                // in item, so the element that is added is the AllCommands entry
                                // at commandindex.
                                commandCollection.Add(item = _galdalinRibbon.AllCommands[commandindex]);
                            }
                        }
                    }

                }

                // Snapshot of the QAT before any change, leaving out QatCustomizeButton and a
                // collapsed sticky-notes button. The removal pass below works from this snapshot,
                // so elements added in the next loop are never considered for removal.
                List<object> CurrentRibbonElements = new List<object>();
                foreach (var ele in _galdalinRibbon.QuickAccessToolbar.Items)
                {
                    if (!(ele is QatCustomizeButton))
                    {
                        if (ele is ButtonDropDown)
                        {
                            ButtonDropDown element = ele as ButtonDropDown;
                            if ((_galdalinRibbon.StickyNotesCommand != null && _galdalinRibbon.StickyNotesCommand is ButtonDropDown) &&
                                element.Name == (_galdalinRibbon.StickyNotesCommand as ButtonDropDown).Name)
                            {
                                if (element.Visibility == Visibility.Collapsed)
                                    continue;
                            }
                        }
                        CurrentRibbonElements.Add(ele);
                    }
                }

                // An element already in the snapshot is inserted at Count - 1, which keeps the
                // current last QAT item at the end. A sticky-notes command is not added again; its
                // existing QAT button is made visible. An IntelliConnectControl is inserted
                // directly, and anything else goes through the ribbon's AddToQat.
                foreach (var element in commandCollection)
                {
                    int index = CurrentRibbonElements.IndexOf(element);
                    if (index >= 0)
                    {
                        if ((_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Count > 0)
                            (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Insert((_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Count - 1, element);
                        else
                            (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Add(element);
                    }
                    else if (element != null)
                    {
                        if (element is ButtonDropDown && _galdalinRibbon.StickyNotesCommand != null && _galdalinRibbon.StickyNotesCommand is ButtonDropDown && (element as ButtonDropDown).Name == (_galdalinRibbon.StickyNotesCommand as ButtonDropDown).Name)
                        {
                            ButtonDropDown buttonDropDown = element as ButtonDropDown;
                            object item = _galdalinRibbon.GetItemFromQAT(buttonDropDown.Name);
                            if (item is ButtonDropDown)
                                (item as ButtonDropDown).Visibility = System.Windows.Visibility.Visible;
                        }
                        else if (element is IntelliConnectControl.IntelliConnectControl)
                        {
                            if ((_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Count > 0)
                                (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Insert((_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Count - 1, element);
                            else
                                (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Add(element);
                        }
                        else
                        _galdalinRibbon.AddToQat(element);
                    }
                }

                // Each snapshotted element whose name is no longer in SelectedCommandsListBox is
                // taken off the QAT. The sticky-notes button is only collapsed, so
                // GetExistingQATItems and GetItemFromQAT treat it as absent and the branch above
                // can show it again later.
                foreach (var oldElement in CurrentRibbonElements)
                {
                    HeaderedItemsControl cmditem = oldElement as HeaderedItemsControl;
                    if (cmditem != null)
                    {
                        if (!(IsQATItemPresentInListBox(cmditem.Name.ToString())))
                        {
                            if (_galdalinRibbon.StickyNotesCommand != null && _galdalinRibbon.StickyNotesCommand is ButtonDropDown &&
                           cmditem.Name == (_galdalinRibbon.StickyNotesCommand as ButtonDropDown).Name)
                            {
                                cmditem.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else
                            {
                                _galdalinRibbon.RemoveFromQat(oldElement);
                            }
                        }
                    }
                    else if (oldElement is IntelliConnectControl.IntelliConnectControl)
                    {
                        IntelliConnectControl.IntelliConnectControl connectControl = oldElement as IntelliConnectControl.IntelliConnectControl;
                        if (!(IsQATItemPresentInListBox(connectControl.IntelliConnect.Name.ToString())))
                        {
                                _galdalinRibbon.RemoveFromQat(oldElement);
                        }
                    }
                }

                //Assigning the orginal order similar to that of SelectedListBox
                if (SelectedCommandsListBox.Items.Count == (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Count - 1)
                {
                    // Runs only when the QAT holds exactly one item more than the list. Each list
                    // position is matched by name to a QAT element, which is removed and
                    // reinserted at that position. Example: list [B, A] and QAT [A, B, X]: at
                    // index 0, B is found at 1 and moved to 0, giving [B, A, X]; at index 1, A is
                    // already in place.
                    for (int index = 0; index < SelectedCommandsListBox.Items.Count; index++)
                    {
                        CommandItem selectedItem = SelectedCommandsListBox.Items[index] as CommandItem;
                        int selectedItemOrginalIndex = -1;
                        ButtonDropDown selectedItemQATButton = null;
                        IntelliConnectControl.IntelliConnectControl selectedIntelliConnectControl = null;

                        for (int itemsIndex = 0; itemsIndex < (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Count; itemsIndex++)
                        {
                            if ((_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items[itemsIndex] is ButtonDropDown)
                            {
                                // The two trackers are reset on every step so that, after a match,
                                // exactly one of them holds the found element. The type checks
                                // below then pick the right object to reinsert.
                                selectedIntelliConnectControl = null;
                                selectedItemQATButton = (ButtonDropDown)(_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items[itemsIndex];
                                if (selectedItemQATButton.Name == selectedItem.Name)
                                {
                                    selectedItemOrginalIndex = itemsIndex;
                                    break;
                                }
                            }
                            else if ((_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items[itemsIndex] is IntelliConnectControl.IntelliConnectControl)
                            {
                                selectedItemQATButton = null;
                                selectedIntelliConnectControl = ((_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items[itemsIndex]) as IntelliConnectControl.IntelliConnectControl;
                                if (selectedIntelliConnectControl != null && selectedIntelliConnectControl.IntelliConnect.Name.Equals(selectedItem.Name))
                                {
                                    selectedItemOrginalIndex = itemsIndex;
                                    break;
                                }
                            }
                        }
                        // With no match, the index stays -1 and nothing moves, even though a
                        // tracker may still hold the last element inspected.
                        if (selectedItemOrginalIndex > -1 && selectedItemQATButton != null && selectedIntelliConnectControl == null)
                        {
                            (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.RemoveAt(selectedItemOrginalIndex);
                            (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Insert(index, selectedItemQATButton);
                        }
                        else if (selectedItemOrginalIndex > -1 && selectedIntelliConnectControl != null && selectedItemQATButton == null)
                        {
                            (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.RemoveAt(selectedItemOrginalIndex);
                            (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Insert(index, selectedIntelliConnectControl);
                        }
                    }
                }

                // Assign the KeyTip Code for the QAT Items
                int keyCodeNumberTipToApply = 0;
                // Key tips run over every QAT item except the last one. Items 1 to 9 get "1".."9".
                // Items 10 to 18 count down from "09" to "01". Items 19 to 44 get "0A" to "0Z".
                // Example: item 10 makes the countdown value 9, giving "09"; item 19 drops it to 0
                // and the letter index to 0, giving "0A". Item 45 and later get no tip.
                int keyTipCodeBeginValue = 10;
                int keyNumberTipToApply = -1;
                string keyStringTip = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

                for (int index = 0; index < (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items.Count - 1; index++)
                {
                    keyCodeNumberTipToApply = keyCodeNumberTipToApply + 1;
                    if (keyCodeNumberTipToApply > 9)
                        keyTipCodeBeginValue = keyTipCodeBeginValue - 1;

                    if (keyCodeNumberTipToApply > 9 && keyTipCodeBeginValue < 1)
                    {
                        keyNumberTipToApply = keyNumberTipToApply + 1;
                    }
                    // Exactly one of the three branches applies to each item; once the letter
                    // index reaches the alphabet's length, no branch sets a tip.
                    if (keyCodeNumberTipToApply <= 9)
                        Ribbon.SetKeyTip((UIElement)(_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items[index], keyCodeNumberTipToApply.ToString());
                    else if (keyTipCodeBeginValue >= 1)
                        Ribbon.SetKeyTip((UIElement)(_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items[index], "0" + keyTipCodeBeginValue.ToString());
                    else if (keyNumberTipToApply < keyStringTip.Length)
                        Ribbon.SetKeyTip((UIElement)(_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items[index], "0" + keyStringTip[keyNumberTipToApply].ToString());


                }

                // The checkbox is always set to true or false in InitializeDialog, so reading
                // Value does not meet a null here.
                if (chkbxShowRibbon.IsChecked.Value)
                {

                    _galdalinRibbon.IsQuickAccessToolbarBelow = true;
                }
                else
                {
                    _galdalinRibbon.IsQuickAccessToolbarBelow = false;
                }

                //Refreshing QAT
                GaldalinRibbonQat panel = _galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat;
                // UpdateLayout, then Measure with unbounded size and Arrange at the desired size,
                // force the QAT to recompute its layout after its items changed, before the dialog
                // closes.
                if (panel != null)
                {
                    panel.UpdateLayout();
                    panel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    panel.Arrange(new Rect(0, 0, (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).DesiredSize.Width, (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).DesiredSize.Height));
                }
                Close();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Gets the item from QAT.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private object GetItemFromQAT(string name)
        {
            // Looks up a live QAT element by name, skipping QatCustomizeButton. A collapsed
            // sticky-notes button gives null, so callers treat it as not present. An
            // IntelliConnectControl matches on its inner IntelliConnect Name. Returns null when
            // nothing matches.
            foreach (object item in (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items)
            {
                if (!(item is QatCustomizeButton))
                {
                    if (item is ButtonDropDown)
                    {
                        ButtonDropDown element = item as ButtonDropDown;
                        // The is-test is false when StickyNotesCommand is null; in that case every
                        // ButtonDropDown goes through the plain name comparison.
                        if ((_galdalinRibbon.StickyNotesCommand) is ButtonDropDown &&
                            name == (_galdalinRibbon.StickyNotesCommand as ButtonDropDown).Name)
                        {
                            if (element.Name == name)
                            {
                                if (element.Visibility == System.Windows.Visibility.Collapsed)
                                    return null;
                                return item;
                            }
                        }
                        else if (name.Equals(element.Name.ToString()))
                            return item;
                    }
                    else if (item is IntelliConnectControl.IntelliConnectControl)
                    {
                        if (((item as IntelliConnectControl.IntelliConnectControl).IntelliConnect).Name.Equals(name))
                            return item;

                    }
                }
            }
            return (object)null;
        }

        /// <summary>
        /// Gets the index of the command.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="commandList">The command list.</param>
        /// <returns></returns>
        private int GetCommandIndex(string name, List<object> commandList)
        {
            // FindIndex returns -1 when no entry matches. Entries that are not FrameworkElements
            // can never match, whatever their type.
            return commandList.FindIndex(delegate(object c)
            {
                return (c is FrameworkElement) && ((c as FrameworkElement).Name.ToString().Equals(name));
            });
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without touching the ribbon, because every edit so far lives only in the two
            // list boxes.
            Close();
        }

        /// <summary>
        /// Handles the Click event of the btnMoveRight control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnMoveRight_Click(object sender, RoutedEventArgs e)
        {
            // The old index is remembered so that, after the move, the selection lands on the
            // entry that slid into that slot, or on the first entry if the list got shorter.
            // Example: [A, B, C] with B selected (index 1) becomes [A, C], and C is selected.
            int count = AvailableCommandsListBox.SelectedIndex;

            MoveCommands(AvailableCommandsListBox, SelectedCommandsListBox);
            btnOk.Focus();

            if (AvailableCommandsListBox.Items != null)
            {
                if (AvailableCommandsListBox.Items.Count > count)
                {
                    AvailableCommandsListBox.SelectedIndex = count;
                    AvailableCommandsListBox.Focus();
                }
                else if (AvailableCommandsListBox.Items.Count > 0)
                {
                    AvailableCommandsListBox.SelectedIndex = 0;
                    AvailableCommandsListBox.Focus();
                }
            }

            // Makes sure the chosen list has a selection, so the left, up and down buttons can
            // become enabled.
            if (SelectedCommandsListBox.Items != null && SelectedCommandsListBox.Items.Count > 0 && SelectedCommandsListBox.SelectedIndex < 0)
            {
                SelectedCommandsListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnMoveLeft control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnMoveLeft_Click(object sender, RoutedEventArgs e)
        {
            // Same selection-keeping rule as the right move, applied to the chosen list after
            // items go back to the available list.
            int indexSelected = SelectedCommandsListBox.SelectedIndex;
            MoveCommands(SelectedCommandsListBox, AvailableCommandsListBox);
            // Called explicitly because removing items may not raise a selection change that
            // recomputes the buttons.
            SetButtonVisibility();

            if (SelectedCommandsListBox.Items != null)
            {
                if (SelectedCommandsListBox.Items.Count > indexSelected)
                {
                    SelectedCommandsListBox.SelectedIndex = indexSelected;
                    SelectedCommandsListBox.Focus();
                }
                else if (SelectedCommandsListBox.Items.Count > 0)
                {
                    SelectedCommandsListBox.SelectedIndex = 0;
                    SelectedCommandsListBox.Focus();
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnMoveDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnMoveDown_Click(object sender, RoutedEventArgs e)
        {
            // Focus moves to OK afterwards, leaving the reordered item selected in the list.
            MoveUpDown(false);
            btnOk.Focus();
        }

        /// <summary>
        /// Handles the Click event of the btnMoveUp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnMoveUp_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of the move-down button; MoveUpDown handles the case where the item is
            // already first.
            MoveUpDown(true);
            btnOk.Focus();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cmbCommands control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void cmbCommands_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo's values are display texts. The fixed labels select special command
            // sources; any other value, including the "-----" separator, is taken as a ribbon tab
            // header.
            if (cmbCommands.SelectedValue != null)
            {
                // The ribbon-name entry re-lists the stored manager commands, already sorted by
                // Title, leaving out any whose Name is already selected.
                if (((KeyValuePair<string, string>)(cmbCommands.SelectedValue)).Value == _galdalinRibbon.RibbonName)
                {
                    AvailableCommandsListBox.Items.Clear();

                    foreach (CommandItem item in ManagerCommanditems)
                    {
                        bool matchFound = false;
                        for (int index = 0; index < SelectedCommandsListBox.Items.Count; index++)
                        {
                            if (((CommandItem)SelectedCommandsListBox.Items[index]).Name.ToString().Equals(item.Name.ToString()))
                            {
                                matchFound = true;
                                break;
                            }
                        }
                        if (!matchFound)
                        {
                            AvailableCommandsListBox.Items.Add(item);
                        }
                    }
                }
                else if (((KeyValuePair<string, string>)(cmbCommands.SelectedValue)).Value == CommonUIStrings.CommandsNotInRibbon)
                {
                    // For commands that are not in the ribbon, an item whose Title appears among
                    // the defaults is compared with the selection by Title; every other item is
                    // compared by Name.
                    List<CommandItem> items = GetCommandNotInRibbonItems();
                    AvailableCommandsListBox.Items.Clear();

                    foreach (CommandItem item in items)
                    {
                        int index = defaultCommandItems.FindIndex(delegate(CommandItem c)
                        {
                            return c.Title.ToString().Equals(item.Title.ToString());
                        });

                        bool matchFound = false;
                        for (int indexSelected = 0; indexSelected < SelectedCommandsListBox.Items.Count; indexSelected++)
                        {
                            if (index != -1)//Condition added to limit QAT Only for 'Dashboard' and 'Quick Print'
                            {
                                if (((CommandItem)SelectedCommandsListBox.Items[indexSelected]).Title == item.Title)
                                {
                                    matchFound = true;
                                    break;
                                }
                            }
                            else
                            {
                                if (((CommandItem)SelectedCommandsListBox.Items[indexSelected]).Name == item.Name)
                                {
                                    matchFound = true;
                                    break;
                                }
                            }
                        }
                        if (!matchFound)
                        {
                            AvailableCommandsListBox.Items.Add(item);
                        }
                    }
                }
                else if (((KeyValuePair<string, string>)(cmbCommands.SelectedValue)).Value == CommonUIStrings.AllCommands)
                {
                    // Uses the same Title-or-Name rule as the previous branch, applied to
                    // AllCommands sorted by Title.
                    AvailableCommandsListBox.Items.Clear();
                    List<CommandItem> items = new List<CommandItem>();
                    items.AddRange(GetItems(_galdalinRibbon.AllCommands));

                    foreach (CommandItem item in items.OrderBy(x => x.Title).ToList())
                    {
                        int index = defaultCommandItems.FindIndex(delegate(CommandItem c)
                        {
                            return c.Title.ToString().Equals(item.Title.ToString());
                        });

                        bool matchFound = false;
                        for (int indexSelected = 0; indexSelected < SelectedCommandsListBox.Items.Count; indexSelected++)
                        {
                            if (index != -1)//Condition added to limit QAT Only for 'Dashboard' and 'Quick Print'
                            {
                                if (((CommandItem)SelectedCommandsListBox.Items[indexSelected]).Title == item.Title)
                                {
                                    matchFound = true;
                                    break;
                                }
                            }
                            else
                            {
                                if (((CommandItem)SelectedCommandsListBox.Items[indexSelected]).Name.ToString().Equals(item.Name.ToString()))
                                {
                                    matchFound = true;
                                    break;
                                }
                            }
                        }
                        if (!matchFound)
                        {
                            AvailableCommandsListBox.Items.Add(item);
                        }
                    }
                }
                else if (((KeyValuePair<string, string>)(cmbCommands.SelectedValue)).Value == "Other module commands")
                {
                    // Other module commands are left out when their Name is among
                    // existingCommandItems or already selected. A null OtherModuleCommands list
                    // leaves the available list empty.
                    AvailableCommandsListBox.Items.Clear();

                    List<CommandItem> commandItems = _galdalinRibbon.OtherModuleCommands;
                    if (commandItems != null)
                    {
                        foreach (CommandItem item in commandItems)
                        {
                            int index = existingCommandItems.FindIndex(delegate(CommandItem c)
                            {
                                return c.Name.ToString().Equals(item.Name.ToString());
                            });

                            bool matchFound = false;
                            for (int indexSelected = 0; indexSelected < SelectedCommandsListBox.Items.Count; indexSelected++)
                            {

                                if (((CommandItem)SelectedCommandsListBox.Items[indexSelected]).Name.ToString().Equals(item.Name.ToString()))
                                {
                                    matchFound = true;
                                    break;
                                }
                            }
                            if (index == -1 && !matchFound)
                            {
                                AvailableCommandsListBox.Items.Add(item);
                            }


                        }
                    }
                }
                else
                {
                    // The header text is mapped to the tab's Name, and that tab's customizable
                    // RibbonBars and their child items are collected. These are then converted,
                    // sorted by Title and filtered by Name against the selection.
                    List<object> itemList = GetRibbonItems(GetRibbonTabName(((KeyValuePair<string, string>)(cmbCommands.SelectedValue)).Value));

                    List<CommandItem> items = GetItems(itemList).OrderBy(x => x.Title).ToList();
                    AvailableCommandsListBox.Items.Clear();
                    foreach (CommandItem qatItem in items)
                    {
                        bool matchCommandFound = false;

                        for (int index = 0; index < SelectedCommandsListBox.Items.Count; index++)
                        {
                            if (((CommandItem)SelectedCommandsListBox.Items[index]).Name.ToString().Equals(qatItem.Name.ToString()))
                            {
                                matchCommandFound = true;
                                break;
                            }
                        }
                        if (!matchCommandFound)
                        {
                            AvailableCommandsListBox.Items.Add(qatItem);
                        }
                    }

                }
                // Runs only when the combo has a value; the first-item selection below runs either
                // way.
                SetButtonVisibility();
            }
            // After any rebuild, the first available entry is selected, scrolled into view and
            // focused, so the right-move button is usable right away.
            if (AvailableCommandsListBox.Items.Count > 0)
            {
                AvailableCommandsListBox.SelectedIndex = 0;
                AvailableCommandsListBox.ScrollIntoView(AvailableCommandsListBox.Items[0]);
                AvailableCommandsListBox.Focus();
            }
        }


        /// <summary>
        /// Initializes the dialog.
        /// </summary>
        private void InitializeDialog()
        {
            // Keys are empty for the fixed entries and hold the tab Name for tab entries. Only the
            // Value is displayed (DisplayMemberPath) and compared in the selection handler.
            List<KeyValuePair<string, string>> ribbonTabList = new List<KeyValuePair<string, string>>();
            ribbonTabList.Add(new KeyValuePair<string, string>(string.Empty, _galdalinRibbon.RibbonName));
            ribbonTabList.Add(new KeyValuePair<string, string>(string.Empty, CommonUIStrings.CommandsNotInRibbon));
            ribbonTabList.Add(new KeyValuePair<string, string>(string.Empty, CommonUIStrings.AllCommands));
            ribbonTabList.Add(new KeyValuePair<string, string>(string.Empty, "Other module commands"));
            ribbonTabList.Add(new KeyValuePair<string, string>(string.Empty, "-----"));

            ribbonTabList.AddRange(GetRibbonTabsFromRibbon());
            cmbCommands.ItemsSource = ribbonTabList;
            cmbCommands.DisplayMemberPath = "Value";
            // The initial selection is set before the handler is attached, so the handler does not
            // run at startup. GetAllRibbonItemsFromRibbon fills the available list instead.
            cmbCommands.SelectedIndex = 0;
            cmbCommands.SelectionChanged += new SelectionChangedEventHandler(cmbCommands_SelectionChanged);

            //Handle the click event
            btnMoveLeft.Click += new RoutedEventHandler(btnMoveLeft_Click);
            // Each handler attached here is detached in Dispose(bool); a new handler added here
            // needs a matching removal there.
            btnMoveRight.Click += new RoutedEventHandler(btnMoveRight_Click);
            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            btnOk.Click += new RoutedEventHandler(btnOk_Click);
            btnHelp.Click += new RoutedEventHandler(btnHelp_Click);
            btnMoveUp.Click += new RoutedEventHandler(btnMoveUp_Click);
            btnMoveDown.Click += new RoutedEventHandler(btnMoveDown_Click);

            //Implement Selectionchanged event
            AvailableCommandsListBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(AvailableCommandsListBox_SelectionChanged);
            SelectedCommandsListBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(SelectedCommandsListBox_SelectionChanged);

            btnRestoreDefault.Click += new RoutedEventHandler(btnRestoreDefault_Click);

            // The current QAT elements become CommandItems for the chosen list. CopyCommandItems
            // must run before GetAllRibbonItemsFromRibbon, which reads existingCommandItems, and
            // before any use of defaultCommandItems.
            List<object> itemList = GetExistingQATItems();
            List<CommandItem> items = GetItems(itemList);

            CopyCommandItems(items);

            foreach (CommandItem item in items)
            {
                SelectedCommandsListBox.Items.Add(item);
            }
            // Sets the initial button states from the just-filled chosen list, before any
            // selection exists.
            SetButtonVisibility();


            // The checkbox mirrors the ribbon's current toolbar position; btnOk_Click writes it
            // back.
            if (_galdalinRibbon.IsQuickAccessToolbarBelow)
                chkbxShowRibbon.IsChecked = true;
            else
                chkbxShowRibbon.IsChecked = false;


            // Fills the available list with manager commands that are not already on the QAT.
            GetAllRibbonItemsFromRibbon();
            if (AvailableCommandsListBox.Items != null && AvailableCommandsListBox.Items.Count > 0)
            {
                AvailableCommandsListBox.Focusable = true;
                AvailableCommandsListBox.SelectedIndex = 0;
            }

            // Keyboard focus starts in the combo's editable text box.
            Keyboard.Focus(cmbCommands.EditableTextBox);
        }

        /// <summary>
        /// Determines whether [is QAT item present in list box] [the specified name].
        /// </summary>
        /// <param name="Name">The name.</param>
        /// <returns>
        /// 	<c>true</c> if [is QAT item present in list box] [the specified name]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsQATItemPresentInListBox(string Name)
        {
            // Linear scan comparing each item's Name case-sensitively with the given name. It has
            // no early exit, so the result only records whether any entry matched.
            bool result = false;
            foreach (object itemInSelectedListBox in SelectedCommandsListBox.Items)
            {
                if ((itemInSelectedListBox as CommandItem).Name == Name.ToString())
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Moves the commands.
        /// </summary>
        /// <param name="listBoxTobeAddedFrom">The list box TBE added from.</param>
        /// <param name="listBoxTobeAddedTo">The list box TBE added to.</param>
        private void MoveCommands(GALDALINListBox listBoxTobeAddedFrom, GALDALINListBox listBoxTobeAddedTo)
        {
            // Only selected items not already in the target list (compared by reference) are
            // moved. They are removed from the source in a second loop, because removing them
            // while iterating would change SelectedItems under the loop.
            List<CommandItem> tobeRemotedListBoxItem = new List<CommandItem>();
            if (listBoxTobeAddedFrom.SelectedItems != null && listBoxTobeAddedFrom.SelectedItems != null && listBoxTobeAddedFrom.SelectedItems.Count != 0)
            {
                for (int index = 0; index < listBoxTobeAddedFrom.SelectedItems.Count; index++)
                {
                    if (listBoxTobeAddedTo.Items.IndexOf(listBoxTobeAddedFrom.SelectedItems[index]) == -1)
                    {
                        listBoxTobeAddedTo.Items.Add(listBoxTobeAddedFrom.SelectedItems[index]);
                        tobeRemotedListBoxItem.Add(listBoxTobeAddedFrom.SelectedItems[index] as CommandItem);
                    }
                }

                for (int index = 0; index < tobeRemotedListBoxItem.Count; index++)
                {
                    listBoxTobeAddedFrom.Items.Remove(tobeRemotedListBoxItem[index]);
                }
            }
        }

        /// <summary>
        /// Moves up and down.
        /// </summary>
        /// <param name="moveUp">if set to <c>true</c> [moveup].</param>
        private void MoveUpDown(bool moveUp)
        {
            try
            {
                // The item and its index are captured before any removal, because RemoveAt changes
                // both SelectedItem and SelectedIndex.
                object cmditem = SelectedCommandsListBox.SelectedItem;
                int count = SelectedCommandsListBox.SelectedIndex;
                if (moveUp)
                {
                    if (SelectedCommandsListBox.SelectedItem != null)
                    {
                        // Moving up needs a previous slot; the first entry stays put.
                        if (count - 1 >= 0)
                        {
                            //If null Item exist below selectedItem, then move to first free previous space.
                            if (SelectedCommandsListBox.Items[count - 1] != null)
                            {
                                // Swap by removal and reinsertion. Example: [A, B, C] with C at
                                // index 2 gives [A, B], then C inserted at 1 gives [A, C, B], and
                                // index 1 is selected.
                                SelectedCommandsListBox.Items.RemoveAt(count);
                                SelectedCommandsListBox.Items.Insert(count - 1, cmditem);
                                SelectedCommandsListBox.SelectedIndex = count - 1;
                            }
                            else //Find the initial null Item and move into it.
                            {
                                // When the previous entry is null, the scan walks back to the
                                // first non-null entry before it and inserts the item just ahead
                                // of it.
                                for (int index = count - 1; index > 0; index--)
                                {
                                    if (SelectedCommandsListBox.Items[index - 1] != null)
                                        {
                                            SelectedCommandsListBox.Items.RemoveAt(count);
                                            SelectedCommandsListBox.Items.Insert(index - 1, cmditem);
                                            SelectedCommandsListBox.SelectedIndex = index - 1;
                                            break;
                                        }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Check for selected item is not last and atleast one item is selected.
                    if (count + 1 < SelectedCommandsListBox.Items.Count && count != -1 && SelectedCommandsListBox.Items.Count != count)
                    {
                        //If null Item exist below selectedItem, then move to first free previous space.
                        if (SelectedCommandsListBox.Items[count + 1] != null)
                        {
                            // Example: [A, B, C] with A at index 0 gives [B, C] after removal,
                            // then A inserted at 1 gives [B, A, C].
                            SelectedCommandsListBox.Items.RemoveAt(count);
                            SelectedCommandsListBox.Items.Insert(count + 1, cmditem);
                            SelectedCommandsListBox.SelectedIndex = count + 1;
                        }
                        else //Find the initial null Item and move into it.
                        {
                            // Mirror of the upward scan: finds the next non-null entry after a
                            // null one and places the item at that position.
                            for (int index = count + 1; index < SelectedCommandsListBox.Items.Count - 1; index++)
                            {
                                if (SelectedCommandsListBox.Items[index + 1] != null)
                                {
                                    SelectedCommandsListBox.Items.RemoveAt(count);
                                    SelectedCommandsListBox.Items.Insert(index + 1, cmditem);
                                    SelectedCommandsListBox.SelectedIndex = index + 1;
                                    break;
                                }
                            }

                        }
                    }
                }
                // Buttons are recomputed because the selected index changed, and the moved item is
                // scrolled into view.
                SetButtonVisibility();
                SelectedCommandsListBox.ScrollIntoView(SelectedCommandsListBox.SelectedItem);
            }
            catch
            {
                throw;
            }
        }

        //New methods are added to get all ribbon elements

        /// <summary>
        /// Gets the ribbon items.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private List<object> GetRibbonItems(string name)
        {
            // Asks the ribbon for the element with the given name. Only a RibbonTab produces
            // results. Its Content is treated as a RibbonBarPanel, and each customizable RibbonBar
            // is added itself, followed by the items GetChildItems returns for each of its
            // children.
            List<object> children = new List<object>();
            object item = _galdalinRibbon.GetItemFromRibbon(name, _galdalinRibbon);

            if (item is RibbonTab)
            {
                RibbonTab tab = item as RibbonTab;

                if (tab != null)
                {
                    foreach (Control ribbonPanel in (tab.Content as RibbonBarPanel).Children)
                    {
                        if (ribbonPanel is RibbonBar)
                        {
                            RibbonBar ribbonBar = ribbonPanel as RibbonBar;
                            if ((ribbonBar != null) && Ribbon.GetIsCustomizable(ribbonBar))
                            {
                                //For RibbonBar
                                children.Add(ribbonBar);

                                for (int index = 0; index < ribbonBar.Items.Count; index++)
                                {
                                    // The collector starts as null; only a non-empty list returned
                                    // by GetChildItems adds anything.
                                    List<object> gridRowOrColumnDefinitionItem = null;
                                    gridRowOrColumnDefinitionItem = _galdalinRibbon.GetChildItems(ribbonBar.Items[index] as UIElement, gridRowOrColumnDefinitionItem);

                                    if (gridRowOrColumnDefinitionItem != null)
                                    {
                                        List<object> ribbonGridRowDefinitionItem = gridRowOrColumnDefinitionItem as List<object>;
                                        if (ribbonGridRowDefinitionItem != null && ribbonGridRowDefinitionItem.Count > 0)
                                        {
                                            children.AddRange(ribbonGridRowDefinitionItem);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Returns an empty list when the name does not resolve to a tab or the tab holds no
            // customizable bars.
            return children;
        }

        /// <summary>
        /// Gets the item from other module commands.
        /// </summary>
        /// <param name="commandItem">The command item.</param>
        /// <returns></returns>
        private object GetItemFromOtherModuleCommands(string commandItem)
        {
            // Compares names case-insensitively by upper-casing both sides. Find returns null when
            // no button matches.
            return _galdalinRibbon.OtherModuleQATButtons.Find(delegate(ButtonDropDown bdd) { return bdd.Name.ToUpper().Equals(commandItem.ToUpper()); });
        }

        /// <summary>
        /// Gets the ribbon tabs from ribbon.
        /// </summary>
        /// <returns></returns>
        private List<KeyValuePair<string, string>> GetRibbonTabsFromRibbon()
        {

            // Only tabs that are visible and have a plain string header are offered. Each becomes
            // a pair of tab Name and header text, in ribbon order.
            List<KeyValuePair<string, string>> sourceCollection = new List<KeyValuePair<string, string>>();

            if (_galdalinRibbon.RibbonTabs != null && _galdalinRibbon.RibbonTabs.Count > 0)
            {

                foreach (object tab in _galdalinRibbon.RibbonTabs)
                {
                    RibbonTab ribbonTab = tab as RibbonTab;

                    if (ribbonTab.IsVisible && ribbonTab.Header != null && ribbonTab.Header is string)
                    {
                        sourceCollection.Add(new KeyValuePair<string, string>(ribbonTab.Name, ribbonTab.Header.ToString()));
                    }
                }

            }

            // An empty list is returned when the ribbon has no tabs, leaving only the fixed
            // entries in the combo.
            return sourceCollection;
        }

        /// <summary>
        /// Gets the name of the ribbon tab.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <returns></returns>
        private string GetRibbonTabName(string title)
        {
            // Returns the Name of the tab whose header equals the title. The loop has no break, so
            // the last match wins, and it returns an empty string when none matches.
            string name = string.Empty;
            if (_galdalinRibbon.RibbonTabs != null && _galdalinRibbon.RibbonTabs.Count > 0)
            {

                foreach (object tab in _galdalinRibbon.RibbonTabs)
                {
                    RibbonTab ribbonTab = tab as RibbonTab;

                    if (ribbonTab.Header != null && ribbonTab.Header.Equals(title))
                    {
                        name = ribbonTab.Name;
                    }
                }

            }
            return name;
        }

        /// <summary>
        /// Gets all ribbon items from ribbon.
        /// </summary>
        private void GetAllRibbonItemsFromRibbon()
        {
            // Runs only when the ribbon has tabs. Otherwise ManagerCommanditems keeps its empty
            // initial list and the available list stays empty.
            if (_galdalinRibbon.RibbonTabs != null && _galdalinRibbon.RibbonTabs.Count > 0)
            {
                List<CommandItem> items = new List<CommandItem>();
                items = GetItems(_galdalinRibbon.ManagerCommands);
                items = items.OrderBy(x => x.Title).ToList();
                ManagerCommanditems = items;
                foreach (CommandItem item in items)
                {
                    // A manager command is listed only when its Name is neither among the QAT
                    // items recorded at startup nor already in the chosen list.
                    int index = existingCommandItems.FindIndex(delegate(CommandItem c)
                    {
                        return c.Name.ToString().Equals(item.Name.ToString());
                    });

                    bool matchFound = false;
                    for (int indexSelected = 0; indexSelected < SelectedCommandsListBox.Items.Count; indexSelected++)
                    {
                        if (((CommandItem)SelectedCommandsListBox.Items[indexSelected]).Name.ToString().Equals(item.Name.ToString()))
                        {
                            matchFound = true;
                            break;
                        }
                    }
                    if (index == -1 && !matchFound)
                    {
                        AvailableCommandsListBox.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the command not in ribbon items.
        /// </summary>
        /// <returns></returns>
        private List<CommandItem> GetCommandNotInRibbonItems()
        {
            // Converts CommandsNotInRibbon and sorts the result by Title for display.
            List<CommandItem> commandItems = GetItems(_galdalinRibbon.CommandsNotInRibbon);
            return commandItems.OrderBy(x => x.Title).ToList();
        }


        /// <summary>
        /// Gets the existing QAT items.
        /// </summary>
        /// <returns></returns>
        private List<object> GetExistingQATItems()
        {
            // Collects the live QAT elements in toolbar order, leaving out QatCustomizeButton and
            // a sticky-notes button that is collapsed and thus treated as removed.
            List<object> listOfItems = new List<object>();
            foreach (object item in (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items)
            {
                if (!(item is QatCustomizeButton))
                {
                    if (item is ButtonDropDown)
                    {
                        ButtonDropDown element = item as ButtonDropDown;
                        if ((_galdalinRibbon.StickyNotesCommand != null && _galdalinRibbon.StickyNotesCommand is ButtonDropDown) &&
                            element.Name == (_galdalinRibbon.StickyNotesCommand as ButtonDropDown).Name)
                        {
                            if (element.Visibility == Visibility.Collapsed)
                                continue;
                        }
                    }
                    listOfItems.Add(item);
                }
            }
            return listOfItems;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="qatItems">The qat items.</param>
        /// <returns></returns>
        private List<CommandItem> GetItems(List<object> qatItems)
        {
            // Converts ribbon elements to CommandItems. A customizable ButtonDropDown takes its
            // title from a string header, from a TextBlock header's string Tag, or from a
            // StackPanel header's first TextBlock Text. Elements that fit none of these cases are
            // dropped.
            CommandItems = new List<CommandItem>();
            foreach (object item in qatItems)
            {
                CommandItem cmdItem;
                if (item is ButtonDropDown && (Ribbon.GetIsCustomizable(item as ButtonDropDown)))
                {
                    ButtonDropDown element = item as ButtonDropDown;
                    if (element.Header != null && element.Header is string)
                    {
                        if (element.Image != null)
                            cmdItem = new CommandItem(element.Header.ToString().Trim(), element.Name, element.Image.Source);
                        else
                        {
                            // With no image, a placeholder bitmap from the resources assembly is
                            // used. The CommandItem receives the BitmapImage reference before
                            // EndInit completes its initialization.
                            BitmapImage bmp = new BitmapImage();
                            bmp.BeginInit();
                            bmp.UriSource = new Uri("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/placeholder_16.png", UriKind.RelativeOrAbsolute);
                            cmdItem = new CommandItem(element.Header.ToString().Trim(), element.Name, bmp);
                            bmp.EndInit();
                        }
                        CommandItems.Add(cmdItem);
                    }
                    else if (element.Header != null && element.Header is TextBlock)
                    {
                        // For a TextBlock header the title comes from its Tag, not its Text, and
                        // only when the Tag is a string.
                        TextBlock textBlock = (TextBlock)element.Header;
                        if (textBlock.Tag != null && textBlock.Tag is string)
                        {
                            if (element.Image != null)
                                cmdItem = new CommandItem(textBlock.Tag.ToString().Trim(), element.Name, element.Image.Source);
                            else
                            {
                                BitmapImage bmp = new BitmapImage();
                                bmp.BeginInit();
                                bmp.UriSource = new Uri("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/placeholder_16.png", UriKind.RelativeOrAbsolute);
                                cmdItem = new CommandItem(textBlock.Tag.ToString().Trim(), element.Name, bmp);
                                bmp.EndInit();
                            }
                            CommandItems.Add(cmdItem);
                        }
                    }
                    else if (element.Header != null && element.Header is StackPanel)
                    {
                        StackPanel stakPanelHeaderControl = element.Header as StackPanel;
                        if (stakPanelHeaderControl.Children != null && stakPanelHeaderControl.Children.Count > 0
                            && stakPanelHeaderControl.Children[0] is TextBlock)
                        {
                            // Only the first child is read, and only when it is a TextBlock; other
                            // StackPanel headers yield no entry.
                            TextBlock textBlock = ((StackPanel)element.Header).Children[0] as TextBlock;
                            if (element.Image != null)
                                cmdItem = new CommandItem(textBlock.Text.ToString().Trim(), element.Name, element.Image.Source);
                            else
                            {
                                BitmapImage bmp = new BitmapImage();
                                bmp.BeginInit();
                                bmp.UriSource = new Uri("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/placeholder_16.png", UriKind.RelativeOrAbsolute);
                                cmdItem = new CommandItem(textBlock.Text.ToString().Trim(), element.Name, bmp);
                                bmp.EndInit();
                            }
                            CommandItems.Add(cmdItem);
                        }
                    }
                }
                else if (item is CommonUIFramework.Controls.IntelliConnectControl.IntelliConnectControl)
                {
                    IntelliConnectControl.IntelliConnectControl control = item as IntelliConnectControl.IntelliConnectControl;
                    // Only the control whose inner element is named exactly "IntelliConnect" is
                    // converted, and it always gets the same fixed title.
                    if (control != null && ((control.IntelliConnect).Name.Equals("IntelliConnect")))
                    {
                        if (control.IntelliConnect.Image != null)
                            cmdItem = new CommandItem("Search MELRILIX Research", (control.IntelliConnect).Name, control.IntelliConnect.Image.Source);
                        else
                        {
                            BitmapImage bmp = new BitmapImage();
                            bmp.BeginInit();
                            bmp.UriSource = new Uri("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/placeholder_16.png", UriKind.RelativeOrAbsolute);
                            cmdItem = new CommandItem("Search MELRILIX Research", (control.IntelliConnect).Name, bmp);
                            bmp.EndInit();
                        }
                        CommandItems.Add(cmdItem);
                    }
                }

                // Customizable RibbonBars with string headers use CollapsedImage when it is
                // present and otherwise a null image, with no placeholder.
                if (item is RibbonBar && (Ribbon.GetIsCustomizable(item as RibbonBar)))
                {
                    RibbonBar element = item as RibbonBar;
                    if (element.Header != null && element.Header is string)
                    {
                        if (element.CollapsedImage != null)
                            cmdItem = new CommandItem(element.Header.ToString().Trim(), element.Name, element.CollapsedImage.Source);
                        else cmdItem = new CommandItem(element.Header.ToString().Trim(), element.Name, null);
                        CommandItems.Add(cmdItem);
                    }
                }
            }
            // Returns the list just stored in CommandItems, in input order; callers sort it when
            // needed.
            return CommandItems;
        }

        /// <summary>
        /// Sets the button visibility.
        /// </summary>
        private void SetButtonVisibility()
        {
            //Right button controls VISIBILITY
            if (AvailableCommandsListBox.Items.Count == 0 || AvailableCommandsListBox.SelectedIndex == -1)
            {
                // The right-move button needs a non-empty available list with a selection. btnOk
                // is only switched on in this method, never off.
                btnMoveRight.IsEnabled = false;
            }
            else if (AvailableCommandsListBox.Items.Count > 0 && AvailableCommandsListBox.SelectedIndex > -1)
            {
                btnMoveRight.IsEnabled = true;
                btnOk.IsEnabled = true;
            }

            //Left button control VISIBILITY
            if (SelectedCommandsListBox.Items.Count == 0 || SelectedCommandsListBox.SelectedIndex == -1)
            {
                // The left-move button follows the same rule for the chosen list.
                btnMoveLeft.IsEnabled = false;
            }
            else if (SelectedCommandsListBox.Items.Count > 0 && SelectedCommandsListBox.SelectedIndex > -1)
            {
                btnMoveLeft.IsEnabled = true;
            }

            //Up and Down button control VISIBILITY
            if (SelectedCommandsListBox.Items.Count == 0)
            {
                btnMoveUp.IsEnabled = false;
                btnMoveDown.IsEnabled = false;
            }

            // Index 0 disables Up before the last-index test is reached. Example: a single
            // selected item has Up off and Down on, and MoveUpDown's bounds check then makes Down
            // do nothing.
            if (SelectedCommandsListBox.SelectedIndex == -1)
            {
                btnMoveUp.IsEnabled = false;
                btnMoveDown.IsEnabled = false;
            }
            else if (SelectedCommandsListBox.SelectedIndex == 0)
            {
                btnMoveUp.IsEnabled = false;
                btnMoveDown.IsEnabled = true;
            }
            else if (SelectedCommandsListBox.SelectedIndex == SelectedCommandsListBox.Items.Count - 1)
            {
                btnMoveUp.IsEnabled = true;
                btnMoveDown.IsEnabled = false;
            }
            else
            {
                btnMoveUp.IsEnabled = true;
                btnMoveDown.IsEnabled = true;
            }
        }

        /// <summary>
        /// Enables the restore button.
        /// </summary>
        private void EnableRestoreButton()
        {
            // Enables Restore Default only when the chosen list holds more than two items.
            if (SelectedCommandsListBox.Items.Count > 2)
                btnRestoreDefault.IsEnabled = true;
            else
                btnRestoreDefault.IsEnabled = false;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Releases references and handlers, then tells the garbage collector no finalizer call
            // is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops references to the ribbon and the working lists. The dialog must not be
                // used after this, because nearly every method reads _galdalinRibbon.
                _galdalinRibbon = null;
                existingCommandItems = null;
                CommandItems = null;
                defaultCommandItems = null;

                // Detaching with new delegate instances works because delegate equality compares
                // target and method, so each handler added in the constructor or InitializeDialog
                // is removed.
                this.KeyDown -= new KeyEventHandler(CustomizeQATDialog_KeyDown);
                cmbCommands.SelectionChanged -= new SelectionChangedEventHandler(cmbCommands_SelectionChanged);
                //Handle the click event
                btnMoveLeft.Click -= new RoutedEventHandler(btnMoveLeft_Click);
                btnMoveRight.Click -= new RoutedEventHandler(btnMoveRight_Click);
                btnCancel.Click -= new RoutedEventHandler(btnCancel_Click);
                btnOk.Click -= new RoutedEventHandler(btnOk_Click);
                btnHelp.Click -= new RoutedEventHandler(btnHelp_Click);
                btnMoveUp.Click -= new RoutedEventHandler(btnMoveUp_Click);
                btnMoveDown.Click -= new RoutedEventHandler(btnMoveDown_Click);

                //Implement Selectionchanged event
                AvailableCommandsListBox.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(AvailableCommandsListBox_SelectionChanged);
                SelectedCommandsListBox.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(SelectedCommandsListBox_SelectionChanged);

                btnRestoreDefault.Click -= new RoutedEventHandler(btnRestoreDefault_Click);
            }
        }

        #endregion


    }
}
