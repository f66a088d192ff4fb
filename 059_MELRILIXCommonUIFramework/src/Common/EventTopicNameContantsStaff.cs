namespace MELRILIX.CommonUIFramework.Common
{
    public class EventTopicNameContantsStaff
    {
        //For refreshing grid after single or multiple staff deletion and group deletion
        public const string On_Delete_RefreshGrid = "OnDeleteRefreshGrid";

        public const string STAFF_TEMPLATE_SELECTED = "StaffTemplateSelected";
        /// <summary>
        /// These three change topics keep the STAFF_ prefix and underscores inside the value
        /// itself, unlike the mixed-case values around them.
        /// </summary>
        public const string STAFF_BUSINESSUNITCHANGED = "STAFF_BUSINESSUNITCHANGED";
        public const string STAFF_HOMEOFFICECHANGED = "STAFF_HOMEOFFICECHANGED";
        public const string STAFF_POSITIONCHANGED = "STAFF_POSITIONCHANGED";
        /// <summary>
        /// The three refresh values differ only after "RefreshStaffMainGridViewFor", naming staff,
        /// templates or groups.
        /// </summary>
        public const string REFRESH_MAIN_GRID_STAFF = "RefreshStaffMainGridViewForStaff";
        public const string REFRESH_MAIN_GRID_STAFF_TEMPLATES = "RefreshStaffMainGridViewForStaffTemplates";
        public const string REFRESH_MAIN_GRID_STAFF_GROUPS = "RefreshStaffMainGridViewForStaffGroups";
        public const string CREATE_STAFF = "CreateStaff";
        public const string EDIT_STAFF = "EditStaff";
        public const string OPEN_STAFF_ADDRESSPHONE = "OpenStaffAddressPhone";
        public const string OPEN_STAFF_ADMIN = "OpenStaffAdmin";
        public const string COPY_STAFF = "CopyStaff";
        public const string SHOW_STAFF_PROFILE = "ShowStaffProfile";
        public const string SET_STAFF_REQUIRED_FIELDS = "SetStaffRequiredFields";
        public const string VALIDATE_STAFF_PROFILE = "ValidateStaffProfile";
        public const string SAVE_STAFF_PROFILE = "SaveStaffProfile";
        //this cons isused to Save & New Staff
        public const string SAVE_AND_NEW_STAFF_PROFILE = "SaveAndNewStaffProfile";
        public const string SAVE_AND_CLOSE_STAFF_PROFILE = "SaveAndCloseStaffProfile";
        public const string CLOSE_STAFF_PROFILE = "CloseStaffProfile";
        public const string CREATE_STAFF_TEMPLATE = "CreateStaffTemplate";
        public const string EDIT_STAFF_TEMPLATE = "EditStaffTemplate";
        public const string DELETE_STAFF_TEMPLATE = "DeleteStaffTemplate";
        public const string CREATE_STAFF_CONTACT = "CreateStaffContact";
        public const string EDIT_STAFF_CONTACT = "EditStaffContact";
        public const string ASSIGN_STAFF_CONTACT = "AssignStaffContact";
        public const string UNASSIGN_STAFF_CONTACT = "UnAssignStaffContact";
        public const string SHOW_STAFF_CONTACT_GRID_FOR_STAFF = "ShowStaffContactGridForStaff";
        public const string SHOW_STAFF_NOTES_GRID_FOR_STAFF = "ShowStaffNotesGridForStaff";
        public const string CREATE_STAFF_GROUP = "CreateStaffGroup";
        /// <summary>
        /// Same text as ItemConstants.DIRTYFLAGFORSTAFFCHANGE, so any lookup keyed by string treats
        /// the two constants as one key.
        /// </summary>
        public const string DIRTYFLAGFORSTAFFCHANGE = "DIRTYFLAGFORSTAFFCHANGE";
        public const string USERSTAFFCREATED = "USERSTAFFCREATED";
        public const string STAFF_STATUS_CHANGED = "STAFF_STATUS_CHANGED";
        public const string INPLACEERRORNOTIFICATION = "INPLACEERRORNOTIFICATION";
        public const string PLUGINOPREATIONFAILED = "PLUGINOPREATIONFAILED";
        public const string PLUGINSDIRTYCHANGE = "PLUGINSDIRTYCHANGE";
        public const string ENABLEDISABLEUSERSTAFFOPENCOMMANDS = "ENABLEDISABLEUSERSTAFFOPENCOMMANDS";
        /// <summary>
        /// The value is STAFFHELPBUTTONCLICK, without PROFILE, so code matching by literal text
        /// must use the value, not the constant's name.
        /// </summary>
        public const string STAFFPROFILEHELPBUTTONCLICK = "STAFFHELPBUTTONCLICK";
        public const string TEAMSAVEDFROMSTAFFTEAMASSIGNMENT = "TEAMSAVEDFROMSTAFFTEAMASSIGNMENT";
        public const string STAFFADMININVALIDDATE = "STAFFADMININVALIDDATE";
        /// <summary>
        /// This value begins with the full text of INPLACEERRORNOTIFICATION, so only a whole-string
        /// comparison keeps the two apart.
        /// </summary>
        public const string INPLACEERRORNOTIFICATIONFORSTAFFASSIGNMENTS = "INPLACEERRORNOTIFICATIONFORSTAFFASSIGNMENTS";
        public const string STAFF_SAVEANDNEXT_PLUGINS = "topic://StaffSaveandNextPlugins";
        public const string STAFF_SAVEANDPREVIOUS_PLUGINS = "topic://StaffSaveandPreviousPlugins";
        public const string STAFF_SAVEANDCLOSE_PLUGINS = "topic://StaffSaveandClosePlugins";
        public const string STAFF_UPDATEINDIVIDUALLY = "topic://StaffUpdateIndividually";
        public const string STAFF_RESETPROFILE_PLUGINS = "topic://StaffResetProfilePlugins";
        public const string STAFF_UPDATEALL = "topic://StaffUpdateAll";
    }
}
