/*
 * Reads the fund hierarchy of one trial balance (fund types, fund subtypes and funds) out of the
 * bin database that holds it. Nearly every method first calls GetTrialBalanceBin for that database
 * name, builds a SELECT that addresses tables as [name]..Table, runs it on the shared m_Connection
 * and returns the table a SqlDataAdapter fills. ID lists that arrive as text pass through
 * CheckIdList before they are spliced into the SQL. The view queries add placeholder rows with
 * NULL fund columns for type and subtype pairs, so a caller can show empty branches of the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Text;
using System.Data;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Tracing = Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public partial class ReportsDAL
    {
        /// <summary>
        /// Returns the fund type rows of the trial balance in Sequence order, with the character
        /// range columns of each type. The connection check sits before the try block, so a missing
        /// connection surfaces as NullReferenceException rather than being wrapped by the catch
        /// below.
        /// </summary>
        public DataTable GetFundType(Int64 tbid)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetFundType: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                // Every table name below is built from binName, so the bin lookup must finish
                // before any SQL text exists; each call therefore costs one extra query.
                sqlStmt = new StringBuilder();
                sqlStmt.Append("select FundTypeIntID, FundTypeIndex, Description, Sequence, FundCharIDRangeStart, FundCharIDRangeEnd FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..FundType ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" ORDER BY Sequence");
                sqlCommand = m_Connection.CreateCommand();
                // CommandTimeout is in seconds, so a query may run for up to five minutes before
                // the client gives up; every command in this file uses the same limit.
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                // Fill creates a table named "FundType" inside the new DataSet and loads all rows
                // into it; the return line looks the table up by the same name, so the two strings
                // must change together.
                sqlAdapter.Fill(tableContainer, "FundType");
                return tableContainer.Tables["FundType"];

            }
            catch (Exception ex)
            {
                // Only the original message is kept: the exception type and stack are replaced by
                // a new Exception whose message starts with the method name, and callers parse
                // nothing else.
                throw new Exception("ERROR GetFundType: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns all funds of the trial balance in the order a walk of the tree would read them:
        /// by fund type order, then subtype order, then fund code.
        /// </summary>
        public DataTable GetAllFunds(Int64 tbid)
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
                sqlStmt.Append("select F.FundIntID, F.FundCharID, F.Description, F.FundSubTypeIntID, F.FundTypeIntID, F.Sequence FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..Fund F ");
                // The inner join drops any fund whose FundTypeIntID has no FundType row in the
                // same trial balance, while the left join below keeps funds that have no subtype.
                sqlStmt.Append("inner join [" + binName + "]..FundType FT on FT.FundTypeIntID = F.FundTypeIntID and FT.TrialBalanceIntID = F.TrialBalanceIntID ");
                sqlStmt.Append("left join [" + binName + "]..FundSubType FST on FST.FundSubTypeIntID = F.FundSubTypeIntID and FST.TrialBalanceIntID = F.TrialBalanceIntID ");
                sqlStmt.Append("WHERE F.TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                // Each ID follows its Sequence column as a tie-breaker, so two types with equal
                // Sequence still keep their funds apart. Funds with no subtype have NULL
                // FST.Sequence, and SQL Server sorts NULL first in ascending order, so they come
                // before the subtyped funds of the same type.
                sqlStmt.Append(" ORDER BY FT.Sequence,FT.FundTypeIntID, FST.Sequence, FST.FundSubTypeIntID, F.FundCharID");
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

        /// <summary>
        /// Returns the funds of one type and one subtype in fund code order; a fundsubtypeid of -1
        /// asks for the funds that sit directly under the type with no subtype.
        /// </summary>
        public DataTable GetAllFunds(Int64 tbid, int fundtypeid, int fundsubtypeid)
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
                sqlStmt.Append("select FundIntID, FundCharID, Description, FundSubTypeIntID, FundTypeIntID, Sequence FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..Fund ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" AND FundTypeIntID = ");
                sqlStmt.Append(fundtypeid);
                // -1 is the only sentinel. For type 3 and subtype -1 the text reads "AND
                // FundTypeIntID = 3 AND FundSubTypeIntID IS NULL"; for subtype 8 it reads "= 8".
                // IS NULL is required because an equality test against a NULL column is never
                // true.
                if (fundsubtypeid != -1)
                {
                    sqlStmt.Append(" AND FundSubTypeIntID = ");
                    sqlStmt.Append(fundsubtypeid);
                }
                else
                {
                    sqlStmt.Append(" AND FundSubTypeIntID IS NULL");
                }
                sqlStmt.Append(" ORDER BY FundCharID");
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

        /// <summary>
        /// Same rows and joins as GetAllFunds, plus each fund's FundTypeIndex and FundSubTypeIndex,
        /// but ordered by fund code alone. FundSubTypeIndex is NULL for funds without a subtype
        /// because of the left join.
        /// </summary>
        public DataTable GetFundForRefreshAll(Int64 tbid)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetFundForRefreshAll: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                sqlStmt.Append("select F.FundIntID, F.FundCharID, F.Description, F.FundSubTypeIntID, F.FundTypeIntID, F.Sequence, FT.FundTypeIndex, FST.FundSubTypeIndex  FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..Fund F ");
                sqlStmt.Append("inner join [" + binName + "]..FundType FT on FT.FundTypeIntID = F.FundTypeIntID and FT.TrialBalanceIntID = F.TrialBalanceIntID ");
                sqlStmt.Append("left join [" + binName + "]..FundSubType FST on FST.FundSubTypeIntID = F.FundSubTypeIntID and FST.TrialBalanceIntID = F.TrialBalanceIntID ");
                sqlStmt.Append("WHERE F.TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" ORDER BY F.FundCharID");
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
                throw new Exception("ERROR GetFundForRefreshAll: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the fund tree for a trial balance view: real funds from a common table
        /// expression, combined by UNION with placeholder rows that carry only a type and subtype
        /// pair. The two flags decide which funds and which placeholders survive.
        /// </summary>
        public DataTable GetFundForViewRefreshAll(Int64 tbid, bool hideFundwithNoAccount, bool hideTypeSubTypeWithNoFunds)
        {
            string binName;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetFundForRefreshAll: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);

                sqlStmt = new StringBuilder();
                // CTE_FundList holds the real funds with their type and subtype sequences, so the
                // second half of the statement can refer to it by name.
                sqlStmt.Append(" WITH  CTE_FundList");
                sqlStmt.Append(" AS");
                sqlStmt.Append(" (");
                // DISTINCT matters once the Account join below is added: a fund with three
                // accounts would otherwise appear three times.
                sqlStmt.Append("	select DISTINCT f.FundIntID, f.FundCharID, f.Description, f.FundSubTypeIntID, ft.FundTypeIntID, ft.Sequence as fundTypeSeq, fst.Sequence as fundstypeseq, f.Sequence, ft.FundTypeIndex, fst.FundSubTypeIndex ");
                sqlStmt.Append("	from	[" + binName + "]..Fund f  ");
                sqlStmt.Append("	inner join	[" + binName + "]..FundType ft on ft.FundTypeIntID = f.FundTypeIntID ");
                sqlStmt.Append("	and ft.TrialBalanceIntID = " + tbid.ToString());
                sqlStmt.Append("	left join	[" + binName + "]..FundSubType fst on fst.FundSubTypeIntID = f.FundSubTypeIntID ");
                sqlStmt.Append("	and fst.TrialBalanceIntID = " + tbid.ToString());
                // With hideFundwithNoAccount the inner join to Account keeps only funds that at
                // least one account of this trial balance points to.
                if (hideFundwithNoAccount)
                {
                    sqlStmt.Append("	inner join	[" + binName + "]..Account act on act.FundIntID = f.FundIntID ");
                    sqlStmt.Append("	and act.TrialBalanceIntID = " + tbid.ToString());
                    sqlStmt.Append("	AND act.FundIntID IS NOT NULL  ");
                }
                sqlStmt.Append("	where		f.TrialBalanceIntID = " + tbid.ToString());
                sqlStmt.Append("	AND f.FundIntID is NOT null  ");
                sqlStmt.Append(" )");
                sqlStmt.Append(" SELECT FundIntID, FundCharID, Description, FundSubTypeIntID, FundTypeIntID, fundTypeSeq, fundstypeseq, Sequence, FundTypeIndex, FundSubTypeIndex   ");
                sqlStmt.Append(" FROM CTE_FundList ");

                // UNION, not UNION ALL, also removes duplicate rows between the two halves. Both
                // selects must list the same ten columns in the same order, and the result takes
                // its column names from the first select.
                sqlStmt.Append(" UNION ");
                // Placeholder half: one row per fund type and subtype pair, with NULL in
                // FundIntID, FundCharID, Description and Sequence.
                sqlStmt.Append(" select DISTINCT NULL AS FundIntID , NULL AS FundCharID, NULL AS Description, fst.FundSubTypeIntID, ft.FundTypeIntID, ft.Sequence as fundTypeSeq, fst.Sequence as fundstypeseq, NULL AS Sequence, ft.FundTypeIndex, fst.FundSubTypeIndex  ");
                sqlStmt.Append(" from		[" + binName + "]..FundType ft ");
                sqlStmt.Append(" left join	[" + binName + "]..FundSubType fst on fst.FundTypeIntID = ft.FundTypeIntID ");
                sqlStmt.Append(" and fst.TrialBalanceIntID = " + tbid.ToString());
                // A fund joins only when both its type and its subtype equal the pair. When fst is
                // NULL, for a type with no subtypes, the equality is never true, so f stays NULL
                // on that row.
                sqlStmt.Append(" left join	[" + binName + "]..Fund f on f.FundTypeIntID = ft.FundTypeIntID and f.FundSubTypeIntID = fst.FundSubTypeIntID  ");
                sqlStmt.Append(" and f.TrialBalanceIntID = " + tbid.ToString());
                sqlStmt.Append(" left join	CTE_FundList cte on cte.FundTypeIntID = ft.FundTypeIntID");
                sqlStmt.Append(" AND cte.FundSubTypeIntID = fst.FundSubTypeIntID");
                sqlStmt.Append(" where		ft.TrialBalanceIntID = " + tbid.ToString());
                // Both flags off: keep only pairs with no matching fund, which gives placeholders
                // for empty branches. Example: type 1 with subtype 10 holding funds A and B and
                // subtype 11 holding none returns A, B and a placeholder for (1, 11).
                if (!hideFundwithNoAccount && !hideTypeSubTypeWithNoFunds)
                {
                    sqlStmt.Append(" AND f.FundIntID is null ");
                }
                // Both comparisons are unknown when f is NULL, so only pairs with at least one
                // fund pass, and DISTINCT leaves one row each. In the example above the result is
                // A, B and a placeholder for (1, 10); subtype 11 disappears. With only
                // hideFundwithNoAccount set, neither filter is added and every pair yields a
                // placeholder.
                if (hideTypeSubTypeWithNoFunds)
                {
                    sqlStmt.Append(" AND (f.FundSubTypeIntID = fst.FundSubTypeIntID  OR f.FundTypeIntID = ft.FundTypeIntID)");
                }
                // The ORDER BY applies to the whole union and uses the first select's column
                // names. Within one pair the placeholder's NULL FundCharID sorts ahead of that
                // pair's funds.
                sqlStmt.Append(" ORDER BY fundTypeSeq, FundTypeIntID, fundstypeseq, FundSubTypeIntID, FundCharID ");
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
                throw new Exception("ERROR GetFundForRefreshAll: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the funds picked by any of three comma-separated ID lists: fund types, fund
        /// subtypes and single funds. A fund qualifies if it matches any list, and when all three
        /// lists are null or empty, every fund of the trial balance is returned.
        /// </summary>
        public DataTable GetFundForRefresh(Int64 tbid, string fundTypeIntIds, string fundSubTypeIntIds,
            string fundIntIds)
        {
            string binName;
            string fundIdsandQuery;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetFundForRefresh: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);
                // fundIdsandQuery collects OR-joined conditions; each branch below decides whether
                // a new condition needs a leading OR, depending on whether one was already added.
                fundIdsandQuery = string.Empty;
                //related to fund types and sub types
                if (!string.IsNullOrEmpty(fundTypeIntIds))
                {
                    // CheckIdList throws ArgumentException for any character other than digits,
                    // commas, parentheses, minus signs and white space, and the catch below turns
                    // that into this method's own Exception.
                    fundIdsandQuery += " FT.FundTypeIntID in (" + CheckIdList(fundTypeIntIds) + ")";
                }
                if (!string.IsNullOrEmpty(fundSubTypeIntIds) && !string.IsNullOrEmpty(fundTypeIntIds))
                {
                    fundIdsandQuery += " OR FST.FundSubTypeIntID in (" + CheckIdList(fundSubTypeIntIds) + ")";
                }

                // Subtypes without types start the condition on their own. Example: types "1,2"
                // and subtypes "9" give " FT.FundTypeIntID in (1,2) OR FST.FundSubTypeIntID in
                // (9)", while subtypes "9" alone give " FST.FundSubTypeIntID in (9)".
                if (!string.IsNullOrEmpty(fundSubTypeIntIds) && string.IsNullOrEmpty(fundTypeIntIds))
                {
                    fundIdsandQuery += " FST.FundSubTypeIntID in (" + CheckIdList(fundSubTypeIntIds) + ")";
                }
                sqlStmt = new StringBuilder();
                sqlStmt.Append("select DISTINCT F.FundIntID, F.FundCharID, F.Description, F.FundSubTypeIntID, F.FundTypeIntID, F.Sequence, FT.FundTypeIndex, FST.FundSubTypeIndex  FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..Fund F ");
                sqlStmt.Append("inner join [" + binName + "]..FundType FT on FT.FundTypeIntID = F.FundTypeIntID and FT.TrialBalanceIntID = F.TrialBalanceIntID ");
                sqlStmt.Append("left join [" + binName + "]..FundSubType FST on FST.FundSubTypeIntID = F.FundSubTypeIntID and FST.TrialBalanceIntID = F.TrialBalanceIntID ");
                sqlStmt.Append("WHERE F.TrialBalanceIntID = ");
                sqlStmt.Append(tbid);

                // used to refresh fundIds
                //related to fund IDs
                if (!string.IsNullOrEmpty(fundIntIds) && !string.IsNullOrEmpty(fundIdsandQuery))
                {
                    // Fund IDs are joined by OR when a type or subtype condition exists; otherwise
                    // they start the condition. Example: with no types or subtypes, funds "7,12"
                    // give " F.FundIntID in (7,12)".
                    fundIdsandQuery += " OR F.FundIntID in (" + CheckIdList(fundIntIds) + ")";
                }
                else if (!string.IsNullOrEmpty(fundIntIds))
                {
                    fundIdsandQuery += " F.FundIntID in (" + CheckIdList(fundIntIds) + ")";
                }
                //appending query to "where" statement
                if (!string.IsNullOrEmpty(fundIdsandQuery))
                {
                    // The parentheses keep the OR chain inside the trial balance filter; without
                    // them "TrialBalanceIntID = 5 AND A OR B" would let B match funds of other
                    // trial balances.
                    sqlStmt.Append(" AND (" + fundIdsandQuery + ")");
                }
                sqlStmt.Append(" ORDER BY F.FundCharID");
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
                throw new Exception("ERROR GetFundForRefresh: " + ex.Message);
            }
        }

        /// <summary>
        /// Single-list form of GetFundForRefresh: filters only by fund IDs, and with a null or
        /// empty list returns all funds of the trial balance in fund code order. Unlike the
        /// four-argument form it does not use DISTINCT.
        /// </summary>
        public DataTable GetFundForRefresh(Int64 tbid, string fundIntIds)
        {
            string binName;
            string fundIdsandQuery;
            StringBuilder sqlStmt;
            SqlDataAdapter sqlAdapter;
            SqlCommand sqlCommand;
            DataSet tableContainer;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetFundForRefresh: SQL connection not available.");
            }

            try
            {
                // Get the database for the trial balance
                binName = GetTrialBalanceBin(tbid);
                fundIdsandQuery = string.Empty;
                // used to refresh fundIds
                //related to fund IDs
                if (!string.IsNullOrEmpty(fundIntIds))
                {
                    fundIdsandQuery += " F.FundIntID in (" + CheckIdList(fundIntIds) + ")";
                }

                sqlStmt = new StringBuilder();
                sqlStmt.Append("select F.FundIntID, F.FundCharID, F.Description, F.FundSubTypeIntID, F.FundTypeIntID, F.Sequence, FT.FundTypeIndex, FST.FundSubTypeIndex  FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..Fund F ");
                sqlStmt.Append("inner join [" + binName + "]..FundType FT on FT.FundTypeIntID = F.FundTypeIntID and FT.TrialBalanceIntID = F.TrialBalanceIntID ");
                sqlStmt.Append("left join [" + binName + "]..FundSubType FST on FST.FundSubTypeIntID = F.FundSubTypeIntID and FST.TrialBalanceIntID = F.TrialBalanceIntID ");
                sqlStmt.Append("WHERE F.TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
     
                if (!string.IsNullOrEmpty(fundIdsandQuery))
                {
                    sqlStmt.Append(" AND (" + fundIdsandQuery + ")");
                }
                sqlStmt.Append(" ORDER BY F.FundCharID");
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
                throw new Exception("ERROR GetFundForRefresh: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the subtypes of one fund type in Sequence order, with their fund range columns.
        /// </summary>
        public DataTable GetFundSubType(Int64 tbid, int fundtypeid)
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
                sqlStmt.Append("select FundSubTypeIntID, FundSubTypeIndex, Description, FundTypeIntID, Sequence, FundRangeStart, FundRangeEnd FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..FundSubType ");
                sqlStmt.Append("WHERE TrialBalanceIntID = ");
                sqlStmt.Append(tbid);
                sqlStmt.Append(" AND FundTypeIntID = ");
                sqlStmt.Append(fundtypeid);
                sqlStmt.Append(" ORDER BY Sequence");
                sqlCommand = m_Connection.CreateCommand();
                sqlCommand.CommandTimeout = 300;
                sqlCommand.CommandText = sqlStmt.ToString();
                sqlAdapter = new SqlDataAdapter();
                sqlAdapter.SelectCommand = sqlCommand;
                tableContainer = new DataSet();
                sqlAdapter.Fill(tableContainer, "FundSubType");
                return tableContainer.Tables["FundSubType"];
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetFundSubType: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns at most one synthetic row for the "None" fund (FundIntID 0, FundCharID 'None',
        /// description 'Unassigned', every other ID and index 0), and only when some account of the
        /// trial balance has no fund. Otherwise the table comes back empty, so callers can test
        /// Rows.Count.
        /// </summary>
        public DataTable GetFundNoneDetails(Int64 tbid, bool isTBView)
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
                // For a report the row appears if any account lacks a fund. For the trial balance
                // view the account must also have a MapAccountGrouping row, so fund-less accounts
                // with no grouping do not count.
                if (!isTBView)
                {
                    // Every selected column is a constant, so DISTINCT reduces any number of
                    // matching accounts to a single row.
                    sqlStmt.Append("SELECT DISTINCT 0 AS FundIntID, 'None' AS FundCharID, 'Unassigned' AS Description, 0 AS FundSubTypeIntID, 0 AS FundTypeIntID, 0 AS Sequence, 0 AS FundTypeIndex, 0 AS FundSubTypeIndex ");
                    sqlStmt.Append("FROM [" + binName + "]..Account WHERE TrialBalanceIntID = " + tbid.ToString() + " AND FundIntID IS NULL");
                }
                else
                {
                    sqlStmt.Append("SELECT DISTINCT  0 AS FundIntID, 'None' AS FundCharID, 'Unassigned' AS Description, 0 AS FundSubTypeIntID, 0 AS FundTypeIntID, 0 AS Sequence,");
                    sqlStmt.Append("0 AS FundTypeIndex, 0 AS FundSubTypeIndex FROM [" + binName + "]..Account a ");
                    sqlStmt.Append("INNER JOIN [" + binName + "]..MapAccountGrouping MG ON MG.TrialBalanceIntID = a.TrialBalanceIntID AND MG.AccountIntID = a.AccountIntID");
                    sqlStmt.Append(" WHERE a.TrialBalanceIntID = " + tbid.ToString() + " AND FundIntID IS NULL");
                }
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
                throw new Exception("ERROR IsFundNoneIncluded: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the fund with this FundIntID in the trial balance, with its type and subtype
        /// indexes; the table is empty if the fund or its FundType row is missing.
        /// </summary>
        public DataTable GetFundAllDetails(Int64 tbid, int fundintid)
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
                sqlStmt.Append("select f.FundIntID, f.FundCharID, f.Description, f.FundSubTypeIntID, f.FundTypeIntID, f.Sequence, ft.FundTypeIndex, fst.FundSubTypeIndex FROM [");
                sqlStmt.Append(binName);
                sqlStmt.Append("]..Fund f ");
                sqlStmt.Append("inner join [" + binName + "]..FundType ft on ft.FundTypeIntID = f.FundTypeIntID and ft.TrialBalanceIntID = f.TrialBalanceIntID ");
                sqlStmt.Append("left join [" + binName + "]..FundSubType fst on f.FundSubTypeIntID = fst.FundSubTypeIntID and f.TrialBalanceIntID = fst.TrialBalanceIntID ");
                sqlStmt.Append("where f.TrialBalanceIntID =" + tbid.ToString());
                sqlStmt.Append(" AND f.FundIntID = ");
                sqlStmt.Append(fundintid);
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

        /// <summary>
        /// List form of GetFundAllDetails. A null or empty list returns null without touching the
        /// database, unlike the table-returning methods above, so callers must test for null before
        /// reading rows.
        /// </summary>
        public DataTable GetFundAllDetails(Int64 tbid, List<int> fundListintid)
        {
            DataTable fundTable = null;
            string binName;
            string fundListIds;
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
                // Everything, including the bin lookup, is skipped for an empty list, so fundTable
                // keeps its initial null.
                if (fundListintid != null && fundListintid.Count > 0)
                {
                    // Get the database for the trial balance
                    binName = GetTrialBalanceBin(tbid);

                    // Builds the IN list: for [3, 8] the loop gives "(3,8,", and TrimEnd plus the
                    // closing parenthesis turn it into "(3,8)". The list is known to be non-empty
                    // here, so the text never reads "()".
                    fundListIds = "(";
                    foreach (int intID in fundListintid)
                    {
                        fundListIds += intID.ToString() + ",";
                    }
                    fundListIds = fundListIds.TrimEnd(',');
                    fundListIds += ")";

                    sqlStmt = new StringBuilder();
                    sqlStmt.Append("select f.FundIntID, f.FundCharID, f.Description, f.FundSubTypeIntID, f.FundTypeIntID, f.Sequence, ft.FundTypeIndex, fst.FundSubTypeIndex FROM [");
                    sqlStmt.Append(binName);
                    sqlStmt.Append("]..Fund f ");
                    sqlStmt.Append("inner join [" + binName + "]..FundType ft on ft.FundTypeIntID = f.FundTypeIntID and ft.TrialBalanceIntID = f.TrialBalanceIntID ");
                    sqlStmt.Append("left join [" + binName + "]..FundSubType fst on f.FundSubTypeIntID = fst.FundSubTypeIntID and f.TrialBalanceIntID = fst.TrialBalanceIntID ");
                    sqlStmt.Append("where f.TrialBalanceIntID =" + tbid.ToString());
                    sqlStmt.Append(" AND f.FundIntID IN ");
                    sqlStmt.Append(fundListIds);
                    sqlStmt.Append("  ORDER BY f.FundCharID");
                    sqlCommand = m_Connection.CreateCommand();
                    sqlCommand.CommandTimeout = 300;
                    sqlCommand.CommandText = sqlStmt.ToString();
                    sqlAdapter = new SqlDataAdapter();
                    sqlAdapter.SelectCommand = sqlCommand;
                    tableContainer = new DataSet();
                    sqlAdapter.Fill(tableContainer, "Fund");

                    fundTable = tableContainer.Tables["Fund"];
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR GetFund: " + ex.Message);
            }
            return fundTable;
        }

        /// <summary>
        /// Trial balance view version of GetFundForViewRefreshAll that also honours the type,
        /// subtype and fund ID lists. The OR condition is built the same way as in
        /// GetFundForRefresh and appended both inside the CTE and to the placeholder half, so it
        /// narrows real funds and placeholders alike.
        /// </summary>
        public DataTable GetFundAllDetailsForTBView(Int64 tbid, string fundTypeIntIds, string fundSubTypeIntIds,
            string fundIntIds, bool hideFundwithNoAccount, bool hideTypeSubTypeWithNoFunds)
        {
            string fundIdsandQuery;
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
                fundIdsandQuery = string.Empty;
                binName = GetTrialBalanceBin(tbid);
                //related to fund types and sub types
                if (!string.IsNullOrEmpty(fundTypeIntIds))
                {
                    fundIdsandQuery += " FT.FundTypeIntID in (" + CheckIdList(fundTypeIntIds) + ")";
                }
                if (!string.IsNullOrEmpty(fundSubTypeIntIds) && !string.IsNullOrEmpty(fundTypeIntIds))
                {
                    fundIdsandQuery += " OR FST.FundSubTypeIntID in (" + CheckIdList(fundSubTypeIntIds) + ")";
                }

                if (!string.IsNullOrEmpty(fundSubTypeIntIds) && string.IsNullOrEmpty(fundTypeIntIds))
                {
                    fundIdsandQuery += " FST.FundSubTypeIntID in (" + CheckIdList(fundSubTypeIntIds) + ")";
                }

                //related to fund IDs
                if (!string.IsNullOrEmpty(fundIntIds) && !string.IsNullOrEmpty(fundIdsandQuery))
                {
                    fundIdsandQuery += " OR F.FundIntID in (" + CheckIdList(fundIntIds) + ")";
                }
                else if (!string.IsNullOrEmpty(fundIntIds) && string.IsNullOrEmpty(fundIdsandQuery))
                {
                    fundIdsandQuery += " F.FundIntID in (" + CheckIdList(fundIntIds) + ")";
                }
                sqlStmt = new StringBuilder();
                sqlStmt.Append(" WITH  CTE_FundList");
                sqlStmt.Append(" AS");
                sqlStmt.Append(" (");
                sqlStmt.Append("	select DISTINCT f.FundIntID, f.FundCharID, f.Description, f.FundSubTypeIntID, ft.FundTypeIntID, ft.Sequence as fundTypeSeq, fst.Sequence as fundstypeseq, f.Sequence, ft.FundTypeIndex, fst.FundSubTypeIndex ");
                sqlStmt.Append("	from	[" + binName + "]..Fund f  ");
                sqlStmt.Append("	inner join	[" + binName + "]..FundType ft on ft.FundTypeIntID = f.FundTypeIntID ");
                sqlStmt.Append("	and ft.TrialBalanceIntID = " + tbid.ToString());
                sqlStmt.Append("	left join	[" + binName + "]..FundSubType fst on fst.FundSubTypeIntID = f.FundSubTypeIntID ");
                sqlStmt.Append("	and fst.TrialBalanceIntID = " + tbid.ToString());
                if (hideFundwithNoAccount)
                {
                    sqlStmt.Append("	inner join	[" + binName + "]..Account act on act.FundIntID = f.FundIntID ");
                    sqlStmt.Append("	and act.TrialBalanceIntID = " + tbid.ToString());
                    sqlStmt.Append("	AND act.FundIntID IS NOT NULL  ");
                }
                sqlStmt.Append("	where		f.TrialBalanceIntID = " + tbid.ToString());
                sqlStmt.Append("	AND f.FundIntID is NOT null  ");
                // Inside the CTE the filter narrows the real funds before the placeholder half
                // refers to CTE_FundList.
                if (!string.IsNullOrEmpty(fundIdsandQuery))
                {
                    sqlStmt.Append(" AND (" + fundIdsandQuery + ")");
                }
                sqlStmt.Append(" )");
                sqlStmt.Append(" SELECT FundIntID, FundCharID, Description, FundSubTypeIntID, FundTypeIntID, fundTypeSeq, fundstypeseq, Sequence, FundTypeIndex, FundSubTypeIndex   ");
                sqlStmt.Append(" FROM CTE_FundList ");

                sqlStmt.Append(" UNION ");
                sqlStmt.Append(" select DISTINCT NULL AS FundIntID , NULL AS FundCharID, NULL AS Description, fst.FundSubTypeIntID, ft.FundTypeIntID, ft.Sequence as fundTypeSeq, fst.Sequence as fundstypeseq, NULL AS Sequence, ft.FundTypeIndex, fst.FundSubTypeIndex  ");
                sqlStmt.Append(" from		[" + binName + "]..FundType ft ");
                sqlStmt.Append(" left join	[" + binName + "]..FundSubType fst on fst.FundTypeIntID = ft.FundTypeIntID ");
                sqlStmt.Append(" and fst.TrialBalanceIntID = " + tbid.ToString());
                sqlStmt.Append(" left join	[" + binName + "]..Fund f on f.FundTypeIntID = ft.FundTypeIntID and f.FundSubTypeIntID = fst.FundSubTypeIntID  ");
                sqlStmt.Append(" and f.TrialBalanceIntID = " + tbid.ToString());
                sqlStmt.Append(" left join	CTE_FundList cte on cte.FundTypeIntID = ft.FundTypeIntID");
                sqlStmt.Append(" AND cte.FundSubTypeIntID = fst.FundSubTypeIntID");
                sqlStmt.Append(" where		ft.TrialBalanceIntID = " + tbid.ToString());
                if (!hideFundwithNoAccount && !hideTypeSubTypeWithNoFunds)
                {
                    sqlStmt.Append(" AND f.FundIntID is null ");
                }
                if (hideTypeSubTypeWithNoFunds)
                {
                    sqlStmt.Append(" AND (f.FundSubTypeIntID = fst.FundSubTypeIntID  OR f.FundTypeIntID = ft.FundTypeIntID)");
                }
                // On the placeholder half a fund-ID condition is tested against the left-joined
                // fund. Where that fund is NULL the IN test is unknown, so a filter made only of
                // fund IDs also removes every placeholder without a fund; type and subtype
                // conditions still let placeholders through.
                if (!string.IsNullOrEmpty(fundIdsandQuery))
                {
                    sqlStmt.Append(" AND (" + fundIdsandQuery + ")");
                }
                sqlStmt.Append(" ORDER BY fundTypeSeq, FundTypeIntID, fundstypeseq,FundSubTypeIntID, FundCharID ");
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

        /// <summary>
        /// Translates a comma-separated list of internal IDs into display keys at the requested
        /// level: FundTypeIndex for fund types, FundSubTypeIndex for subtypes, and FundCharID for
        /// any other level value. Returns null, not an empty list, when nothing is found.
        /// </summary>
        public List<string> GetFundIndex(Int64 tbid, string fundIds, int level)
        {
            List<string> fundList = null;

            if (m_Connection == null)
            {
                throw new NullReferenceException("ERROR GetFund: SQL connection not available.");
            }

            try
            {
                // A null or empty fundIds skips the query entirely and leaves fundList null.
                if (!string.IsNullOrEmpty(fundIds))
                {
                    string query = null;
                    string binName;
                    SqlCommand command;
                    SqlDataAdapter adapter;
                    DataSet dataContainer;
                    DataTable dataTable;

                    binName = GetTrialBalanceBin(tbid);
                    // level is compared with the integer values of FundLevel, so any value that
                    // matches neither FundType nor FundSubType falls through to the fund branch.
                    if (level == (int)FundLevel.FundType)
                    {
                        query = "SELECT FundTypeIndex  FROM [" + binName + "]..FundType WHERE TrialBalanceIntID =" + tbid.ToString() + " AND FundTypeIntID IN (" + CheckIdList(fundIds) + ")";
                    }
                    else if (level == (int)FundLevel.FundSubType)
                    {
                        query = "SELECT FundSubTypeIndex FROM [" + binName + "]..FundSubType  WHERE TrialBalanceIntID =" + tbid.ToString() + " AND FundSubTypeIntID IN (" + CheckIdList(fundIds) + ")";
                    }
                    else
                    {
                        query = "SELECT FundCharID  FROM [" + binName + "]..Fund  WHERE TrialBalanceIntID =" + tbid.ToString() + " AND FundIntID IN (" + CheckIdList(fundIds) + ")";
                    }
                    command = m_Connection.CreateCommand();
                    command.CommandTimeout = 300;
                    command.CommandText = query;
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = command;
                    dataContainer = new DataSet();
                    adapter.Fill(dataContainer, "FundsIndex");
                    dataTable = dataContainer.Tables["FundsIndex"];
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        fundList = new List<string>();
                        foreach (DataRow row in dataTable.Rows)
                        {
                            // row[0].ToString() turns each value into text whatever its column
                            // type; the query has no ORDER BY, so the list follows whatever order
                            // the server returns.
                            fundList.Add(row[0].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods in this file, the exception is traced and then rethrown
                // with throw;, so callers see the original type and stack.
                Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
            return fundList;
        }
    }
}
