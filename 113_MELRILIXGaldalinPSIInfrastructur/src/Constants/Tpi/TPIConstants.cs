namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
#pragma warning disable 1591    // disable warnings
    /// <summary>
    /// DBSoleProprietorshipColumnNameConsts.
    /// </summary>
    public class DBSoleProprietorshipColumnNameConsts
    {
        /// <summary>
        /// This is business name or SOleProprietorship.CompanyLine1
        /// </summary>
        public const int CompanyLine1 = 1705;
        /// <summary>
        /// This is business name Line2 or SOleProprietorship.CompanyLine2
        /// </summary>
        public const int CompanyLine2 = 1706;
        /// <summary>
        /// This is the field SOleProprietorship.FederalID
        /// </summary>
        public const int ClientFederalID = 1708;
        /// <summary>
        /// This is the field SOleProprietorship.StateID
        /// </summary>
        public const int ClientStateID = 1709;
        /// <summary>
        /// This is the field SOleProprietorship.LocalID
        /// </summary>
        public const int ClientLocalID = 1710;
        /// <summary>
        /// This is the field SOleProprietorship.OwnerFederalID
        /// </summary>
        public const int OwnerFederalID = 1715;
        /// <summary>
        /// This is the field SOleProprietorship.StartDate
        /// </summary>
        public const int BusinessStartDate = 1707;
        /// <summary>
        /// This is the field SOleProprietorship.BusinessCode
        /// </summary>
        public const int BusinessCode = 1711;
        /// <summary>
        /// This is the field SOleProprietorship.PrincipalBusinessActivity
        /// </summary>
        public const int PrincipalBusinessActivity = 1712;
        /// <summary>
        /// This is the field SOleProprietorship.PrincipalProductOrService
        /// </summary>
        public const int PrincipalProductOrService = 1713;
        /// <summary>
        /// This is the field SOleProprietorship.OwnerName
        /// </summary>
        public const int OwnerName = 1714;

        /// <summary>
        /// Prevents a default instance of the DBSoleProprietorshipColumnNameConsts class from being created.
        /// </summary>
        private DBSoleProprietorshipColumnNameConsts()
        {
            // The private constructor stops instances; the class only carries field numbers. These
            // are const ints, so C# copies each value into every assembly that uses it, and
            // changing a number here takes effect in a caller only after that caller is rebuilt.
            return;
        }
    }

    /// <summary>
    /// DBNonProfitColumnNameConsts.
    /// </summary>
    public class DBNonProfitColumnNameConsts
    {
        /// <summary>
        /// Non profit Organisation name 1
        /// </summary>
        public const int OrgNameLine1 = 1639;
        /// <summary>
        /// Non profit Organisation name 2
        /// </summary>
        public const int OrgNameLine2 = 1640;
        /// <summary>
        /// FederalID
        /// </summary>
        public const int FederalID = 1642;
        /// <summary>
        /// StateID
        /// </summary>
        public const int StateID = 1643;
        /// <summary>
        /// Start date of the organisation
        /// </summary>
        public const int StartDate = 1641;
        /// <summary>
        /// Organisation type
        /// </summary>
        public const int OrgType = 1638;
        /// <summary>
        /// BusinessCode
        /// </summary>
        public const int BusinessCode = 1644;
        /// <summary>
        /// PrincipalBusinessActivity
        /// </summary>
        public const int PrincipalBusinessActivity = 1645;
        /// <summary>
        /// PrincipalProductOrService
        /// </summary>
        public const int PrincipalProductOrService = 1646;

        /// <summary>
        /// Prevents a default instance of the DBNonProfitColumnNameConsts class from being created.
        /// </summary>
        private DBNonProfitColumnNameConsts()
        {
            // Same pattern as the sole proprietorship class: constants only, no instances. The
            // numbers run from 1638 to 1646 and sit in a different block from the sole
            // proprietorship numbers (1705 to 1715) and the employee plan numbers (1619 to 1628).
            // A new number should stay clear of those ranges so one field number never means two
            // fields.
            return;
        }
    }

    /// <summary>
    /// DBEmpPlanColumnNameConsts.
    /// </summary>
    public class DBEmpPlanColumnNameConsts
    {
        /// <summary>
        /// Name of the employer sponser for the Employee plan
        /// </summary>
        public const int SponsorEmployerName1 = 1619;
        /// <summary>
        /// Name of the employer sponser for the Employee plan, line2
        /// </summary>
        public const int SponsorEmployerName2 = 1620;
        /// <summary>
        ///  STI Entity.
        /// </summary>
        public const int Entity = -10;
        /// <summary>
        /// SponserEmployerFederal Id
        /// </summary>
        public const int SponsorEmployerFederalID = 1624;
        /// <summary>
        /// Plan Administrator FederalID
        /// </summary>
        public const int PlanAdministratorFederalID = 1623;
        /// <summary>
        /// Plan Effective date
        /// </summary>
        public const int PlanEffectiveDate = 1621;
        /// <summary>
        /// Plan number
        /// </summary>
        public const int PlanNumber = 1622;
        /// <summary>
        /// Name of the plan
        /// </summary>
        public const int EmpPlanNameLine1 = 1625;
        /// <summary>
        /// Name of the plan, line 2
        /// </summary>
        public const int EmpPlanNameLine2 = 1626;
        /// <summary>
        /// Name of the pln administrator 
        /// </summary>
        public const int PlanAdministratorName = 1627;
        /// <summary>
        /// Business code of hte sponsor employer
        /// </summary>
        public const int SpnsorBusinessCode = 1628;

        /// <summary>
        /// Prevents a default instance of the DBEmpPlanColumnNameConsts class from being created.
        /// </summary>
        private DBEmpPlanColumnNameConsts()
        {
            // Same pattern: constants only, no instances. Entity is -10, outside the positive run
            // 1619 to 1628. A negative number here marks an entry that is not a numbered form
            // field, so a lookup keyed on these values should not expect a positive number for
            // Entity.
            return;
        }
    }

    /// <summary>
    /// DBCustomClientColumnNameConsts.
    /// </summary>
    public class DBCustomClientColumnNameConsts
    {
        /// <summary>
        /// Custom client entries use the negative run -21 to -28, away from the employee plan's -10
        /// and from every positive field number. A value added here must stay negative and unique
        /// across all of these classes, because a shared number would send two columns to the same
        /// slot. Unlike the classes above, this one has no private constructor.
        /// </summary>
        public const int SubType = -21;
        public const int CustomClientType = -22;
        public const int BusinessCode = -23;
        public const int NameLine1 = -24;
        public const int NameLine2 = -25;
        public const int TaxType = -26;
        public const int PrincipalProductOrService = -27;
        public const int PrincipalBusinessActivity = -28;
    }

    /// <summary>
    /// DBPracticeClientColumnNameConsts
    /// </summary>
    public class DBPracticeClientColumnNameConsts
    {
        /// <summary>
        /// Billable
        /// </summary>
        public const int Billable = 20101;

        /// <summary>
        /// A/R Limit - Editable only in PPC
        /// </summary>
        public const int ARLimit = 20102;

        /// <summary>
        /// PrintStatementsFlg
        /// </summary>
        public const int PrintStatementsFlg = 20103;
        /// <summary>
        /// CalculateSurchargesFlg
        /// </summary>
        public const int CalculateSurchargesFlg = 20104;

        /// <summary>
        /// WIP Limit - Editable only in PPC
        /// </summary>
        public const int WIPLimit = 20105;

        /// <summary>
        /// Default Invoice Template
        /// </summary>
        public const int DefaultInvoiceTemplateGuid = 20106;

        /// <summary>
        /// WriteDown Limit - Editable only in PPC
        /// </summary>
        public const int WriteDownLimit = 20107;

        /// <summary>
        /// Language
        /// </summary>
        public const int Language = 20108;

        /// <summary>
        /// Finance Charge GUID
        /// </summary>
        public const int FinanceChargeGuid = 20109;

        /// <summary>
        /// Principal Client GUID
        /// </summary>
        public const int PrincipalClient = 20110;

        /// <summary>
        /// Billing Group GUID
        /// </summary>
        public const int BillingGroupGuid = 20111;

        /// <summary>
        /// AllowClientToBeBilledIngroup
        /// </summary>
        public const int AllowClientToBeBilledIngroup = 20112;

        /// <summary>
        /// BillingFeeMemo
        /// </summary>
        public const int BillingFeeMemo = 20113;

        /// <summary>
        /// WIP_Reserve
        /// </summary>
        public const int WIPReserveAmount = 20114;

        /// <summary>
        /// Billing Sort Code
        /// </summary>
        public const int BillingSortCode = 20115;

        /// <summary>
        /// Recipient info on invoice flag
        /// </summary>
        public const int RecipientInfoOnInvoiceFlg = 20116;

        /// <summary>
        /// Address type on invoice flag
        /// </summary>
        public const int AddressTypeOnInvoice = 20117;

        /// <summary>
        /// print paper invoice flag
        /// </summary>
        public const int PrintPaperInvoiceFlg = 20118;

        /// <summary>
        /// Recipient info of statement flag
        /// </summary>
        public const int RecipientInfoOnStatementFlg = 20119;

        /// <summary>
        /// Address type on statement flag
        /// </summary>
        public const int AddressTypeOnStatement = 20120;

        /// <summary>
        /// print paper statement flag
        /// </summary>
        public const int PrintPaperStatementFlg = 20121;

        /// <summary>
        /// Email invoices
        /// </summary>
        public const int EmailInvoices = 20122;

        /// <summary>
        /// Tax rates
        /// </summary>
        public const int TaxRates = 20123;

        /// <summary>
        /// Client specific rate
        /// </summary>
        public const int ClientSpecificRate = 20124;

        /// <summary>
        /// Client bill rate type
        /// </summary>
        public const int ClientBillRateType = 20125;

        /// <summary>
        /// Client bill rate name
        /// </summary>
        public const int ClientBillRateName = 20126;

        /// <summary>
        /// Alternative bill rate
        /// </summary>
        public const int AlternativeBillRate = 20127;

        /// <summary>
        /// Custom rate 1
        /// </summary>
        public const int CustomRate1 = 20128;

        /// <summary>
        /// Custom rate 2
        /// </summary>
        public const int CustomRate2 = 20129;

        /// <summary>
        /// Custom rate 3
        /// </summary>
        public const int CustomRate3 = 20130;

        /// <summary>
        /// Custom rate 4
        /// </summary>
        public const int CustomRate4 = 20131;

        /// <summary>
        /// Custom rate 1 staff
        /// </summary>
        public const int CustomRate1StaffIntID = 20132;

        /// <summary>
        /// Custom rate 2 staff
        /// </summary>
        public const int CustomRate2StaffIntID = 20133;

        /// <summary>
        /// Custom rate 3 staff
        /// </summary>
        public const int CustomRate3StaffIntID = 20134;

        /// <summary>
        /// Custom rate 4 staff
        /// </summary>
        public const int CustomRate4StaffIntID = 20135;

        /// <summary>
        /// Fixed staff rate
        /// </summary>
        public const int FixedStaffRate = 20136;

        /// <summary>
        /// Flat amount
        /// </summary>
        public const int FlatAmount = 20137;

        /// <summary>
        /// BFA
        /// </summary>
        public const int BFA = 20138;
    }

    /// <summary>
    /// Constants for product codes.
    /// </summary>
    public class ProductCodes
    {
        /// <summary>
        /// The product code for SaaS Practice
        /// </summary>
        public const string PRODUCT_CODE_SAAS_PRACTICE = "{B651D34D-9E02-42FB-89EC-BE76AA4A5431}";

        /// <summary>
        /// The product code for SaaS Document
        /// </summary>
        public const string PRODUCT_CODE_SAAS_DOCUMENT = "{50573FEC-FDCA-4B22-8B0B-790FB527664A}";
    }

    /// <summary>
    /// PSIConstants.
    /// </summary>
    public class PSIConstants
    {
        #region Work Item Constants
        /// <summary>
        /// Psi TPI Service WorkItem.
        /// </summary>
        public const string PSI_TPI_SERVICE_WORKITEM = "PSITpiServiceModuleController";

        /// <summary>
        /// Psi TPI Consumer WorkItem.
        /// </summary>
        public const string PSI_TPI_CONSUMER_WORKITEM = "PSITpiConsumerModuleController";

        /// <summary>
        /// Psi TPI Consumer Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CONSUMER_ADAPTER_WORKITEM = "PSITpiConsumerAdapterModuleController";

        /// <summary>
        /// PSI TPI Staff Consumer Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_STAFF_CONSUMER_ADAPTER_WORKITEM = "PSITpiStaffConsumerAdapterModuleController";

        /// <summary>
        /// PSI TPI Client Import Model Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_MODEL_WORKITEM = "PSIClientImportModelAdapterModuleController";

        /// <summary>
        /// PSI TPI Client Import Welcome Page Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_WELCOMEPAGE_WORKITEM = "PSIClientImportWelcomePageAdapterModuleController";

        /// <summary>
        /// PSI TPI Client Import Bind Page Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_BINDPAGE_WORKITEM = "PSIClientImportBindPageAdapterModuleController";

        /// <summary>
        /// PSI TPI Client Import Schema Map Page Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_SCHEMAMAPPAGE_WORKITEM = "PSIClientImportSchemaMapPageAdapterModuleController";

        /// <summary>
        /// PSI TPI Client Import Wizard Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_WIZARD_WORKITEM = "PSIClientImportWizardAdapterModuleController";

        /// <summary>
        /// PSI TPI Client Import V2 Model Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_WIZARDV2_WORKITEM = "PSIClientImportWizardV2AdapterModuleController";

        /// <summary>
        /// PSI TPI Client Import V3 Model Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_WIZARDV3_WORKITEM = "PSIClientImportWizardV3AdapterModuleController";

        /// <summary>
        /// PSI TPI Client Import V4 Model Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_WIZARDV4_WORKITEM = "PSIClientImportWizardV4AdapterModuleController";

        /// <summary>
        /// PSI TPI Client Import Link Page Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_LINKPPAGE_WORKITEM = "PSIClientImportLinkPageAdapterModuleController";
        
        /// <summary>
        /// PSI TPI Client Import Progress Flag WorkItem State.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_IMPORT_UPDATE_EXPORT_PROGRESS_FLAG_WORKITEM_STATE = "PSIClientImportImportOrUpdateOrExportProgressFlagWorkItemState";

        /// <summary>
        /// PSI TPI Staff Import Wizard Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_STAFFIMPORT_WIZARD_WORKITEM = "PSIStaffImportWizardAdapterModuleController";

        /// <summary>
        /// PSI TPI Staff Import Bind Page Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_STAFFIMPORT_BINDPAGE_WORKITEM = "PSIStaffImportBindPageAdapterModuleController";

        /// <summary>
        /// PSI TPI Staff Import Schema Map Page Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_STAFFIMPORT_SCHEMAMAPPAGE_WORKITEM = "PSIStaffImportSchemaMapPageAdapterModuleController";

        /// <summary>
        /// PSI TPI Staff Import Progress Flag WorkItem State.
        /// </summary>
        public const string PSI_TPI_STAFF_IMPORT_UPDATE_EXPORT_PROGRESS_FLAG_WORKITEM_STATE = "PSIStaffImportOrUpdateOrExportProgressFlagWorkItemState";

        #endregion

        #region Module Constants

        /// <summary>
        /// Third party Integration ExcelData Import Model.
        /// </summary>
        public const string THIRD_PARTY_INTEGRATION_EXCELDATAIMPORT_MODEL = "TpiExcelDataImportModel";

        /// <summary>
        /// The Third Party import Xml model.
        /// </summary>
        public const string THIRD_PARTY_INTEGRATION_XMLDATAIMPORT_MODEL = "TpiXmlDataImportModel";

        /// <summary>
        /// The Third Party Integration Template cache model.
        /// </summary>
        public const string THIRD_PARTY_INTEGRATION_TEMPLATECACHE_MODEL = "TpiTemplateCacheModel";

        /// <summary>
        /// The Third Party Integration Client Data service model.
        /// </summary>
        public const string THIRD_PARTY_INTEGRATION_CDS_MODEL = "TpiCdsModel";

        /// <summary>
        /// The Third Party Integration Wizard object.
        /// </summary>
        public const string THIRD_PARTY_INTEGRATION_WIZARD = "TpiWizard";

        /// <summary>
        /// The Third Party Integration Wizzard Presenter.
        /// </summary>
        public const string THIRD_PARTY_INTEGRATION_WIZARD_PRESENTER = "TpiWizardPresenter";

        /// <summary>
        /// Initial setup main window name.
        /// </summary>
        public const string INITIAL_SETUP_MAIN_WINDOW_TYPE_NAME = "INITIALSETUPMAINWINDOW";

        /// <summary>
        /// Wizard Page WelcomePage Name.
        /// </summary>
        public const string WELCOME_PAGE = "WelcomePage";
        
        /// <summary>
        /// Wizard Page WelcomePage Presenter.
        /// </summary>
        public const string WELCOME_PAGE_PRESENTER = "WelcomePagePresenter";

        /// <summary>
        /// Wizard Page BindPage Name.
        /// </summary>
        public const string BIND_PAGE = "BindPage";

        /// <summary>
        /// Wizard Page BindPage Presenter.
        /// </summary>
        public const string BIND_PAGE_PRESENTER = "BindPagePresenter";

        /// <summary>
        /// Wizard Page SchemaMapPage Name.
        /// </summary>
        public const string SCHEMAMAP_PAGE = "SchemaMapPage";

        /// <summary>
        /// Wizard Page SchemaMapPage Presenter.
        /// </summary>
        public const string SCHEMAMAP_PAGE_PRESENTER = "SchemaMapPagePresenter";

        /// <summary>
        /// Wizard Summary Window Presenter.
        /// </summary>
        public const string SUMMARY_WINDOW_PRESENTER = "SummaryWindowPresenter";

        /// <summary>
        /// Wizard Page LinkPage Name.
        /// </summary>
        public const string LINK_PAGE = "LinkPage";

        /// <summary>
        /// Wizard Page LinkPage Presenter.
        /// </summary>
        public const string LINK_PAGE_PRESENTER = "LinkPagePresenter";

        /// <summary>
        /// Wizard data key
        /// </summary>
        public const string TPI_WIZARD_DATA = "TpiWizardData";

        /// <summary>
        /// Key for FilePath in wizard data.
        /// </summary>
        public const string FilePathProperty = "FilePath";

        /// <summary>
        /// Key for WorksheetName in wizard data.
        /// </summary>
        public const string WorksheetNameProperty = "WorksheetName";

        /// <summary>
        /// Key for ClientType in wizard data.
        /// </summary>
        public const string ClientTypeProperty = "ClientType";

        /// <summary>
        /// Key for Silentmode in wizard data
        /// </summary>
        public const string SilentModeProperty = "SilentMode";

        /// <summary>
        /// Key for OfficeGuid in wizard data.
        /// </summary>
        public const string OfficeGuidProperty = "OfficeGuid";

        /// <summary>
        /// Key for BusinessUnitGuid in wizard data.
        /// </summary>
        public const string BusinessUnitGuidProperty = "BusinessUnitGuid";

        /// <summary>
        /// Key for XMLDataContract in wizard data.
        /// </summary>
        public const string XMLDataContractProperty = "XmlDataContract";

        /// <summary>
        /// Key for MappedAttributes in wizard data.
        /// </summary>
        public const string MappedAttributesProperty = "MappedAttributes";

        /// <summary>
        /// Key for StaffImportAdapterInstanceId in wizard data.
        /// </summary>
        public const string TpiStaffImportAdapterInstanceId = "TpiStaffImportAdapterInstanceId";

        /// <summary>
        /// Key for clientImportAdapterInstanceId in wizard data.
        /// </summary>
        public const string TpiClientImportAdapterInstanceId = "TpiClientImportAdapterInstanceId";

        /// <summary>
        /// Key for the XmlDocument required for Client Import in wizard data.
        /// </summary>
        public const string TpiClientImportXmlDoc = "TpiClientImportXmlDoc";

        /// <summary>
        /// Key for the Client Import serialized export data in wizard data.
        /// </summary>
        public const string TpiClientImportSerializedDataString = "TpiClientImportSerializedDataString";

        /// <summary>
        /// Key for the Client Import Client Data Contract in wiz ard data.
        /// </summary>
        public const string TpiClientImportClientDataContract = "TpiClientImportClientDataContract";

        /// <summary>
        /// Key for the Client Import mapped schema file path.
        /// </summary>
        public const string TpiClientImportMappedSchemaFilePath = "TpiClientImportMappedSchemaFilePath";

        /// <summary>
        /// Add Client return Value key.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_MODULE_ADDCLIENT_DATACONTRACT_RESULT = "TpiClientImportClientDataContractReturnString";

        /// <summary>
        /// Export Client return Value key.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_MODULE_EXPORTCLIENT_DATACONTRACT_RESULT = "TpiClientExportClientDataContractReturnString";

        /// <summary>
        /// Add Staff return Value key.
        /// </summary>
        public const string TPI_STAFF_IMPORT_MODULE_ADDSTAFF_DATACONTRACT_RESULT = "TpiStaffImportClientDataContractReturnString";

        /// <summary>
        /// Client Import Client XML Data Contract.
        /// </summary>
        public const string TPI_CLIENTIMPORT_XMLDATACONTRACT = "TpiClientImportClientXmlDataContract";

        /// <summary>
        /// Staff Import Staff XML Data Contract.
        /// </summary>
        public const string TPI_STAFFIMPORT_XMLDATACONTRACT = "TpiStaffImportStaffXMLDataContract";

        /// <summary>
        /// Client Import Client Excel Data Contract.
        /// </summary>
        public const string TPI_CLIENTIMPORT_EXCELDATACONTRACT = "TpiClientImportClientExcelDataContract";

        /// <summary>
        /// Staff Import Staff Excel Data Contract.
        /// </summary>
        public const string TPI_STAFFIMPORT_EXCELDATACONTRACT = "TpiStaffImportStafftExcelDataContract";

        /// <summary>
        /// Client Export Data Contract.
        /// </summary>
        public const string TPI_CLIENTEXPORT_DATACONTRACT = "TpiClientExportDataContract";

        /// <summary>
        /// Staff Import Feature.
        /// </summary>
        public const string TPI_STAFFIMPORT_FEATURE = "TpiStaffImportFeature";

        /// <summary>
        /// Staff Export Data Contract.
        /// </summary>
        public const string TPI_STAFFEXPORT_DATACONTRACT = "TpiStaffExportDataContract";

        /// <summary>
        /// Client Import Feature.
        /// </summary>
        public const string TPI_CLIENTIMPORT_FEATURE = "TpiClientImportFeature";

        /// <summary>
        /// Client Import Add Client.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_MODULE_ADDCLIENT = "TpiClientImportWizardAddClient";

        /// <summary>
        /// Staff Import Add Staff.
        /// </summary>
        public const string TPI_STAFF_IMPORT_MODULE_ADDSTAFF = "TpiStaffImportWizardAddStaff";

        /// <summary>
        /// Client Import Add Client Xml.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_MODULE_ADDCLIENT_XML = "TpiClientImportWizardAddClientXml";

        /// <summary>
        /// Staff Import Add Staff Xml.
        /// </summary>
        public const string TPI_STAFF_IMPORT_MODULE_ADDSTAFF_XML = "TpiStaffImportWizardAddStaffXml";

        /// <summary>
        /// Client Import Add Client Excel.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_MODULE_ADDCLIENT_EXCEL = "TpiClientImportWizardAddClientExcel";

        /// <summary>
        /// Staff Import Add Staff Excel.
        /// </summary>
        public const string TPI_STAFF_IMPORT_MODULE_ADDSTAFF_EXCEL = "TpiStaffImportWizardAddStaffExcel";

        /// <summary>
        /// Client Import Client Data Contract.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_MODULE_ADDCLIENT_DATACONTRACT = "TpiClientImportWizardAddClientDataContract";

        /// <summary>
        /// Staff Import Staff Data Contract.
        /// </summary>
        public const string TPI_STAFF_IMPORT_MODULE_ADDSTAFF_DATACONTRACT = "TpiStaffImportWizardAddStaffDataContract";

        /// <summary>
        /// Client Import Create Template Xml.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_MODULE_CREATETEMPLATE_XML = "TpiClientImportWizardCreateTemplateXml";

        /// <summary>
        /// Staff Import Create Template Xml.
        /// </summary>
        public const string TPI_STAFF_IMPORT_MODULE_CREATETEMPLATE_XML = "TpiStaffImportWizardCreateTemplateXml";

        /// <summary>
        /// Client Import Create Template Excel.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_MODULE_CREATETEMPLATE_EXCEL = "TpiClientImportWizardCreateTemplateExcel";

        /// <summary>
        /// Staff Import Create Template Excel.
        /// </summary>
        public const string TPI_STAFF_IMPORT_MODULE_CREATETEMPLATE_EXCEL = "TpiStaffImportWizardCreateTemplateExcel";

        /// <summary>
        /// Staff Export Staff Data Contract.
        /// </summary>
        public const string TPI_STAFF_IMPORT_MODULE_EXPORTSTAFF_DATACONTRACT = "TpiStaffImportWizardExportStaffDataContract";

        /// <summary>
        /// Client Import Window Loader.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_WIZARD_LOADER = "TpiClientImportWizardLoader";

        /// <summary>
        /// Staff Import Window Loader.
        /// </summary>
        public const string TPI_STAFF_IMPORT_WIZARD_LOADER = "TpiStaffImportWizardLoader";

        /// <summary>
        /// Update Client Validation Result
        /// </summary>
        public const string TPI_CLIENT_IMPORT_UPDATECLIENT_VALIDATION_RESULT = "TpiClientImportWizardUpdateClientValidationResult";

        /// <summary>
        /// This is the default constant as TPI_AddClients.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_ADDCLIENTS = "TpiCiuAddClients";

        /// <summary>
        /// This is the default constant as TPI_UpdateClients.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_UPDATECLIENTS = "TpiCiuUpdateClients";

        /// <summary>
        /// This is the default constant as TPI_ExportClients.
        /// </summary>
        public const string TPI_CLIENT_IMPORT_EXPORTCLIENTS = "TpiCiuExportClients";

        /// <summary>
        /// PSI TPI Client Import Export Selection Page Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_EXPORTSELECTION_PAGE_WORKITEM = "PSIClientImportExportSelectionPageAdapterModuleController";

        /// <summary>
        /// Wizard Page ExportSelectionPage Name.
        /// </summary>
        public const string EXPORTSELECTION_PAGE = "ExportSelectionPage";

        /// <summary>
        /// Wizard Page ExportSelectionPage Presenter.
        /// </summary>
        public const string EXPORTSELECTION_PAGE_PRESENTER = "ExportSelectionPagePresenter";

        /// <summary>
        /// Wizard Page StaffExportSelectionPage Name.
        /// </summary>
        public const string STAFF_EXPORTSELECTION_PAGE = "StaffExportSelectionPage";
        /// <summary>
        /// PSI TPI Staff Import Export Selection Page Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_STAFFIMPORT_EXPORTSELECTION_PAGE_WORKITEM = "PSIStaffImportExportSelectionPageAdapterModuleController";

        /// <summary>
        /// Wizard Page StaffExportSelectionPage Presenter.
        /// </summary>
        public const string STAFF_EXPORTSELECTION_PAGE_PRESENTER = "StaffExportSelectionPagePresenter";

        /// <summary>
        /// PSI TPI Client Import Export Criteria Page Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_CLIENTIMPORT_EXPORTCRITERIA_PAGE_WORKITEM = "PSIClientImportExportCriteriaPageAdapterModuleController";

        /// <summary>
        /// Wizard Page ExportCriteriaPage Name.
        /// </summary>
        public const string EXPORTCRITERIA_PAGE = "ExportCriteriaPage";

        /// <summary>
        /// Wizard Page ExportCriteriaPage Presenter.
        /// </summary>
        public const string EXPORTCRITERIA_PAGE_PRESENTER = "ExportCriteriaPagePresenter";

        /// <summary>
        /// PSI TPI Staff Import Export Criteria Page Adapter Workitem.
        /// </summary>
        public const string PSI_TPI_STAFFIMPORT_EXPORTCRITERIA_PAGE_WORKITEM = "PSIStaffImportExportCriteriaPageAdapterModuleController";

        /// <summary>
        /// Wizard Page StaffExportCriteriaPage Name.
        /// </summary>
        public const string STAFF_EXPORTCRITERIA_PAGE = "StaffExportCriteriaPage";

        /// <summary>
        /// Wizard Page StaffExportCriteriaPage Presenter.
        /// </summary>
        public const string STAFF_EXPORTCRITERIA_PAGE_PRESENTER = "StaffExportCriteriaPagePresenter";

        /// <summary>
        /// Value Map Page Present Name.
        /// </summary>
        public const string VALUEMAP_PAGE_PRESENTER = "ValueMapPagePresenter";

        /// <summary>
        /// This is the string used for no selection
        /// </summary>
        public const string NO_SELECTION = "<No Selection>";

        /// <summary>
        /// This is the default constant as TPI_AddStaff.
        /// </summary>
        public const string TPI_STAFF_IMPORT_ADDSTAFF = "TpiSiuAddStaff";

        /// <summary>
        /// This is the default constant as TPI_UpdateStaff.
        /// </summary>
        public const string TPI_STAFF_IMPORT_UPDATESTAFF = "TpiSiuUpdateStaff";

        /// <summary>
        /// This is the default constant as TPI_ExportStaff.
        /// </summary>
        public const string TPI_STAFF_IMPORT_EXPORTSTAFF = "TpiSiuExportStaff";

        /// <summary>
        /// This is the default constant as "LABEL_NAME"
        /// </summary>
        public const string LABEL_NAME = "LABEL_NAME";

        /// <summary>
        /// This is the default constant as "<blank>"
        /// </summary>
        public const string GALDALIN_DATA_BLANK_VALUE = "<blank>";

        /// <summary>
        ///  Not Mapped.
        /// </summary>
        public const string CIU_NOT_MAPPED = "Not Mapped";

        /// <summary>
        ///  Not Mapped.
        /// </summary>
        public const string SIU_NOT_MAPPED = "Not Mapped";

        /// <summary>
        /// Firm model adapter
        /// </summary>
        public const string TPI_FIRM_MODEL_ADAPTER = "TpiFirmModelAdapter";

        /// <summary>
        /// Staff import model adapter
        /// </summary>
        public const string TPI_STAFF_IMPORT_MODEL_ADAPTER = "TpiStaffImportModelAdapter";

        /// <summary>
        /// Constant for Error code when primary client is not set.
        /// </summary>
        public const string CDS_ERROR_CODE_PRIMARY_CLIENT_NOT_SET = "PFXCDS18228";

        /// <summary>
        /// The mouse move coordinate value for Initial setup window.
        /// </summary>
        public const string INITIALSETUPWINDOW_MOUSEMOVE_COORDINATE = "55";

        /// <summary>
        /// Environment variable.
        /// </summary>
        public const string ENVIRONMENT_VARIABLE = "CCHTPI";

        /// <summary>
        /// Environment variable value.
        /// </summary>
        public const string ENVIRONMENT_VARIABLE_VALUE = "250z";

        /// <summary>
        /// Consumer Configuration giving webservice URL.
        /// </summary>
        public const string WEBSERVICE_ADDRESS = "WSAddress";

        /// <summary>
        /// Nested class, so callers write PSIConstants.UpdateClient.&lt;name&gt;. The values are
        /// const strings and are copied into callers at build time, so a renamed value reaches a
        /// caller only after it is rebuilt. The column names (HasMultipleRecords,
        /// IsClientMappedToSubId, ClientIDList, LinkedSubID) are plain text matched against column
        /// names, so their spelling must match exactly.
        /// </summary>
        public class UpdateClient
        {
            /// <summary>
            /// This is the default constant as TPI_UpdateClient.
            /// </summary>
            public const string TPI_CLIENT_IMPORT_MODULE_UPDATECLIENT = "TpiClientImportWizardUpdateClient";

            /// <summary>
            /// This is the default constant as TPI_UpdateClient Xml.
            /// </summary>
            public const string TPI_CLIENT_IMPORT_MODULE_UPDATECLIENT_XML = "TpiClientImportWizardUpdateClientXml";

            /// <summary>
            /// This is the default constant as TPI_UpdateClient Excel.
            /// </summary>
            public const string TPI_CLIENT_IMPORT_MODULE_UPDATECLIENT_EXCEL = "TpiClientImportWizardUpdateClientExcel";

            /// <summary>
            /// This is the default constant as TPI_UpdateClient DataContract.
            /// </summary>
            public const string TPI_CLIENT_IMPORT_MODULE_UPDATECLIENT_DATACONTRACT = "TpiClientImportWizardUpdateClientDataContract";

            /// <summary>
            /// Update Client return Value key.
            /// </summary>
            public const string TPI_CLIENT_IMPORT_MODULE_UPDATECLIENT_DATACONTRACT_RESULT = "TpiClientUpdateClientDataContractReturnString";

            /// <summary>
            /// This is the constant "HasMultipleRecords"
            /// </summary>
            public const string TPI_COLUMN_HASMULTIPLERECORDS = "HasMultipleRecords";

            /// <summary>
            /// This the constant "Is Client mapped"
            /// </summary>
            public const string TPI_COLUMN_CLIENT_ISMAPPED = "IsClientMappedToSubId";

            /// <summary>
            /// Constant for client id list
            /// </summary>
            public const string TPI_COLUMN_CLIENTIDLIST = "ClientIDList";

            /// <summary>
            /// Linked sub id column.
            /// </summary>
            public const string TPI_COLUMN_SUBID = "LinkedSubID"; 
        }

        /// <summary>
        /// The filter captions and operator names here are fixed English literals, while the staff
        /// export class reads its captions from localized resources. Code that compares a client
        /// filter against text shown in the UI sees only these English values. With the defaults,
        /// 1000 records at 25 per page fill 40 pages. TPI_CLIENT_GUID_DUMMY holds the same text as
        /// ExportStaff.TPI_STAFF_GUID_DUMMY, so a comparison against either one matches a value
        /// taken from the other.
        /// </summary>
        public class ExportClient
        {
            /// <summary>
            /// Client Import Export Client.
            /// </summary>
            public const string TPI_CLIENT_IMPORT_MODULE_EXPORTCLIENT = "TpiClientImportWizardExportClient";

            /// <summary>
            /// Export client filter by email address.
            /// </summary>
            public const string TPI_CLIENT_FILTER_EMAIL_ADDRESS = "Email address";

            /// <summary>
            /// Export client filter by last updated date.
            /// </summary>
            public const string TPI_CLIENT_FILTER_LAST_UPDATED_DATE_TIME = "Date Last Modified";

            /// <summary>
            /// Filter operator equals.
            /// </summary>
            public const string TPI_CLIENT_FILTER_OPERATOR_EQUALS = "Equals";

            /// <summary>
            /// Filter operator greater_than
            /// </summary>
            public const string TPI_CLIENT_FILTER_OPERATOR_GREATER_THAN = "GreaterThan";

            /// <summary>
            /// Filter operator less_than.
            /// </summary>
            public const string TPI_CLIENT_FILTER_OPERATOR_LESS_THAN = "LessThan";

            /// <summary>
            /// variable name to check whether the record is selected for export
            /// </summary>
            public const string TPI_CLIENT_IS_SELECTED_FOR_EXPORT = "IsSelected";

            /// <summary>
            /// RowNumber field key
            /// </summary>
            public const string TPI_CLIENT_ROW_NUMBER = "RowNumber";

            /// <summary>
            /// Filter operator LIKE.
            /// </summary>
            public const string TPI_CLIENT_FILTER_OPERATOR_LIKE = "Like";

            /// <summary>
            /// clientGuid field key.
            /// </summary>
            public const string TPI_CLIENT_GUID = "ClientGUID";

            /// <summary>
            /// default ClientGuid value as 227EA368-DA91-46c2-9A69-B5CB12B28CB8 
            /// </summary>
            public const string TPI_CLIENT_GUID_DUMMY = "227EA368-DA91-46c2-9A69-B5CB12B28CB8";

            /// <summary>
            /// The default Record count.
            /// </summary>
            public const int TPI_CLIENT_DEFAULT_RECORD_COUNT = 1000;

            /// <summary>
            /// The default page size.
            /// </summary>
            public const int TPI_CLIENT_DEFAULT_PAGE_SIZE = 25; 
        }
        /// <summary>
        /// Defines all the Third Party Integration Column Groups.
        /// </summary>
        public class ColumnGroup
        {
            /// <summary>
            /// The Primary column group
            /// </summary>
            public const string PRIMARY = "Primary";

            /// <summary>
            /// The Address column group
            /// </summary>
            public const string ADDRESS = "Address";
            
            /// <summary>
            /// The Phone column group
            /// </summary>
            public const string PHONE = "Phone";

            /// <summary>
            /// The Instant Messenger column group
            /// </summary>
            public const string INSTANT_MESSENGER = "Instant Messenger";

            /// <summary>
            /// The E-mail column group
            /// </summary>
            public const string EMAIL = "E-mail";

            /// <summary>
            /// The Notes column group
            /// </summary>
            public const string NOTES = "Notes";

            /// <summary>
            /// The Client Groups column group
            /// </summary>
            public const string CLIENT_GROUPS = "Client Groups";

            /// <summary>
            /// The Client Access Groups column group
            /// </summary>
            public const string CLIENT_ACCESS_GROUPS = "Client Access Groups";

            /// <summary>
            /// The CRS column group
            /// </summary>
            public const string CRS = "CRS";

            /// <summary>
            /// The Corporation column group
            /// </summary>
            public const string CORPORATION = "Corporation";

            /// <summary>
            /// The EmployeePlan column group
            /// </summary>
            public const string EMPLOYEEPLAN = "EmployeePlan";

            /// <summary>
            /// The NonProfit column group
            /// </summary>
            public const string NONPROFIT = "NonProfit";

            /// <summary>
            /// The Fiduciary column group
            /// </summary>
            public const string FIDUCIARY = "Fiduciary";

            /// <summary>
            /// The Individual column group
            /// </summary>
            public const string INDIVIDUAL = "Individual";

            /// <summary>
            /// The Partnership column group
            /// </summary>
            public const string PARTNERSHIP = "Partnership";
 
            /// <summary>
            /// The SoleProprietorship column group
            /// </summary>
            public const string SOLEPROPRIETORSHIP = "SoleProprietorship";
        }

        /// <summary>
        /// Defines all the Third Party Integration Column Group categories.
        /// </summary>
        public class ColumnGroupCategory
        {
            /// <summary>
            /// The General catefory
            /// </summary>
            public const string GENERAL = "General";

            /// <summary>
            /// The Address Phone category
            /// </summary>
            public const string ADDRESSPHONE = "Address/Phone";

            /// <summary>
            /// The Address category.
            /// </summary>
            public const string ADDRESS = "Address";

            /// <summary>
            /// The Phone category.
            /// </summary>
            public const string PHONE = "Phone";

            /// <summary>
            /// The InstantMessenger category
            /// </summary>
            public const string IM = "Instant Messenger";

            /// <summary>
            /// The Email category
            /// </summary>
            public const string EMAIL = "Email";

            /// <summary>
            /// The  Emergency category
            /// </summary>
            public const string EMERGENCYCONTACT = "Emergency Contact";

            /// <summary>
            /// The Administrative category
            /// </summary>
            public const string ADMINISTRATIVE = "Administrative";

            /// <summary>
            /// The "Assignments" category.
            /// </summary>
            public const string ASSIGNMENTS = "Assignments";

            /// <summary>
            /// The "Security Group" category.
            /// </summary>
            public const string SECURITYGROUPS = "Security Group";

            /// <summary>
            /// The "Client Access Group" category.
            /// </summary>
            public const string CLIENTACCESSGROUP = "Client Access Group";

            /// <summary>
            /// The Custom Identification Number category.
            /// </summary>
            public const string CUSTOMIDENTIFICATIONNUMBER = "Custom Identification Number";

            /// <summary>
            /// The practice general category
            /// </summary>
            public const string PRACTICE_GENERAL = "Practice General";

            /// <summary>
            /// The practice Invoice category
            /// </summary>
            public const string PRACTICE_INVOICE = "Practice Invoice";

            /// <summary>
            /// The practice tax rate category.
            /// </summary>
            public const string PRACTICE_TAX_RATE = "Practice Tax Rate";

            /// <summary>
            /// The practice E-mail category.
            /// </summary>
            public const string PRACTICE_EMAIL = "Practice Email";

            /// <summary>
            /// The practice Bill rate category
            /// </summary>
            public const string PRACTICE_Bill_RATE = "Practice Bill Rate";

            /// <summary>
            /// The practice Bill Fee category.
            /// </summary>
            public const string PRACTICE_Bill_FEE = "Practice Bill Fee";
        }

        /// <summary>
        /// Defines TPI Client colomn names which cannot be changed from tpi xml schema
        /// </summary>
        public class ClientColumnNames
        {
            /// <summary>
            /// column name pointing to the client email type
            /// </summary>
            public const string CLIENT_EMAIL_TYPE_COLUMN_NAME = "FirmEmailTypeIntIDValue";

            /// <summary>
            /// column name pointing to the client phone type
            /// </summary>
            public const string CLIENT_PHONE_TYPE_COLUMN_NAME = "FirmPhoneTypeIntIDValue";

            /// <summary>
            /// column name pointing to the client address type.
            /// </summary>
            public const string CLIENT_ADDRESS_TYPE_COLUMN_NAME = "FirmAddressTypeIntIDValue";

            /// <summary>
            /// column name pointing to the client instant messenger type
            /// </summary>
            public const string CLIENT_IM_TYPE_COLUMN_NAME = "FirmInstantMessengerTypeIntID";

            /// <summary>
            /// column name for client guid
            /// </summary>
            public const string CLIENT_GUID = "ClientGUID";

            /// <summary>
            /// Column name for client responsible staff
            /// </summary>
            public const string CLIENT_RESPONSIBLE_STAFF_NAME = "ClientResponsibleStaffName";
        }

        /// <summary>
        /// Column names for employee plan clients, matched as exact text. "Web page address"
        /// contains spaces, so the lookup must use the full string unchanged.
        /// </summary>
        public class EmployeeTypeColums
        {
            /// <summary>
            /// employee plan attention column
            /// </summary>
            public const string EMPLOYEE_PLAN_ATTENTION = "Attention";

            /// <summary>
            /// employee plan salutation
            /// </summary>
            public const string EMPLOYEE_PLAN_SALUTATION = "Salutation";

            /// <summary>
            /// employee plan webpage address.
            /// </summary>
            public const string EMPLOYEE_PLAN_WEBPAGEADDRESS = "Web page address"; 
        }

        /// <summary>
        /// TPI_STAFF_IMPORT_MODULE_ADDSTAFF here has the same value as
        /// PSIConstants.TPI_STAFF_IMPORT_MODULE_ADDSTAFF, so either name resolves to the same key.
        /// TPI_STAFF_REPORT has the same value as PSIConstants.REPORT. Changing one of a pair
        /// without the other would split callers between two keys.
        /// </summary>
        public class Staff
        {
            /// <summary>
            /// This is the default constant as TPI_AddStaff.
            /// </summary>
            public const string TPI_STAFF_IMPORT_MODULE_ADDSTAFF = "TpiStaffImportWizardAddStaff";
            /// <summary>
            /// Staff Excel Data Import Model.
            /// </summary>
            public const string TPI_STAFF_EXCELDATAIMPORT_MODEL = "TpiStaffExcelDataImportModel";
            /// <summary>
            /// This is the report.
            /// </summary>
            public const string TPI_STAFF_REPORT = "Report";

            /// <summary>
            /// PSI TPI Staff Consumer WorkItem.
            /// </summary>
            public const string PSI_TPI_STAFF_CONSUMER_WORKITEM = "PSITpiStaffConsumerModuleController";
        }

        /// <summary>
        /// Staff counterpart of UpdateClient. The names follow the same pattern as the client keys,
        /// with Staff in place of Client, and StaffIDList plays the part of ClientIDList.
        /// </summary>
        public class UpdateStaff
        {
            /// <summary>
            /// This is the default constant as TPI_UpdateStaff.
            /// </summary>
            public const string TPI_STAFF_IMPORT_MODULE_UPDATESTAFF = "TpiStaffImportWizardUpdateStaff";

            /// <summary>
            /// This is the default constant as TPI_UpdateStaff Xml.
            /// </summary>
            public const string TPI_STAFF_IMPORT_MODULE_UPDATESTAFF_XML = "TpiStaffImportWizardUpdateStaffXml";

            /// <summary>
            /// This is the default constant as TPI_UpdateStaff Excel.
            /// </summary>
            public const string TPI_STAFF_IMPORT_MODULE_UPDATESTAFF_EXCEL = "TpiStaffImportWizardUpdateStaffExcel";

            /// <summary>
            /// This is the default constant as TPI_UpdateStaff DataContract.
            /// </summary>
            public const string TPI_STAFF_IMPORT_MODULE_UPDATESTAFF_DATACONTRACT = "TpiStaffImportWizardUpdateStaffDataContract";

            /// <summary>
            /// Update Staff return Value key.
            /// </summary>
            public const string TPI_STAFF_IMPORT_MODULE_UPDATESTAFF_DATACONTRACT_RESULT = "TpiStaffUpdateStaffDataContractReturnString";
            /// <summary>
            /// Constant for staff id list
            /// </summary>
            public const string TPI_COLUMN_STAFFIDLIST = "StaffIDList";
        }

        /// <summary>
        /// Most members here are static fields, not consts. The resource-backed strings are read
        /// once, when the type is first initialized, so they reflect the UI culture in effect at
        /// that moment and do not change if the culture changes later. Because they are not
        /// compile-time constants, none of them can be used as a case label or an attribute
        /// argument. Being public, non-readonly statics, they can also be reassigned at run time,
        /// and every reader then sees the new value. The default count of 1000 and page size of 25
        /// match the client export defaults.
        /// </summary>
        public class ExportStaff
        {
            /// <summary>
            /// This is the default constant as TPI_ExportStaff.
            /// </summary>
            public const string TPI_STAFF_IMPORT_MODULE_EXPORTSTAFF = "TpiStaffImportWizardExportStaff";

            /// <summary>
            /// Export staff filter by email address.
            /// </summary>
            public static string TPI_STAFF_FILTER_EMAIL_ADDRESS = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_STAFF_FILTER_EMAIL_ADDRESS;

            /// <summary>
            /// Export staff filter by last updated date.
            /// </summary>
            public static string TPI_STAFF_FILTER_LAST_UPDATED_DATE_TIME = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_STAFF_FILTER_LAST_UPDATED_DATE_TIME;

            /// <summary>
            /// variable name to check whether the record is selected for export
            /// </summary>
            public static string TPI_STAFF_IS_SELECTED_FOR_EXPORT = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_STAFF_IS_SELECTED_FOR_EXPORT;

            /// <summary>
            /// The default record count.
            /// </summary>
            public static int TPI_STAFF_DEFAULT_RECORD_COUNT = 1000;

            /// <summary>
            /// The default page size.
            /// </summary>
            public static int TPI_STAFF_DEFAULT_PAGE_SIZE = 25;

            /// <summary>
            /// RowNumber field key
            /// </summary>
            public static string TPI_STAFF_ROW_NUMBER = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_STAFF_ROW_NUMBER;

            /// <summary>
            /// staffGuid field key.
            /// </summary>
            public static string TPI_STAFF_GUID = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_STAFF_GUID;

            /// <summary>
            /// default StaffGuid value as 227EA368-DA91-46c2-9A69-B5CB12B28CB8 
            /// </summary>
            public static string TPI_STAFF_GUID_DUMMY = "227EA368-DA91-46c2-9A69-B5CB12B28CB8";
        }

        /// <summary>
        /// Shared export key, read from the localized resources when the type is first initialized.
        /// Like the staff export values, it is a static field and not a const, so it cannot be used
        /// as a case label.
        /// </summary>
        public class ExportCommon
        {
            /// <summary>
            /// Varibale name to check whether the record is selected for export.
            /// </summary>
            public static string TPI_COMMON_IS_SELECTED_FOR_EXPORT = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_COMMON_IS_SELECTED_FOR_EXPORT;
        }

        /// <summary>
        /// This is the default constant as <<TPI - Client Add>>.
        /// </summary>
        public static string TPI_CLIENT_TITLE_ADDCLIENT = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_CIU_PSIConstants_Constant_ClientAddTitle;
        
        /// <summary>
        /// This is the default constant as <<TPI - Client Import>>
        /// </summary>
        public static string TPI_CLIENT_TITLE_IMPORTCLIENT = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_CIU_PSIConstants_Constant_ClientImportTitle;

        /// <summary>
        /// This is the default constant as <<TPI - Client Update>>.
        /// </summary>
        public static string TPI_CLIENT_TITLE_UPDATECLIENT = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_CIU_PSIConstants_Constant_ClientUpdateTitle;

        /// <summary>
        /// This is the default constant as <<TPI - Client Export>>
        /// </summary>
        public static string TPI_CLIENT_TITLE_EXPORTCLIENT = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_CIU_PSIConstants_Constant_ClientExportTitle;

        /// <summary>
        /// This is the default constant as <<TPI - Client Import Template Creation>>
        /// </summary>
        public static string TPI_CLIENT_TITLE_CREATETEMPLATE = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_CIU_PSIConstants_Constant_ClientCreateTemplateTitle;

        /// <summary>
        /// This is a constant used as title for the Mapping window progress bar.
        /// </summary>
        public static string TPI_CLIENT_PROGRESSWINDOW_TITLE_IMPORTCLIENT = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_CIU_PSIConstants_Constant_ClientImportProgressWindowTitle;

        /// <summary>
        /// This is the default constant as <<TPI - Staff Import Template Creation>>
        /// </summary>
        public static string TPI_STAFF_TITLE_CREATETEMPLATE = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_SIU_PSIConstants_Constant_StaffCreateTemplateTitle;

        /// <summary>
        /// This is the default constant as <<TPI - Staff Import>>
        /// </summary>
        public static string TPI_STAFF_TITLE_IMPORTSTAFF = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_SIU_PSIConstants_Constant_StaffImportTitle;

        /// <summary>
        /// This is the default constant as <<TPI - Staff Add>>
        /// </summary>
        public static string TPI_STAFF_TITLE_ADDSTAFF = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_SIU_PSIConstants_Constant_StaffAddTitle;
        /// <summary>
        /// This is the default constant as <<TPI - Staff Update>>
        /// </summary>
        public static string TPI_STAFF_TITLE_UPDATESTAFF = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_SIU_PSIConstants_Constant_StaffUpdateTitle;

        /// <summary>
        /// This is the default constant as <<TPI - Staff Export>>
        /// </summary>
        public static string TPI_STAFF_TITLE_EXPORTSTAFF = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_SIU_PSIConstants_Constant_StaffExportTitle;

        /// <summary>
        /// This is a constant used as title for the Mapping window progress bar.
        /// </summary>
        public static string TPI_STAFF_PROGRESSWINDOW_TITLE_IMPORTSTAFF = MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource.TPI_SIU_PSIConstants_Constant_StaffImportProgressWindowTitle;
        #endregion

        #region Constants

        /// <summary>
        /// Constant for Client
        /// </summary>
        public const string CORPORATION = "Corporation";

        /// <summary>
        /// Constant for Client
        /// </summary>
        public const string EMPLOYEE_PLAN = "Employee Plan";

        /// <summary>
        /// Constant for Client
        /// </summary>
        public const string NONPROFIT = "Non-Profit";

        /// <summary>
        /// Constant for Client
        /// </summary>
        public const string FIDUCIARY = "Fiduciary";

        /// <summary>
        /// Constant for Client
        /// </summary>
        public const string INDIVIDUAL = "Individual";

        /// <summary>
        /// Constant for Client
        /// </summary>
        public const string PARTNERSHIP = "Partnership";

        /// <summary>
        /// Constant for Client
        /// </summary>
        public const string SOLE_PROPRIETORSHIP = "Sole Proprietorship";

        /// <summary>
        /// Constant for Client Sorting -First, Middie, Last.
        /// </summary>
        public const string SORT_FIRSTMIDDLELAST = "S_FMNL";

        /// <summary>
        /// Constant for Client Sorting -Last, First, Middie.
        /// </summary>
        public const string SORT_LASTFIRSTMIDDLE = "S_LFMN";

        /// <summary>
        /// Constant for Report
        /// </summary>
        public const string REPORT = "Report";

        /// <summary>
        /// Adapter for firm consumer.
        /// </summary>
        public const string PSI_TPI_FIRM_CONSUMER_ADAPTER_WORKITEM = "PSITpiFirmConsumerAdapterModuleController";

        /// <summary>
        /// PSI Firm Model Workitem.
        /// </summary>
        public const string PSI_TPI_FIRM_MODEL_WORKITEM = "PSIFirmModelAdapterModuleController";

        /// <summary>
        /// Third party integration for Firm Model.
        /// </summary>
        public const string THIRD_PARTY_INTEGRATION_FIRM_MODEL = "TpiFirmModel";

        /// <summary>
        /// Constant for Login session expiring.
        /// </summary>
        public const string SESSION_EXPIRING = "LoginSessionExpiring";

        /// <summary>
        /// Key for PSI session id.
        /// </summary>
        public const string PSI_INTEGRATOR_KEY_MAP = "PSISDKIntegratorAndSessionMap";

        /// <summary>
        /// Key for the client SDK instances mapping.
        /// </summary>
        public const string PSI_TPI_CLIENT_SDKMAP = "PSIClientSDKInstancesMapping";

        /// <summary>
        /// Key for the staff SDK instances mapping.
        /// </summary>
        public const string PSI_TPI_STAFF_SDKMAP = "PSIStaffSDKInstancesMapping";

        /// <summary>
        /// Key for AuthenticWSHttpBinding1
        /// </summary>
        public const string AUTHENTIC_WSHTTPBINDING = "AuthenticwsHttpBinding";

        /// <summary>
        /// Constant for Template version
        /// </summary>
        public const string TEMPLATE_VERSION = "TemplateVersion";

        #endregion
    }
#pragma warning restore 1591    // enable warning
}
