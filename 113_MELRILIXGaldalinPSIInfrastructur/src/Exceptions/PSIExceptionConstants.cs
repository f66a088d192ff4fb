/*
 * Defines the numeric string codes that PSINoThrowException accepts as ExErrorCode, grouped into
 * regions by feature area. The exception stores the chosen string in ExceptionErrorCode and writes
 * it into serialized data under that name. It also uses the string unchanged as the key for its
 * message in a ResourceManager, so a value here only has text if a resource entry with exactly
 * that name exists. If a value doesn't parse as an integer, or its entry is missing or empty, the
 * message becomes "Unknown Error [Message Unretrievable]." and the code is still stored.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Exceptions
{
    /// <summary>
    /// Constants for use in Throwing PSI Specific Exceptions in the Modules.
    /// </summary>
    public static class PSIExceptionConstants
    {
        #region Constants used in Throwing PSINoThrow Exceptions

        #region Common
        /// <summary>
        /// The parameterless PSINoThrowException constructor passes this code both to the message
        /// lookup and to ExceptionErrorCode. "00000" parses to 0, so it follows the same resource
        /// route as the other codes here; if there is no "00000" entry, the exception gets the
        /// fallback text.
        /// </summary>
        public static string Unknown_Error = "00000";
        #endregion

        #region AcctProc
        // Query Link Constants
        public static string Accounting_Processor_Qlnk_Return_Info_Error = "00004";
        /// <summary>
        /// The leading zeros belong to the resource key. "00005" and "5" parse to the same number
        /// for routing, but GetString would look for two different entries, so a code must be
        /// passed exactly as written here.
        /// </summary>
        public static string Accounting_Processor_Qlnk_App_exited_Error = "00005";
        /// <summary>
        /// Every code below parses to a number under 21000, so its message is read from the client
        /// resources in MELRILIX.Galdalin.PSI.Infrastructure, not from the server assembly.
        /// </summary>
        public static string Accounting_Processor_Qlnk_Eng_Binder_Closed = "00006";
        public static string Accounting_Processor_Qlnk_Eng_TimeOut = "00007";
                        
        // DDE Setup Constants
        public static string Accounting_Processor_Dyn_Get_Client_List_Failed = "05001";
        /// <summary>
        /// The FailureCode constructors append a backend code to the looked-up text. For example,
        /// ExErrorCode "05002" with FailureCode " 42 " gives the "05002" resource text, a line
        /// break, then "ErrorCode : 42", because the failure code is trimmed first. A null or empty
        /// FailureCode appends nothing, but "  " passes the IsNullOrEmpty test and appends
        /// "ErrorCode : " with nothing after it.
        /// </summary>
        public static string Accounting_Processor_Dyn_Get_TaxInterface_Data_Failed = "05002";
        public static string Accounting_Processor_Dyn_Update_ReturnID_Failed = "05003";
        public static string Accounting_Processor_Dyn_Communication_TimeOut_Error = "05021";
        /// <summary>
        /// 05004 is declared after 05021, and 05022 to 05025 are spread over the lines below.
        /// Lookup goes by the string alone, so declaration order has no effect, and the numbers in
        /// use can only be found by reading the whole block.
        /// </summary>
        public static string Accounting_Processor_Dyn_Not_Available_For_TargetID = "05004";

        // COM+ Setup Constants
        public static string Accounting_Processor_Qlnk_Not_Available_For_TargetID = "05005";
        /// <summary>
        /// When one of these codes is passed together with an inner exception, that exception
        /// becomes InnerException. Message still comes from the resource text for the code, not
        /// from the inner exception's own message.
        /// </summary>
        public static string Accounting_Processor_Qlnk_Unload_Failed = "05006";
        /// <summary>
        /// Assembly binding failure
        /// </summary>
        public static string Accounting_Processor_Service_Factory_Missing = "05022";

        #region Dynamic DDE Interface Support - Set 3

        /// <summary>
        /// #region lines only group code in the editor. Moving a field into or out of this nested
        /// region changes neither its value nor how its message is found.
        /// </summary>
        public static string Accounting_Processor_Dyn_Not_Loaded_For_TargetID = "05023";
        public static string Accounting_Processor_Qlnk_Create_Failed = "05024";
        #endregion

        public static string Accounting_Processor_Dyn_Config_File_Error = "05007";
        public static string Accounting_Processor_Dyn_Exe_Launch_Error = "05008";
        public static string Accounting_Processor_Dyn_Server_Find_Error = "05009";
        public static string Accounting_Processor_Dyn_DDE_Client_List_Error = "05010";
        public static string Accounting_Processor_Dyn_DDE_Client_Data_Error = "05011";
        public static string Accounting_Processor_Dyn_DDE_Communication_Error = "05012";
        /// <summary>
        /// If a caller passes null instead of one of these fields, Int32.TryParse returns false and
        /// no ResourceManager is created. The exception then carries the fallback message and a
        /// null ExceptionErrorCode. The same happens for text such as "ABC", and for a number too
        /// large for Int32 such as "99999999999", which fails to parse because of overflow.
        /// </summary>
        public static string Accounting_Processor_Qlnk_Tax_To_Eng_Jump_Error = "05013";
        public static string Accounting_Processor_Qlnk_Eng_To_Tax_Jump_Error = "05014";
        public static string Accounting_Processor_Qlnk_Eng_To_Tax_Update_Error = "05015";
        public static string Accounting_Processor_Qlnk_Register_With_Com = "05016";
        public static string Accounting_Processor_Qlnk_Unregister_From_Com = "05017";
        public static string Accounting_Processor_Qlnk_Config_Error = "05018";
        public static string Accounting_Processor_Qlnk_Tax_Class_Name_Window_Load_Error = "05019";
        public static string Accounting_Processor_Qlnk_Tax_Class_Name_Window_Unload_Error = "05020";
        /// <summary>
        /// Each construction of the exception calls Assembly.Load and builds a new ResourceManager
        /// for its lookup. Nothing in the lookup keeps a manager or a message between calls.
        /// </summary>
        public static string Accounting_Processor_Qlnk_Wnd_Msg_Error = "05025";
        #endregion

        #region Publish
        // Common errors
        public static string Publish_Exception_Occured = "05051";
        public static string Publish_InsertWorkpapersByXML_Error = "05052";
        public static string Publish_Convert_Xml_Eng_Error = "05053";
        public static string Publish_Convert_Xml_Doc_Error = "05054";
        public static string Publish_To_Document_Error = "05055";
        // to-ENG
        public static string Publish_Eng_Service_Contract_Missing = "05056";
        public static string Publish_Doc_Service_Contract_Missing = "05057";
        /// <summary>
        /// Publish codes span 05051 to 05063, and 05063 is declared among the 0505x contract
        /// entries. Here too, a field's position and its number are independent of each other.
        /// </summary>
        public static string Publish_Portal_Service_Contract_Missing = "05063";
        public static string Publish_Eng_Adapter_Module_Load_Exception = "05058";
        public static string Publish_Doc_Adapter_Module_Load_Exception = "05059";
        public static string Publish_Portal_Adapter_Module_Load_Exception = "05060";
        public static string Publish_Convert_Xml_Portal_Error = "05061";
        public static string Publish_To_Portal_Error = "05062";

        #endregion

        #region Workstream
        // Create Engagement
        public static string Workstream_Service_Contract_Missing = "05101";
        /// <summary>
        /// Messages are read with CultureInfo.InvariantCulture, so ResourceManager returns the
        /// neutral resources for these codes whatever the current UI culture is. Localized
        /// satellite entries for them are not used.
        /// </summary>
        public static string Workstream_LinkToProject_Exception = "05102";

        // Workflow
        public static string Workstream_UpdateStatus_Exception = "05103";
        /// <summary>
        /// ExceptionErrorCode has a public setter, but Message is fixed when the base constructor
        /// runs. Assigning a different code after construction therefore leaves the text for the
        /// original code in place.
        /// </summary>
        public static string Workstream_OpenRouteSheet_Exception = "05104";
        
        /// <summary>
        /// Assembly binding failure for main WKS assembly
        /// </summary>
        public static string WorkStream_Adapter_Load_Exception = "05105";

        /// <summary>
        /// When Hand off Eng, but return cannot be created in WKS 
        /// </summary>
        public static string Workstream_CreateOrOpenReturn_Exception = "05106";

        /// <summary>
        /// When creating new catagory of return fails in desperation of open return.
        /// </summary>
        public static string Workstream_CreateReturn_Exception = "05107";

        /// <summary>
        /// When we fail to open a return for opening engagement.
        /// </summary>
        public static string Workstream_OpenReturn_Exception = "05108";

        // Workflow
        public static string Workflow_Suite_Service_Missing = "05106";
        public static string Workflow_UpdateStatus_EmptyList = "05107";
        /// <summary>
        /// No Licensing to Update WF Status
        /// </summary>
        public static string Workflow_License_Error = "05108";
        #endregion

        #region Module Manager
        /// <summary>
        /// These are static fields, not const, so assemblies that use them read the value from this
        /// class at run time rather than having it copied in at compile time. A changed value
        /// therefore reaches callers without recompiling them, as long as the field name stays the
        /// same.
        /// </summary>
        public static string Module_Manager_Load_Module_Failed = "05151";
        public static string Module_Manager_Load_Service_Failed = "05152";
        #endregion

        #region Autoflow
        /// <summary>
        /// Legacy adapter assembly not found or failed to load
        /// </summary>
        public static string Autoflow_Adapter_Module_Load_Exception = "05201";
        /// <summary>
        /// Autoflow codes span 05201 to 05224 across this region and its two nested regions. 05209,
        /// 05214 to 05217 and 05219 are in the DA block, and 05218 and 05220 are in the adapter
        /// block, so the numbers in use have to be checked across all three.
        /// </summary>
        public static string Autoflow_Create_NFile_Error = "05202";
        public static string Autoflow_Recall_NFile_Error = "05203";
        public static string Autoflow_Open_TaxReturn_Error = "05204";
        public static string Autoflow_Save_TaxReturn_Error = "05205";
        public static string Autoflow_Service_Contract_Missing = "05206";
        public static string Autoflow_ReturnList_Fetch_Error = "05207";
        /// <summary>
        /// Error while loading the assmebly that talks to SaaS tax
        /// </summary>
        public static string Autoflow_LegacyConsumer_Adapter_Module_Load_Exception = "05208";

        /// <summary>
        /// The CAB service required is missing or not loaded
        /// </summary>
        public static string Autoflow_CAB_Service_Missing_Exception = "05210";

        public static string Autoflow_Permission_Exception = "05211";
        /// <summary>
        /// When user tries to open return without having same license as tax return
        /// </summary> 
        public static string Autoflow_Billing_Auth_Exception = "05212";

        /// <summary>
        /// When Return is locked by another staff member
        /// </summary>
        public static string Autoflow_Return_Locked_Exception = "05213";

        /// <summary>
        /// For "05222", Int32.TryParse gives 5222, so Assembly.Load opens
        /// MELRILIX.Galdalin.PSI.Infrastructure and the ResourceManager reads "05222" from its
        /// PSIExceptions resource set. If that assembly can't be loaded, or the resource set is
        /// missing, the lookup's exception is rethrown, so building the PSINoThrowException throws
        /// instead of giving the fallback text.
        /// </summary>
        public static string Autoflow_Recall_Return_CompletedWithErrors = "05221";
        public static string Autoflow_Recall_Return_Failed = "05222";
        public static string Autoflow_Recall_Return_Failed_Auth_Failure = "05223";

        #region Network Return Adapter
        /// <summary>
        /// A mandatory service required for Autoflow is missing.
        /// </summary>
        public static string Autoflow_Adapter_Service_Missing = "05218";

        /// <summary>
        /// When anything goes wrong while resetting return lock
        /// </summary>
        public static string Autoflow_Reset_NFile_Error = "05220";

        #region SaaS Tax DA module errors
        /// <summary>
        /// A code with surrounding spaces, such as " 05209", still passes Int32.TryParse, which
        /// allows leading and trailing white space. GetString then uses the untrimmed string as the
        /// resource name, because the exception trims only FailureCode.
        /// </summary>
        public static string Autoflow_DA_LegacyConsumer_Adapter_Init_Exception = "05209";
        public static string Autoflow_DA_LegacyConsumer_Get_Return_List_Exception = "05214";
        public static string Autoflow_DA_LegacyConsumer_Create_NFile_Exception = "05215";
        public static string Autoflow_DA_LegacyConsumer_Recall_NFile_Exception = "05216";
        public static string Autoflow_DA_LegacyConsumer_Reset_Return_Lock_Exception = "05217";
        public static string Autoflow_DA_LegacyConsumer_Invalid_Tax_License = "05219";
        //Add a new error code for SaaSTax App registration Failure
        public static string Autoflow_DA_LegacyConsumer_App_Reg_Failure = "05224";
        #endregion

        #endregion

        #endregion

        #region Publish - Add Doc
        /// <summary>
        /// Publish - Add Doc codes run 05251 to 05255, separate from the 05051 to 05063 Publish
        /// block. The two regions share a feature name but not a numeric range.
        /// </summary>
        public static string Publish_DA_LegacyConsumer_Module_Load_Exception = "05251";
        public static string Publish_DA_LegacyConsumer_Adapter_Init_Exception = "05252";
        public static string Publish_DA_LegacyConsumer_Adapter_Event_Error = "05253";

        public static string PSI_Publish_Service_Contract_Missing = "05254";
        public static string PSI_PublishToDocDataContract_XML_Schema_Invalid = "05255";
        #endregion

        #region User Options
        /// <summary>
        /// 05301 to 05303 make up the User Options block. As with the other codes, their text is
        /// available only through the exception's Message, which holds the resource text plus any
        /// appended FailureCode.
        /// </summary>
        public static string UserOptions_Adapter_Load_Exception = "05301";
        public static string UserOptions_AddView_Exception = "05302";
        public static string UserOptions_MenuSelection_Exception = "05303";
        #endregion

        #region ELF Launch Adapter
        /// <summary>
        /// ELF launch codes 05351 to 05356 match the TNT launch block 06351 to 06356 field for
        /// field. Module load, launch or status, service contract, service missing, service
        /// exception and event handler fields end in the same two digits in both blocks.
        /// </summary>
        public static string ELFLaunchAdapter_Module_Load_Exception = "05351";
        public static string ELFLaunchAdapter_ELFStatus_Exception = "05352";
        public static string ELFLaunchAdapter_ServiceContract_Missing = "05353";
        public static string ELFLaunch_Service_Missing = "05354";
        public static string ELFLaunch_Service_Exception = "05355";
        public static string ELFLaunch_EventHanlder_Exception = "05356";
        #endregion

        #region TPI - Mandatory Service Module
        /// <summary>
        /// The TPI codes here and in the regions that follow use 05401 to 05506. They are declared
        /// out of numeric order (05401, 05411, 05407, 05403, 05412 and so on), so a region's
        /// highest number can't be read off its last line.
        /// </summary>
        public static string Tpi_Mandatory_Service_Module_Load_Exception = "05401";
        public static string Tpi_Mandatory_Service_NotLoaded_Exception = "05411";
        public static string Tpi_Mandatory_Service_Exception = "05407";
        public static string Tpi_ClientImport_Feature_Module_Load_Exception = "05403";
        public static string Tpi_ClientImport_Feature_NotLoaded_Exception = "05412";
        public static string Tpi_ClientImport_Feature_Service_Exception = "05407";
        #endregion

        #region TPI - ClientImport - Model Modules
        public static string Tpi_ClientImport_Model_Module_Load_Exception = "05402";
        public static string Tpi_ClientImport_DataImportModel_NotLoaded_Exception = "05413";
        public static string Tpi_ClientImport_TemplateCacheModel_NotLoaded_Exception = "05414";
        public static string Tpi_ClientImport_ClientAdapterModel_NotLoaded_Exception = "05415";
        #endregion

        #region TPI - ClientImport - Wizard and its pages
        public static string Tpi_ClientImport_WelcomePage_Module_Load_Exception = "05404";
        /// <summary>
        /// When one of these exceptions is serialized, GetObjectData writes the code under
        /// "ExceptionErrorCode" and the protected constructor reads it back. That constructor does
        /// not call the resource lookup, so the code is restored without its message being resolved
        /// again.
        /// </summary>
        public static string Tpi_ClientImport_WelcomePage_Module_NotLoaded_Exception = "05408";

        public static string Tpi_ClientImport_BindPage_Module_Load_Exception = "05405";
        public static string Tpi_ClientImport_BindPage_Module_NotLoaded_Exception = "05409";
        public static string Tpi_ClientImport_BindPagePresenter_NotLoaded_Exception = "05417";

        public static string Tpi_ClientImport_SchemaMapPage_Module_Load_Exception = "05406";
        public static string Tpi_ClientImport_SchemaMapPage_Module_NotLoaded_Exception = "05410";
        public static string Tpi_ClientImport_SchemaMapPagePresenter_NotLoaded_Exception = "05418";

        public static string Tpi_ClientImport_Wizard_Module_Load_Exception = "05416";
        public static string Tpi_ClientImport_WizardPresenter_NotLoaded_Exception = "05419";
        public static string Tpi_ClientImport_SummaryReportPresenter_NotLoaded_Exception = "05420";
        #endregion

        #region TPI - Client Adapter@PSI side

        /// <summary>
        /// Client adapter codes run 05421 to 05427, and the next region continues from 05428. The
        /// client import numbering therefore carries on across region boundaries.
        /// </summary>
        public static string TPI_ClientAdapter_Module_LoadException = "05421";
        public static string TPI_Service_Contract_Missing = "05422";
        public static string TPI_AddClients_Exception = "05423";
        public static string TPI_AddClients_WithXML_Exception = "05424";
        public static string TPI_AddClients_WithXMLandSchema_Exception = "05425";
        public static string TPI_Save_SchemaTemplate_Exception = "05426";

        public static string TPI_AddClients_WithDataContract_Exception = "05427";

        #endregion
        #region TPI - ClientImport - Wizard and its pages - NotLoaded
        public static string Tpi_ClientImport_FilterCriteriaPage_Module_NotLoaded_Exception = "05428";
        public static string Tpi_ClientImport_FilterCriteriaPagePresenter_NotLoaded_Exception = "05429";

        public static string Tpi_ClientImport_ColumnSelectionPage_Module_NotLoaded_Exception = "05430";
        public static string Tpi_ClientImport_ColumnSelectionPagePresenter_NotLoaded_Exception = "05431";
        public static string Tpi_ClientImport_Export_Client_LA_Exception = "05432";
        /// <summary>
        /// 05480 is declared here with the client permission codes, although the StaffImport
        /// regions below otherwise use 05461 to 05482. Where a field is declared has no bearing on
        /// its lookup.
        /// </summary>
        public static string Tpi_ClientImport_Add_Client_Permission_Exception = "05434";
        public static string Tpi_ClientImport_Update_Client_Permission_Exception = "05435";
        public static string Tpi_ClientImport_Export_Client_Permission_Exception = "05480";
        public static string Tpi_CommonImport_ValueMapPagePresenter_NotLoaded_Exception = "05436";
        //Invalid Session GUID
        public static string Tpi_Invalid_SessionGuid = "05437";

        public static string Tpi_ClientImport_ValueMapPage_Processing_Exception = "05438";

        #region Legacy Consumer Errors/Exceptions

        public static string Tpi_ClientImport_COM_CLSID_missing = "05439";

        public static string Tpi_ClientImport_COM_ConnectionPoint_missing = "05440";

        public static string Tpi_ClientImport_LegacyConsumer_Processing_Exception = "05441";

        #endregion

        #region Xml Validation
        public static string Tpi_ClientImport_XmlSchema_Invalid_Exception = "05442";
        #endregion

        #region DVQS Wrapper Exceptions
        public static string TPI_ClientImport_DVQS_Wrapper_Execution_Exception = "05443";
        #endregion

        #region Update Client Exceptions
        public static string TPI_UpdateClients_WithDataContract_Exception = "05444";
        public static string TPI_UpdateClients_Exception = "05445";
        #endregion

        #region Link Page exceptions
        public static string Tpi_ClientImport_LinkPage_Module_Load_Exception = "05446";

        public static string Tpi_ClientImport_LinkPagePresenter_NotLoaded_Exception = "05447";
        #endregion

        #region Common Errors
        /// <summary>
        /// Common Errors holds 05448 to 05460 and mixes ClientImport and CommonImport names in one
        /// sequence. The prefix of a name does not mark a separate range.
        /// </summary>
        public static string Tpi_ClientImport_RunDiagnostics_Exception = "05448";
        public static string Tpi_ClientImport_BrowseClients_Exception = "05449";
        public static string Tpi_CommonImport_FindMappedAttributes_Exception = "05450";
        public static string Tpi_ClientImport_Reset_SchemaMapGrid_Exception = "05451";
        public static string Tpi_ClientImport_UnMapGrid_Exception = "05452";
        public static string Tpi_ClientImport_LinkClients_Exception = "05453";
        public static string Tpi_CommonImport_SaveValueMap_Exception = "05454";
        public static string Tpi_ClientImport_HelpLink_Exception = "05455";
        public static string Tpi_CommonImport_SelectClick_Exception = "05456";
        public static string Tpi_CommonImport_MoveUp_Exception = "05457";
        public static string Tpi_CommonImport_MoveDown_Exception = "05458";
        public static string Tpi_CommonImport_Remove_Exception = "05459";
        public static string Tpi_CommonImport_InitializeCheckBox_Exception = "05460";
        #endregion

        #region TPI - StaffImport - Wizard and its pages

        /// <summary>
        /// StaffImport codes 05461 to 05482 continue straight on from 05460 above. They are
        /// declared out of numeric order and also include CommonImport and staff export names
        /// (05477 to 05479).
        /// </summary>
        public static string Tpi_StaffImport_Feature_Service_Exception = "05461";
        public static string Tpi_StaffImport_DataImportModel_NotLoaded_Exception = "05462";
        public static string TPI_AddStaff_Exception = "05463";
        public static string Tpi_StaffImport_Wizard_Module_Load_Exception = "05464";
        public static string TPI_UpdateStaff_Exception = "05465";
        public static string Tpi_StaffImport_TemplateCacheModel_NotLoaded_Exception = "05466";
        public static string Tpi_StaffImport_WelcomePage_Module_Load_Exception = "05467";
        public static string Tpi_StaffImport_Feature_NotLoaded_Exception = "05468";
        public static string Tpi_StaffImport_BindPage_Module_NotLoaded_Exception = "05469";
        public static string Tpi_StaffImport_SchemaMapPage_Module_NotLoaded_Exception = "05470";
        public static string Tpi_StaffImport_BindPage_Module_Load_Exception = "05471";
        public static string Tpi_StaffImport_BindPagePresenter_NotLoaded_Exception = "05472";
        public static string Tpi_StaffImport_HelpLink_Exception = "05473";
        public static string Tpi_StaffImport_BrowseStaff_Exception = "05474";
        public static string Tpi_StaffImport_SchemaMapPage_Module_Load_Exception = "05475";
        public static string Tpi_StaffImport_SchemaMapPagePresenter_NotLoaded_Exception = "05476";
        public static string Tpi_CommonImport_DataImportModel_NotLoaded_Exception = "05477";
        public static string Tpi_CommonImport_HelpLink_Exception = "05478";
        public static string Tpi_Staff_Export_Legacy_Adapter_Exception = "05479";

        public static string Tpi_StaffImport_Export_Staff_Permission_Exception = "05481";
        public static string Tpi_StaffImport_Add_Staff_Permission_Exception = "05482";

        #endregion

        #region TPI - StaffImport - Other Wizard pages
        public static string Tpi_StaffImport_ColumnSelectionPage_Module_NotLoaded_Exception = "05483";
        public static string Tpi_StaffImport_ColumnSelectionPagePresenter_NotLoaded_Exception = "05484";
        public static string Tpi_StaffImport_FilterCriteriaPage_Module_NotLoaded_Exception = "05485";
        public static string Tpi_StaffImport_FilterCriteriaPagePresenter_NotLoaded_Exception = "05486";
        #endregion
        #region TPI - Firm
        public static string Tpi_Firm_Model_Module_Load_Exception = "05487";
        public static string Tpi_Firm_Model_Module_NotLoaded_Exception = "05488";
        #endregion

        /// <summary>
        /// 05489 sits outside any nested region, between the Firm block (05487, 05488) and the
        /// legacy consumer block (05490).
        /// </summary>
        public static string Tpi_StaffImport_Update_Staff_Permission_Exception = "05489";
        #region Legacy Consumer Errors/Exceptions

        public static string Tpi_StaffImport_LegacyConsumer_Processing_Exception = "05490";

        #endregion
        #region TPI-Client Export
        public static string Tpi_ClientExport_FilterPage_Processing_Exception = "05491";
        #endregion
        #region TPI - Firm
        /// <summary>
        /// The second Firm region continues with 05492 and 05493, after 05491 from the client
        /// export region.
        /// </summary>
        public static string Tpi_Firm_GetFirmAttributes_Exception = "05492";
        public static string Tpi_Firm_LegacyConsumer_Processing_Exception = "05493";
        #endregion
        #endregion

        #region Batch Client

        /// <summary>
        /// Batch Client codes 05494 to 05498 and Batch Client Link codes 05499 to 05506 carry the
        /// TPI sequence past 05499 into values starting with 055.
        /// </summary>
        public static string Tpi_BatchClient_SetupPage_Module_Load_Exception = "05494";
        public static string Tpi_BatchClient_SetupPage_ModuleHandler_Load_Exception = "05495";
        public static string Tpi_BatchClient_SetupPagePresenter_NotLoaded_Exception = "05496";

        public static string Tpi_BatchClient_Model_Load_Exception = "05497";
        public static string Tpi_BatchClient_Model_NotLoaded_Exception = "05498";

        #endregion

        #region Batch Client Link

        public static string Tpi_BatchClientLink_Module_Load_Exception = "05499";
        public static string Tpi_BatchCliLnk_Legacy_Consumer_Module_Load_Exception = "05500";
        public static string Tpi_BatchCliLnk_PermissionDenied_Exception = "05501";
        public static string Tpi_BatchCliLnk_InvalidSourceProcessorSystemID_Exception = "05502";
        public static string Tpi_BatchCliLnk_InvalidEntityType_Exception = "05503";
        public static string Tpi_BatchCliLnk_InvalidMatchOption_Exception = "05504";
        public static string Tpi_BatchCliLnk_InvalidImportFilePath_Exception = "05505";
        public static string Tpi_BatchCliLnk_InvalidSourceProcessorName_Exception = "05506";
        #endregion

        #region SSO

        /// <summary>
        /// A mandatory service required for SSO is missing.
        /// </summary>
        public static string Sso_Mandatory_Service_Module_Load_Exception = "05601";
        /// <summary>
        /// SSO codes run 05601 to 05608. Their comments, like all comments here, are not read at
        /// run time; the message shown comes only from the resource entry for the code.
        /// </summary>
        public static string Sso_Mandatory_Service_Exception = "05602";

        /// <summary>
        /// A different user has already been logged on.
        /// </summary>
        public static string Sso_Different_User_Exception = "05603";

        /// <summary>
        /// Error while validating the current user in the PSA.
        /// </summary>
        public static string Sso_User_Validation_Error = "05604";

        /// <summary>
        ///GUID Create Failed
        /// </summary>
        public static string Sso_GUID_Create_Failed = "05605";

        /// <summary>
        /// GUID Invalid
        /// </summary>
        public static string Sso_GUID_Invalid = "05606";

        /// <summary>
        /// Error while renewing the software session with PFS.
        /// </summary>
        public static string Sso_Session_Renewal_Exception = "05607";

        public static string Sso_Set_IntegratorKey_Exception = "05608";

        #endregion

        #region Entity Linking
        /// <summary>
        /// Entity Linking holds 05701 to 05711, including the ClientPicker codes 05709 to 05711 in
        /// the same range.
        /// </summary>
        public static string EntityLinking_AddLink_Error = "05701";
        public static string EntityLinking_UpdateLink_Error = "05702";
        public static string EntityLinking_Lookup_Error = "05703";
        public static string EntityLinking_Service_Missing = "05704";
        public static string EntityLinking_GetEntityDetails_Error = "05705";
        public static string EntityLinking_DeleteLink_Error = "05706";
        public static string EntityLinking_LaunchClientPicker_Error = "05707";
        public static string EntityLinking_Module_Load_Exception = "05708";
        public static string ClientPicker_Service_Missing = "05709";
        public static string ClientPicker_Launch_Error = "05710";
        public static string ClientPicker_Module_Load_Exception = "05711";
        #endregion Entity Linking

        #region Time Clock Adapter
        /// <summary>
        /// Time Clock codes run 05751 to 05764, and the Practice region below continues at 05765.
        /// </summary>
        public static string TimeClock_Adapter_Module_Load_Exception = "05751";
        public static string TimeClock_Adapter_Service_Missing = "05752";
        public static string TimeClock_Mandatory_Service_Exception = "05753";
        public static string TimeClock_Provider_ServiceNotFound_Exception = "05754";

        public static string TimeClock_Provider_Exception = "05755";



        public static string TimeClock_Exception_Occured = "05756";
        public static string TimeClock_Exception_Invalid_SessionGuid = "05757";
        public static string TimeClock_SmartPart_Module_Load_Exception = "05758";
        public static string TimeClock_SmartPart_Module_Remove_Exception = "05759";
        public static string Foundation_TimeClock_Adapter_Service_Missing = "05760";
        public static string Foundation_TimeClock_Provider_Adapter_Intializing = "05761";
        public static string Foundation_TimeClock_Provider_Clock_Change_Exception = "05762";
        /// <summary>
        /// When user tries to run timer with a different identity than the one used to launch PSI.
        /// </summary> 
        public static string TimeClock_Legacy_Adapter_Licensing_Exception = "05764";
        #endregion Time Clock Adapter

        #region Practice

        public static string Practice_Launch_Exception = "05765";
        public static string Practice_InvoiceSave_Exception = "05766";
        public static string Practice_Module_Load_Exception = "05767";
        public static string Practice_AdapterService_Missing = "05768";
        #endregion

        #region Next Generation Query
        /// <summary>
        /// 05801 to 05804 make up this block. Like the other codes, each needs its own entry in the
        /// client PSIExceptions resources to get a message other than the fallback text.
        /// </summary>
        public static string NGQ_GetBatch_andJobDetails_Exception = "05801";
        public static string NGQ_StartClick_Exception = "05802";
        public static string NGQ_StopClick_Exception = "05803";
        public static string NGQ_Convertto_DisplayData_Exception = "05804";

        #endregion

        #region Integrator
        /// <summary>
        /// Integrator codes 05901 to 05905 and the Audit Tracking codes 05906 to 05909 below share
        /// the 059xx range.
        /// </summary>
        public static string Integrator_Key_Null_Empty = "05901";
        public static string Integrator_KeyFile_NotFound = "05902";
        public static string Integrator_Exceeds_Limits = "05903";
        public static string Integrator_Key_Invalid = "05904";
        public static string Integrator_Not_Licensed = "05905";
        #endregion

        #region Audit Tracking
        public static string AuditTracking_Module_Load_Exception = "05906";
        public static string AuthorizeSdkTransaction_Error = "05907";
        public static string AuditTracking_Service_Missing = "05908";
        public static string AuditTracking_GetIntegrator_Error = "05909";
        #endregion

        #region SmartChart
        /// <summary>
        /// These codes have four digits and no leading zero, unlike the 06xxx codes after them.
        /// "6100" parses to 6100 for routing, and the resource key is "6100" exactly as written, so
        /// "06100" would name a different entry. 6111 is declared before 6108, which has no effect
        /// on lookup.
        /// </summary>
        public static string IntelliConnect_Adapter_Load_Exception = "6100";
        public static string IntelliConnect_Module_Load_Exception = "6101";
        public static string IntelliConnect_Authentication_Failed_Exception = "6102";
        public static string IntelliConnect_UnableToConnect_SSO_Service = "6103";
        public static string IntelliConnect_UnabletoConnect_SCIBUMwebservice = "6104";
        public static string IntelliConnect_SSO_ServiceLayerException = "6105";
        public static string SmartChart_Authentication_WBIDorSID_Empty = "6106";
        public static string IntelliConnect_Authentication_AAT_Empty = "6107";
        public static string IntelliConnect_Authentication_AAT_Empty_MELRILIX= "6111";
        public static string IntelliConnect_Service_Missing = "6108";

        #endregion

        #region Open Integration Kit
        public static string OpenIntegrationKit_Module_Load_Exception = "06151";
        #endregion

        #region Batch Project Linking SAAS adapter

        /// <summary>
        /// The SaaS batch linking codes (06201 to 06214), the Foundation codes (06215 to 06225) and
        /// the WFX codes (06226 to 06232) form one continuous sequence over three regions.
        /// </summary>
        public static string BatchProjectLink_AdapterService_Missing = "06201";
        public static string BatchProjectLink_GetPreparerList_Error = "06202";
        public static string BatchProjectLink_GetReturnGroupList_Error = "06203";
        public static string BatchProjectLink_GetSignerList_Error = "06204";
        public static string BatchProjectLink_GetOfficeList_Error = "06205";
        public static string BatchProjectLink_GetProjectLinkFilterCriteria_Error = "06206";
        public static string BatchProjectLink_GetProjectLinkReturnList_Error = "06207";
        public static string BatchProjectLink_GetOfficeGroupList_Error = "06208";
        public static string BatchProjectLink_Close_Error = "06209";
        public static string BatchProjectLink_ReturnList_Fetch_Error = "06210";
        /// <summary>
        /// Legacy adapter assembly not found or failed to load for batch linking
        /// </summary>
        public static string BatchProjectLinking_NextGen_Adapter_Module_Load_Exception = "06211";
        public static string BatchProjectLink_GetBusinessUnitList_Error = "06212";

        public static string BatchProjectLink_GetReturnTypes_Error = "06213";
        public static string BatchProjectLink_SaaSTax_Invalid_Tax_License = "06214";
        #endregion

        #region Batch Project Linking Foundation adapter

        public static string BatchProjectLink_Foundation_GetProjectLinkFilterCriteria_Error = "06215";

        public static string BatchProjectLink_Foundation_GetProjectLinkReturnList_Error = "06216";

        public static string BatchProjectLink_Foundation_LogOff_Error = "06217";

        public static string BatchProjectLink_Foundation_GetOfficeGroupList_Error = "06218";

        public static string BatchProjectLink_Foundation_GetPreparerList_Error = "06219";

        public static string BatchProjectLink_Module_Load_Exception = "06220";

        public static string BatchProjectLinking_Foundation_Adapter_Module_Load_Exception = "06221";

        public static string Foundation_BatchLink_LogIn_Error = "06222";

        public static string Foundation_BatchLink_LogOff_Error = "06223";

        public static string Foundation_BatchLink_FilterCriteria_Error = "06224";

        public static string Foundation_BatchLink_ReturnList_Error = "06225";

        #endregion
        #region Batch Project Linking WFX exceptions

        /// <summary>
        /// Unable to allocate global memory
        /// </summary>
        public static string BatchProjectLinkWfx_GLOBAL_ALLOC_ERROR = "06226";

        /// <summary>
        /// Unable to lock global memory
        /// </summary>
        public static string BatchProjectLinkWfx_GLOBAL_LOCK_ERROR = "06227";

        public static string BatchProjectLinkWfx_DB_GET_OFFICE_GROUP_LIST_ERROR = "06228";

        public static string BatchProjectLinkWfx_DB_GET_PREPARER_LIST_ERROR = "06229";

        public static string BatchProjectLinkWfx_AUTHENTICATION_ERROR = "06230";

        public static string BatchProjectLinkWfx_COM_ERROR = "06231";

        public static string BatchProjectLinkWfx_Wfx_CancelledLogin = "06232";
        #endregion

        #region Planning
        /// <summary>
        /// Planning codes run 06251 to 06256. The module load code is declared last, after the
        /// service and operation codes.
        /// </summary>
        public static string Planning_AdapterService_Missing = "06251";
        public static string Planning_ServiceContract_Missing = "06252";

        public static string Planning_IsPlanningInstalled_Error = "06253";

        public static string Planning_ExporttoPlanning_Error = "06254";

        public static string Planning_ReturnInformation_Empty_Error = "06255";

        public static string PlanningAdapter_Module_Load_Exception = "06256";
        #endregion
        #region Tax Return Association with out a project
        /// <summary>
        /// Tax return codes run 06301 to 06306. The license code 06304 falls between the open and
        /// create codes, and that placement has no effect on lookup.
        /// </summary>
        public static string TaxReturn_AdapterService_Missing = "06301";
        public static string TaxReturn_OpenReturn_Error = "06302";
        public static string TaxReturn_NextGen_Adapter_Module_Load_Exception = "06303";
        public static string TaxReturn_SaaSTax_Invalid_Tax_License = "06304";
        public static string TaxReturn_CreateNewReturn_Error = "06305";
        public static string TaxReturn_OpenExistingReturn_Error = "06306";
        #endregion
        #region TNT Launch
        public static string TNTLaunchAdapter_Module_Load_Exception = "06351";
        public static string TNTLaunchAdapter_TNTLaunch_Exception = "06352";
        public static string TNTLaunchAdapter_ServiceContract_Missing = "06353";
        public static string TNTLaunch_Service_Missing = "06354";
        public static string TNTLaunch_Service_Exception = "06355";
        public static string TNTLaunch_EventHanlder_Exception = "06356";
        #endregion
        #region Tpi Notifications
        /// <summary>
        /// 06401 to 06404 are the last codes below 10000, and 10000 and 10001 follow in the
        /// historical region. The lookup sends any value of 21000 or more, such as "21005", to the
        /// PSIServerExceptions resources of MELRILIX.Galdalin.PSI.Server.Infrastructure instead.
        /// </summary>
        public static string Tpi_NotificationManager_Module_Load_Exception = "06401";
        public static string Tpi_NotificationLoader_Module_Load_Exception = "06402";
        public static string Tpi_NotificationPage_Module_Load_Exception = "06403";
        public static string Tpi_NotificationModelAdapter_Module_Load_Exception = "06404";
        #endregion
        #region For Historical Reasons
        #region PSI Consumer

        /// <summary>
        /// Generic exception used by PSI consumers only.
        /// </summary>
        public static string PSI_Generic_Exception = "10000";

        #endregion

        #region CAB

        /// <summary>
        /// CAB WorkItem Exception
        /// </summary>
        public static string CAB_WorkItem_Exception = "10001";

        #endregion
        #endregion
        #endregion



    }
}
