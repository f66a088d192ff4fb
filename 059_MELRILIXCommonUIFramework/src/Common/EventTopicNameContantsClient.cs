/*
 * Defines the string values used as names for client-area actions and notifications, grouped by
 * comments into client lists, the main grid, client profiles, templates, contacts, associates,
 * groups, update-multiple and inquiry. Each member is a public const string, so the compiler
 * copies its value into every assembly that references it, and a changed value reaches those
 * assemblies only when they are rebuilt. Values use two spellings: some repeat the identifier in
 * capitals and others are PascalCase words. Several values differ in wording from their
 * identifiers, so code that compares these strings sees only the value, never the identifier.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    /// <summary>
    /// Has only const members, so callers reach every value through the class name and never need
    /// an instance.
    /// </summary>
    public class EventTopicNameContantsClient
    {
        #region Constants
        /// <summary>
        /// These three values are the identifier text exactly, unlike the PascalCase values in the
        /// client-list group that follows.
        /// </summary>
        public const string OPEN_CLIENT_CONTACT_PROFILE = "OPEN_CLIENT_CONTACT_PROFILE";
        public const string PRINT_CLIENT_ASSOCIATE_BUTTONBAR = "PRINT_CLIENT_ASSOCIATE_BUTTONBAR";
        public const string EXPORT_CLIENT_ASSOCIATE_BUTTONBAR = "EXPORT_CLIENT_ASSOCIATE_BUTTONBAR";
        //clientlist Constants
        public const string CLIENT_TEMPLATE_SELECTED = "ClientTemplateSelected";
        public const string CLIENT_ASSOCIATE_SELECTED = "ClientAssociateSelected";
        public const string CLIENT_GROUP_SELECTED = "ClientGroupSelected";
        public const string CLIENT_SELECTED = "ClientSelected";
        /// <summary>
        /// The value ends in the plural Controls although the identifier is singular.
        /// </summary>
        public const string CLEAR_QUICKSEARCH_CONTROL = "ClearQuickSearchControls";
        /// <summary>
        /// Differs from LOAD_INITIAL_STAFF_QUICKSEARCH_OFFICE_DATA only by the extra ClientType
        /// word in its value, so the two strings must not be swapped.
        /// </summary>
        public const string LOAD_INITIAL_CLIENT_QUICKSEARCH_OFFICE_CLIENTTYPE_DATA = "LoadInitialClientQuickSearchOfficeClientTypeData";
        public const string LOAD_INITIAL_CLIENT_QUICKSEARCH_DATA = "LoadInitialQuickSearchClientData";
        /// <summary>
        /// The identifier says STAFF but the value is LoadInitialClientQuickSearchOfficeData, so a
        /// literal written elsewhere must use this client wording to be equal.
        /// </summary>
        public const string LOAD_INITIAL_STAFF_QUICKSEARCH_OFFICE_DATA = "LoadInitialClientQuickSearchOfficeData";
        public const string ON_QUICKSEARCH_EXPANDED = "OnQuickSearchExpanded";
        public const string ON_CLIENTVIEWS_EXPANDED = "OnClientViewsExpanded";
        public const string ON_QUICKSEARCH_BUTTON_CLICKED = "OnQuickSearchButtonClicked";

        //Main Grid Constants
        public const string REFRESH_MAIN_GRID_CLIENT = "RefreshClientMainGridViewForClient";
        /// <summary>
        /// Together with the client refresh value above, the four refresh values share the prefix
        /// RefreshClientMainGridViewFor and differ only in the trailing entity, for example
        /// ClientTemplates versus ClientGroups.
        /// </summary>
        public const string REFRESH_MAIN_GRID_CLIENT_TEMPLATES = "RefreshClientMainGridViewForClientTemplates";
        public const string REFRESH_MAIN_GRID_CLIENT_GROUPS = "RefreshClientMainGridViewForClientGroups";
        public const string REFRESH_MAIN_GRID_CLIENT_ASSOCIATES = "RefreshClientMainGridViewForClientAssociates";
        public const string CLIENT_MAINTENANCE_CLIENT_GRID_LOADED = "ClientMaintenanceClientGridLoaded";

        //Client Constants
        public const string CREATE_CLIENT = "CreateClient";
        /// <summary>
        /// Separate from CREATE_CLIENT_ON_FLY_OBJECT and CREATE_CLIENT_ONTHEFLY further down, whose
        /// values are CreateClientOnFlyObject and CREATE_CLIENT_ONTHEFLY, so these are three
        /// different strings.
        /// </summary>
        public const string CREATE_CLIENT_ON_FLY = "CreateClientOnFly";
        /// <summary>
        /// The service variants add FromService to the base value, so CreateClient becomes
        /// CreateClientFromService and EditClient becomes EditClientFromService.
        /// </summary>
        public const string CREATE_CLIENT_SERVICE = "CreateClientFromService";
        public const string EDIT_CLIENT = "EditClient";
        public const string EDIT_CLIENT_SERVICE = "EditClientFromService";
        public const string OPEN_CLIENT_READONLY = "OpenClientReadOnly";
        public const string OPEN_CLIENT_INQUIRY = "OpenClientInquiry";
        public const string OPEN_CLIENT_PROFILE_INQUIRY = "OpenClientProfileInquiry";
        public const string OPEN_CLIENT_PLUGIN = "OpenClientPlugIn";
        public const string OPEN_UPDATE_MULTIPLE_CONFIRMATION = "OpenUpdateMultipleConfirmation";
        public const string OPEN_CLIENT_ADDRESSPHONE = "OpenClientAddressPhone";
        public const string OPEN_CLIENT_ADMIN = "OpenClientAdmin";
        public const string OPEN_CLIENT_CONTACT = "OpenClientContact";
        public const string OPEN_CLIENT_NOTE = "OpenClientNote";
        /// <summary>
        /// The value is the single word Notes, not an Open-prefixed name like its neighbours.
        /// </summary>
        public const string OPEN_NOTE = "Notes";
        public const string FOCUS_CLIENT_CONTACT = "FocusClientContact";
        public const string OPEN_CLIENT_CG = "OpenClientCG";
        public const string OPEN_CLIENT_CAG = "OpenClientCAG";

        public const string COPY_CLIENT = "CopyClient";
        public const string SHOW_CLIENT_PROFILE = "ShowClientProfile";
        public const string SHOW_UPDATEMULTIPLE_CLIENTS = "ShowUpdateMultipleClients";
        public const string UPDATEMULTIPLE_CLIENT_APPLYCHANGES = "UpdateMultipleClientApplyChanges";
        public const string SET_CLIENT_REQUIRED_FIELDS = "SetClientRequiredFields";
        public const string VALIDATE_CLIENT_PROFILE = "ValidateClientProfile";
        public const string VALIDATE_CLIENT_PROFILE_PLUGINS = "ValidateClientProfilePlugins";
        /// <summary>
        /// The identifier drops the last E of VALIDATE, but the value spells it in full:
        /// ValidateClientProfilePluginsUpdateAll.
        /// </summary>
        public const string VALIDAT_CLIENT_PROFILE_PLUGINS_UPDATEALL = "ValidateClientProfilePluginsUpdateAll";
        public const string CLIENT_HAS_CHANGED_PLUGINS = "ClientHasChangedPlugins";
        public const string SAVE_CLIENT_PROFILE = "SaveClientProfile";
        public const string SAVE_CLIENT_PROFILE_POST_OPERATION = "SaveClientProfilePostOperation";
        /// <summary>
        /// The save variants keep the SaveClientProfile wording and insert AndNew or AndClose,
        /// giving SaveAndNewClientProfile and SaveAndCloseClientProfile.
        /// </summary>
        public const string SAVE_AND_NEW_CLIENT_PROFILE = "SaveAndNewClientProfile";
        public const string SAVE_AND_CLOSE_CLIENT_PROFILE = "SaveAndCloseClientProfile";
        public const string CLOSE_CLIENT_PROFILE = "CloseClientProfile";
        public const string REFRESH_CLIENT_PROFILE_PLUGINS = "RefreshClientProfilePlugins";

        //ClientTemplate Constants
        public const string CREATE_CLIENT_TEMPLATE = "CreateClientTemplate";
        public const string EDIT_CLIENT_TEMPLATE = "EditClientTemplate";
        public const string DELETE_CLIENT_TEMPLATE = "DeleteClientTemplate";


        //Client Contact Constants
        public const string PRINT_CLIENT_CONTACT_BUTTONBAR = "PRINT_CLIENT_CONTACT_BUTTONBAR";
        public const string EXPORT_CLIENT_CONTACT_BUTTONBAR = "EXPORT_CLIENT_CONTACT_BUTTONBAR";
        public const string SHOW_ASSIGNED_CONTACTS_BUTTONBAR = "SHOW_ASSIGNED_CONTACTS_BUTTONBAR";
        public const string SHOW_ASSIGNED_ASSOCIATES_BUTTONBAR = "SHOW_ASSIGNED_ASSOCIATES_BUTTONBAR";
        public const string SHOW_ASSIGNED_CG_BUTTONBAR = "SHOW_ASSIGNED_CG_BUTTONBAR";
        public const string SHOW_ASSIGNED_CAG_BUTTONBAR = "SHOW_ASSIGNED_CAG_BUTTONBAR";

        //Client Associate Constants
        public const string CREATE_CLIENT_ASSOCIATE = "CreateClientAssociate";
        public const string COPY_CLIENT_ASSOCIATE = "CopyClientAssociate";
        public const string EDIT_CLIENT_ASSOCIATE = "EditClientAssociate";
        public const string DELETE_CLIENT_ASSOCIATE = "DeleteClientAssociate";
        public const string SHOW_CLIENT_ASSOCIATE_GRID_FOR_CLIENT = "ShowClientAssociateGridForClient";
        /// <summary>
        /// The assign and unassign values leave out the GRID_FOR_CLIENT part of their identifiers
        /// and are just AssignClientAssociate and UnAssignClientAssociate.
        /// </summary>
        public const string ASSIGN_CLIENT_ASSOCIATE_GRID_FOR_CLIENT = "AssignClientAssociate";
        public const string UNASSIGN_CLIENT_ASSOCIATE_GRID_FOR_CLIENT = "UnAssignClientAssociate";

        //Client Contact Constants
        public const string CREATE_CLIENT_CONTACT = "CreateClientContact";
        public const string EDIT_CLIENT_CONTACT = "EditClientContact";
        public const string COPY_CLIENT_CONTACT = "CopyClientContact";
        /// <summary>
        /// These contact values follow the same AssignClient…/UnAssignClient… pattern as the
        /// associate values above and differ from them only in the last word.
        /// </summary>
        public const string ASSIGN_CLIENT_CONTACT = "AssignClientContact";
        public const string UNASSIGN_CLIENT_CONTACT = "UnAssignClientContact";
        public const string SHOW_CLIENT_CONTACT_GRID_FOR_CLIENT = "ShowClientContactGridForClient";
        public const string SHOW_CLIENT_NOTES_GRID_FOR_CLIENT = "ShowClientNotesGridForClient";

        //Client Group Constants
        //Created as support for CCF
        public const string VIEW_CLIENT_PROFILE_READONLY_MODE = "ViewClientProfileReadOnlyMode";
        public const string CREATE_CLIENT_GROUP = "CreateClientGroup";
        public const string EDIT_CLIENT_GROUP = "EditClientGroup";

        //Client on the Fly
        public const string SHOW_CLIENT_ONFLY = "ShowClientOnFly";
        public const string SAVE_CLIENT_ONFLY = "SaveClientOnFly";

        /// <summary>
        /// Group save values put ClientGroup first, the reverse of the SaveClientProfile order, and
        /// the save-and-close value ends in Clicked.
        /// </summary>
        public const string SAVE_CLIENT_GROUP = "ClientGroupSaved";
        public const string SAVE_AND_NEW_CLIENT_GROUP = "ClientGroupSaveAndNew";
        public const string SAVE_AND_CLOSE_CLIENT_GROUP = "ClientGroupSaveAndCloseClicked";
        public const string CLOSE_CLIENT_GROUP = "CloseClientGroup";
        /// <summary>
        /// The value has no underscore: CLIENTMODE.
        /// </summary>
        public const string CLIENT_MODE = "CLIENTMODE";
        /// <summary>
        /// Despite the MODE identifier, the value is the click-style name OnViewClicked.
        /// </summary>
        public const string VIEW_MODE = "OnViewClicked";
        /// <summary>
        /// The identifier says OPEN but the value is EditAssignedClients.
        /// </summary>
        public const string OPEN_CLIENTGROUP_ASSIGNEDCLIENTS = "EditAssignedClients";

        public const string COPY_CLIENT_GROUP = "CopyClientGroup";

        // for plugin manager if client is in edit and save button is clicked.
        public const string SAVE_CLIENT = "SAVE_CLIENT";
        //Optional constant if the Contact save has to be refreshed.
        public const string REFRESH_CLIENTCONTACTS = "REFRESH_CLIENTCONTACTS";
        //Client Associates
        public const string REFRESH_CLIENTASSOCIATES = "REFRESH_CLIENTASSOCIATES";
        //Client Home
        public const string OPEN_CLIENT_CONTACT_BUTTONBAR = "OPEN_CLIENT_CONTACT_BUTTONBAR";
        public const string NEW_CLIENT_CONTACT_BUTTONBAR = "NEW_CLIENT_CONTACT_BUTTONBAR";
        public const string COPY_CLIENT_CONTACT_BUTTONBAR = "COPY_CLIENT_CONTACT_BUTTONBAR";
        public const string DELETE_CLIENT_CONTACT_BUTTONBAR = "DELETE_CLIENT_CONTACT_BUTTONBAR";
        public const string SHOW_MENUS_FOR_CLIENT_IN_LAYOUT = "ShowMenusForClient";
        public const string SHOW_CLIENT_HOME_TAB_IN_LAYOUT = "ShowClientHomeTab";
        public const string CHECK_CLIENT_SHARED_VIEW_PERMISSION = "CheckClientSharedViewPermission";

        //Procedure constants when they are linked with Client
        public const string ON_CLIENT_CLICKED = "OnClientClicked";
        public const string CONTACT_PROFILE_SAVED = "ContactProfileSaved";
        /// <summary>
        /// This value is in capitals with underscores, while the other values in this group are
        /// PascalCase.
        /// </summary>
        public const string CLIENT_PROFILE_CLOSED = "CLIENT_PROFILE_CLOSED";
        public const string CLOSE_CONTACT_PROFILE = "CloseContactProfile";

        //Client Control Constants
        public const string ADD_ON_FLY_CANCELCLICKED = "OnFlyDialogCancelClicked";
        public const string CLIENT_RESETOFFICEANDBUNITSTOWORKITEM = "CLIENT_RESETOFFICEANDBUNITSTOWORKITEM";
        public const string CLIENT_UPDATEMULTIPLE = "CLIENT_UPDATEMULTIPLE";
        public const string CLIENT_UPDATEMULTIPLE_ALLSELECTED = "CLIENT_UPDATEMULTIPLE_ALLSELECTED";
        public const string CLIENT_UPDATEMULTIPLE_CLIENTTYPEONLY = "CLIENT_UPDATEMULTIPLE_CLIENTTYPEONLY";
        /// <summary>
        /// The identifier is in the update-multiple group, but its value, ResetClientProfile, does
        /// not mention update-multiple.
        /// </summary>
        public const string CLIENT_UPDATEMULTIPLE_RESETPROFILE = "ResetClientProfile";

        public const string CLIENT_UPDATEMULTIPLE_SAVEANDNEXT = "ClientProfileSaveAndNext";

        public const string CLIENT_UPDATEMULTIPLE_SAVEANDPREVIOUS = "ClientProfileSaveAndPrevious";

        public const string CLIENT_UPDATEMULTIPLE_CONTINUE = "ClientProfileContinue";
        /// <summary>
        /// Unlike the continue value above, this one has no Plugins counterpart in this class.
        /// </summary>
        public const string CLIENT_UPDATEMULTIPLE_CLIENTTYPEONLY_CONTINUE = "ClientProfileUpdateClientTypeContinue";

        /// <summary>
        /// Each plugin value here is its non-plugin counterpart with Plugins added, for example
        /// ClientProfileSaveAndNext becomes ClientProfileSaveAndNextPlugins.
        /// </summary>
        public const string CLIENT_UPDATEMULTIPLE_CONTINUE_PLUGINS = "ClientProfileContinuePlugins";
        public const string CLIENT_RESETPROFILE_PLUGINS = "ResetClientProfilePlugins";
        public const string CLIENT_SAVEANDNEXT_PLUGINS = "ClientProfileSaveAndNextPlugins";

        public const string CLIENT_SAVEANDPREVIOUS_PLUGINS = "ClientProfileSaveAndPreviousPlugins";

        /// <summary>
        /// The value contains ClientTypeOnly, which the identifier does not mention.
        /// </summary>
        public const string CLIENT_UPDATEMULTIPLE_SHOWCONFIRMATION = "UpdateMultipleClientTypeOnlyShowConfirmation";
        public const string UPDATEMULTIPLE_ALLSELECTED_RESET = "UpdateMultipleClientAllReset";
        /// <summary>
        /// This value is UPDATEMULTIPLE_ALLSELECTED_RESET's value with Plugins added, following the
        /// same pattern as the plugin values above.
        /// </summary>
        public const string UPDATEMULTIPLE_ALLSELECTED_RESET_PLUGINS = "UpdateMultipleClientAllResetPlugins";
        public const string SHOW_CLIENT_PROFILE_HELP = "ShowClientProfileHelp";

        //ClientTemplate Constants
        public const string SHOW_CLIENT_TEMPLATE_PROFILE = "ShowClientTemplateProfile";
        public const string CLIENT_TEMPLATE_TITLE = "ClientTemplateTitle";
        public const string EDIT_CLIENT_TEMPLATE_PROFILE = "EditClientTemplateProfile";

        //Client Associate Constants
        public const string OPEN_CLIENT_ASSOCIATE_BUTTONBAR = "OPEN_CLIENT_ASSOCIATE_BUTTONBAR";
        /// <summary>
        /// The buttonbar values in this group repeat their identifiers in capitals, while the plain
        /// open and new values are PascalCase and end in Profile.
        /// </summary>
        public const string OPEN_CLIENT_ASSOCIATE = "OpenClientAssociateProfile";
        public const string NEW_CLIENT_ASSOCIATE_BUTTONBAR = "NEW_CLIENT_ASSOCIATE_BUTTONBAR";
        public const string NEW_CLIENT_ASSOCIATE = "NewClientAssociateProfile";
        public const string COPY_CLIENT_ASSOCIATE_BUTTONBAR = "COPY_CLIENT_ASSOCIATE_BUTTONBAR";
        public const string DELETE_CLIENT_ASSOCIATE_BUTTONBAR = "DELETE_CLIENT_ASSOCIATE_BUTTONBAR";

       
        //CAG Clicky
        public const string OPEN_CAG_BUTTONBAR = "OPEN_CAG_BUTTONBAR";
        /// <summary>
        /// Like the other buttonbar values, the two CAG values are the identifier text exactly.
        /// </summary>
        public const string NEW_CAG_BUTTONBAR = "NEW_CAG_BUTTONBAR";



        public const string FOCUS_CLIENT_ASSOCIATE = "FocusClientAssociate";
        public const string OPEN_CLIENT_ASSOCIATE_CONTACT_BUTTONBAR = "OPEN_CLIENT_ASSOCIATE_CONTACT_BUTTONBAR";
        public const string NEW_CLIENT_ASSOCIATE_CONTACT_BUTTONBAR = "NEW_CLIENT_ASSOCIATE_CONTACT_BUTTONBAR";
        public const string COPY_CLIENT_ASSOCIATE_CONTACT_BUTTONBAR = "COPY_CLIENT_ASSOCIATE_CONTACT_BUTTONBAR";

        /// <summary>
        /// These three values are in capitals, unlike the PascalCase save and closing values just
        /// after them.
        /// </summary>
        public const string OPEN_CLIENT_ASSOCIATE_CONTACT = "OPEN_CLIENT_ASSOCIATE_CONTACT";
        public const string CLIENT_ASSOCIATE_CONTACT_SAVED = "CLIENT_ASSOCIATE_CONTACT_SAVED";
        public const string CLIENT_ASSOCIATE_NAME = "CLIENT_ASSOCIATE_NAME";
        public const string ONCLIENTASSOCIATEPROFILESAVE = "OnClientAssociateProfileSave";
        public const string CLIENTASSOCIATEPROFILESAVED = "ClientAssociateProfileSaved";
        public const string ASSOCIATE_PROFILE_CLOSING = "AssociateProfileClosing";

        /// <summary>
        /// The value spells Contact as Conatct, so a literal written elsewhere has to use that
        /// spelling to compare equal.
        /// </summary>
        public const string SAVE_AND_NEW_CLIENTCONTACTNOTE_PLUGIN = "SaveAndNewClientConatctNotePlugin";
        public const string CREATE_CLIENT_WITHEMAIL_SERVICE = "CREATE_CLIENT_WITHEMAIL_SERVICE";

        public const string CREATE_CLIENT_ON_FLY_OBJECT = "CreateClientOnFlyObject";
      
        public const string CLIENT_TO_CLIENT_LINK = "CLIENT_TO_CLIENT_LINK";
        public const string CLIENT_LINK_SELECTED = "CLIENT_LINK_SELECTED";

        public const string CREATE_CLIENT_ONTHEFLY = "CREATE_CLIENT_ONTHEFLY";
        public const string COPY_CLIENT_ASSOCIATE_CONTACT = "CopyClientAssociateContact";
        /// <summary>
        /// A different string from EDIT_CLIENT_CONTACT, whose value is EditClientContact.
        /// </summary>
        public const string EDIT_CLIENT_CONTACT_WITH_GUID = "EDIT_CLIENT_CONTACT_WITH_GUID";
        public const string CLIENT_INQUIRY_SAVE_CONTACT = "CLIENT_INQUIRY_SAVE_CONTACT";
        public const string CLIENT_INQUIRY_REFRESH_CONTACT = "CLIENT_INQUIRY_REFRESH_CONTACT";

        public const string REFRESH_CLIENT_CONTACT_PRESENTER = "REFRESH_CLIENT_CONTACT_PRESENTER";
        public const string INITIALIZE_CLIENT_NOTES = "INITIALIZE_CLIENT_NOTES";
        


        #endregion
    }


    /// <summary>
    /// Keeps the two client-inquiry values in a class of their own, next to the main client class.
    /// </summary>
    public class EventTopicNameConstantsClientInquiry
    {

        public const string CLIENT_INQUIRY_CLIENT_SELECTION_CHANGED = "topic://ClientInquiryClientSelectionChanged";
        public const string CLIENT_INQUIRY_DASHBOARD_WINDOW_CLOSED = "CLIENT_INQUIRY_DASHBOARD_WINDOW_CLOSED";
    }



}
