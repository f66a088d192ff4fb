/*
 * Holds the shared constant strings and small enums that the UI code uses as command, event and
 * setting keys. The interfaces at the top are the only types here with members to implement. Every
 * other type holds constants or enum values. The string fields are `const`, so their values are
 * copied into any assembly that uses them at compile time, and changing a value means rebuilding
 * those callers too. Several string values repeat across the static classes, so code that matches
 * only on the string cannot tell which class a key came from.
 */
using System;

namespace MELRILIX.CommonUIFramework.Common
{
    /// <summary>
    /// `WorkItem` is typed as `object`, so implementers and callers have to agree on and cast to
    /// the real type themselves.
    /// </summary>
    public interface ISmartPartWorkSpace
    {
        object WorkItem { get; set; }
    }

    public interface ISmartPartIdentity
    {
        string SmartPartName { get; set; }
    }

    /// <summary>
    /// `New` through `Exit` take the implicit values 0 to 4, while `Options` is fixed at 56. Adding
    /// a member before `Exit` shifts the later implicit values but never `Options`.
    /// </summary>
    public enum ShellMenus
    {
        New,
        Open,
        Save,
        SaveAs,
        Exit,
        Options = 56
    }

    /// <summary>
    /// Values are 0 to 3 in declaration order, so reordering members changes any number already
    /// stored or cast from this enum.
    /// </summary>
    public enum ShellQATMenus
    {
        New, 
        Folder, 
        Save, 
        Printer
    }

    #region UI Extension Constants
    /// <summary>
    /// Ex. constants for UI Extensions
    /// </summary>
    public static class UIExtensionConstantsStaff
    {
        /// <summary>Staff Tool Constants
        /// </summary>
        public const string STAFF_NEW_CLICK = "AddNewStaff";
        public const string STAFF_EDIT_CLICK = "EditStaff";
        public const string STAFF_DELETE_CLICK = "DeleteStaff";
        public const string TEAM_NEW_CLICK = "NewTeam";
        public const string TEAM_EDIT_CLICK = "EditTeam";
        public const string TEAM_DELETE_CLICK = "DeleteTeam";
        /// <summary>
        /// `TemplateNew`, `TemplateEdit` and `DeleteTemplate` are the same strings as the template
        /// constants in `UIExtensionConstantsClient`, so a handler keyed only on the value receives
        /// both.
        /// </summary>
        public const string TEMPLATE_NEW_CLICK = "TemplateNew";
        public const string TEMPLATE_EDIT_CLICK = "TemplateEdit";        
        public const string TEMPLATE_DELETE_CLICK = "DeleteTemplate";        
        public const string STAFF_MASTER_SETTINGS_CLICK = "StaffMasterSettings";
        public const string RESETPASSWORD_CLICK = "ResetPassword";
        public const string DELETE_CLICK = "DeleteClick";
        /// <summary>
        /// Same value as `UIExtensionConstantsClient.CLEAR_ALLITEMS`.
        /// </summary>
        public const string CLEAR_ALLITEMS = "ClearAllItemsClick";
        public const string STAFFTEMPLATETREE_CLICK = "OnTemplateClicked";
        public const string TEAMTREEVIEW_CLICK = "OnTeamClicked";
        public const string SECURITYGROUPSTREE_CLICK = "SecurityGroupsClick";
        public const string CLIENTACCESSGROUPSTREE_CLICK = "ClientAccessGroupsClick";
        public const string STAFFACCESSGROUPTREE_CLICK = "StaffAccessGroupsClick";
        public const string LICENSING_PRODUCTASSIGNMENT_CLICK = "LicensingProductAccess";
        public const string LICENSING_PRODUCTASSIGNMENT_EVENT = "LicensingProductAccessEvent";
        public const string STAFFMODEEVENT = "StaffMainView";
        public const string COPYSTAFFENTITY = "COPYSTAFFENTITY";
        /// <summary>
        /// `FindClicked`, `RefreshClicked` and `ExportClicked` also appear with the same values in
        /// `UIExtensionConstantsClient`.
        /// </summary>
        public const string FIND_CLICK = "FindClicked";
        public const string REFRESH_CLICK = "RefreshClicked";
        public const string EXPORT_CLICK = "ExportClicked";
        public const string HISTORICALSTAFF = "HISTORICALSTAFF";
        public const string BUSINESSHOUR_NEW_CLICK = "AddNewBusinessHour";
        public const string BUSINESSHOUR_EDIT_CLICK = "EditStaffBusinessHour";
        public const string SETUP_GOALS_CLICK = "SetupStaffGoals";
        public const string COPY_GOALS_CLICK = "CopyStaffGoals";
        public const string COPY_GOALS_PERIODS_CLICK = "CopyStaffGoalsToPeriods";
        public const string ROLL_GOALS_CLICK = "RolloverStaffGoals";

    }

    public static class UIExtensionConstantsStaffTemplates
    {
        /// <summary>Staff Template Tool Constants
        /// </summary>
        public const string STAFFTEMPLATETREEVIEW = "STAFFTEMPLATETREEVIEW";
    }
    #endregion

    /// <summary>
    /// Command name Constants
    /// </summary>
    public static class CommandNamesUserOptions
    {
        public const string USEROPTIONS_CLOSING = "UserOptionsWindowClosing";
    }

    /// <summary>
    /// Groups the client keys by the section comments below: shared verbs, client events, client
    /// group tool, templates, global options and client associate tool, followed by grid, print and
    /// pane keys.
    /// </summary>
    public static class UIExtensionConstantsClient
    {
        public const string NEW_RIBBON_BUTTON = "NewRibbonButton";
        public const string CLIENT_APPLICATION_CONTEXT_MENU_NEW = "ClientApplicationContextMenuNew";

        public const string OPEN_RIBBON_BUTTON = "OpenRibbonButton";
        public const string CLIENT_GRID_CONTEXT_MENU_OPEN = "ClientGridContextMenuOpen";
        public const string CLIENT_APPLICATION_CONTEXT_MENU_OPEN = "ClientApplicationContextMenuOpen";
        public const string CLIENT_MAINTENANCE_CLIENT_GROUP_TREEVIEW = "ClientMaintenanceClientGroupTreeView";
        public const string CLIENT_MAINTENANCE_OUTLOOK_BAR = "ClientMaintenanceOutlookBar";
        // Shared Extension Events
        public const string NEW_CLICK = "New";
        /// <summary>
        /// These shared values are bare verbs without a client prefix, unlike the client-specific
        /// keys that follow.
        /// </summary>
        public const string OPEN_CLICK = "Open";
        public const string COPY_CLICK = "Copy";
        public const string CREATE_TAB = "CreateTab";
        // Client Extension Events
        public const string CLIENT_NEW_CLICK = "AddNewClient";
        public const string CLIENT_EDIT_CLICK = "EditClient";
        public const string CLIENT_OPEN_SUB_MENU = "ClientOpenSubMenu";
        public const string OPEN_GENERAL_CLICK = "OpenGeneralClick";
        public const string OPEN_ADDRESSPHONE_CLICK = "OpenAddressPhoneClick";
        public const string OPEN_ADMIN_CLICK = "OpenAdminClick";
        public const string OPEN_CG_CLICK = "OpenCGClick";
        public const string OPEN_CAG_CLICK = "OpenCAGClick";
        public const string OPEN_CLIENT_NOTE_CLICK = "OpenClientNoteClick";
        public const string OPEN_CLIENT_CONTACT_CLICK = "OpenClientContactClick";
        public const string OPEN_CLIENT_ASSOCIATE_CLICK = "OpenClientAssociateClick";

        public const string CLIENT_DELETE_CLICK = "DeleteClient";        
        public const string CLIENT_UPDATEMULTIPLE_CLICK = "UpdateMultipleClient";        
        public const string CLIENT_UPDATEMULTIPLE_ALL_CLICK = "UpdateMultipleClientALL";
        public const string CLIENT_CLIENTTYPEONLY_CLICK = "ClientTypeOnly";
        // Client Group Tool Events
        public const string GROUP_NEW_CLICK = "NewGroup";
        public const string GROUP_EDIT_CLICK = "EditGroup";
        public const string GROUP_DELETE_CLICK = "DeleteGroup";
        public const string GROUP_OPEN_CLICK = "OpenClientGroupGeneral";
        public const string GROUP_ASSIGNEDCLIENTS_CLICK = "OpenAssignedClients";
        //Template events
        public const string TEMPLATE_NEW_CLICK = "TemplateNew";
        public const string TEMPLATE_EDIT_CLICK = "TemplateEdit";
        public const string TEMPLATE_DELETE_CLICK = "DeleteTemplate";

// Global options
        public const string CLIENT_MASTER_SETTINGS_CLICK = "ClientMasterSettings";

        // Client Associate Tool Events
        public const string CLIENT_ASSOCIATE_NEW_CLICK = "NewClientAssociate";
        public const string CLIENT_ASSOCIATE_EDIT_CLICK = "EditClientAssociate";
        public const string CLIENT_ASSOCIATE_DELETE_CLICK = "DeleteClientAssociate";
        /// <summary>
        /// The value begins with a space, so any lookup or comparison has to include that leading
        /// space to match.
        /// </summary>
        public const string CLIENT_ADDCLIENTONTHEFLY_CLICK = " AddClientOnTheFly";
        public const string CLIENT_ASSOCIATE_CONTACT = "ClientAssociateContacts";
        /// <summary>
        /// This value also begins with a space, which is part of the key.
        /// </summary>
        public const string CLIENT_ACCESSGROUPS = " ClientAccessGroups";
        public const string DELETE_CLIENT_ENTITY = "DeleteClientEntity";

        public const string BUSINESS_AFFILIATES = "OpenBusinessAffiliates";

        public const string COLUMN_SELECTION_CLICK = "ColumnSelectionClicked";
        public const string EXPORT_CLICK = "ExportClicked";
        public const string FIND_CLICK = "FindClicked";
        public const string REFRESH_CLICK = "RefreshClicked";
        public const string SELECT_ALL = "SelectAllClicked";

        public const string CLIENTPROFILE_SETUP_LEFTNAVIGATION = "ClientProfileSetupLeftNav";
        public const string CLIENTPROFILE_PROFILETREEVIEWITEM = "CLIENTPROFILE_PROFILETREEVIEWITEM";
        public const string CLIENTPROFILE_INQUIRY_TREEVIEW_ITEM = "ClientProfileInquiryTreeViewItem";

        public const string PRINT_CLICK = "ClientMainViewPrintClicked";
        public const string PRINT_SUBMENU_CLICK = "ClientMainViewPrintSubMenuClicked";
        public const string PRINT_PREVIEW_CLICK = "ClientMainViewPrintPreviewClicked";
        public const string QUICK_PRINT_CLICK = "ClientQuickPrintClicked";
        
        public const string CLEAR_ALLITEMS = "ClearAllItemsClick";
        /// <summary>
        /// Here, and for several keys below, the value is the same text as the constant name.
        /// </summary>
        public const string DELETE_CLIENT_LINK = "DELETE_CLIENT_LINK";
        public const string CLIENT_INQUIRY_LINK = "CLIENT_INQUIRY_LINK";
        public const string OPEN_CONTACT_FROM_CLIENTINQUIRY = "OPEN_CONTACT_FROM_CLIENTINQUIRY";
        public const string OFFICE_GUID = "OFFICE_GUID";
        public const string BUSINESSUNIT_GUID = "BUSINESSUNIT_GUID";
        /// <summary>
        /// The values of these two constants are code names rather than event names, unlike the
        /// rest of the class.
        /// </summary>
        public const string PANE_SECTION_CD = "ClientAddressSection";
        public const string PANE_MODULE_CD = "dbClientAddress";
        //Contact profile Refresh events
        public const string CONTACT_PROFILE_REFRESH_REQUIRED = "CONTACT_PROFILE_REFRESH_REQUIRED";
    }

    /// <summary>
    /// Each value in this class is distinct from the others in the class.
    /// </summary>
    public static class UIExtensionConstantsManageView
    {
        // ManageView tool events
        public const string MANAGEVIEW_NEWVIEW_CLICK = "AddNewView";
        public const string MANAGEVIEW_NEWFOLDER_CLICK = "AddNewFolder";
        public const string MANAGEVIEW_EDIT_CLICK = "EditView";
        public const string MANAGEVIEW_DELETE_CLICK = "DeleteView";
        public const string MANAGEVIEW_CUT_CLICK = "CutView";
        public const string MANAGEVIEW_PASTE_CLICK = "PasteView";
        public const string MANAGEVIEW_COPY_CLICK = "CopyView";
        public const string MANAGEVIEW_RENAME_CLICK = "RenameView";
        public const string MANAGEVIEW_CHANGEOWNER_CLICK = "ChangeOwner";
        public const string MANAGEVIEW_IMPORT_CLICK = "ImportView";
        public const string MANAGEVIEW_EXPORT_CLICK = "ExportView";
        public const string MANAGEVIEW_ADDSHAREDVIEW_CLICK = "AddSharedView";
        public const string MANAGEVIEW_SAVEVIEWAS_CLICK = "SaveViewAs";
    }

    public static class UIExtensionConstantsUserOptions
    {
        public const string USEROPTIONS_LEFTNAVIGATION = "UserOptionsLeftNav";
    }

    public static class UIExtensionConstantsDashobardClock
    {
        // DashBoard Clock Extension events
        public const string DASHBOARD_PRACTICE_CLOCK = "DashBoardPracticeClock";
    }


    public static class UIExtensionConstantsFirmSetup
    {
        // FirmSetup Extension events
        public const string FIRM_SETUP_LEFTNAVIGATION = "FirmSetupLeftNav";
    }

    public static class APPConfigConstantsFAM
    {
        /// <summary>
        /// The constant holds the key name `HelpFilePath`, not a file path itself.
        /// </summary>
        public const string HELP_ENGINE_FILE_PATH = "HelpFilePath";
    }

    /// <summary>
    /// Values run 0 to 3 in declaration order, and reordering changes any stored or cast number.
    /// </summary>
    public enum PGConstants
    {
        SetupPG,
        CopyPGToEmployees,
        CopyPGToEmployeePeriods,
        RollPGToNewYear
    }

    /// <summary>
    /// Enum for Batch client match criteria
    /// </summary>
    public enum BatchClientMatchCriteria
    {
        /// <summary>
        /// Values run 0 to 2 in declaration order: `ClientName` 0, `ClientIDSubID` 1, `FederalID`
        /// 2.
        /// </summary>
        ClientName,
        ClientIDSubID,
        FederalID
    }
}
