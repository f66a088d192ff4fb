using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using PostSharp.Aspects;
using Galdalin.TrialBalance.Reports.Interfaces;




namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportEngineData : SQLDAL, IDataSource, IDisposable
    {
        #region Private Members

        /// <summary>
        /// member variable to hold the collection of all XML data extracted from the dataware house
        /// </summary>
        private Dictionary<string, DataSet> DataSets = null;

        /// <summary>
        /// member variable to indicate whether all the datasets
        /// have been loaded 
        /// </summary>
        private Boolean m_DatasetLoaded = false;

        /// <summary>
        ///  member Dictionary list to hold the SQL Datastores 
        /// </summary>
        private Dictionary<string, DataStoreList> DataStoreList = null;

        /// <summary>
        /// Report parameters
        /// </summary>
        private XElement reportParameters = null;

        /// <summary>
        /// Last accessed fund's GUID
        /// </summary>
        private string m_LastFundLinkedtoAccountID;

        /// <summary>
        /// Boolean to see if last row is linked to account
        /// </summary>
        private bool m_LastFundLinkedtoAccount = false;

        /// <summary>
        /// Last Account row Accessed
        /// </summary>
        private DataRow LastAccessedBalanceRow = null;

        /// <summary>
        /// string containing the Last Building block Key accessed
        /// </summary>
        private string LastBalanceAccessedKey = string.Empty;

        /// <summary>
        /// guid for the building block (subgroup)
        /// </summary>
        private Guid? bGuid = null;

        /// <summary>
        /// guid for the building wallpaper
        /// </summary>
        private Guid? wpGuid = null;

        /// <summary>
        /// guid for the customer's setup
        /// </summary>
        private Guid? tbGuid = null;

        /// <summary>
        /// guid for the customer's format
        /// </summary>
        private Guid? tbGlobalGuid = null;

        /// <summary>
        /// trial balance integer id to extract all the report setup data
        /// </summary>
        private int tbIntID = 0;

        /// <summary>
        /// typeid to for the trial balance
        /// </summary>
        private int tbTypeIntID = 0;

        /// <summary>
        /// User's set of columns that determines the select statement
        /// and the layout of the report
        /// </summary>
        private XElement UserColumns = null;

        /// <summary>
        /// Binding Expression to the Report column collection
        /// This is to speed up (run time) of the report 
        /// instead of searching list by list a list is which
        /// only has the selected columns
        /// </summary>
        private List<ReportColumn> ReportColumns = null;

        /// <summary>
        /// the list of JE row tables
        /// The key is the guid JE type or the JE Guid 
        /// and the value is the linq enumerated list of the JE rows data table
        /// </summary>
        private Dictionary<string, IEnumerable<DataRow>> JERowsList = null;


        /// <summary>
        /// A boolean function to hide zero fund
        /// </summary>
        private char hideAllFunds = 'F';


        /// <summary>
        /// A boolean value to indicate if the fund subtype should be included 
        /// </summary>
        private char includeFundSubTypeTotal = 'T';


        /// <summary>
        /// A boolean value to indicate whether fund type total should be included
        /// </summary>
        private char includeFundTypeTotal = 'T';

        /// <summary>
        /// A boolean value to indicate whether only the total column is shown
        /// </summary>
        private bool showTotalColumnOnly;

        /// <summary>
        /// Integer id the column view 
        /// </summary>
        private int columnViewID = 0;

        /// <summary>
        /// Integer id to the grouping list
        /// </summary>
        private int groupinglistintid = 0;

        /// <summary>
        /// Reports Definition Name
        /// </summary>
        private string reportdefinitionName = string.Empty;

        /// <summary>
        /// Just to hold the connecttion string to see if its changed
        /// </summary>
        private string TBBinConnectionString = string.Empty;

        /// <summary>
        /// Just to hold the connecttion string to see if its changed
        /// </summary>
        private string WMBinConnectionString = string.Empty;

        /// <summary>
        /// Dictionary of rows faster than querying the datatable
        /// </summary>
        private Dictionary<string, List<DataRow>> m_GroupFundsList = null;
        private Dictionary<string, List<DataRow>> m_SubGroupFundsList = null;
        private Dictionary<string, List<DataRow>> m_GroupSubGroupList = null;
        private Dictionary<string, List<DataRow>> m_GroupSubGroupNoneList = null;
        private Dictionary<string, List<DataRow>> m_GroupAccountsList = null;
        private Dictionary<string, List<DataRow>> m_SubGroupAccountsList = null;
        private Dictionary<string, List<DataRow>> m_FundAccountsList = null;
        #endregion Private Members

        #region public void Reset()
        /// <summary>
        /// When we are trying to reuse the engine instance using
        /// sqldalxml pool, we should always reset the engine to
        /// null state if any of the existing objects to start fresh
        /// The object pool maintians a pool of objects which is reused
        /// as and when requested.
        /// </summary>
        public void Reset()
        {
            // Reset leaves DataSets null. A caller that reuses a pooled instance needs either
            // LoadDataSets, which recreates the dictionary, or the constructor before reading
            // GetAllDataSets.
            try
            {
                if (this.DataSets != null)
                {
                    this.DataSets.Clear();
                    this.DataSets = null;
                }

                if (this.DataStoreList != null)
                {
                    this.DataStoreList.Clear();
                    this.DataStoreList = null;
                }

                // Clearing the flag makes the next LoadDataSets reload, instead of returning early
                // against the collections this method has just dropped.
                this.m_DatasetLoaded = false;

                this.LastAccessedBalanceRow = null;
                // Dropping the cached balance row and its key keeps a balance from the previous
                // report from being served for a key that happens to match.
                this.LastBalanceAccessedKey = string.Empty;
                if (ReportColumns != null)
                {
                    ReportColumns.Clear();
                    ReportColumns = null;
                }
                if (JERowsList != null)
                {
                    JERowsList.Clear();

                    JERowsList = null;
                }
                // Each lookup cache is cleared and then nulled. The parameter fields (guids, ids,
                // report name and option flags) are not touched here and keep their values until
                // SetReportParameters overwrites them.
                if (m_GroupSubGroupNoneList != null)
                {
                    m_GroupSubGroupNoneList.Clear();
                    m_GroupSubGroupNoneList = null;
                }

                if (m_SubGroupAccountsList != null)
                {
                    m_SubGroupAccountsList.Clear();
                    m_SubGroupAccountsList = null;
                }

                if (m_GroupFundsList != null)
                {
                    m_GroupFundsList.Clear();
                    m_GroupFundsList = null;
                }

                if (m_FundAccountsList != null)
                {
                    m_FundAccountsList.Clear();
                    m_FundAccountsList = null;
                }

                if (m_SubGroupFundsList != null)
                {
                    m_SubGroupFundsList.Clear();
                    m_SubGroupFundsList = null;
                }

                if (m_GroupSubGroupList != null)
                {
                    m_GroupSubGroupList.Clear();
                    m_GroupSubGroupList = null;
                }

                if (m_GroupAccountsList != null)
                {
                    m_GroupAccountsList.Clear();
                    m_GroupAccountsList = null;
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }
        #endregion public void Reset()

        #region public ReportEngineData()
        /// <summary>
        /// public constructor
        /// </summary>
        public ReportEngineData()
            : base()
        {
            try
            {

                // Reset runs first and nulls DataSets, so the dictionary has to be created after
                // it. Swapping the two lines would leave DataSets null.
                Reset();

                this.DataSets = new Dictionary<string, DataSet>();
            }
            catch (Exception exception)
            {
                throw;
            }
        }
        #endregion public ReportEngine()

        #region public void SetReportParameters(XElement parameters)
        /// <summary>
        /// To store the report parameters for use when executing the report
        /// </summary>
        /// <param name="parameters"></param>
        public void SetReportParameters(XElement parameters)
        {
            try
            {
                this.reportParameters = parameters;

                // Each lookup takes the first "parameter" element with a matching name, so a
                // repeated name keeps its first value. The name match goes through IsStringEqual,
                // and a parameter element with no name attribute throws here.
                var p = this.reportParameters.Descendants("parameter")
                    .FirstOrDefault((pred) => pred.Attribute("name").Value.IsStringEqual("WPGUID"));
                // A value that is not a valid guid makes the Guid constructor throw, and the
                // exception is traced and rethrown, so one bad parameter fails the whole call.
                if (p != null)
                    this.wpGuid = new Guid(p.Attribute("value").Value);

                // building block guid
                p = this.reportParameters.Descendants("parameter")
                    .FirstOrDefault((pred) => pred.Attribute("name").Value.IsStringEqual("BGUID"));
                if (p != null)
                    this.bGuid = new Guid(p.Attribute("value").Value);

                // trial balance setup guid
                p = this.reportParameters.Descendants("parameter")
                    .FirstOrDefault((pred) => pred.Attribute("name").Value.IsStringEqual("tbguid"));
                if (p != null)
                    this.tbGuid = new Guid(p.Attribute("value").Value);

                // trial balance global guid
                p = this.reportParameters.Descendants("parameter")
                    .FirstOrDefault((pred) => pred.Attribute("name").Value.IsStringEqual("tbglobalguid"));
                if (p != null)
                    this.tbGlobalGuid = new Guid(p.Attribute("value").Value);

                // trial balance setup integer id
                p = this.reportParameters.Descendants("parameter")
                    .FirstOrDefault((pred) => pred.Attribute("name").Value.IsStringEqual("tbIntID"));
                // Integer parameters go through GetIntSafely with a default of 0, so an unparsable
                // tbIntID leaves 0 here instead of throwing the way the guid parameters do.
                if (p != null)
                    this.tbIntID = CommonFunctions.GetIntSafely(p.Attribute("value").Value, 0);

                // get the type id
                p = this.reportParameters.Descendants("parameter")
                    .FirstOrDefault((pred) => pred.Attribute("name").Value.IsStringEqual("tbTypeID"));
                if (p != null)
                    this.tbTypeIntID = CommonFunctions.GetIntSafely(p.Attribute("value").Value, 0);

                // building block guid
                p = this.reportParameters.Descendants("parameter")
                    .FirstOrDefault((pred) => pred.Attribute("name").Value.IsStringEqual("BGUID"));
                // BGUID is read a second time here with the same lookup, so it resolves to the
                // same value that was set earlier in this method.
                if (p != null)
                    this.bGuid = new Guid(p.Attribute("value").Value);

                // get the column id
                p = this.reportParameters.Descendants("parameter")
                    .FirstOrDefault((pred) => pred.Attribute("name").Value.IsStringEqual("columnviewid"));
                if (p != null)
                    this.columnViewID = CommonFunctions.GetIntSafely(p.Attribute("value").Value, 0);

                // get the grouping list intid
                p = this.reportParameters.Descendants("parameter")
                    .FirstOrDefault((pred) => pred.Attribute("name").Value.IsStringEqual("groupinglistintid"));
                if (p != null)
                    this.groupinglistintid = CommonFunctions.GetIntSafely(p.Attribute("value").Value, 0);

                // get report name
                p = this.reportParameters.Descendants("parameter")
                    .FirstOrDefault((pred) => pred.Attribute("name").Value.IsStringEqual("rptdefnname"));
                // The report name is stored trimmed and upper-cased, which is the form the switch
                // in LoadDataSets compares against its constants.
                if (p != null)
                    this.reportdefinitionName = p.Attribute("value").Value.Trim().ToUpper();

                // now that we have the parameters, lets build up the report columns
                this.SetupReportColumns();

                // setup common settings parameter

                this.SetupCommonSettingsParameter();

                // get the connection strings
                this.GetWMBinDatabaseConnectionString();
                this.GetTBBinDatabaseConnectionString();
                // reset the dataset loaded key
                this.m_DatasetLoaded = false;

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }
        #endregion public ReportEngine()

        #region  public void LoadDataSets()
        /// <summary>
        /// Load the datasets using the report parameters
        /// This has to be run first after the report parameters
        /// have been set before exeucting the report
        /// </summary>
        public void LoadDataSets()
        {
            using (new FunctionTimer())
            {
                try
                {
                    const string JOURNALENTRYREPORT_BYTYPE = "JOURNAL ENTRY REPORT BY TYPE";
                    const string JOURNALENTRYREPORT_BYTYPEONLY = "JOURNAL ENTRY REPORT BY TYPE ONLY";
                    const string NONFUND_JOURNALENTRYREPORT_BYTYPEONLY = "NON FUND JOURNAL ENTRY REPORT BY TYPE ONLY";
                    const string JOURNALENTRYREPORT_BYFUND = "JOURNAL ENTRY REPORT BY FUND";
                    const string TB_CLASSIFIED_GROUP = "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP";
                    const string TB_CLASSIFIED_SUBGROUP = "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP";
                    const string TB_CLASSIFIED_DETAIL = "TRIAL BALANCE CLASSIFIED DETAIL";
                    const string TB_UNCLASSIFIED_GROUP = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP";
                    const string TB_UNCLASSIFIED_SUBGROUP = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP";
                    const string TB_UNCLASSIFIED_DETAIL = "TRIAL BALANCE UNCLASSIFIED DETAIL";
                    const string TB_CLASSIFIED_BYFUND_DETAIL = "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND";
                    const string TB_CLS_SUBGROUP_BYFUND = "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND";
                    const string TB_CLS_GROUP_BYFUND = "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND";
                    const string TB_UNCLS_GROUP_BYFUND = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND";
                    const string TB_UNCLS_SUBGROUP_BYFUND = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND";
                    const string TB_UNCLS_DETAIL_BYFUND = "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND";
                    const string TB_UNCLS_GROUP_BYFUND_INCOL = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN";
                    const string TB_UNCLS_SUBGROUP_BYFUND_INCOL = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN";
                    const string TB_UNCLS_DETAIL_BYFUND_INCOL = "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN";
                    const string TB_CLASSIFIED_BYFUND_DETAIL_INCOL = "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN";
                    const string TB_CLS_GROUP_BYFUND_INCOL = "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN";
                    const string TB_CLS_SUBGROUP_BYFUND_INCOL = "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN";
                    const string TB_ACCOUNT_FUND = "TRIAL BALANCE ACCOUNT DETAIL VIEW";
                    const string TB_UNCLASSIFIED_GROUP_FUND = "TRIAL BALANCE GROUP DETAIL VIEW";
                    const string TB_UNCLASSIFIED_SUBGROUP_FUND = "TRIAL BALANCE SUB GROUP DETAIL VIEW";
                    const string FUND_SUBGROUP_SUMMARY = "FUND SUB GROUP SUMMARY VIEW";
                    const string FUND_GROUP_SUMMARY = "FUND GROUP SUMMARY VIEW";

                    // if the data has been loaded already
                    // leave
                    if (this.m_DatasetLoaded == true)
                        return;

                    // re-init the dataset load flag
                    this.m_DatasetLoaded = true;
                    // create a new dictionary for the datasets
                    if (this.DataSets == null)
                        this.DataSets = new Dictionary<string, DataSet>();
                    // create a new datastore dictionary
                    this.DataStoreList = new Dictionary<string, DataStoreList>();
                    // A report name that matches none of the cases loads nothing, yet the loaded
                    // flag stays set. The group and subgroup detail views share the loaders of the
                    // unclassified group and subgroup reports.
                    switch (this.reportdefinitionName.Trim().ToUpper())
                    {
                        case JOURNALENTRYREPORT_BYTYPE:
                            this.LoadAllDataSetForJournalEntryByType();
                            break;

                        case JOURNALENTRYREPORT_BYTYPEONLY:
                        case NONFUND_JOURNALENTRYREPORT_BYTYPEONLY:
                            this.LoadAllDataSetForJournalEntryByTypeOnly();
                            break;

                        case JOURNALENTRYREPORT_BYFUND:
                             this.LoadAllDataSetForJournalEntryByFund();
                            break;

                        case TB_CLASSIFIED_GROUP:
                             this.LoadAllDataSetForClassifiedGroup();
                            break;

                        case TB_CLASSIFIED_SUBGROUP:
                             this.LoadAllDataSetForClassifiedSubGroup();
                            break;

                        case TB_CLASSIFIED_DETAIL:
                            this.LoadAllDataSetForClassfiedDetails();
                            break;

                        case TB_UNCLASSIFIED_GROUP:
                            this.LoadAllDataSetForUnClassfiedGroup();
                            break;

                        case TB_UNCLASSIFIED_SUBGROUP:
                            this.LoadAllDataSetForUnClassfiedSubGroup();
                            break;

                        case TB_UNCLASSIFIED_DETAIL:
                            this.LoadAllDataSetForUnClassifiedDetails();
                            break;

                        case TB_CLASSIFIED_BYFUND_DETAIL:
                            this.LoadAllDataSetForFundsClassfiedDetails();
                            break;

                        case TB_CLS_SUBGROUP_BYFUND:
                            this.LoadAllDataSetForFundsClassifiedSubGroup();
                            break;

                        case TB_CLS_GROUP_BYFUND:
                            this.LoadAllDataSetForFundsClassifiedGroup();
                            break;

                        case TB_UNCLS_GROUP_BYFUND:
                            this.LoadAllDataSetForFundUnClassfiedGroup();
                            break;

                        case TB_UNCLS_SUBGROUP_BYFUND:
                            this.LoadAllDataSetForFundUnClassfiedSubGroup();
                            break;

                        case TB_UNCLS_DETAIL_BYFUND:
                            this.LoadAllDataSetForFundUnClassifiedDetails();
                            break;

                        case TB_UNCLS_GROUP_BYFUND_INCOL:
                            this.LoadAllDataSetForUnClassfiedGroupFundInColumns();
                            break;

                        case TB_UNCLS_SUBGROUP_BYFUND_INCOL:
                            this.LoadAllDataSetForUnClassfiedSubGroupFundInColumns();
                            break;

                        case TB_UNCLS_DETAIL_BYFUND_INCOL:
                            this.LoadAllDataSetForUnClassifiedDetailsFundInColumns();
                            break;

                        case TB_CLASSIFIED_BYFUND_DETAIL_INCOL:
                            this.LoadAllDataSetForClassfiedDetailsFundInColumns();
                            break;

                        case TB_CLS_GROUP_BYFUND_INCOL:
                            this.LoadAllDataSetForClassifiedGroupFundInColumns();
                            break;

                        case TB_CLS_SUBGROUP_BYFUND_INCOL:
                            this.LoadAllDataSetForClassifiedSubGroupFundInColumns();
                            break;
                        case TB_ACCOUNT_FUND:
                            this.LoadAllAccountDataSetForTrialBalanceView();
                            break;

                        case TB_UNCLASSIFIED_GROUP_FUND:
                            this.LoadAllDataSetForUnClassfiedGroup();
                            break;

                        case TB_UNCLASSIFIED_SUBGROUP_FUND:
                            this.LoadAllDataSetForUnClassfiedSubGroup();
                            break;

                        case FUND_SUBGROUP_SUMMARY:
                            this.LoadAllDataSetForFundSubGroupSummary();
                            break;

                        case FUND_GROUP_SUMMARY:
                            this.LoadAllDataSetForFundGroupSummary();
                            break;
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }
        #endregion  public void LoadDataSets()

        #region  public object ResolveBindingExpressionAndGetData(string bindingExpression, DataRow currentRow)
        /// <summary>
        /// Resolves the binding expression to its data for the current row
        /// </summary>
        /// <param name="bindingExpression"></param>
        /// <returns></returns>
        public object ResolveBindingExpressionAndGetData(string bindingExpression, DataRow currentRow)
        {
            {
                try
                {
                    // Expressions are matched trimmed and upper-cased, so "[group].accounts" and
                    // "[GROUP].ACCOUNTS" resolve to the same thing. Anything not listed falls
                    // through to GetNonDataSetValue.
                    switch (bindingExpression.Trim().ToUpper())
                    {
                        case "PARAMS.GROUPS":
                            return this.GetGroups();

                        case "PARAMS.JETYPES":
                            return this.GetJETypesQuery();

                        case "[JETYPE].JE":
                            return this.GetJETypeJEQuery(currentRow);

                        case "[JE].JEDETAILS":
                            return this.GetJETypeJEDetailsQuery(currentRow);

                        case "PARAMS.JETYPESBYJE":
                            return this.GetJETypesByType();

                        case "[JETYPE].JEONLY":
                            return this.GetJETypesByTypeOnly(currentRow);

                        case "[JE].JEDETAILSONLY":
                            return this.GetJETypeDetailsByTypeOnly(currentRow);

                        case "[JETYPES].FUNDS":
                            return this.GetJETypeFunds(currentRow);

                        case "[FUND].JE":
                            return this.GetFundsJE(currentRow);

                        case "[TYPE].JE":
                            return this.GetTypesJE(currentRow);

                        case "[JEFUND].TYPES":
                            return this.GetJEFundTypes(currentRow);

                        case "PARAMS.JEFUNDS":
                            return this.GetJEFunds();

                        case "[JE].JETYPEDETAILS":
                            return this.GetJETypeDetails(currentRow);

                        case "[JEFUND].JEFUNDDETAILS":
                            return this.GetJEFundDetails(currentRow);

                        case "[GROUP].SUBGROUPS":
                            return this.GetGroupSubGroups(currentRow);

                        case "[GROUP].SUBGROUPNONE":
                            return this.GetGroupSubGroupNone(currentRow);

                        case "[GROUP].ACCOUNTS":
                            return this.GetGroupAccounts(currentRow);

                        case "[SUBGROUP].ACCOUNTS":
                            return this.GetSubGroupAccounts(currentRow);

                        case "[GROUP].FUNDS":
                            return this.GetGroupFunds(currentRow);

                        case "[SUBGROUP].FUNDS":
                            return this.GetSubGroupFunds(currentRow);

                        case "[FUND].ACCOUNTS":
                            return this.GetFundAccounts(currentRow);

                        case "PARAMS.USERCOLUMNS":
                            return this.UserColumns;

                        case "TYPES":
                            return this.GetTypes();

                        case "[TYPE].CLASSES":
                            return GetClassesForType(currentRow);

                        case "[CLASS].GROUPS":
                            return this.GetGroupsForClass(currentRow);

                        // These two expressions are recognised on purpose and always yield null,
                        // so they never reach GetNonDataSetValue.
                        case "TB.SUMACCOUNTGROUPS":
                            return null;

                        case "NETINCOME":
                            return null;

                        // A bare ACCOUNTS expression resolves exactly as "[FUND].ACCOUNTS" does.
                        case "ACCOUNTS":
                            return this.GetFundAccounts(currentRow);

                        case "[ACCOUNT].JE":
                            return GetAccountJE(currentRow);
                        default:
                            return GetNonDataSetValue(bindingExpression, currentRow);
                    } // end switch
                }
                catch (Exception)
                {
                    // an expression that cannot be resolved yields no data
                }

                // Reached only when a resolver throws. The exception is swallowed and not traced,
                // so a failing expression looks the same as one that has no data.
                return null;
            }
        } // end method
        #endregion  public object ResolveBindingExpressionAndGetData(string bindingExpression, DataRow currentRow)

        #region public XElement GetAllDataSetsXML()
        /// <summary>
        /// To get all the datasets in as an XML
        /// </summary>
        /// <returns></returns>
        public XElement GetAllDataSetsXML()
        {
            {
                try
                {
                    // This serialises whatever is currently in DataSets, which is nothing useful
                    // when it is called before LoadDataSets.
                    return new DataSetHelper().SerializeCheckSum(this.DataSets);
                }
                catch (Exception exception)
                {
                    throw;
                }
            }
        } // end GetAllDataSetsXML
        #endregion public XElement GetAllDataSetsXML()

        #region public Dictionary<string, DataSet> GetAllDataSets()
        /// <summary>
        /// To get all datasets that has been loaded
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, DataSet> GetAllDataSets()
        {
            try
            {
                return DataSets;
            }
            catch (Exception exception)
            {
                throw;
            }
        }
        #endregion public Dictionary<string, DataSet> GetAllDataSets()

        #region public object ExecuteFunction(string functionName, object[] parameter, DataRow currentRow)
        /// <summary>
        /// function to execute public method in Custom Class
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="parameter"></param>
        /// <param name="currentRow"></param>
        /// <returns></returns>
        public object ExecuteFunction(string functionName, object[] parameter, DataRow currentRow)
        {
            {
                try
                {
                    // Function names are matched case-insensitively. An unknown name returns null
                    // instead of throwing, so callers must treat null as "not handled".
                    switch (functionName.Trim().ToUpper())
                    {
                        case "ISZEROBALANCE":
                            return this.IsZeroBalance(currentRow);
                        case "ISEMPTYGROUP":
                            return this.IsEmptyGroup(currentRow);
                        case "ISFUNDZEROBALANCE":
                            return this.IsFundZeroBalance(currentRow);
                        case "ISEMPTYFUND":
                            // ISEMPTYFUND reads its argument from the parameter array, not from
                            // the row. A null or empty array makes this throw, and the exception
                            // is traced and rethrown.
                            return this.IsEmptyFund(parameter[0]);
                        case "ISFUNDNONEEMPTY":
                            return this.IsFundNoneEmpty(currentRow);
                        default:
                            return null;
                    };
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }
        #endregion public object ExecuteFunction(string functionName, object parameter, DataRow currentRow)

        #region public void BuildSumDataTable(DataTable SumDataTable)
        /// <summary>
        /// To build the sum variable data row
        /// </summary>
        /// <param name="SumDataTable"></param>
        public void BuildSumDataTable(DataTable SumDataTable)
        {
            {
                try
                {
                    // A table created here is local and lost when the method returns. A caller
                    // passing null gets nothing back, so only a non-null table gets the columns.
                    if (SumDataTable == null)
                    {
                        SumDataTable = new DataTable();
                    }

                    // Clearing the columns first lets the same table be rebuilt for another report
                    // layout without duplicate column names.
                    SumDataTable.Columns.Clear();
                    DataColumn dc = new DataColumn();
                    dc.ColumnName = "SumVariableName";
                    // The sum variable name is both unique and the primary key, so each sum
                    // variable occupies exactly one row, and a second row with the same name
                    // throws on add.
                    dc.Unique = true;
                    SumDataTable.Columns.Add(dc);
                    SumDataTable.PrimaryKey = new DataColumn[] { dc };
                    // now add columns for all the numeric values
                    // more than one ending balance group variable
                    // can be added to the same sum variable, hence creating this method
                    foreach (ReportColumn reportColumn in this.ReportColumns)
                    {
                        // we do not want formateted columns to be added
                        // so check if we need to add it
                        if (reportColumn.IsNumericColumn && !reportColumn.IsVarianceColumn)
                        {
                            dc = new DataColumn();
                            dc.ColumnName = reportColumn.Binding;
                            SumDataTable.Columns.Add(dc);
                        } // end if
                    } // end foreach
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        #endregion public void GetSumDataTable(DataTable SumDataTable)

        #region public string GetValue(DataRow dataRow, string columnName)
        /// <summary>
        /// Get the value of the data column for the current data row
        /// The reason we have to build in on localizessum variable data row
        /// has to be a member of this engine data, and we can localize the 
        /// sum variable to a report group, hence we can get rid of the SumableData
        /// row properties in the enumDataRow
        /// </summary>
        /// <param name="dataRow"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public string GetValue(DataRow dataRow, string columnName)
        {
            {
                try
                {
                    // Names containing "@" and null rows both fall through to the empty string at
                    // the end of the method.
                    if (dataRow != null && !columnName.Contains("@"))
                    {
                        // Function references are returned as the name itself, for the caller to
                        // evaluate, rather than being looked up as a column.
                        if (columnName.ToUpper().StartsWith("FUNCTION"))
                            return columnName;

                        // When the row has no such column, the value is taken from the balance row
                        // linked to this row, and only for numeric report columns. Text columns
                        // give an empty string.
                        if (dataRow.Table.Columns[columnName] == null)
                        {
                            // Now we have to make sure we are getting the value of a column only based on the current data row
                            // and column name, so get all the building block values also for element like 
                            // USERCOLUMNS, FORMULAS, DESCRIPTION for all the building blocks
                            // if the column name is a numeric column then we need to get the value from the balance row
                            // else leave it as string.Empty as before

                            DataRow balRow = this.GetBalanceRow(dataRow);
                            if (balRow != null)
                            {
                                ReportColumn reportColumn = this.ReportColumns.Find((pred) => pred.Binding == columnName);
                                // A binding not in ReportColumns, or a non-numeric one, yields an
                                // empty string even when the balance row holds a column of that
                                // name.
                                if (reportColumn == null || reportColumn.IsNumericColumn == false)
                                    return string.Empty;
                                if (balRow.Table.Columns[columnName] != null)
                                    return balRow[columnName].ToString();
                                else if (reportColumn.IsFundTypeSubTypeEmpty == true)
                                    return "0";

                            } // end if
                            else
                            {
                                ReportColumn columnValue = this.ReportColumns.Find((pred) => pred.Binding == columnName);
                                // With no balance row, a numeric column shows "0" rather than
                                // blank, so totals still render for rows that have no balance.
                                return (columnValue != null && columnValue.IsNumericColumn == true) ? "0" : string.Empty;
                            }
                        }
                        else
                        {
                            // normalise debit and credit so that a zero total is not shown as both
                            if (columnName.IsStringEqual("Debit") || columnName.IsStringEqual("Credit"))
                            {
                                decimal value = 0;
                                // TryParse leaves value at 0 for DBNull or non-numeric content, so
                                // an empty debit or credit shows "0". decimal.ToString keeps the
                                // stored scale, so "12.50" stays "12.50".
                                decimal.TryParse(dataRow[columnName].ToString(),out value);
                                return value.ToString();
                            }
                            
                            return dataRow[columnName].ToString();
                        }// end else
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }

                return string.Empty;
            }
        }
        #endregion public string GetValue(DataRow dataRow, string columnName)

        #region public void ResetSumVariableValue(DataRow dataRow)
        /// <summary>
        /// To set all the numeric column value to 0 in the sum variable data row
        /// </summary>
        /// <param name="dataRow"></param>
        public void ResetSumVariableValue(DataRow dataRow)
        {
            {

                try
                {
                    foreach (ReportColumn reportColumn in this.ReportColumns)
                    {
                        // we do not want formateted columns to be added
                        // so check if we need to add it
                        if (reportColumn.IsNumericColumn && !reportColumn.IsVarianceColumn)
                        {
                            // The row must already hold all these columns; one missing binding
                            // throws and leaves the earlier columns reset and the rest unchanged.
                            dataRow[reportColumn.Binding] = 0;
                        }
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }

        }
        #endregion public void ResetSumVariableValue()

        #region public void AddToSumVariable(DataRow currentDataRow, DataRow sumVariableRow)
        /// <summary>
        /// Sum up all the numeric column for the current data row into 
        /// the total sum variable data row
        /// </summary>
        /// <param name="currentDataRow"></param>
        /// <param name="sumVariableRow"></param>
        public void AddToSumVariable(DataRow currentDataRow, DataRow sumVariableRow)
        {
            {
                try
                {
                    if (sumVariableRow != null)
                    {
                        foreach (ReportColumn reportColumn in this.ReportColumns)
                        {
                            // Like ResetSumVariableValue and BuildSumDataTable, this skips
                            // variance columns, which the sum table does not hold.
                            if (reportColumn.IsNumericColumn && !reportColumn.IsVarianceColumn)
                            {

                                // Null or non-numeric cells count as 0 on both sides. The sum is
                                // done in double, so a row of 0.1 and 0.2 stores
                                // 0.30000000000000004, not 0.3.
                                double columnAmount = CommonFunctions.GetDoubleSafely(sumVariableRow[reportColumn.Binding], 0);
                                double dataAmount = CommonFunctions.GetDoubleSafely(currentDataRow[reportColumn.Binding], 0);
                                columnAmount = columnAmount + dataAmount;
                                sumVariableRow[reportColumn.Binding] = columnAmount;
                            } //end if
                        } // end for
                    } // end if
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }

        }
        #endregion public void AddToSumVariable(DataRow dataRow,string columnName,DataRow sumVariableDataRow)

        #region public void Dispose()
        /// <summary>
        /// Release all the resources we are using
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Only the datasets are released here. The datastore list and the lookup caches
                // stay until Reset runs.
                this.DataSets = null;
            }
            catch (Exception exception)
            {
                throw;
            }
        }
        #endregion public void Dispose()

        #region public static DataTable GetDistinctRecords( DataTable dt,string [] Columns)
        public static DataTable GetDistinctRecords(DataTable dt, string[] Columns)
        {

            try
            {
                DataTable dtResult = new DataTable();
                // ToTable with true keeps one row for each distinct combination of the given
                // columns, in the current view's sort and filter order. A column name that is not
                // in the table throws.
                dtResult = dt.DefaultView.ToTable(true, Columns);
                return dtResult;
              }
            catch (Exception exception)
            {
                throw;
            }
        }
        #endregion
        
    } // end class
} // end namespace
