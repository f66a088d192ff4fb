using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevComponents.WpfRibbon;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <summary>
    /// Snapshot of the ribbon layout and quick access toolbar contents that can be saved and
    /// restored; the live ribbon reference is excluded from serialization, so only the backing
    /// fields travel.
    /// </summary>
    [Serializable]
    public class GaldalinRibbonPartInfo
    {
        #region Fields
        [NonSerialized]
        private GaldalinRibbon _galdalinRibbon;
        private bool _autoExpand;
        private bool _autoHideRibbonContent;
        private bool _isMinimized;
        private bool _isQuickAccessToolbarBelow;
        private List<string> _qatCollection = new List<string>();
        private string _selectedTab = string.Empty; 
        #endregion
       
        #region Constructors
        /// <summary>
        /// A default-constructed instance owns a fresh ribbon, so the property setters, which write
        /// to the ribbon first, have a target.
        /// </summary>
        public GaldalinRibbonPartInfo()
        {
            _galdalinRibbon = new GaldalinRibbon();     
        }

        public GaldalinRibbonPartInfo(GaldalinRibbon galdalinRibbon)
        {
            _galdalinRibbon = galdalinRibbon;
        }
        #endregion

        /// <summary>
        /// Method to assign values to a given info object
        /// </summary>
        public static void AssignValues(GaldalinRibbonPartInfo galdalinRibbonPartInfoTo, GaldalinRibbonPartInfo galdalinRibbonPartInfoFrom)
        {
            // FirstTimeLaunch is copied before QATCollection because the QATCollection setter
            // rebuilds the toolbar and reads FirstTimeLaunch to decide whether to add the research
            // control.
            galdalinRibbonPartInfoTo.AutoExpand = galdalinRibbonPartInfoFrom.AutoExpand;
            galdalinRibbonPartInfoTo.AutoHideRibbonContent = galdalinRibbonPartInfoFrom.AutoHideRibbonContent;
            galdalinRibbonPartInfoTo.IsMinimized = galdalinRibbonPartInfoFrom.IsMinimized;
            galdalinRibbonPartInfoTo.IsQuickAccessToolbarBelow = galdalinRibbonPartInfoFrom.IsQuickAccessToolbarBelow;
            galdalinRibbonPartInfoTo.FirstTimeLaunch = galdalinRibbonPartInfoFrom.FirstTimeLaunch;
            galdalinRibbonPartInfoTo.QATCollection = galdalinRibbonPartInfoFrom.QATCollection;
            galdalinRibbonPartInfoTo.SelectedTab = galdalinRibbonPartInfoFrom.SelectedTab;
        }

        public object Parent
        {
            get { return _galdalinRibbon;}
        }

        /// <summary>
        /// While a ribbon is attached the getter reads the live ribbon and the backing field is
        /// only a fallback; the setter writes both and needs a ribbon, since it dereferences it
        /// without a null check.
        /// </summary>
        public bool AutoExpand
        {
            get
            {
                if (_galdalinRibbon == null) return _autoExpand;
                return _galdalinRibbon.AutoExpand;
            }
            set{ _galdalinRibbon.AutoExpand = value; _autoExpand = value; }
        }

        public bool AutoHideRibbonContent
        {
            get
            {
                if (_galdalinRibbon == null) return _autoHideRibbonContent;
                return _galdalinRibbon.AutoHideRibbonContent;
            }
            set { _galdalinRibbon.AutoHideRibbonContent = value; _autoHideRibbonContent = value;}
        }

        public bool IsMinimized
        {
            get
            {
                if (_galdalinRibbon == null) return _isMinimized;
                return _galdalinRibbon.IsMinimized;
            }
            set{ _galdalinRibbon.IsMinimized = value; _isMinimized = value;}
        }

        public bool IsQuickAccessToolbarBelow
        {
            get
            {
                if (_galdalinRibbon == null) return _isQuickAccessToolbarBelow;
                return _galdalinRibbon.IsQuickAccessToolbarBelow;
            }
            set { _galdalinRibbon.IsQuickAccessToolbarBelow = value;_isQuickAccessToolbarBelow = value;}
        }

        /// <summary>
        /// Reading re-derives the list from the toolbar's current items, overwriting whatever was
        /// stored. Setting replaces the list and rebuilds the toolbar in list order.
        /// </summary>
        public List<string> QATCollection
        {
            get
            {
                if (_galdalinRibbon == null) return _qatCollection;
                populateQATCollection();
                return _qatCollection;
            }
            set { _qatCollection = value; BuildQAT(); }
        }

        /// <summary>
        /// This property will be true if this object is being created for the first time(the user has not selected anyting on the backstage options as yet)
        /// </summary>
        public bool FirstTimeLaunch { get; set; }   

        /// <summary>
        /// Gets or sets the Name of the selected tab on the ribbon.
        /// </summary>
        public string SelectedTab
        {
            get 
            {
                // The stored name is refreshed only when a tab is actually selected, so another
                // selected item leaves the last known tab name in place.
                if (_galdalinRibbon != null && _galdalinRibbon.SelectedItem != null && _galdalinRibbon.SelectedItem is RibbonTab) 
                    _selectedTab = ((RibbonTab)_galdalinRibbon.SelectedItem).Name;
                return _selectedTab;
            }
            set { _selectedTab = value;SelectTabOnName(_selectedTab); }
        }

        /// <summary>
        /// Names that resolve to no tab are ignored without error.
        /// </summary>
        private void SelectTabOnName(string name)
        {

            object obj = _galdalinRibbon.GetItemFromRibbon(name, _galdalinRibbon);
            if(obj is RibbonTab)
                ((RibbonTab)obj).IsSelected = true;
        }

        /// <summary>
        /// Each entry has the form "name;header". Entries without a ';' make the Split below yield
        /// one part and the [1] lookup throws.
        /// </summary>
        private void BuildQAT()
        {
            List<object> itemsToBeAdded = new List<object>();
            List<object> originalQATItems = new List<object>();

            //Check if the Dashboard Button is in the QAT, if not insert it on the first index.
            if (_qatCollection.FindIndex(c => c.Contains("Dashboard")) == -1)
                _qatCollection.Insert(0, "Dashboard;Dashboard");

            //Check if the Quick Print Button is in the QAT, if not insert it on the second index.
            if (_qatCollection.FindIndex(c => c.Contains("Quick Print")) == -1)
                _qatCollection.Insert(1, "Quick Print;Quick Print");

            //If sticky note is enabled then insert the sticky note in the QAT.
            if (_galdalinRibbon.StickyNotesCommand != null && _qatCollection.FindIndex(c => c.Contains(((ButtonDropDown)_galdalinRibbon.StickyNotesCommand).Name)) == -1)
                _qatCollection.Insert(2, ((ButtonDropDown)_galdalinRibbon.StickyNotesCommand).Name + ";" + ((ButtonDropDown)_galdalinRibbon.StickyNotesCommand).Header.ToString()); 

            //Insert the other buttons (Save etc..)
            if (_galdalinRibbon.DefaultCommands != null && _galdalinRibbon.DefaultCommands.Count > 4)
            {
                for (int i = 4; i < _galdalinRibbon.DefaultCommands.Count; i++)
                {
                    if (_galdalinRibbon.DefaultCommands[i] is ButtonDropDown)
                    {
                        ButtonDropDown btn = (ButtonDropDown)_galdalinRibbon.DefaultCommands[i];
                        if (_qatCollection.FindIndex(c => c.Split(';')[0] == btn.Name) != -1)
                            continue;
                        if (btn.Header is string)
                            _qatCollection.Insert(Math.Min(i, _qatCollection.Count), btn.Name + ";" + btn.Header.ToString());
                        else
                            _qatCollection.Insert(Math.Min(i, _qatCollection.Count), btn.Name + ";" + string.Empty);
                    }
                }
            }
            


            foreach (string item in _qatCollection)
            {
                var individualValues = item.Split(';');
                //First check if the item is already present in the QAT. The item will be the Dasboard or Quick Print if they are not deleted from the Qat.
                var qatItem = GetItemFromQAT(individualValues[0], individualValues[1]);
                // Lookup order: an existing toolbar button, then buttons from other modules, then
                // ribbon tabs, then the application menu. The first match wins and unmatched names
                // are dropped.
                if (qatItem == null) //Get the application level buttons
                    qatItem = GetItemFromOtherModuleCommands(individualValues[0]);
                if (qatItem == null) //Get the item from the non application level buttons and add it to the collection.
                    qatItem = _galdalinRibbon.GetItemFromRibbon(individualValues[0], _galdalinRibbon);
                if (qatItem == null) //Get the item from the Back Stage.
                    qatItem = _galdalinRibbon.GetItemFromRibbon(individualValues[0], _galdalinRibbon.ApplicationMenu);
                if (qatItem != null)
                    itemsToBeAdded.Add(qatItem);
            }
            // We will get the intelliconnect here whether or not it is added to the collection.
            object intelliConnectObj = null;

            //Also get all the buttons that already exists in the QAT
            foreach (var item in ((GaldalinRibbonQat)_galdalinRibbon.QuickAccessToolbar).Items)
            {
                //The QatCustomizeButton is an internal item inside the Qat and it cannot be moved, hence we will not add it.
                if (item is QatCustomizeButton)
                    continue;

                //Get the intelliconnect instance if present so that after we move the items in the Qat we can place this at the right location all the time
                if (item is IntelliConnectControl.IntelliConnectControl)
                    intelliConnectObj = item;

                originalQATItems.Add(item);
            }

            //Remove the existing QAT items (except the sticky notes button) so that they can be inserted again in the order of the collection.
            foreach (var item in originalQATItems)
            {
                // The sticky notes button is kept in the toolbar. In the insert loop below it is
                // taken from index 0 and placed at its collection position.
                if (item is ButtonDropDown)
                {
                    ButtonDropDown btn = item as ButtonDropDown;
                    if (_galdalinRibbon.StickyNotesCommand != null && _galdalinRibbon.StickyNotesCommand is ButtonDropDown)
                    {
                        ButtonDropDown stikyNoteButton = _galdalinRibbon.StickyNotesCommand as ButtonDropDown;
                        if (btn.Name == stikyNoteButton.Name)
                        {
                            continue;
                        }
                    }
                }
                _galdalinRibbon.RemoveFromQat(item);
            }

            //Now insert all the items into the QAT.
            int index = -1;
            string originalTabName = SelectedTab;
            // The ribbon is hidden while items are moved and tabs are switched, so the user does
            // not see the toolbar rebuild or the tabs flicker.
            _galdalinRibbon.Visibility = Visibility.Collapsed;
            bool qatContainsIntelliConnect = false;
            foreach (var item in itemsToBeAdded)
            {
                GaldalinRibbonQat qat = _galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat;
                index++;
                if (item is ButtonDropDown)
                {
                    ButtonDropDown btn = item as ButtonDropDown;
                    if (_galdalinRibbon.StickyNotesCommand != null && _galdalinRibbon.StickyNotesCommand is ButtonDropDown)
                    {
                        ButtonDropDown stikyNoteButton = _galdalinRibbon.StickyNotesCommand as ButtonDropDown;
                        if (btn.Name == stikyNoteButton.Name && qat.Items.Contains(item))
                        {
                            qat.Items.Remove(item);
                            qat.Items.Insert(index, item);
                            continue;
                        }
                    }
                }

                //Check whether the intelliconnect control is getting added in the QAT.
                if (item is IntelliConnectControl.IntelliConnectControl)
                {
                    qatContainsIntelliConnect = true;
                }

                // Items that were already toolbar items are re-added just before the customize
                // button. Other items go through AddToQat after their owning tab has been
                // selected.
                if (originalQATItems.IndexOf(item) >= 0)
                {
                    if (qat.Items.Count > 0)
                        qat.Items.Insert(((GaldalinRibbonQat)_galdalinRibbon.QuickAccessToolbar).Items.Count - 1, item);
                    else
                        qat.Items.Add(item);
                }

                else
                {
                    //If the RibbonGroups are within the RibbonTab, then the tabs will have to be selected before adding the item into the Qat.
                    object parentRibbonTab = _galdalinRibbon.GetRibbonTab(item as DependencyObject);
                    // The owning tab is selected only when it differs from the last one selected,
                    // which avoids redundant tab switches.
                    if (parentRibbonTab != null && parentRibbonTab is RibbonTab && !originalTabName.Equals(((RibbonTab)parentRibbonTab).Name))
                    {
                        _galdalinRibbon.SetFocusOnTab(((RibbonTab)parentRibbonTab).Name);
                        originalTabName = ((RibbonTab)parentRibbonTab).Name;   
                    }
                    
                    _galdalinRibbon.AddToQat(item);
                }
            }

            // On a first build the research control is put back even if the saved list left it
            // out. After this, FirstTimeLaunch is true and saved settings decide.
            if (!qatContainsIntelliConnect && !FirstTimeLaunch)
            {
                //If it is the first time launch then we need to insert the IQ control always in the QAT, the other time it should be based on the settings file present in the Users folder.
                FirstTimeLaunch = true;
                GaldalinRibbonQat qat = _galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat;
                if (intelliConnectObj != null)
                {
                    
                    if (qat.Items.Count > 0)
                        qat.Items.Insert(((GaldalinRibbonQat)_galdalinRibbon.QuickAccessToolbar).Items.Count - 1, intelliConnectObj);
                    else
                        qat.Items.Add(intelliConnectObj);
                }
            }

            if (!FirstTimeLaunch)
                FirstTimeLaunch = true;

            // This restores the selected tab if adding items switched to another tab.
            if (!SelectedTab.Equals(originalTabName))
                SelectTabOnName(SelectedTab);
            _galdalinRibbon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The command name is matched without regard to case. Null is returned when no
        /// other-module buttons are registered.
        /// </summary>
        public object GetItemFromOtherModuleCommands(string commandItem)
        {
            if (_galdalinRibbon.OtherModuleQATButtons != null)
            {
                //Get all the buttons that might have been added through othe Application.AppCommon modules.
                return _galdalinRibbon.OtherModuleQATButtons.Find(bdd => bdd.Name.ToUpperInvariant().Equals(commandItem.ToUpperInvariant()));   
            }
            return null;
        }

        public object GetItemFromQAT(string name, string title)
        {
            foreach (var item in (_galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat).Items)
            {
                if (item is ButtonDropDown)
                {
                    ButtonDropDown btn = item as ButtonDropDown;
                    if (btn.Header == null)
                        continue;

                    // Dashboard and Quick Print are matched by header, because their names may
                    // differ from the stored name. Every other button is matched by name.
                    if (title.Equals("Dashboard"))
                    {
                        if(!btn.Header.Equals(title))
                            continue;

                        return item;
                    }

                    if (title.Equals("Quick Print"))
                    {
                        if (!btn.Header.Equals(title))
                            continue;

                        return item;
                    }

                    if (!btn.Name.Equals(name))
                        continue;

                    return item;
                }
                // The research control is matched by the name of its inner IntelliConnect object
                // against the stored title.
                if (item is IntelliConnectControl.IntelliConnectControl)
                {
                    IntelliConnectControl.IntelliConnectControl iq = item as IntelliConnectControl.IntelliConnectControl;
                    if (iq.IntelliConnect != null && iq.IntelliConnect.Name.Equals(title))
                        return item;
                }
            }
            return null;
        }

        /// <summary>
        /// This rebuilds the list from the toolbar in display order, writing "name;header" with
        /// trimmed values. A non-string header is stored as an empty title, and a button with a
        /// null header is skipped.
        /// </summary>
        public void populateQATCollection()
        {
            if (_galdalinRibbon == null || _galdalinRibbon.QuickAccessToolbar == null)
                return;
            GaldalinRibbonQat qat = _galdalinRibbon.QuickAccessToolbar as GaldalinRibbonQat;
            _qatCollection.Clear();
            foreach (var item in qat.Items)
            {
                if (item is QatCustomizeButton)
                    continue;
                if (item is ButtonDropDown)
                {
                    ButtonDropDown btn = item as ButtonDropDown;
                    if (btn.Header != null)
                    {
                        if (btn.Header is string)
                            _qatCollection.Add(btn.Name.ToString().Trim() + ";" + btn.Header.ToString().Trim());
                        else
                            _qatCollection.Add(btn.Name.ToString().Trim() + ";" + string.Empty);
                    }
                    continue;
                }
                if (item is IntelliConnectControl.IntelliConnectControl)
                {
                    IntelliConnectControl.IntelliConnectControl iq = item as IntelliConnectControl.IntelliConnectControl;
                    if (iq.IntelliConnect != null)
                        _qatCollection.Add(iq.IntelliConnect.Name.ToString().Trim() + ";" + iq.IntelliConnect.Name.ToString().Trim());
                    continue;
                }
            }

            if (!FirstTimeLaunch)
            {
                FirstTimeLaunch = true;
            }
        }
    }
}
