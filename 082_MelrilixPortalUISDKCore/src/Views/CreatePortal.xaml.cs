/*
 * Drives a dialog that creates an integrated portal and then lets the same window go on editing
 * it. It loads the firm's users, security groups, folder templates and access groups through
 * CreatePortalPresenter, binds them to two grids, and turns the user's edits into entity lists
 * marked New, Modified, Deleted or Unchanged. Saving goes through SavePortal, which validates the
 * form, fills a PortalInformation via GetPortalInformation, and calls either CreatePortal or
 * UpdateIntegratedPortal depending on recordMode. After the first successful create, the window
 * switches recordMode from "Add" to "Edit", keeps the new portal id and server timestamp, and
 * reloads both grids, so later saves compare against that fresh state. Moving to the users tab, by
 * mouse or keyboard, prompts to save pending access group work first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using Melrilix.Portal.UI.Common.Resources;
using Melrilix.Portal.UI.Common.UIClasses;
using Melrilix.Portal.UI.SDKCore.UIClasses;
using MELRILIX.Nextgen.Portal.Service.Resource;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Windows.DataPresenter.Events;
using MELRILIX.CommonUIFramework.Controls;
using Infragistics.Windows.Editors.Events;
using Infragistics.Windows.Editors;
using System.Net.NetworkInformation;
using Infragistics.Windows.DataPresenter;
using PortalSecurityService = Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using UserSecurityGroup = Melrilix.Galdalin.Portal.Services.PortalAdmin.UserSecurityGroup;
using UserSecurityGroupList = Melrilix.Galdalin.Portal.Services.PortalAdmin.UserSecurityGroupList;
using UserList = Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList;
using User = Melrilix.Galdalin.Portal.Services.PortalSecurityService.User;
using EditModeEndingEventArgs = Infragistics.Windows.DataPresenter.Events.EditModeEndingEventArgs;
using EditModeValidationErrorEventArgs = Infragistics.Windows.Editors.Events.EditModeValidationErrorEventArgs;
using EntityMode = Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityMode;
using LicenseType = Melrilix.Galdalin.Portal.Services.PortalAdmin.LicenseType;
using UserPortal = Melrilix.Galdalin.Portal.Services.PortalAdmin.UserPortal;
using UserPortalList = Melrilix.Galdalin.Portal.Services.PortalAdmin.UserPortalList;

namespace Melrilix.Portal.UI.SDKCore.Views
{
    /// <summary>
    /// Interaction logic for CreatePortal.xaml
    /// </summary>
    internal partial class CreatePortal : Window, ILoginInfo
    {
        private PortalServiceFactory _portalServiceFactory;
        /// <summary>
        /// Login of the current user; its User supplies the FirmIntID, UserArea, UserID and
        /// UserGUID used by the loads and saves below.
        /// </summary>
        PortalSecurityService.LoginResponse _loginInfo;
        /// <summary>
        /// Exposed for ILoginInfo; the private setter means only this class can replace the login.
        /// </summary>
        public PortalSecurityService.LoginResponse LoginInfo
        {
            get { return _loginInfo; }
            private set { _loginInfo = value; }
        }

        /// <summary>
        /// Users of the firm and user area shown in gridusers. Each LoadUserList call replaces this
        /// list, and SavePortal and GetPortalInformation read IsSelected, FileMgmtSecurityGroup,
        /// OldSecurityGroup, AccessExpiry and ApproverFlg from its entries.
        /// </summary>
        UserList _users;
        CreatePortalPresenter _presenter;
        /// <summary>
        /// Folder templates bound to cmbFolderTemplate; the selected value is cast to long when the
        /// portal is built.
        /// </summary>
        CollaborationFolderTemplateList _folders;

        /// <summary>
        /// Either "Add" or "Edit". It starts as "Add", and SavePortal sets "Edit" after the first
        /// create, which moves SavePortal, GetPortalInformation, GetModifiedAccessGroupPortalList
        /// and LoadUserList to their edit branches. Most places compare with ==, but LoadUserList
        /// compares case-insensitively.
        /// </summary>
        string recordMode = "Add";
        /// <summary>
        /// True only while gridusers_CellChanged updates the header checkbox, so
        /// galdalinChkBoxSelectAll_Checked returns at once instead of pushing the header state back
        /// onto every row.
        /// </summary>
        bool _skipCheckBoxEvent;
        /// <summary>
        /// State object behind the select-all header checkbox, taken from the window resources on
        /// load.
        /// </summary>
        HeaderCheckBoxInfo _headerCheckBoxInfo;

        /// <summary>
        /// Parsed results left by txtFileExpiry_Validate and txtSize_Validate, which use them as
        /// their TryParse out targets. GetPortalInformation reads these instead of reparsing the
        /// text. Each is reset to 0 when its textbox is disabled.
        /// </summary>
        short _validatedFileExpiry = 0;
        short _validatedclientAreaSize = 0;

        /// <summary>
        /// Access groups as returned by the server, kept as the baseline for the change checks; the
        /// grid is bound to the separate copies in _bindedAccessGroupPortalList.
        /// </summary>
        AccessGroupPortalList _originalAccessGroupPortalList;
        /// <summary>
        /// Per-row copies made in GetAccessGroupPortalList and bound to gridAccessGroups. Grid
        /// edits land here and are compared with _originalAccessGroupPortalList by
        /// AccessGroupIntID.
        /// </summary>
        AccessGroupPortalList _bindedAccessGroupPortalList;
        /// <summary>
        /// The firm's security groups: the source of each user's file management group and of the
        /// security group combo provider.
        /// </summary>
        SecurityGroupList _securityGroupList;

        /// <summary>
        /// Set by GetModifiedAccessGroupPortalList in Add mode when any access group was newly
        /// ticked. It forces the save prompt even though the list returned in that mode is empty.
        /// </summary>
        bool _askConfirmForAdd = false;
        /// <summary>
        /// Id of the portal being edited. It is 0 until CreatePortal returns one and is passed as
        /// is to the access group lookup on load.
        /// </summary>
        long _portalIntID;
        /// <summary>
        /// Server timestamp read after each save and sent back as PortalInformation.Timestamp with
        /// the next update.
        /// </summary>
        byte[] _portalupdateTimeStamp;


        /// <summary>
        /// Stores the factory and login and builds the presenter before InitializeComponent. The
        /// handler subscriptions that follow use named controls, so they must stay after
        /// InitializeComponent.
        /// </summary>
        public CreatePortal(PortalServiceFactory portalServiceFactory, PortalSecurityService.LoginResponse loginInfo)
        {
            _portalServiceFactory = portalServiceFactory;
            this._loginInfo = loginInfo;
            _presenter = new CreatePortalPresenter(_portalServiceFactory);
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(CreatePortal_Loaded);

            // Tab switching is intercepted in the preview phase, so the access group check runs
            // before the TabControl changes its selected tab.
            this.tabCreatePortal.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(tabCreatePortal_PreviewMouseDown);
            this.tabCreatePortal.PreviewKeyDown += new KeyEventHandler(tabCreatePortal_PreviewKeyDown);
            // These edit-ending handlers copy cell editor values straight into the row objects.
            this.gridAccessGroups.EditModeEnding += new EventHandler<EditModeEndingEventArgs>(gridAccessGroups_EditModeEnding);
            this.gridusers.EditModeEnding += new EventHandler<EditModeEndingEventArgs>(gridusers_EditModeEnding);

            // Field validators for the four textboxes; each reads its textbox text directly and
            // ignores the value argument it is given.
            ValidationHelper.SetValidation(this.txtPortalName, string.Empty, txtPortalName_Validate);
            ValidationHelper.SetValidation(this.txtPortalAdminEmail, string.Empty, txtPortalAdminEmail_Validate);
            ValidationHelper.SetValidation(this.txtFileExpiry, string.Empty, txtFileExpiry_Validate);
            ValidationHelper.SetValidation(this.txtSize, string.Empty, txtSize_Validate);

            // NetworkAddressChanged is a static event raised off the UI thread; the handler
            // marshals its work to the dispatcher.
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
        }

        /// <summary>
        /// Updates the connection status text and icon. The check is
        /// NetworkInterface.GetIsNetworkAvailable, which reports whether any network interface is
        /// up; no server is contacted. Both branches do their UI work through a blocking
        /// Dispatcher.Invoke because the event arrives on a worker thread.
        /// </summary>
        void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    txtConnectionStatus.Text = MELRILIX.Nextgen.Portal.Service.Resource.Common.Portal_Info_ConnectedtoPortalServer;
                    // BeginInit and EndInit bracket the UriSource assignment on a new BitmapImage;
                    // the icon is loaded from a pack URI in the shared controls resource assembly.
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri("pack://application:,,,/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/connected_online_16.png");
                    bitmapImage.EndInit();
                    imgConnectionStatus.Source = bitmapImage;
                }));
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    txtConnectionStatus.Text = MELRILIX.Nextgen.Portal.Service.Resource.Common.Portal_Info_DisconnectedfromPortalServer;
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri("pack://application:,,,/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/disconnected_offline_16.png");
                    bitmapImage.EndInit();
                    imgConnectionStatus.Source = bitmapImage;
                }));
            }
        }



        /// <summary>
        /// Copies a check editor's new value into the AccessGroupPortal held in its Tag. Any
        /// failure, such as a missing Tag or a non-bool value, is caught and ignored, and the row
        /// is left as it was.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void xc_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                AccessGroupPortal agp = new AccessGroupPortal();
                agp = ((sender as XamCheckEditor).Tag as AccessGroupPortal);
                agp.IsSelected = (bool)e.NewValue;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Catches keyboard tab switching before the TabControl acts: Ctrl+Tab with either Ctrl
        /// key, read from Keyboard state, or Left/Right arrows while focus is on a TabItem. If the
        /// users tab is not the current tab, pending access group work is checked, and when
        /// ValidateAccessGroupDetail prompts it selects the resulting tab itself.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void tabCreatePortal_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.Tab))
                    || (Keyboard.IsKeyDown(Key.RightCtrl) && Keyboard.IsKeyDown(Key.Tab))
                    || ((e.Key == Key.Right || e.Key == Key.Left) && e.OriginalSource is TabItem))
                {
                    if (!this.tabUsers.IsSelected)
                    {
                        ValidateAccessGroupDetail();
                    }
                }
            }
            catch (Exception ex)
            { ExceptionHelper.Handle(ex); }
        }

        /// <summary>
        /// Runs on every mouse down inside the tab control, not only on tab headers.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void tabCreatePortal_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Commits any cell still in edit mode in gridAccessGroups first, so a pending
                // checkbox or date reaches _bindedAccessGroupPortalList before the change check
                // reads it.
                this.gridAccessGroups.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);

                // Only a click whose routed source is the TabItem named tabUsers triggers the
                // check; clicks on grid rows or other tabs do nothing more.
                if (e.Source != null && e.Source is TabItem && (e.Source as TabItem).Name.Equals("tabUsers"))
                {
                    ValidateAccessGroupDetail();
                }
            }
            catch (Exception ex)
            { ExceptionHelper.Handle(ex); }
        }

        /// <summary>
        /// Prompts to save when there is access group work: in Edit mode, any change found; in Add
        /// mode, any newly ticked group, signalled through _askConfirmForAdd. The change list here
        /// only decides whether to prompt, because SavePortal rebuilds its own. OK validates, saves
        /// and moves to the users tab; a failed validation or Cancel keeps the access groups tab
        /// selected.
        /// </summary>
        private void ValidateAccessGroupDetail()
        {
            AccessGroupPortalList agpList = GetModifiedAccessGroupPortalList();
            // Because && binds tighter than ||, this reads as (list non-empty and holding a
            // non-Unchanged entry) || _askConfirmForAdd. _askConfirmForAdd is read after the call
            // above has reset it and possibly set it.
            if (agpList != null && agpList.Count > 0 && agpList.Where(x => x.Mode != EntityMode.Unchanged).Count() > 0 || _askConfirmForAdd)
            {
                if (MessageBox.Show(UIResource.SDKCore_Msg_CreatePortalAreyousureyouwanttosaveportalandaccessgroups, UIResource.Common_Title, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    if (!Validate())
                    {
                        this.tabAccessGroups.IsSelected = true;
                    }
                    else
                    {
                        SavePortal();
                        this.tabUsers.IsSelected = true;
                    }
                }
                else
                {
                    this.tabAccessGroups.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Finds access group changes by matching each bound row to the original with the same
        /// AccessGroupIntID. Same tick state with a different ExpiresOn or ApproverFlg gives
        /// Modified; unticked before and ticked now gives New; ticked before and unticked now gives
        /// Deleted; anything else adds nothing. Example: original {7, ticked, no expiry} against
        /// bound {7, ticked, expiry set} gives Modified for 7, and original {9, ticked} against
        /// bound {9, unticked} gives Deleted for 9.
        /// </summary>
        private AccessGroupPortalList GetModifiedAccessGroupPortalList()
        {
            // Reset on every call, so a true left by an earlier check does not force a prompt.
            _askConfirmForAdd = false;
            AccessGroupPortalList agpList = new AccessGroupPortalList();
            // Edit mode does the full comparison. The original list may be null when the server
            // returned none, but in that case the bound list is empty and the loop never queries
            // it.
            if (this.recordMode != "Add" && _bindedAccessGroupPortalList != null)
            {
                AccessGroupPortal agp = null;
                foreach (var item in _bindedAccessGroupPortalList)
                {
                    // Matches an original whose IsSelected equals the row's, with both true or
                    // both false. A row whose tick changed falls through to the New and Deleted
                    // lookups below.
                    AccessGroupPortal originAgp = _originalAccessGroupPortalList.Where(a => ((a.IsSelected && item.IsSelected) || (!a.IsSelected && !item.IsSelected)) && a.AccessGroupIntID == item.AccessGroupIntID).FirstOrDefault();
                    if (originAgp != null)
                    {
                        if (originAgp.ExpiresOn != item.ExpiresOn || originAgp.ApproverFlg != item.ApproverFlg)
                        {
                            agp = new AccessGroupPortal();
                            agp.AccessGroupIntID = item.AccessGroupIntID;
                            // Dates are edited in local time and sent in UTC; a null expiry is
                            // passed through as null.
                            agp.ExpiresOn = item.ExpiresOn.HasValue ? item.ExpiresOn.Value.ToUniversalTime() : item.ExpiresOn;
                            agp.Mode = EntityMode.Modified;
                            agp.PortalIntID = _portalIntID;
                            // Modified entries carry BasedOn Portal and keep the Name and
                            // AccessGroupPortalIntID. New entries use BasedOn Self and leave
                            // AccessGroupPortalIntID unset.
                            agp.BasedOn = AccessGroupBasedOn.Portal;
                            agp.Name = item.Name;
                            agp.AccessGroupPortalIntID = item.AccessGroupPortalIntID;
                            agp.ApproverFlg = item.ApproverFlg;
                            agpList.Add(agp);
                        }
                    }
                    else
                    {
                        originAgp = _originalAccessGroupPortalList.Where(a => !a.IsSelected && item.IsSelected && a.AccessGroupIntID == item.AccessGroupIntID).FirstOrDefault();
                        if (originAgp != null)
                        {
                            agp = new AccessGroupPortal();
                            agp.AccessGroupIntID = item.AccessGroupIntID;
                            agp.BasedOn = AccessGroupBasedOn.Self;
                            agp.ExpiresOn = item.ExpiresOn.HasValue ? item.ExpiresOn.Value.ToUniversalTime() : item.ExpiresOn;
                            agp.Mode = EntityMode.New;
                            agp.PortalIntID = _portalIntID;
                            agp.BasedOn = AccessGroupBasedOn.Self;
                            agp.ApproverFlg = item.ApproverFlg;
                            agpList.Add(agp);
                        }
                        else
                        {
                            originAgp = _originalAccessGroupPortalList.Where(a => a.IsSelected && !item.IsSelected && a.AccessGroupIntID == item.AccessGroupIntID).FirstOrDefault();
                            if (originAgp != null)
                            {
                                agp = new AccessGroupPortal();
                                agp.AccessGroupIntID = item.AccessGroupIntID;
                                agp.BasedOn = AccessGroupBasedOn.Self;
                                agp.ExpiresOn = item.ExpiresOn.HasValue ? item.ExpiresOn.Value.ToUniversalTime() : item.ExpiresOn;
                                agp.Mode = EntityMode.Deleted;
                                agp.PortalIntID = _portalIntID;
                                agp.AccessGroupPortalIntID = item.AccessGroupPortalIntID;
                                agp.ApproverFlg = item.ApproverFlg;
                                agpList.Add(agp);
                            }
                        }
                    }
                }
            }
            else if (_bindedAccessGroupPortalList != null)
            {
                foreach (var item in _bindedAccessGroupPortalList)
                {
                    AccessGroupPortal originAgp = _originalAccessGroupPortalList.Where(a => !a.IsSelected && item.IsSelected && a.AccessGroupIntID == item.AccessGroupIntID).FirstOrDefault();
                    if (originAgp != null)
                    {
                        _askConfirmForAdd = true;
                        break;
                    }
                }
            }
            return agpList;
        }

        #region PreValidateCheck

        /// <summary>
        /// Form check run at the start of every SavePortal. It first ends gridusers edit mode so
        /// the last checkbox click is in _users, then stops at the first failing rule: the
        /// ValidationHelper check on the window, a Client Sub ID without a Client ID, no user
        /// ticked, or no folder template chosen.
        /// </summary>
        public bool Validate()
        {
            this.gridusers.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
            if (!ValidationHelper.Validate(this))
            {
                return false;
            }
            // A Sub ID with a blank Client ID fails; both blank or both filled passes.
            if (this.txtClientID.Text.Trim() == string.Empty
                         && this.txtClientSubID.Text.Trim() != string.Empty)
            {
                ExceptionHelper.DisplayErrorMessage(UIResource.SDKCore_Title_AddPortal,
                    UIResource.SDKCore_Msg_ClientIDRequiredMessage);
                return false;
            }
            if (!_users.Any(c => c.IsSelected))
            {
                ExceptionHelper.DisplayErrorMessage(UIResource.SDKCore_Title_AddPortal,
                  UIResource.SDKCore_Msg_AddPortalUserRequired);
                return false;
            }

            if (this.cmbFolderTemplate.SelectedValue == null)
            {
                ExceptionHelper.DisplayErrorMessage(UIResource.SDKCore_Title_AddPortal,
                  UIResource.SDKCore_Msg_AddPortalFolderTemplateRequired);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whitespace-only input counts as empty here and in the other text validators.
        /// </summary>
        bool txtPortalName_Validate(string value)
        {
            if (this.txtPortalName.Text.Trim() == string.Empty)
            {
                ValidationHelper.SetValidationErrorMessage(this.txtPortalName, UIResource.SDKCore_Msg_AddPortalNameRequired);
                return false;
            }
            return true;
        }

        bool txtPortalAdminEmail_Validate(string value)
        {
            if (this.txtPortalAdminEmail.Text.Trim() == string.Empty)
            {
                ValidationHelper.SetValidationErrorMessage(this.txtPortalAdminEmail, UIResource.SDKCore_Msg_AddPortalAdminEmailRequired);
                return false;
            }
            if (!CommonHelper.ValidateEmailAddress(this.txtPortalAdminEmail.Text))
            {
                ValidationHelper.SetValidationErrorMessage(this.txtPortalAdminEmail, UIResource.SDKCore_Msg_AddPortalAdminEmailInvalid);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A disabled box means no expiry, so 0 is stored and the field passes. Otherwise, text
        /// that is empty or made only of zeros fails as missing; for example, "000" becomes blanks
        /// after the replace. Text that is not a short, such as "abc" or "40000", fails as invalid,
        /// and so do negative numbers such as "-5". "12" passes and leaves 12 in
        /// _validatedFileExpiry.
        /// </summary>
        bool txtFileExpiry_Validate(string value)
        {
            if (this.txtFileExpiry.IsEnabled == false)
            {
                this._validatedFileExpiry = 0;
                return true;
            }

            if (this.txtFileExpiry.Text.Trim() == string.Empty || this.txtFileExpiry.Text.Replace('0', ' ').Trim() == string.Empty)
            {
                ValidationHelper.SetValidationErrorMessage(this.txtFileExpiry, UIResource.SDKCore_Msg_FileExpirationRequired);
                return false;
            }
            if (short.TryParse(this.txtFileExpiry.Text.Trim(), out _validatedFileExpiry))
            {
                if (_validatedFileExpiry < 0)
                {
                    ValidationHelper.SetValidationErrorMessage(this.txtFileExpiry, UIResource.SDKCore_Msg_AddPortalRetentionInvalid);
                    return false;
                }
                return true;
            }
            ValidationHelper.SetValidationErrorMessage(this.txtFileExpiry, UIResource.SDKCore_Msg_AddPortalRetentionInvalid);
            return false;
        }

        /// <summary>
        /// Same shape as the file expiry check, except that 0 is accepted: "0" parses to 0 and
        /// passes. A disabled box stores 0 and passes. Accepted values run from 0 to 32767, the
        /// short range.
        /// </summary>
        bool txtSize_Validate(string value)
        {
            if (this.txtSize.IsEnabled == false)
            {
                this._validatedclientAreaSize = 0;
                return true;
            }
            if (this.txtSize.Text.Trim() == string.Empty)
            {
                ValidationHelper.SetValidationErrorMessage(this.txtSize, UIResource.SDKCore_Msg_AddPortalStorageSizeRequired);
                return false;
            }
            if (short.TryParse(this.txtSize.Text.Trim(), out _validatedclientAreaSize))
            {
                if (_validatedclientAreaSize < 0)
                {
                    ValidationHelper.SetValidationErrorMessage(this.txtSize, UIResource.SDKCore_Msg_AddPortalStorageSizeInvalid);
                    return false;
                }
                return true;
            }
            ValidationHelper.SetValidationErrorMessage(this.txtSize, UIResource.SDKCore_Msg_AddPortalStorageSizeInvalid);
            return false;
        }
        #endregion

        #region Load Data

        /// <summary>
        /// Loads all data once the window is shown. Security groups must come first, because
        /// LoadUserList resolves each user's group from _securityGroupList. Any exception goes to
        /// ExceptionHelper.Handle, and loading stops there, so controls filled later stay empty.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void CreatePortal_Loaded(object sender, RoutedEventArgs e)
        {
            this.gridusers.ScrollingMode = ScrollingMode.DeferredWithScrollTips;
            this.gridAccessGroups.ScrollingMode = ScrollingMode.DeferredWithScrollTips;

            try
            {
                // The header checkbox state object is defined in the window resources; it starts
                // unticked.
                _headerCheckBoxInfo = this.Resources["headerCheckBoxInfo"] as HeaderCheckBoxInfo;
                _headerCheckBoxInfo.IsSelectAll = false;
                _headerCheckBoxInfo.IsFileAvailable = true;

                _securityGroupList = _presenter.GetSecurityGroupByFirmIntID(_loginInfo.User.FirmIntID);

                // Null portal info with recordMode still "Add": only admins start ticked.
                LoadUserList(null);

                _folders = _presenter.GetFolderTemplates(_loginInfo.User.FirmIntID);
                cmbFolderTemplate.ItemsSource = _folders;
                // Defaults to the first template returned.
                cmbFolderTemplate.SelectedIndex = 0;

                ComboBoxItemsProvider cbip = this.Resources["cboSecurityGroupsProvider"] as ComboBoxItemsProvider;
                cbip.ItemsSource = _securityGroupList;
                // _portalIntID is still 0 at this point; the mode letter "A" is passed as is to
                // the presenter.
                GetAccessGroupPortalList("A");
            }
            catch (Exception exp)
            {
                ExceptionHelper.Handle(exp);
            }
        }

        /// <summary>
        /// Reloads _users from the server and rebuilds each user's tick, approver flag, expiry and
        /// file management group, then rebinds gridusers, so unsaved grid state is discarded. Users
        /// found in the portal's RelatedUserList are ticked and take its ApproverFlag. In Edit mode
        /// the portal info must be non-null, because its RelatedUserList is read without a null
        /// check; the only null call comes from CreatePortal_Loaded while recordMode is "Add".
        /// </summary>
        private void LoadUserList(PortalInformation _portalInfo)
        {
            _users = _presenter.GetUserByFirmIntIDUserArea(_loginInfo.User.FirmIntID, _loginInfo.User.UserArea);

            if (_users != null && _users.Count > 0)
            {
                foreach (var pUser in _users)
                {
                    // Admins start ticked; everyone else starts unticked until matched below.
                    pUser.IsSelected = pUser.AdminFlg;

                    //Lets load the user file mgmt security group 
                    pUser.FileMgmtSecurityGroup = _securityGroupList.Where(
                        secgroup => secgroup.SecurityGroupIntID == pUser.DefaultFileMgmtRoleIntID).FirstOrDefault();

                    //if the security group is not found lets load the file mgmt user
                    if (pUser.FileMgmtSecurityGroup == null)
                    {
                        // The fallback is the security group whose trimmed name is "standard
                        // user", compared ignoring case.
                        pUser.FileMgmtSecurityGroup = _securityGroupList.Where(
                       secgroup => secgroup.Name.Trim().Equals("standard user", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                    }
                    // Sets the role id to the group actually shown, so a default role missing from
                    // the firm's groups is replaced by the fallback group's id.
                    pUser.DefaultFileMgmtRoleIntID = pUser.FileMgmtSecurityGroup.SecurityGroupIntID;

                    if (_portalInfo != null && _portalInfo.RelatedUserList != null)
                    {
                        foreach (var item in _portalInfo.RelatedUserList)
                        {
                            if (item.UserIntID == pUser.UserIntID)
                            {
                                pUser.IsSelected = true;
                                pUser.ApproverFlg = item.ApproverFlag;
                                break;
                            }
                        }
                    }

                    //Set the expiry date of each user
                    if (recordMode.Equals("edit", StringComparison.OrdinalIgnoreCase))
                    {
                        // Expiry comes from the related record for this portal and user and is
                        // converted from UTC to local time for display. A record without an expiry
                        // leaves AccessExpiry as fetched, and a missing record clears it.
                        UserPortal up;
                        up = _portalInfo.RelatedUserList.Where(up1 => up1.PortalIntID == _portalInfo.PortalIntID && up1.UserIntID == pUser.UserIntID).FirstOrDefault();
                        if (up != null)
                        {
                            if (up.Expiry.HasValue)
                                pUser.AccessExpiry = up.Expiry.Value.ToLocalTime();
                        }
                        else
                        {
                            pUser.AccessExpiry = null;
                        }
                    }
                    else
                        pUser.AccessExpiry = null;

                    // Add mode repeats the default group lookup and clears OldSecurityGroup, since
                    // there is no stored portal assignment to compare with.
                    if (!recordMode.Equals("edit", StringComparison.OrdinalIgnoreCase))
                    {
                        pUser.FileMgmtSecurityGroup = _securityGroupList.Where(
                       secgroup => secgroup.SecurityGroupIntID == pUser.DefaultFileMgmtRoleIntID).FirstOrDefault();

                        //if the security group is not found lets load the file mgmt user
                        if (pUser.FileMgmtSecurityGroup == null)
                        {
                            pUser.FileMgmtSecurityGroup = _securityGroupList.Where(
                           secgroup => secgroup.Name.Trim().Equals("standard user", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                        }
                        pUser.DefaultFileMgmtRoleIntID = pUser.FileMgmtSecurityGroup.SecurityGroupIntID;
                        pUser.OldSecurityGroup = null;
                    }
                    else
                    {
                        // Edit mode: OldSecurityGroup is the user's existing assignment for this
                        // portal. SavePortal compares it with FileMgmtSecurityGroup to emit New,
                        // Deleted or Unchanged entries, so it must reflect the server state at
                        // load time. The shown group is that assignment, else the default role,
                        // else "standard user".
                        PortalSecurityService.UserSecurityGroup userSecurityGroup = pUser.UserSecurityGroups.Where(ug => ug.PortalIntID != null && ug.PortalIntID == _portalIntID).FirstOrDefault();
                        pUser.OldSecurityGroup = userSecurityGroup;
                        if (pUser.OldSecurityGroup == null)
                        {
                            pUser.FileMgmtSecurityGroup = _securityGroupList.Where(
                          secgroup => secgroup.SecurityGroupIntID == pUser.DefaultFileMgmtRoleIntID).FirstOrDefault();
                        }
                        else
                        {
                            pUser.FileMgmtSecurityGroup = _securityGroupList.Where(
                          secgroup => secgroup.SecurityGroupIntID == userSecurityGroup.SecurityGroupIntID).FirstOrDefault();
                        }

                        if (pUser.FileMgmtSecurityGroup == null)
                        {
                            pUser.FileMgmtSecurityGroup = _securityGroupList.Where(
                           secgroup => secgroup.Name.Trim().Equals("standard user", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                        }
                        pUser.DefaultFileMgmtRoleIntID = pUser.FileMgmtSecurityGroup.SecurityGroupIntID;
                    }
                }
            }
            this.gridusers.DataSource = _users;


        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Closes the dialog with DialogResult true only when SavePortal returns true; a failed
        /// validation returns false and leaves the window open.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (SavePortal())
                {
                    this.DialogResult = true;
                    this.Close();
                }
            }
            catch (Exception exp)
            {
                ExceptionHelper.Handle(exp);
            }
        }

        /// <summary>
        /// Applies the header checkbox to every non-admin user; admin rows keep their current tick.
        /// An indeterminate header, with IsChecked null, makes .Value throw, and the catch reports
        /// it.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void galdalinChkBoxSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_skipCheckBoxEvent)
                    return;
                bool isChecked = ((GALDALINCheckBox)sender).IsChecked.Value;
                foreach (var item in _users)
                {
                    if (item.IsSelected != isChecked && !item.AdminFlg)
                    {
                        item.IsSelected = isChecked;
                    }
                }
            }
            catch (Exception exp)
            {
                ExceptionHelper.Handle(exp);
            }
        }

        /// <summary>
        /// Keeps the header checkbox in step with the rows. After the IsSelected edit is committed
        /// to the User object, IsSelectAll becomes true only when every user is ticked.
        /// _skipCheckBoxEvent is raised around the assignment so a header Checked event fired by it
        /// does not overwrite the rows.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void gridusers_CellChanged(object sender, CellChangedEventArgs e)
        {
            try
            {
                if (e.Cell.Field.Name == "IsSelected")
                {
                    // Commit first; without it, _users still holds the value from before the click
                    // and All() would read it.
                    this.gridusers.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);

                    _skipCheckBoxEvent = true;

                    _headerCheckBoxInfo.IsSelectAll = _users.All(c => c.IsSelected);

                    _skipCheckBoxEvent = false;
                }
            }
            catch (Exception exp)
            {
                ExceptionHelper.Handle(exp);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void gridAccessGroups_CellChanged(object sender, CellChangedEventArgs e)
        {
            try
            {
                if (e.Cell.Field.Name == "IsSelected")
                {
                    this.gridusers.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
                }
            }
            catch (Exception exp)
            {
                ExceptionHelper.Handle(exp);
            }
        }

        #endregion

        #region SavePortal

        /// <summary>
        /// Loads access groups for the firm and the current _portalIntID and keeps two lists: the
        /// server result as the baseline, and field-by-field copies bound to gridAccessGroups, so
        /// grid edits land on the copies and not on the baseline. Mode is not copied. A null or
        /// empty result binds an empty list and leaves the original as returned, possibly null.
        /// </summary>
        private void GetAccessGroupPortalList(string mode)
        {
            _originalAccessGroupPortalList = _presenter.GetAccessGroupsForPortal(_loginInfo.User.FirmIntID, _portalIntID, mode);
            if (_originalAccessGroupPortalList == null || _originalAccessGroupPortalList.Count <= 0)
                _bindedAccessGroupPortalList = new AccessGroupPortalList();
            else
            {
                _bindedAccessGroupPortalList = _originalAccessGroupPortalList.Select(aa => new AccessGroupPortal
                {
                    AccessGroupIntID = aa.AccessGroupIntID,
                    AccessGroupPortalIntID = aa.AccessGroupPortalIntID,
                    BasedOn = aa.BasedOn,
                    ExpiresOn = aa.ExpiresOn,
                    GroupType = aa.GroupType,
                    IsSelected = aa.IsSelected,
                    Name = aa.Name,
                    PortalIntID = aa.PortalIntID,
                    PortalName = aa.PortalName,
                    ApproverFlg = aa.ApproverFlg
                }).ToCustomList<AccessGroupPortal, AccessGroupPortalList>();
            }

            this.gridAccessGroups.DataSource = _bindedAccessGroupPortalList;
        }

        /// <summary>
        /// Validates, then creates the portal when recordMode is "Add" or updates it otherwise. It
        /// returns false only when validation fails; presenter exceptions propagate to the caller.
        /// Both paths end the same way: show a success message, refetch the portal to take its new
        /// Timestamp, and reload access groups with mode "e" and users with the refetched portal,
        /// so the next save compares against server state.
        /// </summary>
        private bool SavePortal()
        {
            PortalInformation portalInfo = null;
            if (!Validate()) return false;
            if (recordMode == "Add")
                portalInfo = new PortalInformation();
            else
            {
                // Edit starts from the stored portal, so GetPortalInformation can mark its
                // existing RelatedUserList entries instead of replacing them.
                portalInfo = _presenter.GetPortalByPortalIntID(_loginInfo.User.FirmIntID, _portalIntID);
            }

            PortalInformation newPortalInfo = GetPortalInformation(portalInfo);
            if (recordMode == "Add")
            {
                // Add mode sends only newly ticked groups, as New with BasedOn Self; nothing
                // exists yet to modify or delete.
                AccessGroupPortalList agpList = new AccessGroupPortalList();
                AccessGroupPortal agp = null;
                if (_bindedAccessGroupPortalList != null)
                {
                    foreach (var item in _bindedAccessGroupPortalList)
                    {
                        AccessGroupPortal originAgp = _originalAccessGroupPortalList.Where(a => !a.IsSelected && item.IsSelected && a.AccessGroupIntID == item.AccessGroupIntID).FirstOrDefault();
                        if (originAgp != null)
                        {
                            agp = new AccessGroupPortal();
                            agp.AccessGroupIntID = item.AccessGroupIntID;
                            agp.ExpiresOn = item.ExpiresOn.HasValue ? item.ExpiresOn.Value.ToUniversalTime() : item.ExpiresOn;
                            agp.Mode = EntityMode.New;
                            agp.PortalIntID = newPortalInfo.PortalIntID;
                            agp.BasedOn = AccessGroupBasedOn.Self;
                            agp.ApproverFlg = item.ApproverFlg;
                            agpList.Add(agp);
                        }
                    }
                }

                // Every ticked user gets a New security group assignment with PortalIntID and
                // UserSecurityGroupIntID of 0, since the portal has no id before CreatePortal
                // returns.
                UserSecurityGroupList ugList = new UserSecurityGroupList();
                UserSecurityGroup ug = null;
                foreach (var item in _users)
                {
                    if (item.IsSelected)
                    {
                        ug = new UserSecurityGroup();
                        ug.Mode = EntityMode.New;
                        ug.PortalIntID = 0;
                        ug.SecurityGroup = "";
                        ug.SecurityGroupIntID = item.FileMgmtSecurityGroup.SecurityGroupIntID;
                        ug.UserIntId = item.UserIntID;
                        ug.UserSecurityGroupIntID = 0;
                        ugList.Add(ug);
                    }

                }

                PortalResponse res = _presenter.CreatePortal(newPortalInfo, agpList, ugList);

                ExceptionHelper.DisplayInformationMessage(UIResource.SDKCore_Title_AddPortal, UIResource.SDKCore_Msg_AddPortalSuccessMessage);

                // From here the window is in edit mode. The returned PortalIntID becomes
                // _portalIntID, used by the access group lookup, OldSecurityGroup matching and the
                // next update.
                recordMode = "Edit";

                _portalIntID = res.PortalIntID;
                portalInfo = _presenter.GetPortalByPortalIntID(_loginInfo.User.FirmIntID, _portalIntID);
                _portalupdateTimeStamp = portalInfo.Timestamp;
                GetAccessGroupPortalList("e");
                LoadUserList(portalInfo);
                return true;
            }
            else
            {
                //Do changes for existing
                newPortalInfo.LastUpdatedBy = _loginInfo.User.UserID;
                // Must follow GetPortalInformation, which always sets Mode to New.
                newPortalInfo.Mode = EntityMode.Modified;
                newPortalInfo.PortalIntID = _portalIntID;
                // Sends back the timestamp read after the last save.
                newPortalInfo.Timestamp = _portalupdateTimeStamp;
                //Add,Update or delete acesssgroups to portal
                AccessGroupPortalList agpList = new AccessGroupPortalList();
                // Same change rules as GetModifiedAccessGroupPortalList, but PortalIntID comes
                // from newPortalInfo, which was just set to _portalIntID.
                if (_bindedAccessGroupPortalList != null)
                {
                    AccessGroupPortal agp = null;
                    foreach (var item in _bindedAccessGroupPortalList)
                    {
                        AccessGroupPortal originAgp = _originalAccessGroupPortalList.Where(a => ((a.IsSelected && item.IsSelected) || (!a.IsSelected && !item.IsSelected)) && a.AccessGroupIntID == item.AccessGroupIntID).FirstOrDefault();
                        if (originAgp != null)
                        {
                            if (originAgp.ExpiresOn != item.ExpiresOn || originAgp.ApproverFlg != item.ApproverFlg)
                            {
                                agp = new AccessGroupPortal();
                                agp.AccessGroupIntID = item.AccessGroupIntID;
                                agp.ExpiresOn = item.ExpiresOn.HasValue ? item.ExpiresOn.Value.ToUniversalTime() : item.ExpiresOn;
                                agp.Mode = EntityMode.Modified;
                                agp.PortalIntID = newPortalInfo.PortalIntID;
                                agp.BasedOn = AccessGroupBasedOn.Portal;
                                agp.Name = item.Name;
                                agp.AccessGroupPortalIntID = item.AccessGroupPortalIntID;
                                agp.ApproverFlg = item.ApproverFlg;
                                agpList.Add(agp);
                            }
                        }
                        else
                        {
                            originAgp = _originalAccessGroupPortalList.Where(a => !a.IsSelected && item.IsSelected && a.AccessGroupIntID == item.AccessGroupIntID).FirstOrDefault();
                            if (originAgp != null)
                            {
                                agp = new AccessGroupPortal();
                                agp.AccessGroupIntID = item.AccessGroupIntID;
                                agp.BasedOn = AccessGroupBasedOn.Self;
                                agp.ExpiresOn = item.ExpiresOn.HasValue ? item.ExpiresOn.Value.ToUniversalTime() : item.ExpiresOn;
                                agp.Mode = EntityMode.New;
                                agp.PortalIntID = newPortalInfo.PortalIntID;
                                agp.BasedOn = AccessGroupBasedOn.Self;
                                agp.ApproverFlg = item.ApproverFlg;

                                agpList.Add(agp);
                            }
                            else
                            {
                                originAgp = _originalAccessGroupPortalList.Where(a => a.IsSelected && !item.IsSelected && a.AccessGroupIntID == item.AccessGroupIntID).FirstOrDefault();
                                if (originAgp != null)
                                {
                                    agp = new AccessGroupPortal();
                                    agp.AccessGroupIntID = item.AccessGroupIntID;
                                    agp.BasedOn = AccessGroupBasedOn.Self;
                                    agp.ExpiresOn = item.ExpiresOn.HasValue ? item.ExpiresOn.Value.ToUniversalTime() : item.ExpiresOn;
                                    agp.Mode = EntityMode.Deleted;
                                    agp.PortalIntID = newPortalInfo.PortalIntID;
                                    agp.AccessGroupPortalIntID = item.AccessGroupPortalIntID;
                                    agp.ApproverFlg = item.ApproverFlg;
                                    agpList.Add(agp);
                                }
                            }
                        }
                    }
                }
                // Unticked users get no entry here; their removal is carried by the Deleted
                // UserPortal marks set in GetPortalInformation.
                UserSecurityGroupList ugList = new UserSecurityGroupList();
                UserSecurityGroup ug = null;
                foreach (var item in _users)
                {
                    if (item.IsSelected)
                    {
                        // No stored assignment: add one. Changed group: add the new one and delete
                        // the old one by its UserSecurityGroupIntID. Same group: send it as
                        // Unchanged with its existing ids. Example: a user moved from group 3 to
                        // group 5 produces New for 5 and Deleted for 3.
                        if (item.OldSecurityGroup == null)
                        {
                            ug = new UserSecurityGroup();
                            ug.Mode = EntityMode.New;
                            ug.PortalIntID = _portalIntID;
                            ug.SecurityGroup = "";
                            ug.SecurityGroupIntID = item.FileMgmtSecurityGroup.SecurityGroupIntID;
                            ug.UserIntId = item.UserIntID;
                            ug.UserSecurityGroupIntID = 0;
                            ugList.Add(ug);
                        }
                        else if (item.OldSecurityGroup.SecurityGroupIntID != item.FileMgmtSecurityGroup.SecurityGroupIntID)
                        {
                            ug = new UserSecurityGroup();
                            ug.Mode = EntityMode.New;
                            ug.PortalIntID = _portalIntID;
                            ug.SecurityGroup = "";
                            ug.SecurityGroupIntID = item.FileMgmtSecurityGroup.SecurityGroupIntID;
                            ug.UserIntId = item.UserIntID;
                            ug.UserSecurityGroupIntID = 0;
                            ugList.Add(ug);

                            ug = new UserSecurityGroup();
                            ug.Mode = EntityMode.Deleted;
                            ug.PortalIntID = _portalIntID;
                            ug.SecurityGroup = "";
                            ug.SecurityGroupIntID = item.OldSecurityGroup.SecurityGroupIntID;
                            ug.UserIntId = item.UserIntID;
                            ug.UserSecurityGroupIntID = item.OldSecurityGroup.UserSecurityGroupIntID;
                            ugList.Add(ug);
                        }
                        else
                        {
                            ug = new UserSecurityGroup();
                            ug.Mode = EntityMode.Unchanged;
                            ug.PortalIntID = _portalIntID;
                            ug.SecurityGroup = "";
                            ug.SecurityGroupIntID = item.OldSecurityGroup.SecurityGroupIntID;
                            ug.UserIntId = item.UserIntID;
                            ug.UserSecurityGroupIntID = item.OldSecurityGroup.UserSecurityGroupIntID;
                            ugList.Add(ug);
                        }
                    }
                }

                _presenter.UpdateIntegratedPortal(newPortalInfo, agpList, ugList);

                ExceptionHelper.DisplayInformationMessage(UIResource.SDKCore_Title_AddPortal, UIResource.SDKCore_Msg_UpdatePortalSuccessMessage);

                portalInfo = _presenter.GetPortalByPortalIntID(_loginInfo.User.FirmIntID, _portalIntID);
                _portalupdateTimeStamp = portalInfo.Timestamp;

                GetAccessGroupPortalList("e");

                LoadUserList(portalInfo);
                return true;
            }
        }

        /// <summary>
        /// Copies the form into portalInfo, which is a new object in Add mode and the stored portal
        /// in Edit mode, and returns the same instance. It always sets Mode to New, which
        /// SavePortal overrides for updates. Validate must have passed first, because the folder
        /// template selection is cast straight to long.
        /// </summary>
        private PortalInformation GetPortalInformation(PortalInformation portalInfo)
        {
            portalInfo.FirmIntID = this.LoginInfo.User.FirmIntID;
            // Format "N" writes the GUID as 32 hex digits without hyphens.
            portalInfo.CreatedBy = LoginInfo.User.UserGUID.ToString("N");

            portalInfo.Mode = EntityMode.New;
            portalInfo.Name = this.txtPortalName.Text;
            portalInfo.AdminEmailAddress = this.txtPortalAdminEmail.Text;
            portalInfo.CollaborationFolderTemplateIntID = (long)this.cmbFolderTemplate.SelectedValue;

            portalInfo.ActiveFlg = this.chkActivePortal.IsChecked.Value;
            portalInfo.GaldalinClientID = this.txtClientID.Text.Trim();
            portalInfo.GaldalinClientSubID = this.txtClientSubID.Text.Trim();

            // FileExpiry stays null unless the expiry checkbox is ticked and the validated value
            // is non-zero. PeriodType is set only in that case, from the Tag of the selected
            // period ComboBoxItem.
            portalInfo.FileExpiry = null;
            if (this.chkExpiryFiles.IsChecked.HasValue && this.chkExpiryFiles.IsChecked.Value)
            {
                if (this._validatedFileExpiry == 0)
                    portalInfo.FileExpiry = null;
                else
                {
                    portalInfo.FileExpiry = this._validatedFileExpiry;

                    portalInfo.PeriodType = (PeriodType?)(this.cmbPeriodType.SelectedItem as ComboBoxItem).Tag;
                }
            }
            portalInfo.PrivateAreaFlg = this.chkClientArea.IsChecked.Value;
            // Diskcost is written only when the private area is on; otherwise the value already on
            // portalInfo stays. The cast to long comes before the multiply: 50 gives 52,428,800,
            // and the largest short, 32767, gives 34,358,689,792, which would not fit in an int.
            if (portalInfo.PrivateAreaFlg)
            {
                portalInfo.Diskcost = (long)this._validatedclientAreaSize * 1048576;
            }

            portalInfo.LicenseType = LicenseType.Standard;
            // Builds the user links. Ticked users become UserPortal records in New mode with
            // expiry in UTC, appended in Add mode. In edit mode, an existing record for the same
            // UserIntID is marked Modified with BasedOn Portal when expiry or approver flag
            // differ, and Unchanged otherwise; users without a record are appended as New.
            foreach (var item in _users)
            {
                bool matched = false;
                if (item.IsSelected)
                {
                    UserPortal up = new UserPortal();
                    up.UserIntID = item.UserIntID;
                    up.LoggedInFlg = false;
                    up.Mode = EntityMode.New;
                    up.AdminFlg = item.AdminFlg;
                    if (item.AccessExpiry != null)
                        up.Expiry = item.AccessExpiry.Value.ToUniversalTime();
                    else
                        up.Expiry = null;
                    up.BasedOn = item.BasedOn;
                    up.ApproverFlag = item.ApproverFlg;
                    if (recordMode == "Add")
                    {
                        if (portalInfo.RelatedUserList == null)
                        {
                            portalInfo.RelatedUserList = new UserPortalList();
                        }
                       
                            portalInfo.RelatedUserList.Add(up);
                       
                    }
                    else
                    {
                        up.PortalIntID = portalInfo.PortalIntID;
                        matched = false;
                        if (portalInfo.RelatedUserList != null)
                        {
                            foreach (var userPortal in portalInfo.RelatedUserList)
                            {
                                if (userPortal.UserIntID == up.UserIntID)
                                {
                                    matched = true;
                                    if (userPortal.Expiry != up.Expiry || userPortal.ApproverFlag != up.ApproverFlag)
                                    {
                                        userPortal.Expiry = up.Expiry.HasValue ? up.Expiry.Value.ToUniversalTime() : up.Expiry;
                                        userPortal.BasedOn = UserPortalBasedOn.Portal;
                                        userPortal.ApproverFlag = up.ApproverFlag;
                                        userPortal.Mode = EntityMode.Modified;
                                    }
                                    else
                                        userPortal.Mode = EntityMode.Unchanged;
                                    break;
                                }
                            }
                            if (!matched)
                            {
                                if (portalInfo.RelatedUserList == null)
                                {
                                    portalInfo.RelatedUserList = new UserPortalList();
                                }
                                    portalInfo.RelatedUserList.Add(up);
                            }
                        }
                    }
                }
                else if (recordMode == "Edit")
                {
                    // Only an unticked user with an existing record is marked Deleted; unticked
                    // users who were never linked produce nothing.
                    if (portalInfo.RelatedUserList != null)
                    {
                        foreach (var userPortal in portalInfo.RelatedUserList)
                        {
                            if (item.UserIntID == userPortal.UserIntID)
                            {
                                userPortal.Mode = EntityMode.Deleted;
                                break;
                            }
                        }
                    }
                }
            }

            return portalInfo;
        }
        #endregion

        #region DataCellDesgin

        /// <summary>
        /// Writes IsSelected and ApproverFlg straight from the cell editor into the row's
        /// AccessGroupPortal and accepts the edit, so _bindedAccessGroupPortalList holds the change
        /// as soon as edit mode ends. Other fields are left to the grid, and exceptions, such as a
        /// non-bool editor value, are ignored.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void gridAccessGroups_EditModeEnding(object sender, EditModeEndingEventArgs e)
        {
            try
            {
                if (e.Cell.Field.Name == "IsSelected")
                {
                    (e.Cell.Record.DataItem as AccessGroupPortal).IsSelected = (bool)e.Editor.Value;
                    e.AcceptChanges = true;
                }
                else if (e.Cell.Field.Name == "ApproverFlg")
                {
                    (e.Cell.Record.DataItem as AccessGroupPortal).ApproverFlg = (bool)e.Editor.Value;
                    e.AcceptChanges = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the security group combo cell, whose editor Tag holds the row's UserIntID as a
        /// long. A chosen group becomes the user's FileMgmtSecurityGroup and
        /// DefaultFileMgmtRoleIntID and sets BasedOn Portal. An empty selection is refilled from
        /// the user's current group, so the cell does not end empty when the user had one.
        /// Exceptions are ignored.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void gridusers_EditModeEnding(object sender, EditModeEndingEventArgs e)
        {
            try
            {
                if (e.Cell.Field.Name == "DefaultFileMgmtRoleIntID")
                {
                    XamComboEditor xamComboEditor = e.Editor as XamComboEditor;
                    long userIntID = (long)xamComboEditor.Tag;
                    User user = _users.Where(cp => cp.UserIntID == userIntID).FirstOrDefault();
                    if (user != null && xamComboEditor.SelectedItem != null)
                    {
                        user.FileMgmtSecurityGroup = xamComboEditor.SelectedItem as SecurityGroup;
                        user.DefaultFileMgmtRoleIntID = user.FileMgmtSecurityGroup.SecurityGroupIntID;
                        user.BasedOn = UserPortalBasedOn.Portal;
                    }
                    else if (user != null && xamComboEditor.SelectedItem == null && user.FileMgmtSecurityGroup != null)
                    {
                        xamComboEditor.SelectedItem = user.FileMgmtSecurityGroup;
                        user.DefaultFileMgmtRoleIntID = user.FileMgmtSecurityGroup.SecurityGroupIntID;
                        user.BasedOn = UserPortalBasedOn.Portal;
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// A rejected access expiry date is reverted to its previous value and the error is marked
        /// handled before the message box states the date rule.
        /// </summary>
        private void accessGroupDateTimeEditor_EditModeValidationError(object sender, EditModeValidationErrorEventArgs e)
        {
            e.InvalidValueBehavior = InvalidValueBehavior.RevertValue;
            e.Handled = true;
            MessageBox.Show(UIResource.SDKCore_Msg_CreatePortalAccessexpirationdatemustbegreaterthanorequaltothecurrentdate, UIResource.Common_Title, MessageBoxButton.OK);
        }
    }

}
