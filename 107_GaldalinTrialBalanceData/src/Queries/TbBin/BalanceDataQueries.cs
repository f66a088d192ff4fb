/*
 * Reads and writes account balances in a trial balance's bin database. It uses stored procedures
 * for per-account and per-column writes, and inline SQL to read CommonBalance, ClientBalance and
 * OtherBalance rows joined to Period by prior period number. Each public query method invokes the
 * injected factory for a data context, gets the connection for the given trial balance, runs one
 * command and disposes the context. Bulk column updates use a caller-supplied SqlConnection:
 * CreateTempBalanceTable makes a session temp table, the caller fills it, then UpdateBalanceTable
 * writes the staged values into the table and column named by luBalanceType inside one
 * transaction. Every method logs exceptions to GaldalinTrace and rethrows them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    /// <summary>
    /// Query Methods against Balance Databases
    /// </summary>
    public class BalanceDataQueries : IBalanceDataQueries
    {
        /// <summary>
        /// Invoked at the start of each public query method, so every call works on its own
        /// context, which the using block disposes when that call ends. The constructor stores the
        /// delegate without checking it, so a null factory only fails when the first query method
        /// invokes it.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;
        /// <summary>
        /// Prefix of the staged-balance temp table name. CreateTempBalanceTable and
        /// UpdateBalanceTable each build the name from this field separately, so both see the same
        /// name only because the field is readonly and set once in the constructor.
        /// </summary>
        private readonly string _globalTbl;

        /// <summary>
        /// Initializes a new instance of the <see cref="BalanceDataQueries"/> class.
        /// </summary>
        public BalanceDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _globalTbl = "";

            try
            {
                _dataContextFactory = dataContextFactory;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Performs a bulk insert in the balance table
        /// </summary>
        /// <param name="trialBalance">Trial Balance Data Model</param>
        /// <param name="balanceTypePeriodMappingId">Balance Type Period Mapping</param>
        /// <param name="importFilePath">Import File Path</param>
        public void BulkBalanceUpdate(TrialBalanceDataModel trialBalance,
            int balanceTypePeriodMappingId, string importFilePath)
        {
            // Passes only the trial balance id, the balance type period mapping id and the file
            // path to USP_TB_Bin_AsciiImportAccountBalanceIns. The file is neither opened nor
            // checked here, so reading and parsing it is left entirely to the procedure.
            try
            {
                using (var dataContext = _dataContextFactory.Invoke())
                using (var dbCommand = dataContext.GetBinConnection(trialBalance).CreateCommand())
                {
                    dbCommand.CommandText = "USP_TB_Bin_AsciiImportAccountBalanceIns";
                    // StoredProcedure makes CommandText the procedure name, and the @i_ parameters
                    // below are bound to it by name, so their spellings must match the procedure's
                    // parameter list.
                    dbCommand.CommandType = global::System.Data.CommandType.StoredProcedure;
                    dbCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                    dbCommand.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID",
                        balanceTypePeriodMappingId);
                    dbCommand.Parameters.AddWithValue("@i_sFilePath", importFilePath);
                    // The character 'T' is always sent as the delimiter flag, so no other
                    // delimiter can be chosen through this method.
                    dbCommand.Parameters.AddWithValue("@i_cTabDelimiterFlg", 'T');
                    // No result or row count is read back; a failure shows up only as an exception
                    // from the call, which the catch below logs and rethrows.
                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Performs a single insert to a single balance table
        /// </summary>
        /// <param name="trialBalance">Trial Balance Data Model</param>
        /// <param name="columnId">BalanceType column on the Balance table</param>
        /// <param name="accountId">Account Int ID</param>
        /// <param name="value">The amount to set the balance table to.</param>
        public void InsertAccountBalance(TrialBalanceDataModel trialBalance, int columnId, int accountId, decimal value)
        {
            // Writes one amount for one account through USP_TB_Bin_AccountBalanceIns. Because it
            // opens its own data context, it shares no connection or transaction with other calls
            // in this class.
            try
            {
                using (var dataContext = _dataContextFactory.Invoke())
                using (var dbCommand = dataContext.GetBinConnection(trialBalance).CreateCommand())
                {
                    dbCommand.CommandText = "USP_TB_Bin_AccountBalanceIns";
                    dbCommand.CommandType = global::System.Data.CommandType.StoredProcedure;
                    dbCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                    dbCommand.Parameters.AddWithValue("@i_iAccountIntID", accountId);
                    // The columnId argument is sent as the balance type period mapping id. Callers
                    // must therefore pass that mapping's id, the same kind of value
                    // BulkBalanceUpdate takes as balanceTypePeriodMappingId.
                    dbCommand.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", columnId);
                    dbCommand.Parameters.AddWithValue("@i_iNewBalanceAmount", value);
                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Updates the balance of all accounts for a single balance column
        /// </summary>
        /// <param name="trialBalance">Trial Balance Data Model</param>
        /// <param name="columnId">BalanceType column on the Balance table</param>
        /// <param name="amount">The amount to set the balances to.</param>
        public void UpdateAllAccountBalancesForColumn(TrialBalanceDataModel trialBalance, int columnId, decimal amount)
        {
            try
            {
                // Unlike InsertAccountBalance, no account id is sent. Which rows change is decided
                // by USP_TB_Bin_AllAccountBalanceUpd from the trial balance, the mapping id in
                // columnId and the amount alone.
                using (var dataContext = _dataContextFactory.Invoke())
                using (var dbCommand = dataContext.GetBinConnection(trialBalance).CreateCommand())
                {
                    dbCommand.CommandText = "USP_TB_Bin_AllAccountBalanceUpd";
                    dbCommand.CommandType = global::System.Data.CommandType.StoredProcedure;
                    dbCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                    dbCommand.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", columnId);
                    dbCommand.Parameters.AddWithValue("@i_iNewBalanceAmount", amount);
                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// Gets all common balances for a trial balance.
        /// </summary>
        /// <param name="trialBalance">The trial balance</param>
        /// <param name="priorPeriodNo">Prior period no.</param>
        /// <returns>List of Common Balance Data Models</returns>
        public List<CommonBalanceDataModel> GetAllCommonBalances(TrialBalanceDataModel trialBalance, short? priorPeriodNo)
        {
            try
            {
                var commonBalanceDataModels = new List<CommonBalanceDataModel>();
                // A null prior period number returns the empty list before any data context is
                // opened. The caller cannot tell this result apart from a period that simply has
                // no rows.
                if (priorPeriodNo == null)
                    return commonBalanceDataModels;

                using (var dataContext = _dataContextFactory.Invoke())
                {
                    // Rows are joined to Period on both period number and trial balance, then
                    // filtered on Period.PriorPeriodNo, so the argument selects periods by their
                    // prior period number, not by PeriodIntNo. NOLOCK reads without taking shared
                    // locks, so rows from uncommitted writes can appear. ORDER BY returns the list
                    // in account id order.
                    const string sql =
                        @"
SELECT
    CommonBalance.*
FROM CommonBalance with (NOLOCK)
INNER JOIN Period  with (NOLOCK)
        ON CommonBalance.PeriodIntNo = Period.PeriodIntNo AND CommonBalance.TrialBalanceIntID = Period.TrialBalanceIntID
WHERE CommonBalance.TrialBalanceIntId = @1
AND Period.PriorPeriodNo = @2
ORDER BY CommonBalance.AccountIntId";

                    using (SqlCommand dbCommand = dataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        dbCommand.CommandText = sql;
                        dbCommand.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                        // Value cannot throw here because the null case returned above.
                        dbCommand.Parameters.AddWithValue("@2", priorPeriodNo.Value);
                        using (SqlDataReader reader = dbCommand.ExecuteReader())
                        {
                            // Each row is mapped by GetCommonBalanceDataModel, which reads columns
                            // by name. CommonBalance.* must therefore keep returning every column
                            // that mapper reads.
                            while (reader.Read())
                            {
                                var commonBalanceDataModel = GetCommonBalanceDataModel(reader);
                                commonBalanceDataModels.Add(commonBalanceDataModel);
                            }
                        }
                    }

                    return commonBalanceDataModels;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the common balance for a trial balance and account and period.
        /// </summary>
        /// <param name="trialBalance">The trial balance.</param>
        /// <param name="accountId">The account id.</param>
        /// <param name="priorPeriodNo">Prior period no.</param>
        /// <returns>Common Balance.</returns>
        public CommonBalanceDataModel GetCommonBalance(TrialBalanceDataModel trialBalance, int accountId, short? priorPeriodNo)
        {
            try
            {
                // Null is returned both when no prior period number is given and when no row
                // matches, so a null result does not say which case occurred.
                if (priorPeriodNo == null)
                    return null;

                using (var dataContext = _dataContextFactory.Invoke())
                {
                    // This query has no ORDER BY. If several rows match the account and prior
                    // period number, only the first row the server returns is mapped, and the rest
                    // are dropped when the reader closes.
                    const string sql =
                        @"
SELECT
    CommonBalance.*
FROM CommonBalance with (NOLOCK)
INNER JOIN Period  with (NOLOCK)
        ON CommonBalance.PeriodIntNo = Period.PeriodIntNo AND CommonBalance.TrialBalanceIntID = Period.TrialBalanceIntID
WHERE CommonBalance.TrialBalanceIntId = @1
AND CommonBalance.AccountIntId = @2
AND Period.PriorPeriodNo = @3";

                    using (SqlCommand dbCommand = dataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        dbCommand.CommandText = sql;
                        dbCommand.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                        dbCommand.Parameters.AddWithValue("@2", accountId);
                        dbCommand.Parameters.AddWithValue("@3", priorPeriodNo.Value);
                        using (SqlDataReader reader = dbCommand.ExecuteReader())
                        {
                            if (reader.Read())
                                return GetCommonBalanceDataModel(reader);
                        }
                    }
                    // Reached only when Read found no row.
                    return null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets all client balances for a trial balance.
        /// </summary>
        /// <param name="trialBalance">The trial balance.</param>
        /// <param name="priorPeriodNo">Prior period no.</param>
        /// <returns>List of Client Balance Data Models</returns>
        public List<ClientBalanceDataModel> GetAllClientBalances(TrialBalanceDataModel trialBalance, short? priorPeriodNo)
        {
            try
            {
                // Follows the same flow as GetAllCommonBalances, against ClientBalance: an empty
                // list for a null period, otherwise rows joined to Period by trial balance and
                // period number and ordered by account id.
                var clientBalanceDataModels = new List<ClientBalanceDataModel>();
                if (priorPeriodNo == null)
                    return clientBalanceDataModels;

                using (var dataContext = _dataContextFactory.Invoke())
                {
                    const string sql =
                        @"
SELECT
    ClientBalance.*
FROM ClientBalance with (NOLOCK)
INNER JOIN Period  with (NOLOCK)
        ON ClientBalance.PeriodIntNo = Period.PeriodIntNo AND ClientBalance.TrialBalanceIntID = Period.TrialBalanceIntID
WHERE ClientBalance.TrialBalanceIntId = @1
AND Period.PriorPeriodNo = @2
ORDER BY ClientBalance.AccountIntId";

                    using (SqlCommand dbCommand = dataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        dbCommand.CommandText = sql;
                        dbCommand.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                        dbCommand.Parameters.AddWithValue("@2", priorPeriodNo.Value);

                        using (SqlDataReader reader = dbCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // GetClientBalanceDataModel maps the row the reader is positioned
                                // on, so it must be called only after Read has returned true.
                                ClientBalanceDataModel clientBalanceDataModel = GetClientBalanceDataModel(reader);
                                clientBalanceDataModels.Add(clientBalanceDataModel);
                            }
                        }
                    }
                    return clientBalanceDataModels;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the client balance for a trial balance and account and period.
        /// </summary>
        /// <param name="trialBalance">The trial balance.</param>
        /// <param name="accountId">The account id.</param>
        /// <param name="priorPeriodNo">Prior period no.</param>
        /// <returns>Client Balance.</returns>
        public ClientBalanceDataModel GetClientBalance(TrialBalanceDataModel trialBalance, int accountId, short? priorPeriodNo)
        {
            try
            {
                // As with GetCommonBalance, null covers both a missing prior period number and no
                // matching ClientBalance row.
                if (priorPeriodNo == null)
                    return null;

                using (var dataContext = _dataContextFactory.Invoke())
                {
                    // Without ORDER BY, more than one matching row would leave the choice of the
                    // returned row to the server.
                    const string sql =
                        @"
SELECT
    ClientBalance.*
FROM ClientBalance with (NOLOCK)
INNER JOIN Period  with (NOLOCK)
        ON ClientBalance.PeriodIntNo = Period.PeriodIntNo AND ClientBalance.TrialBalanceIntID = Period.TrialBalanceIntID
WHERE ClientBalance.TrialBalanceIntId = @1
AND ClientBalance.AccountIntId = @2
AND Period.PriorPeriodNo = @3";

                    using (SqlCommand dbCommand = dataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        dbCommand.CommandText = sql;
                        dbCommand.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                        dbCommand.Parameters.AddWithValue("@2", accountId);
                        dbCommand.Parameters.AddWithValue("@3", priorPeriodNo.Value);
                        using (SqlDataReader reader = dbCommand.ExecuteReader())
                        {
                            if (reader.Read())
                                return GetClientBalanceDataModel(reader);
                        }
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets all other balances for a trial balance.
        /// </summary>
        /// <param name="trialBalance">The trial balance</param>
        /// <param name="priorPeriodNo">Prior period no.</param>
        /// <returns>List of Other Balance Data Models</returns>
        public List<OtherBalanceDataModel> GetAllOtherBalances(TrialBalanceDataModel trialBalance, short? priorPeriodNo)
        {
            try
            {
                // Follows the same flow as GetAllCommonBalances, against OtherBalance: an empty
                // list for a null period, otherwise rows ordered by account id.
                var otherBalanceDataModels = new List<OtherBalanceDataModel>();
                if (priorPeriodNo == null)
                    return otherBalanceDataModels;

                using (var dataContext = _dataContextFactory.Invoke())
                {
                    const string sql =
                        @"
SELECT
    OtherBalance.*
FROM OtherBalance with (NOLOCK)
INNER JOIN Period  with (NOLOCK)
        ON OtherBalance.PeriodIntNo = Period.PeriodIntNo AND OtherBalance.TrialBalanceIntID = Period.TrialBalanceIntID
WHERE OtherBalance.TrialBalanceIntId = @1
AND Period.PriorPeriodNo = @2
ORDER BY OtherBalance.AccountIntId";

                    using (SqlCommand dbCommand = dataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        dbCommand.CommandText = sql;
                        dbCommand.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                        dbCommand.Parameters.AddWithValue("@2", priorPeriodNo.Value);
                        using (SqlDataReader reader = dbCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var otherBalanceDataModel = GetOtherBalanceDataModel(reader);
                                otherBalanceDataModels.Add(otherBalanceDataModel);
                            }
                        }
                    }
                    return otherBalanceDataModels;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the other balance for a trial balance and account and period.
        /// </summary>
        /// <param name="trialBalance">The trial balance.</param>
        /// <param name="accountId">The account id.</param>
        /// <param name="priorPeriodNo">Prior period no.</param>
        /// <returns>Other Balance.</returns>
        public OtherBalanceDataModel GetOtherBalance(TrialBalanceDataModel trialBalance, int accountId, short? priorPeriodNo)
        {
            try
            {
                // Null covers both a missing prior period number and no matching OtherBalance row.
                if (priorPeriodNo == null)
                    return null;

                using (var dataContext = _dataContextFactory.Invoke())
                {
                    const string sql =
                        @"
SELECT
    OtherBalance.*
FROM OtherBalance with (NOLOCK)
INNER JOIN Period  with (NOLOCK)
        ON OtherBalance.PeriodIntNo = Period.PeriodIntNo AND OtherBalance.TrialBalanceIntID = Period.TrialBalanceIntID
WHERE OtherBalance.TrialBalanceIntId = @1
AND OtherBalance.AccountIntId = @2
AND Period.PriorPeriodNo = @3";

                    using (SqlCommand dbCommand = dataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        dbCommand.CommandText = sql;
                        dbCommand.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                        dbCommand.Parameters.AddWithValue("@2", accountId);
                        dbCommand.Parameters.AddWithValue("@3", priorPeriodNo.Value);
                        using (SqlDataReader reader = dbCommand.ExecuteReader())
                        {
                            // Only the first row is mapped; any further rows are ignored when the
                            // reader is disposed.
                            if (reader.Read())
                                return GetOtherBalanceDataModel(reader);
                        }
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a CommonBalanceDataModel from the row the reader is currently on, reading each
        /// column by name through the reader extension methods. It never calls Read itself, so the
        /// caller must have advanced the reader to a row. An exception here is logged in this
        /// method and again in the calling query method before it reaches the caller.
        /// </summary>
        private static CommonBalanceDataModel GetCommonBalanceDataModel(SqlDataReader reader)
        {
            try
            {
                var commonBalanceDataModel = new CommonBalanceDataModel
                {
                    TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                    PeriodTypeIntId = reader.GetShort("PeriodTypeIntId"),
                    PeriodIntNo = reader.GetShort("PeriodIntNo"),
                    AccountIntId = reader.GetInt("AccountIntId"),
                    UnadjustedBalance = reader.GetDecimal("UnadjustedBalance"),
                    AdjustingJournalEntries = reader.GetDecimal("AdjustingJournalEntries"),
                    AdjustedBalance = reader.GetDecimal("AdjustedBalance"),
                    ReclassifyingJournalEntries = reader.GetDecimal("ReclassifyingJournalEntries"),
                    FinalBalance = reader.GetDecimal("FinalBalance"),
                    FederalTaxJournalEntries = reader.GetDecimal("FederalTaxJournalEntries"),
                    FederalTaxBalance = reader.GetDecimal("FederalTaxBalance"),
                    LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                };

                return commonBalanceDataModel;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// ClientBalance counterpart of GetCommonBalanceDataModel. It reads the same four key
        /// columns (trial balance, period type, period number, account), then the beginning,
        /// year-to-date beginning, client journal entry and unadjusted year-to-date amounts.
        /// </summary>
        private static ClientBalanceDataModel GetClientBalanceDataModel(SqlDataReader reader)
        {
            try
            {
                var clientBalanceDataModel = new ClientBalanceDataModel
                {
                    TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                    PeriodTypeIntId = reader.GetShort("PeriodTypeIntId"),
                    PeriodIntNo = reader.GetShort("PeriodIntNo"),
                    AccountIntId = reader.GetInt("AccountIntId"),
                    BeginningBalance = reader.GetDecimal("BeginningBalance"),
                    YearToDateBeginningBalance = reader.GetDecimal("YearToDateBeginningBalance"),
                    ClientJournalEntries = reader.GetDecimal("ClientJournalEntries"),
                    UnadjustedYearToDateBalance = reader.GetDecimal("UnadjustedYearToDateBalance"),
                    LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                };

                return clientBalanceDataModel;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// OtherBalance counterpart. Beyond the four key columns it reads the state tax, proposed
        /// and IFRS journal entry and balance pairs, three numbered other journal entry and balance
        /// pairs, and three other imported balances.
        /// </summary>
        private static OtherBalanceDataModel GetOtherBalanceDataModel(SqlDataReader reader)
        {
            try
            {
                var otherBalanceDataModel = new OtherBalanceDataModel
                {
                    TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                    PeriodTypeIntId = reader.GetShort("PeriodTypeIntId"),
                    PeriodIntNo = reader.GetShort("PeriodIntNo"),
                    AccountIntId = reader.GetInt("AccountIntId"),
                    StateTaxJournalEntries = reader.GetDecimal("StateTaxJournalEntries"),
                    StateTaxBalance = reader.GetDecimal("StateTaxBalance"),
                    ProposedJournalEntries = reader.GetDecimal("ProposedJournalEntries"),
                    ProposedBalance = reader.GetDecimal("ProposedBalance"),
                    IFRSJournalEntries = reader.GetDecimal("IFRSJournalEntries"),
                    IFRSBalance = reader.GetDecimal("IFRSBalance"),
                    OtherJournalEntriesOne = reader.GetDecimal("OtherJournalEntriesOne"),
                    OtherBalanceOne = reader.GetDecimal("OtherBalanceOne"),
                    OtherJournalEntriesTwo = reader.GetDecimal("OtherJournalEntriesTwo"),
                    OtherBalanceTwo = reader.GetDecimal("OtherBalanceTwo"),
                    OtherJournalEntriesThree = reader.GetDecimal("OtherJournalEntriesThree"),
                    OtherBalanceThree = reader.GetDecimal("OtherBalanceThree"),
                    OtherImportedBalanceOne = reader.GetDecimal("OtherImportedBalanceOne"),
                    OtherImportedBalanceTwo = reader.GetDecimal("OtherImportedBalanceTwo"),
                    OtherImportedBalanceThree = reader.GetDecimal("OtherImportedBalanceThree"),
                    LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                };

                return otherBalanceDataModel;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Create the Temp Balance Table returns temp table name.
        /// </summary>
        /// <returns>The temp table name.</returns>
        public string CreateTempBalanceTable(SqlConnection connection)
        {
            // Call this on the same connection later passed to UpdateBalanceTable, and before that
            // method begins its transaction. A # table is visible only to the session that created
            // it. This command also sets no Transaction, which SqlClient rejects while the
            // connection has a pending local transaction.
            try
            {
                // Holds the name without the # prefix; the prefix is added wherever the name is
                // written into SQL and in the returned value.
                string tempTable = _globalTbl + "TempBalance";

                // Any existing table of this name in tempdb is dropped first, so a second call on
                // the same connection starts from an empty table instead of failing on CREATE.
                // Balance is MONEY, so staged amounts keep four decimal places. AccountCharNo is
                // the column UpdateBalanceTable uses to match staged rows to Account.
                string sql = string.Concat(@"
SET NOCOUNT OFF

IF EXISTS (
			SELECT * 
			FROM tempdb.sys.objects
			WHERE object_id = OBJECT_ID('tempdb..", ("#" + tempTable), @"')
			AND type = 'U'
		    )
	BEGIN
		DROP TABLE ", ("#" + tempTable), @"
	END

	CREATE TABLE ", ("#" + tempTable), @" (
        TrialBalanceIntID   BIGINT
        ,AccountIntID       INT
        ,PeriodTypeIntID    SMALLINT
        ,PeriodIntNo        SMALLINT
        ,AccountCharNo      VARCHAR(256)
        ,Balance            MONEY
        ,LastUpdatedDtTm    DATETIME)
");
                using (var dbCmd = connection.CreateCommand())
                {
                    dbCmd.CommandText = sql;
                    dbCmd.ExecuteNonQuery();
                }

                // Returned so the caller can fill the table by name. UpdateBalanceTable does not
                // take this value; it rebuilds the same name from _globalTbl.
                return string.Concat("#", tempTable);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Issues bulk updates for updating the balance table
        /// </summary>
        /// <param name="columnId">BalanceType column on the Balance table</param>
        /// <param name="connection">Open connection holding the temp table</param>
        public void UpdateBalanceTable(short columnId, SqlConnection connection)
        {
            // The CommonBalance seeding, the insert and the update below all run in this
            // transaction, so they are committed together or rolled back together when one of them
            // throws.
            SqlTransaction transaction = connection.BeginTransaction();

            //tempTable should be the same table that was populated by the list of steps
            //  calling CreateTempBalanceTable and pouplating it some way.
            string tempTable = string.Concat("#", _globalTbl, "TempBalance");

            string tableName;
            string columnName;
            // Looks up columnId in luBalanceType to find which table and column receive the staged
            // Balance values. For example, an id whose row names OtherBalance and IFRSBalance
            // sends every staged amount into OtherBalance.IFRSBalance, and CommonBalance seeding
            // then runs first.
            RetriveTableAndColumnName(connection, transaction, columnId, out tableName, out columnName);

            try
            {
                //Copy BalanceTable if it is a child to CommonBalance, as all child
                //tables need a valid record in the CommonBalance
                if (tableName != "CommonBalance")
                    SetCommonBalanceDependency(tempTable, connection, transaction);

                // The insert runs before the update. Keys with no target row are added with their
                // staged value, and the update then writes staged values and timestamps into rows
                // matched through Account, so rows that already existed change only in the update
                // step.
                BulkInsertBalanceTable(tempTable, tableName, columnName, connection, transaction);
                BulkUpdateBalanceTable(tempTable, tableName, columnName, connection, transaction);
                // Commit is the only point where the changes become visible to other sessions. The
                // temp table keeps its rows until the connection closes or CreateTempBalanceTable
                // is called again.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback undoes any seed rows and inserts already made before the exception is
                // logged and rethrown. An error in a helper is therefore logged twice, once by the
                // helper and once here.
                transaction.Rollback();
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Overwrites the chosen column and LastUpdatedDtTm in existing target rows with the staged
        /// values. Staged rows reach target rows through Account by AccountCharNo, plus period
        /// number and period type, so a staged row whose AccountCharNo has no Account in that trial
        /// balance changes nothing. Table and column names are spliced into the SQL text because
        /// SQL Server parameters cannot stand for identifiers.
        /// </summary>
        private static void BulkUpdateBalanceTable(string tempTable, string tableName, string columnName,
                                                    SqlConnection connection, SqlTransaction transaction)
        {
            try
            {
                string commandString =
                    string.Concat(@"
UPDATE      ", tableName, @"
SET         ",columnName,  @" = tcb.Balance
            , LastUpdatedDtTm = tcb.LastUpdatedDtTm
FROM        ", tableName, @" cb  
INNER JOIN  Account ac  
ON              (cb.TrialBalanceIntID = ac.TrialBalanceIntID
				 AND cb.AccountIntID = ac.AccountIntID)
INNER JOIN ",tempTable, @" tcb
ON				(tcb.TrialBalanceIntID = cb.TrialBalanceIntID
				 AND tcb.AccountCharNo = ac.AccountCharNo
				 AND tcb.PeriodIntNo = cb.PeriodIntNo
				 AND tcb.PeriodTypeIntID = cb.PeriodTypeIntID)
"
                );

                using (var command = connection.CreateCommand())
                {
                    // SqlClient requires every command on a connection with a pending local
                    // transaction to carry that transaction, so each helper sets it before
                    // executing.
                    command.Transaction = transaction;
                    command.CommandText = commandString;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns through out parameters the TableName and TableColumnName that luBalanceType
        /// holds for columnId. The method reads only the first row, so the lookup expects exactly
        /// one entry per balance type id.
        /// </summary>
        private static void RetriveTableAndColumnName(SqlConnection connection, SqlTransaction transaction,
                                              short columnId, out string tableName, out string columnName)
        {
            try
            {
                using (var command = connection.CreateCommand())
                {
                    // Enlisted for the same reason as in the bulk helpers: UpdateBalanceTable has
                    // already called BeginTransaction on this connection.
                    command.Transaction = transaction;
                    command.CommandText = @"
SELECT TableName, TableColumnName
FROM luBalanceType WITH (NOLOCK)
WHERE BalanceTypeIntID = @1
";
                    command.Parameters.AddWithValue("@1", columnId);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        reader.Read();
                        tableName = reader.GetString("TableName");
                        columnName = reader.GetString("TableColumnName");
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Issues Bulk Updates for inserting new records
        /// </summary>
        /// <param name="tempTable">Temp table holding the staged balances</param>
        /// <param name="tableName">Balance table to insert into</param>
        /// <param name="columnName">Balance column to fill</param>
        /// <param name="connection">Open connection</param>
        /// <param name="transaction">Active transaction</param>
        private void BulkInsertBalanceTable(string tempTable, string tableName, string columnName,
                                            SqlConnection connection, SqlTransaction transaction)
        {
            // Adds target rows for staged keys that have none yet. The LEFT OUTER JOIN with WHERE
            // cb.PeriodIntNo IS NULL keeps only staged rows whose account, period number and
            // period type are absent from the target table. For example, staged periods 1 and 2
            // for one account, where the table already holds period 1, insert only period 2.
            // Staged rows with no Account matching their AccountCharNo are skipped. Columns not
            // listed take the table's defaults or NULL.
            try
            {
                string commandString =
                    string.Concat(@"
INSERT INTO ", tableName, @" (
              TrialBalanceIntID
            , PeriodTypeIntID
            , PeriodIntNo
            , AccountIntID
            , ", columnName, @"
            , LastUpdatedDtTm)
SELECT 
            tcb.TrialBalanceIntID
            , tcb.PeriodTypeIntID
            , tcb.PeriodIntNo
            , tcb.AccountIntID
            , tcb.Balance
            , tcb.LastUpdatedDtTm
FROM ", tempTable, @" tcb 
INNER JOIN  Account ac 
ON          (ac.TrialBalanceIntID = tcb.TrialBalanceIntID
             AND ac.AccountCharNo = tcb.AccountCharNo)
LEFT OUTER JOIN ", tableName, @" cb 
ON              (ac.AccountIntID = cb.AccountIntID
                 AND ac.TrialBalanceIntID = cb.TrialBalanceIntID
			     AND tcb.PeriodIntNo = cb.PeriodIntNo
				 AND tcb.PeriodTypeIntID = cb.PeriodTypeIntID)
WHERE cb.PeriodIntNo is null
"
                );

                using (var command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandText = commandString;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sync up the CommonBalance with the Balance Table updates.
        /// </summary>
        /// <param name="tempTable">Temp table holding the staged balances</param>
        /// <param name="connection">Open connection</param>
        /// <param name="transaction">Active transaction</param>
        private void SetCommonBalanceDependency(string tempTable, SqlConnection connection,
                                                        SqlTransaction transaction)
        {
            // Inserts a CommonBalance row, with all seven amount columns at 0 and the current UTC
            // time, for each staged key that has no CommonBalance row yet. The match uses the
            // staged row's own AccountIntID, and keys already present are left untouched. For
            // example, a staged row for account 42, period 3 with no CommonBalance row yields one
            // zeroed row for that key before the child table insert runs.
            try
            {
                string commandString = string.Concat(@"
INSERT INTO CommonBalance (
			 TrialBalanceIntID
			 ,PeriodTypeIntID
			 ,PeriodIntNo
			 ,AccountIntID
			 ,UnadjustedBalance
			 ,AdjustingJournalEntries
			 ,AdjustedBalance
			 ,ReclassifyingJournalEntries
			 ,FinalBalance
			 ,FederalTaxJournalEntries
			 ,FederalTaxBalance
			 ,LastUpdatedDtTm)
SELECT 
			 o.TrialBalanceIntID
			 ,o.PeriodTypeIntID
			 ,o.PeriodIntNo
			 ,o.AccountIntID
			 ,0	,0 ,0 ,0 ,0 ,0 ,0
			 ,GETUTCDATE()
FROM	", tempTable, @" o
LEFT OUTER JOIN CommonBalance c
ON (o.TrialBalanceIntID		= c.TrialBalanceIntID
	AND o.PeriodTypeIntID	= c.PeriodTypeIntID
	AND o.PeriodIntNo		= c.PeriodIntNo
	AND o.AccountIntID		= c.AccountIntID)
WHERE c.TrialBalanceIntID is null
");

                using (var command = connection.CreateCommand())
                {
                    // Runs inside the caller's transaction, so the seed rows are rolled back if
                    // the later insert or update fails.
                    command.Transaction = transaction;
                    command.CommandText = commandString;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
