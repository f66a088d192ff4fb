/*
 * Reads a CSA database file over OleDb into a typed CSAInfoDataSet of client, general ledger,
 * account, balance, period-date and department data, and builds a separate DataSet of groupings
 * and account groups. LoadCsaInfoDataSet takes SQL scripts from an embedded XML resource and calls
 * ExecuteQuery for each script table. ExecuteQuery picks the query text for that table type, runs
 * it and passes each reader to LoadCsaDataTable, whose temporary copy
 * CopyTempDataTableToCsaDataTable maps into DataSource. DataSource, AccountIdList, _isVisited and
 * the oldest-date fields carry state between these calls. Later steps read ClientGL, PeriodDates,
 * TransactionRecords, TransactionJournals, Banks and DepartmentItems rows already loaded, so the
 * order of tables in the script XML decides what each step can see.
 */
namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Data.SqlTypes;
    using System.Diagnostics;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.BL.ImportExternal.Common;
    using Galdalin.TrialBalance.BL.ImportExternal.Common.Data;
    using Galdalin.TrialBalance.BL.ImportExternal.Csa.Data.TypedDataSetsBase;
    using Galdalin.TrialBalance.Data;

    /// <summary>
    ///     Data Access code for CSA information.
    /// </summary>
    [ComVisible(false)]
    internal class CsaDataAccess
    {
        /// <summary>If the CSA data needs to be opened, this will be the password that unlocks it.</summary>
        private const string CsaPassword = "<CSA_DATABASE_PASSWORD>";

        /// <summary>The namespace-qualifified resource name that references the CSAScripts.xml file.</summary>
        private const string CsaScriptsXmlResourceName =
            "Galdalin.TrialBalance.BL.ImportExternal.Csa.Data.CSAScripts.xml";

        /// <summary>
        /// Current culture, taken from GlobalizationHelper at construction. It is used for the
        /// case-sensitive table-type comparisons, for parsing dates back from text, and as the
        /// calendar in which year, month and day numbers become DateTime values.
        /// </summary>
        private readonly CultureInfo _cultureInfo;
        /// <summary>
        /// Invariant culture, used only to parse the period-name strings read from CSA, so that
        /// text is read the same way whatever the user's regional settings are.
        /// </summary>
        private readonly CultureInfo _invariantCulInfo;
        /// <summary>
        /// Becomes true once the first balance row with a parseable period date has set
        /// YearToRetrieveBegBalance. After that, later rows in the same table or in any later
        /// balance table of the same load leave that year alone. LoadCsaInfoDataSet resets it for
        /// each file.
        /// </summary>
        private bool _isVisited;

        // This was added to hold the oldest CSA transaction date found while extracting information from CSA
        private DateTime _oldestCsaDate;

        // This was added to hold the oldest CSA transaction fiscal year found while extracting information from CSA
        private int _oldestCsaGlYear;
        /// <summary>
        /// Set by SetOldestPrTransactionYear to the first day of the fiscal year that contains
        /// _oldestCsaDate. Like _oldestCsaDate, it starts at SqlDateTime.MinValue, so it has a
        /// defined value before any transactions are examined.
        /// </summary>
        private DateTime _oldestCsaPrDate;
        /// <summary>
        /// Keyed by the GL_Acct_SYSID cell of each extracted account. The value is the string
        /// "false" until the first "Beg Bal" row for that account is flagged, and then it becomes
        /// the Boolean true. Readers pass the value through ToString and Convert.ToBoolean, which
        /// accepts both "false" and "True", so the mixed value types read consistently. Keys are
        /// boxed cell values, so a lookup matches only a key of the same type and number.
        /// </summary>
        public Hashtable AccountIdList;

        #region Property Implementations

        /// <summary>
        ///     DataSource.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LanteLio.RefactoringTask.DoAsDescribedAttribute("Rename property DataSource to CsaInfoDataSet")]
        public CSAInfoDataSet DataSource { get; private set; }

        /// <summary>
        ///     DataSet Information.
        /// </summary>
        [LanteLio.RefactoringTask.DoAsDescribedAttribute("Renamed property CsaInfoGroupingsDs to CsaGroupingsDataSet")]
        public DataSet CsaInfoGroupingsDs { get; private set; }

        /// <summary>
        ///     True when the client has no general ledger information.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PayrollClient { get; set; }

        /// <summary>
        ///     Year of the first dated period found while extracting balances.
        /// </summary>
        public int YearToRetrieveBegBalance { get; set; }

        /// <summary>
        ///     True when the client has both payroll and general ledger information.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PayrollAndGlClient { get; set; }

        /// <summary>
        ///     System id of the CSA retained earnings account.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CsaRetainedAcctSysId { get; private set; }

        #endregion

        #region Construction and Destruction

        /// <summary>
        ///     Constructor.
        /// </summary>
        public CsaDataAccess()
        {
            // The oldest-date fields start at the smallest SQL datetime and the oldest year at 1,
            // so they hold defined values before SetOldestTransactionDate runs. Until then,
            // GetFiscalYearForDate receives this minimum date.
            _oldestCsaDate = SqlDateTime.MinValue.Value;
            _oldestCsaGlYear = DateTime.MinValue.Year;
            _oldestCsaPrDate = SqlDateTime.MinValue.Value;

            // One table is shared across loads; LoadCsaInfoDataSet clears it before each file.
            AccountIdList = new Hashtable();

            #region for CSA
            // Variable Initialization
            CsaRetainedAcctSysId = 0;
            // Only the Client_GL mapping changes PayrollClient after construction, and nothing in
            // this class sets PayrollAndGlClient again.
            PayrollAndGlClient = false;
            YearToRetrieveBegBalance = 0;
            PayrollClient = false;
            _cultureInfo = GlobalizationHelper.CurrentCultureInfo;
            _invariantCulInfo = GlobalizationHelper.InvariantCultureInfo;
            // Created once and reused. LoadCsaGroupingsDataSet clears and refills its Groupings
            // and Account_Group tables instead of replacing the DataSet, so references handed out
            // earlier see the new rows.
            CsaInfoGroupingsDs = new DataSet();

            #endregion for CSA
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Load the CSA information into a dataset.
        /// </summary>
        /// <param name="filePath">
        ///     The full file path and name of the source database from which the information is to be
        ///     extracted.
        /// </param>
        /// <returns>A dataset containing all information extracted from CSA.</returns>
        public CSAInfoDataSet LoadCsaInfoDataSet(string filePath)
        {
            // The result always has text, because the format itself is non-empty, so the length
            // checks below pass for any path. An unusable path only shows up once a connection is
            // opened inside ExecuteQuery, where the failure is logged.
            var connectionString = GetAccessDBConnString(filePath);

            // Initialize the data source
            DataSource = new CSAInfoDataSet();
            // Clearing the id list and the visited flag makes each file start over: the same
            // account ids can be added again without Hashtable.Add throwing, and
            // YearToRetrieveBegBalance is taken again from this file's first dated period.
            // YearToRetrieveBegBalance itself is not reset, so a file with no dated period keeps
            // the previous value.
            AccountIdList.Clear();
            _isVisited = false;

            // Load the XML containing SQL scripts
            using (var csaScriptDataSet = new CsaScriptDataSet())
            {
                if (connectionString.Length > 0)
                {
                    // The resource name must match the embedded CSAScripts.xml exactly, including
                    // its namespace prefix.
                    var resourceStream =
                        GetType().Assembly.GetManifestResourceStream(CsaScriptsXmlResourceName);
                    csaScriptDataSet.ReadXml(resourceStream);
                    // Each table in the script XML stands for one table type, and the types are
                    // processed in the order the XML declares them. That order decides which
                    // DataSource tables are already filled when a later type reads them.
                    foreach (DataTable csaScriptTable in csaScriptDataSet.Tables)
                    {
                        var tableType = csaScriptTable.TableName;

                        // Retrieve Client tables
                        var selectFilter = new SelectFilter();
                        // Only script rows whose WUTableName equals this table's name and whose
                        // WSWDB text equals false.ToString(), which is "False", are run.
                        selectFilter.AddFilter("WUTableName", tableType);
                        selectFilter.AddFilter("WSWDB", false.ToString());

                        // Load all script rows for this table.
                        var scriptRowsArray = csaScriptTable.Select(selectFilter.ToString());
                        // The returned table is discarded; everything kept from the query reaches
                        // DataSource through the mapping step. A failure while opening the file or
                        // running its queries is logged inside ExecuteQuery, so this loop moves on
                        // to the next table type.
                        ExecuteQuery(connectionString, tableType, scriptRowsArray);
                    }
                }
            }

            return DataSource;
        }


        /// <summary>
        ///     Load the CSA groupings and account groups into a dataset.
        /// </summary>
        /// <param name="filePath">
        ///     The full file path and name of the source database from which the information is to be
        ///     extracted.
        /// </param>
        /// <returns>A dataset containing the groupings and account groups extracted from CSA.</returns>
        public DataSet LoadCsaGroupingsDataSet(string filePath)
        {
            // Any failure is written to the trace and rethrown unchanged, so callers see the
            // original exception, possibly with the tables left partly filled.
            try
            {
                var connectionString = GetAccessDBConnString(filePath);

                // Combines two result sets. The first gives every grouping schedule with each of
                // its codes as a first-level row; the LEFT JOIN keeps schedules that have no
                // codes, with null code fields. The second gives every non-blank subcode as a
                // second-level row under its code. First-level rows use '' as SecondLevelIndex, so
                // in the ORDER BY each code sorts just before its subcodes. For schedule 1 with
                // code A and subcodes 1 and 2, the rows come out as (1, A, ''), (1, A, 1), (1, A,
                // 2). UNION drops exact duplicate rows.
                var groupingQueryTable =
                    "" +
                    "SELECT * FROM (" +
                    "  SELECT sch.SysID as GroupingListIntId," +
                    "LTRIM(RTRIM(sch.Description)) as GroupListDescription," +
                    "c.SysID as GroupingIntId," +
                    "c.Code as FirstLevelIndex," +
                    "'' as SecondLevelIndex," +
                    "LTRIM(RTRIM(c.Description)) as GroupingName" +
                    "  FROM Grouping_schedules sch" +
                    "  LEFT  JOIN Grouping_Schedule_Codes c" +
                    "  ON sch.SysID = c.Group_SysID" +
                    "  UNION" +
                    "  SELECT sch.SysID as GroupingListIntId," +
                    "LTRIM(RTRIM(sch.Description)) as GroupListDescription," +
                    "sc.SubCode_SysID as GroupingIntId," +
                    "c.Code as FirstLevelIndex," +
                    "sc.SubCode as SecondLevelIndex," +
                    "LTRIM(RTRIM(sc.Description)) as GroupingName" +
                    "  FROM Grouping_schedules sch" +
                    "  INNER JOIN (" +
                    "  Grouping_Schedule_Codes c" +
                    "  INNER JOIN Grouping_Schedule_SubCodes sc ON " +
                    " ( c.SysID = sc.Code_SysID "+
                    "  and LEN(LTRIM(sc.SubCode))>0 ) " +
                    "  ) " +
                    "  ON sch.SysID = c.Group_SysID " +
                    ") g" +
                    "  ORDER BY g.GroupingListIntId, g.FirstLevelIndex, g.SecondLevelIndex ";

                // Account groups are listed alphabetically by description, with their column names
                // passed through unchanged.
                var accountGroupTable =
                    "Select [Acct_Grp_SysID],[Acct_Grp_Description] From [Account_Group] order by Acct_Grp_Description";

                if (connectionString.Length > 0)
                {
                    using (var csaConnection = new OleDbConnection(connectionString))
                    {
                        csaConnection.Open();

                        using (var groupingDataAdapter = new OleDbDataAdapter(groupingQueryTable, csaConnection))
                        {
                            // A table name can exist only once in a DataSet, so a repeat call
                            // clears the rows of the existing table rather than adding a second
                            // one. The columns from the previous fill stay, and Fill reuses them.
                            if (CsaInfoGroupingsDs.Tables.Contains("Groupings"))
                            {
                                CsaInfoGroupingsDs.Tables["Groupings"].Clear();
                            }
                            else
                            {
                                CsaInfoGroupingsDs.Tables.Add("Groupings");
                            }
                            // Constraint checking is turned off for the whole DataSet and is not
                            // turned back on, so both tables are filled, and later edited, without
                            // constraint checks.
                            CsaInfoGroupingsDs.EnforceConstraints = false;
                            // BeginLoadData suspends notifications, index maintenance and
                            // constraints while Fill adds rows; EndLoadData restores them once the
                            // rows are in.
                            CsaInfoGroupingsDs.Tables["Groupings"].BeginLoadData();
                            groupingDataAdapter.Fill(CsaInfoGroupingsDs.Tables["Groupings"]);
                            CsaInfoGroupingsDs.Tables["Groupings"].EndLoadData();
                        }

                        using (var acctGroupDataAdapter = new OleDbDataAdapter(accountGroupTable, csaConnection))
                        {
                            if (CsaInfoGroupingsDs.Tables.Contains("Account_Group"))
                            {
                                CsaInfoGroupingsDs.Tables["Account_Group"].Clear();
                            }
                            else
                            {
                                CsaInfoGroupingsDs.Tables.Add("Account_Group");
                            }

                            CsaInfoGroupingsDs.Tables["Account_Group"].BeginLoadData();
                            acctGroupDataAdapter.Fill(CsaInfoGroupingsDs.Tables["Account_Group"]);
                            CsaInfoGroupingsDs.Tables["Account_Group"].EndLoadData();
                        }
                        csaConnection.Close();

                    }
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception);
                throw;
            }

            return CsaInfoGroupingsDs;
        }


        /// <summary>
        /// Helper to load CSA data into the data source.
        /// </summary>
        /// <param name="oleDbDataReader">Datareader filled by a CSA SQL query./</param>
        /// <param name="tableType">The CSA table type (Account, Account_"XXXX", Accounting_, Client ...).</param>
        /// <returns></returns>
        private DataTable LoadCsaDataTable(OleDbDataReader oleDbDataReader, string tableType)
        {
            var tempDataTable = new DataTable("CSAData");
            var schemaTable = oleDbDataReader.GetSchemaTable();
            // A new Guid is created for each call. Every row mapped from one query therefore
            // shares a ClientGUID, while Client and Account rows loaded by separate queries
            // receive different values.
            var clientGuid = Guid.NewGuid();
            try
            {
// ReSharper disable once PossibleNullReferenceException
                var columnCount = schemaTable.Rows.Count;

                // The temporary table mirrors the reader's columns. In the schema table, each row
                // describes one result column, with the column name at position 0 and its .NET
                // type at position 5, so values load without conversion.
                for (var columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    tempDataTable.Columns.Add(schemaTable.Rows[columnIndex][0].ToString());
                    tempDataTable.Columns[columnIndex].DataType = (Type) schemaTable.Rows[columnIndex][5];
                }

                tempDataTable.BeginLoadData();
                while (oleDbDataReader.Read())
                {
                    // A fresh array for each row, because LoadDataRow takes the values in column
                    // order. The temporary table has no primary key, so LoadDataRow always
                    // appends, and passing true marks the new rows as unchanged.
                    var valueArray = new object[columnCount];
                    oleDbDataReader.GetValues(valueArray);
                    tempDataTable.LoadDataRow(valueArray, true);
                }
                tempDataTable.EndLoadData();
                // The reader is closed before mapping, so its connection is free for the next
                // command. The finally block also closes it when an exception skips this line.
                oleDbDataReader.Close();

                CopyTempDataTableToCsaDataTable(tempDataTable, clientGuid, tableType);
            }
            catch (OleDbException oleDbException)
            {
                // Only database errors are absorbed here. Mapping failures, such as a missing
                // column, a bad cast or a duplicate account id, propagate to ExecuteQuery, which
                // logs them and stops its remaining queries.
                GaldalinTrace.WriteException(oleDbException);
            }
            finally
            {
                if (!oleDbDataReader.IsClosed)
                {
                    oleDbDataReader.Close();
                }
            }

            // The temporary table is returned even if mapping failed. ExecuteQuery uses its row
            // count to decide which year's balance table held data first.
            return tempDataTable;
        }

        /// <summary>
        /// Helper to insert extracted rows into DataSource rows.
        /// </summary>
        /// <param name="tempDataTable">Temporary datatable loaded by SQL extraction.</param>
        /// <param name="clientGuid">Unique Client object within WU</param>
        /// <param name="tableType">The CSA table type (Account, Account_"XXXX", Accounting_, Client ...).</param>
        private void CopyTempDataTableToCsaDataTable(DataTable tempDataTable, Guid clientGuid, string tableType)
        {
            var rowCount = tempDataTable.Rows.Count;
            // Dispatches on the CSA table name carried by the script row, not on the table type
            // ExecuteQuery received. Rows whose names have no case here are read but copied
            // nowhere.
            switch (tableType)
            {
                // Client rows whose ClientID is DBNull or empty text are skipped entirely; each
                // remaining row becomes one prospect client.
                case "Client":
                    for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        var clientRow = DataSource.Client.NewClientRow();
                        var externalClientId = string.Empty;
                        if (tempDataTable.Rows[rowIndex]["ClientID"] != DBNull.Value)
                        {
                            externalClientId = tempDataTable.Rows[rowIndex]["ClientID"].ToString();
                        }

                        if (externalClientId.Length > 0)
                        {
                            // Set the Prospect name with the client name. If it is empty, use the client id.
                            var DBA = tempDataTable.Rows[rowIndex]["Client_Name"].ToString();
                            if (DBA.Length == 0)
                            {
                                DBA = externalClientId;
                            }

                            clientRow["Name1"] = DBA;
                            clientRow["ClientGUID"] = clientGuid;
                            clientRow["AccountID"] = 1; // working client
                            clientRow["ClientID"] = externalClientId;
                            // The entity type is taken from the first ClientGL row, but only if
                            // Client_GL was mapped earlier in this load; otherwise the key is 0.
                            // For example, a GL_Entity_Type of 2 becomes 1 through GetWUEntityKey.
                            // The cast requires the column to hold an int.
                            if (DataSource.ClientGL.Rows.Count > 0)
                            {
                                var entityKey = (int) DataSource.ClientGL.Rows[0]["GL_Entity_Type"];
                                clientRow["ClientEntityKey"] = GetWUEntityKey(entityKey);
                            }
                            else
                            {
                                clientRow["ClientEntityKey"] = 0;
                            }

                            // Load the extracted DBA into Name2.
                            clientRow["ProspectFlag"] = true;
                            clientRow["Name2"] = tempDataTable.Rows[rowIndex]["DBA"];
                            // 999999999 stays when EIN is DBNull or empty, because DBNull's text
                            // is empty; any other EIN value replaces it.
                            clientRow["FedEmpID"] = 999999999; //SSN or EIN   
                            if (tempDataTable.Rows[rowIndex]["EIN"].ToString().Length > 0)
                            {
                                clientRow["FedEmpID"] = tempDataTable.Rows[rowIndex]["EIN"];
                            }
                            clientRow["PrimaryEmail"] = string.Empty;
                            clientRow["SecondaryEmail"] = string.Empty;
                            clientRow["URL"] = string.Empty;

                            // Always load CreditHoldFlag as false
                            clientRow["CreditHoldFlag"] = false;
                            // The add, update and sync dates come from the local clock at mapping
                            // time, not from any date stored in CSA.
                            clientRow["SyncUpdateDate"] = DateTime.Now;
                            clientRow["AddDate"] = DateTime.Now;
                            clientRow["AddUserKey"] = 1; // Client user
                            clientRow["UpdateDate"] = DateTime.Now;
                            clientRow["UpdateUserKey"] = 1; // Client user
                            clientRow["InactiveFlag"] = false;
                            clientRow["Password"] = tempDataTable.Rows[rowIndex]["Password"];
                            clientRow["Protected"] = tempDataTable.Rows[rowIndex]["Protected"];

                            // Fill the address information from the client table.
                            clientRow["Address1"] = tempDataTable.Rows[rowIndex]["Address_Line_One"];
                            clientRow["Address2"] = tempDataTable.Rows[rowIndex]["Address_Line_Two"];
                            clientRow["City"] = tempDataTable.Rows[rowIndex]["City"];
                            clientRow["StateKey"] = tempDataTable.Rows[rowIndex]["State_Abbreviation"];
                            clientRow["PostalCode"] = tempDataTable.Rows[rowIndex]["Zip_Code"];

                            // Fill the contact information from the client table.
                            var firstName = string.Empty;
                            var lastName = string.Empty;
                            var nameDelimiter = new[] {' '};
                            // A missing Contact_Name arrives as DBNull rather than null, so this
                            // check passes. DBNull's empty text then splits into one empty piece,
                            // and both names stay empty.
                            if (tempDataTable.Rows[rowIndex]["Contact_Name"] != null)
                            {
                                // Splits on single spaces and keeps only the first two pieces: "A
                                // B C" gives first name A and last name B. Two adjacent spaces
                                // after the first word give an empty last name.
                                var name = tempDataTable.Rows[rowIndex]["Contact_Name"].ToString().Split(nameDelimiter);
                                if (name.Length > 1)
                                {
                                    firstName = name[0];
                                    lastName = name[1];
                                }
                                else if (name.Length == 1)
                                {
                                    firstName = name[0];
                                }
                            }
                            clientRow["FirstName"] = firstName;
                            clientRow["LastName"] = lastName;
                            clientRow["JobTitle"] = tempDataTable.Rows[rowIndex]["Contact_Title"];
                            clientRow["Email"] = tempDataTable.Rows[rowIndex]["Contact_EMail"];
                            clientRow["PhoneNumber"] = tempDataTable.Rows[rowIndex]["Contact_WorkPhone"];
                            clientRow["Extension"] = tempDataTable.Rows[rowIndex]["Contact_WorkPhone_Ext"];
                            clientRow["FaxNumber"] = tempDataTable.Rows[rowIndex]["Contact_FaxPhone"];
                            DataSource.Client.Rows.Add(clientRow);
                        }
                    }
                    break;

                case "Client_GL":
                    #region For GL

                    // An empty Client_GL result marks the client as payroll only, and any GL row
                    // clears that flag. Each row's dates pass through ConvertCsaDate, so a value
                    // shorter than eight characters or with non-digits in the YYYYMMDD positions
                    // throws and ends this table's mapping.
                    if (rowCount > 0)
                    {
                        PayrollClient = false;
                        for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
                        {
                            var clientGLRow = DataSource.ClientGL.NewClientGLRow();
                            clientGLRow["GL_Periods"] = tempDataTable.Rows[rowIndex]["GL_Periods"];
                            clientGLRow["Number_of_Periods_in_Year"] =
                                tempDataTable.Rows[rowIndex]["Number_of_Periods_in_Year"];
                            clientGLRow["GL_Entity_Type"] = tempDataTable.Rows[rowIndex]["GL_Entity_Type"];

                            // Current Dates
                            var sCurrDate = tempDataTable.Rows[rowIndex]["Current_Fiscal_Year_End"].ToString();
                            clientGLRow["Current_Fiscal_Year_End"] = ConvertCsaDate(sCurrDate);
                            sCurrDate = tempDataTable.Rows[rowIndex]["Current_Period_End_Date"].ToString();
                            clientGLRow["Current_Period_End_Date"] = ConvertCsaDate(sCurrDate);

                            clientGLRow["Number_Years_Balances"] =
                                tempDataTable.Rows[rowIndex]["Number_Years_Balances"];
                            clientGLRow["Number_Years_Transactions"] =
                                tempDataTable.Rows[rowIndex]["Number_Years_Transactions"];
                            // The mask text is kept as-is. CheckForDeptAccountAssignment reads it
                            // from the first ClientGL row to find the department and location
                            // digits in account numbers.
                            clientGLRow["Account_Mask"] = tempDataTable.Rows[rowIndex]["Account_Mask"].ToString();

                            // Latest Dates
                            sCurrDate = tempDataTable.Rows[rowIndex]["Latest_Period_End_Date"].ToString();
                            clientGLRow["Latest_Period_End_Date"] = ConvertCsaDate(sCurrDate);
                            DataSource.ClientGL.Rows.Add(clientGLRow);
                        }
                    }
                    else
                    {
                        PayrollClient = true;
                    }

                    #endregion For GL

                    break;

                case "Account":
                    // Every account row gets a zero beginning balance here, whatever CSA holds.
                    var beginningBalance = default(decimal);
                    for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        var accountRow = DataSource.Accounts.NewAccountsRow();

                        // A new Guid for each account. The department and location assignments
                        // made below reference this value, so it must be set before those calls.
                        accountRow["AccountID"] = Guid.NewGuid();
                        accountRow["AccountNumber"] = tempDataTable.Rows[rowIndex]["GL_Acct_Number"];
                        accountRow["AccountDescription"] = tempDataTable.Rows[rowIndex]["Description"];
                        accountRow["AccountBeginningBalance"] = beginningBalance;
                        var accountType = tempDataTable.Rows[rowIndex]["Type"].ToString();
                        // A case-sensitive, culture-aware match: only an exact "E" becomes "X",
                        // and every other type code, including a lowercase "e", is stored
                        // unchanged.
                        if (string.Compare(accountType, "E", false, _cultureInfo) == 0)
                        {
                            accountRow["AccountType"] = "X";
                        }
                        else
                        {
                            accountRow["AccountType"] = accountType;
                        }

                        accountRow["AccountIsInactive"] = false;
                        accountRow["openingBalAsOf"] = System.DateTime.Now;
                        accountRow["Speciality"] = -1;
                        accountRow["CSATaxCode"] = tempDataTable.Rows[rowIndex]["TLG"];
                        accountRow["ClientGUID"] = clientGuid;
                        accountRow["RowVer"] = 1;
                        // CSA's own account id is kept. Balance rows carry the same value in their
                        // GL_Acct_SYSID column, and AccountIdList uses it as the key.
                        accountRow["GL_Acct_SYSID"] = tempDataTable.Rows[rowIndex]["GL_Acct_SYSID"];
                        // An exact ordinal match on the description marks the retained earnings
                        // account. If several accounts match, the last one read wins, and
                        // int.Parse throws if the id text is not an integer.
                        if (string.CompareOrdinal(tempDataTable.Rows[rowIndex]["Description"].ToString(),
                            "Retained Earnings") == 0)
                        {
                            CsaRetainedAcctSysId = int.Parse(tempDataTable.Rows[rowIndex]["GL_Acct_SYSID"].ToString());
                        }

                        // Registers the account for the Beg Bal flagging in the balance mappings.
                        // A repeated GL_Acct_SYSID makes Hashtable.Add throw, which ends this
                        // table's mapping.
                        AccountIdList.Add(tempDataTable.Rows[rowIndex]["GL_Acct_SYSID"], "false");
                        // The row is added before the department and location checks. Those checks
                        // look up DepartmentItems and the ClientGL mask, so both must already be
                        // loaded for any assignment to appear. The group code columns are filled
                        // after the add, which a DataRow allows.
                        DataSource.Accounts.Rows.Add(accountRow);
                        CheckForDeptAccountAssignment(accountRow["AccountNumber"].ToString(),
                            accountRow["AccountID"].ToString(), "D");
                        CheckForDeptAccountAssignment(accountRow["AccountNumber"].ToString(),
                            accountRow["AccountID"].ToString(), "L");

                        accountRow["GroupCode1"] =
                            tempDataTable.Rows[rowIndex]["GroupCode1"];
                        accountRow["GroupCode2"] =
                            tempDataTable.Rows[rowIndex]["GroupCode2"];
                        accountRow["GroupCode3"] =
                            tempDataTable.Rows[rowIndex]["GroupCode3"];
                        accountRow["GroupCode4"] =
                            tempDataTable.Rows[rowIndex]["GroupCode4"];
                        accountRow["GroupCode5"] =
                            tempDataTable.Rows[rowIndex]["GroupCode5"];
                        accountRow["GroupSubcode1"] =
                            tempDataTable.Rows[rowIndex]["GroupSubcode1"];
                        accountRow["GroupSubcode2"] =
                            tempDataTable.Rows[rowIndex]["GroupSubcode2"];
                        accountRow["GroupSubcode3"] =
                            tempDataTable.Rows[rowIndex]["GroupSubcode3"];
                        accountRow["GroupSubcode4"] =
                            tempDataTable.Rows[rowIndex]["GroupSubcode4"];
                        accountRow["GroupSubcode5"] =
                            tempDataTable.Rows[rowIndex]["GroupSubcode5"];
                    }
                    break;

                // Sorting the view by account and detail index groups each account's periods
                // together in order, so the row after a "Beg Bal" row is normally that account's
                // first period. The loop reads DefaultView by index; with no filter, the view has
                // the same count as Rows.
                case "Account_":
                    tempDataTable.DefaultView.Sort = "GL_Acct_SYSID,Detail_Index";
                    for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        var account_XXXXRow = DataSource.Account_XXXX.NewAccount_XXXXRow();
                        var fullperiodName = tempDataTable.DefaultView[rowIndex].Row["Period_Name"].ToString();
                        var periodName = string.Empty;
                        var nextDateStr = string.Empty;
                        var nextPeriodDate = DateTime.MinValue;
                        // "Beg Bal", "Memo" and "YTD" return DateTime.MinValue and get no short
                        // date. Any other text must parse as an invariant-culture date, or the
                        // resulting FormatException ends this table's mapping.
                        var newPeriodDate = ConvertDateStrToCurrentCulFormat(fullperiodName);
                        if (!newPeriodDate.Equals(DateTime.MinValue))
                        {
                            periodName = newPeriodDate.ToShortDateString();
                        }

                        // For a Beg Bal row, the next row's period text supplies the year. A Beg
                        // Bal followed by a period in year Y is named "Beg Bal Y". When Beg Bal is
                        // the last row, or the next text is itself a label, the year stays 1 and
                        // the name becomes "Beg Bal 1".
                        if (string.CompareOrdinal(fullperiodName, "Beg Bal") == 0)
                        {
                            if (rowIndex + 1 < rowCount)
                            {
                                nextDateStr = tempDataTable.DefaultView[rowIndex + 1].Row["Period_Name"]
                                    .ToString();
                            }
                            if (nextDateStr.Length > 0)
                            {
                                nextPeriodDate = ConvertDateStrToCurrentCulFormat(nextDateStr);
                            }
                        }

                        // Only the first parseable period date across the whole load sets
                        // YearToRetrieveBegBalance. Because the view is sorted by account id, that
                        // date comes from the lowest-sorted account with a dated row in the first
                        // balance table mapped.
                        if (!_isVisited && periodName.Length > 0)
                        {
                            YearToRetrieveBegBalance = newPeriodDate.Year;
                            _isVisited = true;
                        }
                        
                        account_XXXXRow["GL_Acct_SYSID"] = tempDataTable.DefaultView[rowIndex].Row["GL_Acct_SYSID"];
                        account_XXXXRow["IsBegBalanceRowToRetrieve"] = false;
                        if (string.CompareOrdinal(fullperiodName, "Beg Bal") == 0)
                        {
                            // Flags only the first Beg Bal row for each account seen during this
                            // load. The list entry then flips to true, so a Beg Bal row for the
                            // same account from a later year's table, in either balance mapping,
                            // stays unflagged. Accounts absent from AccountIdList are never
                            // flagged, for instance when Account was not mapped first.
                            if ((AccountIdList.ContainsKey(account_XXXXRow["GL_Acct_SYSID"])) &&
                                (!Convert.ToBoolean(AccountIdList[account_XXXXRow["GL_Acct_SYSID"]].ToString())))
                            {
                                AccountIdList[account_XXXXRow["GL_Acct_SYSID"]] = true;
                                account_XXXXRow["IsBegBalanceRowToRetrieve"] = true;
                            }
                        }

                        // Dated rows store the short date in the current thread culture. Label
                        // rows keep their label plus a space and the year of nextPeriodDate, which
                        // only Beg Bal rows change, so a "Memo" row is stored as "Memo 1".
                        if (periodName.Length > 0)
                        {
                            account_XXXXRow["Period_Name"] = periodName;
                        }
                        else
                        {
                            account_XXXXRow["Period_Name"] = tempDataTable.DefaultView[rowIndex].Row["Period_Name"] +
                                                        " " +
                                                        nextPeriodDate.Year.ToString();
                        }

                        // Amounts are copied exactly as read from the sorted view, with no sign or
                        // type change.
                        account_XXXXRow["Debit"] = tempDataTable.DefaultView[rowIndex].Row["Debit"];
                        account_XXXXRow["Credit"] = tempDataTable.DefaultView[rowIndex].Row["Credit"];
                        account_XXXXRow["Balance"] = tempDataTable.DefaultView[rowIndex].Row["Balance"];
                        DataSource.Account_XXXX.Rows.Add(account_XXXXRow);
                    }
                    break;

                case "COA_Balance_Definitions":
                    for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        var balanceDefinitionRow = DataSource.Balance_Definitions.NewBalance_DefinitionsRow();
                        balanceDefinitionRow["ID"] = tempDataTable.Rows[rowIndex]["ID"];
                        balanceDefinitionRow["BalanceType"] = tempDataTable.Rows[rowIndex]["BalanceType"];
                        balanceDefinitionRow["BalanceEntries"] = tempDataTable.Rows[rowIndex]["BalanceEntries"];
                        DataSource.Balance_Definitions.Rows.Add(balanceDefinitionRow);
                    }
                    break;

                // Uses the same period naming and Beg Bal flagging as the Account_ case and shares
                // _isVisited and AccountIdList with it; only the copied amount columns differ.
                case "GL_Accounts_":
                    tempDataTable.DefaultView.Sort = "GL_Acct_SYSID,Detail_Index";
                    for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        var GL_Account_XXXXRow = DataSource.GL_Account_XXXX.NewGL_Account_XXXXRow();

                        var fullperiodName = tempDataTable.DefaultView[rowIndex].Row["Period_Name"].ToString();
                        var periodName = string.Empty;
                        var nextDateStr = string.Empty;
                        var nextPeriodDate = DateTime.MinValue;
                        var newPeriodDate = ConvertDateStrToCurrentCulFormat(fullperiodName);
                        if (!newPeriodDate.Equals(DateTime.MinValue))
                        {
                            periodName = newPeriodDate.ToShortDateString();
                        }

                        if (string.CompareOrdinal(fullperiodName, "Beg Bal") == 0)
                        {
                            if (rowIndex + 1 < rowCount)
                            {
                                nextDateStr = tempDataTable.DefaultView[rowIndex + 1].Row["Period_Name"]
                                    .ToString();
                            }
                            if (nextDateStr.Length > 0)
                            {
                                nextPeriodDate = ConvertDateStrToCurrentCulFormat(nextDateStr);
                            }
                        }

                        if (!_isVisited && periodName.Length > 0)
                        {
                            YearToRetrieveBegBalance = newPeriodDate.Year;
                            _isVisited = true;
                        }

                        GL_Account_XXXXRow["GL_Acct_SYSID"] = tempDataTable.DefaultView[rowIndex].Row["GL_Acct_SYSID"];
                        GL_Account_XXXXRow["IsBegBalanceRowToRetrieve"] = false;
                        if ((string.CompareOrdinal(fullperiodName, "Beg Bal") == 0))
                        {
                            if ((AccountIdList.ContainsKey(GL_Account_XXXXRow["GL_Acct_SYSID"]) &&
                                (!Convert.ToBoolean(AccountIdList[GL_Account_XXXXRow["GL_Acct_SYSID"]].ToString()))))
                            {
                                AccountIdList[GL_Account_XXXXRow["GL_Acct_SYSID"]] = true;
                                GL_Account_XXXXRow["IsBegBalanceRowToRetrieve"] = true;
                            }
                        }

                        if (periodName.Length > 0)
                        {
                            GL_Account_XXXXRow["Period_Name"] = periodName;
                        }
                        else
                        {
                            GL_Account_XXXXRow["Period_Name"] = tempDataTable.DefaultView[rowIndex].Row["Period_Name"] +
                                                           " " +
                                                           nextPeriodDate.Year.ToString();
                        }

                        GL_Account_XXXXRow["UnAdjustedBalance"] =
                            tempDataTable.DefaultView[rowIndex].Row["UnAdjustedBalance"];
                        GL_Account_XXXXRow["Balance"] = tempDataTable.DefaultView[rowIndex].Row["Balance"];
                        DataSource.GL_Account_XXXX.Rows.Add(GL_Account_XXXXRow);
                    }
                    break;

                case "Period_Dates":
                    for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        var periodDatesRow = DataSource.PeriodDates.NewPeriodDatesRow();
                        // Columns are copied by position from 1 up to 56, skipping position 0, so
                        // both the query result and PeriodDates need at least 57 columns in
                        // matching order, or the indexer throws. Parseable dates are rewritten as
                        // current-culture short dates and other non-empty text is copied
                        // unchanged. DBNull, whose text is empty, leaves the column unset.
                        for (var columnIndex = 1; columnIndex < 57; columnIndex++)
                        {
                            if (tempDataTable.Rows[rowIndex][columnIndex] != null)
                            {
                                var sDate = tempDataTable.Rows[rowIndex][columnIndex].ToString();
                                if (sDate.Length > 0)
                                {
                                    var newPeriodDate = ConvertDateStrToCurrentCulFormat(sDate);
                                    if (!newPeriodDate.Equals(DateTime.MinValue))
                                    {
                                        periodDatesRow[columnIndex] = newPeriodDate.ToShortDateString();
                                    }
                                    else
                                    {
                                        periodDatesRow[columnIndex] = sDate;
                                    }
                                }
                            }
                        }

                        DataSource.PeriodDates.Rows.Add(periodDatesRow);
                    }
                    break;
            }
        }

        /// <summary>
        /// Loads CSA the database with the desired table type.
        /// </summary>
        /// <param name="connectionString">Database connection string (CSA may have a password)</param>
        /// <param name="tableType">The CSA table type (Account, Account_"XXXX", Accounting_, Client ...).</param>
        /// <param name="scriptRows">Data rows from CSAScripts.xml that has the SQL script for the CSA table type</param>
        public DataTable ExecuteQuery(string connectionString, string tableType, DataRow[] scriptRows)
        {
            // Stays empty when the table type is unknown or no query runs. Otherwise it ends as
            // the temporary table from the last query executed.
            var dataTable = new DataTable();
            if (connectionString.Length > 0)
            {
                // Load all queries for the requested table 
                string[] queryTable = null, tableNameForScript = null;
                #region loading queries for the WORKING table row

                // Each case casts the script rows to the typed row of that table and collects its
                // query text and CSA table name in parallel arrays. The cast needs rows selected
                // from the matching script table; because this switch sits outside the try, an
                // InvalidCastException reaches the caller. An unknown table type leaves both
                // arrays null, and nothing runs.
                switch (tableType)
                {
                    case "TransDetail_XXXX":
                        var transDetail_XXXXRowCount = scriptRows.Length;
                        queryTable = new string[transDetail_XXXXRowCount];
                        tableNameForScript = new string[transDetail_XXXXRowCount];
                        for (var rowIndex = 0; rowIndex < transDetail_XXXXRowCount; rowIndex++)
                        {
                            var transDetail_XXXXRow = (CSAScriptDataSet_Base.TransDetail_XXXXRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = transDetail_XXXXRow.SELECTTRANSDETAIL_XXXXPROC;
                            tableNameForScript[rowIndex] = transDetail_XXXXRow.CSATableName;
                        }
                        break;
                    case "Account_XXXX":
                        var account_XXXXRowCount = scriptRows.Length;
                        queryTable = new string[account_XXXXRowCount];
                        tableNameForScript = new string[account_XXXXRowCount];
                        for (var rowIndex = 0; rowIndex < account_XXXXRowCount; rowIndex++)
                        {
                            var account_XXXXRow = (CSAScriptDataSet_Base.Account_XXXXRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = account_XXXXRow.SELECTACCT_XXXPROC;
                            tableNameForScript[rowIndex] = account_XXXXRow.CSATableName;
                        }
                        break;
                    case "GL_Accounts_XXXX":
                        var gl_Accounts_XXXXRowCount = scriptRows.Length;
                        queryTable = new string[gl_Accounts_XXXXRowCount];
                        tableNameForScript = new string[gl_Accounts_XXXXRowCount];
                        for (var rowIndex = 0; rowIndex < gl_Accounts_XXXXRowCount; rowIndex++)
                        {
                            var gl_Accounts_XXXXRow = (CSAScriptDataSet_Base.GL_Accounts_XXXXRow) scriptRows[rowIndex];
                            queryTable[rowIndex] =
                                gl_Accounts_XXXXRow.SELECTGL_ACCOUNTS_XXXXPROC;
                            tableNameForScript[rowIndex] = gl_Accounts_XXXXRow.CSATableName;
                        }
                        break;
                    case "COA_Balance_Definitions":
                    // Both names read the same typed Balance_Definitions rows.
                    case "Balance_Definitions":
                        var balanceDefinitionsRowCount = scriptRows.Length;
                        queryTable = new string[balanceDefinitionsRowCount];
                        tableNameForScript = new string[balanceDefinitionsRowCount];

                        for (var rowIndex = 0; rowIndex < balanceDefinitionsRowCount; rowIndex++)
                        {
                            var balanceDefinitionsRow = (CSAScriptDataSet_Base.Balance_DefinitionsRow) scriptRows[rowIndex];
                            queryTable[rowIndex] =
                                balanceDefinitionsRow.SELECTCOA_BALANCE_DEFINITIONS_PROC;
                            tableNameForScript[rowIndex] =
                                balanceDefinitionsRow.CSATableName;
                        }
                        break;
                    case "TransactionJournal":
                        var transactionJournalRowCount = scriptRows.Length;
                        queryTable = new string[transactionJournalRowCount];
                        tableNameForScript = new string[transactionJournalRowCount];
                        for (var rowIndex = 0; rowIndex < transactionJournalRowCount; rowIndex++)
                        {
                            var transactionJournalRow = (CSAScriptDataSet_Base.TransactionJournalRow) scriptRows[rowIndex];
                            queryTable[rowIndex] =
                                transactionJournalRow.SELECTTRANSACTIONJOURNALPROC;
                            tableNameForScript[rowIndex] = transactionJournalRow.CSATableName;
                        }
                        break;
                    case "Account":
                        var accountRowCount = scriptRows.Length;
                        queryTable = new string[accountRowCount];
                        tableNameForScript = new string[accountRowCount];
                        for (var rowIndex = 0; rowIndex < accountRowCount; rowIndex++)
                        {
                            var accountRow = (CSAScriptDataSet_Base.AccountRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = accountRow.SELECTACCOUNTPROC;
                            tableNameForScript[rowIndex] = accountRow.CSATableName;
                        }
                        break;
                    case "Client":
                        var clientRowCount = scriptRows.Length;
                        queryTable = new string[clientRowCount];
                        tableNameForScript = new string[clientRowCount];
                        for (var rowIndex = 0; rowIndex < clientRowCount; rowIndex++)
                        {
                            var clientRow = (CSAScriptDataSet_Base.ClientRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = clientRow.SELECTCLIENTPROC;
                            tableNameForScript[rowIndex] = clientRow.CSATableName;
                        }
                        break;
                    case "ClientGL":
                        var clientGlRowCount = scriptRows.Length;
                        queryTable = new string[clientGlRowCount];
                        tableNameForScript = new string[clientGlRowCount];
                        for (var rowIndex = 0; rowIndex < clientGlRowCount; rowIndex++)
                        {
                            var clientGlRow = (CSAScriptDataSet_Base.ClientGLRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = clientGlRow.SELECTCLIENTGLPROC;
                            tableNameForScript[rowIndex] = clientGlRow.CSATableName;
                        }
                        break;
                    case "PeriodDates":
                        var periodDatesRowCount = scriptRows.Length;
                        queryTable = new string[periodDatesRowCount];
                        tableNameForScript = new string[periodDatesRowCount];
                        for (var rowIndex = 0; rowIndex < periodDatesRowCount; rowIndex++)
                        {
                            var periodDatesRow = (CSAScriptDataSet_Base.PeriodDatesRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = periodDatesRow.SELECTPERIODDATESPROC;
                            tableNameForScript[rowIndex] = periodDatesRow.CSATableName;
                        }
                        break;
                    case "ClientPayroll":
                        var clientPayrollRowCount = scriptRows.Length;
                        queryTable = new string[clientPayrollRowCount];
                        tableNameForScript = new string[clientPayrollRowCount];
                        for (var rowIndex = 0; rowIndex < clientPayrollRowCount; rowIndex++)
                        {
                            var clientPayrollRow = (CSAScriptDataSet_Base.ClientPayrollRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = clientPayrollRow.SELECTCLIENTPAYROLLPROC;
                            tableNameForScript[rowIndex] = clientPayrollRow.CSATableName;
                        }
                        break;
                    case "PRStates":
                        var prStatesRowCount = scriptRows.Length;
                        queryTable = new string[prStatesRowCount];
                        tableNameForScript = new string[prStatesRowCount];
                        for (var rowIndex = 0; rowIndex < prStatesRowCount; rowIndex++)
                        {
                            var prStatesRow = (CSAScriptDataSet_Base.PRStatesRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = prStatesRow.SELECTPRSTATESPROC;
                            tableNameForScript[rowIndex] = prStatesRow.CSATableName;
                        }
                        break;
                    case "PayrollItems":
                        var payrollItemsRowCount = scriptRows.Length;
                        queryTable = new string[payrollItemsRowCount];
                        tableNameForScript = new string[payrollItemsRowCount];
                        for (var rowIndex = 0; rowIndex < payrollItemsRowCount; rowIndex++)
                        {
                            var payrollItemsRow = (CSAScriptDataSet_Base.PayrollItemsRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = payrollItemsRow.SELECTPAYROLLITEMSPROC;
                            tableNameForScript[rowIndex] = payrollItemsRow.CSATableName;
                        }
                        break;
                    case "PREarnDedDetail":
                        var preEarnDedDetailRowCount = scriptRows.Length;
                        queryTable = new string[preEarnDedDetailRowCount];
                        tableNameForScript = new string[preEarnDedDetailRowCount];
                        for (var rowIndex = 0; rowIndex < preEarnDedDetailRowCount; rowIndex++)
                        {
                            var preEarnDedDetailRow = (CSAScriptDataSet_Base.PREarnDedDetailRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = preEarnDedDetailRow.SELECTPREARNDEDDETAILPROC;
                            tableNameForScript[rowIndex] = preEarnDedDetailRow.CSATableName;
                        }
                        break;
                    case "StateTaxEffects":
                        var stateTaxEffectsRowCount = scriptRows.Length;
                        queryTable = new string[stateTaxEffectsRowCount];
                        tableNameForScript = new string[stateTaxEffectsRowCount];
                        for (var rowIndex = 0; rowIndex < stateTaxEffectsRowCount; rowIndex++)
                        {
                            var stateTaxEffectsRow = (CSAScriptDataSet_Base.StateTaxEffectsRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = stateTaxEffectsRow.SELECTSTATETAXEFFECTSPROC;
                            tableNameForScript[rowIndex] = stateTaxEffectsRow.CSATableName;
                        }
                        break;
                    case "Current_Printed_ChecksXXXX":
                        var currentPrintedChecksRowCount = scriptRows.Length;
                        queryTable = new string[currentPrintedChecksRowCount];
                        tableNameForScript = new string[currentPrintedChecksRowCount];
                        for (var rowIndex = 0; rowIndex < currentPrintedChecksRowCount; rowIndex++)
                        {
                            var currentPrintedChecksRow =
                                (CSAScriptDataSet_Base.Current_Printed_ChecksXXXXRow) scriptRows[rowIndex];
                            queryTable[rowIndex] =
                                currentPrintedChecksRow.SELECTCURRENTPRINTEDCHECKSXXXXPROC;
                            tableNameForScript[rowIndex] = currentPrintedChecksRow.CSATableName;
                        }
                        break;
                    case "Current_Printed_Check_PR_ItemsXXXX":
                        var currentPrintedCheckPrItemsRowCount = scriptRows.Length;
                        queryTable = new string[currentPrintedCheckPrItemsRowCount];
                        tableNameForScript = new string[currentPrintedCheckPrItemsRowCount];
                        for (var rowIndex = 0; rowIndex < currentPrintedCheckPrItemsRowCount; rowIndex++)
                        {
                            var currentPrintedCheckPRItemsRow =
                                (CSAScriptDataSet_Base.Current_Printed_Check_PR_ItemsXXXXRow) scriptRows[rowIndex];
                            queryTable[rowIndex] =
                                currentPrintedCheckPRItemsRow.SELECTCURRENTPRINTEDCHECKPRXXXXPROC;
                            tableNameForScript[rowIndex] =
                                currentPrintedCheckPRItemsRow.CSATableName;
                        }
                        break;
                    case "Current_Printed_Check_Co_ExpXXXX":
                        var currentPrintedCheckCoExpRowCount = scriptRows.Length;
                        queryTable = new string[currentPrintedCheckCoExpRowCount];
                        tableNameForScript = new string[currentPrintedCheckCoExpRowCount];
                        for (var rowIndex = 0; rowIndex < currentPrintedCheckCoExpRowCount; rowIndex++)
                        {
                            var currentPrintedCheckCoExpRow =
                                (CSAScriptDataSet_Base.Current_Printed_Check_Co_ExpXXXXRow) scriptRows[rowIndex];
                            queryTable[rowIndex] =
                                currentPrintedCheckCoExpRow.SELECTCURRENTPRINTEDCHECKCOXXXXPROC;
                            tableNameForScript[rowIndex] =
                                currentPrintedCheckCoExpRow.CSATableName;
                        }
                        break;
                    case "StateWHAssignment":
                        var stateWHAssignmentRowCount = scriptRows.Length;
                        queryTable = new string[stateWHAssignmentRowCount];
                        tableNameForScript = new string[stateWHAssignmentRowCount];
                        for (var rowIndex = 0; rowIndex < stateWHAssignmentRowCount; rowIndex++)
                        {
                            var stateWHAssignmentRow = (CSAScriptDataSet_Base.StateWHAssignmentRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = stateWHAssignmentRow.SELECTSTATEWHASSIGNMENTPROC;
                            tableNameForScript[rowIndex] = stateWHAssignmentRow.CSATableName;
                        }
                        break;
                    case "DepartmentItems":
                        var departmentItemsRowCount = scriptRows.Length;
                        queryTable = new string[departmentItemsRowCount];
                        tableNameForScript = new string[departmentItemsRowCount];
                        for (var rowIndex = 0; rowIndex < departmentItemsRowCount; rowIndex++)
                        {
                            var departmentItemsRow = (CSAScriptDataSet_Base.DepartmentItemsRow) scriptRows[rowIndex];
                            queryTable[rowIndex] = departmentItemsRow.SELECTDEPARTMENTPROC;
                            tableNameForScript[rowIndex] = departmentItemsRow.CSATableName;
                        }
                        break;
                }

                #endregion loading queries for the WORKING table row

                // From here on, any failure is logged and swallowed. The remaining queries for
                // this table type are skipped, while rows already mapped stay in DataSource.
                try
                {
                    var tempString = string.Empty;
                    using (var csaConnection = new OleDbConnection(connectionString))
                    {
                        csaConnection.Open();
                        // Query each table in turn
                        if (queryTable != null)
                        {
                            for (var queryIndex = 0; queryIndex < queryTable.Length; queryIndex++)
                            {
                                // Null entries are skipped, so a script row without text for this
                                // type runs nothing.
                                if (queryTable[queryIndex] != null)
                                {
                                    var internalTableType = tableNameForScript[queryIndex];
                                    // For Account_XXXX, the script text is replaced by one "Select
                                    // * From GL_Accounts_<year>;" query per year. The script's CSA
                                    // table name is still used for mapping.
                                    if (string.Compare(tableType, "Account_XXXX", false, _cultureInfo) == 0)
                                    {
                                        // Recomputes the oldest transaction date, and the payroll
                                        // date from it, using the transactions already loaded,
                                        // because the balance years below are counted back from
                                        // the fiscal year of that date.
                                        SetOldestTransactionDate();
                                        SetOldestPrTransactionYear();

                                        var actualYear = 0;
                                        var actualBalanceYears = 0;
                                        if (DataSource.ClientGL.Rows.Count > 0)
                                        {
                                            actualBalanceYears =
                                                (int) DataSource.ClientGL.Rows[0]["Number_Years_Balances"];
                                            actualYear = (int) DataSource.ClientGL.Rows[0]["Number_Years_Transactions"];
                                        }
                                        // The transaction-years count read from ClientGL is
                                        // replaced by the span from the oldest transaction's
                                        // fiscal year up to the current fiscal year end. With 5
                                        // balance years and a span of 2, oldestBalanceIndex is 3,
                                        // and the loop below asks for years F-3, F-2 and F-1,
                                        // oldest first, where F is the oldest transaction's fiscal
                                        // year. An index of 0 or less runs no query.
                                        actualYear = GetOldestTransYears();
                                        var oldestBalanceIndex = actualBalanceYears - actualYear;

                                        var isQuery = true;

                                        for (var yearIndex = oldestBalanceIndex - 1;
                                            yearIndex >= 0;
                                            yearIndex--)
                                        {
                                            // The query text is rebuilt for each year, so the
                                            // previous year's table name is never carried over.
                                            queryTable[queryIndex] = "Select * From";

                                            var oldestBalanceTableName = GetOldestBalanceTableName(yearIndex);
                                            if (oldestBalanceTableName.Length > 0)
                                            {
                                                tempString = queryTable[queryIndex];
                                                tempString += " ";
                                                tempString += oldestBalanceTableName;
                                                tempString += ";";
                                                queryTable[queryIndex] = tempString;
                                            }

                                            var oOleDbCommand = new OleDbCommand(queryTable[queryIndex],
                                                csaConnection);
                                            var oOleDbDataReader = oOleDbCommand.ExecuteReader();

                                            // The per-year query goes through the common loader,
                                            // so its rows are mapped under the script's CSA table
                                            // name. The returned temporary table tells whether
                                            // that year had any data.
                                            dataTable = LoadCsaDataTable(oOleDbDataReader, internalTableType);

                                            // Only the first year whose query returns rows records
                                            // _oldestCsaGlYear, and isQuery then blocks later
                                            // years. Characters 12 to 15 of the name hold the
                                            // four-digit year, because "GL_Accounts_" is exactly
                                            // 12 characters long, so "GL_Accounts_" followed by
                                            // year Y yields Y.
                                            if ((dataTable.Rows.Count > 0) & isQuery)
                                            {
                                                var sTempStr = string.Empty;
                                                sTempStr = oldestBalanceTableName.Substring(12, 4);
                                                var intTemp = 0;
                                                if (sTempStr.Length > 0)
                                                {
                                                    intTemp = int.Parse(sTempStr);
                                                }
                                                _oldestCsaGlYear = intTemp;
                                                // Setting Variable 
                                                isQuery = false;
                                            }
                                        }
                                    }
                                    else if (string.Compare(tableType, "GL_Accounts_XXXX", false, _cultureInfo) == 0)
                                    {
                                        // For GL_Accounts_XXXX, the balance years are counted back
                                        // from the later of the latest period end and the current
                                        // fiscal year end. Without a ClientGL row, both dates fall
                                        // back to today and zero balance years are requested in
                                        // the loop.
                                        SetOldestTransactionDate();
                                        SetOldestPrTransactionYear();

                                        var actualBalanceYears = 0;
                                        var bEndDate = DateTime.Now;
                                        var fiscalYrEndDate = DateTime.Now;
                                        int actualYear;
                                        if (DataSource.ClientGL.Rows.Count > 0)
                                        {
                                            actualBalanceYears =
                                                (int) DataSource.ClientGL.Rows[0]["Number_Years_Balances"];
                                            bEndDate = (DateTime) DataSource.ClientGL.Rows[0]["Latest_Period_End_Date"];
                                            fiscalYrEndDate =
                                                (DateTime) DataSource.ClientGL.Rows[0]["Current_Fiscal_Year_End"];
                                        }

                                        actualYear = Math.Max(bEndDate.Year, fiscalYrEndDate.Year);
                                        var isQuery = true;

                                        // Loads the latest year first. The script text passed in
                                        // is replaced inside ExtractCsaAccountByYear, which adds
                                        // each year's result to DataSource as its own table.
                                        ExtractCsaAccountByYear(queryTable[queryIndex],
                                            csaConnection, actualYear, out var oldestBalanceTableName);
                                        // Runs from actualYear down through actualBalanceYears
                                        // years: with year Y and 3 balance years, it asks for Y,
                                        // Y-1 and Y-2. A year whose table is already in DataSource
                                        // comes back empty, so the year loaded by the call above
                                        // cannot set _oldestCsaGlYear. The first later year with
                                        // rows sets it, and isQuery stops any further update.
                                        for (var taIndex = actualYear; taIndex > actualYear - actualBalanceYears;
                                            taIndex--)
                                        {
                                            if (ExtractCsaAccountByYear(queryTable[queryIndex],
                                                csaConnection, taIndex, out oldestBalanceTableName)
                                                .Rows.Count > 0 & isQuery)
                                            {
                                                var sTempStr = string.Empty;
                                                sTempStr = oldestBalanceTableName.Substring(12, 4);
                                                var intTemp = 0;
                                                if (sTempStr.Length > 0)
                                                {
                                                    intTemp = int.Parse(sTempStr);
                                                }
                                                _oldestCsaGlYear = intTemp;
                                                isQuery = false;
                                            }
                                        }
                                    }
                                    else if ((string.Compare(tableType, "Trans_XXXX", false, _cultureInfo) == 0)
                                             || (string.Compare(tableType, "TransDetail_XXXX", false, _cultureInfo) ==
                                                 0))
                                    {
                                        // For transaction tables, each journal in
                                        // TransactionJournals other than "CSA Payroll Journal"
                                        // gets its own query. The journal name is appended to the
                                        // script text with any ']' doubled and a closing ']'
                                        // added, which is how a bracket-quoted identifier is
                                        // escaped, so the script text is expected to end with the
                                        // opening '['. Each journal's rows are mapped as they
                                        // arrive.
                                        var oldestAccId = string.Empty;
                                        var transTableName = string.Empty;
                                        foreach (
                                            CSAInfoDataSet_Base.TransactionJournalsRow trandataRow in
                                                DataSource.TransactionJournals.Rows)
                                        {
                                            oldestAccId = string.Empty;
                                            oldestAccId = trandataRow.OriginalCSAJournal;
                                            if (string.Compare(oldestAccId, "CSA Payroll Journal", false,
                                                _cultureInfo) != 0)
                                            {
                                                if (oldestAccId.Length > 0)
                                                {
                                                    transTableName = string.Empty;
                                                    transTableName = queryTable[queryIndex];
                                                    transTableName += oldestAccId.Replace("]", "]]");
                                                    transTableName += "]";
                                                    transTableName += ";";
                                                }

                                                var oOleDbCommand = new OleDbCommand(transTableName, csaConnection);
                                                var oOleDbDataReader = oOleDbCommand.ExecuteReader();
                                                dataTable = LoadCsaDataTable(oOleDbDataReader, internalTableType);
                                            }
                                        }
                                    }
                                    else if ((string.Compare(tableType, "Current_Printed_ChecksXXXX", false,
                                                  _cultureInfo) == 0) ||
                                             (string.Compare(tableType, "Current_Printed_Check_PR_ItemsXXXX", false,
                                                 _cultureInfo) == 0) ||
                                             (string.Compare(
                                                 tableType, "Current_Printed_Check_Co_ExpXXXX", false,
                                                 _cultureInfo) == 0))
                                    {
                                        //logic to extract the data from the checkbook table on the basis of the bank information.

                                        var accId = string.Empty;
                                        var checkId = string.Empty;
                                        // Checkbook tables are read per bank: each CheckbookName
                                        // from Banks is appended to the script text with the same
                                        // bracket escaping. One query runs per bank row, and
                                        // dataTable ends as the last bank's result.
                                        foreach (
                                            CSAInfoDataSet_Base.BanksRow bankrow in DataSource.Banks.Rows)
                                        {
                                            accId = string.Empty;
                                            accId = bankrow.CheckbookName; //returns checkbook_xxxxx
                                            if (accId.Length > 0)
                                            {
                                                checkId = string.Empty;
                                                checkId = queryTable[queryIndex];
                                                checkId += accId.Replace("]", "]]");
                                                checkId += "]";
                                                checkId += ";";
                                            }

                                            var oOleDbCommand = new OleDbCommand(checkId, csaConnection);
                                            var oOleDbDataReader = oOleDbCommand.ExecuteReader();
                                            dataTable = LoadCsaDataTable(oOleDbDataReader, internalTableType);
                                        }
                                    }
                                    else
                                    {
                                        // Every other table type runs its script text exactly as
                                        // written.
                                        var oOleDbCommand = new OleDbCommand(queryTable[queryIndex], csaConnection);
                                        var oOleDbDataReader = oOleDbCommand.ExecuteReader();
                                        dataTable = LoadCsaDataTable(oOleDbDataReader, internalTableType);
                                        oOleDbCommand.Dispose();
                                    }
                                }
                            }
                        }

                        csaConnection.Close();
                        csaConnection.Dispose();
                    }
                }
                catch (Exception exception)
                {
                    // Logged and swallowed, so LoadCsaInfoDataSet continues with the next table
                    // type.
                    GaldalinTrace.WriteException(exception);
                }
            }
            
            return dataTable;
        }

        /// <summary>
        ///     Extract the information for GL_Accounts.
        /// </summary>
        /// <param name="queryTable">query</param>
        /// <param name="csaConnection">open CSA connection</param>
        /// <param name="year">fiscal year of the balance table</param>
        /// <param name="tableNameForScript">name of the balance table that was queried</param>
        /// <returns></returns>
        private DataTable ExtractCsaAccountByYear(string queryTable, OleDbConnection csaConnection, int year,
            out string tableNameForScript)
        {
            DataTable dataTable;

            // UnAdjusted_Balance removes the period's adjusting entry from the running total. A
            // running total of 100 with an adjusting debit of 10 and an adjusting credit of 4
            // gives 100 - 10 + 4 = 94. AJED and AJEC sum the adjusting columns over the same
            // running range.
            try
            {
                // {0} is replaced by the year's table name and {1} by the year itself. Joining the
                // table to itself on the same account, with gl_sum.Detail_Index up to
                // gl.Detail_Index, makes Sum(gl_sum.Balance) a running total: balances of 10, 5
                // and -3 in periods 1 to 3 give 10, 15 and 12. The per-period debit and credit
                // columns are in the GROUP BY, so max() just returns that row's value. Each
                // numbered column adds debits and subtracts credits for a different mix of Tax,
                // Reclassifying, Other and Potential adjustments.
                queryTable =
                    "SELECT {1} AS [year], " +
                    " GL_Accounts.GL_Acct_Number AS AccountNumber, " +
                    " gl.GL_Acct_SYSID AS AccountID, " +
                    " gl.Period_Name AS Period_Name,"+
                    "gl.Detail_Index AS Period, "+
                    "gl.Balance, " +
                    "Sum(gl_sum.Adjusting_Debit) AS AJED, " +
                    "Sum(gl_sum.Adjusting_Credit) AS AJEC, " +
                    "Sum(gl_sum.Balance)-max(gl.Adjusting_Debit)-(max(gl.Adjusting_Credit)*-1) AS UnAdjusted_Balance, " +
                    "Sum(gl_sum.Balance) AS Adjusted_Balance, " +
                    "Sum(gl_sum.Balance)+max(gl.Tax_Debit)+(max(gl.Tax_Credit)*-1) AS 2, " +
                    "Sum(gl_sum.Balance)+max(gl.Reclassifying_Debit)+(max(gl.Reclassifying_Credit*-1)) AS 4, " +
                    "Sum(gl_sum.Balance)+max(gl.Tax_Debit)+(max(gl.Tax_Credit*-1))+max(gl.Reclassifying_Debit)+(max(gl.Reclassifying_Credit)*-1) AS 6, " +
                    "Sum(gl_sum.Balance)+max(gl.Other_Debit)+(max(gl.Other_Credit)*-1) AS 8, " +
                    "Sum(gl_sum.Balance)+max(gl.Tax_Debit)+(max(gl.Tax_Credit)*-1)+max(gl.Other_Debit)+(max(gl.Other_Credit)*-1) AS 10, " +
                    "Sum(gl_sum.Balance)+max(gl.Reclassifying_Debit)+(max(gl.Reclassifying_Credit)*-1)+max(gl.Other_Debit)+(max(gl.Other_Credit)*-1) AS 12, " +
                    "Sum(gl_sum.Balance)+max(gl.Tax_Debit)+(max(gl.Tax_Credit)*-1)+max(gl.Reclassifying_Debit)+(max(gl.Reclassifying_Credit)*-1)+max(gl.Other_Debit)+(max(gl.Other_Credit)*-1) AS 14, " +
                    "Sum(gl_sum.Balance)+max(gl.Potential_Debit)+(max(gl.Potential_Credit)*-1) AS 16, " +
                    "Sum(gl_sum.Balance)+max(gl.Tax_Debit)+(max(gl.Tax_Credit)*-1)+max(gl.Potential_Debit)+(max(gl.Potential_Credit)*-1) AS 18, " +
                    "Sum(gl_sum.Balance)+max(gl.Reclassifying_Debit)+(max(gl.Reclassifying_Credit)*-1)+max(gl.Potential_Debit)+(max(gl.Potential_Credit)*-1) AS 20, " +
                    "Sum(gl_sum.Balance)+max(gl.Tax_Debit)+(max(gl.Tax_Credit)*-1)+max(gl.Reclassifying_Debit)+(max(gl.Reclassifying_Credit)*-1)+max(gl.Potential_Debit)+(max(gl.Potential_Credit)*-1) AS 22, " +
                    "Sum(gl_sum.Balance)+max(gl.Other_Debit)+(max(gl.Other_Credit)*-1)+max(gl.Potential_Debit)+(max(gl.Potential_Credit)*-1) AS 24, " +
                    "Sum(gl_sum.Balance)+max(gl.Tax_Debit)+(max(gl.Tax_Credit)*-1)+max(gl.Other_Debit)+(max(gl.Other_Credit)*-1)+max(gl.Potential_Debit)+(max(gl.Potential_Credit)*-1) AS 26, " +
                    "Sum(gl_sum.Balance)+max(gl.Reclassifying_Debit)+(max(gl.Reclassifying_Credit)*-1)+max(gl.Other_Debit)+(max(gl.Other_Credit)*-1)+max(gl.Potential_Debit)+(max(gl.Potential_Credit)*-1) AS 28, " +
                    "Sum(gl_sum.Balance)+max(gl.Tax_Debit)+(max(gl.Tax_Credit)*-1)+max(gl.Reclassifying_Debit)+(max(gl.Reclassifying_Credit)*-1)+max(gl.Other_Debit)+(max(gl.Other_Credit)*-1)+max(gl.Potential_Debit)+(max(gl.Potential_Credit)*-1) AS 30 "+
                    "FROM GL_Accounts "+
                    " INNER JOIN ( "+
                    "  {0} AS gl " +
                    "  INNER JOIN {0} AS gl_sum "+
                    "    ON (gl.GL_Acct_SYSID = gl_sum.GL_Acct_SYSID) " +
                    "    AND (gl.Detail_Index>=gl_sum.Detail_Index) " +
                    "  )" +
                    "  ON (GL_Accounts.GL_Acct_SYSID = gl.GL_Acct_SYSID) " +
                    "WHERE gl.Detail_Index<13 "+
                    "GROUP BY gl.GL_Acct_SYSID, "+
                    "GL_Accounts.GL_Acct_Number, "+
                    "gl.Detail_Index, "+
                    "gl.Balance, "+
                    "gl.Adjusting_Debit, "+
                    "gl.Adjusting_Credit, "+
                    "gl.Tax_Debit, "+
                    "gl.Tax_Credit, "+
                    "gl.Reclassifying_Debit, "+
                    "gl.Reclassifying_Credit, "+
                    "gl.Other_Debit, "+
                    "gl.Other_Credit, "+
                    "gl.Potential_Debit,"+
                    "gl.Period_Name, "+
                    "gl.Potential_Credit;";
                                
                // The name is "GL_Accounts_" plus the year, so the length check always passes.
                // string.Format then puts that name into both FROM positions and the year into the
                // year column.
                tableNameForScript = string.Empty;
                tableNameForScript = "GL_Accounts_";
                tableNameForScript += year.ToString();
                if (tableNameForScript.Length > 0)
                {
                    queryTable = string.Format(queryTable, tableNameForScript, year);
                }

                // Merge rows from GL_Accounts_YYYY into the data source
                using (var dataAdapter = new OleDbDataAdapter(queryTable, csaConnection))
                {
                    var dataSet = new DataSet();
                    dataTable = new DataTable(tableNameForScript);
                    // A year already present in DataSource is not queried again; the method then
                    // returns a new empty table under that name, which callers see as zero rows.
                    // Otherwise, Fill loads into a scratch DataSet, and Merge copies its schema
                    // and rows into the table added to DataSource.
                    if (!DataSource.Tables.Contains(tableNameForScript))
                    {
                        dataAdapter.Fill(dataSet, tableNameForScript);
                        dataTable.Merge(dataSet.Tables[tableNameForScript]);
                        DataSource.Tables.Add(dataTable);
                    }
                }
            }
            catch (Exception exception)
            {
                // Logged and rethrown, so ExecuteQuery's catch ends the remaining years for this
                // call.
                Trace.WriteLine(exception);
                throw;
            }

            return dataTable;
        }

        /// <summary>
        ///     Build a new date time value using the specified CSA date string.
        /// </summary>
        /// <param name="csaDate">Date string from CSA.</param>
        /// <returns>Date Time value for CSA Date</returns>
        /// <remarks>Date string is passed in as YYYYMMDD. Method builds a new date time using those componenets.</remarks>
        private DateTime ConvertCsaDate(string csaDate)
        {
            // Dates are presented as YYYYMMDD
            var year = csaDate.Substring(0, 4);
            // Positions 0-3, 4-5 and 6-7 give the year, month and day. Text shorter than eight
            // characters makes Substring throw, non-digits make int.Parse throw, and an impossible
            // month or day makes the constructor throw. The numbers are read in the current
            // culture's calendar.
            var month = csaDate.Substring(4, 2);
            var day = csaDate.Substring(6, 2);
            var yy = int.Parse(year);
            var mm = int.Parse(month);
            var dd = int.Parse(day);

            return new DateTime(yy, mm, dd, _cultureInfo.Calendar);
        }

        /// <summary>
        ///     Take the CSA entity value and map it to an appropriate entity in Trial Balance.
        /// </summary>
        /// <param name="csaEntityKey">Client Entity Key from CSA.</param>
        /// <returns>Client Entity Key from Trial Balance.</returns>
        private int GetWUEntityKey(int csaEntityKey)
        {
            // Maps CSA entity codes 0, 1, 2, 3 and 5 to 3, 6, 1, 2 and 7. Code 4 and any other
            // value yield 0, the same key the Client mapping uses when no ClientGL row exists.
            int returnValue;
            if (csaEntityKey == 0)
            {
                returnValue = 3;
            }
            else if (csaEntityKey == 1)
            {
                returnValue = 6;
            }
            else if (csaEntityKey == 2)
            {
                returnValue = 1;
            }
            else if (csaEntityKey == 3)
            {
                returnValue = 2;
            }
            else if (csaEntityKey == 5)
            {
                returnValue = 7;
            }
            else
            {
                returnValue = 0;
            }

            return returnValue;
        }

        /// <summary>
        ///     Get the oldest Balance table name,
        ///     which are need to execute the script for account and gl_account information,
        ///     based on index passed in.
        /// </summary>
        /// <param name="yearIndex">Number of years before the oldest fiscal year.</param>
        /// <returns>Table Name</returns>
        /// <remarks>All the CSA date are expected in CSA database's date format.</remarks>
        public string GetOldestBalanceTableName(int yearIndex)
        {
            var tempGlInt = 0;
            // Counts back from the fiscal year F of the oldest transaction date: index 0 names
            // year F-1 and index 2 names F-3. A result of 0 or less gives an empty name, as when
            // GetFiscalYearForDate finds no period row and returns 0.
            tempGlInt = GetFiscalYearForDate(_oldestCsaDate) - (1 + yearIndex);

            var tempGlTableName = string.Empty;
            if (tempGlInt > 0)
            {
                tempGlTableName = "GL_Accounts_";
                tempGlTableName += tempGlInt.ToString();
            }

            return tempGlTableName;
        }

        /// <summary>
        ///     get oldest transaction date.
        /// </summary>
        /// <remarks>It is needed to get Fiscal year for the date.</remarks>
        public void SetOldestTransactionDate()
        {
            var sortExpression = CsaDbFieldHelper.GetDBColumnName(DBFields.DocumentDate);
            var selectFilter = new SelectFilter();

            // Excludes documents whose type equals 4 and sorts ascending by document date, so the
            // first row of the view holds the oldest date.
            selectFilter.AddFilter(CsaDbFieldHelper.GetDBColumnName(DBFields.DocumentType), Convert.ToString(4),
                SFConditionExpressionType.NE);

            var oldestCsaDateRows = new DataView(DataSource.TransactionRecords, selectFilter.ToString(),
                sortExpression, DataViewRowState.CurrentRows);
            var count = oldestCsaDateRows.Count;
            // With no qualifying transactions, the oldest date falls back to SqlDateTime.MinValue.
            // Otherwise, the first row's text is parsed with the current culture.
            DateTime oldestDate = SqlDateTime.MinValue.Value;
            if (count > 0)
            {
                oldestDate = DateTime.Parse(oldestCsaDateRows[0].Row[sortExpression].ToString(), _cultureInfo);
            }

            _oldestCsaDate = oldestDate;
        }

        /// <summary>
        ///     Set Delta value for Payroll.
        /// </summary>
        public void SetOldestPrTransactionYear()
        {
            var intMinProcessingYr = 0;
            // Needs SetOldestTransactionDate to have run first. GetFiscalYearForDate returns 0
            // when PeriodDates is empty, and the DateTime constructor rejects year 0, so at least
            // one period row is required.
            intMinProcessingYr = GetFiscalYearForDate(_oldestCsaDate);
            var oldestPrDate = new DateTime(intMinProcessingYr, 1, 1, _cultureInfo.Calendar);
            _oldestCsaPrDate = oldestPrDate;
        }

        /// <summary>
        ///     Get delta value for transactions years received.
        /// </summary>
        /// <returns>int as a Oldest Trans Years</returns>
        public int GetOldestTransYears()
        {
            // Counts fiscal years inclusively from the oldest transaction to the current fiscal
            // year end: a year end in Y and an oldest transaction in fiscal year Y-2 give 3.
            // Returns 0 when there is no ClientGL row. The stored DateTime is turned back into
            // text and reparsed with the current culture.
            var oldestTransYear = 0;
            if (DataSource.ClientGL.Rows.Count > 0)
            {
                var sCurrDate = DataSource.ClientGL.Rows[0]["Current_Fiscal_Year_End"].ToString();
                if (sCurrDate.Length > 0)
                {
                    var currDate = DateTime.Parse(sCurrDate, _cultureInfo);
                    var inCurrHighYear = currDate.Year;
                    var inOldestCsaGlYear = GetFiscalYearForDate(_oldestCsaDate);
                    oldestTransYear = inCurrHighYear - inOldestCsaGlYear + 1;
                }
            }
            return oldestTransYear;
        }

        /// <summary>
        /// Finds the fiscal year whose window in PeriodDates holds currDate, reading column
        /// "Period{N+1}_Date", where N is Number_of_Periods_in_Year; with 12 periods, it reads
        /// Period13_Date. It needs at least one ClientGL row and returns 0 when PeriodDates is
        /// empty.
        /// </summary>
        public int GetFiscalYearForDate(DateTime currDate)
        {
            var returnValue = 0;
            string tempPeriodCount = (int.Parse(DataSource.ClientGL.Rows[0]["Number_of_Periods_in_Year"].ToString()) + 1).ToString();
            string currDateIndex = "Period" + tempPeriodCount + "_Date";
            var rowCount = DataSource.PeriodDates.Rows.Count;
            // Each row's date is paired with the next row's date plus one day, and a currDate
            // between those bounds returns the row's year at once. A date caught by no window ends
            // with the last row's year, because the final row has no successor and takes the else
            // branch. Dates are parsed with the thread culture, matching the short dates written
            // during the Period_Dates mapping.
            for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                var selectedDate = DateTime.MinValue;
                var nextDate = DateTime.MinValue;
                if (DataSource.PeriodDates[rowIndex][currDateIndex] != null)
                {
                    selectedDate = DateTime.Parse(DataSource.PeriodDates[rowIndex][currDateIndex].ToString());
                }

                if (rowIndex + 1 < rowCount)
                {
                    nextDate =
                        DateTime.Parse(DataSource.PeriodDates[rowIndex + 1][currDateIndex].ToString());
                }

                if (nextDate != DateTime.MinValue)
                {
                    nextDate = nextDate.AddDays(1);
                    if (currDate >= nextDate && (currDate <= selectedDate))
                    {
                        returnValue = selectedDate.Year;
                        break;
                    }
                    if ((currDate > nextDate))
                    {
                        returnValue = selectedDate.Year;
                    }
                }
                else
                {
                    returnValue = selectedDate.Year;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Maps an account to a department or location.
        /// </summary>
        /// <param name="itemId">Location/Department Id</param>
        /// <param name="deptType">Location/Department type</param>
        /// <param name="accountId">Account ID</param>
        public void AssignAccountToDeptItem(string itemId, string deptType, string accountId)
        {
            // Strips leading zeros but keeps at least one character: "007" becomes "7" and "000"
            // becomes "0".
            while (itemId.Length > 0)
            {
                if (itemId[0] == '0' && itemId.Length > 1)
                {
                    itemId = itemId.Substring(1, itemId.Length - 1);
                }
                else
                {
                    break;
                }
            }

            var deptTypeID = string.Empty;
            var deptGuid = Guid.Empty;
            var selFilter = new SelectFilter();

            // "D" selects departments and "L" selects locations; any other code leaves the type
            // filter empty.
            switch (deptType)
            {
                case "D":
                    deptTypeID = "Departments";
                    break;
                case "L":
                    deptTypeID = "Locations";
                    break;
            }
            selFilter.RemoveAllFilters();
            selFilter.AddFilter(CsaDbFieldHelper.GetDBColumnName(DBFields.DeptType), deptTypeID);
            selFilter.AddFilter(CsaDbFieldHelper.GetDBColumnName(DBFields.DeptItemID), itemId);
            string stringItems = selFilter.ToString();
            var companyDepartmentRows =
                (CSAInfoDataSet_Base.DepartmentItemsRow[]) DataSource.DepartmentItems.Select(stringItems);
            // Only the first matching item is used, and with no match nothing is added. accountId
            // must be Guid text, as the Account mapping produces.
            if (companyDepartmentRows.Length > 0)
            {
                deptGuid = new Guid(companyDepartmentRows[0]["DeptItemGuid"].ToString());
            }

            if (deptGuid != Guid.Empty)
            {
                var deptTblRow = DataSource.DeptItemAcctAssignment.NewDeptItemAcctAssignmentRow();
                deptTblRow.DeptItemAcctAssignGuid = Guid.NewGuid();
                deptTblRow.DeptItemGuid = deptGuid;
                deptTblRow.AccountID = new Guid(accountId);
                deptTblRow.AllowOverride = false;
                deptTblRow.RowVer = 1;
                DataSource.DeptItemAcctAssignment.Rows.Add(deptTblRow);
            }
        }

        /// <summary>
        /// Checks whether an account is a part of department or location.
        /// </summary>
        /// <param name="accountNumber">Account Number</param>
        /// <param name="accountId">Account ID</param>
        /// <param name="deptType">Location/Department type</param>
        public void CheckForDeptAccountAssignment(string accountNumber, string accountId, string deptType)
        {
            // Reads the account mask of the first ClientGL row; without such a row, nothing is
            // assigned.
            if ((DataSource.ClientGL != null) && (DataSource.ClientGL.Rows.Count > 0))
            {
                var itemID = string.Empty;
                var accountMask = DataSource.ClientGL.Rows[0]["Account_Mask"].ToString();
                // Only the mask text before the first '.' is used. A mask that starts with '.' is
                // kept whole, because the position must be above 0.
                var posDecimal = accountMask.IndexOf(".", StringComparison.Ordinal);
                if (posDecimal > 0)
                {
                    accountMask = accountMask.Substring(0, posDecimal);
                }

                var firstPosDept = accountMask.IndexOf(deptType, StringComparison.Ordinal);
                if (firstPosDept >= 0)
                {
                    var lastPosDept = accountMask.LastIndexOf(deptType, StringComparison.Ordinal);
                    // A single occurrence of the letter takes one character at that position,
                    // after padding a shorter account number with leading zeros to the mask
                    // length: mask "AAAD" with number "12" gives "0012" and item "2". A number
                    // longer than the mask is used unpadded.
                    if (firstPosDept == lastPosDept)
                    {
                        if (accountMask.Length != accountNumber.Length && accountNumber.Length <= accountMask.Length)
                        {
                            while (accountNumber.Length != accountMask.Length)
                            {
                                accountNumber = '0' + accountNumber;
                            }
                        }
                        itemID = accountNumber[firstPosDept].ToString();
                    }
                    else if (lastPosDept > firstPosDept)
                    {
                        // Several occurrences count only when they are contiguous: every character
                        // between the first and last must be the same letter. The whole run is
                        // then taken after the same padding, so mask "AAAADD" with number "100012"
                        // gives "12". A split run such as "DADA" assigns nothing.
                        var isDeptAssgn = true;
                        for (var deptPos = lastPosDept - 1; deptPos > firstPosDept; deptPos--)
                        {
                            if (accountMask[deptPos].ToString() != deptType)
                            {
                                isDeptAssgn = false;
                                break;
                            }
                        }
                        if (isDeptAssgn)
                        {
                            var Len = lastPosDept - firstPosDept + 1;
                            if (accountMask.Length != accountNumber.Length && accountNumber.Length < accountMask.Length)
                            {
                                while (accountNumber.Length != accountMask.Length)
                                {
                                    accountNumber = '0' + accountNumber;
                                }
                            }
                            itemID = accountNumber.Substring(firstPosDept, Len);
                        }
                    }
                    // AssignAccountToDeptItem strips leading zeros from the extracted id, so "02"
                    // and "2" match the same department or location item.
                    if (itemID != string.Empty)
                    {
                        AssignAccountToDeptItem(itemID, deptType, accountId);
                    }
                }
            }
        }

        /// <summary>
        ///     return the convert date format to current culture from invariant culture from string
        /// </summary>
        /// <param name="dateString"></param>
        /// <returns></returns>
        private DateTime ConvertDateStrToCurrentCulFormat(string dateString)
        {
            var date = DateTime.MinValue;
            // The labels "Beg Bal", "Memo" and "YTD" return DateTime.MinValue, which callers test
            // for. Any other text is parsed with the invariant culture and throws FormatException
            // when it is not a date.
            if (string.Compare(dateString, "Beg Bal", false, _cultureInfo) != 0 &&
                string.Compare(dateString, "Memo", false, _cultureInfo) != 0 &&
                string.Compare(dateString, "YTD", false, _cultureInfo) != 0)
            {
                var dt = DateTime.Parse(dateString, _invariantCulInfo);
                if (!dt.Equals(null))
                {
                    // Formatting in the current culture's general pattern and parsing the result
                    // back gives the same date and time to the second, so the returned value
                    // equals the parsed one apart from any fraction of a second.
                    date = DateTime.Parse(dt.ToString(_cultureInfo.DateTimeFormat), _cultureInfo);
                }
            }

            return date;
        }

        #endregion Methods

        #region CSA

        /// <summary>
        ///     Builds the connection string for a CSA file using the Jet OLE DB provider.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private string GetAccessDBConnString(string filePath)
        {
            // Puts the provider, the file path and the class password into an OLE DB connection
            // string with user admin. The result is never empty, whatever path is passed.
            var connectionString = string.Format(
                "Provider={0};Data Source={1};User ID=admin;Jet OLEDB:Database Password={2};",
                JetDBHelper.Provider, filePath, CsaPassword);

            return connectionString;
        }

        #endregion CSA
    }
}
