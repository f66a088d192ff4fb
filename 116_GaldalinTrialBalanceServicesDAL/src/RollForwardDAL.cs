/*
 * Runs the database work behind each step of a trial balance roll-forward. The steps include
 * copying a trial balance, renumbering periods and journal entries, deleting old periods and
 * balances, reversing or zeroing journal entries, and reading or rewriting balances. Each step
 * method checks its required strings, then either calls a stored procedure with typed parameters
 * or builds a text command that addresses bin tables as [bin]..Table. It runs that command on the
 * inherited connection and enlists the inherited transaction whenever one is set. Names written as
 * [#name] are session temporary tables, so those steps only see tables created earlier on the same
 * connection. Some steps depend on order: balance deletes that join Period must run before the
 * Period rows are removed.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

namespace Galdalin.TrialBalance.ServicesDAL
{
    /// <summary>
    /// Holds no state of its own besides one timeout constant. The connection (m_Connection) and
    /// the optional transaction (m_pTransaction) come from AdminDAL, so every call on one instance
    /// shares that connection and that transaction.
    /// </summary>
    public class RollForwardDAL : AdminDAL
    {
        #region Private Variables
        /// <summary>
        /// This is in seconds, because SqlCommand.CommandTimeout is measured in seconds. The text
        /// commands and two of the procedure calls use it, while the heavier procedure calls set
        /// 600 seconds directly.
        /// </summary>
        private const int m_iRFTimeOut = 300;	// 5 minutes timeout
        #endregion

        /// <summary>
        /// Passes the computer name straight to the AdminDAL constructor, which opens or prepares
        /// the connection and transaction fields that the methods rely on.
        /// </summary>
        public RollForwardDAL(string strComputerName)
            : base(strComputerName)
        {
        }

        /// <summary>
        /// Hands the negation of isCentral to the base constructor. Passing true here therefore
        /// reaches AdminDAL as false.
        /// </summary>
        public RollForwardDAL(string strComputerName, bool isCentral)
            : base(strComputerName, !isCentral)
        {
        }

        // escapes a database or table name placed inside square brackets
        private static string QuoteName(string sName)
        {
            // Doubles each closing bracket so that the name stays inside the surrounding [ ]. For
            // example, "a]b" becomes "a]]b", and SQL Server reads [a]]b] back as a]b. A null name
            // comes back as null, and StringBuilder.Append then adds nothing for it.
            return sName == null ? null : sName.Replace("]", "]]");
        }

        // method called by RF to copy TB
        public void RF_CopyTBFromTB(long srcTBID, string srcBinName
            , long newTBID, string newBinName, DateTime CurrentDT)
        {

           // Both bin names are required, while the numeric ids and the date are passed on
           // unchecked. An empty name fails here before any database round trip.
           if (string.IsNullOrEmpty(srcBinName) || string.IsNullOrEmpty(newBinName))
            {
                throw new Exception("ERROR RF_CopyTBFromTB: null or empty string provided for required string parameters.");
            }
            // Fails fast with a clear message instead of the NullReferenceException that
            // SqlCommand would raise later on a missing connection.
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_CopyTBFromTB: SQL connection not available.");
            }

            try
            {
                // Calls the copy procedure by its schema-qualified name. The copy itself happens
                // inside the procedure, and this method only supplies the five arguments.
                SqlCommand cmd = new SqlCommand("dbo.USP_TB_Admin_RFCopyTBFromTB", m_Connection);
                // When the connection has a pending local transaction, SqlCommand refuses to
                // execute unless the command's Transaction property is set. This enlistment lets
                // the step join a caller's unit of work, so an outer rollback can undo it.
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                // Allows ten minutes, twice m_iRFTimeOut, since copying a whole trial balance can
                // outlast the shorter steps.
                cmd.CommandTimeout = 600;
                cmd.CommandType = CommandType.StoredProcedure;

                // The VarChar parameters have no explicit size, so SqlClient sizes them from each
                // value. The date travels as a DateTime and the ids as BigInt, so none of these
                // values is embedded in SQL text.
                SqlParameter paraSrcTBID = cmd.Parameters.Add("@srcTrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter paraSrcBinName = cmd.Parameters.Add("@srcBinName", SqlDbType.VarChar);
                SqlParameter paraNewTBID = cmd.Parameters.Add("@newTrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter paraNewBinName = cmd.Parameters.Add("@newBinName", SqlDbType.VarChar);
                SqlParameter paraDate = cmd.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);

                paraSrcTBID.Value = srcTBID;
                paraSrcBinName.Value = srcBinName;
                paraNewTBID.Value = newTBID;
                paraNewBinName.Value = newBinName;
                paraDate.Value = CurrentDT;

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Writes the exception to the trace and then rethrows with throw; which keeps the
                // original exception type and stack trace for the caller.
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to delete the WriteUp Beginning Balance table
        public void RF_DeleteWriteUpYearBeginningBalance(long iTBID, string sLocalBin)
        {
            // Only the bin name is checked. The id is numeric and is written straight into the
            // statement.
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_DeleteWriteUpYearBeginningBalance: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_DeleteWriteUpYearBeginningBalance: SQL connection not available.");
            }

            try
            {
                StringBuilder strSQL = new StringBuilder();
                // The [bin]..Table form names the database and leaves the schema empty, so SQL
                // Server resolves the table in the default schema of that database.
                strSQL.Append("DELETE from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..WriteUpYearBeginningBalance ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                // Removes every WriteUpYearBeginningBalance row for this trial balance, whatever
                // its period. If no rows exist, the delete affects none and the method returns
                // without error.
                strSQL.Append(Convert.ToString(iTBID));

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = strSQL.ToString();

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to update Journal Entry Period Int No
        public void RF_UpdateJournalEntryPeriodIntNoP1(long iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_UpdateJournalEntryPeriodIntNoP1: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_UpdateJournalEntryPeriodIntNoP1: SQL connection not available.");
            }
            try
            {
                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                StringBuilder strSQL = new StringBuilder();

                // Sends a single batch so that the local variable declared here survives into the
                // UPDATE below. Local variables in T-SQL only live within the batch that declares
                // them.
                strSQL.Append("DECLARE @l_PeriodIntNo SMALLINT ");

                // This reads the PeriodIntNo of the Period row whose PriorPeriodNo is 0. If
                // several rows match, the variable keeps the value from one of them, since SELECT
                // @var = assigns once per row.
                strSQL.Append("SELECT @l_PeriodIntNo = PeriodIntNo ");
                strSQL.Append("FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PriorPeriodNo = 0 ");

                // When no Period row has PriorPeriodNo 0, the variable stays NULL and the UPDATE
                // is skipped. Without this check every header would get PeriodIntNo = NULL.
                strSQL.Append("IF @l_PeriodIntNo IS NOT NULL ");
                strSQL.Append("UPDATE [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..JournalEntryHeader ");
                // Moves every journal entry header of the trial balance to one period below the
                // current one. For example, if the row with PriorPeriodNo 0 has PeriodIntNo 12,
                // all headers of that trial balance get 11.
                strSQL.Append("   SET PeriodIntNo = @l_PeriodIntNo - 1 ");
                strSQL.Append("FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                // The table hint forces the PK_JournalEntryHeader index. If that index is missing
                // or renamed, SQL Server rejects the statement.
                strSQL.Append("]..JournalEntryHeader WITH (INDEX = PK_JournalEntryHeader) ");
                strSQL.Append(" WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to update Journal Entry Period Int No
        public void RF_UpdateJournalEntryPeriodIntNoP2(long iTBID, int PeriodIntNo, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_UpdateJournalEntryPeriodIntNoP2: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_UpdateJournalEntryPeriodIntNoP2: SQL connection not available.");
            }
            try
            {
                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                StringBuilder strSQL = new StringBuilder();
                // Unlike P1, this moves only the headers that sit exactly two periods below the
                // current period, and the caller chooses their new number.
                strSQL.Append("UPDATE JH ");
                strSQL.Append("SET JH.PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));
                strSQL.Append(" from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..JournalEntryHeader JH ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period P ");
                strSQL.Append("ON ((P.TrialBalanceIntID = JH.TrialBalanceIntID) ");
                // The join picks headers whose PeriodIntNo is two below the current period. For
                // example, if the current period is 14, headers at 12 receive the PeriodIntNo
                // passed in, such as 13, while headers at other numbers stay unchanged.
                strSQL.Append("AND (P.PeriodIntNo - 2 = JH.PeriodIntNo)) ");
                strSQL.Append("WHERE P.TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                // PriorPeriodNo 0 marks the row treated as the current period here, the same row
                // P1 reads.
                strSQL.Append(" AND P.PriorPeriodNo = 0");

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to delete 36 PriorPeriodNo
        public void RF_Delete36thPriorPeriodNo(long iTBID, int PeriodIntNo, int PriorPeriodNo
            , string sLocalBin
            , string sTempClientBalance, string sTempOtherBalance, string sTempCommonBalance)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_Delete36thPriorPeriodNo: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_Delete36thPriorPeriodNo: SQL connection not available.");
            }

            try
            {
                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                StringBuilder strSQL = new StringBuilder();
                // The [#name] form addresses a local temporary table. Such tables are visible only
                // on the session that created them, so these deletes must run on the same
                // connection that built the temp balance tables.
                strSQL.Append("DELETE from [#");
                strSQL.Append(QuoteName(sTempOtherBalance));
                strSQL.Append("]");
                strSQL.Append(" WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                // Clears the builder and reuses the same command object, so all four statements
                // share one connection, one transaction and one timeout.
                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("DELETE from [#");
                strSQL.Append(QuoteName(sTempClientBalance));
                strSQL.Append("]");
                strSQL.Append(" WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("DELETE from [#");
                strSQL.Append(QuoteName(sTempCommonBalance));
                strSQL.Append("]");
                strSQL.Append(" WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));
         
                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                // The balance deletes above filter on PeriodIntNo, but this Period delete filters
                // on PriorPeriodNo. The caller has to pass the pair that belongs to one Period
                // row, or the wrong period loses its balances.
                strSQL.Append("DELETE from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PriorPeriodNo = ");
                strSQL.Append(Convert.ToString(PriorPeriodNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to delete PeriodIntNo
        public void RF_Delete36thPriorPeriodNo(long iTBID, int PeriodIntNo, int PriorPeriodNo, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_Delete36thPriorPeriodNo: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_Delete36thPriorPeriodNo: SQL connection not available.");
            }

            try
            {
                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("DELETE from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..OtherBalance ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("DELETE from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..ClientBalance ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("DELETE from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..CommonBalance ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                // The Period row goes last, after its balance rows. Each statement commits on its
                // own when no transaction is set, so a failure midway leaves the earlier deletes
                // in place.
                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("DELETE from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PriorPeriodNo = ");
                strSQL.Append(Convert.ToString(PriorPeriodNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // Unlike the other steps, this one rethrows without writing to the trace. The
                // exception keeps its original type and stack trace.
                throw;
            }
        }

        // method called by RF to delete all balance for a PeriodIntNo
        public void RF_DeletePeriodIntNoBalance(long iTBID, int PeriodIntNo
            , string sLocalBin
            , string sTempClientBalance, string sTempOtherBalance, string sTempCommonBalance)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_DeletePeriodIntNoBalance: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_DeletePeriodIntNoBalance: SQL connection not available.");
            }

            try
            {
                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                StringBuilder strSQL = new StringBuilder();

                // Runs DELETE ... FROM with a join, so a temp balance row is removed only when a
                // matching Period row exists for its trial balance and PeriodIntNo.
                strSQL.Append("DELETE [#");
                strSQL.Append(QuoteName(sTempClientBalance));
                strSQL.Append("] FROM [#");
                strSQL.Append(QuoteName(sTempClientBalance));
                strSQL.Append("] B ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period P ");
                // Because of this join, the method must run before the Period row is deleted. If
                // it runs after, nothing matches and the temp balance rows for that period
                // survive.
                strSQL.Append("ON ((B.PeriodIntNo = P.PeriodIntNo) AND (B.TrialBalanceIntID = P.TrialBalanceIntID)) ");
                strSQL.Append("WHERE B.TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND B.PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                // Each of the three temp tables is cleared by its own statement. An error in a
                // later table leaves the earlier ones already cleared unless a transaction is set.
                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("DELETE [#");
                strSQL.Append(QuoteName(sTempOtherBalance));
                strSQL.Append("] FROM [#");
                strSQL.Append(QuoteName(sTempOtherBalance));
                strSQL.Append("] B ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period P ");
                strSQL.Append("ON ((B.PeriodIntNo = P.PeriodIntNo) AND (B.TrialBalanceIntID = P.TrialBalanceIntID)) ");
                strSQL.Append("WHERE B.TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND B.PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("DELETE [#");
                strSQL.Append(QuoteName(sTempCommonBalance));
                strSQL.Append("] FROM [#");
                strSQL.Append(QuoteName(sTempCommonBalance));
                strSQL.Append("] B ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period P ");
                strSQL.Append("ON ((B.PeriodIntNo = P.PeriodIntNo) AND (B.TrialBalanceIntID = P.TrialBalanceIntID)) ");
                strSQL.Append("WHERE B.TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND B.PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to delete all balance for a PeriodIntNo
        public void RF_DeletePeriodIntNoBalance(long iTBID, int PeriodIntNo, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_DeletePeriodIntNoBalance: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_DeletePeriodIntNoBalance: SQL connection not available.");
            }

            try
            {
                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                StringBuilder strSQL = new StringBuilder();

                // Uses the same join-based delete as the temp overload, applied to the permanent
                // balance tables in the bin. Rows with no matching Period row are left alone.
                strSQL.Append("DELETE [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..ClientBalance FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..ClientBalance B ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period P ");
                strSQL.Append("ON ((B.PeriodIntNo = P.PeriodIntNo) AND (B.TrialBalanceIntID = P.TrialBalanceIntID)) ");
                strSQL.Append("WHERE B.TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND B.PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("DELETE [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..OtherBalance FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..OtherBalance B ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period P ");
                strSQL.Append("ON ((B.PeriodIntNo = P.PeriodIntNo) AND (B.TrialBalanceIntID = P.TrialBalanceIntID)) ");
                strSQL.Append("WHERE B.TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND B.PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("DELETE [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..CommonBalance FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..CommonBalance B ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period P ");
                strSQL.Append("ON ((B.PeriodIntNo = P.PeriodIntNo) AND (B.TrialBalanceIntID = P.TrialBalanceIntID)) ");
                strSQL.Append("WHERE B.TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND B.PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to delete CJE
        public void RF_DeleteCJE(long iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR DeleteCJE: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR DeleteCJE: SQL connection not available.");
            }

            try
            {
                // delete JournalEntryDetail
                StringBuilder strSQL = new StringBuilder();
                // Detail rows go first because their selection subquery reads JournalEntryHeader.
                // If the headers were deleted first, the subquery would find nothing and the
                // detail rows would stay behind.
                strSQL.Append("DELETE from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..JournalEntryDetail ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND JournalEntryGuid IN (");
                strSQL.Append("SELECT JournalEntryGuid from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..JournalEntryHeader where TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                // Only entries that are neither recurring nor reversing on roll-forward ('F' in
                // both flags) are removed. Any header with 'T' in either flag keeps its header and
                // its detail rows.
                strSQL.Append(" AND RecurringOnRollforwardFlg = 'F' AND ReversingOnRollforwardFlg = 'F')");

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                // delete JournalEntryHeader

                strSQL.Remove(0, strSQL.Length);
                // The header delete repeats the same two-flag filter, so it removes exactly the
                // headers whose details were just deleted.
                strSQL.Append("DELETE from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..JournalEntryHeader ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND RecurringOnRollforwardFlg = 'F' AND ReversingOnRollforwardFlg = 'F'");

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to delete write up JE
        public void RF_DeleteWriteUpJournalEntry(long iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_DeleteWriteUpJournalEntry: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_DeleteWriteUpJournalEntry: SQL connection not available.");
            }

            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("DELETE from [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..WriteUpJournalEntry ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                // Removes every WriteUpJournalEntry row of the trial balance in one statement,
                // with no period or flag filter.
                strSQL.Append(Convert.ToString(iTBID));

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to update JE locals.DebitEntry and CreditEntry
        public void RF_UpdateJECreditDebit(long iTBID, string sLocalBin, bool bReversingOnRollforwardFlg)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_UpdateJECreditDebit: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_UpdateJECreditDebit: SQL connection not available.");
            }

            try
            {
                StringBuilder strSQL = new StringBuilder();
                // The flag selects between two different rewrites of the detail lines. Either way
                // the join limits the rows to details whose header belongs to the same trial
                // balance.
                if (bReversingOnRollforwardFlg)
                {
                    strSQL.Append("DECLARE @tmp MONEY ");
                    // Swaps debit and credit through the @tmp variable, one row at a time. For
                    // example, a line with Debit 100 and Credit 0 becomes Debit 0 and Credit 100,
                    // which turns the entry into its reversal. The link column is cleared to an
                    // empty string.
                    strSQL.Append("UPDATE JD SET @tmp=JD.Debit, JD.Debit=JD.Credit, JD.Credit=@tmp, JD.JournalEntryLink ='' FROM [");
                }
                else
                {
                    // For recurring entries, the amounts are zeroed while the lines themselves are
                    // kept. The link column is cleared here as well.
                    strSQL.Append("UPDATE JD SET JD.Debit=0, JD.Credit=0, JD.JournalEntryLink ='' FROM [");
                }
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..JournalEntryDetail JD ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..JournalEntryHeader JH ");
                strSQL.Append("ON ((JH.JournalEntryGuid = JD.JournalEntryGuid)");
                strSQL.Append("AND(JH.TrialBalanceIntID = JD.TrialBalanceIntID)) ");
                strSQL.Append("WHERE JD.TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                if (bReversingOnRollforwardFlg)
                {
                    // Picks the entries marked to reverse on roll-forward.
                    // RF_ResetJEReversingOnRollforwardFlg later clears this same 'T' value, so
                    // running the reset first would leave nothing here to reverse.
                    strSQL.Append(" AND ReversingOnRollforwardFlg = 'T'");
                }
                else
                {   //case of RecurringOnRollforwardFlg
                    // Picks only recurring entries that also carry 'T' in
                    // EmptyRecurringOnRollForwardFlg and are not reversing. Recurring entries with
                    // 'F' in EmptyRecurringOnRollForwardFlg keep their amounts.
                    strSQL.Append(" AND JH.ReversingOnRollforwardFlg = 'F' AND (JH.RecurringOnRollforwardFlg = 'T' AND JH.EmptyRecurringOnRollForwardFlg = 'T')");
                }
                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to new tb
        public void RF_UpdateJournalEntryNo(long iTBID, int iNewNo, int iOldNo, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_UpdateJournalEntryNo: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_UpdateJournalEntryNo: SQL connection not available.");
            }
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // Renumbers by matching the old number, so the order of calls matters when
                // shifting a range. For example, moving 2 to 3 while a 3 already exists merges
                // both into 3, and a following 3 to 4 then moves both. Shifting from the highest
                // number down avoids this.
                strSQL.Append("UPDATE [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..JournalEntryHeader ");
                strSQL.Append("SET JournalEntryNo = ");
                strSQL.Append(Convert.ToString(iNewNo));
                strSQL.Append("WHERE JournalEntryNo = ");
                strSQL.Append(Convert.ToString(iOldNo));
                strSQL.Append("AND TrialBalanceIntID = ");
                // Every header of the trial balance that carries iOldNo is changed. If no header
                // has that number, nothing changes and no error is raised.
                strSQL.Append(Convert.ToString(iTBID));

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to update PriorPeriodNo
        public void RF_UpdatePriorPeriodNo(long iTBID, int iNewNo, int iOldNo, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_UpdatePriorPeriodNo: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_UpdatePriorPeriodNo: SQL connection not available.");
            }
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // Renumbers PriorPeriodNo by value, in the same way as RF_UpdateJournalEntryNo, so
                // the same rule applies when shifting several numbers: move the far end first to
                // avoid merging two periods onto one number.
                strSQL.Append("UPDATE [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period ");
                strSQL.Append("SET PriorPeriodNo = ");
                strSQL.Append(Convert.ToString(iNewNo));
                strSQL.Append(" WHERE PriorPeriodNo = ");
                strSQL.Append(Convert.ToString(iOldNo));
                strSQL.Append(" AND TrialBalanceIntID = ");
                // The deletes and updates elsewhere find the current period through PriorPeriodNo
                // 0, so whichever row ends up with 0 after these renumbers becomes the row those
                // methods use.
                strSQL.Append(Convert.ToString(iTBID));

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to update Retained Earning Account
        public void RF_UpdateRetainedEarningAccount(long iTBID, int iOldAccountID, int iSelectedAccountID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_UpdateRetainedEarningAccount: null or empty string provided for required string parameter.");
            }
            // This method has no check for a missing connection, so a null m_Connection fails
            // inside the try and is reported through the wrapped message.
            try
            {
                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                StringBuilder strSQL = new StringBuilder();
                // Clears the old account's flag before setting the new one. When both ids are the
                // same account, it therefore ends with 'T', whereas the reverse order would leave
                // it at 'F'.
                strSQL.Append("UPDATE [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Account ");
                strSQL.Append("SET IsRetainedEarningsAccountFlg = 'F' ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND AccountIntID = ");
                strSQL.Append(Convert.ToString(iOldAccountID));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("UPDATE [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Account ");
                strSQL.Append("SET IsRetainedEarningsAccountFlg = 'T' ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND AccountIntID = ");
                // Only these two accounts are touched. Any other account already flagged 'T' in
                // the trial balance keeps its flag.
                strSQL.Append(Convert.ToString(iSelectedAccountID));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Replaces the exception with a new one that carries only the message text, so
                // callers lose the original exception type and stack trace.
                throw new Exception("ERROR RF_UpdateRetainedEarningAccount: " + e.Message);
            }
        }

        // method called by RF to clear ReversingOnRollforwardFlg in JE
        public void RF_ResetJEReversingOnRollforwardFlg(long iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_ResetJEReversingOnRollforwardFlg: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_ResetJEReversingOnRollforwardFlg: SQL connection not available.");
            }
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // Turns every reversing header of the trial balance back into an ordinary one.
                // RF_DeleteCJE removes headers whose two flags are both 'F', so running this reset
                // before that delete would make these entries eligible for deletion.
                strSQL.Append("UPDATE [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..JournalEntryHeader ");
                strSQL.Append("SET ReversingOnRollforwardFlg = 'F' ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND ReversingOnRollforwardFlg = 'T'");

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to insert new records into WriteUpYearBeginningBalance table
        public void RF_InsertWriteUpYearBeginningBalance(long iTBID
            , string sTempTable, DateTime currentDT, string sLocalBin)
        {
            // Both the temp table name and the bin name are required here, since the procedure
            // receives each of them as a parameter.
            if (string.IsNullOrEmpty(sTempTable) || string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_InsertWriteUpYearBeginningBalance: null or empty string provided for required string parameters.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_InsertWriteUpYearBeginningBalance: SQL connection not available.");
            }
            try
            {
                // Calls the procedure without a schema prefix, so SQL Server resolves it through
                // the caller's default schema. The name of the temp table whose rows are inserted
                // is passed as plain text in @TempTable.
                SqlCommand cmd = new SqlCommand("USP_TB_Admin_RFWriteUpYearBeginningBalanceInsSET"
                    , m_Connection);
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = 600;
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter paraTBID = cmd.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter paraTempTable = cmd.Parameters.Add("@TempTable", SqlDbType.VarChar);
                SqlParameter paraCurrentDT = cmd.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter paraLocalBin = cmd.Parameters.Add("@BinName", SqlDbType.VarChar);

                paraTBID.Value = iTBID;
                paraTempTable.Value = sTempTable;
                paraCurrentDT.Value = currentDT;
                paraLocalBin.Value = sLocalBin;

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to load clientbalance, otherbalance or commonbalance table
        public DataTable RF_GetBalanceTable(string sColumns, string strCondition
            , string sTABLE, long sTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sColumns) || string.IsNullOrEmpty(sTABLE) || string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR GetTable: null or empty string provided for required string parameters.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetTable: SQL connection not available.");
            }
            try
            {
                // get balance table
                StringBuilder strSQL = new StringBuilder();
                // Uses T-SQL's alias = expression form, so every returned row carries the passed
                // id rather than a stored column. For example, an id of 42 yields SELECT
                // TrialBalanceIntID = 42 followed by the caller's columns.
                strSQL.Append("SELECT TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(sTBID));
                // The column list is appended straight after the id with no separator, so it must
                // begin with a comma. For example, ", AccountIntID, BeginningBalance" gives "= 42,
                // AccountIntID, BeginningBalance".
                strSQL.Append(sColumns);
                strSQL.Append(" FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..");
                // The table name is appended as given, without brackets or QuoteName, so it must
                // already be a valid table reference inside the bin database.
                strSQL.Append(sTABLE);
                // The condition is optional and must carry its own keyword, such as "WHERE
                // PeriodIntNo = 3". A separating space is added only when its first character is
                // not whitespace.
                if ((strCondition != null) && (strCondition != ""))
                {
                    if (char.IsWhiteSpace(strCondition[0]) == false)
                    {
                        strSQL.Append(" ");
                    }
                    strSQL.Append(strCondition);
                }

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                // The result is loaded into a DataSet table named after sTABLE and returned by
                // that same name. Zero matching rows give an empty table with the selected columns
                // rather than null.
                sqlda.Fill(myDataSet, sTABLE);
                return myDataSet.Tables[sTABLE];
            }
            catch (Exception e)
            {
                // Wraps any failure in a new Exception with the table name and message. The
                // original exception type and stack trace are not kept.
                throw new Exception("ERROR GetTable(" + sTABLE + "): " + e.Message);
            }
        }

        // method called by RF to obtain Prior Period No in Consolidate tb
        public int RF_GetConsolidateTBFirstPPNo(long iTBID, int ReferencedMappingIntID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetConsolidateTBFirstPPNo: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_GetConsolidateTBFirstPPNo: SQL connection not available.");
            }
            // Stays -1 when no mapping row matches, so -1 is the not-found value callers see.
            int iPriorPeriodNo = -1;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // Reads a single PriorPeriodNo from the mapping rows for the given referenced
                // mapping id. There is no ORDER BY, so when several rows match, the server decides
                // which one comes first.
                strSQL.Append("SELECT TOP 1 PriorPeriodNo FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..BalanceTypePeriodMapping ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND ReferencedMappingIntID = ");
                strSQL.Append(Convert.ToString(ReferencedMappingIntID));

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                sqlda.Fill(myDataSet, "BalanceTypePeriodMapping");
                DataTable dt = myDataSet.Tables["BalanceTypePeriodMapping"];

                if (dt.Rows.Count > 0)
                {
                    // The row value goes through its string form and GaldalinConvert.ToInt16
                    // before being widened to int, so the result stays within the short range.
                    iPriorPeriodNo = GaldalinConvert.ToInt16(dt.Rows[0]["PriorPeriodNo"].ToString());
                }

                return iPriorPeriodNo;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to obtain counts of BalanceTypeIntID 103 mapping
        public DataTable RF_GetAllConsolidationSourceID(long iTBID
            , string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetAllConsolidationSourceID: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_GetAllConsolidationSourceID: SQL connection not available.");
            }
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // Returns the mapping ids whose BalanceTypeIntID is 103, in ascending order. A
                // trial balance with no such mappings yields an empty table, and the row count
                // gives the number of sources.
                strSQL.Append("SELECT BalanceTypePeriodMappingIntID FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..BalanceTypePeriodMapping ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND BalanceTypeIntID = 103");
                strSQL.Append(" ORDER BY BalanceTypePeriodMappingIntID ASC");

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                sqlda.Fill(myDataSet, "BalanceTypePeriodMapping");

                return myDataSet.Tables["BalanceTypePeriodMapping"];
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }
        // method called by RF to obtain list of revenue and expense account
        public DataTable RF_GetRevExpenseAccount(long iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetRevExpenseAccount: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_GetRevExpenseAccount: SQL connection not available.");
            }
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // DISTINCT is needed because an account mapped to several groupings would
                // otherwise appear once per grouping. The column is returned under the name UID.
                strSQL.Append("SELECT DISTINCT(A.AccountIntID) as UID FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Account A ");
                strSQL.Append("INNER JOIN ((([");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..AccountType AT ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..AccountClass AC ");
                strSQL.Append("ON AT.TrialBalanceIntID = AC.TrialBalanceIntID AND AT.AccountTypeIntID = AC.AccountTypeIntID) ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Grouping G ");
                strSQL.Append("ON AC.TrialBalanceIntID = G.TrialBalanceIntID AND AC.AccountClassIntID = G.AccountClassIntID) ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..MapAccountGrouping M ");
                strSQL.Append("ON G.TrialBalanceIntID = M.TrialBalanceIntID AND G.GroupingIntID = M.GroupingIntID) ");
                // Walks Account, MapAccountGrouping, Grouping, AccountClass and AccountType,
                // matching the trial balance id at every join. Accounts without a full chain to an
                // account type are not returned.
                strSQL.Append("ON A.TrialBalanceIntID = M.TrialBalanceIntID AND A.AccountIntID = M.AccountIntID ");
                // Keeps accounts whose account type name is 'R' or 'X'. An account reaches the
                // result if any of its groupings leads to one of those types.
                strSQL.Append("WHERE (((AT.Name='R') or (AT.Name='X'))) ");
                strSQL.Append("And A.TrialBalanceIntId = ");
                strSQL.Append(Convert.ToString(iTBID));

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                sqlda.Fill(myDataSet, "Account");

                return myDataSet.Tables["Account"];
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
         }

        // method called by RF to obtain balance column name
        public string RF_GetBalanceTypeTableColumnName(int BalanceTypeIntID
            , string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetBalanceTypeTableColumnName: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_GetBalanceTypeTableColumnName: SQL connection not available.");
            }

            // Stays empty when the balance type id has no luBalanceType row. That empty value is
            // what RF_GetRevExpenseTotalFromTEMP would place inside SUM().
            string sTableColumnName = string.Empty;
            try
            { 
                //check if the balance type, need to obtain the correct balance for prior period number
                StringBuilder strSQL = new StringBuilder();
                // luBalanceType is read without a trial balance filter, so the column name depends
                // only on the balance type id.
                strSQL.Append("SELECT TableColumnName FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..luBalanceType ");
                strSQL.Append("WHERE BalanceTypeIntID = ");
                strSQL.Append(Convert.ToString(BalanceTypeIntID));

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                sqlda.Fill(myDataSet, "luBalanceType");
                DataTable dt = myDataSet.Tables["luBalanceType"];

                if (dt.Rows.Count > 0)
                {
                    sTableColumnName = dt.Rows[0]["TableColumnName"].ToString();
                }

                return sTableColumnName;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to obtain max PeriodIntNo
        public int RF_GetMAXPeriodIntNo(long iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetMAXPeriodIntNo: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_GetMAXPeriodIntNo: SQL connection not available.");
            }

            // MAX always returns one row, with NULL when the trial balance has no periods. So the
            // row check passes, and the NULL reaches GaldalinConvert.ToInt16.
            int iMaxPeriodIntNo = -1;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // Finds the highest PeriodIntNo among all Period rows of the trial balance,
                // including rows with any PriorPeriodNo.
                strSQL.Append("SELECT MAX(PeriodIntNo) AS PeriodIntNo FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                sqlda.Fill(myDataSet, "Period");
                DataTable dt = myDataSet.Tables["Period"];

                if (dt.Rows.Count > 0)
                {
                    iMaxPeriodIntNo = GaldalinConvert.ToInt16(dt.Rows[0]["PeriodIntNo"].ToString());
                }

                return iMaxPeriodIntNo;
            }
            catch (Exception e)
            {
                // Failures, including a failed conversion of the returned value, come back as a
                // new Exception carrying only the message.
                throw new Exception("ERROR RF_GetMAXPeriodIntNo: " + e.Message);
            }
        }
        // method called by RF to obtain the ending fiscal year period
        public int RF_GetLastPeriodIntNo(long iTBID, string sAndCondition, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetLastPeriodIntNo: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_GetLastPeriodIntNo: SQL connection not available.");
            }

            // Stays -1 when no Period row satisfies the trial balance filter and the extra
            // condition.
            int iLastPeriodIntNo = -1;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("SELECT TOP 1 PeriodIntNo FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Period ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                // The extra condition is appended directly after the id, so it must begin with a
                // space and AND, for example " AND PriorPeriodNo = 0". An empty or null condition
                // adds nothing, and the query then returns the highest period overall.
                strSQL.Append(sAndCondition);
                // Descending order with TOP 1 yields the largest PeriodIntNo that passes the
                // filter.
                strSQL.Append(" ORDER BY PeriodIntNo DESC");

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                sqlda.Fill(myDataSet, "Period");
                DataTable dt = myDataSet.Tables["Period"];

                if (dt.Rows.Count > 0)
                {
                    iLastPeriodIntNo = GaldalinConvert.ToInt16(dt.Rows[0]["PeriodIntNo"].ToString());
                }

                return iLastPeriodIntNo;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to obtain prior period no for consolidate tb
        public int RF_GetFirstConsPriorPeriodNo(long iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetFirstConsPriorPeriodNo: null or empty string provided for required string parameter.");
            }
            // Returns -1 when no mapping qualifies. This method has no check for a missing
            // connection, so that failure surfaces through the wrapped message.
            int iFirstConsPeriodNo = -1;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("SELECT TOP 1 PriorPeriodNo FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..BalanceTypePeriodMapping ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PriorPeriodNo IS NOT NULL");
                // Among mapping rows with a non-null PriorPeriodNo and a ReferencedMappingIntID of
                // at least 10000, ascending order with TOP 1 gives the smallest PriorPeriodNo.
                strSQL.Append(" AND ReferencedMappingIntID >= 10000 ORDER BY PriorPeriodNo ASC");

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                sqlda.Fill(myDataSet, "BalanceTypePeriodMapping");
                DataTable dt = myDataSet.Tables["BalanceTypePeriodMapping"];

                if (dt.Rows.Count > 0)
                {
                    iFirstConsPeriodNo = GaldalinConvert.ToInt16(dt.Rows[0]["PriorPeriodNo"].ToString());
                }

                return iFirstConsPeriodNo;
            }
            catch (Exception e)
            {
                throw new Exception("ERROR RF_GetFirstConsPriorPeriodNo: " + e.Message);
            }
        }

        // method called by RF to obtain Retained Earning Account
        public int RF_GetRetainedEarningAccount(long iTBID, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetRetainedEarningAccount: null or empty string provided for required string parameter.");
            }
            // Stays -1 when no account of the trial balance is flagged 'T'. A -1 account id
            // matches no row in RF_UpdateRetainedEarningAccountBalanceFromTEMP, so passing it
            // there changes nothing.
            int iRetainedEarningAccount = -1;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("SELECT TOP 1 AccountIntID FROM [");
                strSQL.Append(QuoteName(sLocalBin));
                strSQL.Append("]..Account ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                // Only the first flagged account is returned. If several accounts carry 'T', which
                // one comes back is left to the server, since there is no ORDER BY.
                strSQL.Append(" AND IsRetainedEarningsAccountFlg = 'T'");

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                sqlda.Fill(myDataSet, "Account");
                DataTable dt = myDataSet.Tables["Account"];

                if (dt.Rows.Count > 0)
                {
                    // Converts with Convert.ToInt32 rather than GaldalinConvert.ToInt16, so
                    // account ids beyond the short range are kept.
                    iRetainedEarningAccount = Convert.ToInt32(dt.Rows[0]["AccountIntID"].ToString());
                }

                return iRetainedEarningAccount;
            }
            catch (Exception e)
            {
                throw new Exception("ERROR RF_GetRetainedEarningAccount: " + e.Message);
            }
        }

        // method called by RF to create current period after execute stored procedure call USP_TB_ADMIN_RFCreateCurrentPeriod
        public void RF_CreateCurrentPeriod(long iTBID, int PeriodIntNo
            , DateTime currentDT, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_CreateCurrentPeriod: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_CreateCurrentPeriod: SQL connection not available.");
            }
            try
            {
                // Creating the current period is done inside this procedure. This call uses the
                // 300-second timeout, not the 600 used by the calculation procedures.
                SqlCommand cmd = new SqlCommand("dbo.USP_TB_Admin_RFCreateCurrentPeriod", m_Connection);
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter paraTBID = cmd.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                // The period number is sent as SmallInt. An int outside -32768 to 32767 cannot be
                // converted and fails when the command executes.
                SqlParameter paraPeriodIntNo = cmd.Parameters.Add("@PeriodIntNo", SqlDbType.SmallInt);
                SqlParameter paraCurrentDT = cmd.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter paraLocalBin = cmd.Parameters.Add("@BinName", SqlDbType.VarChar);

                paraTBID.Value = iTBID;
                paraPeriodIntNo.Value = PeriodIntNo;
                paraCurrentDT.Value = currentDT;
                paraLocalBin.Value = sLocalBin;

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to create CP consolidate data after executing stored procedure call USP_TB_ADMIN_RFCreateCPConsolidate
        public void RF_CreateCPConsolidate(long iTBID, int PeriodIntNo, int PriorPeriodNo
            , DateTime currentDT, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_CreateCPConsolidate: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_CreateCPConsolidate: SQL connection not available.");
            }
            try
            {
                // Passes both the period number and the prior period number, so the procedure gets
                // the pair for the consolidated current period it builds.
                SqlCommand cmd = new SqlCommand("dbo.USP_TB_Admin_RFCreateCPConsolidate", m_Connection);
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter paraCCTBID = cmd.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter paraCCPeriodIntNo = cmd.Parameters.Add("@PeriodIntNo", SqlDbType.SmallInt);
                SqlParameter paraCCPriorPeriodNo = cmd.Parameters.Add("@PriorPeriodNo", SqlDbType.SmallInt);
                SqlParameter paraCCLastUpdatedDtTm = cmd.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter paraCCBinName = cmd.Parameters.Add("@BinName", SqlDbType.VarChar);

                paraCCTBID.Value = iTBID;
                paraCCPeriodIntNo.Value = PeriodIntNo;
                paraCCPriorPeriodNo.Value = PriorPeriodNo;
                paraCCLastUpdatedDtTm.Value = currentDT;
                paraCCBinName.Value = sLocalBin;

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to update/insert balance data after executing stored procedure call USP_TB_ADMIN_RFCalculateJEsBalanceFromTEMP
        public void RF_CalculateJEBalancesFromTEMP(long iTBID
            , DateTime currentDT, string sLocalBin
            , string sTempClientBalance, string sTempOtherBalance, string sTempCommonBalance)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_CalculateJEBalancesFromTEMP: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_CalculateJEBalancesFromTEMP: SQL connection not available.");
            }
            try
            {
                // The names of the three temp balance tables are passed as strings. The procedure
                // runs on the same session, so it can see the temporary tables that session
                // created.
                SqlCommand cmd = new SqlCommand("USP_TB_Admin_RFCalculateJEsBalanceFromTEMP"
                    , m_Connection);
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                // The calculation procedures get ten minutes, because they work over whole balance
                // tables.
                cmd.CommandTimeout = 600;
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter paraTBID = cmd.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter paraTempClientBalance = cmd.Parameters.Add("@TempClientBalance", SqlDbType.VarChar);
                SqlParameter paraTempOtherBalance = cmd.Parameters.Add("@TempOtherBalance", SqlDbType.VarChar);
                SqlParameter paraTempCommonBalance = cmd.Parameters.Add("@TempCommonBalance", SqlDbType.VarChar);
                SqlParameter paraCurrentDT = cmd.Parameters.Add("@LastUpdatedDtTm", SqlDbType.DateTime);
                SqlParameter paraLocalBin = cmd.Parameters.Add("@BinName", SqlDbType.VarChar);

                paraTBID.Value = iTBID;
                paraTempClientBalance.Value = sTempClientBalance;
                paraTempOtherBalance.Value = sTempOtherBalance;
                paraTempCommonBalance.Value = sTempCommonBalance;
                paraCurrentDT.Value = currentDT;
                paraLocalBin.Value = sLocalBin;

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to update beginning balance after executing stored procedure USP_TB_ADMIN_RFCalculateBeginningBalanceFromTEMP
        public void RF_CalculateBeginningBalanceFromTEMP(long iTBID, int PeriodIntNo
            , int iTrialBalanceType, string sLocalBin
            , string sTempClientBalance, string sTempOtherBalance, string sTempCommonBalance)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_CalculateBeginningBalanceFromTEMP: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_CalculateBeginningBalanceFromTEMP: SQL connection not available.");
            }
            try
            {
                SqlCommand cmd = new SqlCommand("USP_TB_Admin_RFCalculateBeginningBalanceFromTEMP"
                    , m_Connection);
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = 600;
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter paraTBID = cmd.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                // The trial balance type is passed along with the period, so the procedure
                // receives the type as an input next to the period and the temp tables.
                SqlParameter paraTrialBalanceTypeIntID = cmd.Parameters.Add("@TrialBalanceTypeIntID", SqlDbType.SmallInt);
                SqlParameter paraPeriodIntNo = cmd.Parameters.Add("@PeriodIntNo", SqlDbType.SmallInt);
                SqlParameter paraTempClientBalance = cmd.Parameters.Add("@TempClientBalance", SqlDbType.VarChar);
                SqlParameter paraTempOtherBalance = cmd.Parameters.Add("@TempOtherBalance", SqlDbType.VarChar);
                SqlParameter paraTempCommonBalance = cmd.Parameters.Add("@TempCommonBalance", SqlDbType.VarChar);
                SqlParameter paraLocalBin = cmd.Parameters.Add("@BinName", SqlDbType.VarChar);

                paraTBID.Value = iTBID;
                paraTrialBalanceTypeIntID.Value = iTrialBalanceType;
                paraPeriodIntNo.Value = PeriodIntNo;
                paraTempClientBalance.Value = sTempClientBalance;
                paraTempOtherBalance.Value = sTempOtherBalance;
                paraTempCommonBalance.Value = sTempCommonBalance;
                paraLocalBin.Value = sLocalBin;

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to update balance after executing stored procedure USP_TB_ADMIN_RFCalculateBalanceCurrentPeriodFromTEMP
        public void RF_CalculateBalanceCurrentPeriodFromTEMP(long iTBID, int PeriodIntNo
            , int iTrialBalanceType, string sLocalBin
            , string sTempClientBalance, string sTempOtherBalance, string sTempCommonBalance)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_CalculateBalanceCurrentPeriodFromTEMP: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_CalculateBalanceCurrentPeriodFromTEMP: SQL connection not available.");
            }
            try
            {
                //if consolidate TB, call consolidate CP stored procedure
                string strProcName = "USP_TB_Admin_RFCalculateBalanceCurrentPeriodFromTEMP";
                // A consolidated trial balance uses a different procedure. Both procedures receive
                // the same seven parameters, so only the procedure name changes.
                if (iTrialBalanceType == (int)TrialBalanceType.Consolidated)
                {
                    strProcName = "USP_TB_Admin_RFCalculateBalanceCPConsolidateFromTEMP";
                }

                SqlCommand cmd = new SqlCommand(strProcName, m_Connection);
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = 600;
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter paraTBID = cmd.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter paraTrialBalanceTypeIntID = cmd.Parameters.Add("@TrialBalanceTypeIntID", SqlDbType.SmallInt);
                SqlParameter paraPeriodIntNo = cmd.Parameters.Add("@PeriodIntNo", SqlDbType.SmallInt);
                SqlParameter paraTempClientBalance = cmd.Parameters.Add("@TempClientBalance", SqlDbType.VarChar);
                SqlParameter paraTempOtherBalance = cmd.Parameters.Add("@TempOtherBalance", SqlDbType.VarChar);
                SqlParameter paraTempCommonBalance = cmd.Parameters.Add("@TempCommonBalance", SqlDbType.VarChar);
                SqlParameter paraLocalBin = cmd.Parameters.Add("@BinName", SqlDbType.VarChar);

                paraTBID.Value = iTBID;
                paraTrialBalanceTypeIntID.Value = iTrialBalanceType;
                paraPeriodIntNo.Value = PeriodIntNo;
                paraTempClientBalance.Value = sTempClientBalance;
                paraTempOtherBalance.Value = sTempOtherBalance;
                paraTempCommonBalance.Value = sTempCommonBalance;
                paraLocalBin.Value = sLocalBin;

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to obtain the revenue and expense total
        public double RF_GetRevExpenseTotalFromTEMP(long iTBID, int iFromBalanceType, int PeriodIntNo
            , string sListAccount, string sLocalBin
            , string sTempClientBalance, string sTempOtherBalance, string sTempCommonBalance)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetRevExpenseTotalFromTEMP: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_GetRevExpenseTotalFromTEMP: SQL connection not available.");
            }
            // Rejects a balance type id of zero, a negative id, or any id above
            // TotalCurrentYearAdjustments before any query runs, because the routing below covers
            // only that range.
            if (iFromBalanceType <= 0 || iFromBalanceType > (int)Constants.BalanceType.TotalCurrentYearAdjustments)
            {
                throw new Exception("ERROR RF_GetRevExpenseTotalFromTEMP: Invalid BalanceTypeIntID for obtaining Revenue+Expense total.");
            }
            double dblRevExpenseTotal = 0;
            try
            {
                string strClientBalanceTable = string.Empty;
                // Routes by enum order: ids below TotalStateYear read the client temp table, ids
                // from TotalStateYear up to just below BeginningBalancePriorYear read the common
                // temp table, and the rest read the other temp table.
                if (iFromBalanceType < (int)Constants.BalanceType.TotalStateYear)
                {
                    strClientBalanceTable = sTempClientBalance;
                }
                else if (iFromBalanceType < (int)Constants.BalanceType.BeginningBalancePriorYear)
                {
                    strClientBalanceTable = sTempCommonBalance;
                }
                else
                {
                    strClientBalanceTable = sTempOtherBalance;
                }

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("SELECT SUM(");
                // Looks up the balance column through a separate query on the same connection and
                // transaction. An id with no luBalanceType row gives an empty name, which leaves
                // SUM() with no argument and makes the query fail.
                strSQL.Append(RF_GetBalanceTypeTableColumnName(
                    iFromBalanceType, sLocalBin));
                strSQL.Append(") AS RevExpenseTotal FROM [#");
                strSQL.Append(QuoteName(strClientBalanceTable));
                strSQL.Append("]");
                strSQL.Append(" WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));
                strSQL.Append(" AND AccountIntID IN (");
                // The account list is placed inside IN ( ) as given, so it must be a
                // comma-separated list of ids, such as "101,102,205". An empty list produces "IN
                // ()", which SQL Server rejects.
                strSQL.Append(sListAccount);
                strSQL.Append(")");

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                // The DataSet table is named after the temp table name, and the result is read
                // back under that same name.
                sqlda.Fill(myDataSet, strClientBalanceTable);
                DataTable dt = myDataSet.Tables[strClientBalanceTable];
                if (dt.Rows.Count > 0)
                {
                    // SUM over zero matching rows returns NULL, whose DBNull value turns into an
                    // empty string. That case leaves the total at 0 instead of failing the
                    // conversion to double.
                    if (dt.Rows[0]["RevExpenseTotal"].ToString() != string.Empty)
                        dblRevExpenseTotal = Convert.ToDouble(dt.Rows[0]["RevExpenseTotal"].ToString());
                }

                return dblRevExpenseTotal;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to get CurP beginning balance
        public DataTable RF_GetJointBalanceFromTEMP(long iTBID, int PeriodIntNo
            , string sTempBalance, string sLocalBin)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_GetJointBalanceFromTEMP: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_GetJointBalanceFromTEMP: SQL connection not available.");
            }
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // Returns only AccountIntID and BeginningBalance for one period from the chosen
                // temp balance table.
                strSQL.Append("SELECT B.AccountIntID, B.BeginningBalance FROM [#");
                strSQL.Append(QuoteName(sTempBalance));
                strSQL.Append("] B ");
                strSQL.Append("INNER JOIN [");
                strSQL.Append(QuoteName(sLocalBin));
                // The inner join drops temp rows whose account has no Account row in the bin for
                // the same trial balance.
                strSQL.Append("]..Account A ON ((B.TrialBalanceIntID = A.TrialBalanceIntID) AND (B.AccountIntID = A.AccountIntID)) ");
                strSQL.Append("WHERE B.PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));
                strSQL.Append(" AND B.TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandText = strSQL.ToString();

                SqlDataAdapter sqlda = new SqlDataAdapter();
                sqlda.SelectCommand = cmd;
                DataSet myDataSet = new DataSet();
                // The result table is always named ClientBalance, whichever temp table was read.
                sqlda.Fill(myDataSet, "ClientBalance");

                return myDataSet.Tables["ClientBalance"];
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to wipe out zero balance account
        public void RF_WipeOutZeroBalanceFromTEMP(long iTBID, string sLocalBin
            , string sTempClientBalance, string sTempOtherBalance, string sTempCommonBalance)
        {
            if (string.IsNullOrEmpty(sLocalBin))
            {
                throw new Exception("ERROR RF_WipeOutZeroBalanceFromTEMP: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_WipeOutZeroBalanceFromTEMP: SQL connection not available.");
            }
            try
            {
                // The zero-balance wipe is done inside this procedure, with the three temp table
                // names and the bin name passed as parameters.
                SqlCommand cmd = new SqlCommand("USP_TB_Admin_RFWipeOutZeroBalanceFromTEMP"
                    , m_Connection);
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = 600;
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter paraTBID = cmd.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter paraTempClientBalance = cmd.Parameters.Add("@TempClientBalance", SqlDbType.VarChar);
                SqlParameter paraTempOtherBalance = cmd.Parameters.Add("@TempOtherBalance", SqlDbType.VarChar);
                SqlParameter paraTempCommonBalance = cmd.Parameters.Add("@TempCommonBalance", SqlDbType.VarChar);
                SqlParameter paraLocalBin = cmd.Parameters.Add("@BinName", SqlDbType.VarChar);

                paraTBID.Value = iTBID;
                paraTempClientBalance.Value = sTempClientBalance;
                paraTempOtherBalance.Value = sTempOtherBalance;
                paraTempCommonBalance.Value = sTempCommonBalance;
                paraLocalBin.Value = sLocalBin;

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        //method called by RF to copy write up tb beginning balance to current period 
        public void RF_WUTBSetBeginningBalanceFromTEMP(long iTBID, int PeriodIntNo
            , int NewPeriodIntNo, int BalanceTypeIntID, string sBalanceType, DateTime currentDT, string sLocalBin, 
            string sTempClientBalance, string sTempOtherBalance, string sTempCommonBalance)
        {
            // The balance type text is required together with the bin name, and the procedure
            // receives it as @BalanceType.
            if (string.IsNullOrEmpty(sLocalBin) || string.IsNullOrEmpty(sBalanceType))
            {
                throw new Exception("ERROR RF_WUTBSetBeginningBalanceFromTEMP: null or empty string provided for required string parameters.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_WUTBSetBeginningBalanceFromTEMP: SQL connection not available.");
            }
            try
            {
                SqlCommand cmd = new SqlCommand("USP_TB_Admin_RFWUTBSetBeginningBalanceFromTEMP"
                    , m_Connection);
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = 600;
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter paraTBID = cmd.Parameters.Add("@TrialBalanceIntID", SqlDbType.BigInt);
                SqlParameter paraPeriodIntNo = cmd.Parameters.Add("@PeriodIntNo", SqlDbType.SmallInt);
                // The source period goes in @PeriodIntNo and the target period in @CurPeriodIntNo,
                // so the order of the two int arguments matters. Unlike the other procedure calls
                // here, no bin name parameter is sent.
                SqlParameter paraNewPeriodIntNo = cmd.Parameters.Add("@CurPeriodIntNo", SqlDbType.SmallInt);
                SqlParameter paraBalanceTypeIntID = cmd.Parameters.Add("@BalanceTypeIntID", SqlDbType.SmallInt);
                SqlParameter paraBalanceType = cmd.Parameters.Add("@BalanceType", SqlDbType.VarChar);
                SqlParameter paraTempClientBalance = cmd.Parameters.Add("@TempClientBalance", SqlDbType.VarChar);
                SqlParameter paraTempOtherBalance = cmd.Parameters.Add("@TempOtherBalance", SqlDbType.VarChar);
                SqlParameter paraTempCommonBalance = cmd.Parameters.Add("@TempCommonBalance", SqlDbType.VarChar);
                // This procedure takes the timestamp as @LastChangedDtTm, unlike the
                // @LastUpdatedDtTm name the other procedures use.
                SqlParameter paraCurrentDT = cmd.Parameters.Add("@LastChangedDtTm", SqlDbType.DateTime);

                paraTBID.Value = iTBID;
                paraPeriodIntNo.Value = PeriodIntNo;
                paraNewPeriodIntNo.Value = NewPeriodIntNo;
                paraBalanceTypeIntID.Value = BalanceTypeIntID;
                paraBalanceType.Value = sBalanceType;
                paraTempClientBalance.Value = sTempClientBalance;
                paraTempOtherBalance.Value = sTempOtherBalance;
                paraTempCommonBalance.Value = sTempCommonBalance;
                paraCurrentDT.Value = currentDT;

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to wipe out ClientJournalEntries, StateTaxJournalEntries, OtherJournalEntriesOne, OtherJournalEntriesTwo, OtherJournalEntriesThree, AdjustingJournalEntries, ReclassifyingJournalEntries, FederalTaxJournalEntries
        public void RF_ZeroJournalEntryBalanceFromTEMP(long iTBID, int PeriodIntNo
            , string sTempClientBalance, string sTempOtherBalance, string sTempCommonBalance)
        {
            // All three temp table names are required, because each one gets its own UPDATE below.
            if (string.IsNullOrEmpty(sTempClientBalance) || string.IsNullOrEmpty(sTempOtherBalance) 
                || string.IsNullOrEmpty(sTempCommonBalance))
            {
                throw new Exception("ERROR RF_ZeroJournalEntryBalanceFromTEMP: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_ZeroJournalEntryBalanceFromTEMP: SQL connection not available.");
            }
            try
            {
                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                StringBuilder strSQL = new StringBuilder();
                // Zeros the journal entry columns of one period in each temp table while leaving
                // the beginning balance and the other columns unchanged.
                strSQL.Append("UPDATE [#");
                strSQL.Append(QuoteName(sTempClientBalance));
                strSQL.Append("] SET ClientJournalEntries = 0 ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("UPDATE [#");
                strSQL.Append(QuoteName(sTempOtherBalance));
                // The other temp table holds the state tax column and the three other journal
                // entry columns, so all four are zeroed in one statement.
                strSQL.Append("] SET StateTaxJournalEntries = 0, OtherJournalEntriesOne = 0, OtherJournalEntriesTwo = 0, OtherJournalEntriesThree = 0 ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();

                strSQL.Remove(0, strSQL.Length);
                strSQL.Append("UPDATE [#");
                strSQL.Append(QuoteName(sTempCommonBalance));
                // The common temp table holds the adjusting, reclassifying and federal tax
                // columns.
                strSQL.Append("] SET AdjustingJournalEntries = 0, ReclassifyingJournalEntries = 0, FederalTaxJournalEntries = 0 ");
                strSQL.Append("WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Failures are wrapped in a new Exception with only the message, so the type and
                // stack trace of the original are not kept.
                throw new Exception("ERROR RF_ZeroJournalEntryBalanceFromTEMP: " + e.Message);
            }
        }

        // method called by RF to wipe out beginning balance
        public void RF_ZeroOutBeginningBalanceAIDFromTEMP(long iTBID, long PeriodIntNo
            , string sListAccount, string sTempClientBalance)
        {
            if (string.IsNullOrEmpty(sTempClientBalance) && string.IsNullOrEmpty(sListAccount))
            {
                throw new Exception("ERROR RF_ZeroOutBeginningBalanceAIDFromTEMP: null or empty string provided for required string parameters.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_ZeroOutBeginningBalanceAIDFromTEMP: SQL connection not available.");
            }
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // Sets BeginningBalance to 0 for the listed accounts in one period of the client
                // temp table. Accounts not listed keep their balance.
                strSQL.Append("UPDATE [#");
                strSQL.Append(QuoteName(sTempClientBalance));
                strSQL.Append("] SET BeginningBalance = 0 ");
                strSQL.Append("WHERE TrialBalanceIntId = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND PeriodIntNo = ");
                strSQL.Append(Convert.ToString(PeriodIntNo));
                strSQL.Append(" AND AccountIntID IN (");
                // The list goes inside IN ( ) as given and must be comma-separated ids, such as
                // "101,102"; an empty list makes the statement invalid.
                strSQL.Append(sListAccount);
                strSQL.Append(")");

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        // method called by RF to update BeginningBalance 
        public void RF_UpdateRetainedEarningAccountBalanceFromTEMP(long iTBID, int iRetainedEarningAccount
            , int PeriodIntNo, double RevExpenseTotal, string sTempClientBalance)
        {
            if (string.IsNullOrEmpty(sTempClientBalance))
            {
                throw new Exception("ERROR RF_UpdateRetainedEarningAccountBalanceFromTEMP: null or empty string provided for required string parameter.");
            }
            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR RF_UpdateRetainedEarningAccountBalanceFromTEMP: SQL connection not available.");
            }
            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("UPDATE [#");
                strSQL.Append(QuoteName(sTempClientBalance));
                // Adds to the existing beginning balance rather than replacing it, so calling this
                // twice for the same period adds the total twice.
                strSQL.Append("] SET BeginningBalance = BeginningBalance + (");
                // The invariant culture keeps a dot as the decimal separator. For example, 1234.5
                // becomes "1234.5" rather than "1234,5", which SQL would split into two values.
                // The parentheses keep a negative total readable, as in "BeginningBalance +
                // (-250.75)".
                strSQL.Append(Convert.ToString(RevExpenseTotal, CultureInfo.InvariantCulture));
                strSQL.Append(")");
                strSQL.Append(" WHERE TrialBalanceIntID = ");
                strSQL.Append(Convert.ToString(iTBID));
                strSQL.Append(" AND AccountIntID = ");
                strSQL.Append(Convert.ToString(iRetainedEarningAccount));
                strSQL.Append(" AND PeriodIntNo = ");
                // Only the single row for this account and period changes. If the account or the
                // period has no temp row, the update affects nothing and raises no error.
                strSQL.Append(Convert.ToString(PeriodIntNo));

                SqlCommand cmd = m_Connection.CreateCommand();
                if (m_pTransaction != null)
                {
                    cmd.Transaction = m_pTransaction;
                }
                cmd.CommandTimeout = m_iRFTimeOut;
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = strSQL.ToString();
                cmd.ExecuteNonQuery();
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

   }
}
