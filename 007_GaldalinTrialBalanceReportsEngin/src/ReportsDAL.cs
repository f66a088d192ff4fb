/*
 * Reads and writes report settings and lookup data for a trial balance stored in a bin database.
 * GetTrialBalanceBin finds that database's name through the Bin and TrialBalance tables on the
 * shared m_Connection, and most readers then query [name]..Table on that same connection. Stored
 * procedure calls and GetPriorPeriodSequenceNo instead open a short-lived connection whose string
 * GetTBBinDatabaseConnectionString derives from the same lookup. The private GetCommaSeparated
 * overloads and CheckIdList shape ID lists spliced into SQL, and the two stored procedure helpers
 * dispose their own connection in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Data;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Tracing = Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportsDAL : SQLDAL
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportsDAL()
        {
            // The inherited ConnectionString is set from the "TB_LocalAdmin" entry;
            // GetTBAdminConnectionString asks GetConnectionString for the same key when a separate
            // admin connection is needed.
            ConnectionString = GetConnectionString("TB_LocalAdmin");
        }

        /// <summary>
        /// Deletes the Column Set assigned to the trial balance from the Binder DB
        /// </summary>
        /// <param name="tbid">ID of the trial balance</param>
        /// <returns>The Number of rows affected</returns>
        public int DeleteColumnSet(Int64 tbid)
        {
            int result = 0;
            SqlParameter trialbalanceIntID = null;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR DeleteColumnSet: SQL connection not available.");
            }

            try
            {
                trialbalanceIntID = new SqlParameter("i_iTrialBalanceIntID", tbid);

                // Runs on its own connection to the bin database rather than on m_Connection, and
                // returns the count from ExecuteNonQuery, which is -1 if the procedure turns
                // NOCOUNT on.
                result = GetResultUsingStoredProcedure(GetTBBinDatabaseConnectionString(tbid), "USP_TB_Bin_RPTLeadSheetFormatDel", new SqlParameter[] { trialbalanceIntID });
            }
            catch (Exception ex)
            {
                // Failures from the bin lookup, the procedure or the connection all arrive here
                // and leave as a plain Exception carrying only the original message.
                throw new Exception("ERROR DeleteColumnSet: " + ex.Message);
            }
            return result;
        }


        //to get balancetypeperiodmapping data by tbid,balancetype and period columns
        public DataTable GetBalanceTypePeriodMapping(Int64 tbid, int priorPeriodNo, Int16 ViewIntId, bool includeVariance)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetBalanceTypePeriodMapping: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                // Lists the balance columns of one view in that view's column order: ViewColumns
                // links each mapping to the view and supplies Sequence, and joining on both
                // TrialBalanceIntID and the mapping ID keeps rows of other trial balances out.
                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT b.BalanceTypePeriodMappingIntID, b.BalanceTypeIntID, b.Description, b.Abbreviation, b.Formula, b.ReferencedMappingIntID FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..BalanceTypePeriodMapping b ");
                sqlStmt.Append("INNER JOIN [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..ViewColumns v ON ");
                sqlStmt.Append("b.TrialBalanceIntID = v.TrialBalanceIntID and b.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID");
                sqlStmt.Append(" WHERE b.TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" AND v.ViewIntID = ");
                sqlStmt.Append(ViewIntId);
                // When includeVariance is false, mappings whose BalanceTypeIntID is 101 are
                // dropped; when it is true, every mapping placed in the view is returned.
                if (!includeVariance)
                {
                    sqlStmt.Append(" AND b.BalanceTypeIntID <> 101");
                }
                sqlStmt.Append(" ORDER BY v.Sequence");
                sqlCommand = m_Connection.CreateCommand();
                // 300 seconds, the same client-side limit set on every command in this class.
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "BalanceTypePeriodMapping");
                return tableContainer.Tables["BalanceTypePeriodMapping"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetBalanceTypePeriodMapping: " + ex.Message);
            }
        }

        //to get balancetypeperiodmapping data by tbid,balancetype and period columns
        public DataTable GetBalanceTypePeriodMapping(Int64 tbid, int priorPeriodNo, Int16 ViewIntId)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetBalanceTypePeriodMapping: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                // Unlike the four-argument overload, this one drops BalanceTypeIntID 101
                // unconditionally and also returns PriorPeriodNo and the view's Sequence, so
                // callers can read a column's position directly.
                sqlStmt.Append("SELECT b.BalanceTypePeriodMappingIntID, b.PriorPeriodNo, b.BalanceTypeIntID, b.Description, b.Abbreviation, b.Formula, b.ReferencedMappingIntID, v.Sequence FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..BalanceTypePeriodMapping b ");
                sqlStmt.Append("INNER JOIN [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..ViewColumns v ON ");
                sqlStmt.Append("b.TrialBalanceIntID = v.TrialBalanceIntID and b.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID");
                sqlStmt.Append(" WHERE b.TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" AND v.ViewIntID = ");
                sqlStmt.Append(ViewIntId);
                sqlStmt.Append(" AND b.BalanceTypeIntID <> 101");
                sqlStmt.Append(" ORDER BY v.Sequence");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "BalanceTypePeriodMapping");
                return tableContainer.Tables["BalanceTypePeriodMapping"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetBalanceTypePeriodMapping: " + ex.Message);
            }
        }


        /// <summary>
        /// Lists mappings of the trial balance across all views. With no ViewIntID filter, a
        /// mapping placed in two views comes back twice, and the ViewIntID column tells the copies
        /// apart.
        /// </summary>
        public DataTable GetBalanceTypePeriodMapping(Int64 tbid)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetBalanceTypePeriodMapping: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT b.BalanceTypePeriodMappingIntID, b.PriorPeriodNo, b.BalanceTypeIntID, b.Description, b.Abbreviation, b.Formula, b.ReferencedMappingIntID, v.ViewIntID FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..BalanceTypePeriodMapping b ");
                sqlStmt.Append("INNER JOIN [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..ViewColumns v ON ");
                sqlStmt.Append("b.TrialBalanceIntID = v.TrialBalanceIntID and b.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID");
                sqlStmt.Append(" WHERE b.TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" AND b.BalanceTypeIntID <> 101");
                sqlStmt.Append(" ORDER BY v.Sequence");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "BalanceTypePeriodMapping");
                return tableContainer.Tables["BalanceTypePeriodMapping"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetBalanceTypePeriodMapping: " + ex.Message);
            }
        }

        /// <summary>
        /// Looks up one mapping by its ID with no view or balance type filter, so a mapping of type
        /// 101 is returned here as well.
        /// </summary>
        public DataRow GetBalanceTypePeriodMappingRow(Int64 tbid, int priorPeriodNo, Int16 btpmid)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;
            DataTable tables;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetBalanceTypePeriodMappingRow: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT BalanceTypePeriodMappingIntID, PriorPeriodNo, BalanceTypeIntID, Description, Abbreviation, Formula FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..BalanceTypePeriodMapping ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" AND BalanceTypePeriodMappingIntID = ");
                sqlStmt.Append(btpmid);
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "BalanceTypePeriodMapping");
                tables = tableContainer.Tables["BalanceTypePeriodMapping"];

                // Only the first row is returned if several match; null means no mapping with that
                // ID exists in the trial balance.
                if (tables.Rows.Count > 0)
                {
                    return tables.Rows[0];
                }
                else { return null; }
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetBalanceTypePeriodMappingRow: " + ex.Message);
            }
        }

        /// <summary>
        /// Gets all balance types through USP_TB_Bin_BalanceTypeSelAllByTBID on the bin database.
        /// The m_Connection check still guards the call even though the procedure runs on a
        /// separate connection, and any failure is rewrapped with a "GetFund" message prefix.
        /// </summary>
        public DataTable GetbalanceTypes(Int64 tbid, int priorPeriodNo)
        {
            SqlParameter trialbalanceIntID = null;
            SqlParameter periodNo = null;

            DataTable allBalanceTypes = null;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetFund: SQL connection not available.");
            }

            try
            {

                // A fresh SqlParameter array is built on every call; a SqlParameter can sit in
                // only one command's parameter collection at a time, so these objects cannot be
                // shared between calls.
                trialbalanceIntID = new SqlParameter("i_iTrialBalanceIntID", tbid);
                periodNo = new SqlParameter("i_PriorPeriodNo", priorPeriodNo);

                allBalanceTypes = GetDataSetUsingStoredProcedure(GetTBBinDatabaseConnectionString(tbid), "USP_TB_Bin_BalanceTypeSelAllByTBID", new SqlParameter[] { trialbalanceIntID, periodNo });
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetFund: " + ex.Message);
            }
            return allBalanceTypes;
        }

        /// <summary>
        /// Returns the mappings whose IDs are in balanceTypeList, excluding BalanceTypeIntID 101;
        /// the query has no ORDER BY, so row order is up to the server.
        /// </summary>
        public DataTable GetBalanceTypesByIds(Int64 tbid, List<int> balanceTypeList)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetBalanceTypesByIds: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT b.BalanceTypePeriodMappingIntID, b.PriorPeriodNo, b.BalanceTypeIntID, b.Description, b.Abbreviation, b.Formula, b.ReferencedMappingIntID FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..BalanceTypePeriodMapping b ");
                sqlStmt.Append(" WHERE b.TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" AND b.BalanceTypePeriodMappingIntID in ");
                sqlStmt.Append("(");
                // An empty list writes "-1" so the IN clause stays valid SQL: [4, 7] produces
                // "(4,7)" and [] produces "(-1)". A null list throws NullReferenceException inside
                // the try and is rewrapped.
                if (balanceTypeList.Count > 0)
                {
                    for (int i = 0; i < balanceTypeList.Count; i++)
                    {
                        if (i != 0)
                            sqlStmt.Append(",");
                        sqlStmt.Append(balanceTypeList[i]);
                    }
                }
                else
                {
                    sqlStmt.Append("-1");
                }
                sqlStmt.Append(")");
                sqlStmt.Append(" AND b.BalanceTypeIntID <> 101");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "BalanceTypesByIds");
                return tableContainer.Tables["BalanceTypesByIds"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetBalanceTypesByIds: " + ex.Message);
            }
        }

        public DataTable GetBalanceTypeVariance(Int64 tbid, short priorPeriodNo)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetBalanceTypeVariance: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT BalanceTypePeriodMappingIntID, BalanceTypeIntID, Description, Abbreviation, Formula FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..BalanceTypePeriodMapping ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" AND PriorPeriodNo = ");
                sqlStmt.Append(priorPeriodNo);
                // Only mappings for the given prior period whose BalanceTypeIntID is none of 1, 2
                // and 101 are returned.
                sqlStmt.Append(" AND BalanceTypeIntID NOT IN (1, 2, 101)");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "BalanceTypeVariance");
                return tableContainer.Tables["BalanceTypeVariance"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetBalanceTypeVariance: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the balance columns tied to one prior period, each with a Type taken from
        /// luBalanceType and a Sequence that ROW_NUMBER numbers 1, 2, 3 in mapping ID order;
        /// mapping IDs 12, 15 and 20 get 1, 2 and 3.
        /// </summary>
        public DataTable GetBalancyTypePeriodMappingTB(Int64 tbid, int priorPeriodNo)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetFund: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                // ROW_NUMBER is computed after the joins and filters, so Sequence counts only the
                // rows that survive them and has no gaps.
                sqlStmt.Append("SELECT    m.BalanceTypePeriodMappingIntID, m.Description AS Description, m.Abbreviation AS Abbrev, " +
                               "t.CategoryIntID AS Type, m.BalanceTypeIntID as CurrentColID, m.Formula, " +
                               "ROW_NUMBER() OVER (ORDER BY m.BalanceTypePeriodMappingIntID) AS 'Sequence' FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append(@"]..BalanceTypePeriodMapping AS m ");
                sqlStmt.Append(@"inner join [" + binName + "]..luBalanceType as t ON m.BalanceTypeIntID = t.BalanceTypeIntID INNER JOIN [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..BalanceTypePeriodMapping as m1  ");
                // m is paired with a second mapping m1 in one of two ways: the same
                // BalanceTypeIntID when m1's type is below 100 and m references nothing, or m
                // referencing m1 when m1's type is 103. Both sides must belong to the same trial
                // balance.
                sqlStmt.Append("ON (((m.BalanceTypeIntID = m1.BalanceTypeIntID AND " +
                               "m1.BalanceTypeIntID < 100 AND m.ReferencedMappingIntID IS NULL ) " +
                               "OR (m.ReferencedMappingIntID = m1.BalanceTypePeriodMappingIntID " +
                               "AND m1.BalanceTypeIntID = 103)) AND ");
                sqlStmt.Append("m.trialbalanceintid = m1.trialbalanceintid) WHERE m.trialbalanceintid = " + tbid.ToString() + " and\t");
                // priorPeriodNo is compared as text with m1.Description, so 2 matches only a
                // Description of exactly '2'. m1 must either have PriorPeriodNo 0 with a type
                // below 100 or be of type 103, and m itself must have a positive PriorPeriodNo.
                sqlStmt.Append("m1.Description = '" + priorPeriodNo.ToString() + @"' AND ((m1.PriorPeriodNo = 0 AND " +
                               "m1.BalanceTypeIntID < 100 ) OR ");
                sqlStmt.Append(@"(m1.BalanceTypeIntID = 103)) and m.priorperiodno > 0  and t.BalanceTypeIntID > 0 order by m.BalanceTypePeriodMappingIntID ");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "Fund");
                return tableContainer.Tables["Fund"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetFund: " + ex.Message);
            }
        }

        public DataTable GetDefaultColumns(Int64 tbid, string defaultColumns)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetDefaultColumns: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT distinct b.Abbreviation,b.Description,  b.BalanceTypePeriodMappingIntID, b.PriorPeriodNo, b.BalanceTypeIntID, b.Formula, b.ReferencedMappingIntID FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..BalanceTypePeriodMapping b ");
                sqlStmt.Append("INNER JOIN [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..luBalanceType l ON ");
                // Besides matching type IDs, a mapping must carry exactly the luBalanceType Name
                // as its Description, so renamed mappings are not returned.
                sqlStmt.Append("b.BalanceTypeIntID = l.BalanceTypeIntID and b.Description = l.Name");
                sqlStmt.Append(" WHERE b.BalanceTypeIntID <> 101");
                sqlStmt.Append(" AND b.BalanceTypePeriodMappingIntID in ");
                // defaultColumns is appended straight after "in " with no parentheses added, so
                // the caller must supply them, for example "(3,5,9)"; CheckIdList lets parentheses
                // through, so such a string passes unchanged.
                sqlStmt.Append(CheckIdList(defaultColumns));
                sqlStmt.Append(" ORDER BY b.BalanceTypePeriodMappingIntID");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "BalaceTypeDefaultColumns");
                return tableContainer.Tables["BalaceTypeDefaultColumns"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetDefaultColumns: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the top-level groups of one grouping list, the rows with no SecondLevelIndex, in
        /// Sequence order, with their FirstLevelIndex and Name.
        /// </summary>
        public DataTable GetGrouping(Int64 tbid, int groupingListID)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetGrouping: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT GroupingIntID, FirstLevelIndex, Name FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..Grouping ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" AND GroupingListIntID = ");
                sqlStmt.Append(groupingListID);
                sqlStmt.Append(" AND SecondLevelIndex IS NULL ORDER BY Sequence");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "Grouping");
                return tableContainer.Tables["Grouping"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetGrouping: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the grouping lists of the trial balance in Sequence order.
        /// </summary>
        public DataTable GetGroupingList(Int64 tbid)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetBinderTrialBalances: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("select GroupingListIntID, Name FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..GroupingList ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" Order By Sequence");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                // The DataSet table is named "BidTB", and the return line must use the same name
                // to find it.
                sqlAdapter.Fill(tableContainer, "BidTB");
                return tableContainer.Tables["BidTB"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetGroupingList: " + ex.Message);
            }
        }

        /// <summary>
        /// Counts journal entry detail lines for the accounts a report would include, given the
        /// selected funds, first-level groups of one grouping list and balance type mappings.
        /// Returns 0 without querying when no mapping IDs are given.
        /// </summary>
        public int GetJERowCount(Int64 tbid, List<int> fundIntIds, List<string> firstLevelIndexList,
            List<Int16> balanceTypeMappingIntIds, int groupingListIntId)
        {
            int result = 0;
            string binName;
            string fundIds;
            string firstLevelIndexes;
            string balanceMappingIds;
            StringBuilder sqlStmt;
            SqlCommand sqlCommand;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetBinderTrialBalances: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);
                // Each helper turns a list into a parenthesised IN list, or into an empty string
                // for an empty list: [3, 8] gives "(3,8)" and ["A", "B"] gives "('A','B')".
                fundIds = GetCommaSeparated(fundIntIds);
                firstLevelIndexes = GetCommaSeparated(firstLevelIndexList);
                balanceMappingIds = GetCommaSeparated(balanceTypeMappingIntIds);

                // With no mappings there is nothing to count, so result stays 0 and no SQL runs.
                if (!string.IsNullOrEmpty(balanceMappingIds))
                {
                    // Innermost query Y counts detail lines per account and journal entry type,
                    // for types matching the chosen mappings. The middle query keeps the largest
                    // of those counts per account, and the outer one sums them, with ISNULL
                    // turning the empty sum into 0. Example: account A with 5 lines of one type
                    // and 3 of another counts 5, account B with 2 lines counts 2, giving 7.
                    sqlStmt = new StringBuilder(
                           "   SELECT		ISNULL(SUM(JEDetailCount),0) " +

                   @"   FROM	( 
                   SELECT		AccountIntid, MAX(JEDetailCount) AS JEDetailCount
                FROM			
                   (						
                       SELECT		jed.AccountIntid, COUNT(jed.JournalEntryDetailIntID) AS JEDetailCount
                        FROM		[" + binName + "]..[BalanceTypePeriodMapping] btpm " +
                           @"JOIN	[" + binName + @"]..[luJournalEntryType] lujet (NOLOCK) on btpm.BalanceTypeIntID = lujet.JournalEntryTypeIntID 						
                                    AND btpm.BalanceTypePeriodMappingIntID IN " + balanceMappingIds +
                           @" JOIN	[" + binName + @"]..[JournalEntryHeader] jeh (NOLOCK) on jeh.JournalEntryTypeIntID = lujet.JournalEntryTypeIntID 						
                                    AND jeh.TrialBalanceIntID = btpm.TrialBalanceIntID
                            JOIN	[" + binName + @"]..[JournalEntryDetail] jed (NOLOCK) on jed.JournalEntryGuid = jeh.JournalEntryGuid 						
                                    AND jed.TrialBalanceIntID = jeh.TrialBalanceIntID

                            JOIN	(SELECT AccountIntID FROM [" + binName + "]..[Account] WHERE TrialBalanceIntID = " + tbid.ToString() + " AND (FundIntID IS NULL " + (fundIds == string.Empty ? string.Empty : "OR FundIntID IN " + fundIds) +
                                    ") AND AccountIntID IN " +
                                    "(SELECT AccountIntID FROM [" + binName + "]..[MapAccountGrouping] WHERE TrialBalanceIntID = " + tbid.ToString() + " AND GroupingIntID IN  " +
                                    "(SELECT GroupingIntID FROM [" + binName + "]..[Grouping] WHERE TrialBalanceIntID = " + tbid.ToString() + " AND GroupingListIntID = " + groupingListIntId.ToString() +
                                    @"					
                                    AND FirstLevelIndex IN " + firstLevelIndexes +
                                    @"
                                    ))) AS X ON X.AccountIntID = jed.AccountIntid

                        WHERE		btpm.TrialBalanceIntID =  " + tbid.ToString() +
                       @" GROUP BY	jed.AccountIntid, jeh.JournalEntryTypeIntID
                    ) AS Y

                GROUP BY 	AccountIntid
            )	AS Z ");

                    sqlCommand = m_Connection.CreateCommand();
                    sqlCommand.CommandTimeout = 300;
                    sqlCommand.CommandText = sqlStmt.ToString();

                    // The account filter accepts accounts with no fund as well as those in
                    // fundIntIds; an empty fund list drops the OR part, so only fund-less accounts
                    // are counted.
                    result = Convert.ToInt32(sqlCommand.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetGroupingList: " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Returns every JournalEntryTypeIntID in the lookup table, or null when the table is
        /// empty, so callers must check for null rather than an empty list.
        /// </summary>
        public List<int> GetJournalEntryTypeIDs(Int64 tbid)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;
            DataTable table;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetBinderTrialBalances: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("select JournalEntryTypeIntID FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..luJournalEntryType ");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "JE");
                table = tableContainer.Tables["JE"];
                if (table.Rows.Count > 0)
                {
                    var dataList = new List<int>();
                    foreach (DataRow row in table.Rows)
                    {
                        // Convert.ToInt32 accepts whichever numeric type the column has; a DBNull
                        // value would throw InvalidCastException, which the catch rewraps.
                        dataList.Add(Convert.ToInt32(row["JournalEntryTypeIntID"]));
                    }
                    return dataList;
                }
                else { return null; }
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetJournalEntryTypeIDs: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the ID and name of every journal entry type; the lookup table is read as a
        /// whole, with no trial balance filter.
        /// </summary>
        public DataTable GetluJournalEntryType(Int64 tbid)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetluJournalEntryType: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT JournalEntryTypeIntID, JournalEntryTypeName FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..luJournalEntryType");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "luJournalEntryType");
                return tableContainer.Tables["luJournalEntryType"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetluJournalEntryType: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns journal entry types for selection, naming each type after a mapping's
        /// Description when the trial balance has a mapping of that type, and after the lookup name
        /// otherwise.
        /// </summary>
        public DataTable GetluJournalTypes(Int64 tbid, bool isWriteUpTB, bool isConsolidatedTB)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetluJournalEntryType: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                // DISTINCT removes repeats when several mappings share a type and a description,
                // but two mappings of one type with different descriptions still yield two rows
                // for that type.
                sqlStmt.Append("SELECT DISTINCT L.JournalEntryTypeIntID, COALESCE(B.Description, L.JournalEntryTypeName) AS JournalEntryTypeName FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..luJournalEntryType L LEFT OUTER JOIN");
                sqlStmt.Append(" [" + binName + "]..BalanceTypePeriodMapping B ON B.BalanceTypeIntID = L.JournalEntryTypeIntID ");
                sqlStmt.Append("AND B.TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                // Three cases: neither flag set excludes type 2; isConsolidatedTB keeps only types
                // 2 and 9998, even when isWriteUpTB is also set; isWriteUpTB alone adds no WHERE
                // clause and returns every type.
                if (!isWriteUpTB && !isConsolidatedTB)
                {
                    sqlStmt.Append(" WHERE L.JournalEntryTypeIntID <> 2");
                }
                else if (isConsolidatedTB)
                {
                    sqlStmt.Append(" WHERE L.JournalEntryTypeIntID in (2,9998)");
                }

                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "luJournalTypes");
                return tableContainer.Tables["luJournalTypes"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetluJournalTypes: " + ex.Message);
            }
        }

        /// <summary>
        /// The query always returns one row because of MAX. When no mappings exist, that row holds
        /// DBNull, and -1 is returned.
        /// </summary>
        public Int16 GetMaxBalanceTypePeriodMappingIntID(Int64 tbid)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;
            DataTable tables;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetMaxBalanceTypePeriodMappingIntID: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT MAX(BalanceTypePeriodMappingIntID) FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..BalanceTypePeriodMapping ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "BalanceTypePeriodMapping");
                tables = tableContainer.Tables["BalanceTypePeriodMapping"];

                if (tables.Rows.Count > 0 && tables.Rows[0][0] != DBNull.Value)
                {
                    // The value passes through ToString and Convert.ToInt16, so a maximum above
                    // 32767 would throw OverflowException, which the catch rewraps.
                    return Convert.ToInt16(tables.Rows[0][0].ToString());
                }
                else { return -1; }
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetMaxBalanceTypePeriodMappingIntID: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads all periods of the trial balance through USP_TB_Bin_PeriodsSelAllByTBID and
        /// returns the first result set as a DataTable.
        /// </summary>
        public DataTable GetPriorPeriods(Int64 tbid)
        {
            SqlParameter trialbalanceIntID = null;

            DataTable allPriorPeriods = null;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetFund: SQL connection not available.");
            }

            try
            {

                trialbalanceIntID = new SqlParameter("i_iTrialBalanceIntID", tbid);

                // The connection string is resolved per call, so every call makes one admin lookup
                // and then one procedure call, each on its own connection.
                allPriorPeriods = GetDataSetUsingStoredProcedure(GetTBBinDatabaseConnectionString(tbid), "USP_TB_Bin_PeriodsSelAllByTBID", new SqlParameter[] { trialbalanceIntID });
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetFund: " + ex.Message);
            }
            return allPriorPeriods;
        }

        /// <summary>
        /// Maps a PriorPeriodNo to a sequence number. Unlike most readers here it opens its own
        /// connection to the bin database and passes every value as a parameter, so the table names
        /// stay unqualified and resolve in that database. There is no m_Connection check.
        /// </summary>
        public int GetPriorPeriodSequenceNo(Int64 tbid, int periodNo)
        {
            int retVal;
            try
            {
                string conStr = GetTBBinDatabaseConnectionString(tbid);
                object sequenceNo = null;
                // The CASE tests run in order and the first match wins. If ReferencedMappingIntID
                // is at least 10000, the result is the smallest PriorPeriodNo of this period, plus
                // one, minus the smallest PriorPeriodNo among mappings sharing a
                // ReferencedMappingIntID with it: 10002 and a group minimum of 10000 give 3.
                // Otherwise a PriorPeriodNo of at least 10000 gives 0, and anything smaller is
                // returned unchanged. A NULL ReferencedMappingIntID fails the first test and falls
                // through.
                string stmt = "SELECT DISTINCT " +
                            "CASE WHEN m.ReferencedMappingIntID >= @minReferencedMapping THEN " +
                                "(SELECT MIN(p.PriorPeriodNo) + 1 - MIN(a.PriorPeriodNo) " +
                                "FROM  BalanceTypePeriodMapping AS p INNER JOIN BalanceTypePeriodMapping AS a ON a.TrialBalanceIntID = p.TrialBalanceIntID AND a.ReferencedMappingIntID = p.ReferencedMappingIntID " +
                                "WHERE  p.PriorPeriodNo = @priorPeriodNo AND p.TrialBalanceIntID = @tbid ) WHEN m.PriorPeriodNo >= @minimumPriorPeriodNo THEN 0 ELSE m.PriorPeriodNo END AS PriorPeriodSequence " +
                                "FROM  BalanceTypePeriodMapping AS m WHERE m.TrialBalanceIntID = @tbid " +
                                "AND m.PriorPeriodNo = @priorPeriodNo ";
                // The using blocks dispose the command and connection even when ExecuteScalar
                // throws.
                using (SqlConnection sqlCon = new SqlConnection(conStr))
                {
                    sqlCon.Open();
                    using (SqlCommand cmd = sqlCon.CreateCommand())
                    {
                        cmd.CommandText = stmt;
                        cmd.Parameters.AddWithValue("@minReferencedMapping", 10000);
                        cmd.Parameters.AddWithValue("@priorPeriodNo", periodNo);
                        cmd.Parameters.AddWithValue("@tbid", tbid);
                        cmd.Parameters.AddWithValue("@minimumPriorPeriodNo", 10000);
                        // ExecuteScalar returns the first column of the first row, or null when no
                        // mapping has this PriorPeriodNo.
                        sequenceNo = cmd.ExecuteScalar();
                    }
                    if (sqlCon.State == ConnectionState.Open)
                    {
                        sqlCon.Close();
                    }
                }
                // When nothing matched, the period number itself is returned, so 3 with no mapping
                // yields 3.
                retVal = sequenceNo != null ? Convert.ToInt32(sequenceNo) : periodNo;
            }
            catch (Exception ex)
            {
                // Traced and rethrown with throw;, keeping the original exception rather than
                // wrapping it as most methods here do.
                Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
            return retVal;
        }

        /// <summary>
        /// Returns every column of the saved lead sheet format rows in Sequence order; with SELECT
        /// *, the columns follow the table definition.
        /// </summary>
        public DataTable GetSavedColumnsSet(Int64 tbid)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetSavedColumnsSet: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT * FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..RptLeadSheetFormat");
                sqlStmt.Append(" WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" ORDER BY Sequence");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "SavedColumnSet");
                return tableContainer.Tables["SavedColumnSet"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetSavedColumnsSet: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns information for the Trial Balance specified by the TrialBalanceGuid.
        /// </summary>
        /// <param name="tbguid">TrialBalanceGuid</param>
        /// <returns>DataRow containing the ID and type of the specified TrialBalanceGuid.</returns>
        public DataRow GetTrialBalance(string tbguid)
        {
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;
            DataTable tables;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetActiveTBBin: SQL connection not available.");
            }

            try
            {
                sqlStmt = new StringBuilder();
                // The admin database is named in full, so this lookup does not depend on which
                // database m_Connection has open, and the GUID goes in as a parameter rather than
                // as text.
                sqlStmt.Append("select TrialBalanceIntID, TrialBalanceTypeIntID from [TB_LocalAdmin]..TrialBalance ");
                sqlStmt.Append("where TrialBalanceGuid = @tbGuid");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                // A null guid becomes an empty string, because a parameter whose value is a null
                // reference is not sent at all and the query would then fail for the missing
                // @tbGuid.
                sqlCommand.Parameters.AddWithValue("@tbGuid", tbguid ?? string.Empty);
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "TrialBalance");
                tables = tableContainer.Tables["TrialBalance"];
                if (tables.Rows.Count > 0)
                {
                    return tables.Rows[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetTrialBalance: " + ex.Message);
            }
        }

        /// <summary>
        /// Counts the trial balance's accounts that have no fund or a fund in fundIntIds and that
        /// are mapped to a group of groupingListIntId whose FirstLevelIndex is in
        /// firstLevelIndexList. Example: funds [3] and indexes ["A"] count accounts with no fund or
        /// fund 3 that are mapped to the group with FirstLevelIndex A.
        /// </summary>
        public int GetTrialBalanceAccountCount(Int64 tbid, List<int> fundIntIds, List<string> firstLevelIndexList,
            int groupingListIntId)
        {
            int result = 0;
            string binName;
            string fundIds;
            string firstLevelIndexes;
            StringBuilder sqlStmt;
            SqlCommand sqlCommand;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetBinderTrialBalances: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);
                fundIds = GetCommaSeparated(fundIntIds);
                firstLevelIndexes = GetCommaSeparated(firstLevelIndexList);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("select COUNT(*) FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..Account ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append("AND (FundIntID IS NULL ");
                // An empty fund list gives an empty string, so the OR is skipped and only accounts
                // with no fund are counted.
                if (fundIds != string.Empty)
                {
                    sqlStmt.Append(" OR FundIntID IN " + fundIds);
                }
                sqlStmt.Append(") AND AccountIntID IN ( SELECT AccountIntID FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..MapAccountGrouping WHERE TrialBalanceIntID =   ");
                sqlStmt.Append(tbid);
                sqlStmt.Append("AND GroupingIntID IN ( SELECT GroupingIntID FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..[Grouping] WHERE TrialBalanceIntID =   ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" AND GroupingListIntID = " + groupingListIntId.ToString() + " AND FirstLevelIndex IN " + firstLevelIndexes + " ) ) ");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                // COUNT(*) yields exactly one row, so ExecuteScalar returns a number even when no
                // account matches.
                result = Convert.ToInt32(sqlCommand.ExecuteScalar());

            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetGroupingList: " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Returns the database name for the Trial Balance
        /// </summary>
        /// <param name="tbid">ID of the trial balance</param>
        /// <returns>Name of the database containing the Trial Balance</returns>
        public string GetTrialBalanceBin(Int64 tbid)
        {
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;
            DataTable tables;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetTrialBalanceBin: SQL connection not available.");
            }

            try
            {
                sqlStmt = new StringBuilder();
                // Bin and TrialBalance are not qualified with a database name, so they resolve in
                // the database m_Connection is using; every bin-qualified query in this class
                // depends on this lookup.
                sqlStmt.Append("SELECT DatabaseName FROM Bin B ");
                sqlStmt.Append("JOIN TrialBalance T ");
                sqlStmt.Append("ON (T.BinIntID = B.BinIntID) ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "Bin");
                tables = tableContainer.Tables["Bin"];
                string binName = string.Empty;
                // With no matching trial balance the method returns an empty string instead of
                // throwing, and if several rows match, only the first is used.
                if (tables.Rows.Count > 0)
                {
                    binName = tables.Rows[0]["DatabaseName"].ToString();
                }
                return binName;
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetTrialBalanceBin: " + ex.Message);
            }
        }

        /// <summary>
        /// Resolves a TrialBalanceGuid to its integer ID, returning 0 when no trial balance has
        /// that GUID.
        /// </summary>
        public int GetTrialBalanceIntID(string tbGuid)
        {
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;
            DataTable tables;

            // A null or empty GUID throws before the connection is checked, with a message worded
            // for the end user and two line breaks between its sentences.
            if (String.IsNullOrEmpty(tbGuid))
            {
                throw new Exception(String.Format("The trial balance used to create this report no longer exists.{0}{0}The report will not be accurate.", Environment.NewLine));
            }

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetTrialBalanceIntID: SQL connection not available.");
            }

            try
            {
                sqlStmt = new StringBuilder();
                sqlStmt.Append("SELECT TrialBalanceIntID FROM [TB_LocalAdmin]..TrialBalance ");
                sqlStmt.Append("WHERE TrialBalanceGuid = @tbGuid");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlCommand.Parameters.AddWithValue("@tbGuid", tbGuid);
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "TBBinder");
                tables = tableContainer.Tables["TBBinder"];
                if (tables.Rows.Count > 0)
                {
                    return CommonFunctions.GetIntSafely(tables.Rows[0][0], 0);
                }
                else { return 0; }
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetTrialBalanceIntID: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the views of the trial balance ordered by ViewIntID.
        /// </summary>
        public DataTable GetViewList(Int64 tbid)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetViewList: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("select ViewIntID, Name FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..ViewList ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" ORDER BY ViewIntID");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "ViewList");
                return tableContainer.Tables["ViewList"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetViewList: " + ex.Message);
            }
        }

        /// <summary>
        /// Saves a new Column Set for the trial balance in the Binder DB
        /// </summary>
        /// <param name="tbid">ID of the trial balance</param>
        /// <returns>The Number of rows affected</returns>
        public int SaveColumnSet(Int64 tbid, string balanceTypeList)
        {
            int result = 0;
            SqlParameter trialbalanceIntID = null;
            SqlParameter listBalanceTypes = null;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR SaveColumnSet: SQL connection not available.");
            }

            try
            {
                trialbalanceIntID = new SqlParameter("i_iTrialBalanceIntID", tbid);
                // balanceTypeList is handed to the procedure as a single string parameter,
                // unchanged.
                listBalanceTypes = new SqlParameter("i_iBalanceTypeList", balanceTypeList);

                result = GetResultUsingStoredProcedure(GetTBBinDatabaseConnectionString(tbid), "USP_TB_Bin_RptLeadSheetFormatInsertion", new SqlParameter[] { trialbalanceIntID, listBalanceTypes });
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR SaveColumnSet: " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Saves a new variance Column for the trial balance in the Binder DB
        /// </summary>
        /// <param name="tbid">ID of the trial balance</param>
        /// <returns>The Number of rows affected</returns>
        public int SaveColumnVarianceSet(Int64 tbid, int balanceTypePeriodMappingIntID,
                                         int balanceTypeIntId, string description, string abbreviation,
                                         string formula, int sequence)
        {
            int result = 0;
            SqlParameter trialbalanceIntID = null;
            SqlParameter btpmIntID = null;
            SqlParameter referedMappingID = null;
            SqlParameter balanceTypeID = null;
            SqlParameter priorPeriodNo = null;
            SqlParameter desc = null;
            SqlParameter abbrev = null;
            SqlParameter sqlFormula = null;
            SqlParameter seq = null;
            SqlParameter doNotDeleteFlag = null;
            SqlParameter formatID = null;
            SqlParameter blockFlag = null;
            SqlParameter reportList = null;
            SqlParameter showDetailFlag = null;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR SaveColumnVarianceSet: SQL connection not available.");
            }

            try
            {
                // Only the trial balance, mapping ID, balance type, texts and sequence come from
                // the caller; the other values are fixed: no referenced mapping and no prior
                // period, the three flags set to 'F', and format and report list IDs of 0.
                trialbalanceIntID = new SqlParameter("i_iTrialBalanceIntID", tbid);
                btpmIntID = new SqlParameter("i_iBalanceTypePeriodMappingIntID", balanceTypePeriodMappingIntID);
                // DBNull.Value, not null, is what sends SQL NULL; a null reference would leave the
                // parameter out of the call.
                referedMappingID = new SqlParameter("i_iReferencedMappingIntID", DBNull.Value);
                balanceTypeID = new SqlParameter("i_iBalanceTypeIntID", balanceTypeIntId);
                priorPeriodNo = new SqlParameter("i_iPriorPeriodNo", DBNull.Value);
                desc = new SqlParameter("i_sDescription", description);
                abbrev = new SqlParameter("i_sAbbreviation", abbreviation);
                sqlFormula = new SqlParameter("i_sFormula", formula);
                seq = new SqlParameter("i_iSequence", sequence);
                doNotDeleteFlag = new SqlParameter("i_cDoNotDeleteFlg", 'F');
                // Setting Value in the initializer matters for the literal 0: new
                // SqlParameter("name", 0) would bind to the SqlDbType constructor and create a
                // parameter with no value.
                formatID = new SqlParameter()
                {
                    ParameterName = "i_iFormatIntID",
                    SqlDbType = System.Data.SqlDbType.SmallInt,
                    Value = 0,
                    Direction = System.Data.ParameterDirection.Input
                };
                blockFlag = new SqlParameter("i_cBlockedFlg", 'F');
                reportList = new SqlParameter()
                {
                    ParameterName = "i_iReportListIntID",
                    SqlDbType = System.Data.SqlDbType.SmallInt,
                    Value = 0,
                    Direction = System.Data.ParameterDirection.Input
                }; 
                showDetailFlag = new SqlParameter("i_cShowDetailFlg", 'F');

                result = GetResultUsingStoredProcedure(GetTBBinDatabaseConnectionString(tbid), "USP_TB_Bin_RptLeadSheetFormatIns",
                    new SqlParameter[] { trialbalanceIntID, btpmIntID, referedMappingID, balanceTypeID, priorPeriodNo,
                                       desc, abbrev, sqlFormula, seq, doNotDeleteFlag, formatID, blockFlag, reportList, showDetailFlag});
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR SaveColumnVarianceSet: " + ex.Message);
            }
            return result;
        }

        #region PRIVATE Methods

        /// <summary>
        /// Returns the database name of the active bin
        /// </summary>
        /// <returns>Name of the database of the active bin</returns>
        private string GetActiveTBBin()
        {
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;
            DataTable tables;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetActiveTBBin: SQL connection not available.");
            }

            try
            {
                sqlStmt = new StringBuilder();

                // Returns the bin database named by BinConfiguration.ActiveBinIntID; if several
                // configuration rows exist, only the first result row is used, and an empty string
                // comes back when none match.
                sqlStmt.Append("select DatabaseName from Bin b ");
                sqlStmt.Append("join dbo.BinConfiguration bc ");
                sqlStmt.Append("on (b.BinIntID = bc.ActiveBinIntID)");

                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "Bin");
                tables = tableContainer.Tables["Bin"];
                string binName = string.Empty;
                if (tables.Rows.Count > 0)
                {
                    binName = tables.Rows[0]["DatabaseName"].ToString();
                }
                return binName;
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetActiveTBBin: " + ex.Message);
            }
        }

        /// <summary>
        /// Checks that a list of IDs holds only numbers, commas, signs, blanks and parentheses
        /// </summary>
        /// <param name="idList"></param>
        /// <returns>The unchanged list</returns>
        private static string CheckIdList(string idList)
        {
            if (!string.IsNullOrEmpty(idList))
            {
                // Only single characters are checked, not the shape of the list, so "1,,2" or
                // "(-)" pass unchanged; null and empty input are returned as they are.
                foreach (char c in idList)
                {
                    if (!char.IsDigit(c) && c != ',' && c != '(' && c != ')' && c != '-' && !char.IsWhiteSpace(c))
                    {
                        throw new ArgumentException("Invalid ID list.");
                    }
                }
            }
            return idList;
        }

        /// <summary>
        /// Gets a Comma Seperated List from an int List
        /// </summary>
        /// <param name="intList"></param>
        /// <returns></returns>
        private string GetCommaSeparated(List<int> intList)
        {
            // An empty list returns an empty string rather than "()". For [3, 8] the loop builds
            // "(3,8,", and the last character is removed before ")" is added. A null list throws
            // NullReferenceException at Count.
            StringBuilder result = new StringBuilder();

            try
            {
                if (intList.Count > 0)
                {
                    result.Append("(");
                }
                foreach (int intValue in intList)
                {
                    result.Append(intValue.ToString() + ",");
                }

                // The builder is empty only when the list was, so this test works as a non-empty
                // check.
                if (result.ToString() != string.Empty)
                {
                    result.Remove(result.ToString().Length - 1, 1);
                    result.Append(")");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return result.ToString();
        }

        /// <summary>
        /// Gets a Comma Seperated List of quoted values from a string List
        /// </summary>
        /// <param name="stringList"></param>
        /// <returns></returns>
        private string GetCommaSeparated(List<string> stringList)
        {
            StringBuilder result = new StringBuilder();

            try
            {
                if (stringList.Count > 0)
                {
                    result.Append("(");
                }
                foreach (string stringValue in stringList)
                {
                    // Each value is wrapped in single quotes with embedded quotes doubled, and
                    // null becomes an empty quoted value: ["A", "O'B", null] gives
                    // "('A','O''B','')".
                    result.Append("'" + (stringValue ?? string.Empty).Replace("'", "''") + "',");
                }

                if (result.ToString() != string.Empty)
                {
                    result.Remove(result.ToString().Length - 1, 1);
                    result.Append(")");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return result.ToString();
        }

        /// <summary>
        /// Same shaping for Int16 values, used for the balance type mapping IDs: [5, 9] gives
        /// "(5,9)" and an empty list gives "".
        /// </summary>
        private string GetCommaSeparated(List<Int16> shortList)
        {
            StringBuilder result = new StringBuilder();

            try
            {
                if (shortList.Count > 0)
                {
                    result.Append("(");
                }
                foreach (short shortValue in shortList)
                {
                    result.Append(shortValue.ToString() + ",");
                }

                if (result.ToString() != string.Empty)
                {
                    result.Remove(result.ToString().Length - 1, 1);
                    result.Append(")");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return result.ToString();
        }

        /// <summary>
        /// Runs a stored procedure on a new connection and returns the first result set.
        /// DataSet.Load reads the reader into a table named "FundItem", and Tables[0] is that
        /// table.
        /// </summary>
        private DataTable GetDataSetUsingStoredProcedure(string connectionString, string storedProc, SqlParameter[] parameters)
        {
            SqlConnection sqlConnection = null;
            SqlCommand sqlCommand = null;
            SqlDataReader sqlReader = null;
            DataSet dataContainer = null;
            try
            {
                sqlConnection = new SqlConnection(connectionString);
                sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                try
                {
                    sqlConnection.Open();
                    sqlCommand.CommandText = storedProc;
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddRange(parameters);

                    sqlReader = sqlCommand.ExecuteReader();
                    if (sqlReader != null)
                    {
                        // The DataSet is created only after the reader exists, so a failure during
                        // ExecuteReader leaves nothing half-filled to return.
                        dataContainer = new DataSet("FundItem");
                        dataContainer.Load(sqlReader, LoadOption.OverwriteChanges, "FundItem");
                        sqlReader.Close();
                        sqlReader = null;
                        return dataContainer.Tables[0];
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception exe)
                {
                    // Failures are written to the trace before being rethrown, and the calling
                    // public method then wraps them with its own message.
                    Tracing.GaldalinTrace.WriteException(exe);
                    throw exe;
                }
                finally
                {
                    // The finally block runs on success, on failure and after the return above,
                    // closing and disposing the connection even when Open itself failed.
                    sqlCommand.Dispose();
                    sqlCommand = null;
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        sqlConnection.Close();
                    }
                    sqlConnection.Dispose();
                    sqlConnection = null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// To get the result from store procedure for insert, update and delete only
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="storedProc"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private int GetResultUsingStoredProcedure(string connectionString, string storedProc, SqlParameter[] parameters)
        {
            // Executes a stored procedure for its side effects and returns the count
            // ExecuteNonQuery reports, with the same open, trace and dispose pattern as
            // GetDataSetUsingStoredProcedure.
            SqlConnection sqlConnection = null;
            SqlCommand sqlCommand = null;
            int result = 0;
            try
            {
                sqlConnection = new SqlConnection(connectionString);
                sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                try
                {
                    sqlConnection.Open();
                    sqlCommand.CommandText = storedProc;
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddRange(parameters);
                    // The assignment to result and the return happen together; the finally block
                    // still runs before control leaves the method.
                    return result = sqlCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Tracing.GaldalinTrace.WriteException(ex);
                    throw ex;
                }
                finally
                {
                    sqlCommand.Dispose();
                    sqlCommand = null;
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        sqlConnection.Close();
                    }
                    sqlConnection.Dispose();
                    sqlConnection = null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private string GetTBAdminConnectionString()
        {
            try
            {
                // Uses the same "TB_LocalAdmin" key as the constructor, so the bin lookup below
                // reads the admin tables through a new connection rather than m_Connection.
                return GetConnectionString("TB_LocalAdmin");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// To Get connectiopn String from Bin DB
        /// </summary>
        /// <param name="trialbalanceId"></param>
        /// <returns></returns>
        private string GetTBBinDatabaseConnectionString(Int64 trialbalanceId)
        {
            SqlConnection tbAdminCon = null;
            SqlCommand tbAdmincommand = null;
            string binConnection = null;
            SqlDataReader reader = null;
            try
            {
                tbAdminCon = new SqlConnection(GetTBAdminConnectionString());
                tbAdmincommand = tbAdminCon.CreateCommand();
                try
                {
                    tbAdminCon.Open();
                    // Looks up the bin database name for the trial balance, then passes that name
                    // to GetConnectionString, the same call the constructor makes with
                    // "TB_LocalAdmin".
                    tbAdmincommand.CommandText = "Select DatabaseName from Bin where BinIntID in ( select BinIntID from TrialBalance where TrialBalanceIntID = " + trialbalanceId.ToString() + ")";
                    reader = tbAdmincommand.ExecuteReader();
                    if (reader != null)
                    {
                        // Only the first row is read; a trial balance with no bin row makes
                        // reader[0] throw InvalidOperationException, which propagates to the
                        // calling method and is wrapped there.
                        reader.Read();
                        binConnection = GetConnectionString(reader[0].ToString());
                        reader.Close();
                    }
                    return binConnection;
                }
                catch (Exception exe)
                {
                    throw exe;
                }
                finally
                {
                    tbAdmincommand.Dispose();
                    tbAdmincommand = null;
                    if (tbAdminCon.State == ConnectionState.Open)
                    {
                        tbAdminCon.Close();
                    }
                    tbAdminCon.Dispose();
                    tbAdminCon = null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
    }
}
