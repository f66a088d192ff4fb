/*
 * Runs trial balance database work over one shared SQL Server connection. SetAttributeCI builds
 * that connection from a base string plus a user id and password, and the other methods reach it
 * through ConnectionCI or dbConnectionCI. Most methods build a stored procedure command with a
 * 600-second timeout and add named parameters, turning zero or other marker arguments into
 * database NULL. They run it through ADORecordSetHelper.Open, then read a new id or GUID from an
 * output parameter or from the recordset. Other methods run raw SQL text, fill adapters, run
 * several statements in order, or bulk-copy rows from an OLE DB source on a separate connection.
 * Some methods open and close the shared connection themselves while the stored procedure inserts
 * leave that to the caller, and most failures end in a message box and a null, 0, Guid.Empty or
 * empty-string result.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.DAL.AdoTemp
{
    /// <summary>
    /// Keeps one connection and its credentials as instance state, so SetAttributeCI (or
    /// SetAttributeCIRtn) has to run before anything else. OpenCI, CloseCI and the insert methods
    /// dereference the connection without a null check. Before it is set, OpenCI and CloseCI let
    /// the NullReferenceException reach the caller, while the insert methods catch it and show it
    /// in a message box.
    /// </summary>
    internal class DBManager
    {
        /// <summary>
        /// The connection every command in this class runs on. It is public, so callers can also
        /// replace it directly, and ConnectionCI returns whatever is stored here.
        /// </summary>
        public System.Data.Common.DbConnection dbConnectionCI;
        /// <summary>
        /// After SetAttributeCI this holds the combined string with User Id and Password appended,
        /// not the base string the caller passed in.
        /// </summary>
        public string strConnectionStringCI;
        /// <summary>
        /// The user id and the password below are stored exactly as passed to SetAttributeCI,
        /// separately from the combined connection string. Only their matching properties read them
        /// back.
        /// </summary>
        public string strUserIDCI;
        public string strPasswordCI;
        /// <summary>
        /// Command timeout in seconds, the ADO.NET unit, so 600 allows ten minutes per command.
        /// Stored procedure commands and some text commands use it. Commands created with new
        /// SqlCommand that never set CommandTimeout keep the SqlClient default of 30 seconds.
        /// </summary>
        private int m_CommandTimout = 600;
        /// <summary>
        /// Passed unchanged as the second argument of every ADORecordSetHelper.Open call in this
        /// class.
        /// </summary>
        string factoryName = "SQLServer";
        /// <summary>
        /// Read-only view of the combined string built in SetAttributeCI. The backing field is
        /// public, so a direct write to strConnectionStringCI also changes what this returns.
        /// </summary>
        public string ConnectionStringCI
        {
            get
            {
                return strConnectionStringCI;
            }
        }
        /// <summary>
        /// Returns the password as it was passed to SetAttributeCI, not a value parsed back out of
        /// the connection string.
        /// </summary>
        public string PasswordCI
        {
            get
            {
                return strPasswordCI;
            }
        }
        public string UserIDCI
        {
            get
            {
                return strUserIDCI;
            }
        }
        /// <summary>
        /// Returns the shared connection. Several query methods test this for null before use, and
        /// that test is their only guard against SetAttributeCI never having been called.
        /// </summary>
        public System.Data.Common.DbConnection ConnectionCI
        {
            get
            {
                return dbConnectionCI;
            }
        }

        /// <summary>
        /// Stores the raw arguments, appends the credentials to the base string and builds a new
        /// SqlConnection from the result. A second call replaces dbConnectionCI with a new object
        /// without closing the earlier one, so an earlier connection that was opened stays open
        /// unless CloseCI ran first.
        /// </summary>
        public void SetAttributeCI(string Ad_ConnString, string Ad_User, string Ad_Pwd)
        {
            // The caller's values are stored first. The next step overwrites strConnectionStringCI
            // with the combined form, so only the user and password fields keep the original
            // inputs.
            strConnectionStringCI = Ad_ConnString;
            strUserIDCI = Ad_User;
            strPasswordCI = Ad_Pwd;

            // For example, the base "Server=s;Database=d" with user "u" and password "p" becomes
            // "Server=s;Database=d;User Id=u;Password=p;". The separator is always added before
            // User Id, whatever the base ends with.
            strConnectionStringCI = strConnectionStringCI + ";User Id=" + Ad_User + ";Password=" + Ad_Pwd + ";";

            // The connection is created closed. Nothing in this method opens it.
            this.dbConnectionCI = new SqlConnection(strConnectionStringCI);
        }
        /// <summary>
        /// Same effect as SetAttributeCI. It only forwards the three arguments.
        /// </summary>
        public void SetAttributeCIRtn(string Ad_ConnString, string Ad_User, string Ad_Pwd)
        {
            this.SetAttributeCI(Ad_ConnString, Ad_User, Ad_Pwd);
        }

        /// <summary>
        /// Opens only when the state is not Open, so a second call does nothing. Nothing is caught
        /// here, so an Open failure, or a NullReferenceException before SetAttributeCI, reaches the
        /// caller.
        /// </summary>
        public void OpenCI()
        {
            if (this.dbConnectionCI.State != System.Data.ConnectionState.Open)
            {
                this.dbConnectionCI.Open();
            }
        }

        /// <summary>
        /// Forwards to OpenCI and does nothing else.
        /// </summary>
        public void OpenCIRtn()
        {
            this.OpenCI();
        }

        /// <summary>
        /// Closes unless already Closed, so repeated calls after the first do nothing. ExecuteQuery
        /// and ExecuteMultipleQuery also close this same connection, so a caller that opened it
        /// with OpenCI finds it closed after those calls.
        /// </summary>
        public void CloseCI()
        {
            if (this.dbConnectionCI.State != System.Data.ConnectionState.Closed)
            {
                this.dbConnectionCI.Close();
            }
        }

        public void CloseCIRtn()
        {
            this.CloseCI();
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetSetFromStoredProcADODB(string StoredProcedureName, ref ArrayList Fields, ref ArrayList Parameters)
        {
            // The using statement's body is the whole try/catch below, so the FunctionTimer built
            // from the procedure name is disposed only after a return or the catch has finished.
            using (new FunctionTimer(StoredProcedureName))

            try
            {
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet;

                // An unset connection gives null with no message box. A connection that is set but
                // closed is handed to the helper as it is, because this method does not open it.
                if (this.ConnectionCI != null)
                {
                    System.Data.Common.DbCommand cmd;
                    cmd = this.ConnectionCI.CreateCommand();
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    // Applies the class-wide 600-second limit to this procedure call.
                    cmd.CommandTimeout = m_CommandTimout;
                    cmd.CommandText = StoredProcedureName;
                    // Both lists must be non-null for any parameter to be added. If either is
                    // null, the procedure is called with no parameters at all.
                    if (Parameters != null && Fields != null)
                    {
                        // The loop count comes from Parameters.Count, so Fields needs at least
                        // that many names. Extra names are ignored, and too few make Fields[i]
                        // throw ArgumentOutOfRangeException, which the catch turns into a message
                        // box and a null result.
                        for (int i = 0; i < Parameters.Count; i++)
                        {
                            // Fields[i].ToString() lets the name list hold any objects, but a null
                            // entry throws NullReferenceException here. SqlParameter infers each
                            // database type from the value's .NET type, so 5 goes as an int and
                            // "x" as a string.
                            cmd.Parameters.Add(new SqlParameter(Fields[i].ToString(), Parameters[i]));
                        }
                    }
                    recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                }
                else
                {
                    recordSet = null;
                }
                return recordSet;
            }
            catch (Exception ex)
            {
                // Every failure, including a SQL error raised by the procedure, ends as a message
                // box plus null. A caller therefore gets the same null for an error as for an
                // unset connection.
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Runs a stored procedure with one caller-named integer parameter and keeps the recordset
        /// only in a local, so the call is made for its side effects and returns nothing. There is
        /// no null test on ConnectionCI here, so an unset connection throws inside the try and is
        /// reported by message box like any other failure.
        /// </summary>
        public void ExecuteStoredProcedureADODB(string StoredProcedureName, string ParamName1, int iparamID1)
        {
            using (new FunctionTimer(StoredProcedureName))
            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = StoredProcedureName;
                // The name comes from the caller and has to match a parameter the procedure
                // declares, because SqlClient binds stored procedure parameters by name.
                cmd.Parameters.Add(new SqlParameter(ParamName1, iparamID1));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Fills a plain DataSet from raw SQL text, with one table for each result set the batch
        /// returns. SqlDataAdapter.Fill opens the connection if it is closed and closes it again
        /// afterwards, so the connection is in the same state after the call as before.
        /// </summary>
        public DataSet GetRecordsetSetFromNestingSP_StoredProc(string sqlString)
        {
            // Here the FunctionTimer is keyed by the whole SQL text rather than a procedure name,
            // and it spans the try/catch.
            using (new FunctionTimer(sqlString))
            try
            {

                // An unset connection returns null without a message. With a connection present,
                // the adapter takes care of opening and closing it.
                if (this.ConnectionCI != null)
                {
                    DataSet objDataSet = new DataSet();
                    // This command gets 180 seconds rather than the class-wide 600. The cast
                    // assumes dbConnectionCI is a SqlConnection, which holds when it came from
                    // SetAttributeCI, and throws InvalidCastException otherwise.
                    SqlDataAdapter objDataAdapter = new SqlDataAdapter(new SqlCommand(sqlString, (SqlConnection)this.ConnectionCI) { CommandTimeout = 180 });
                    objDataAdapter.Fill(objDataSet);
                    return objDataSet;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Runs up to three SQL texts on the shared connection in a fixed order. sqlString and then
        /// sp run only for their side effects, each only when not empty, and strSelect, when not
        /// empty, supplies the rows returned as the helper recordset. The connection is opened here
        /// if closed and closed before both normal returns, so it is closed even if the caller had
        /// it open. When strSelect is empty, the method returns null after the two statements.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetSetFromNestingSP_StoredProcNew(string sqlString, string sp, string strSelect)
        {
            SqlCommand cmd;
            SqlCommand cmdnew;

            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = new UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper();

            try
            {
                if (this.ConnectionCI != null)
                {
                    // Only the Closed state triggers Open. A connection the caller already opened
                    // is reused as it is, and this method then closes it.
                    if (this.ConnectionCI.State == System.Data.ConnectionState.Closed)
                    {
                        this.ConnectionCI.Open();
                    }

                    // The command is built even when sqlString is empty. Only its execution is
                    // skipped.
                    cmd = new SqlCommand(sqlString, (SqlConnection)this.ConnectionCI);


                    // Neither preparatory command sets a timeout, so each runs with the SqlCommand
                    // default of 30 seconds rather than m_CommandTimout.
                    if (sqlString != string.Empty)
                    {
                        cmd.ExecuteNonQuery();
                    }

                    // sp is run as command text, the default type, with no parameters added, so
                    // any arguments have to be written into the text itself.
                    cmdnew = new SqlCommand(sp, (SqlConnection)this.ConnectionCI);
                    if (sp != string.Empty)
                    {
                        cmdnew.ExecuteNonQuery();
                    }

                    // The result query is the only command in this method given m_CommandTimout.
                    // Setting CommandText here repeats the value already passed to the
                    // constructor.
                    if (strSelect != string.Empty)
                    {
                        SqlCommand selectCmd = new SqlCommand(strSelect, (SqlConnection)this.ConnectionCI);
                        selectCmd.CommandType = System.Data.CommandType.Text;
                        selectCmd.CommandTimeout = m_CommandTimout;
                        selectCmd.CommandText = strSelect;
                        recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(selectCmd, factoryName);

                        // The connection is closed as soon as the helper call returns and before
                        // the recordset goes back to the caller.
                        this.ConnectionCI.Close();
                        return recordSet;
                    }
                    else
                    {
                        if (strSelect.Contains("USP_TB_Bin_SyncClasses"))
                        {
                            SqlCommand selectCmd = new SqlCommand(strSelect, (SqlConnection)this.ConnectionCI);
                            selectCmd.ExecuteNonQuery();
                        }

                        this.ConnectionCI.Close();
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Runs up to four setup statements, then an optional result query, all on the shared
        /// connection. sSQL, sCTSQL, sITSQL and sSyncSQL run in that order, each only when not
        /// empty, and then sCISubSQL is filled into a new helper through a SqlDataAdapter. Because
        /// every text runs on the same session, each later one can see tables and data the earlier
        /// ones created.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetforConsolideteTB_StoredProc(string sSQL, string sCTSQL, string sITSQL, string sSyncSQL, string sCISubSQL)
        {
            try
            {
                if (this.ConnectionCI != null)
                {
                    // Opened here if closed. It is therefore open when Fill runs, and Fill leaves
                    // an open connection open, so on the path with a non-empty sCISubSQL the
                    // connection is still open when the method returns.
                    if (this.ConnectionCI.State == System.Data.ConnectionState.Closed)
                    {
                        this.ConnectionCI.Open();
                    }
                    // None of the four statement commands sets a timeout, so each gets the
                    // SqlCommand default of 30 seconds. A statement that runs longer raises a
                    // timeout exception, which the catch reports before returning null.
                    if (sSQL != string.Empty)
                    {
                        SqlCommand cmd = new SqlCommand(sSQL, (SqlConnection)this.ConnectionCI);
                        cmd.ExecuteNonQuery();
                    }
                    if (sCTSQL != string.Empty)
                    {
                        SqlCommand cmd = new SqlCommand(sCTSQL, (SqlConnection)this.ConnectionCI);
                        cmd.ExecuteNonQuery();
                    }
                    if (sITSQL != string.Empty)
                    {
                        SqlCommand cmd = new SqlCommand(sITSQL, (SqlConnection)this.ConnectionCI);
                        cmd.ExecuteNonQuery();
                    }
                    if (sSyncSQL != string.Empty)
                    {
                        SqlCommand cmd = new SqlCommand(sSyncSQL, (SqlConnection)this.ConnectionCI);
                        cmd.ExecuteNonQuery();
                    }

                    if (sCISubSQL != string.Empty)
                    {
                        // The result is filled into a fresh helper through the adapter rather than
                        // built by ADORecordSetHelper.Open, and the adapter's command also keeps
                        // the default timeout.
                        UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper objDataSet = new UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper();
                        SqlDataAdapter objDataAdapter = new SqlDataAdapter(new SqlCommand(sCISubSQL, (SqlConnection)this.ConnectionCI));
                        objDataAdapter.Fill(objDataSet);
                        return objDataSet;
                    }
                    else
                    {
                        // Only this branch closes the connection, since there is no result query
                        // left to read.
                        this.ConnectionCI.Close();
                        return null;
                    }

                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Two-parameter form of ExecuteStoredProcedureADODB: both parameter names come from the
        /// caller and both values are integers. It has no FunctionTimer wrapper and, like the
        /// one-parameter form, returns nothing and reports a failure only in a message box.
        /// </summary>
        public void ExecuteStoredProcedureADODB(string StoredProcedureName, string ParamName1, string ParamName2, int iparamID1, int iparamID2)
        {
            
            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = StoredProcedureName;
                cmd.Parameters.Add(new SqlParameter(ParamName1, iparamID1));
                cmd.Parameters.Add(new SqlParameter(ParamName2, iparamID2));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        public int InsertGrouping(int trialBalanceIntId, string firstLevelIndex, string secondLevelIndex, string name, int groupingLevel, int groupingListIntID, int sequence, string doNotModifyFlag, int ratioClassIntID, int accountClassIntID, string financialStatementItemFlg, string displayAsLineItemInFinancialStatementFlg, int vendorTypeIntID, string sendDataToTaxFlg, string taxCodeIsOverrideFlg, int propertyNum, int pageNumInTaxReturn, int lineNumInTaxReturn, string workpaperReferenceLink, string optionCode, string groupingIndex)
        {
            int groupingIntID = 0;
            
            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_GroupingIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_sFirstLevelIndex", firstLevelIndex));
                // string.Compare here is case-sensitive, so only the exact text "NULL" becomes
                // DBNull. "null" or "Null" is sent as ordinary text.
                if (string.Compare("NULL", secondLevelIndex) == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_sSecondLevelIndex", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_sSecondLevelIndex", secondLevelIndex));
                }
                cmd.Parameters.Add(new SqlParameter("@i_sName", name));
                cmd.Parameters.Add(new SqlParameter("@i_iGroupingLevel", groupingLevel));
                cmd.Parameters.Add(new SqlParameter("@i_iGroupingListIntID", groupingListIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iSequence", sequence));
                cmd.Parameters.Add(new SqlParameter("@i_cDoNotModifyFlag", doNotModifyFlag));

                // Zero means no value: ratioClassIntID 0 sends NULL while 7 sends 7, so a real id
                // of 0 cannot be passed. The same rule applies to accountClassIntID and
                // vendorTypeIntID below.
                if (ratioClassIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iRatioClassIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iRatioClassIntID", ratioClassIntID));
                }

                if (accountClassIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iAccountClassIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iAccountClassIntID", accountClassIntID));
                }
                cmd.Parameters.Add(new SqlParameter("@i_cFinancialStatementItemFlg", financialStatementItemFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cDisplayAsLineItemInFinancialStatementFlg", displayAsLineItemInFinancialStatementFlg));

                if (vendorTypeIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iVendorTypeIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iVendorTypeIntID", vendorTypeIntID));
                }

                cmd.Parameters.Add(new SqlParameter("@i_cSendDataToTaxFlg", sendDataToTaxFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cTaxCodeIsOverrideFlg", taxCodeIsOverrideFlg));
                cmd.Parameters.Add(new SqlParameter("@i_iPropertyNum", propertyNum));
                cmd.Parameters.Add(new SqlParameter("@i_iPageNumInTaxReturn", pageNumInTaxReturn));
                cmd.Parameters.Add(new SqlParameter("@i_iLineNumInTaxReturn", lineNumInTaxReturn));
                cmd.Parameters.Add(new SqlParameter("@i_sWorkpaperReferenceLink", workpaperReferenceLink));
                cmd.Parameters.Add(new SqlParameter("@i_sOptionCode", optionCode));
                cmd.Parameters.Add(new SqlParameter("@i_sGroupingIndex", groupingIndex));
                // An output parameter is added with a type so SqlClient knows what comes back. Its
                // direction is then set by looking it up by name in the collection.
                cmd.Parameters.Add(new SqlParameter("@o_iGroupingIntID", SqlDbType.BigInt));

                cmd.Parameters["@o_iGroupingIntID"].Direction = ParameterDirection.Output;
                // The helper's recordset is kept only in a local. The id is read from the
                // command's parameter collection after this call.
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);

                // A DBNull output leaves groupingIntID at its initial 0 and never reaches
                // Convert.ToInt32, which would throw on DBNull.
                if (DBNull.Value.Equals(cmd.Parameters["@o_iGroupingIntID"].Value) == false)
                {
                    // The output is typed BigInt but read through Convert.ToInt32, so an id above
                    // Int32.MaxValue throws OverflowException here. The catch turns that into a
                    // message box and 0.
                    groupingIntID = System.Convert.ToInt32(cmd.Parameters["@o_iGroupingIntID"].Value);
                }

                return groupingIntID;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        public int InsertGroupingList(int trialBalanceIntId, int vendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear)
        {
            int groupListIntID = 0;
            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_GroupingListIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));

                if (vendorTypeIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iVendorTypeIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iVendorTypeIntID", vendorTypeIntID));
                }

                cmd.Parameters.Add(new SqlParameter("@i_sName", sName));
                cmd.Parameters.Add(new SqlParameter("@i_iTaxEntityNumber", taxEntityNumber));
                cmd.Parameters.Add(new SqlParameter("@i_cSelectedGroupingListFlg", selectedGroupingListFlg));
                cmd.Parameters.Add(new SqlParameter("@i_iSequence", sequence));
                cmd.Parameters.Add(new SqlParameter("@i_iM3IntStatus", m3IntStatus));
                cmd.Parameters.Add(new SqlParameter("@i_iCreationIntYear", creationIntYear));
                cmd.Parameters.Add(new SqlParameter("@o_iGroupingListIntID", SqlDbType.BigInt));
                cmd.Parameters["@o_iGroupingListIntID"].Direction = ParameterDirection.Output;
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                // The output is converted twice, once for the test and once for the result. A
                // value of 0 or below leaves groupListIntID at 0, so callers see the same 0 for a
                // non-positive id as for a caught failure.
                if (System.Convert.ToInt32(cmd.Parameters["@o_iGroupingListIntID"].Value) > 0)
                {
                    groupListIntID = System.Convert.ToInt32(cmd.Parameters["@o_iGroupingListIntID"].Value);
                }

                return groupListIntID;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Inserts a consolidated grouping list through USP_TB_Bin_ConsGroupingListIns using an id
        /// the caller already has. It returns 1 once the helper call finishes without throwing and
        /// 0 after a caught failure, and no id is read back.
        /// </summary>
        public int InsertConsGroupingList(int trialBalanceIntId, int groupingListIntID, int vendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear)
        {

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_ConsGroupingListIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iGroupingListIntID", groupingListIntID));

                if (vendorTypeIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iVendorTypeIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iVendorTypeIntID", vendorTypeIntID));
                }

                cmd.Parameters.Add(new SqlParameter("@i_sName", sName));
                cmd.Parameters.Add(new SqlParameter("@i_iTaxEntityNumber", taxEntityNumber));
                cmd.Parameters.Add(new SqlParameter("@i_cSelectedGroupingListFlg", selectedGroupingListFlg));
                cmd.Parameters.Add(new SqlParameter("@i_iSequence", sequence));
                cmd.Parameters.Add(new SqlParameter("@i_iM3IntStatus", m3IntStatus));
                cmd.Parameters.Add(new SqlParameter("@i_iCreationIntYear", creationIntYear));
                // The caller's groupingListIntID is sent a second time under the @o_ name. No
                // direction is set, so it goes as an ordinary input, and its value is not read
                // after the call.
                cmd.Parameters.Add(new SqlParameter("@o_iGroupingListIntID", groupingListIntID));

                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Inserts a lead sheet format row through USP_TB_Bin_RptLeadSheetFormatIns and returns 1
        /// on success or 0 after a caught failure. Here zero is the no-value marker for both
        /// referencedMappingIntID and priorPeriodNo. InsertBalanceTypePeriodMapping differs: there
        /// -2 marks a missing prior period.
        /// </summary>
        public int InsertRptLeadSheetFormat(int trialBalanceIntId, int balanceTypePeriodMappingIntID, int referencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula, int sequence, string doNotDeleteFlg, int formatIntID, string blockedFlg, int reportListIntID, string showDetailFlg)
        {
            

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_RptLeadSheetFormatIns";

                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntID", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iBalanceTypePeriodMappingIntID", balanceTypePeriodMappingIntID));

                if (referencedMappingIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iReferencedMappingIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iReferencedMappingIntID", referencedMappingIntID));
                }

                cmd.Parameters.Add(new SqlParameter("@i_iBalanceTypeIntID", balanceTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_sDescription", description));
                cmd.Parameters.Add(new SqlParameter("@i_sAbbreviation", abbreviation));
                cmd.Parameters.Add(new SqlParameter("@i_sFormula", formula));
                cmd.Parameters.Add(new SqlParameter("@i_iSequence", sequence));
                cmd.Parameters.Add(new SqlParameter("@i_cDoNotDeleteFlg", doNotDeleteFlg));

                // priorPeriodNo 0 sends NULL, so period 0 cannot be sent through this method,
                // while 1 or -1 go as numbers.
                if (priorPeriodNo == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iPriorPeriodNo", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iPriorPeriodNo", priorPeriodNo));
                }

                cmd.Parameters.Add(new SqlParameter("@i_iFormatIntID", formatIntID));
                cmd.Parameters.Add(new SqlParameter("@i_cBlockedFlg", blockedFlg));
                cmd.Parameters.Add(new SqlParameter("@i_iReportListIntID", reportListIntID));
                cmd.Parameters.Add(new SqlParameter("@i_cShowDetailFlg", showDetailFlg));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Inserts a consolidated view list row with a view id the caller supplies. Returns 1 when
        /// the call completes and 0 after a caught failure.
        /// </summary>
        public int InsertConsViewList(int trialBalanceIntId, int viewIntID, string name, string doNotDeleteFlg)
        {


            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_ConsViewListIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iViewIntID", viewIntID));
                cmd.Parameters.Add(new SqlParameter("@i_sName", name));
                cmd.Parameters.Add(new SqlParameter("@i_cDoNotDeleteFlg", doNotDeleteFlg));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        public int InsertViewList(int trialBalanceIntId, string Name, string DoNotDeleteFlg)
        {
            int viewIntID = 0;

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_ViewListIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_sName", Name));
                cmd.Parameters.Add(new SqlParameter("@i_cDoNotDeleteFlg", DoNotDeleteFlg));
                // Declared BigInt and read back with Convert.ToInt32 after the helper call. An id
                // beyond the Int32 range throws OverflowException, which ends in a message box and
                // 0.
                cmd.Parameters.Add(new SqlParameter("@o_iViewIntID", SqlDbType.BigInt));

                cmd.Parameters["@o_iViewIntID"].Direction = ParameterDirection.Output;
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                if (cmd.Parameters["@o_iViewIntID"].Value != null)
                {
                    viewIntID = System.Convert.ToInt32(cmd.Parameters["@o_iViewIntID"].Value);
                }

                return viewIntID;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Inserts one balance amount for an account and a balance type period mapping. Returns 1
        /// on success and 0 after a caught failure.
        /// </summary>
        public int InsertBalance(int trialBalanceIntId, int accountIntID, int balanceTypePeriodMappingIntID, decimal newBalanceAmount)
        {


            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_AccountBalanceIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iAccountIntID", accountIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iBalanceTypePeriodMappingIntID", balanceTypePeriodMappingIntID));
                // The amount is a decimal, sent as is to the money parameter, so 1234567.89 keeps
                // its cents.
                cmd.Parameters.Add(new SqlParameter("@i_iNewBalanceAmount", newBalanceAmount));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Inserts a prior period with its name and abbreviation. The parameters are added in a
        /// different order from the method's arguments, which does not matter because SqlClient
        /// binds stored procedure parameters by name.
        /// </summary>
        public int InsertPriorPeriod(int trialBalanceIntId, int priorPeriodNo, string name, string abbreviation)
        {


            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_PriorPeriodIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_sName", name));
                cmd.Parameters.Add(new SqlParameter("@i_sAbbreviation", abbreviation));
                cmd.Parameters.Add(new SqlParameter("@i_iPriorPeriodNo", priorPeriodNo));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Inserts one period row. All ten values, including a priorPeriodNo of 0, are sent exactly
        /// as given with no NULL mapping. Returns 1 on success and 0 after a caught failure.
        /// </summary>
        public int InsertPeriod(int trialBalanceIntId, int periodTypeIntID, int periodIntNo, int periodIntID, int intYear, int priorYearNo, string currentPeriodFlg, int PeriodNoInYear, string isOpenFlg, int priorPeriodNo)
        {
            

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_PeriodIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodTypeIntID", periodTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodIntNo", periodIntNo));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodIntID", periodIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iIntYear", intYear));
                cmd.Parameters.Add(new SqlParameter("@i_iPriorYearNo", priorYearNo));
                cmd.Parameters.Add(new SqlParameter("@i_cIsCurrentPeriodFlg", currentPeriodFlg));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodNoInYear", PeriodNoInYear));
                cmd.Parameters.Add(new SqlParameter("@i_cIsOpenFlg", isOpenFlg));
                cmd.Parameters.Add(new SqlParameter("@i_iPriorPeriodNo", priorPeriodNo));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Inserts a consolidation link to a subsidiary trial balance. SubsidiaryDocGuid is passed
        /// as a string, so SqlClient sends text and any conversion to a GUID happens at the server.
        /// A malformed value fails there, and the catch returns 0 after a message box.
        /// </summary>
        public int InsertConsolidation(int trialBalanceIntId, string SubsidiaryDocGuid, int subsidiaryBalanceTypePeriodMappingIntID, int subsidiaryGroupingListIntID, int consolidateBalanceTypePeriodMappingIntID, int consolidationLevel, string nameInThisTrialBalanceFlg, int noOfPriorPeriodToImport, int sequence, int roundToNearestDigit)
        {

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_ConsolidationIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntID", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_uSubsidiaryDocGuid", SubsidiaryDocGuid));
                cmd.Parameters.Add(new SqlParameter("@i_iSubsidiaryBalanceTypePeriodMappingIntID", subsidiaryBalanceTypePeriodMappingIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iSubsidiaryGroupingListIntID", subsidiaryGroupingListIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iConsolidateBalanceTypePeriodMappingIntID", consolidateBalanceTypePeriodMappingIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iConsolidationLevel", consolidationLevel));
                cmd.Parameters.Add(new SqlParameter("@i_cUseNameInThisTrialBalanceFlg", nameInThisTrialBalanceFlg));
                cmd.Parameters.Add(new SqlParameter("@i_iNoOfPriorPeriodToImport", noOfPriorPeriodToImport));
                cmd.Parameters.Add(new SqlParameter("@i_iSequence", sequence));
                cmd.Parameters.Add(new SqlParameter("@i_iRoundToNearestDigit", roundToNearestDigit));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Adds one column, identified by its balance type period mapping, to a view at the given
        /// sequence. Returns 1 on success and 0 after a caught failure.
        /// </summary>
        public int InsertViewColumns(int trialBalanceIntId, int viewIntID, int balanceTypePeriodMappingIntID, int Sequence)
        {
            

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_ViewColumnsIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iViewIntID", viewIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iBalanceTypePeriodMappingIntID", balanceTypePeriodMappingIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iSequence", Sequence));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        public int InsertBalanceTypePeriodMapping(int trialBalanceIntId, int ReferencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula)
        {
            int balanceTypePeriodMappingIntID = 0;

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_BalanceTypePeriodMappingIns";

                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));

                if (ReferencedMappingIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iReferencedMappingIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iReferencedMappingIntID", ReferencedMappingIntID));
                }

                cmd.Parameters.Add(new SqlParameter("@i_iBalanceTypeIntID", balanceTypeIntID));

                if (priorPeriodNo == -2)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iPriorPeriodNo", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iPriorPeriodNo", priorPeriodNo));
                }

                cmd.Parameters.Add(new SqlParameter("@i_sDescription", description));
                cmd.Parameters.Add(new SqlParameter("@i_sAbbreviation", abbreviation));
                cmd.Parameters.Add(new SqlParameter("@i_sFormula", formula));
                cmd.Parameters.Add(new SqlParameter("@o_iBalanceTypePeriodMappingIntID", SqlDbType.BigInt));
                cmd.Parameters["@o_iBalanceTypePeriodMappingIntID"].Direction = ParameterDirection.Output;
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                // The output is converted with no DBNull or positive-value test, so whatever
                // number the procedure returns becomes the result. A DBNull output throws inside
                // Convert.ToInt32 and ends in a message box and 0.
                balanceTypePeriodMappingIntID = System.Convert.ToInt32(cmd.Parameters["@o_iBalanceTypePeriodMappingIntID"].Value);

                return balanceTypePeriodMappingIntID;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Inserts a balance type period mapping under an id the caller supplies, where
        /// InsertBalanceTypePeriodMapping reads a new id back instead. Returns 1 on success and 0
        /// after a caught failure.
        /// </summary>
        public int InsertColumnByMaxId(int trialBalanceIntId, int balanceTypePeriodMappingIntId, int referencedMappingIntId, int balanceTypeIntId, int priorPeriodNo, string description, string abbreviation, string formula)
        {
            

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;

                cmd.CommandText = "USP_TB_Bin_BalanceTypePeriodMappingByMaxIDIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iBalanceTypePeriodMappingIntID", balanceTypePeriodMappingIntId));

                // Both markers count here: referencedMappingIntId 0 or -2 sends NULL, and 5 sends
                // 5. priorPeriodNo uses -2 alone.
                if (referencedMappingIntId == 0 || referencedMappingIntId == -2)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iReferencedMappingIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iReferencedMappingIntID", referencedMappingIntId));
                }

                cmd.Parameters.Add(new SqlParameter("@i_iBalanceTypeIntID", balanceTypeIntId));

                if (priorPeriodNo == -2)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iPriorPeriodNo", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iPriorPeriodNo", priorPeriodNo));
                }
                

                cmd.Parameters.Add(new SqlParameter("@i_sDescription", description));
                cmd.Parameters.Add(new SqlParameter("@i_sAbbreviation", abbreviation));
                cmd.Parameters.Add(new SqlParameter("@i_sFormula", formula));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Maps one account to one grouping. It returns nothing, so the message box in the catch is
        /// the only sign of a failure.
        /// </summary>
        public void InsertMapAccountGrouping(int trialBalanceIntId, int groupingIntID, int accountIntID)
        {
            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_MapAccountGroupingIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iGroupingIntID", groupingIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iAccountIntID", accountIntID));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }





        public int InsertRatioClass(int trialBalanceIntId, string abbreviation, string description, int accountClassIntId)
        {
            int ratioClassIntId = 0;

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_RatioClassIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_sAbbreviation", abbreviation));
                cmd.Parameters.Add(new SqlParameter("@i_sDescription", description));
                cmd.Parameters.Add(new SqlParameter("@i_iAccountClassIntId", accountClassIntId));
                cmd.Parameters.Add(new SqlParameter("@o_iRatioClassIntId", SqlDbType.Int));
                cmd.Parameters["@o_iRatioClassIntId"].Direction = ParameterDirection.Output;

                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                // EOF false means at least one row came back, and only then is the output
                // parameter converted to the result.
                if (recordSet.EOF != true)
                {
                    ratioClassIntId = System.Convert.ToInt32(cmd.Parameters["@o_iRatioClassIntId"].Value);
                }

                return ratioClassIntId;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }



        public int InsertAccountClass(int trialBalanceIntId, string abbreviation, string description, int accountTypeIntId, int sequence)
        {
            int accountClassIntId = 0;

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_AccountClassIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));

                if (accountTypeIntId == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iAccountTypeIntId", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iAccountTypeIntId", accountTypeIntId));
                }

                cmd.Parameters.Add(new SqlParameter("@i_sAbbreviation", abbreviation));
                cmd.Parameters.Add(new SqlParameter("@i_sDescription", description));
                cmd.Parameters.Add(new SqlParameter("@i_iSequence", sequence));
                cmd.Parameters.Add(new SqlParameter("@o_iAccountClassIntID", SqlDbType.Int));
                cmd.Parameters["@o_iAccountClassIntID"].Direction = ParameterDirection.Output;

                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                if (recordSet.EOF != true)
                {
                    accountClassIntId = System.Convert.ToInt32(cmd.Parameters["@o_iAccountClassIntID"].Value);
                }
                return accountClassIntId;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        public string CreateTempDatabaseFromBackup(string backupDatabaseFolder, string backupDatabaseFile, int tempTBDatabaseType)
        {
            string returnCode = string.Empty;
            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_CreateTempDatabaseFromBackup";
                cmd.Parameters.Add(new SqlParameter("@i_sBackupDatabaseFolder", backupDatabaseFolder));
                cmd.Parameters.Add(new SqlParameter("@i_sBackupDatabaseFile", backupDatabaseFile));
                cmd.Parameters.Add(new SqlParameter("@i_iTempTBDatabaseType", tempTBDatabaseType));
                // Size -1 declares NVarChar(max), so the returned name is not cut off at a fixed
                // length.
                cmd.Parameters.Add(new SqlParameter("@o_TempDatabaseName", SqlDbType.NVarChar, -1));
                cmd.Parameters["@o_TempDatabaseName"].Direction = ParameterDirection.Output;
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                if (recordSet.EOF != true)
                {
                    returnCode = cmd.Parameters["@o_TempDatabaseName"].Value.ToString();
                }

                return returnCode;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends the given database name to USP_TB_Bin_DropTempDatabase. It returns nothing and
        /// reports a failure only in a message box.
        /// </summary>
        public void DropTempDatabase(string tempDatabaseName)
        {
            

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_DropTempDatabase";
                cmd.Parameters.Add(new SqlParameter("@i_sTempDatabaseName", tempDatabaseName));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public int InsertAccount(int trialBalanceIntId, int AccountIntId, string sAccountCharNo, string sDescription, int AccountClassIntID, int RatioClassIntID, int DivisionIntID, int ForeignCurrencyExchangeRateTypeIntID, string AllowDeleteFlg, string IsRoundingAccountFlg, string CurrencySymbol, string SignFlg, string FlipDisplayFlg, string InactiveFlg, string IsRetainedEarningsAccountFlg)
        {
            int accountIntID = 0;

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_AccountIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iAccountIntId", AccountIntId));
                cmd.Parameters.Add(new SqlParameter("@i_sAccountCharNo", sAccountCharNo));
                cmd.Parameters.Add(new SqlParameter("@i_sDescription", sDescription));

                // For example, AccountClassIntID 0 sends NULL and 12 sends 12. The three checks
                // after this one follow the same rule.
                if (AccountClassIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iAccountClassIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iAccountClassIntID", AccountClassIntID));
                }

                if (RatioClassIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iRatioClassIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iRatioClassIntID", RatioClassIntID));
                }

                if (DivisionIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iDivisionIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iDivisionIntID", DivisionIntID));
                }

                if (ForeignCurrencyExchangeRateTypeIntID == 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iForeignCurrencyExchangeRateTypeIntID", System.DBNull.Value));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("@i_iForeignCurrencyExchangeRateTypeIntID", ForeignCurrencyExchangeRateTypeIntID));
                }

                cmd.Parameters.Add(new SqlParameter("@i_cAllowDeleteFlg", AllowDeleteFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cIsRoundingAccountFlg", IsRoundingAccountFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cCurrencySymbol", CurrencySymbol));
                cmd.Parameters.Add(new SqlParameter("@i_cSignFlg", SignFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cFlipDisplayFlg", FlipDisplayFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cInactiveFlg", InactiveFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cIsRetainedEarningsAccountFlg", IsRetainedEarningsAccountFlg));


                // Typed Int here, not BigInt as in the grouping inserts, so the output comes back
                // as a 32-bit value before Convert.ToInt32.
                cmd.Parameters.Add(new SqlParameter("@o_iAccountIntID", SqlDbType.Int));
                cmd.Parameters["@o_iAccountIntID"].Direction = ParameterDirection.Output;
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                if (cmd.Parameters["@o_iAccountIntID"].Value != null)
                {
                    accountIntID = System.Convert.ToInt32(cmd.Parameters["@o_iAccountIntID"].Value);
                }

                return accountIntID;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        public Guid InsertJournalEntryHeader(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID, int PeriodIntNo, int JournalEntryNo, string Description, string WorkpaperReference, string RecurringOnRollforwardFlg, string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, string Note)
        {

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_JournalEntryHeaderIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                // Added second, among the inputs. Its position does not matter because SqlClient
                // binds these parameters by name.
                cmd.Parameters.Add(new SqlParameter("@o_uJournalEntryGuid", "00000000-0000-0000-0000-000000000000"));
                cmd.Parameters["@o_uJournalEntryGuid"].Direction = ParameterDirection.InputOutput;
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodTypeIntID", PeriodTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iJournalEntryTypeIntID", JournalEntryTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodIntNo", PeriodIntNo));
                cmd.Parameters.Add(new SqlParameter("@i_iJournalEntryNo", JournalEntryNo));
                cmd.Parameters.Add(new SqlParameter("@i_sDescription", Description));
                cmd.Parameters.Add(new SqlParameter("@i_sWorkpaperReference", WorkpaperReference));
                cmd.Parameters.Add(new SqlParameter("@i_cRecurringOnRollforwardFlg", RecurringOnRollforwardFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cReversingOnRollforwardFlg", ReversingOnRollforwardFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cEmptyRecurringOnRollForwardFlg", EmptyRecurringOnRollForwardFlg));
                cmd.Parameters.Add(new SqlParameter("@i_sNote", Note));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                // The Guid constructor accepts the usual text forms, with or without braces. Text
                // that is not a GUID throws FormatException, which the catch turns into
                // Guid.Empty.
                return new Guid(cmd.Parameters["@o_uJournalEntryGuid"].Value.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return Guid.Empty;
            }
        }

        public Guid InsertWriteUPJournalEntry(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID, int PeriodIntNo, int AccountIntID, string Description, DateTime TransactionDT, double Amount, string WorkpaperReference, string Note)
        {
            

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_WriteUpJournalEntryIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iWriteUpJournalTypeIntID", WriteUpJournalTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodTypeIntID", PeriodTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodIntNo", PeriodIntNo));
                cmd.Parameters.Add(new SqlParameter("@i_iAccountIntID", AccountIntID));
                cmd.Parameters.Add(new SqlParameter("@i_sDescription", Description));
                // A DateTime value makes SqlClient infer a datetime parameter. A value below that
                // server type's range, such as DateTime.MinValue, fails when sent and ends in
                // Guid.Empty.
                cmd.Parameters.Add(new SqlParameter("@i_dTransactionDT", TransactionDT));
                cmd.Parameters.Add(new SqlParameter("@i_mAmount", Amount));
                cmd.Parameters.Add(new SqlParameter("@i_sWorkpaperReference", WorkpaperReference));
                cmd.Parameters.Add(new SqlParameter("@i_sNote", Note));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);

                if (recordSet.EOF != true)
                {
                    return new Guid(recordSet["@o_uJournalEntryGuid"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Like InsertWriteUPJournalEntry, but it also sends JournalEntryCharNo and reads the GUID
        /// from a UniqueIdentifier output parameter instead of from the recordset.
        /// </summary>
        public Guid InsertWriteUPJournalEntrySingle(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID, int PeriodIntNo, int AccountIntID, string Description, DateTime TransactionDT, double Amount, string WorkpaperReference, string Note, string JournalEntryCharNo)
        {

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_WriteUpJournalEntryInsSingle";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iWriteUpJournalTypeIntID", WriteUpJournalTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodTypeIntID", PeriodTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodIntNo", PeriodIntNo));
                cmd.Parameters.Add(new SqlParameter("@i_iAccountIntID", AccountIntID));
                cmd.Parameters.Add(new SqlParameter("@i_sDescription", Description));
                cmd.Parameters.Add(new SqlParameter("@i_dTransactionDT", TransactionDT));
                cmd.Parameters.Add(new SqlParameter("@i_mAmount", Amount));
                cmd.Parameters.Add(new SqlParameter("@i_sWorkpaperReference", WorkpaperReference));
                cmd.Parameters.Add(new SqlParameter("@i_sNote", Note));
                cmd.Parameters.Add(new SqlParameter("@i_sJournalEntryCharNo", JournalEntryCharNo));

                // Typed UniqueIdentifier, so the value comes back as a Guid object. Turning it
                // into text and parsing it again gives the same Guid.
                cmd.Parameters.Add(new SqlParameter("@o_uJournalEntryGuid", SqlDbType.UniqueIdentifier));
                cmd.Parameters["@o_uJournalEntryGuid"].Direction = ParameterDirection.Output;
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);

                if (cmd.Parameters["@o_uJournalEntryGuid"].Value != null)
                {
                    return new Guid(cmd.Parameters["@o_uJournalEntryGuid"].Value.ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return Guid.Empty;
            }
        }

        public int InsertJournalEntryDetail(int trialBalanceIntId, string JournalEntryGuid, int AccountIntID, decimal Debit, decimal Credit, int M3TypeIntID)
        {
            

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_JournalEntryDetailIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                // The GUID text is wrapped in braces before sending, so "g" goes out as "{g}".
                // Text that already has braces is sent with two pairs.
                cmd.Parameters.Add(new SqlParameter("@i_uJournalEntryGuid", "{" + JournalEntryGuid + "}"));
                cmd.Parameters.Add(new SqlParameter("@i_iAccountIntID", AccountIntID));
                // Debit and Credit are decimals, so SqlClient infers decimal parameters and 10.05
                // is sent exactly as 10.05.
                cmd.Parameters.Add(new SqlParameter("@i_mDebit", Debit));
                cmd.Parameters.Add(new SqlParameter("@i_mCredit", Credit));
                cmd.Parameters.Add(new SqlParameter("@i_iM3TypeIntID", M3TypeIntID));
                cmd.Parameters.Add(new SqlParameter("@o_iJournalEntryDetailIntId", SqlDbType.Int));
                cmd.Parameters["@o_iJournalEntryDetailIntId"].Direction = ParameterDirection.Output;
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);

                if (recordSet.EOF != true)
                {
                    return System.Convert.ToInt32(recordSet["@o_iJournalEntryDetailIntId"]);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Variant of InsertJournalEntryHeader that returns the GUID through a pure Output
        /// parameter. The parameter object is created first and kept in a local, so its value is
        /// read from that object directly after the helper call.
        /// </summary>
        public Guid InsertJournalEntryHeaderSingle(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID, int PeriodIntNo, int JournalEntryNo, string Description, string WorkpaperReference, string RecurringOnRollforwardFlg, string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, string Note)
        {
            SqlParameter journalEntryGuid;
            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_JournalEntryHeaderInsSingle";
                // Built with a Guid value, so SqlClient infers a uniqueidentifier type for it. The
                // value is then replaced by whatever the procedure assigns to the output.
                journalEntryGuid = new SqlParameter("@o_uJournalEntryGuid", Guid.Empty);
                journalEntryGuid.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodTypeIntID", PeriodTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iJournalEntryTypeIntID", JournalEntryTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iPeriodIntNo", PeriodIntNo));
                cmd.Parameters.Add(new SqlParameter("@i_iJournalEntryNo", JournalEntryNo));
                cmd.Parameters.Add(new SqlParameter("@i_sDescription", Description));
                cmd.Parameters.Add(new SqlParameter("@i_sWorkpaperReference", WorkpaperReference));
                cmd.Parameters.Add(new SqlParameter("@i_cRecurringOnRollforwardFlg", RecurringOnRollforwardFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cReversingOnRollforwardFlg", ReversingOnRollforwardFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cEmptyRecurringOnRollForwardFlg", EmptyRecurringOnRollForwardFlg));
                cmd.Parameters.Add(new SqlParameter("@i_sNote", Note));
                cmd.Parameters.Add(journalEntryGuid);
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                if (journalEntryGuid.Value != null)
                {
                    // Convert.ToString followed by the Guid constructor turns the output back into
                    // a Guid. A result that does not parse throws FormatException and ends in
                    // Guid.Empty.
                    return new Guid(System.Convert.ToString(journalEntryGuid.Value));
                }
                else
                {
                    return Guid.Empty;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return Guid.Empty;
            }
        }




        #region Implemention of Stored Procedure

        /// <summary>
        /// This overload takes no arguments and always returns null without touching the
        /// connection. The string overload below runs the query.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetSetFromInlineQuery_StoredProcADODB()
        {
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet;

            recordSet = null;

            return recordSet;
        }
        /// <summary>
        /// Runs raw SQL text through ADORecordSetHelper.Open with schema loading switched off and
        /// returns the recordset. It returns null when the connection is unset or the query fails.
        /// Failures go to GaldalinTrace.WriteException instead of a message box, so this method
        /// never shows a dialog.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetSetFromInlineQuery_StoredProcADODB(string sqlString)
        {
            using (new FunctionTimer(sqlString))
            try
            {
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet;

                if (this.ConnectionCI != null)
                {
                    System.Data.Common.DbCommand cmd;
                    cmd = this.ConnectionCI.CreateCommand();
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandTimeout = m_CommandTimout;
                    cmd.CommandText = sqlString;
                   // LoadSchema is assigned through the type name, not on a recordset instance, so
                   // the setting is not scoped to this one call.
                   ADORecordSetHelper.LoadSchema = false;
                    recordSet = ADORecordSetHelper.Open(cmd, factoryName);
                }
                else
                {
                    recordSet = null;
                }

                return recordSet;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Fills a new helper from raw SQL text through a SqlDataAdapter with the 600-second
        /// timeout. Fill opens a closed connection and closes it again, so the connection is left
        /// as it was found. Returns null when the connection is unset, or after a message box when
        /// the query fails.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetSetFromInlineQuery_StoredProc(string sqlString)
        {
            try
            {

                if (this.ConnectionCI != null)
                {
                    UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper objDataSet = new UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper();
                    SqlDataAdapter objDataAdapter = new SqlDataAdapter(new SqlCommand(sqlString, (SqlConnection)this.ConnectionCI) { CommandTimeout = m_CommandTimout });
                    objDataAdapter.Fill(objDataSet);
                    return objDataSet;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Runs one SQL statement with no result and closes the shared connection afterwards, even
        /// if it was open before the call. There is no catch. An exception from Open happens before
        /// the try and skips the close. An exception from the statement passes through the finally,
        /// which closes the connection, and then reaches the caller.
        /// </summary>
        public void ExecuteQuery(string sqlString)
        {
            // The command is built before the connection is opened, which SqlCommand allows. The
            // cast throws InvalidCastException if dbConnectionCI is not a SqlConnection.
            SqlCommand cmd = new SqlCommand(sqlString, (SqlConnection)this.dbConnectionCI);
            cmd.CommandTimeout = m_CommandTimout;
            cmd.CommandType = CommandType.Text;
            if (this.dbConnectionCI.State == System.Data.ConnectionState.Closed)
            {
                this.dbConnectionCI.Open();
            }
            try
            {
                // With an empty text the connection is still opened and closed, and only the
                // execution is skipped.
                if (sqlString != string.Empty)
                {
                    
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                this.dbConnectionCI.Close();
            }
        }

        /// <summary>
        /// Always returns null and does nothing else. The overloads with arguments below run
        /// queries.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetSetFromStoredProcADODB()
        {
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet;

            recordSet = null;

            return recordSet;
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetSetFromStoredProcADODB(string sqlString, int iparamID1)
        {
            try
            {
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet;

                if (this.ConnectionCI != null)
                {
                    System.Data.Common.DbCommand cmd;
                    cmd = this.ConnectionCI.CreateCommand();
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandTimeout = m_CommandTimout;
                    cmd.CommandText = sqlString;
                    cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", iparamID1));
                    recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                }
                else
                {
                    recordSet = null;
                }

                return recordSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetSetFromStoredProcADODB(string sqlString, int iparamID1, int iparamID2)
        {
            try
            {
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet;

                if (this.ConnectionCI != null)
                {
                    System.Data.Common.DbCommand cmd;
                    cmd = this.ConnectionCI.CreateCommand();
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandTimeout = m_CommandTimout;
                    cmd.CommandText = sqlString;
                    cmd.Parameters.Add(new SqlParameter("@iTBID", iparamID1));
                    cmd.Parameters.Add(new SqlParameter("@iViewID", iparamID2));
                    recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                }
                else
                {
                    recordSet = null;
                }
                return recordSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetSetFromStoredProcADODB(string sqlString, int iparamID1, int iparamID2, int iparamID3)
        {
            try
            {
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet;

                if (this.ConnectionCI != null)
                {
                    System.Data.Common.DbCommand cmd;
                    cmd = this.ConnectionCI.CreateCommand();
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandTimeout = m_CommandTimout;
                    cmd.CommandText = sqlString;
                    cmd.Parameters.Add(new SqlParameter("@iParmID1", iparamID1));
                    cmd.Parameters.Add(new SqlParameter("@iParmID2", iparamID2));
                    cmd.Parameters.Add(new SqlParameter("@iParmID3", iparamID3));
                    recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                }
                else
                {
                    recordSet = null;
                }

                return recordSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetRecordsetSetFromStoredProcADODB(string sqlString, string sparamID1, string sparamID2, string sparamID3)
        {
            try
            {
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet;

                if (this.ConnectionCI != null)
                {
                    System.Data.Common.DbCommand cmd;
                    cmd = this.ConnectionCI.CreateCommand();
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandTimeout = m_CommandTimout;
                    cmd.CommandText = sqlString;
                    cmd.Parameters.Add(new SqlParameter("@ParamID1", sparamID1));
                    cmd.Parameters.Add(new SqlParameter("@ParamID2", sparamID2));
                    cmd.Parameters.Add(new SqlParameter("@ParamID3", sparamID3));
                    recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                }
                else
                {
                    recordSet = null;
                }

                return recordSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// This overload returns an int rather than a recordset. It runs a stored procedure with
        /// five caller-named inputs and one caller-named BigInt output, ParamName6, and returns
        /// that output when it is above zero, otherwise 0. The inputs are added in the order 1, 4,
        /// 2, 3, 5, which does not change which value each receives because stored procedure
        /// parameters bind by name.
        /// </summary>
        public int GetRecordsetSetFromStoredProcADODB(string StoredProcedureName, string ParamName1, string ParamName2, string ParamName3, string ParamName4, string ParamName5, string ParamName6, int Param1, string Param2, string Param3, int Param4, int Param5)
        {
            try
            {
                System.Data.Common.DbCommand cmd;
                int returnValue;

                if (this.ConnectionCI != null)
                {
                    cmd = this.ConnectionCI.CreateCommand();
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_CommandTimout;
                    cmd.CommandText = StoredProcedureName;
                    cmd.Parameters.Add(new SqlParameter(ParamName1, Param1));
                    cmd.Parameters.Add(new SqlParameter(ParamName4, Param4));
                    cmd.Parameters.Add(new SqlParameter(ParamName2, Param2));
                    cmd.Parameters.Add(new SqlParameter(ParamName3, Param3));
                    cmd.Parameters.Add(new SqlParameter(ParamName5, Param5));
                    cmd.Parameters.Add(new SqlParameter(ParamName6, SqlDbType.BigInt));
                    cmd.Parameters[ParamName6].Direction = ParameterDirection.Output;
                    UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                    // GaldalinConvert.ToInt32 is used for both the test and the value. An output
                    // of 0 or a negative number gives 0, as do an unset connection and a caught
                    // failure.
                    if (GaldalinConvert.ToInt32(cmd.Parameters[ParamName6].Value) > 0)
                    {
                        returnValue = GaldalinConvert.ToInt32(cmd.Parameters[ParamName6].Value);
                    }
                    else
                    {
                        returnValue = 0;
                    }
                }
                else
                {
                    returnValue = 0;
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Same pattern with four inputs added in argument order and the output named by
        /// ParamName5. A positive output is returned, and anything else gives 0.
        /// </summary>
        public int GetRecordsetSetFromStoredProcADODB(string StoredProcedureName, string ParamName1, string ParamName2, string ParamName3, string ParamName4, string ParamName5, int Param1, string Param2, string Param3, int Param4)
        {
            try
            {
                System.Data.Common.DbCommand cmd;
                int returnValue;

                if (this.ConnectionCI != null)
                {
                    cmd = this.ConnectionCI.CreateCommand();
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_CommandTimout;
                    cmd.CommandText = StoredProcedureName;
                    cmd.Parameters.Add(new SqlParameter(ParamName1, Param1));
                    cmd.Parameters.Add(new SqlParameter(ParamName2, Param2));
                    cmd.Parameters.Add(new SqlParameter(ParamName3, Param3));
                    cmd.Parameters.Add(new SqlParameter(ParamName4, Param4));
                    cmd.Parameters.Add(new SqlParameter(ParamName5, SqlDbType.BigInt));
                    cmd.Parameters[ParamName5].Direction = ParameterDirection.Output;
                    UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                    if (GaldalinConvert.ToInt32(cmd.Parameters[ParamName5].Value) > 0)
                    {
                        returnValue = GaldalinConvert.ToInt32(cmd.Parameters[ParamName5].Value);
                    }
                    else
                    {
                        returnValue = 0;
                    }
                }
                else
                {
                    returnValue = 0;
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Calls USP_TB_Bin_RSSEEK with a table name, a field-name string and a value string, and
        /// returns the helper's recordset directly. There is no null test on the connection, so
        /// before SetAttributeCI the NullReferenceException from CreateCommand is caught and the
        /// result is null after a message box.
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper RSSEEK(string sTableName, string sFieldNames, string sFieldValues)
        {
            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_RSSEEK";
                cmd.Parameters.Add(new SqlParameter("@i_sTable", sTableName));
                cmd.Parameters.Add(new SqlParameter("@i_sIndexStr", sFieldNames));
                cmd.Parameters.Add(new SqlParameter("@i_sValueArray", sFieldValues));
                return UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        public int InsertTrialBalanceLinkFormula(int trialBalanceIntId, string name, string description, string formula)
        {
            SqlParameter formulaIntID;
            

            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_TrialBalanceLinkFormulaIns";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntId", trialBalanceIntId));
                formulaIntID = new SqlParameter("@o_iFormulaIntID",SqlDbType.BigInt);
                formulaIntID.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(formulaIntID);
                cmd.Parameters.Add(new SqlParameter("@i_sName", name));
                cmd.Parameters.Add(new SqlParameter("@i_sDescription", description));
                cmd.Parameters.Add(new SqlParameter("@i_sFormula", formula));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);

                if (recordSet.EOF != true)
                {
                    return System.Convert.ToInt32(recordSet["@o_iFormulaIntID"]);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Copies rows from an OLE DB source into a SQL Server table on its own SqlConnection. It
        /// runs createTable if that is not empty, reads Accessquery through OLE DB, bulk-copies the
        /// reader into sqltempTable, then runs runQuery if that is not empty. The shared connection
        /// is neither used nor changed, and exceptions are rethrown to the caller rather than
        /// shown.
        /// </summary>
        public void BulkInsertFromAccess(string Accessfilepath, string AccessConnStr, string sqlConnectionString,string Accessquery, string sqltempTable,string createTable,string runQuery)
        {
            // AccessConnStr is used as a prefix, so it has to end with a semicolon: "Provider=P;"
            // plus the path C:\data\f.mdb gives "Provider=P;Data Source=C:\data\f.mdb".
            string AccessDs = AccessConnStr + "Data Source=" + Accessfilepath;

            SqlConnection sqlconn = new SqlConnection(sqlConnectionString);

            try
            {
                sqlconn.Open();

                // One SqlCommand runs both the createTable text and, later, runQuery by swapping
                // its CommandText. Neither run sets a timeout, so both use the 30-second default.
                SqlCommand cmd = new SqlCommand(createTable, sqlconn);   
                
                if (createTable != string.Empty)
                {
                    cmd.ExecuteNonQuery();
                }

                // The OLE DB connection is disposed by its using block on every path. The
                // SqlConnection has no using block and is closed explicitly only at the end of the
                // normal path.
                using (var accessConn = new System.Data.OleDb.OleDbConnection(AccessDs))
                {
                    var accessCmd = new System.Data.OleDb.OleDbCommand(Accessquery, accessConn);
                    accessCmd.CommandTimeout = m_CommandTimout;
                    accessConn.Open();

                    using (var dr = accessCmd.ExecuteReader())
                    {
                        // Without column mappings, SqlBulkCopy matches source and destination
                        // columns by position, so the columns of Accessquery must come in the same
                        // order as those of sqltempTable. The copy runs on the connection that ran
                        // createTable, so a session-scoped table created there is visible to it
                        // and to runQuery.
                        using (var bulk = new SqlBulkCopy(sqlconn))
                        {
                            bulk.DestinationTableName = sqltempTable;
                            if (dr != null)
                            {
                                bulk.WriteToServer(dr);
                            }

                            // runQuery runs only after every row has been written, so it sees the
                            // copied data. A null runQuery throws at .Length.
                            if (runQuery.Length > 0)
                            {
                                cmd.CommandText = runQuery;
                                cmd.ExecuteNonQuery();
                            }

                            accessConn.Close();
                            sqlconn.Close();
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Updates a write-up journal entry with fourteen parameters: the trial balance id, the
        /// entry GUID wrapped in braces, and six values each paired with its change flag. The
        /// method sends every pair as given and does not look at the flags itself. Returns 1 when
        /// the call completes and 0 after a caught failure.
        /// </summary>
        public int UpdateWriteUPJournalEntrySingle(int trialBalanceIntId, string journalEntryGUID,
            int journalEntryTypeIntID, string journalEntryTypeIntIDChgFlg, string journalEntryCharNo,
            string journalEntryCharNoChgFlg, int accountIntID, string accountIntIDChgFlg,
            string description, string descriptionChgFlg, DateTime transactionDt,
            string transactionDtChgFlg, double amount, string amountChgFlg)
        {
            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_WriteUpJournalEntryUpd";
                cmd.Parameters.Add(new SqlParameter("@i_iTrialBalanceIntID", trialBalanceIntId));
                // The GUID goes out in braces, so "g" is sent as "{g}". The parameter name is
                // @1_uJournalEntryGuid, spelled with a digit, as it stands here.
                cmd.Parameters.Add(new SqlParameter("@1_uJournalEntryGuid", "{" + journalEntryGUID + "}"));
                cmd.Parameters.Add(new SqlParameter("@i_iWriteUpJournalTypeIntID", journalEntryTypeIntID));
                cmd.Parameters.Add(new SqlParameter("@i_cWriteUpJournalTypeIntID_ChgFlg", journalEntryTypeIntIDChgFlg));
                cmd.Parameters.Add(new SqlParameter("@i_sJournalEntryCharNo", journalEntryCharNo));
                cmd.Parameters.Add(new SqlParameter("@i_cJournalEntryCharNo_ChgFlg", journalEntryCharNoChgFlg));                
                cmd.Parameters.Add(new SqlParameter("@i_iAccountIntID", accountIntID));
                cmd.Parameters.Add(new SqlParameter("@i_cAccountIntID_ChgFlg", accountIntIDChgFlg));
                cmd.Parameters.Add(new SqlParameter("@i_sDescription", description));
                cmd.Parameters.Add(new SqlParameter("@i_cDescription_ChgFlg", descriptionChgFlg));
                cmd.Parameters.Add(new SqlParameter("@i_dTransactionDt", transactionDt));
                cmd.Parameters.Add(new SqlParameter("@i_cTransactionDt_ChgFlg", transactionDtChgFlg));
                // amount is a double, so SqlClient infers a float parameter for @i_mAmount.
                cmd.Parameters.Add(new SqlParameter("@i_mAmount", amount));
                cmd.Parameters.Add(new SqlParameter("@i_cAmount_ChgFlg", amountChgFlg));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Calls USP_TB_Bin_ConsolidateImportSubsidiaryTB with thirteen values passed through
        /// unchanged. They are the consolidating and subsidiary trial balance ids, the subsidiary
        /// database name, mapping and grouping list ids, the option number and the flag strings.
        /// Returns 1 when the helper call completes and 0 after a caught failure.
        /// </summary>
        public int ConsolidateImportSubsidiaryTB(int trialBalanceIntId, int subsidiaryTrialBalanceIntId, string subsidiaryTrialBalanceDBName, int subsidiaryBalanceTypeIntIDInSourceTB, int subsidiaryMappingIntIDInConsolidateTB, int maxPriorPeriodNo, int consolidateGroupingListIntID, int subsidiaryGroupingListIntID, int consolidationBasedOnOption, int bookedBalanceMappingIntIDInSourceTB, string overwriteTB, string importBookedBalanceFlg, string reconsolidationFlg)
        {
            try
            {
                System.Data.Common.DbCommand cmd;
                cmd = this.ConnectionCI.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_CommandTimout;
                cmd.CommandText = "USP_TB_Bin_ConsolidateImportSubsidiaryTB";
                cmd.Parameters.Add(new SqlParameter("@i_iConsolidateTrialBalanceIntID", trialBalanceIntId));
                cmd.Parameters.Add(new SqlParameter("@i_iSubsidiaryTrialBalanceIntID", subsidiaryTrialBalanceIntId));
                // The database name is a string even though the parameter's prefix matches the
                // integer ones, and SqlClient infers a string type from the value.
                cmd.Parameters.Add(new SqlParameter("@i_iSubsidiaryTBDBName", subsidiaryTrialBalanceDBName));
                cmd.Parameters.Add(new SqlParameter("@i_iSubsidiaryBalanceTypeIntIDInSourceTB", subsidiaryBalanceTypeIntIDInSourceTB));
                cmd.Parameters.Add(new SqlParameter("@i_iSubsidiaryMappingIntIDInConsolidateTB", subsidiaryMappingIntIDInConsolidateTB));
                cmd.Parameters.Add(new SqlParameter("@i_iMaxPriorPeriodNo", maxPriorPeriodNo));
                cmd.Parameters.Add(new SqlParameter("@i_iConsolidateGroupingListIntID", consolidateGroupingListIntID));
                cmd.Parameters.Add(new SqlParameter("@i_iSubsidiaryGroupingListIntID", subsidiaryGroupingListIntID));
                cmd.Parameters.Add(new SqlParameter("@i_cOverwriteTB", overwriteTB));
                cmd.Parameters.Add(new SqlParameter("@i_iConsolidationBasedOnOption", consolidationBasedOnOption));
                cmd.Parameters.Add(new SqlParameter("@i_iBookedBalanceMappingIntIDInSourceTB", bookedBalanceMappingIntIDInSourceTB));
                cmd.Parameters.Add(new SqlParameter("@i_cImportBookedBalanceFlg", importBookedBalanceFlg));
                cmd.Parameters.Add(new SqlParameter("@i_cIsReconsolidationFlg", reconsolidationFlg));
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper recordSet = UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(cmd, factoryName);
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }


        /// <summary>
        /// Runs each non-empty query in the order given on the shared connection, opening it if
        /// closed and closing it after the last one. An exception stops the remaining queries, and
        /// the catch shows a message box while the close step is skipped on that path. With no
        /// arguments, params passes an empty array, so the connection is simply opened and closed.
        /// </summary>
        public void ExecuteMultipleQuery(params string[] queries)
        {
            

            try
            {

                if (this.ConnectionCI != null)
                {
                    if (this.ConnectionCI.State == System.Data.ConnectionState.Closed)
                    {
                        this.ConnectionCI.Open();
                    }

                    foreach (string query in queries)
                    {
                        // Each command is disposed at the end of its iteration. Empty entries
                        // still get a command object but are not executed, and all of these
                        // commands use the 30-second default timeout.
                        using (SqlCommand cmd = new SqlCommand(query, (SqlConnection)this.ConnectionCI)) {
                            if (query != string.Empty)
                            {
                                cmd.ExecuteNonQuery();
                            }
                        }
                        
                    }
                    this.ConnectionCI.Close();
                }
            }

            catch (Exception ex)
            {
                
                MessageBox.Show(ex.Message);
            }
        }

        #endregion





    }
}
