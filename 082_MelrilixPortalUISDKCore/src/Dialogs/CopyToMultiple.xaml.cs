/*
 * Lets the user pick portals for copying the named file by moving entries between a left list of
 * available portals and a right list of chosen ones. When the window loads, it fetches the current
 * user's permissions and the portal list from the admin service, and fills the left list based on
 * the user's area and module permissions. The move and remove buttons transfer entries between
 * _availablePortals and _selectedPortals, then call filterPortals to rebuild _filteredPortals. The
 * left list is then rebound to that rebuilt list. The caller reads IsCancelled and SelectedPortals
 * once the window has closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using Melrilix.Portal.UI.Common.UIClasses;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Portal.UI.Common.Resources;
using Melrilix.Portal.UI.SDKCore.UIClasses;
using MELRILIX.CommonUIFramework.Controls;
using Melrilix.Portal.UI.SDKCore.Common;
using System.ComponentModel;
using User = Melrilix.Galdalin.Portal.Services.PortalSecurityService.User;
using UserArea = Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea;

namespace Melrilix.Portal.UI.SDKCore.Dialogs
{
    /// <summary>
    /// Interaction logic for CopyToMultiple.xaml
    /// </summary>
    internal partial class CopyToMultiple : Window
    {
        #region Variable Declarations
        /// <summary>
        /// Starts true, so closing the window any way other than a successful OK (Cancel button,
        /// title-bar close) reports the dialog as cancelled.
        /// </summary>
        private bool _isCancelled = true;
        /// <summary>
        /// Used only to build the window title.
        /// </summary>
        private string _fileName = string.Empty;
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.User _currentUser;
        PortalServiceFactory _factory;
        /// <summary>
        /// Portals the user has chosen, bound to the right list and handed back through
        /// SelectedPortals; the buttons keep each portal in either this list or _availablePortals.
        /// </summary>
        private BindingList<Melrilix.Galdalin.Portal.Services.PortalAdmin.ManagePortalInformation> _selectedPortals = new BindingList<Melrilix.Galdalin.Portal.Services.PortalAdmin.ManagePortalInformation>();
        /// <summary>
        /// Unfiltered pool of portals not yet chosen; filterPortals reads from it and never changes
        /// it.
        /// </summary>
        private BindingList<Melrilix.Galdalin.Portal.Services.PortalAdmin.ManagePortalInformation> _availablePortals = new BindingList<Melrilix.Galdalin.Portal.Services.PortalAdmin.ManagePortalInformation>();
        /// <summary>
        /// What the left list shows; filterPortals replaces it with a new list each time, which is
        /// why every caller rebinds ItemsSource afterwards.
        /// </summary>
        private BindingList<Melrilix.Galdalin.Portal.Services.PortalAdmin.ManagePortalInformation> _filteredPortals = new BindingList<Melrilix.Galdalin.Portal.Services.PortalAdmin.ManagePortalInformation>();
        #endregion

        #region Constructors..
        /// <summary>
        /// Copy To Multiple Constructor
        /// </summary>
        public CopyToMultiple(User currentUser, PortalServiceFactory factory, string fileName)
        {
            // The named controls must exist before the handlers below are attached to them.
            InitializeComponent();
            this._currentUser = currentUser;
            this._factory = factory;
            this._fileName = fileName;
            this.ResizeMode = System.Windows.ResizeMode.NoResize;
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.txtFilterText.TextChanged += new TextChangedEventHandler(txtFilterText_TextChanged);
            this.txtFilterText.GotFocus += new RoutedEventHandler(txtFilterText_GotFocus);
            this.txtFilterText.LostFocus += new RoutedEventHandler(txtFilterText_LostFocus);
            // Tag holds the placeholder text, which the focus handlers write into the box and
            // filterPortals treats as "no filter".
            this.txtFilterText.Tag = UIResource.SDKCore_Msg_EnterTexttoFilter;
            this.btnMoveAll.Click += new RoutedEventHandler(btnMoveAll_Click);
            this.btnRemoveAll.Click += new RoutedEventHandler(btnRemoveAll_Click);
            this.btnMoveSelected.Click += new RoutedEventHandler(btnMoveSelected_Click);
            this.btnRemoveSelected.Click += new RoutedEventHandler(btnRemoveSelected_Click);
            this.btnOK.Click += new RoutedEventHandler(btnOK_Click);
            this.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            // Service calls happen in the Loaded handler rather than here, so the permissions and
            // portal lists are fetched once the window has loaded.
            this.Loaded += new RoutedEventHandler(CopyToMultiple_Loaded);
        }

        #endregion

        #region Events

        /// <summary>
        /// btnCancel OnClick Event
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this._isCancelled = true;
            this.Close();
        }

        /// <summary>
        /// CopyToMultiple OnLoad Event
        /// </summary>
        private void CopyToMultiple_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // This method catches its own exceptions, so this outer catch only sees errors
                // thrown outside its try block.
                InitalizeWindow();
            }

            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// Initializes the CopyToMultiple window
        /// </summary>
        private void InitalizeWindow()
        {
            try
            {
                // Title is the resource prefix followed directly by the file name, with no
                // separator added here.
                this.Title = UIResource.SDKCore_Msg_CopytoMultiplePortals + this._fileName;
                ManagePortalInformationList managePortalsList;
                SecurityGroupPermissionList permissions = null;
                // Each request uses its own client, disposed by its using block before the next
                // one is created; permissions come first because the filtering below needs both
                // results.
                using (AdminServiceClient adminService = _factory.GetAdminService())
                {
                    permissions = _factory.PortalServiceRetry<SecurityGroupPermissionList>(() => adminService.GetPermissions(this._currentUser.UserIntID));
                }

                using (AdminServiceClient adminService = _factory.GetAdminService())
                {
                    managePortalsList = _factory.PortalServiceRetry<ManagePortalInformationList>(() => adminService.GetManagePortalList(this._currentUser.UserIntID));
                }

                ManagePortalInformationList availablePortals = new ManagePortalInformationList();
                // Three outcomes: MELRILIX-area users get only the joined subset, other users
                // holding Add on module code 405 get every portal returned, and everyone else gets
                // an empty list.
                if (this._currentUser.UserArea == UserArea.MELRILIX)
                {
                    // For internal users, only portals on which the user holds Add on module code
                    // 705 are kept; the join matches permission and portal on PortalIntID, and a
                    // portal with several matching permission rows is kept once.
                    availablePortals = (from perm in permissions join portal in managePortalsList on perm.PortalIntID equals portal.PortalIntID
                                        where perm.ModuleCode == 705 && perm.Add == true
                                        select new { perm, portal }).Select(a => a.portal).Distinct().ToCustomList<ManagePortalInformation, ManagePortalInformationList>();
                }

                else if (permissions.Any(perm => perm.ModuleCode == 405 && perm.Add == true))
                {
                    // No join with the permissions here, so the portal list is used exactly as the
                    // service returned it.
                    availablePortals = managePortalsList;
                }

                else
                {
                    availablePortals = new ManagePortalInformationList();
                }

                // Both fields now refer to the same list instance, so the left list first appears
                // in service order; the first filterPortals call swaps in a separate, sorted copy.
                this._availablePortals = availablePortals;
                this._filteredPortals = availablePortals;

                // Items display PortalName, and SelectedValue yields PortalIntID.
                this.lstbxEntityList.DisplayMemberPath = "PortalName";
                this.lstbxEntityList.SelectedValuePath = "PortalIntID";
                this.lstbxEntityList.ItemsSource = this._filteredPortals;

                this.lstbxEntityList_Copy.DisplayMemberPath = "PortalName";
                this.lstbxEntityList_Copy.SelectedValuePath = "PortalIntID";
                this.lstbxEntityList_Copy.ItemsSource = this._selectedPortals;
            }

            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// btnOK OnClick Event
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With nothing chosen, an information box is shown and the dialog stays open with
                // _isCancelled unchanged.
                if (this._selectedPortals == null || this._selectedPortals.Count == 0)
                {
                    string caption = UIResource.SDKCore_Title_AddPortal;
                    string strMsg = UIResource.SDKCore_Msg_SelectClient;

                    GALDALINMessageBox.ShowCustomMessageBox(caption, strMsg, 1, UIResource.SDKCore_Msg_OK, string.Empty, string.Empty, 1, null, GALDALINMessageBoxImage.Information);
                }

                else
                {
                    // Clearing the flag before Close is what lets the caller tell OK apart from
                    // every other way of closing.
                    this._isCancelled = false;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// btnRemoveSelected OnClick Event
        /// </summary>
        private void btnRemoveSelected_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Selected items are copied out first because removing an item from the bound list
                // also removes it from SelectedItems, which would change that collection while it
                // is being enumerated.
                BindingList<ManagePortalInformation> temporaryPortals = new BindingList<ManagePortalInformation>();
                foreach (ManagePortalInformation item in this.lstbxEntityList_Copy.SelectedItems)
                {
                    temporaryPortals.Add(item);
                }

                foreach (ManagePortalInformation aPortals in temporaryPortals)
                {
                    this._selectedPortals.Remove(aPortals);
                    // Returned portals are appended at the end; filterPortals restores name order.
                    this._availablePortals.Add(aPortals);
                }

                // The rebuilt _filteredPortals is a new object, so the left list must be rebound
                // to it on the next lines to show the returned portals.
                filterPortals();
                this.lstbxEntityList_Copy.ItemsSource = this._selectedPortals;
                this.lstbxEntityList.ItemsSource = this._filteredPortals;
                // Only the left list's selection is cleared here; the right list keeps whatever
                // selection survives the removal.
                this.lstbxEntityList.SelectedItems.Clear();
                this.lstbxEntityList.SelectedItems.Clear();
            }

            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// btnMoveSelected OnClick Event
        /// </summary>
        private void btnMoveSelected_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BindingList<ManagePortalInformation> temporaryPortals = new BindingList<ManagePortalInformation>();
                // Reads the left list's selection, which can only contain portals that passed the
                // current filter.
                foreach (ManagePortalInformation item in this.lstbxEntityList.SelectedItems)
                {
                    temporaryPortals.Add(item);
                }

                foreach (ManagePortalInformation aPortals in temporaryPortals)
                {
                    // Moving a portal adds it to the chosen list and drops it from the pool, so it
                    // cannot appear on both sides.
                    this._selectedPortals.Add(aPortals);
                    this._availablePortals.Remove(aPortals);
                }

                // The moved portals disappear from the left list only after this rebuild and the
                // rebind that follows.
                filterPortals();
                this.lstbxEntityList_Copy.ItemsSource = this._selectedPortals;
                this.lstbxEntityList.ItemsSource = this._filteredPortals;
                this.lstbxEntityList.SelectedItems.Clear();
                this.lstbxEntityList.SelectedItems.Clear();
            }

            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// btnRemoveAll OnClick Event
        /// </summary>
        private void btnRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BindingList<ManagePortalInformation> temporaryPortals = new BindingList<ManagePortalInformation>();
                // Items of the right list is every chosen portal, so this empties _selectedPortals
                // entirely.
                foreach (ManagePortalInformation item in this.lstbxEntityList_Copy.Items)
                {
                    temporaryPortals.Add(item);
                }

                foreach (ManagePortalInformation aPortals in temporaryPortals)
                {
                    this._selectedPortals.Remove(aPortals);
                    this._availablePortals.Add(aPortals);
                }

                filterPortals();
                this.lstbxEntityList_Copy.ItemsSource = this._selectedPortals;
                this.lstbxEntityList.ItemsSource = this._filteredPortals;
                this.lstbxEntityList.SelectedItems.Clear();
                this.lstbxEntityList.SelectedItems.Clear();
            }

            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// btnMoveAll OnClick Event
        /// </summary>
        private void btnMoveAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BindingList<ManagePortalInformation> temporaryPortals = new BindingList<ManagePortalInformation>();
                // Items holds only what the current filter shows, not the whole pool: with portals
                // Abc, Abd and Xyz and a filter that matches only Abc and Abd, those two move and
                // Xyz stays available.
                foreach (ManagePortalInformation item in this.lstbxEntityList.Items)
                {
                    temporaryPortals.Add(item);
                }

                foreach (ManagePortalInformation aPortals in temporaryPortals)
                {
                    this._selectedPortals.Add(aPortals);
                    this._availablePortals.Remove(aPortals);
                }

                filterPortals();
                this.lstbxEntityList_Copy.ItemsSource = this._selectedPortals;
                this.lstbxEntityList.ItemsSource = this._filteredPortals;
                this.lstbxEntityList.SelectedItems.Clear();
                this.lstbxEntityList.SelectedItems.Clear();
            }

            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// Filter Portals
        /// </summary>
        private void filterPortals()
        {
            string filterText = string.Empty;
            // An empty box or the unchanged placeholder both mean no filter; the placeholder check
            // is an exact, case-sensitive match against the trimmed text.
            if (this.txtFilterText.Text.Trim() == string.Empty || this.txtFilterText.Text.Trim() == this.txtFilterText.Tag.ToString())
            {
                // Sorting by PortalName puts returned portals back in order wherever they were
                // appended.
                this._filteredPortals = this._availablePortals.OrderBy(x => x.PortalName).ToCustomList<ManagePortalInformation, BindingList<ManagePortalInformation>>();
            }

            else
            {
                filterText = this.txtFilterText.Text.Trim();
                // Keeps portals whose PortalName passes StartsWithAIText against the trimmed text,
                // then sorts the matches by name; filterText is set only on this path.
                BindingList<ManagePortalInformation> tempList = this._availablePortals.Where(a => a.PortalName.StartsWithAIText(filterText)).OrderBy(x => x.PortalName).ToCustomList<ManagePortalInformation, BindingList<ManagePortalInformation>>();
                this._filteredPortals = tempList;
            }
        }

        /// <summary>
        /// txtFilterText OnLostFocus Event
        /// </summary>
        private void txtFilterText_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Restoring the placeholder text raises TextChanged, and filterPortals then treats
                // that text as no filter, so the full pool is shown.
                if (this.txtFilterText.Text.Trim() == string.Empty)
                {
                    this.txtFilterText.Text = this.txtFilterText.Tag.ToString();
                    this.txtFilterText.Foreground = (Brush)(new BrushConverter().ConvertFromString("#FFB9B9B9"));
                    this.txtFilterText.FontStyle = (System.Windows.FontStyle)(new FontStyleConverter().ConvertFromString("Italic"));
                }

                else if (this.txtFilterText.Text.Trim().Equals(this.txtFilterText.Tag.ToString().Trim(), StringComparison.CurrentCultureIgnoreCase))
                {
                    this.txtFilterText.Foreground = (Brush)(new BrushConverter().ConvertFromString("#FFB9B9B9"));
                    this.txtFilterText.FontStyle = (System.Windows.FontStyle)(new FontStyleConverter().ConvertFromString("Italic"));
                }

                else
                {
                    // Only the colour changes here; the font style keeps what GotFocus last set.
                    this.txtFilterText.Foreground = (Brush)(new BrushConverter().ConvertFromString("#FF000000"));
                }
            }

            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// txtFilterText OnGotFocus Event
        /// </summary>
        private void txtFilterText_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only placeholder text is cleared on focus; any real filter text stays so the
                // user can edit it.
                if (this.txtFilterText.Text.Trim().Equals(this.txtFilterText.Tag.ToString().Trim(), StringComparison.CurrentCultureIgnoreCase))
                {
                    // Clearing the text raises TextChanged, which reapplies an empty filter.
                    this.txtFilterText.Text = string.Empty;
                    this.txtFilterText.Foreground = (Brush)(new BrushConverter().ConvertFromString("#FF000000"));
                    this.txtFilterText.FontStyle = (System.Windows.FontStyle)(new FontStyleConverter().ConvertFromString("Normal"));
                }
            }

            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        /// <summary>
        /// txtFilterText OnTextChanged Event
        /// </summary>
        private void txtFilterText_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Returns early when the pool is empty, including when the text changes before the
                // window has loaded its portals. In that case _filteredPortals already reflects an
                // empty pool from the last rebuild.
                if (this._availablePortals == null || this._availablePortals.Count() == 0)
                {
                    return;
                }

                else
                {
                    // Every keystroke rebuilds and rebinds the left list; chosen portals are
                    // unaffected because filterPortals never touches _selectedPortals.
                    filterPortals();
                    this.lstbxEntityList_Copy.ItemsSource = this._selectedPortals;
                    this.lstbxEntityList.ItemsSource = this._filteredPortals;
                    this.lstbxEntityList.SelectedItems.Clear();
                    this.lstbxEntityList.SelectedItems.Clear();
                }
            }

            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// True unless OK closed the window with at least one portal chosen; the caller reads it
        /// once the window has closed.
        /// </summary>
        public bool IsCancelled
        {
            get { return this._isCancelled; }
        }

        /// <summary>
        /// Returns the live list the right-hand list is bound to, not a copy, so it reflects the
        /// final choice once the window has closed.
        /// </summary>
        public BindingList<ManagePortalInformation> SelectedPortals
        {
            get { return this._selectedPortals; }
        }
        #endregion
    }
}
