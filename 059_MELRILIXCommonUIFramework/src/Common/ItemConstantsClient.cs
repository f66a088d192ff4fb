namespace MELRILIX.CommonUIFramework.Common
{

    /// <summary>
    /// Item Cost Constants client
    /// </summary>
    public class ItemConstantsClient
    {
        /// <summary>
        /// to access selected client type for update multiple
        /// </summary>
        public const string CLIENTTYPE_UPDATEMULTIPLE = "ClientTypeForUpdateMultiple";

        /// <summary>
        /// To update the staffList i clientdashboard
        ///</summary>
        public const string CLIENT_STAFF_LIST = "StaffListForClient";

        /// <summary>
        /// To read client mandatory fields.
        ///</summary>
        public const string CLIENT_MANDATORY_FIELDS_LIST = "ClientMandatoryFieldsList";

        /// <summary>
        /// To set client office guid in Context.
        /// </summary>        
        public const string CLIENT_OFFICE_GUID = "ClientOfficeGuid";

        /// <summary>
        /// To set client business unit guid in Context.
        /// </summary>        
        public const string CLIENT_BUSINESS_UNIT_GUID = "ClientBusinessUnitGuid";

        /// <summary>
        /// To set client Sort Name in Context.
        /// </summary>        
        public const string CLIENT_SORT_NAME = "ClientSortName";

        /// <summary>
        /// To set client authorization in Context.
        /// </summary>
        public const string CLIENT_AUTHORIZATION = "ClientAuthorization";

        /// <summary>
        /// Client Ribbon for the Command Processor
        /// </summary>
        public const string CLIENT_RIBBON = "CLIENTMAINRIBBON";

        /// <summary>
        /// To query update multiple field list.
        /// </summary>
        public const string CLIENT_UPDATE_MULTIPLE_FIELD_LIST = "UpdateMultipleListForClient";

        /// <summary>
        /// To query update multiple field list for FAM Grid.
        /// </summary>
        public const string CLIENT_UPDATE_MULTIPLE_FAM_FIELD_LIST = "UpdateMultipleFAMListForClient";

        /// <summary>
        /// To query update multiple log list.
        /// </summary>
        public const string CLIENT_UPDATE_MULTIPLE_LOGLIST = "UpdateMultipleClientListForLog";

        /// <summary>
        /// To read client profile readOnly mode.
        /// </summary>
        public const string CLIENT_PROFILE_READONLY = "ClientProfileReadOnly";

        /// <summary>
        /// To read client source guid.
        /// </summary>
        public const string CLIENT_SOURCE_GUID = "ClientSourceGuid";

        /// <summary>
        /// This is used to read client profile opened plug ins status.
        /// </summary>
        public const string CLIENT_PROFILE_PLUGIN_WINDOWS_CLOSED = "ClientProfilePluginWinodwsClosed";

        /// <summary>
        /// This is used to read client profile plugins doesn't exists a changes.
        /// </summary>
        public const string CLIENT_PROFILE_PLUGIN_SHOW_SAVE_CONFIRMATION = "ClientProfilePluginShowSaveConfirmation";

        /// <summary>
        /// This is used to read client profile copy return flag.
        /// </summary>
        public const string CLIENT_COPY_RETURN = "CopyClientReturn";

        /// <summary>
        /// This is used to read Client Return Group primary flag.
        /// </summary>
        public const string CLIENT_RETURN_MANDATORY = "IsReturnGroupMandatory";
        /// <summary>
        /// This is used to read client validation status for update ALL.
        /// </summary>
        public const string CLIENT_VALIDATION_UPDATEALL = "ClientValidationUpdateAll";


        /// <summary>
        /// This is used to read client validation status
        /// </summary>
        public const string CLIENT_VALIDATION = "ClientValidation";


        /// <summary>
        /// This is used to read client profile selected tab status.
        /// </summary>
        public const string CLIENT_PROFILE_TAB_SELECTED = "ClientProfileTabSelected";

        /// <summary>
        /// This is used to read client profile Has Changed status.
        /// </summary>
        public const string CLIENT_HAS_CHANGED = "ClientHasChanged";

        /// <summary>
        /// This is used to read client profile Note Has Changed status.
        /// </summary>
        public const string CLIENT_NOTE_HAS_CHANGED = "ClientNoteHasChanged";

        /// <summary>
        /// This is used to to make the saving process to book output group plugins.
        /// </summary>
        public const string CLIENT_TAX_ALL_CLIENT_TYPES_FOR_CLIENT_TYPE_CHANGE = "ClientTaxClientTypesForClientTypeChange";

        /// <summary>
        /// This is used to read client notes.
        /// </summary>
        public const string CLIENT_NOTES = "Notes";

        /// <summary>
        ///  The Global WorkSpace item using which we are communicating across modules
        /// </summary>
        public const string CLIENTGUID = "CLIENTGUID";

        /// <summary>
        ///  The Global WorkSpace item using which we are communicating across modules
        /// </summary>
        public const string OFFICEGUID = "OFFICEGUID";

        /// <summary>
        ///  The Global WorkSpace item using which we are communicating across modules
        /// </summary>
        public const string BUSINESSUNITGUID = "BUSINESSUNITGUID";

        /// <summary>
        ///  The Global WorkSpace item using which we are communicating across modules
        /// </summary>
        public const string CLIENTCONTACTEDITPERMISSION = "CLIENTCONTACTEDITPERMISSION";

        /// <summary>
        /// Print group Contact Buttons
        /// </summary>
        public const string PRINTCONTACTBUTTON = "PRINTCONTACTBUTTON";

      /// <summary>
        /// Export group Contact button
        /// </summary>
        public const string EXPORTCONTACTBUTTON = "EXPORTCONTACTBUTTON";

        /// <summary>
        ///  The Global WorkSpace item using which we are communicating across modules
        /// </summary>
        public const string CLIENTTYPE = "CLIENTTYPE";

        /// <summary>
        /// Client Type template Action mode
        /// </summary>
        public const string CLIENTTYPETEMPLATEACTIONMODE = "TEMPALTEACTIONMODE";

        /// <summary>
        /// Client minimal details string for template
        /// </summary>
        public const string CLIENT_TEMPLATE_MIN_DETAILS = "CLIENT_TEMPLATE_MIN_DETAILS";

        /// <summary>
        /// This is used to read client profile Associate Types.
        /// </summary>
        public const string CLIENT_ASSOCIATE_TYPES = "ClientAssociateTypes";

        /// <summary>
        /// This is used to read client profile contact plugin opened windows status.
        /// </summary>
        public const string CLIENT_ASSOCIATE_PLUGIN_WINDOWS_CLOSED = "ClientAssociatePluginWindowsClosed";

        /// <summary>
        /// This is used to read Client profile Reset object.
        /// </summary>
        public const string CLIENT_RESETPROFILE_OBJECT = "CLIENT_RESETPROFILE_OBJECT";

        /// <summary>
        /// This is used to read selected client type of Add client.
        /// </summary>
        public const string CLIENT_SELECTED_CLIENTTYPE = "CLIENT_SELECTED_CLIENTTYPE";

        /// <summary>
        /// This is used to read client profile contact notes flag.
        /// </summary>
        public const string CLIENT_CONTACT_NOTE_SAVE = "CLIENT_CONTACT_NOTE_SAVE";

        /// <summary>
        /// This is used to read client manager supernew tooltip.
        /// </summary>
        public const string CLIENTSUPERNEWTOOLTIP = "ClientSuperNewTooltip";

        /// <summary>
        /// This is used to read client manager new tooltip.
        /// </summary>
        public const string CLIENTNEWTOOLTIP = "ClientNewTooltip";

        /// <summary>
        /// This is used to read client manager copy tooltip.
        /// </summary>
        public const string CLIENTCOPYTOOLTIP = "ClientCopyTooltip";

        /// <summary>
        /// This is used to read client manager open tooltip.
        /// </summary>
        public const string CLIENTOPENTOOLTIP = "ClientOpenTooltip";

        /// <summary>
        /// This is used to read client manager delete tooltip.
        /// </summary>
        public const string CLIENTDELETETOOLTIP = "ClientDeleteToolTip";

        /// <summary>
        /// This is used to read client manager delete header.
        /// </summary>
        public const string CLIENTDELETEHEADER = "ClientDeleteHeader";


        /// <summary>
        /// To read client group new tooltip.
        /// </summary>
        public const string CLIENTGROUPNEWTOOLTIP = "ClientGroupNewTooltip";

        /// <summary>
        /// This is used to read client group copy tooltip.
        /// </summary>
        public const string CLIENTGROUPCOPYTOOLTIP = "ClientGroupCopyTooltip";

        /// <summary>
        /// This is used to read client group open tooltip.
        /// </summary>
        public const string CLIENTGROUPOPENTOOLTIP = "ClientGroupOpenTooltip";

        /// <summary>
        /// This is used to read client group delete tooltip.
        /// </summary>
        public const string CLIENTGROUPDELETETOOLTIP = "ClientGroupDeleteToolTip";

        /// <summary>
        /// This is used to read client group delete header.
        /// </summary>
        public const string CLIENTGROUPDELETEHEADER = "ClientGroupDeleteHeader";

        /// <summary>
        /// This is used to read clientmanager title.
        /// </summary>
        public const string ClientMgrTitle = "ClientMgrTitle";

        /// <summary>
        /// This is used to read client work product practice.
        /// </summary>
        public const string workProductPractice = "workProductPractice";

        /// <summary>
        /// This is used to read client Work product AM.
        /// </summary>
        public const string workProductAM = "workProductAM";

        /// <summary>
        /// This is used to read client project.
        /// </summary>
        public const string referenceProject = "referenceProject";

        /// <summary>
        /// This is used to read client AM client.
        /// </summary>
        public const string referenceAMClient = "referenceAMClient";        

        /// <summary>
        /// This is used to read Client contact DeleteClientContactTitle.
        /// </summary>
        public const string DeleteClientContactTitle = "DeleteClientContactTitle";

        /// <summary>
        /// This is used to read Client contact ConcurrenyClientContactTitle.
        /// </summary>
        public const string ConcurrenyClientContactTitle = "ConcurrenyClientContactTitle";

        /// <summary>
        /// This is used to read Client contact.
        /// </summary>
        public const string ClientContact = "clientcontact";

        /// <summary>
        /// This is used to read Client contact DeleteMsg.
        /// </summary>
        public const string DeleteMsg = "DeleteMsg";

        /// <summary>
        /// This is used to read  updatedcontacts.
        /// </summary>
        public const string updatedcontacts = "updatedcontacts";
        
        /// <summary>
        /// This is used to read  MsgClientContactsS.
        /// </summary>
        public const string MsgClientContactsS = "MsgClientContactsS";

        /// <summary>
        /// This is used to read client general page name.
        /// </summary>
        public const string PageNameGeneral = "General";

        /// <summary>
        /// This is used to read contacts mode.
        /// </summary>
        public const string CONTACT_MODE = "ContactsMode";

        /// <summary>
        /// This is used to read client billing group main grid view.
        /// </summary>
        public const string CLIENT_BILLING_GROUP_VIEW = "ClientBillingGroupMainGrid";

        /// <summary>
        /// This is used to checl from which screen Client Profile is created
        /// </summary>
        public const string CLIENTCREATIONMODE = "CLIENTPROFILEFROMMANAGER";
    }




    /// <summary>
    /// This class is used to handle the constants related to client
    /// </summary>
    public class ConstantsClient
    {

        /// <summary>
        /// The Global WorkSpace item using which we are communicating across modules
        /// </summary>
        public const string CLIENTENTITYMODE = "STAFFENTITYMODE";

        /// <summary>
        /// The Client Mode constant
        /// </summary>
        public const string CLIENTMODE = "ClientMode";

        /// <summary>
        /// The selected all option.
        /// </summary>
        public const string CLIENT_MSG_ALLSELECTED = "MsgMenuAllSelected";

        /// <summary>
        /// The selected for individual option.
        /// </summary>
        public const string CLIENT_MSG_INDIVIDUALLY = "MsgMenuIndividually";

        /// <summary>
        /// The Client Constant
        /// </summary>        
        public const string CLIENT_MODE = "ClientMode";

        /// <summary>
        /// The Client Constant
        /// </summary>                
        public const string CLIENT_COLUMN_NAME = "Client ID";

        /// <summary>
        /// The Client Constant
        /// </summary>                
        public const string CLIENT_COLUMN_ORDER = "ASC";

        /// <summary>
        /// Client Sponsor Address Entity
        /// </summary>
        public const string CLIENT_ADDRESS_ENTITY_SPONSOR = "SPNSR";

        /// <summary>
        /// The Client Group Constant
        /// </summary>        
        public const string GROUP_MODE = "GroupMode";
        /// <summary>
        /// The My Clients view Constant
        /// </summary>        
        public const string CLIENT_VIEW = "My Clients";

        /// <summary>
        /// The All Client Constant
        /// </summary>        
        public const string CLIENT_VIEW_ALL = "All Clients";

        /// <summary>
        /// This is used to Read the Client Resource File name
        /// </summary>
        public const string CLIENT_RESOURCEFILENAME = "MELRILIX.CommonUI.Client.Resources.ResourceMessages";

        /// <summary>
        /// This is used to Read the Client Resource Assembly name
        /// </summary>
        public const string CLIENT_RESOURCEASSEMBLY = "MELRILIX.CommonUI.Client";

        /// <summary>
        /// This is used to Read the Message of Client StatusBarResult
        /// </summary>
        public const string CLIENT_MSG_RESULT = "MsgStatusBarTotal";
        /// <summary>
        /// This is used to Read the Message of Client StatusBarTotal
        /// </summary>
        public const string CLIENT_MSG_TOTAL = "MsgStatusBarTotalClient";

        /// <summary>
        /// This is used to Read the Message of Client Group StatusBarTotal
        /// </summary>
        public const string CLIENT_GROUP_MSG_TOTAL = "MsgStatusBarTotalClientGroup";

        /// <summary>
        /// This is used to Read the Message of Client Layout View
        /// </summary>
        public const string CLIENT_MSG_FIELDLAYOUT = "MsgFieldLayout";

        /// <summary>
        /// This is used to Read the Message of Client View Record
        /// </summary>
        public const string CLIENT_MSG_CLIENTVIEWRECORD = "MsgClientViewRecord";

        /// <summary>
        /// This is used to Read the Message of Client UI Object
        /// </summary>
        public const string CLIENT_MSG_CLIENTUIOBJECT = "CLIENTUIOBJECT";

        /// <summary>
        /// This is used to Read the Message of Client Try Again
        /// </summary>
        public const string CLIENT_MSG_TRYAGAIN = "MsgTryAgain";

        /// <summary>
        /// This is used to Read the Message of Client Export to Excel
        /// </summary>
        public const string CLIENT_MSG_EXPORTTOEXCEL = "MsgExportToExcel";
        /// <summary>
        /// This is used to Read the character of Slash
        /// </summary>
        public const string CLIENT_MSG_SLASH = "MsgSlash";
        /// <summary>
        /// This is used to Read the character of Hyphen
        /// </summary>
        public const string CLIENT_MSG_HYPHEN = "MsgHyphen";
        /// <summary>
        /// This is used to Read the character of Of
        /// </summary>
        public const string CLIENT_MSG_OF = "MsgOf";
        /// <summary>
        /// This is used to Read the Message of Client Sort
        /// </summary>
        public const string CLIENT_MSG_SORT = "MsgMenuSort";
        /// <summary>
        /// This is used to Read the Message of Client Sort Asc
        /// </summary>
        public const string CLIENT_MSG_SORTASC = "MsgMenuSortAsc";
        /// <summary>
        /// This is used to Read the Message of Client Sort Desc
        /// </summary>
        public const string CLIENT_MSG_SORTDESC = "MsgMenuSortDesc";

        #region Menu Items

        /// <summary>
        /// This is used to Read the Message of Client Open
        /// </summary>
        public const string CLIENT_MSG_OPEN = "MsgMenuOpen";

        /// <summary>
        /// This is used to Read the Message of Client General menu item
        /// </summary>
        public const string CLIENT_MSG_GENERAL = "MsgMenuGeneral";

        /// <summary>
        /// This is used to Read the Message of Client Administrative menu item
        /// </summary>
        public const string CLIENT_MSG_ADMINISTRATIVE = "MsgMenuAdmin";

        /// <summary>
        /// This is used to Read the Message of Client Contacts menu item
        /// </summary>
        public const string CLIENT_MSG_CONTACTS = "MsgMenuContacts";

        /// <summary>
        /// This is used to Read the Message of Client Address and Phone menu item
        /// </summary>
        public const string CLIENT_MSG_ADDRESSPHONE = "MsgMenuAddPhone";

        /// <summary>
        /// This is used to Read the Message of Client ClientGroup menu item
        /// </summary>
        public const string CLIENT_MSG_CG = "MsgMenuCG";

        /// <summary>
        /// This is used to Read the Message of Client AccessGroup menu item
        /// </summary>
        public const string CLIENT_MSG_CAG = "MsgMenuCAG";

        /// <summary>
        /// This is used to Read the Message of Client Notes menu item
        /// </summary>
        public const string CLIENT_MSG_NOTES = "MsgMenuNotes";

        /// <summary>
        /// This is used to Read the Message of Client AssignedClients menu item
        /// </summary>
        public const string CLIENT_MSG_ASSIGNEDCLIENTS = "MsgMenuAssignedClients";

        /// <summary>
        /// This is used to Read the Message of Client New menu item
        /// </summary>
        public const string CLIENT_MSG_NEW = "MsgMenuNew";

        /// <summary>
        /// This is used to Read the Message of Client menu item
        /// </summary>
        public const string CLIENT_MSG_CLIENT = "MsgMenuClient";

        /// <summary>
        /// This is used to Read the Message of Client Template menu item
        /// </summary>
        public const string CLIENT_MSG_TEMPLATE = "MsgMenuTemplate";

        /// <summary>
        /// This is used to Read the Message of Client New Group Client menu item
        /// </summary>
        public const string CLIENT_MSG_CLIENTGROUP = "MsgMenuClientGroup";

        /// <summary>
        /// This is used to Read the Message of Client Copy
        /// </summary>
        public const string CLIENT_MSG_COPY = "MsgMenuCopy";

        /// <summary>
        /// This is used to Read the Message of Client Delete
        /// </summary>
        public const string CLIENT_MSG_DELETE = "MsgMenuDelete";

        /// <summary>
        /// This is used to Read the Message of Client Update Multiple
        /// </summary>
        public const string CLIENT_MSG_UPDATEMULTIPLE = "MsgMenuUpdateMultiple";

        /// <summary>
        /// This is used to Read the Message of Client Select All
        /// </summary>
        public const string CLIENT_MSG_SELECTALL = "MsgMenuSelectAll";

        /// <summary>
        /// This is used to Read the Message of Client Find
        /// </summary>
        public const string CLIENT_MSG_FIND = "MsgMenuFind";

        /// <summary>
        /// This is used to Read the Message of Client View
        /// </summary>
        public const string CLIENT_MSG_VIEW = "MsgMenuView";

        /// <summary>
        /// This is used to Read the Message of Client Reset View
        /// </summary>
        public const string CLIENT_MSG_RESETVIEW = "MsgMenuResetView";


        /// <summary>
        /// This is used to Read the Message of Client Update View
        /// </summary>
        public const string CLIENT_MSG_UPDATEVIEW = "MsgMenuUpdateView";

        /// <summary>
        /// This is used to Read the Message of Client Critera Selection
        /// </summary>
        public const string CLIENT_MSG_CRITERIASELECTION = "MsgMenuCriteriaSelection";

        /// <summary>
        /// This is used to Read the Message of Client Export
        /// </summary>
        public const string CLIENT_MSG_EXPORT = "MsgMenuExport";

        /// <summary>
        /// This is used to Read the Message of Client Print
        /// </summary>
        public const string CLIENT_MSG_PRINT = "MsgMenuPrint";
        #endregion

        #region Resource Contants

        #region Client Address Contants

        /// <summary>
        /// This is used to Read the Message of Client Address Line1
        /// </summary>
        public const string CLIENT_MSG_ADDR_LINE1 = "Line1";

        /// <summary>
        /// This is used to Read the Message of Client Address Line2
        /// </summary>
        public const string CLIENT_MSG_ADDR_LINE2 = "Line2";

        /// <summary>
        /// This is used to Read the Message of Client Address Line3
        /// </summary>
        public const string CLIENT_MSG_ADDR_LINE3 = "Line3";

        /// <summary>
        /// This is used to Read the Message of Client Address Apartment/Suite
        /// </summary>
        public const string CLIENT_MSG_ADDR_APARTMENT = "ApartmentSuite";

        /// <summary>
        /// This is used to Read the Message of Client Address City
        /// </summary>
        public const string CLIENT_MSG_ADDR_CITY = "MsgAddressCity";

        /// <summary>
        /// This is used to Read the Message of Client Address Country
        /// </summary>
        public const string CLIENT_MSG_ADDR_COUNTRY = "Country";

        /// <summary>
        /// This is used to Read the Message of Client Address State
        /// </summary>
        public const string CLIENT_MSG_ADDR_STATE = "StateProvince";

        /// <summary>
        /// This is used to Read the Message of Client Address Type
        /// </summary>
        public const string CLIENT_MSG_ADDR_TYPE = "Type";

        /// <summary>
        /// This is used to Read the Message of Client Address ZIP
        /// </summary>
        public const string CLIENT_MSG_ADDR_ZIP = "ZipPostalcode";

        #endregion

        #region Client Email Constants


        /// <summary>
        /// This is used to Read the Message of Client Email Address
        /// </summary>
        public const string CLIENT_MSG_EMAIL_ADDRESS = "Emailaddress";

        /// <summary>
        /// This is used to Read the Message of Client Email Primary
        /// </summary>
        public const string CLIENT_MSG_EMAIL_PRIMARY = "MsgEmailPrimary";


        #endregion

        #region Client IM Constants


        /// <summary>
        /// This is used to Read the Message of Client IM Address
        /// </summary>
        public const string CLIENT_MSG_IM_ADDRESS = "IMaddress";

        /// <summary>
        /// This is used to Read the Message of Client IM Provider
        /// </summary>
        public const string CLIENT_MSG_IM_PROVIDER = "Provider";


        #endregion


        #region Client Phone Constants

        /// <summary>
        /// This is used to Read the Message of Client Phone Country
        /// </summary>
        public const string CLIENT_MSG_PHONE_COUNTRY = "CountryRegion";

        /// <summary>
        /// This is used to Read the Message of Client Phone Extension
        /// </summary>
        public const string CLIENT_MSG_PHONE_EXTENSION = "Extension";

        /// <summary>
        /// This is used to Read the Message of Client Phone Number
        /// </summary>
        public const string CLIENT_MSG_PHONE_NUMBER = "Phonenumber";

        /// <summary>
        /// This is used to Read the Message of Client Phone Primary
        /// </summary>
        public const string CLIENT_MSG_PHONE_PRIMARY = "Primaryphonenumber";

        /// <summary>
        /// This is used to Read the Message of Client Phone SIP
        /// </summary>
        public const string CLIENT_MSG_PHONE_SIP = "SIPNumber";


        #endregion

        #region Request Layout Key Contants

        /// <summary>
        /// This is used to Read the Message of Client Address View
        /// </summary>
        public const string CLIENT_MSG_ADDRESSVIEWLIST = "MsgClientAddressViewList";

        /// <summary>
        /// This is used to Read the Message of Client Email View
        /// </summary>
        public const string CLIENT_MSG_EMAILVIEWLIST = "MsgClientEmailViewList";

        /// <summary>
        /// This is used to Read the Message of Client IM View
        /// </summary>
        public const string CLIENT_MSG_IMVIEWLIST = "MsgClientIMViewList";

        /// <summary>
        /// This is used to Read the Message of Client Phone View
        /// </summary>
        public const string CLIENT_MSG_PHONEVIEWLIST = "MsgClientPhoneViewList";


        #endregion

        #region Client EntityDialog Layout

        /// <summary>
        /// This is used to Read the Message of Client Individual
        /// </summary>
        public const string Individual = "Individual";

        /// <summary>
        /// This is used to Read the Message of Client Corporation
        /// </summary>
        public const string Corporation = "Corporation";

        /// <summary>
        /// This is used to Read the Message of Client Partnership
        /// </summary>
        public const string Partnership = "Partnership";

        /// <summary>
        /// This is used to Read the Message of Client NonProfit
        /// </summary>
        public const string NonProfit = "Non-Profit";

        /// <summary>
        /// This is used to Read the Message of Client Fiduciary
        /// </summary>
        public const string Fiduciary = "Fiduciary";

        /// <summary>
        /// This is used to Read the Message of Client SoleProprietorship
        /// </summary>
        public const string SoleProprietorship = "Sole Proprietorship";

        /// <summary>
        /// This is used to Read the Message of Client EmployeePlan
        /// </summary>
        public const string EmployeePlan = "Employee Plan";

        /// <summary>
        /// This is used to Read the Message of Client Custom
        /// </summary>
        public const string Custom = "Custom";

        #endregion

        #region Client Messages for Validation

        /// <summary>
        /// This is used to Read the Message of Client OpenProfile Validation
        /// </summary>
        public const string CLIENT_MSG_OPEN_PROFILE_VALIDATION = "MsgClientOpenProfileValidation";

        /// <summary>
        /// This is used to Read the Message of Client OpenProfile Validation Title
        /// </summary>
        public const string CLIENT_MSG_OPEN_PROFILE_VALIDATION_TITLE = "MsgClientOpenProfileValidationTitle";
        #endregion

        /// <summary>
        ///  Layout View Constant
        /// </summary>
        public const string HistoricalView = "HistoricalView";
        /// <summary>
        ///  Client Portals View Constant
        /// </summary>
        public const string ClientPortalsView = "ClientPortalsView";
        #endregion


        #region SortName Fields Constants
        /// <summary>
        /// This is used to Read Fields
        /// </summary>
        public const string CLIENT_SORTNAME_FIELDS = "ClientSortNameField";

        /// <summary>
        /// This is used to Read the Is Included field
        /// </summary>
        public const string CLIENT_ISINCLUDED_FIELD = "IsIncluded";

        #endregion

        
        /// <summary>
        /// Client Dialog Owner
        /// </summary>
        public const string CLIENTDIALOGOWNER = "ClientPortalsView";
    }




    /// <summary>
    /// Item constants for client groups
    /// </summary>
    public class ItemConstantsClientGroup
    {
        /// <summary>
        /// To read client group mandatory fields.
        /// </summary>
        public const string CLIENTGROUP_MANDATORY_FIELDS_LIST = "ClientGroupMandatoryFieldsList";

        /// <summary>
        /// To set client group authorization.
        /// </summary>
        public const string CLIENTGROUP_AUTHORIZATION = "ClientGroupAuthorization";

        /// <summary>
        /// To set client group read only mode.
        /// </summary>
        public const string CLIENTGROUP_READONLY = "ClientGroupReadOnly";

        /// <summary>
        /// This is used to read client group validation status.
        /// </summary>
        public const string CLIENTGROUP_VALIDATION = "ClientGroupValidation";

        /// <summary>
        /// This is used to read client group selected tab status.
        /// </summary>
        public const string CLIENTGROUP_TAB_SELECTED = "ClientGroupTabSelected";

        /// <summary>
        /// This is used to read client group has changed status.
        /// </summary>
        public const string CLIENTGROUP_HAS_CHANGED = "ClientGroupHasChanged";
    }
}
