/*
 * Reads binder, workpaper, tab and trial balance metadata from SQL Server and returns it as
 * ADO.NET rows, tables, lists or flags. The private GetBin_Binder looks up a binder's database
 * name in the bin_binder table of the connected database, and most public methods splice that name
 * into three-part table names (for example "[LocalBin_x]..Doc") to query that binder's own Doc,
 * Tab and TrialBalance tables. Every method checks its string arguments and the inherited
 * m_Connection, binds bid and lfrid as SQL parameters, fills a DataSet through a SqlDataAdapter,
 * and turns query failures into an Exception whose message is prefixed with the method name. The
 * constructor must have set ConnectionString, and m_Connection must be non-null before any query
 * method is called; no method here opens or closes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Configuration;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    /// <summary>
    /// Query layer over the base SQLDAL; it uses the inherited ConnectionString,
    /// GetConnectionString and m_Connection and adds no state of its own.
    /// </summary>
    public class LocalAdminDAL : SQLDAL
    {
        /// <summary>
        /// Picks the connection string stored under the key "LocalAdmin" through the base class
        /// helper; any failure there propagates unchanged to whoever constructs the object.
        /// </summary>
        public LocalAdminDAL()
        {

            try
            {
                this.ConnectionString = this.GetConnectionString("LocalAdmin");
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns "LocalBin_" followed by the BinGuid of the first bin_binder row matching bid and
        /// LfrGuid, or an empty string when nothing matches, e.g. a BinGuid of abc gives
        /// "LocalBin_abc". Callers use the result as a bracketed database name without checking it.
        /// </summary>
        private string GetBin_Binder(string bid, string lfrid)
        {
            try
            {
                // Validation failures are thrown outside the inner try, so they reach the caller
                // without the method-name wrapping that query errors get.
                if (String.IsNullOrEmpty(bid) || String.IsNullOrEmpty(lfrid))
                {
                    throw new Exception("ERROR GetBin_Binder: null or empty string provided for required string parameters.");
                }
                // The command is created on the inherited connection as it stands; this method
                // never opens the connection, so its state is the caller's responsibility.
                if (m_Connection == null)
                {
                    throw new NullReferenceException("ERROR GetBin_Binder: SQL connection not available.");
                }
                StringBuilder sql = null;
                SqlDataAdapter adapter = null;
                SqlCommand cmd = null;
                DataSet ds = null;
                DataTable dt = null;

                try
                {
                    sql = new StringBuilder();

                    sql.Append("select BinGuid from bin_binder ");
                    sql.Append("where bid = @bid");
                    sql.Append(" AND LfrGuid = @lfrid");

                    cmd = m_Connection.CreateCommand();
                    // Allows up to 300 seconds for the query; the same limit is set on every
                    // command in this class.
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@bid", bid);
                    cmd.Parameters.AddWithValue("@lfrid", lfrid);
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    ds = new DataSet();
                    // Filling into a named table lets the next line fetch it by that name; a query
                    // with no matching rows still yields the table, only with zero rows.
                    adapter.Fill(ds, "Bin_Binder");
                    dt = ds.Tables["Bin_Binder"];

                    string binderdb = string.Empty;

                    if (dt.Rows.Count > 0)
                    {
                        // Only the first row is used, so if several bin_binder rows match, which
                        // one wins depends on the order the server returns them.
                        binderdb = "LocalBin_" + dt.Rows[0]["BinGuid"].ToString();
                    }

                    return binderdb;
                }
                catch (Exception ex)
                {
                    // Only the message is carried over, so the original exception type, inner
                    // exception and stack trace are lost. When a caller wraps this again the text
                    // nests, e.g. "ERROR GetBinderTab: ERROR GetBin_Binder: timeout".
                    throw new Exception("ERROR GetBin_Binder: " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                // Rethrows with the original stack, so the validation exceptions and the wrapped
                // query exception leave unchanged.
                throw;
            }

        }
        /// <summary>
        /// Returns the first Binder row (lfrguid, begdate, yedate, enddate, periodseqtypeid) for
        /// the given bid and LfrGuid, or null when none matches. Unlike the other public methods it
        /// reads the connected database directly and does not resolve a binder database.
        /// </summary>
        public DataRow GetBinderInfo(string bid, string lfrid)
        {
            try
            {
                if (String.IsNullOrEmpty(bid) || String.IsNullOrEmpty(lfrid))
                {
                    throw new Exception("ERROR GetBinderInfo: null or empty string provided for required string parameters.");
                }
                if (m_Connection == null)
                {
                    throw new NullReferenceException("ERROR GetBinderInfo: SQL connection not available.");
                }
                StringBuilder sql = null;
                SqlDataAdapter adapter = null;
                SqlCommand cmd = null;
                DataSet ds = null;
                DataTable dt = null;

                try
                {
                    sql = new StringBuilder();

                    sql.Append("SELECT lfrguid, begdate, yedate, enddate, periodseqtypeid FROM Binder ");
                    sql.Append("WHERE bid = @bid");
                    sql.Append(" AND LfrGuid = @lfrid");

                    cmd = m_Connection.CreateCommand();
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@bid", bid);
                    cmd.Parameters.AddWithValue("@lfrid", lfrid);
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    ds = new DataSet();
                    adapter.Fill(ds, "Binder");
                    dt = ds.Tables["Binder"];

                    if (dt.Rows.Count > 0)
                    {
                        // The returned row still belongs to the filled DataTable, so callers can
                        // read it by column name after the method returns.
                        return dt.Rows[0];
                    }

                    return null;
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR GetBinderInfo: " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists the non-deleted documents of a binder that are linked to trial balances of the
        /// chosen types, one row per matching trial balance, sorted by index and then name.
        /// </summary>
        public DataTable GetBinderTrialBalances(string bid, string lfrid, bool bOnlyFundTB)
        {
            try
            {
                if (String.IsNullOrEmpty(bid) || String.IsNullOrEmpty(lfrid))
                {
                    throw new Exception("ERROR GetBinderTrialBalances: null or empty string provided for required string parameters.");
                }
                if (m_Connection == null)
                {
                    throw new NullReferenceException("ERROR GetBinderTrialBalances: SQL connection not available.");
                }
                StringBuilder sql = null;
                SqlDataAdapter adapter = null;
                SqlCommand cmd = null;
                DataSet ds = null;
                DataTable dt = null;

                try
                {
                    //get binder Db name
                    string BinderDB = GetBin_Binder(bid, lfrid);
                    //Setting trial Balance type for query.
                    string tblTypes = string.Empty;

                    // The IN list is assembled from enum values cast to int rather than bound as
                    // parameters, so it only ever contains integer literals, e.g. "(" + Fund + ")"
                    // when bOnlyFundTB is true.
                    if (bOnlyFundTB)
                    {
                        //Fund trialBalance Type
                        tblTypes = "(" + (int)TrialBalanceTypeID.Fund + ")";
                    }
                    else
                    {
                        //Balance, Fund(ChangeinNetAsset), RevExp and Income statement, trialBalance types = (0,3,1,2) respectively.
                        tblTypes = "(" + (int)TrialBalanceTypeID.Balance + "," + (int)TrialBalanceTypeID.Fund + "," + (int)TrialBalanceTypeID.RevExp + "," + (int)TrialBalanceTypeID.IncomeStatement + ")";
                    }

                    //query to retrieve trial balances based on trial balance type
                    sql = new StringBuilder();

                    // full_name joins indx and name with a space; under SQL Server's default null
                    // handling a NULL in either column makes full_name NULL.
                    sql.Append("SELECT D.indx, D.name, D.did, TB.TrialBalanceGuid, D.ee_tbguid, D.indx + ' ' + D.name as full_name FROM [" + BinderDB + "]..Doc D ");
                    sql.Append("JOIN [" + BinderDB + "]..TrialBalance TB ");
                    // Documents and trial balances must agree on did, LfrGuid and bid, so a trial
                    // balance stored under a different binder key is not returned.
                    sql.Append("ON (D.did = TB.did AND D.LfrGuid = TB.LfrGuid AND D.bid = TB.Bid ) ");
                    sql.Append("Join ");
                    // This join reaches a database with a fixed name, TB_LocalAdmin, whose
                    // TrialBalance table holds the type id the filter below uses; a trial balance
                    // missing there is dropped from the result.
                    sql.Append("[" + "TB_LocalAdmin");

                    sql.Append("]..TrialBalance ATB on TB.TrialBalanceGuid = ATB.TrialBalanceGuid");
                    sql.Append(" WHERE D.bid = @bid");
                    sql.Append(" AND D.LfrGuid = @lfrid");
                    sql.Append(" AND ATB.TrialBalanceTypeIntID in " + tblTypes);
                    // Rows whose deleted column is NULL are excluded as well, because NULL <> 1
                    // does not evaluate to true in SQL.
                    sql.Append(" AND D.deleted <> 1");
                    sql.Append(" ORDER BY D.indx, D.name");

                    cmd = m_Connection.CreateCommand();
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@bid", bid);
                    cmd.Parameters.AddWithValue("@lfrid", lfrid);
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    ds = new DataSet();
                    adapter.Fill(ds, "BinderTB");

                    dt = ds.Tables["BinderTB"];

                    // An empty table, not null, is returned when nothing matches.
                    return dt;
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR GetBinderTrialBalances: " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds, parameterises and runs the same query text as GetBinderTrialBalances, so for the
        /// same arguments both methods return the same rows.
        /// </summary>
        public DataTable GetBinderJETrialBalances(string bid, string lfrid, bool bOnlyFundTB)
        {
            try
            {
                if (String.IsNullOrEmpty(bid) || String.IsNullOrEmpty(lfrid))
                {
                    throw new Exception("ERROR GetBinderJETrialBalances: null or empty string provided for required string parameters.");
                }
                if (m_Connection == null)
                {
                    throw new NullReferenceException("ERROR GetBinderJETrialBalances: SQL connection not available.");
                }
                StringBuilder sql = null;
                SqlDataAdapter adapter = null;
                SqlCommand cmd = null;
                DataSet ds = null;
                DataTable dt = null;

                try
                {
                    //get binder Db name
                    string BinderDB = GetBin_Binder(bid, lfrid);

                    //Setting trial Balance type for query.
                    string tblTypes = string.Empty;

                    if (bOnlyFundTB)
                    {
                        //Fund trialBalance Type
                        tblTypes = "(" + (int)TrialBalanceTypeID.Fund + ")";
                    }
                    else
                    {
                        //Balance, Fund(ChangeinNetAsset), RevExp and Income statement, trialBalance types = (0,3,1,2) respectively.
                        tblTypes = "(" + (int)TrialBalanceTypeID.Balance + "," + (int)TrialBalanceTypeID.Fund + "," + (int)TrialBalanceTypeID.RevExp + "," + (int)TrialBalanceTypeID.IncomeStatement + ")";
                    }

                    //query to retrieve trial balances based on trial balance type
                    sql = new StringBuilder();

                    sql.Append("SELECT D.indx, D.name, D.did, TB.TrialBalanceGuid, D.ee_tbguid, D.indx + ' ' + D.name as full_name FROM [" + BinderDB + "]..Doc D ");
                    sql.Append("JOIN [" + BinderDB + "]..TrialBalance TB ");
                    sql.Append("ON (D.did = TB.did AND D.LfrGuid = TB.LfrGuid AND D.bid = TB.Bid ) ");
                    sql.Append("Join ");
                    sql.Append("[" + "TB_LocalAdmin");

                    sql.Append("]..TrialBalance ATB on TB.TrialBalanceGuid = ATB.TrialBalanceGuid");
                    sql.Append(" WHERE D.bid = @bid");
                    sql.Append(" AND D.LfrGuid = @lfrid");
                    sql.Append(" AND ATB.TrialBalanceTypeIntID in " + tblTypes);
                    sql.Append(" AND D.deleted <> 1");
                    sql.Append(" ORDER BY D.indx, D.name");

                    cmd = m_Connection.CreateCommand();
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@bid", bid);
                    cmd.Parameters.AddWithValue("@lfrid", lfrid);
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    ds = new DataSet();
                    adapter.Fill(ds, "BinderTB");

                    dt = ds.Tables["BinderTB"];
                    return dt;
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR GetBinderJETrialBalances: " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns every non-deleted tab of the binder in tree order: each root tab, then its
        /// descendants, with siblings sorted by index and name.
        /// </summary>
        public DataTable GetBinderTabsOrder(string bid, string lfrid)
        {
            try
            {
                if (String.IsNullOrEmpty(bid) || String.IsNullOrEmpty(lfrid))
                {
                    throw new Exception("ERROR GetBinderTabsOrder: null or empty string provided for required string parameters.");
                }
                if (m_Connection == null)
                {
                    throw new NullReferenceException("ERROR GetBinderTabsOrder: SQL connection not available.");
                }
                StringBuilder sql = null;
                SqlDataAdapter adapter = null;
                SqlCommand cmd = null;
                DataSet ds = null;
                DataTable dt = null;

                try
                {
                    string BinderDB = GetBin_Binder(bid, lfrid);
                    sql = new StringBuilder();
                    // The anchor selects root tabs by a fixed ParentTab value and starts each sort
                    // path as TabIndex plus Name. An empty or NULL TabIndex is replaced by
                    // '!!!!!!' because appending NULL would make the whole path NULL, for the tab
                    // and for all of its children.
                    sql.Append("WITH TabHierarchy (TabIndex, Name, Tab, ParentTab, HierarchyCol) AS (SELECT TabIndex, Name, Tab, ParentTab, (CASE WHEN ISNULL(TabIndex,'') = ''THEN '!!!!!!' ELSE TabIndex END )+ CAST(Name as VARCHAR(MAX)) FROM [" + BinderDB + "]..Tab ");
                    sql.Append("WHERE ParentTab = '00000000-0000-0000-0000-000000000000' AND bid = @bid AND LfrGuid = @lfrid");
                    sql.Append(" AND deleted <> 1");
                    // Each child extends its parent's path with " - " and its own index-plus-name
                    // piece, e.g. root "ACash" with child index "1" and name "Petty" gives "ACash
                    // - 1Petty", which sorts right after "ACash".
                    sql.Append(" UNION ALL SELECT ChildTab.TabIndex, ChildTab.Name, ChildTab.Tab, ChildTab.ParentTab, HierarchyCol + ' - ' + (CASE WHEN ISNULL(ChildTab.TabIndex,'') = ''THEN '!!!!!!' ELSE ChildTab.TabIndex END) + CAST(ChildTab.Name as VARCHAR(MAX)) FROM [" + BinderDB + "]..Tab ");
                    sql.Append("AS ChildTab INNER JOIN TabHierarchy ON (ChildTab.ParentTab = TabHierarchy.Tab ) ");
                    // A deleted tab is not joined, so the recursion stops there and its whole
                    // subtree is left out even if the children are not deleted.
                    sql.Append("WHERE ChildTab.bid = @bid AND ChildTab.LfrGuid = @lfrid AND deleted <> 1) ");
                    // MAXRECURSION 25 caps nesting depth; a deeper tree or a cycle in ParentTab
                    // makes SQL Server end the statement with an error, which is wrapped below.
                    sql.Append("SELECT TabIndex, Name, Tab, ParentTab FROM TabHierarchy ORDER BY HierarchyCol OPTION (MAXRECURSION 25);");


                    cmd = m_Connection.CreateCommand();
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@bid", bid);
                    cmd.Parameters.AddWithValue("@lfrid", lfrid);
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    ds = new DataSet();
                    adapter.Fill(ds, "BinderTab");

                    dt = ds.Tables["BinderTab"];
                    return dt;
                }
                catch (SqlException ex)
                {
                    throw new Exception("ERROR GetBinderTabsOrder: " + ex.Message);
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR GetBinderTabsOrder: " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the tab that holds document did in the binder's database, or null when the
        /// document or its tab is not found. Deleted flags are not checked here.
        /// </summary>
        public DataRow GetBinderTab(string bid, string lfrid, string did)
        {
            try
            {
                if (String.IsNullOrEmpty(bid) || String.IsNullOrEmpty(lfrid) || String.IsNullOrEmpty(did))
                {
                    throw new Exception("ERROR GetBinderTab: null or empty string provided for required string parameters.");
                }
                if (m_Connection == null)
                {
                    throw new NullReferenceException("ERROR GetBinderTab: SQL connection not available.");
                }
                StringBuilder sql = null;
                SqlDataAdapter adapter = null;
                SqlCommand cmd = null;
                DataSet ds = null;
                DataTable dt = null;

                try
                {
                    string BinderDB = GetBin_Binder(bid, lfrid);
                    sql = new StringBuilder();

                    // DISTINCT collapses duplicate rows produced by the join, so only the first
                    // remaining row is returned below.
                    sql.Append("SELECT DISTINCT t.TabIndex, t.Name, t.Tab, t.ParentTab ");
                    sql.Append("FROM [" + BinderDB + "]..Tab t JOIN [" + BinderDB + "]..Doc d on t.Tab = d.tab ");
                    sql.Append(" WHERE\tt.bid = @bid");
                    sql.Append(" AND  t.LfrGuid = @lfrid");
                    sql.Append(" AND\td.bid = @bid");
                    sql.Append(" AND  d.LfrGuid = @lfrid");
                    sql.Append(" AND  d.did = @did");

                    cmd = m_Connection.CreateCommand();
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@bid", bid);
                    cmd.Parameters.AddWithValue("@lfrid", lfrid);
                    cmd.Parameters.AddWithValue("@did", did);
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    ds = new DataSet();
                    adapter.Fill(ds, "Tab");

                    dt = ds.Tables["Tab"];
                    if (dt.Rows.Count > 0)
                    {
                        return dt.Rows[0];
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR GetBinderTab: " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the did, Name and Indx of one document in the binder's database, or null when no
        /// document matches; deleted documents are still returned.
        /// </summary>
        public DataRow GetWorkpaperInfo(string bid, string lfrid, string did)
        {
            try
            {
                if (String.IsNullOrEmpty(bid) || String.IsNullOrEmpty(lfrid) || String.IsNullOrEmpty(did))
                {
                    throw new Exception("ERROR GetWorkpaperInfo: null or empty string provided for required string parameters.");
                }
                if (m_Connection == null)
                {
                    throw new NullReferenceException("ERROR GetWorkpaperInfo: SQL connection not available.");
                }
                StringBuilder sql = null;
                SqlDataAdapter adapter = null;
                SqlCommand cmd = null;
                DataSet ds = null;
                DataTable dt = null;

                try
                {
                    string BinderDB = GetBin_Binder(bid, lfrid);

                    sql = new StringBuilder();

                    sql.Append("SELECT did, Name, Indx FROM [" + BinderDB + "]..Doc ");
                    sql.Append("WHERE bid = @bid");
                    sql.Append(" AND LfrGuid = @lfrid AND did = @did");

                    cmd = m_Connection.CreateCommand();
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@bid", bid);
                    cmd.Parameters.AddWithValue("@lfrid", lfrid);
                    cmd.Parameters.AddWithValue("@did", did);
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    ds = new DataSet();
                    adapter.Fill(ds, "DOC");
                    dt = ds.Tables["DOC"];

                    if (dt.Rows.Count > 0)
                    {
                        return dt.Rows[0];
                    }

                    return null;
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR GetWorkpaperInfo: " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the names of every document in the binder's database, deleted ones included, in
        /// whatever order the server gives.
        /// </summary>
        public List<String> GetWorkpaperNames(string bid, string lfrid)
        {
            try
            {
                if (String.IsNullOrEmpty(bid) || String.IsNullOrEmpty(lfrid))
                {
                    throw new Exception("ERROR GetWorkpaperNames: null or empty string provided for required string parameters.");
                }
                if (m_Connection == null)
                {
                    throw new NullReferenceException("ERROR GetWorkpaperNames: SQL connection not available.");
                }
                StringBuilder sql = null;
                SqlDataAdapter adapter = null;
                SqlCommand cmd = null;
                DataSet ds = null;
                DataTable dt = null;

                try
                {
                    string BinderDB = GetBin_Binder(bid, lfrid);

                    sql = new StringBuilder();

                    sql.Append("SELECT Name FROM [" + BinderDB + "]..Doc ");
                    sql.Append("WHERE bid = @bid");
                    sql.Append(" AND LfrGuid = @lfrid");

                    cmd = m_Connection.CreateCommand();
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@bid", bid);
                    cmd.Parameters.AddWithValue("@lfrid", lfrid);
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    ds = new DataSet();
                    adapter.Fill(ds, "DOC");
                    dt = ds.Tables["DOC"];

                    // When the binder has no documents, null is returned instead of an empty list,
                    // so callers must check for null before enumerating.
                    if (dt.Rows.Count > 0)
                    {
                        List<string> lstNames = new List<string>();
                        //converting the datarows object to list
                        foreach (DataRow dr in dt.Rows)
                        {
                            // A NULL Name becomes an empty string here, because DBNull.ToString
                            // returns an empty string.
                            lstNames.Add(dr[0].ToString());
                        }
                        return lstNames;
                    }

                    return null;
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR GetWorkpaperNames: " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }
        // Overloading function using similar select query signature.
        public bool IsWorkpaperUnique(string bid, string lfrid, string name, string index)
        {
            // Reports whether no document in the binder's database has both this name and this
            // index. Deleted documents count as matches, and name and index themselves are not
            // checked for empty values.
            try
            {
                if (String.IsNullOrEmpty(bid) || String.IsNullOrEmpty(lfrid))
                {
                    throw new Exception("ERROR IsWorkpaperUnique: null or empty string provided for required string parameters.");
                }
                if (m_Connection == null)
                {
                    throw new NullReferenceException("ERROR IsWorkpaperUnique: SQL connection not available.");
                }
                StringBuilder sql = null;
                SqlDataAdapter adapter = null;
                SqlCommand cmd = null;
                DataSet ds = null;

                try
                {
                    string BinderDB = GetBin_Binder(bid, lfrid);

                    sql = new StringBuilder();

                    sql.Append("SELECT did FROM [" + BinderDB + "]..Doc ");
                    sql.Append("WHERE bid = @bid");
                    sql.Append(" AND LfrGuid = @lfrid");
                    sql.Append(" AND name = @name");
                    sql.Append(" AND indx = @index");

                    cmd = m_Connection.CreateCommand();
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@bid", bid);
                    cmd.Parameters.AddWithValue("@lfrid", lfrid);
                    // A null value is sent as an empty string, because an ADO.NET parameter whose
                    // value is null counts as not supplied; as a result a null name is matched
                    // against '' and never against NULL columns.
                    cmd.Parameters.AddWithValue("@name", (object)name ?? string.Empty);
                    cmd.Parameters.AddWithValue("@index", (object)index ?? string.Empty);
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    ds = new DataSet();
                    adapter.Fill(ds, "DOC");

                    // Any matching row makes the result false, e.g. one existing document named
                    // "Cash" with index "A1" makes ("Cash", "A1") not unique.
                    if (ds.Tables["DOC"].Rows.Count > 0)
                    {
                        // found rows in the result.So we have  to ideitify duplicate.
                        return false;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR IsWorkpaperUnique: " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }
        // Overloading function using similar select query signature.
        public bool IsWorkpaperUnique(string bid, string lfrid, string name)
        {
            // Reports whether no document in the binder's database has this name, whatever its
            // index. Deleted documents also count as matches.
            try
            {
                if (String.IsNullOrEmpty(bid) || String.IsNullOrEmpty(lfrid))
                {
                    throw new Exception("ERROR IsWorkpaperUnique: null or empty string provided for required string parameters.");
                }
                if (m_Connection == null)
                {
                    throw new NullReferenceException("ERROR IsWorkpaperUnique: SQL connection not available.");
                }
                StringBuilder sql = null;
                SqlDataAdapter adapter = null;
                SqlCommand cmd = null;
                DataSet ds = null;

                try
                {
                    string BinderDB = GetBin_Binder(bid, lfrid);

                    sql = new StringBuilder();

                    sql.Append("SELECT did FROM [" + BinderDB + "]..Doc ");
                    sql.Append("WHERE bid = @bid");
                    sql.Append(" AND LfrGuid = @lfrid");
                    // Matches on name only, so the same name under a different index still counts
                    // as a duplicate in this overload.
                    sql.Append(" AND name = @name");

                    cmd = m_Connection.CreateCommand();
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.AddWithValue("@bid", bid);
                    cmd.Parameters.AddWithValue("@lfrid", lfrid);
                    cmd.Parameters.AddWithValue("@name", (object)name ?? string.Empty);
                    adapter = new SqlDataAdapter();
                    adapter.SelectCommand = cmd;
                    ds = new DataSet();
                    adapter.Fill(ds, "DOC");

                    if (ds.Tables["DOC"].Rows.Count > 0)
                    {
                        // found rows in the result.So we have  to ideitify duplicate.
                        return false;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR IsWorkpaperUnique: " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
