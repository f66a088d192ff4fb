using System.Collections.Generic;
using System.Linq;


namespace MELRILIX.CommonUIFramework.Common
{
    /// <summary>
    /// This class will hold the constands for the command items defined in the registry
    /// </summary>
    public class EventTopicNameConstants
    {
        #region Main UI Shell Window Topics

        /// <summary>
        /// On Update Multiple Window Closing Changed
        /// </summary>
        public const string UPDATEMULTIPLE_WINDOW_CLOSING = "UpdateMultipleWindowClosing";
        

        /// <summary>
        /// New tab has been added and needs to be selected.
        /// </summary>
        public const string RIBBON_TAB_ADDED = "topic://RibbonTabAdded";

        /// <summary>
        /// Status bar content changed
        /// </summary>
        public const string STATUSBAR_CONTENT_CHANGED_EVENT = "topic://StatusBarContentUpdated";

        
        /// <summary>
        /// Search text box content changed
        /// </summary>
        public const string SEARCH_TEXTBOX_CHANGE = "topic://SearchTextBoxContentUpdated";


        /// <summary>
        /// Left Nav Panel Added
        /// </summary>
        public const string LEFT_NAV_PANEL_ADDED = "topic://LeftNavPanelContentUpdated";

        /// <summary>
        /// Search box visibility changed
        /// </summary>
        public const string SEARCH_TEXTBOX_VISIBLE_CHANGED = "topic://SearchTextBoxVisibleChanged";

        /// <summary>
        /// Help icon visibility changed
        /// </summary>
        public const string HELP_ICON_UISHELL_VISIBLE_CHANGED = "topic://HelpIconVisibleChanged";

        /// <summary>
        /// Applicaiton window title changed
        /// </summary>        
        public const string SHELL_WINDOW_TITLE_CHANGED = "topic://ShellWindowTitleChanged";
        
        /// <summary>
        /// The application window is maximized or minimized
        /// </summary>
        public const string SHELL_WINDOW_STATE_CHANGED = "topic://ShellWindowStateChanged";

        /// <summary>
        /// Applicaiton window startup position changed
        /// </summary>
        public const string SHELL_WINDOW_STARTUP_POSITION_CHANGED = "topic://ShellWindowStartupPositionChanged";

        /// <summary>
        /// Shell Menu button got clicked
        /// </summary>
        public const string SHELL_MENU_CLICKED = "topic://ApplicationMenuButtonClicked";

        /// <summary>
        /// Shell QAT Menu button got clicked
        /// </summary>
        public const string SHELL_QAT_MENU_CLICKED = "topic://QatMenuButtonClicked";
        
        /// <summary>
        /// The Search Button has been clicked from title bar
        /// </summary>
        public const string SEARCH_CLICKED_FROM_TITLE_BAR = "topic://SearchClickedFromTitleBar";

        /// <summary>
        /// The Team Button has been clicked from title bar
        /// </summary>
        public const string TEAM_CLICKED = "topic://OnTeamClicked";

        
        /// <summary>
        /// Show / Hide Quick Access Toolbar
        /// </summary>
        public const string SHOW_HIDE_QAT = "topic://QATVisibiltyChanged";

        /// <summary>
        /// On / Off Application Menu
        /// </summary>
        public const string SHOW_HIDE_APPMENU = "topic://AppMenuVisibiltyChanged";        

        /// <summary>
        /// Main Window Closed
        /// </summary>
        public const string SHELL_WINDOW_CLOSED = "topic://ShellWindowClosed";

        /// <summary>
        /// Main Window Closing
        /// </summary>
        public const string SHELL_WINDOW_CLOSING = "topic://ShellWindowClosing";

        /// <summary>
        /// Shell user name changed
        /// </summary>
        public const string SHELL_USERNAME_CHANGED = "topic://ShellUserNameChanged";

        /// <summary>
        /// UID key handling
        /// </summary>
        public const string SHELL_ALT_DOWN = "topic://AltDownHandler";

        #endregion

        #region Firm Setup UI Topics

        /// <summary>
        /// FirmSetup Menu Selecion Changed
        /// </summary>
        public const string FIRM_SETUP_MENU_SELECTION_CHANGED = "topic://OnListBoxSelectionChanged";

        /// <summary>
        /// FirmSetup Save Clicked
        /// </summary>
        public const string FIRM_SETUP_SAVE_CLICKED = "topic://OnFirmSetupSaveClicked";

        /// <summary>
        /// Fimr Setup Save Clicked pass the grid records
        /// </summary>
        public const string SAVE_ORGANIZATIONAL_UNITS = "topic://OrgUnitsSave";
        
        /// <summary>
        /// FirmSetup Cancel Clicked
        /// </summary>
        public const string FIRM_SETUP_CANCEL_CLICKED = "topic://OnFirmSetupCancelClicked";

        /// <summary>
        /// Primary FirmSetup Save Clicked like close dialog
        /// </summary>
        public const string FIRM_SETUP_PRIMARY_SAVE_CLICKED = "PrimaryFirmSetupSaveClicked";

        /// <summary>
        /// Firm Setup got saved now navigate to client manager
        /// </summary>
        public const string FIRM_SETUP_SAVED = "FirmSetupSaved";


        /// <summary>
        /// Primary FirmSetup Cancel Clicked like close dialog
        /// </summary>
        public const string FIRM_SETUP_PRIMARY_CANCEL_CLICKED = "PrimaryFirmSetupCancelClicked";

        /// <summary>
        /// OUtlook Style All items TreeView load succesfully
        /// </summary>
        public const string FIRM_SETUP_TREEVIEW_ITEMS_LOADED = "FirmSetupTreeViewLoaded";

        /// <summary>
        /// Check for the Fimr Setup Plugins Errors
        /// </summary>
        public const string FIRM_SETUP_CHECK_PLUGINS_ERRORS = "FirmSetupPluginsErrorsCheck";

        /// <summary>
        /// Firm Setup help icon clicked
        /// </summary>
        public const string FIRM_SETUP_HELP_ICON_CLICKED = "FirmSetupHelpIconClicked";

        #endregion

        #region Session Timeout Topics
        /// <summary>
        /// Response from plugins to CreateSession. Plugins will subscirbe to SESSION_CREATING to respond.
        /// </summary>
        public const string SESSION_CREATING = "LoginSessionCreating";

        /// <summary>
        /// Publish SESSION_EXPIRINIG a minute before session expiration.
        /// </summary>
        public const string SESSION_EXPIRINIG = "LoginSessionExpiring";

        /// <summary>
        /// PreSessionCreating and PostSessionCreating.
        /// </summary>
        public const string SESSION_CREATED = "LoginSessionCreated";

        /// <summary>
        /// The topic names for extend session event.
        /// </summary>
        public const string SESSION_BEFOREEXTEND = "LoginSessionBeforeExtend";

        /// <summary>
        /// The topic names for extend session event.
        /// </summary>
        public const string SESSION_ONEXTEND = "LoginSessionOnExtend";

        /// <summary>
        /// Publish SESSION_ExpiredING when session is expired.
        /// </summary>
        public const string SESSION_EXPIRED = "LoginSessionExpired";

        /// <summary>
        /// The topic names for extend session event.
        /// </summary>
        public const string SESSION_AFTEREXTEND = "LoginSessionOnAfterExtend";


        /// <summary>
        /// Publish SESSION_RENEWNOTIFICATION to renew eg mail notification.
        /// </summary>
        public const string SESSION_RENEWNOTIFICATION = "LoginSessionRenew";

        /// <summary>
        /// Publish CLEANUP_BEFORE_SESSIONCLOSE. 
        /// </summary>
        public const string CLEANUP_BEFORE_SESSIONCLOSE = "CleanupBeforeSessionClose";

        #endregion

        #region Help Handling
        /// <summary>
        /// If plugin has handled help, command processor needs to know this.  Topic published 
        /// tells Command processor not to display help
        /// </summary>
        public const string SHELL_HELP_DISPLAYED = "ShellHelpDisplayed";
        #endregion

        #region User Options topics

        /// <summary>
        /// Useroptions Menu Selecion Changed
        /// </summary>
        public const string USEROPTIONS_MENU_SELECTION_CHANGED = "topic://OnListBoxSelectionChanged";

        /// <summary>
        /// Useroptions Save Clicked
        /// </summary>
        public const string USEROPTIONS_SAVE_CLICKED = "OnUserOptionsSaveClicked";

        /// <summary>
        /// Primary Useroptions Cancel Clicked like close dialog
        /// </summary>
        public const string USEROPTIONS_CANCEL_CLICKED = "OnUserOptionsCancelClicked";

        /// <summary>
        /// Primary Useroptions Save Clicked like close dialog
        /// </summary>
        public const string USEROPTIONS_PRIMARY_SAVE_CLICKED = "PrimaryUserOptionsSaveClicked";

        /// <summary>
        /// Primary Useroptions Cancel Clicked like close dialog
        /// </summary>
        public const string USEROPTIONS_PRIMARY_CANCEL_CLICKED = "PrimaryUserOptionsCancelClicked";

        /// <summary>
        /// Useroptions help icon clicked
        /// </summary>
        public const string USEROPTIONS_HELP_ICON_CLICKED = "UserOptionsHelpIconClicked";        

        /// <summary>
        /// Primary Useroptions Saved
        /// </summary>
        public const string USEROPTIONS_SAVED = "UserOptionsSaved";


        #endregion

        #region MELRILIX_FAMLists_MainModule

        /// <summary>
        /// Left Nav Selection Changed for FAM List
        /// </summary>
        public const string FAMLISTS_LEFTNAV_SELECTION_CHANGED = "OnFAMListLeftNavSelectionChanged";        

        /// <summary>
        /// Show Office Profile
        /// </summary>
        public const string SHOW_OFFICE_PROFILE = "OnShowOfficeProfile";

        /// <summary>
        /// Show Business Unit Profile
        /// </summary>
        public const string SHOW_BUSINESSUNIT_PROFILE = "OnShowBusinessUnitProfile";          

        /// <summary>
        /// List Main Module Loaded
        /// </summary>
        public const string LISTS_MAIN_MODULE_LOADED = "FAMListMainModuleLoaded";

        /// <summary>
        /// Show Active Directory Profile
        /// </summary>
        public const string SHOW_ACTIVEDIRECTORY_PROFILE = "OnShowActiveDirectoryProfile";          
        #endregion

        #region MELRILIX_CommonUI_CommandCenter_MainModule
        /// <summary>
        /// dashboard Left Nav Selection Changed for Command Center
        /// </summary>
        public const string DASHBOARD_LEFTNAV_SELECTION_CHANGED = "DashboardLeftNavSelectionChanged";

        /// <summary>
        /// recent task Left Nav Selection Changed for Command Center
        /// </summary>
        public const string RECENTTASK_LEFTNAV_SELECTION_CHANGED = "RecentTaskLeftNavSelectionChanged";

        /// <summary>
        /// recent task update links used to refresh the recent task links
        /// </summary>
        public const string RECENTTASK_UPDATE_LINKS = "RecentTaskUpdateLinks";

        /// <summary>
        /// Maintenance Window Closing
        /// </summary>
        public const string MAINTENANCE_WINDOW_CLOSING = "MaintenanceWindowClosing";
        #endregion

        #region MELRILIX_EFAM_Layout

        /// <summary>
        /// The F10 event
        /// </summary>
        public const string F10EVENT = "OnF10Event"; 
        /// <summary>
        /// To hide the manage teb in the layout plugin'
        /// </summary>
        public const string HIDE_MANAGE_TAB_IN_LAYOUT = "HideManageTab";
       
        
        #endregion MELRILIX_EFAM_Layout


        #region Staff Outlook Views Topics

        /// <summary>
        /// On Outlookview Clicked,Based on the Views the FAM List Controls should be Changed 
        /// </summary>
        public const string ON_OUTLOOK_VIEW_CLICKED = "topic://OnOutlookViewClicked";

        /// <summary>
        /// On Productivity Goals Clicked,Based on the user staff-selection FAM List Controls should be Changed 
        /// </summary>
        public const string ON_PRODUCTIVITY_GOALS_CLICKED = "topic://OnProductivityGoalsClicked";
        
        /// <summary>
        /// On Shared Outlookview Clicked,Based on the Views the FAM List Controls should be Changed 
        /// </summary>
        public const string ON_OUTLOOK_SHARED_VIEW_CLICKED = "topic://OnOutlookSharedViewClicked";

        /// <summary>
        /// Topic to DisableViews Tab
        /// </summary>
        public const string DISABLE_VIEWS_TAB = "topic://DisableViewsTab";

        #endregion

        #region Staff view

        /// <summary>
        /// Reload the views tree
        /// </summary>
        public const string RELOAD_TREE_VIEW = "topic://ReloadTreeView";


        /// <summary>
        /// Select the default item in My Views
        /// </summary>
        public const string SELECT_DEFAULT_MY_VIEW = "topic://SelectDefaultMyView";

        #endregion

        #region Staff Business Hours Topics

        /// <summary>
        /// On Business Hours Clicked,Based on the StaffView Combination FAM List Controls should be Changed 
        /// </summary>
        public const string ON_BUSINESS_HOURS_CLICKED = "topic://OnBusinessHoursClicked";

        /// <summary>
        /// Topic for a request to add a new business hour. It is a separate topic from
        /// ON_BUSINESS_HOURS_CLICKED above, so a handler subscribed to one never receives the
        /// other. Because this is a const, its text is copied into each assembly that references it
        /// when that assembly is compiled. If the value changes, every publisher and subscriber
        /// must be rebuilt, or the old and new strings stop matching each other.
        /// </summary>
        public const string NEW_BUSINESSHOUR_CLICKED = "topic://AddNewBusinessHour";

        /// <summary>
        /// Edit staff business hours
        /// </summary>
        public const string EDIT_STAFF_BH = "topic://EditStaffBH";

        /// <summary>
        /// Refresh the business hours grid
        /// </summary>
        public const string REFRESH_BUSINESSHOUR_GRID = "topic://RefreshBHGrid";

        #endregion

        #region Staff PodGrid Events

        public const string StaffProdGoalsClicked = "PRODGOALS_BUTTON_CLICKED";

        #endregion

        #region Staff Productivity Goals
        /// <summary>
        /// On Productivity Goals Clicked for plugins
        /// </summary>
        public const string COPYSTAFFPRODUCTIVITYGOALS = "topic://CopyStaffGoals";
        #endregion


        #region Client Productivity Goals
        /// <summary>
        /// Production Goals View selected for Client Plugins
        /// </summary>
        public const string PLUGIN_PRODUCTIVITYGOALS_CLICKED = "topic://SelectProdGoalView";
        #endregion

        #region Staff Management UpdateMulitpleAll

        /// <summary>
        /// UpdateMultiple via Manage Tab
        /// </summary>
        public const string ON_UPDATEMULTIPLEALL_SAVE_SUCCESSFULL = "topic://OnUpdateMultipleAllSaveSuccessful";

        /// <summary>
        /// UpdateMultiple via Manage Tab for Staff
        /// </summary>
        public const string ON_UPDATEMULTIPLEALL_STAFF_SAVE_SUCCESSFULL = "topic://OnUpdateMultipleAllStaffSaveSuccessful";

        #endregion

        #region MELRILIX_Client_EntityModule

        /// <summary>
        /// On Create Refresh ClientGroupGrid
        /// </summary>
        public const string On_Create_RefreshClientGroupGrid = "topic://OnCreateRefreshClientGroup";

        /// <summary>
        /// On Edit Refresh ClientGroupGrid
        /// </summary>
        public const string On_Edit_RefreshClientGroupGrid = "topic://OnEditRefreshClientGroup";

        /// <summary>
        /// delete client record
        /// </summary>
        public const string ON_DELETECLIENTRECORD = "topic://DeleteClientRecord";

        /// <summary>
        /// Client access group saved
        /// </summary>
        public const string ON_CAG_SAVE = "topic:\\ONCAGSAVE";
        
         /// <summary>
        /// OnStaffSave of WorkFlow_Staff Access Group Plugin
        /// </summary>
        public const string ON_STAFF_OPEN_FOR_ACCESSGROUPS = "topic://OnStaffOpenForAccessGroups";

        /// <summary>
        /// Display the CUC error in the OnClientDeletionFromGrid method of MELRILIX_ClientGrid_Popout plugin
        /// </summary>
        public const string ON_CLIENT_DELETION_INPLACE_ERROR = "topic://ShowClientDeletionError";

        /// <summary>
        /// DISABLE STICKY NOTES OPTION.
        /// </summary>
        public const string DISABLE_STICKY_NOTES_OPTION = "DisableStickyNotesOption";

        /// <summary>
        /// Disable/Enable Sticky Notes Feature.
        /// </summary>
        public const string STICKY_NOTES_FEATURE_DISABLED = "topic://StickyNotesFeatureDisabled";
        #endregion
        /// <summary>
        /// When Shell process recieves a command this method passes this event to other treeviews but 
        /// recognized only when the treeviews are loaded in contentWorkspace region
        /// </summary>
        public const string ONSHELLPROCESSRECIEVECOMMAND = "ONSHELLPROCESSRECIEVECOMMAND";
        
    }
}
