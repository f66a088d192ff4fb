using System;
using System.Data;
using System.Collections.Generic;

using Galdalin.TrialBalance.AccessDAL;
using Galdalin.TrialBalance.ServicesDAL;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure.Enums;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Conversion
{
    /// <summary>
    /// Abstract base Conversion class
    /// </summary>
    /// <remarks>Declares a contract for conversion that derived classes must support.
    /// All conversion classes must inherit from this class</remarks>
    [Evaluate()]
    public abstract class Conversion
    {
        protected Galdalin.TrialBalance.AccessDAL.AccessDAL	m_AccessDAL = null;
        protected AdminDAL					m_AdminDAL = null;
        protected long						m_iTrialBalanceIntID;

        protected int						m_iTrialBalanceType;
        protected string					m_strLocalBin = string.Empty;

        protected DateTime					m_CurrentDT;

        private List<int>					m_ListColumnsUID = null;
        private List<int>					m_ListConsolidatedTBs = null;
        protected List<string>				m_ListDoNotConvert = null;
        private List<int>					m_ListIgnoreColumnID = null;

        public Conversion(long iTrialBalanceIntID, AdminDAL oAdminDAL, Galdalin.TrialBalance.AccessDAL.AccessDAL oAccessDAL, string strLocalBin)
        {
            m_iTrialBalanceIntID = iTrialBalanceIntID;
            m_AccessDAL = oAccessDAL;
            m_AdminDAL = oAdminDAL;
            m_strLocalBin = strLocalBin;
            m_ListConsolidatedTBs = null;
            m_ListIgnoreColumnID = null;
            m_ListColumnsUID = null;
            // This is taken once, so every row written in one conversion carries the same UTC
            // timestamp.
            m_CurrentDT = System.DateTime.Now.ToUniversalTime();
        }

        /// <summary>
        /// DefaultConvertToSQL
        /// </summary>
        /// <remarks>
        /// Call this function when trial balance does not exists or the conversion log does not exists 
        /// for current trial balance.
        /// </remarks>
        public void DefaultConvertToSQL()
        {
            try
            {
                // The order matters. Convert_TBType sets m_iTrialBalanceType, which the steps
                // below read. Account types must exist before account classes, because classes
                // look their type up by name. The period set and the balance type mapping come
                // before view columns, which read the ignore list that the mapping fills. Accounts
                // come before balances, because an empty Balance table is replaced by zero
                // balances per account.
                Convert_TBType();
                Convert_accounttype();
                Convert_groupinglist();
                Convert_writeupjournaltype();
                Convert_viewlist();
                // This inserts the period set directly, in the same way Convert_period does.
                m_AdminDAL.InsertSET_Period(m_iTrialBalanceIntID, m_CurrentDT, m_strLocalBin);
                Convert_accountclass();
                Convert_ratioclass();
                Convert_balancetypeperiodmapping();
                Convert_grouping();
                Convert_account();
                Convert_viewcolumns();
                Convert_workpaperreferencetext();
                Convert_mapaccountgrouping();
                Convert_balanceinfo();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// DoNotProcess
        /// </summary>
        /// <param name="strTable">table name</param>
        /// <returns>true if processing is not required; false if processing is required</returns>
        /// <remarks>List of tables that do not need processing.</remarks>
        private bool DoNotProcess(string strTable)
        {
            // When a list is set, it replaces the built-in names. The lookup lowercases the table
            // name, so the entries must be lower case.
            if (m_ListDoNotConvert != null)
            {
                if (m_ListDoNotConvert.Contains(strTable.ToLower()))
                {
                    return true;
                }
            }
            else
            {
                // With no list, these four tables are always skipped, whatever their case.
                if (string.Compare(strTable, "TrialBalance", true) == 0)
                {
                    return true;
                }
                if (string.Compare(strTable, "luVendorType", true) == 0)
                {
                    return true;
                }
                if (string.Compare(strTable, "ClientBalance", true) == 0)
                {
                    return true;
                }
                if (string.Compare(strTable, "OtherBalance", true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ColumnExists
        /// </summary>
        /// <param name="Table">database table object</param>
        /// <param name="ColumnName">column name</param>
        /// <returns>true if column exists in table; false if column does not exists in table.</returns>
        private bool ColumnExists(DataTable Table, string ColumnName)
        {
            bool Exists = false;

            foreach (DataColumn Col in Table.Columns)
            {
                // The comparison is exact and case-sensitive.
                if (Col.ColumnName == ColumnName)
                {
                    Exists = true;
                    break;
                }
            }

            return Exists;
        }

        /// <summary>
        /// GetColumnsUID
        /// </summary>
        /// <remarks>Get all column UIDs from access table Columns and propagate private member ListColumnsUID.
        /// ListColumnsUID will be used for trial balance record inconsistency checking purpose.</remarks>
        private void GetColumnsUID()
        {
            if (m_AccessDAL == null)
            {
                throw new System.Exception("ERROR GetColumnsUID: Require Access object does not exists.");
            }

            try
            {
                DataTable dtTable = m_AccessDAL.GetTable("Columns", "UID");

                m_ListColumnsUID = null;
                m_ListColumnsUID = new List<int>();

                foreach (DataRow dr in dtTable.Rows)
                {
                    // The UID is read through a 16-bit conversion, as are the other integer fields
                    // in this class.
                    m_ListColumnsUID.Add((int)GaldalinConvert.ToInt16(dr["UID"].ToString()));
                }

            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR GetColumnsUID: " + ex.Message);
            }
        }

        /// <summary>
        /// InsertConsolidatedTBIntoBalanceMapping
        /// </summary>
        /// <remarks>This function is used to create Prior Period column and add link from prior period to balance mapping
        /// for each imported trial balance from consolidated trial balance.
        /// This function is for consolidated trial balance only.
        /// </remarks>
        private void InsertConsolidatedTBIntoBalanceMapping()
        {
            if (m_iTrialBalanceType != (int)TrialBalanceType.Consolidated)
                return;

            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR InsertConsolidatedTBIntoBalanceMapping: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                if (m_ListConsolidatedTBs == null)
                    m_ListConsolidatedTBs = new List<int>();

                if (m_ListIgnoreColumnID == null)
                    m_ListIgnoreColumnID = new List<int>();

                string sAbbrev;
                string sName;
                string sFormula;
                int UID;
                int Type;
                int iBalType;
                int iLinkID;
                int iCurrentColID;

                // These are the columns that stand for whole source trial balances (Type 2, UID
                // 10000 and up). Their UID becomes both the prior-period ID and the period ID, so
                // later columns can link to them through CurrentColID.
                DataTable dtTable = m_AccessDAL.GetTable("Columns", "Type = 2 AND UID > 9999", "UID");
                foreach (DataRow dr in dtTable.Rows)
                {
                    iBalType = -1;
                    iLinkID = -1;
                    iCurrentColID = -1;

                    UID = GaldalinConvert.ToInt16(dr["UID"].ToString());
                    Type = GaldalinConvert.ToInt16(dr["Type"].ToString());
                    sName = string.Empty;
                    sAbbrev = string.Empty;

                    if (dr["Name"].ToString() != string.Empty)
                    {
                        sName = dr["Name"].ToString();
                        sName = sName.Replace("'", "''");
                    }

                    if (dr["Abbrev"].ToString() != string.Empty)
                    {
                        sAbbrev = dr["Abbrev"].ToString();
                        sAbbrev = sAbbrev.Replace("'", "''");
                    }

                    if (Type == (int)AccessColumnType.ConsolidatedOnlyTB)
                    {
                        iBalType = (int)BalTypePerPerMapping.BalType_ConsolidatedTB;
                        iLinkID = UID;
                        m_AdminDAL.InsertPriorPeriod(m_iTrialBalanceIntID, iLinkID, sName, sAbbrev, m_CurrentDT, m_strLocalBin);
                        m_AdminDAL.InsertPeriod(m_iTrialBalanceIntID, iLinkID, iLinkID, m_CurrentDT, m_strLocalBin);
                        // This records that the source trial balance has its own prior period.
                        // Convert_balancetypeperiodmapping uses this list to decide which
                        // consolidated columns to keep.
                        m_ListConsolidatedTBs.Add(iLinkID);
                    }
                    else if (Type == (int)AccessColumnType.ConsolidatedOnlyForumla)
                    {
                        // A formula column here has no link ID, and its derived-from column goes
                        // into the second argument instead.
                        iBalType = (int)BalTypePerPerMapping.BalType_Forumla;
                        iLinkID = -1;

                        if (dr["CurrentColID"].ToString() != string.Empty)
                        {
                            iCurrentColID = GaldalinConvert.ToInt16(dr["CurrentColID"].ToString());
                        }
                    }

                    if (iBalType != -1)
                    {
                        sFormula = string.Empty;
                        if (dr["Formula"].ToString() != string.Empty)
                        {
                            sFormula = dr["Formula"].ToString();
                        }
                        
                        m_AdminDAL.InsertBalanceTypePeriodMapping(m_iTrialBalanceIntID, UID, iCurrentColID, iBalType, sName, sAbbrev, sFormula, iLinkID, m_CurrentDT, m_strLocalBin);
                    }
                }

            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR InsertConsolidatedTBIntoBalanceMapping: " + ex.Message);
            }
        }

        #region PUBLIC FUNCTIONS
        /// <summary>
        /// ConvertToSQL
        /// </summary>
        /// <remarks>
        /// This is the entry function to start conversion of trial balance.
        /// This function gets a list of table names to process from the conversion log
        /// and uses reflection to call each function to process each table in the log.
        /// </remarks>
        public virtual void ConvertToSQL()
        {
            if (m_AdminDAL == null)
            {
                throw new NullReferenceException("ERROR ConvertToSQL: Require SQL DAL object does not exists.");
            }

            try
            {
                DataTable dtTable = m_AdminDAL.GetTrialBalanceTables();
                // A non-empty list means the conversion log names the tables to convert. Only
                // those tables are processed, in the order of the rows.
                if (dtTable.Rows.Count > 0)
                {
                    // This runs before any table, because several conversions branch on
                    // m_iTrialBalanceType.
                    Convert_TBType();
                    string tableName;
                    System.Reflection.MethodInfo oInfo = null;
                    object[] oParameters = null;

                    for (int rowIndex = 0; rowIndex < dtTable.Rows.Count; rowIndex++)
                    {
                        // Column 1 of each log row holds the table name.
                        tableName = dtTable.Rows[rowIndex][1].ToString();

                        if (!DoNotProcess(tableName))
                        {
                            // "CommonBalance" has no method of its own and is routed to the
                            // balance conversion.
                            if (tableName == "CommonBalance")
                                Convert_balanceinfo();
                            else
                            {
                                oInfo = null;
                                // The method name is "Convert_" followed by the table name in
                                // lower case, for example "Account" becomes Convert_account. It
                                // must be a non-public instance method declared on Conversion. A
                                // table with no matching method is skipped without error.
                                oInfo = typeof(Conversion).GetMethod("Convert_" + tableName.ToLower(), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                                if (oInfo != null)
                                {
                                    oParameters = null;
                                    oInfo.Invoke(this, oParameters);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No info about tables that are processed for a trial balance then
                    // Assume this is a new trial balance and proceed to processed all tables and columns found in Access
                    DefaultConvertToSQL();
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                string msg = ex.Message;
                // Reflection wraps errors from invoked methods, so the inner message is appended
                // to keep the real cause.
                if (ex.InnerException != null)
                {
                    msg = msg + " " + ex.InnerException.Message;
                }
                throw new System.Exception("ConvertToSQL: " + msg);
            }
        }
        #endregion

        #region PROTECTED FUNCTIONS
        /// <summary>
        /// ProcessConvertUsingTempTable
        /// </summary>
        /// <param name="strAccessTable">Access table name</param>
        /// <param name="strSQLTable">SQL database table name</param>
        /// <param name="strColumns">Column name</param>
        /// <remarks>Create a temporary table in SQL database for single column SQL table.
        /// To create a copy of table that exists in Access database to SQL database.
        /// Single column SQL table does not have a pattern like all other SQL database tables.  Therefore, we need to
        /// firstly create a table that has data integration pattern and save data from Access table ot the integration table
        /// and then we can bulk insert data from the integration table to single column SQL table.
        /// </remarks>
        protected void ProcessConvertUsingTempTable(string strAccessTable, string strSQLTable, string strColumns)
        {
            try
            {
                // Get full Access temporary table name for integration
                string strFullAccessTableName = strSQLTable;
                strFullAccessTableName += Convert.ToString(m_iTrialBalanceIntID);

                // Get Access table from Access database
                DataTable dtTable = m_AccessDAL.GetTable(strAccessTable, 300);

                // Bulk insert data to SQL database with integration pattern
                m_AdminDAL.BulkInsertFromDataTable(dtTable, strFullAccessTableName, strColumns);

                // Insert trial balance integration ID to SQL integration table and also insert data to SQL single column table
                m_AdminDAL.InsertSET_TempTable(strSQLTable, m_iTrialBalanceIntID, strFullAccessTableName, m_CurrentDT, m_strLocalBin);

                // Drop the integration table in SQL database
                m_AdminDAL.DropTempTable(strFullAccessTableName);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR ProcessConvertUsingTempTable: " + ex.Message);
            }
        }

        /// <summary>
        /// ProcessConvertUsingTempTable
        /// </summary>
        /// <param name="oAccessTable">Access database table object</param>
        /// <param name="strSQLTable">SQL table name</param>
        /// <param name="strColumns">Column name</param>
        /// <remarks>Create a temporary table in SQL database for single column SQL table.
        /// To create a copy of table that exists in Access database to SQL database.
        /// Single column SQL table does not have a pattern like all other SQL database tables.  Therefore, we need to
        /// firstly create a table that has data integration pattern and save data from Access table ot the integration table
        /// and then we can bulk insert data from the integration table to single column SQL table.
        /// 
        /// This function is used if the Access table has been processed and exists in memory.
        /// </remarks>
        protected void ProcessConvertUsingTempTable(DataTable oAccessTable, string strSQLTable, string strColumns)
        {
            try
            {
                // Get full Access temporary table name for integration
                string strFullAccessTableName = strSQLTable;
                strFullAccessTableName += Convert.ToString(m_iTrialBalanceIntID);

                // Bulk insert data to SQL database with integration pattern
                m_AdminDAL.BulkInsertFromDataTable(oAccessTable, strFullAccessTableName, strColumns);

                // Insert trial balance integration ID to SQL integration table and also insert data to SQL single column table
                m_AdminDAL.InsertSET_TempTable(strSQLTable, m_iTrialBalanceIntID, strFullAccessTableName, m_CurrentDT, m_strLocalBin);

                // Drop the integration table in SQL database
                m_AdminDAL.DropTempTable(strFullAccessTableName);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR ProcessConvertUsingTempTable: " + ex.Message);
            }
        }

        /// <summary>
        /// ProcessConvertBalanceInfoUsingTempTable
        /// </summary>
        /// <remarks>Create a temporary table in SQL database for Balance info.
        /// To create copy of balance info tables from Access database into temporary tables in SQL database.</remarks>
        private void ProcessConvertBalanceInfoUsingTempTable()
        {
            try
            {
                // "Balance" table
                // Get full Access temporary table name for integration
                string strFullAccessTableName = "Balance";
                strFullAccessTableName += Convert.ToString(m_iTrialBalanceIntID);

                // Column definition for "Balance"
                string strColumns = "AccountID INT, Balance Float, ColumnID INT";

                // Get Access table from Access database
                DataTable dtTable = m_AccessDAL.GetTable("Balance");

                // Bulk insert data to SQL database with integration pattern
                m_AdminDAL.BulkInsertFromDataTable(dtTable, strFullAccessTableName, strColumns);

                // "Columns" table
                // Get full Access temporary table name for integration
                string strColumnsTblName = "Columns";
                strColumnsTblName += Convert.ToString(m_iTrialBalanceIntID);

                // Column definition for "Columns"
                strColumns = string.Empty;
                // These definitions must match the columns of the Access "Columns" table that is
                // bulk inserted.
                strColumns = "UID INT, Name VARCHAR(128), Abbrev VARCHAR(32), Type INT, CurrentColID INT, Formula VARCHAR(255), ";
                strColumns = strColumns + "Sequence INT, bNoDelete BIT, FormatID INT, iInterim INT, bLocked BIT";

                // Get Access table from Access database
                dtTable = null;
                dtTable = m_AccessDAL.GetTable("Columns");

                // Bulk insert data to SQL database with integration pattern
                m_AdminDAL.BulkInsertFromDataTable(dtTable, strColumnsTblName, strColumns);

                // Insert data from temporary tables Balance & Columns to SQL single tables CommonBalance and Columns where
                // CommonBalance will be used to check if balance has been imported or not.
                if (m_iTrialBalanceType == (int)TrialBalanceType.Consolidated)
                {
                    m_AdminDAL.InsertConsolidatedBalance(m_iTrialBalanceIntID, strFullAccessTableName, strColumnsTblName, m_CurrentDT, m_strLocalBin);
                }
                else
                {
                    m_AdminDAL.InsertBalance(m_iTrialBalanceIntID, strFullAccessTableName, strColumnsTblName, m_CurrentDT, m_strLocalBin);
                }

                // Drop temporary tables
                m_AdminDAL.DropTempTable(strFullAccessTableName);
                m_AdminDAL.DropTempTable(strColumnsTblName);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR ProcessConvertBalanceInfoUsingTempTable: " + ex.Message);
            }
        }
        #endregion

        #region CONVERT FUNCTIONS

        /// <summary>
        /// Convert_TBType
        /// </summary>
        /// <remarks>Get trial balance type from Access database and insert type to this trial balance in SQL database.</remarks>
        protected void Convert_TBType()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_TBType: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                // Later steps branch on this value, so it must be set before them.
                m_iTrialBalanceType = m_AccessDAL.GetTBType();
                m_AdminDAL.InsertTrialBalanceType(m_iTrialBalanceIntID, m_iTrialBalanceType);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_TBType: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_priorperiod
        /// </summary>
        /// <remarks>Insert prior period that has period ID 1 into SQL database.</remarks>
        protected void Convert_priorperiod()
        {
            if (m_AdminDAL == null)
            {
                throw new System.NullReferenceException("ERROR Convert_priorperiod: Require SQL DAL object does not exists.");
            }

            try
            {
                // This uses the overload with no ID, which inserts the default prior period.
                m_AdminDAL.InsertPriorPeriod(m_iTrialBalanceIntID, m_CurrentDT, m_strLocalBin);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_priorperiod: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_writeupyearbeginningbalance
        /// </summary>
        /// <remarks>Insert year beginning balance for Write Up accounts into SQL database.</remarks>
        protected void Convert_writeupyearbeginningbalance()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_writeupyearbeginningbalance: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                // Older files may not have this table, and then nothing is inserted.
                if (m_AccessDAL.IsTableExists("WUYRBEG") == true)
                {
                    string strColumns = "AccountID INT, Balance Float";
                    this.ProcessConvertUsingTempTable("WUYRBEG", "WriteUpYearBeginningBalance", strColumns);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_writeupyearbeginningbalance: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_accounttype
        /// </summary>
        /// <remarks>Convert table AccType from Access database into SQL database.  AccType is converted to AccountType in SQL database.</remarks>
        protected void Convert_accounttype()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_accounttype: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                DataTable dtTable = m_AccessDAL.GetTable("AccType");

                // Type IDs are numbered 1, 2, 3 and so on in the order the rows are read.
                // Convert_accountclass finds them again by name through GetAccountType.
                int iType = 1;
                string sDescription;
                foreach (DataRow dr in dtTable.Rows)
                {
                    sDescription = string.Empty;
                    if (dr["Description"].ToString() != string.Empty)
                    {
                        sDescription = dr["Description"].ToString();
                        // Single quotes are doubled for the SQL text built later. The same is done
                        // to other names below.
                        sDescription = sDescription.Replace("'", "''");
                    }

                    m_AdminDAL.InsertAccountType(m_iTrialBalanceIntID, iType, dr["Name"].ToString(), sDescription, m_CurrentDT, m_strLocalBin);

                    iType++;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_accounttype: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_accountclass
        /// </summary>
        /// <remarks>Convert table AccClass from Access database into SQL database.</remarks>
        protected void Convert_accountclass()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_accountclass: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                DataTable dtTable = m_AccessDAL.GetTable("AccClass");
                int iSequence;
                string sName;

                foreach (DataRow dr in dtTable.Rows)
                {
                    iSequence = 0;
                    sName = string.Empty;

                    if (dr["Sequence"].ToString() != string.Empty)
                    {
                        iSequence = GaldalinConvert.ToInt16(dr["Sequence"].ToString());
                    }

                    if (dr["Name"].ToString() != string.Empty)
                    {
                        sName = dr["Name"].ToString();
                        sName = sName.Replace("'", "''");
                    }

                    // The class's Type column holds an account type name, which becomes its SQL ID
                    // here. Convert_accounttype must therefore have run first.
                    m_AdminDAL.InsertAccountClass(m_iTrialBalanceIntID, (int)GaldalinConvert.ToInt16(dr["UID"].ToString()),
                                    m_AdminDAL.GetAccountType(m_iTrialBalanceIntID, dr["Type"].ToString(), m_strLocalBin),
                                    dr["Abbrev"].ToString(), sName, iSequence, m_CurrentDT, m_strLocalBin);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_accountclass: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_account
        /// </summary>
        /// <remarks>Convert table AccountDetail from Access database into SQL database.</remarks>
        protected void Convert_account()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_account: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                string strColumns = "UID INT, Account VARCHAR(64), Description VARCHAR(255), Inactive BIT, ";
                strColumns = strColumns + "Rounding INT, bDelete BIT, XBRL BIT, RetEarn BIT";

                this.ProcessConvertUsingTempTable("AccountDetail", "Account", strColumns);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_account: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_mapaccountgrouping
        /// </summary>
        /// <remarks>Convert table AccountLinks from Access database into SQL database.  AccountLinks is converted to MapAccountGrouping in SQL database.</remarks>
        protected void Convert_mapaccountgrouping()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_mapaccountgrouping: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                this.ProcessConvertUsingTempTable("AccountLinks", "MapAccountGrouping", "AccountID INT, GroupingID INT");
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_mapaccountgrouping: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_balanceinfo
        /// </summary>
        /// <remarks>Convert balance info from Access database into SQL database.</remarks>
        protected void Convert_balanceinfo()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_balanceinfo: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                DataTable dtTable = m_AccessDAL.GetTable("Balance", 600);

                // With no Access balances, zero balances are written for every account already
                // converted, so that each account has a balance row.
                if (dtTable.Rows.Count > 0)
                {
                    this.ProcessConvertBalanceInfoUsingTempTable();
                }
                else
                {
                    // Required all accounts must have balance values.
                    m_AdminDAL.InsertZeroBalanceForAccount(m_iTrialBalanceIntID, m_strLocalBin);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_balanceinfo: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_viewcolumns
        /// </summary>
        /// <remarks>
        /// Convert table LinkCols from Access database into SQL database.  LinkCols will be converted to ViewColumns in SQL database.
        /// </remarks>
        protected void Convert_viewcolumns()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_viewcolumns: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                int iViewID = 0;
                // If it is a consolidated trial balance and the column is a consolidated column and the trial balance that this column
                // is consolidated from is not loaded, we skip this column from being linked to consolidated view
                // since we do not wish to have any empty prior period columns auto-created in the consolidated trial balance.
                if (m_iTrialBalanceType == (int)TrialBalanceType.Consolidated)
                {
                    DataTable dtTable = m_AccessDAL.GetTable("ColumnLinks", "ColumnID");

                    // In order to skip consolidated column that links to a consolidated TB that is not loaded, a check is needed.
                    if (m_ListIgnoreColumnID != null)
                    {
                        int colID = -1;

                        foreach (DataRow dr in dtTable.Rows)
                        {
                            iViewID = (int)GaldalinConvert.ToInt16(dr["ViewID"].ToString());

                            // View 9999 is never linked.
                            if (iViewID != 9999)
                            {
                                colID = -1;
                                colID = GaldalinConvert.ToInt16(dr["ColumnID"].ToString());
                                if (!m_ListIgnoreColumnID.Contains(colID))
                                {
                                    m_AdminDAL.InsertViewColumns(m_iTrialBalanceIntID, iViewID,
                                                    colID,
                                                    (int)GaldalinConvert.ToInt16(dr["Sequence"].ToString()),
                                                    m_CurrentDT, m_strLocalBin);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (DataRow dr in dtTable.Rows)
                        {
                            iViewID = (int)GaldalinConvert.ToInt16(dr["ViewID"].ToString());

                            if (iViewID != 9999)
                            {
                                m_AdminDAL.InsertViewColumns(m_iTrialBalanceIntID, iViewID,
                                                (int)GaldalinConvert.ToInt16(dr["ColumnID"].ToString()),
                                                (int)GaldalinConvert.ToInt16(dr["Sequence"].ToString()),
                                                m_CurrentDT, m_strLocalBin);
                            }
                        }
                    }
                }
                else
                {
                    // Trial balances that are not consolidated copy the links in bulk with no
                    // filtering.
                    this.ProcessConvertUsingTempTable("ColumnLinks", "ViewColumns", "ViewID INT, ColumnID INT, Sequence INT");
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_viewcolumns: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_balancetypeperiodmapping
        /// </summary>
        /// <remarks>Convert Columns table from Access database to SQL database.  Columns is converted to Columns, PriorPeriod and BalanceTypePeriodMapping in SQL database.</remarks>
        protected void Convert_balancetypeperiodmapping()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_balancetypeperiodmapping: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                // GetColumnsUID
                this.GetColumnsUID();

                // Create prior period columns and add links from these columns to balance type period mapping
                // only for consolidated trial balance
                this.InsertConsolidatedTBIntoBalanceMapping();

                //======================================================
                // IMPORT MAPPING of BALANCE TYPE to PERIODS
                //======================================================
                DataTable dtTable;
                // This filter is the exact complement of the one in
                // InsertConsolidatedTBIntoBalanceMapping ("Type = 2 AND UID > 9999"). UID is an
                // integer, so UID > 9999 and UID < 10000 split the rows, and no column is mapped
                // twice or missed.
                if (m_iTrialBalanceType == (int)TrialBalanceType.Consolidated)
                {
                    // Get all columns with exceptional rule for consolidated TB
                    dtTable = m_AccessDAL.GetTable("Columns", "Type <> 2 OR UID < 10000", "UID");
                }
                else
                {
                    dtTable = m_AccessDAL.GetTable("Columns", "UID");
                }

                int iColUID;
                int iBalType;
                string sName;
                string sFormula;
                string sAbbrev;
                int iCurrentColID;
                int iLinkID;

                int iColPriorPeriodID = 0;
                int iSequenceCount = 0;
                int iOldColID = 0;
                int iIgnoredColID = 0;
                int iTotalBalance8UID = 0;

                int iID;
                bool bResult = true;
                foreach (DataRow dr in dtTable.Rows)
                {
                    iCurrentColID = -1;
                    iBalType = -1;
                    iLinkID = -1;
                    iID = -1;

                    iColUID = GaldalinConvert.ToInt16(dr["UID"].ToString());
                    sName = string.Empty;
                    sAbbrev = string.Empty;

                    if (dr["Name"].ToString() != string.Empty)
                    {
                        sName = dr["Name"].ToString();
                        sName = sName.Replace("'", "''");
                    }

                    if (dr["Abbrev"].ToString() != string.Empty)
                    {
                        sAbbrev = dr["Abbrev"].ToString();
                        sAbbrev = sAbbrev.Replace("'", "''");
                    }

                    if (dr["CurrentColID"].ToString() != string.Empty)
                    {
                        iCurrentColID = GaldalinConvert.ToInt16(dr["CurrentColID"].ToString());
                    }

                    // UIDs 29 or lower are the fixed columns, and their balance type is the UID
                    // itself. Columns 22 to 26 and the one named "Total Balance8" are never
                    // mapped, and the latter's UID is only remembered here.
                    if (iColUID <= 29)
                    {
                        if (iColUID < 22 || iColUID > 26)
                        {
                            if (sName != "Total Balance8")
                            {
                                // In a consolidated trial balance, fixed column 21 is stored as
                                // balance type 18 with ID 1, not as itself.
                                if (m_iTrialBalanceType == (int)TrialBalanceType.Consolidated && iColUID == 21)
                                {
                                    iBalType = 18;
                                    iColUID = 18;
                                    iID = 1;
                                }
                                else
                                {
                                    iBalType = iColUID;
                                    iID = 0;
                                }
                            }
                            else
                            {
                                iTotalBalance8UID = iColUID;
                            }
                        }
                    }
                    else
                    {
                        // Columns derived from fixed columns 21 to 26, or from the "Total
                        // Balance8" column, get no mapping row of their own. iTotalBalance8UID
                        // stays 0 until that column is seen, and the iCurrentColID > 0 guard keeps
                        // that 0 from matching.
                        if (iCurrentColID > 0
                            && ((iCurrentColID > 20 && iCurrentColID < 27) || iCurrentColID == iTotalBalance8UID))
                            continue;
                        
                        int iType = GaldalinConvert.ToInt16(dr["Type"].ToString());
                        
                        if (dr["Sequence"].ToString() != string.Empty)
                        {
                            iID = (int)GaldalinConvert.ToInt16(dr["Sequence"].ToString());
                        }

                        if (m_iTrialBalanceType == (int)TrialBalanceType.Consolidated)
                        {
                            if (iType == (int)AccessColumnType.ConsolidatedOnlyColumn)
                            {
                                if (iCurrentColID >= 10000)
                                {
                                    if (m_ListConsolidatedTBs == null)
                                    {
                                        // Columns added to m_ListIgnoreColumnID are left out of
                                        // ViewColumns by Convert_viewcolumns, so that method must
                                        // run after this one.
                                        m_ListIgnoreColumnID.Add(iColUID);
                                        continue;
                                    }

                                    // This runs once for each new source trial balance. The first
                                    // column seen for a source decides whether that source was
                                    // loaded; it is loaded when its UID is in
                                    // m_ListConsolidatedTBs. Later columns with the same
                                    // CurrentColID follow that decision. iOldColID holds the last
                                    // loaded source and iIgnoredColID the last rejected one.
                                    if (iOldColID != iCurrentColID)
                                    {
                                        if (iIgnoredColID == iCurrentColID)
                                        {
                                            m_ListIgnoreColumnID.Add(iColUID);
                                            continue;
                                        }
                                        else
                                        {
                                            iIgnoredColID = iCurrentColID;

                                            if (m_ListConsolidatedTBs.Contains(iCurrentColID) == true)
                                            {
                                                iOldColID = iCurrentColID;
                                                iIgnoredColID = 0;
                                            }

                                            if (iIgnoredColID == iCurrentColID)
                                            {
                                                m_ListIgnoreColumnID.Add(iColUID);
                                                continue;
                                            }
                                        }
                                    }

                                    // Each new source trial balance moves the ID block up by 36.
                                    // iColPriorPeriodID only changes once a source has been
                                    // accepted.
                                    if (iColPriorPeriodID == 0)
                                    {
                                        iColPriorPeriodID = iCurrentColID;
                                    }
                                    else if (iColPriorPeriodID != iCurrentColID)
                                    {
                                        iColPriorPeriodID = iCurrentColID;
                                        iSequenceCount += 36;
                                    }

                                    iBalType = 3;
                                    iLinkID = iCurrentColID;

                                    // The ID is a synthetic prior-period ID. For example, a first
                                    // source with Sequence 3 gives 11000 + 3 + 0 = 11003, and the
                                    // next source with Sequence 3 gives 11000 + 3 + 36 = 11039.
                                    iID = 11000 + GaldalinConvert.ToInt16(dr["Sequence"].ToString()) + iSequenceCount;

                                    //=========================================================================================
                                    // Create a prior period for consolidated trial balance type period mapping if it does not 
                                    // exist
                                    //=========================================================================================
                                    m_AdminDAL.InsertPriorPeriod(m_iTrialBalanceIntID, iID, sName, sAbbrev, m_CurrentDT, m_strLocalBin);
                                    m_AdminDAL.InsertPeriod(m_iTrialBalanceIntID, iID, iID, m_CurrentDT, m_strLocalBin);
                                }
                                else
                                {
                                    iBalType = iCurrentColID;
                                }
                                //======================== END ==============================
                            }
                            else if (iType == (int)AccessColumnType.ConsolidatedOnlyTB)
                            {
                                // Consolidated trial balance must belong to consolidated trial balance column type
                                iBalType = (int)BalTypePerPerMapping.BalType_ConsolidatedTB;
                                iID = iColUID;
    
                                //=========================================================================================
                                // Create a prior period for consolidated trial balance type period mapping if it does not 
                                // exist
                                //=========================================================================================
                                m_AdminDAL.InsertPriorPeriod(m_iTrialBalanceIntID, iID, sName, sAbbrev, m_CurrentDT, m_strLocalBin);
                                m_AdminDAL.InsertPeriod(m_iTrialBalanceIntID, iID, iID, m_CurrentDT, m_strLocalBin);
                                //======================== END ==============================
                            }
                        }
                        else
                        {
                            if (iType == (int)AccessColumnType.ConsolidatedOnlyColumn)
                            {
                                // Also consolidated column might also happen in a single trial balance
                                iBalType = iCurrentColID;
                            }
                        }

                        // Type 4 columns map to balance type 101 with no period ID, and this
                        // overrides any value set above.
                        if (iType == 4)
                        {
                            iBalType = 101;
                            iID = -1;
                        }
                        else if (iType == (int)AccessColumnType.ConsolidatedOnlyForumla)
                        {
                            iBalType = (int)BalTypePerPerMapping.BalType_Forumla;
                            iID = -1;
                            iLinkID = iCurrentColID;
                        }
                    }

                    if (iBalType != -1)
                    { 
                        sFormula = string.Empty;
                        if (dr["Formula"].ToString() != string.Empty)
                        {
                            sFormula = dr["Formula"].ToString();
                        }

                        bResult = true;

                        // A row whose link target is missing from the Access Columns table is
                        // dropped instead of being inserted with a dangling link. Rows with
                        // iLinkID = -1 are always inserted.
                        if (iLinkID != -1 && m_ListColumnsUID != null)
                        {
                            if (m_ListColumnsUID.Contains(iLinkID) == false)
                            {
                                bResult = false;
                            }
                        }

                        if (bResult == true)
                        {
                            m_AdminDAL.InsertBalanceTypePeriodMapping(m_iTrialBalanceIntID,
                                                                    iColUID, iLinkID, // iLinked column ID is the ID of the column this column links to
                                                                    iBalType, sName, sAbbrev,
                                                                    sFormula, iID, m_CurrentDT, m_strLocalBin);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_balancetypeperiodmapping: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_rptleadsheetformat
        /// </summary>
        /// <remarks>Convert table LeadsheetFormat from Access database into SQL database.  LeadsheetFormat will be converted to RptLeadSheetFormat in SQL database.</remarks>
        protected void Convert_rptleadsheetformat()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_rptleadsheetformat: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                DataTable dtTable = m_AccessDAL.GetTable("LeadsheetFormat", "UID");

                int iLinkBalType;
                int iBalType;

                string sName = string.Empty;
                string sFormula = string.Empty;
                string sAbbrev = string.Empty;

                int iColUID;
                int iCurrentColID;

                int iOldColID = 0;
                int iSequenceCount = 0;

                int iID;
                int iSequence;

                int iReportListID = 0;

                foreach (DataRow dr in dtTable.Rows)
                {
                    iCurrentColID = 0;
                    iBalType = -1;
                    iLinkBalType = -1;
                    iID = -1;
                    iSequence = -1;
                    iReportListID = 0;

                    iColUID = (int)GaldalinConvert.ToInt16(dr["UID"].ToString());

                    if (dr["CurrentColID"].ToString() != string.Empty)
                    {
                        iCurrentColID = GaldalinConvert.ToInt16(dr["CurrentColID"].ToString());
                    }

                    if (dr["ReportListID"].ToString() != string.Empty)
                    {
                        iReportListID = GaldalinConvert.ToInt16(dr["ReportListID"].ToString());
                    }

                    // In a single trial balance, lead sheet columns 1 and 2 are left out.
                    if (!(m_iTrialBalanceType == (int)TrialBalanceType.Standard && (iColUID == 1 || iColUID == 2)))
                    {
                        int iColBalType = (int)GaldalinConvert.ToInt16(dr["Type"].ToString());

                        if (dr["Sequence"].ToString() != string.Empty)
                        {
                            iID = (int)GaldalinConvert.ToInt16(dr["Sequence"].ToString());
                            iSequence = (int)GaldalinConvert.ToInt16(dr["Sequence"].ToString());
                        }

                        if (iColUID <= 29)
                        {
                            // This range is 21 to 26, one wider than the 22 to 26 used in
                            // Convert_balancetypeperiodmapping, so column 21 is also dropped here.
                            if (iColUID < 21 || iColUID > 26)
                            {
                                iBalType = iColUID;
                                iID = 0;
                            }
                        }
                        else
                        {
                            if (m_iTrialBalanceType == (int)TrialBalanceType.Consolidated)
                            {
                                if (iColBalType == (int)AccessColumnType.ConsolidatedOnlyColumn)
                                {
                                    // The blocks of 36 work as in
                                    // Convert_balancetypeperiodmapping. Here, however, every
                                    // source counts, with no check that the source was loaded.
                                    if (iCurrentColID >= 10000)
                                    {
                                        if (iOldColID == 0)
                                        {
                                            iOldColID = iCurrentColID;
                                        }
                                        else if (iOldColID != iCurrentColID)
                                        {
                                            iOldColID = iCurrentColID;
                                            iSequenceCount += 36;
                                        }

                                        iBalType = 3;
                                        iLinkBalType = iCurrentColID;

                                        iID = 11000 + GaldalinConvert.ToInt16(dr["Sequence"].ToString()) + iSequenceCount;
                                    }
                                    else
                                    {
                                        iBalType = iCurrentColID;
                                    }
                                }
                                else if (iColBalType == (int)AccessColumnType.ConsolidatedOnlyTB)
                                {
                                    // Consolidated trial balance must belong to consolidated trial balance column type
                                    iBalType = (int)BalTypePerPerMapping.BalType_ConsolidatedTB;
                                    iID = iColUID;
                                }
                            }
                            else
                            {
                                if (iColBalType == (int)AccessColumnType.ConsolidatedOnlyColumn)
                                {
                                    // Also consolidated column might also happen in a single trial balance
                                    iBalType = iCurrentColID;
                                }
                            }

                            // Type 4 maps to 101 with no ID. Formula columns keep their Sequence
                            // as the ID.
                            if (iColBalType == 4)
                            {
                                iBalType = 101;
                                iID = -1;
                            }
                            else if (iColBalType == (int)AccessColumnType.ConsolidatedOnlyForumla)
                            {
                                iBalType = (int)BalTypePerPerMapping.BalType_Forumla;
                            }
                        }

                        if (iBalType != -1)
                        {
                            sFormula = string.Empty;
                            sName = string.Empty;
                            sAbbrev = string.Empty;

                            if (dr["Formula"].ToString() != string.Empty)
                            {
                                sFormula = dr["Formula"].ToString();
                            }

                            if (dr["Name"].ToString() != string.Empty)
                            {
                                sName = dr["Name"].ToString();
                                sName = sName.Replace("'", "''");
                            }

                            if (dr["Abbrev"].ToString() != string.Empty)
                            {
                                sAbbrev = dr["Abbrev"].ToString();
                                sAbbrev = sAbbrev.Replace("'", "''");
                            }

                            m_AdminDAL.InsertRptLeadSheetFormat(m_iTrialBalanceIntID, iColUID, iLinkBalType,
                                                    iBalType, iID, sName, sAbbrev, sFormula,
                                                    iSequence,
                                                    dr["bNoDelete"].ToString(),
                                                    (int)GaldalinConvert.ToInt16(dr["FormatID"].ToString()), dr["bLocked"].ToString(), iReportListID,
                                                    dr["ShowDetail"].ToString(),
                                                    m_CurrentDT, m_strLocalBin);

                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_rptleadsheetformat: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_trialbalancelinkformula
        /// </summary>
        /// <remarks>
        /// Convert table TBFunc from Access database into SQL database.  TBFunc will be converted to TrialBalanceLinkFormula in SQL database.
        /// </remarks>
        protected void Convert_trialbalancelinkformula()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_trialbalancelinkformula: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                // The formula text has no length limit.
                string strColumns = "UID INT, Name VARCHAR(50), Description VARCHAR(50), Formula VARCHAR(MAX)";
                this.ProcessConvertUsingTempTable("TBFunc", "TrialBalanceLinkFormula", strColumns);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_trialbalancelinkformula: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_period
        /// </summary>
        /// <remarks>Insert set period data for each imported trial balance in SQL database.</remarks>
        protected void Convert_period()
        {
            if (m_AdminDAL == null)
            {
                throw new System.NullReferenceException("ERROR Convert_period: Require SQL DAL object does not exists.");
            }

            try
            {
                // This inserts the period set for the trial balance as one call, with no input
                // from Access.
                m_AdminDAL.InsertSET_Period(m_iTrialBalanceIntID, m_CurrentDT, m_strLocalBin);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_period: " + ex.Message);
            }
        }
        
        /// <summary>
        /// Convert_grouping
        /// </summary>
        /// <remarks>Convert table Grouping from Access database into SQL database.</remarks>
        protected void Convert_grouping()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_grouping: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                string strColumns = "UID INT, RootID1 VARCHAR(32), RootID2 VARCHAR(32), Name VARCHAR(255), grpLevel INT, GroupingListID INT, ";
                strColumns = strColumns + "Sequence INT, bNoModify BIT, RatioClassID INT, AccClassID INT, bFS BIT, bFSLineItem BIT, iVendor INT, ";
                strColumns = strColumns + "bDetail BIT, bOverride BIT, SubGroupLength INT, iProperty INT, TaxPage INT, TaxLine INT, WPRef VARCHAR(255), ";
                strColumns = strColumns + "XBRL INT, OptionCode VARCHAR(3)";

                this.ProcessConvertUsingTempTable("Grouping", "Grouping", strColumns);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_grouping: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_groupinglist
        /// </summary>
        /// <remarks>Convert table GroupingList from Access database into SQL database.</remarks>
        protected void Convert_groupinglist()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_groupinglist: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                DataTable dtTable = m_AccessDAL.GetTable("GroupingList", 300);

                // Some trial balances may not have these two columns
                if (ColumnExists(dtTable, "iM3Status") == false)
                {
                    DataColumn newColumn = new DataColumn("iM3Status");
                    dtTable.Columns.Add(newColumn);
                }

                if (ColumnExists(dtTable, "iYear") == false)
                {
                    DataColumn newColumn = new DataColumn("iYear");
                    dtTable.Columns.Add(newColumn);
                }

                int iVendorType;
                int iM3Status;
                int iYear;
                int iTax;
                int iSequence;
                string sName;

                foreach (DataRow dr in dtTable.Rows)
                {
                    iVendorType = -1;
                    iM3Status = 0;
                    iYear = 0;
                    iTax = 0;
                    iSequence = 0;
                    sName = string.Empty;

                    if (dr["VendorTypeID"].ToString() != string.Empty)
                    {
                        iVendorType = GaldalinConvert.ToInt16(dr["VendorTypeID"].ToString());
                    }

                    if (dr["iM3Status"].ToString() != string.Empty)
                    {
                        iM3Status = GaldalinConvert.ToInt16(dr["iM3Status"].ToString());
                    }

                    // iYear is read before iTax, so the vendor type's year is only looked up when
                    // a tax grouping has no year of its own.
                    if (dr["iYear"].ToString() != string.Empty)
                    {
                        iYear = GaldalinConvert.ToInt16(dr["iYear"].ToString());
                    }

                    if (dr["iTax"].ToString() != string.Empty)
                    {
                        iTax = GaldalinConvert.ToInt16(dr["iTax"].ToString());

                        // When VendorTypeID is blank, -1 is passed to the lookup.
                        if (iTax > 0 && iYear == 0)
                        {
                            iYear = m_AccessDAL.GetVendorTypeYear(iVendorType);
                        }
                    }

                    if (dr["Sequence"].ToString() != string.Empty)
                    {
                        iSequence = GaldalinConvert.ToInt16(dr["Sequence"].ToString());
                    }

                    if (dr["GrpName"].ToString() != string.Empty)
                    {
                        sName = dr["GrpName"].ToString();
                        sName = sName.Replace("'", "''");
                    }

                    m_AdminDAL.InsertGroupingList(m_iTrialBalanceIntID, (int)GaldalinConvert.ToInt16(dr["UID"].ToString()), sName,
                                    iTax, iVendorType, dr["Selected"].ToString(), iSequence, iM3Status,
                                    dr["bNoDelete"].ToString(), iYear,
                                    m_CurrentDT, m_strLocalBin);
                }
                 
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_groupinglist: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_journalentrydetail
        /// </summary>
        /// <remarks>Convert table JE_Detail from Access database into SQL database.</remarks>
        protected void Convert_journalentrydetail()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_journalentrydetail: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                DataTable dtBasicTable = m_AccessDAL.GetTable("JE_Detail");
                // Some trial balances may not have this column
                if (ColumnExists(dtBasicTable, "iM3Type") == false)
                {
                    DataColumn newColumn = new DataColumn("iM3Type");
                    dtBasicTable.Columns.Add(newColumn);
                }

                string strColumns = "UID INT, JE_ID INT, AccountID INT, Debit FLOAT, Credit FLOAT, iM3Type INT";
                this.ProcessConvertUsingTempTable(dtBasicTable, "JournalEntryDetail", strColumns);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_journalentrydetail: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_journalentryheader
        /// </summary>
        /// <remarks>Convert table JE_Summary from Access database into SQL database.  JE_Summary will be converted to JournalEntryHeader
        /// in SQL database.</remarks>
        protected void Convert_journalentryheader()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_journalentryheader: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                string strColumns = "UID INT, JE_Num INT, Description VARCHAR(255), Type INT, WP_Ref VARCHAR(32), bRecur BIT, bReverse BIT, bEmptyAmount BIT";
                this.ProcessConvertUsingTempTable("JE_Summary", "JournalEntryHeader", strColumns);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_journalentryheader: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_ratioclass
        /// </summary>
        /// <remarks>Convert table RatioClass from Access database into SQL database.</remarks>
        protected void Convert_ratioclass()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_ratioclass: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                this.ProcessConvertUsingTempTable("RatioClass", "RatioClass", "UID INT, Abbrev VARCHAR(8), Name VARCHAR(64), AccClassID INT");
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_ratioclass: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_viewlist
        /// </summary>
        /// <remarks>Convert table ViewList from Access database into SQL database.  ViewList will be converted to ViewList in SQL database.</remarks>
        protected void Convert_viewlist()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_viewlist: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                this.ProcessConvertUsingTempTable("ViewList", "ViewList", "UID INT, Name VARCHAR(64), bNoDelete BIT");
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_viewlist: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_workpaperreferencetext
        /// </summary>
        /// <remarks>Convert table WPRef_Text from Access database into SQL database.  WPRef_Text will be converted to 
        /// WorkPaperReferenceText in SQL database.
        /// </remarks>
        protected void Convert_workpaperreferencetext()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_workpaperreferencetext: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                string strColumns = "AccountID INT, Note VARCHAR(64), ColumnID INT, WPName VARCHAR(64), WPIndex VARCHAR(8), ScreenTip VARCHAR(50), Type INT, YEDate DATETIME";
                this.ProcessConvertUsingTempTable("WPRef_Text", "WorkPaperReferenceText", strColumns);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_workpaperreferencetext: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_writeupjournalentry
        /// </summary>
        /// <remarks>Convert table WU_Journal from Access database into SQL database.  WU_Journal will be converted to
        /// WriteUpJournalEntry in SQL database.</remarks>
        protected void Convert_writeupjournalentry()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_writeupjournalentry: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                string strColumns = "UID INT, AccountID INT, JournalTypeID INT, Date DATETIME, Number VARCHAR(10), Description VARCHAR(128), WPRef VARCHAR(32), Amount FLOAT";
                this.ProcessConvertUsingTempTable("WU_Journal", "WriteUpJournalEntry", strColumns);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_writeupjournalentry: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_writeupjournaltype
        /// </summary>
        /// <remarks>Convert table WU_JournalType from Access database into SQL database.  WU_JournalType will be converted to 
        /// WriteUpJournalType in SQL database.</remarks>
        protected void Convert_writeupjournaltype()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_writeupjournaltype: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                string strColumns = "UID INT, Abbrev VARCHAR(4), Name VARCHAR(50), PrevDate BIT, DefaultDate DATETIME, RefNum INT, AccNum BIT, AccDesc BIT";
                this.ProcessConvertUsingTempTable("WU_JournalType", "WriteUpJournalType", strColumns);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_writeupjournaltype: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_writeupjournalsetting
        /// </summary>
        /// <remarks>Convert table WU_Setting from Access database into SQL database.  WU_Setting will be converted to 
        /// WriteUpJournalSetting in SQL database.</remarks>
        protected void Convert_writeupjournalsetting()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_writeupjournalsetting: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                string strColumns = "JournalTypeID INT, DateStat INT, TransDate DATETIME, RefNum INT, AccNumDesc INT";
                this.ProcessConvertUsingTempTable("WU_Setting", "WriteUpJournalSetting", strColumns);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_writeupjournalsetting: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert_consolidation
        /// </summary>
        /// <remarks>Convert table Consolidation from Access database into SQL database.  Consolidation will be converted to
        /// Consolidation in SQL database.</remarks>
        protected void Convert_consolidation()
        {
            if (m_AccessDAL == null || m_AdminDAL == null)
            {
                throw new System.Exception("ERROR Convert_consolidation: Require Access or SQL DAL object does not exists.");
            }

            try
            {
                System.Text.StringBuilder strColumns = new System.Text.StringBuilder();
                // subGUID is staged as a UniqueIdentifier. The other columns are integers or bits.
                strColumns.Append("subGUID UniqueIdentifier, subColumnUID INT, subGrpListUID INT, ConColumnID INT, ConLevel INT");
                strColumns.Append(", bPreference BIT, PPBal INT, TranslationUID INT, Sequence INT, RoundNearest INT");

                this.ProcessConvertUsingTempTable("Consolidation", "Consolidation", strColumns.ToString());
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw new System.Exception("ERROR Convert_consolidation: " + ex.Message);
            }
        }

        #endregion
    }
}
