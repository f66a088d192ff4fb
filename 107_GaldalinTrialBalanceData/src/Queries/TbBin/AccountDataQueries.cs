/*
 * Reads and writes the chart of accounts for one trial balance in its bin database, through raw
 * SQL, stored procedures and SqlBulkCopy. Every public method opens its own data context from the
 * injected factory and picks the bin connection from the model it is given. The bulk import path
 * is the involved one. It stages rows in the session temp table #Accountapi, numbers them,
 * optionally derives funds from an account-number segment, then merges them into Account and its
 * balance tables. All of that runs on one connection and one transaction, and it is committed only
 * after an optional document-history update on central contexts.
 */
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Diagnostics;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Data.Requests.Accounts;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    /// <summary>
    /// Each public method disposes its context when it ends, so no connection or transaction
    /// outlives a single call. The private helpers instead receive the caller's open connection and
    /// transaction.
    /// </summary>
    public class AccountDataQueries : IAccountDataQueries
    {
        #region Properties

        /// <summary>
        /// Invoked once per public call; the returned context owns the bin connection, which is
        /// released when the using block ends.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;
        /// <summary>
        /// Only used when the context reports IsCentral, right before a commit, so a failure there
        /// rolls the whole change back.
        /// </summary>
        private readonly IDocHistoryDataQueries _docHistDataQueries;
        #endregion

        #region Constructor
        /// <summary>
        /// Nothing is opened here; both dependencies are stored and used lazily.
        /// </summary>
        public AccountDataQueries(Func<ISQLTBDataContext> dataContextFactory, IDocHistoryDataQueries docHistDataQueries)
        {
            _dataContextFactory = dataContextFactory;
            _docHistDataQueries = docHistDataQueries;
        }
        #endregion

        #region Public Methods

        #region DeleteAllAccounts(long trialBalanceId)
        /// <summary>Delete All accounts for a TrialBalance</summary>
        /// <param name="trialBalanceId">id of the TrialBalance for which accounts are to be deleted</param>
        public void DeleteAllAccounts(long trialBalanceId)
        {
            // Runs the delete procedure with no explicit transaction, so it commits on its own.
            // The overload further down runs the same procedure inside the bulk import
            // transaction.
            using (var dc = _dataContextFactory())
            {
                // A model carrying only the trial balance id is enough for GetBinConnection to
                // choose the database.
                var tbDataModel = new TrialBalanceDataModel();
                tbDataModel.TrialBalanceIntId = trialBalanceId;
                using (var command = dc.GetBinConnection(tbDataModel).CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "USP_TB_Bin_AccountDelAll";
                    command.AddWithValue("@i_iTrialBalanceIntID", trialBalanceId);
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion

        #region GetAll(TrialBalanceDataModel trialBalance)
        /// <summary>
        /// Returns every Account row of the trial balance, or an empty list when there are none.
        /// NOLOCK means rows being written by another session can appear before they commit.
        /// </summary>
        public List<AccountDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            using (var dc = _dataContextFactory())
            {
                // The connection is taken from the trial balance model, so the caller must pass
                // one whose id routes to the right bin.
                var binConnection = dc.GetBinConnection(trialBalance);
                var theAccounts = new List<AccountDataModel>();

                using (var command = binConnection.CreateCommand())
                {
                    // select * is read back by column name below, so extra columns are ignored,
                    // but renaming a mapped column breaks the reader.
                    command.CommandText = @"
select
    *
from 
    Account with (NOLOCK)
where
    TrialBalanceIntId = @1";
                    // Each command created here uses the positional-looking name @1; it is an
                    // ordinary named parameter.
                    command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                    using (var sqlDataReader = command.ExecuteReader())
                    {
                        while (sqlDataReader.Read())
                        {
                            // Two database names differ from the model's:
                            // IsRetainedEarningsAccountFlg feeds IsRetainedEarningAccountFlg and
                            // IsRoundingAccountFlg feeds IsRoundingAccount. FundIntId is the only
                            // nullable read. TrialBalanceIntId comes from the argument rather than
                            // the row, which matches because of the WHERE filter.
                            var theAccount = new AccountDataModel
                                            {
                                                AccountCharNo            = sqlDataReader.GetString("AccountCharNo"),
                                                AccountIntId             = sqlDataReader.GetInt("AccountIntId"),
                                                AllowDeleteFlg           = sqlDataReader.GetString("AllowDeleteFlg"),
                                                CurrencySymbol           = sqlDataReader.GetString("CurrencySymbol"),
                                                Description              = sqlDataReader.GetString("Description"),
                                                FlipDisplayFlg           = sqlDataReader.GetString("FlipDisplayFlg"),
                                                FundIntId                = sqlDataReader.GetNullableInt("FundIntId"),
                                                InactiveFlg              = sqlDataReader.GetString("InactiveFlg"),
                                                IsRetainedEarningAccountFlg = sqlDataReader.GetString("IsRetainedEarningsAccountFlg"),
                                                IsRoundingAccount        = sqlDataReader.GetString("IsRoundingAccountFlg"),
                                                LastUpdatedDtTm          = sqlDataReader.GetDateTime("LastUpdatedDtTm"),
                                                SignFlg                  = sqlDataReader.GetString("SignFlg"),
                                                TrialBalanceIntId        = trialBalance.TrialBalanceIntId
                                             };
                            theAccounts.Add(theAccount);
                        }
                    }
                }
                // Returned after the reader and command are disposed but while the context is
                // still open; the list is fully materialized, so nothing depends on the connection
                // afterwards.
                return theAccounts;
            }
        }
        #endregion

        #region InsertAccounts(List<AccountDataModel> models)
        /// <summary>
        /// Writes fully formed account rows straight into Account with newly numbered
        /// AccountIntIDs. Use this when callers already hold every flag; it does not touch
        /// balances, funds or temp tables.
        /// </summary>
        public void InsertAccounts(List<AccountDataModel> models)
        {
            // A null or empty list is a no-op, so no connection is opened.
            if (models == null || !models.Any()) return;

            using (var dc = _dataContextFactory())
            {
                // Only the first model picks the connection, and only its trial balance id is used
                // to number the rows below.
                var connection = dc.GetBinConnection(models.First());
                var dataSet = new DataSet();
                // The always-false WHERE returns no rows, so FillSchema yields an empty DataTable
                // whose columns match Account. The bulk copy then maps by those column names.
                var accountAdapter = new SqlDataAdapter("select * from account where 1=0", connection);
                accountAdapter.FillSchema(dataSet, SchemaType.Source, "Account");
                var table = dataSet.Tables[0];

                // Placeholder only; it is overwritten by the scalar query before any row is built.
                var indx = 1;
                var currentDateTime = DateTime.UtcNow;
                using (var sqlCommand = connection.CreateCommand())
                {
                    // Next free id is MAX+1, or 1 when the trial balance has no accounts, because
                    // COALESCE turns the empty MAX into 0.
                    sqlCommand.CommandText =
                        @"
SELECT 
    COALESCE(MAX(AccountIntID), 0) + 1 
from 
    Account (nolock)
where
    TrialBalanceIntID = @tbId
";
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Parameters.AddWithValue("@tbId", models[0].TrialBalanceIntId);
                    // Example: existing ids up to 41 and three models give rows 42, 43 and 44.
                    // This read happens before the transaction below begins.
                    indx = (int) sqlCommand.ExecuteScalar();
                }
                // All rows share one UTC timestamp so the batch is stamped consistently. Ids
                // follow list order.
                foreach (var model in models)
                {
                    var dataRow = AccountDataModelToDataRow(table, model, indx, currentDateTime);
                    table.Rows.Add(dataRow);
                    indx++;
                }
                // Only the bulk write is transactional, so either all rows land or none do.
                using (var transaction = connection.BeginTransaction())
                {
                    // CheckConstraints and FireTriggers make the bulk copy behave like ordinary
                    // inserts for constraints and triggers. KeepNulls stores the nulls set by the
                    // row helper instead of column defaults.
                    const SqlBulkCopyOptions copyOptions = SqlBulkCopyOptions.CheckConstraints |
                                                           SqlBulkCopyOptions.KeepNulls |
                                                           SqlBulkCopyOptions.FireTriggers;

                    using (var bulkCopy = new SqlBulkCopy(connection, copyOptions, transaction))
                    {
                        bulkCopy.DestinationTableName = "Account";
                        bulkCopy.WriteToServer(table);
                        bulkCopy.Close();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Imports accounts with balances in one of two modes. Append merges into existing accounts
        /// by AccountCharNo; otherwise every account and journal entry of the trial balance is
        /// deleted first. The order of the helper calls matters because each one reads what the
        /// previous one left in #Accountapi.
        /// </summary>
        public void InsertAccounts(AccountBulkInsertDataRequest request)
        {
            try
            {
                // An empty Models list does nothing. A null list throws here and is traced and
                // rethrown by the outer catch.
                if (request.Models.Any())
                {
                    // The first model's trial balance id is used for every later step, and the
                    // balance queries are parameterized with it.
                    var trialBalanceIntId = request.Models.First().TrialBalanceIntId;
                    using (var dc = _dataContextFactory())
                    {
                        // The cast picks the AccountDataModel overload of GetBinConnection. It
                        // requires the first element to actually be an AccountDataModel at run
                        // time, or an InvalidCastException is thrown.
                        var connection = dc.GetBinConnection((AccountDataModel)request.Models.First());
                        // Runs before BeginTransaction, so the temp table is created and committed
                        // by its own batch and survives the later rollback on this connection.
                        CreateTempTable(connection);
                        //SqlTransaction is used for Identity which is scoped with TX
                        using (var transaction = connection.BeginTransaction())
                        {
                            try
                            {
                                // The identity column must exist before rows are bulk copied so
                                // the server numbers them 1..n in copy order.
                                AddIdentityColToTempTable(connection, transaction);
                                // At this point #Accountapi is still empty, so this call updates
                                // no rows.
                                UpdateTempTableWithAccountIntId(connection, transaction);
                                // After this, every request model is a staged row with
                                // SourceAccountIntID 0 and no fund information.
                                InsertAccountsInTempTable(request.Models, connection, transaction);

                                // In append mode existing accounts keep their ids and only their
                                // descriptions and current-period balances are refreshed.
                                if (request.Append)
                                {
                                    //Update existing accounts
                                    UpdateAccountsDescriptionForAppend(connection, transaction);
                                    // Write-up trial balances keep imported amounts in
                                    // ClientBalance.BeginningBalance; other trial balances keep
                                    // them in CommonBalance.UnadjustedBalance.
                                    if (request.IsWriteup)
                                        UpdateAccountBalancesForWriteupTb(connection, transaction, trialBalanceIntId);
                                    else
                                        UpdateAccountBalancesForAppend(connection, transaction, trialBalanceIntId);
                                }
                                else
                                {
                                    //DELETE ALL Accounts
                                    DeleteAllAccounts(connection, transaction, request.Models.First().TrialBalanceIntId);
                                    // A second query object is built on the same factory, but it
                                    // is handed this connection and transaction, so its delete
                                    // joins this transaction.
                                    IJournalEntryDataQueries journalEntryDataQueries = new JournalEntryDataQueries(_dataContextFactory);
                                    journalEntryDataQueries.DeleteAllJournalEntries(connection, transaction, trialBalanceIntId);
                                }

                                // Renumbers staged rows against the Account table as it now
                                // stands, after any delete. Example: max AccountIntID 100 and
                                // idcol 1..3 give 101, 102, 103. In append mode rows that match an
                                // existing account also get a number, but they are not inserted,
                                // so new ids can have gaps.
                                UpdateTempTableWithAccountIntId(connection, transaction);

                                // The mask check runs only when the request asks for it, and it
                                // reads AccountSegment inside the same transaction.
                                if (request.UseFundMask && FundMaskIsSetupForThisTb(connection, transaction, trialBalanceIntId))
                                {
                                    ProcessFundInfoIntoTempTable(connection, transaction, trialBalanceIntId);
                                }

                                // Inserts only staged rows whose AccountCharNo is not already in
                                // Account, using the ids set above.
                                InsertAccountsForAppend(connection, transaction);
                                // Both insert steps skip accounts that already have a balance row
                                // in any period, so in append mode existing accounts are only
                                // touched by the update steps earlier.
                                if (request.IsWriteup)
                                {
                                    InsertAccountBalancesForCommonBalanceWriteup(connection, transaction,
                                                                                 trialBalanceIntId);
                                    InsertAccountBalancesForClientBalanceWriteup(connection, transaction,
                                                                                trialBalanceIntId);
                                }
                                else
                                {
                                    InsertAccountBalancesForAppend(connection, transaction, trialBalanceIntId);
                                }

                                // The history update happens before Commit, so an exception from
                                // it goes to the catch below and undoes the import.
                                if (dc.IsCentral)
                                {
                                    _docHistDataQueries.UpdateDocHistTable(request.FileRoomGuid.Guid,
                                                                            request.BinderGuid.Guid,
                                                                            request.WorkpaperGuid.Guid);
                                }

                                // Nothing is persisted except the temp table until this line.
                                transaction.Commit();
                            }
                            catch (Exception)
                            {
                                // Rollback undoes every step since BeginTransaction; #Accountapi,
                                // created before it, stays in the session.
                                transaction.Rollback();
                                throw;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) //error
            {
                // Logs message and stack trace, then rethrows with the original stack intact.
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region UpdateAccountFund(AccountUpdateFundDataRequest request)
        /// <summary>
        /// Assigns an account to the fund whose FundCharID is given, creating that fund, and if
        /// needed the 'None' fund type, when the trial balance has none with that code. A null
        /// request returns without opening a connection.
        /// </summary>
        public void UpdateAccountFund(AccountUpdateFundDataRequest request)
        {
            try
            {
                if (request == null) return;
                using (var dataContext = _dataContextFactory())
                {
                    // The connection is chosen from the request's account model, which therefore
                    // must be set.
                    var connection = dataContext.GetBinConnection(request.Account);
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var trialBalanceCommand = connection.CreateCommand())
                        {
                            try
                            {
                                trialBalanceCommand.Transaction = transaction;
                                // One batch does the whole lookup-or-create. New ids and sequences
                                // are MAX+1 per trial balance; for example, funds with max id 4
                                // and max sequence 7 get a new fund with id 5 and sequence 8. If
                                // no account matches AccountCharNo the UPDATE changes nothing, but
                                // a fund created here is still committed.
                                trialBalanceCommand.CommandText =
                                    @"
DECLARE		@l_trialBalanceIntId BIGINT,
			@l_fundCharId NVARCHAR(16),
			@l_accountCharNo VARCHAR(256),
			@l_fundIntId INT

SET			@l_trialBalanceIntId = @trialBalanceIntId
SET			@l_fundCharId = @fundCharId
SET			@l_accountCharNo = @accountCharNo

SELECT	@l_fundIntId = FundIntID 
FROM	Fund 
WHERE	FundCharID = @l_fundCharId 
AND		TrialBalanceIntID = @l_trialBalanceIntId

IF @l_fundIntId IS NULL
BEGIN
DECLARE     @nextFundInId INT,
			@nextFundSequence INT

SELECT      @nextFundInId = COALESCE(MAX(FundIntID), 0) + 1
FROM        Fund  
WHERE       TrialBalanceIntID = @l_trialBalanceIntId

SELECT      @nextFundSequence = COALESCE(MAX(Sequence), 0) + 1
FROM        Fund  
WHERE       TrialBalanceIntID = @l_trialBalanceIntId

SELECT		@l_fundIntId = @nextFundInId

DECLARE @fundTypeIntId INT,
		@sequence INT


 SELECT	@fundTypeIntId = FundTypeIntID 
 FROM	FundType 
 WHERE	TrialBalanceIntID = @l_trialBalanceIntId 
 AND	FundTypeIndex = 'None'

IF @fundTypeIntId IS NULL
BEGIN
		SELECT	@FundTypeIntId = COALESCE(MAX(FundTypeIntID), 0) + 1
		FROM	FundType 
		WHERE	TrialBalanceIntID = @l_trialBalanceIntId

		SELECT	@sequence = COALESCE(MAX(Sequence), 0) + 1
		FROM	FundType 
		WHERE	TrialBalanceIntID = @l_trialBalanceIntId

		INSERT INTO FundType (TrialBalanceIntID, FundTypeIntID, FundTypeIndex, Description, FundCharIDRangeStart, FundCharIDRangeEnd, Sequence, CreatedDtTm, LastUpdatedDtTm)
		SELECT @l_trialBalanceIntId, @fundTypeIntId, 'None', 'Fund type for undesignated funds', '', '', @sequence, GETUTCDATE(), GETUTCDATE()
END

INSERT INTO Fund (	TrialBalanceIntID, FundIntID, FundCharID, Description, FundSubTypeIntID, FundTypeIntID, Sequence, CreatedDtTm, LastUpdatedDtTm)
SELECT				@l_trialBalanceIntId, @nextFundInId, @l_fundCharId, 'New', NULL, @fundTypeIntId, @nextFundSequence, GETUTCDATE(), GETUTCDATE()

END

UPDATE	Account
SET		FundIntID = @l_fundIntId,
        LastUpdatedDtTm = GETUTCDATE()
WHERE	TrialBalanceIntID = @l_trialBalanceIntId
AND		AccountCharNo = @l_accountCharNo";

                                trialBalanceCommand.Parameters.AddWithValue("@trialBalanceIntId", request.Account.TrialBalanceIntId);
                                trialBalanceCommand.Parameters.AddWithValue("@fundCharId", request.FundCharId);
                                trialBalanceCommand.Parameters.AddWithValue("@accountCharNo", request.Account.AccountCharNo);

                                // Runs within the transaction, so the fund creation and account
                                // update commit together.
                                trialBalanceCommand.ExecuteNonQuery();

                                // As in the bulk import, the history update runs before Commit and
                                // its failure rolls back the fund change.
                                if (dataContext.IsCentral)
                                {
                                    _docHistDataQueries.UpdateDocHistTable(request.FileRoomGuid.Guid,
                                                                            request.BinderGuid.Guid,
                                                                            request.WorkpaperGuid.Guid);
                                }

                                transaction.Commit();
                            }
                            catch (Exception)
                            {
                                transaction.Rollback();
                                throw;
                            }
                        }
                    }                    
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region FundMaskIsSetupForThisTb(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        /// <summary>
        /// Returns true only when the first AccountSegment row returned for the trial balance has
        /// IsDeletedFlg 'F'. With no segment row it returns false, so fund derivation is skipped.
        /// </summary>
        bool FundMaskIsSetupForThisTb(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        {
            try
            {
                var ret = false;
                using (var command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    // No ORDER BY, so with several segment rows the one read first is whichever
                    // the server returns first.
                    command.CommandText = @"
DECLARE		@l_trialBalanceIntId BIGINT
SET			@l_trialBalanceIntId = @trialBalanceIntId

SELECT  IsDeletedFlg
FROM    AccountSegment
WHERE   TrialBalanceIntId = @l_trialBalanceIntId
";
                    command.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);

                    using (var reader = command.ExecuteReader())
                    {
                        // Only the first row is examined; any further rows are ignored.
                        if (reader.Read())
                        {
                            // CompareTo returns 0 only for an exact match, so values such as "T"
                            // or "f" give false.
                            ret = reader.GetString(0).CompareTo("F") == 0;
                        }
                    }
                }
                return ret;
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region ProcessFundInfoIntoTempTable(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        /// <summary>
        /// Derives fund codes for staged accounts from a segment of their account number, adds any
        /// fund code the trial balance lacks to Fund, and writes the resulting FundIntID back into
        /// #Accountapi. It must run after staging and before InsertAccountsForAppend, which copies
        /// FundIntID into Account.
        /// </summary>
        void ProcessFundInfoIntoTempTable(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        {
            try
            {
                using (var fundCommand = connection.CreateCommand())
                {
                    fundCommand.Transaction = transaction;
                    // SUBSTRING is 1-based: account 1000-20-300 with StartingPosition 6 and Length
                    // 2 yields fund code 20. #Fund collects only distinct codes missing from Fund,
                    // numbered by its identity, so with max FundIntID 4 two new codes become 5 and
                    // 6. The 0 and 1 inserted first are placeholders replaced by the UPDATE.
                    // Because this command has a parameter it runs through sp_executesql, so #Fund
                    // disappears when the batch ends.
                    fundCommand.CommandText =
@"
DECLARE		@l_trialBalanceIntId BIGINT
SET			@l_trialBalanceIntId = @trialBalanceIntId

DECLARE @startingPosition SMALLINT
        ,@length SMALLINT
        ,@fundCharId NVARCHAR(16)
SELECT  @startingPosition = ag.StartingPosition
        ,@length = ag.Length
FROM    AccountSegment ag
WHERE   ag.TrialBalanceIntId = @l_trialBalanceIntId
AND     ag.IsDeletedFlg = 'F'

UPDATE  #Accountapi
SET     FundCharID = SUBSTRING(SourceAccountCharNo, @startingPosition, @length)

SELECT * INTO #Fund FROM Fund WHERE 1 = 2

ALTER TABLE #Fund
ADD  [idcol] INT IDENTITY (1,1)

INSERT INTO #Fund (TrialBalanceIntID, FundIntID, FundCharID, Description, FundSubTypeIntID, FundTypeIntID, Sequence, CreatedDtTm, LastUpdatedDtTm)
SELECT DISTINCT a.SourceTrialBalanceIntID, 0, a.FundCharID, 'New', NULL, 1, 0, GETUTCDATE(), GETUTCDATE()
FROM #Accountapi a
LEFT OUTER JOIN Fund f
ON (	a.SourceTrialBalanceIntID = f.TrialBalanceIntID
	AND	a.FundCharID = f.FundCharID)
WHERE f.FundCharID IS NULL

DECLARE     @maxFundInId INT,
			@l_maxFundSequence INT

SELECT      @maxFundInId = COALESCE(MAX(FundIntID), 0)
FROM        Fund  
WHERE       TrialBalanceIntID = @l_trialBalanceIntId

SELECT      @l_maxFundSequence = COALESCE(MAX(Sequence), 0)
FROM        Fund  
WHERE       TrialBalanceIntID = @l_trialBalanceIntId


DECLARE @fundTypeIntId INT,
		@sequence INT


 SELECT	@fundTypeIntId = FundTypeIntID 
 FROM	FundType 
 WHERE	TrialBalanceIntID = @l_trialBalanceIntId 
 AND	FundTypeIndex = 'None'

IF @fundTypeIntId IS NULL
BEGIN
		SELECT	@FundTypeIntId = COALESCE(MAX(FundTypeIntID), 0) + 1
		FROM	FundType 
		WHERE	TrialBalanceIntID = @l_trialBalanceIntId

		SELECT	@sequence = COALESCE(MAX(Sequence), 0) + 1
		FROM	FundType 
		WHERE	TrialBalanceIntID = @l_trialBalanceIntId

		INSERT INTO FundType (TrialBalanceIntID, FundTypeIntID, FundTypeIndex, Description, FundCharIDRangeStart, FundCharIDRangeEnd, Sequence, CreatedDtTm, LastUpdatedDtTm)
		SELECT @l_trialBalanceIntId, @fundTypeIntId, 'None', 'Fund type for undesignated funds', '', '', @sequence, GETUTCDATE(), GETUTCDATE()
END

UPDATE		#Fund
SET			FundIntID = @maxFundInId + [idcol],
			Sequence = @l_maxFundSequence + [idcol],
			FundTypeIntID = @FundTypeIntId

INSERT INTO Fund (	TrialBalanceIntID, FundIntID, FundCharID, Description, FundSubTypeIntID, FundTypeIntID, Sequence, CreatedDtTm, LastUpdatedDtTm)
SELECT				TrialBalanceIntID, FundIntID, FundCharID, Description, FundSubTypeIntID, FundTypeIntID, Sequence, CreatedDtTm, LastUpdatedDtTm
FROM	#Fund

UPDATE	#Accountapi 
SET		FundIntID = f.FundIntID
FROM	#Accountapi a
INNER JOIN Fund f
ON (	a.SourceTrialBalanceIntID = f.TrialBalanceIntID
	AND	a.FundCharID = f.FundCharID)
";
                    // The trial balance id is copied into a local variable inside the batch before
                    // it is used in the queries.
                    fundCommand.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);
                    fundCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region UpdateTempTableWithAccountIntId(SqlConnection connection, SqlTransaction transaction)
        /// <summary>
        /// Sets SourceAccountIntID of every staged row to the trial balance's current max
        /// AccountIntID plus the row's idcol. With an empty temp table the trial balance variable
        /// stays NULL, the max falls back to 0 and no row is updated.
        /// </summary>
        void UpdateTempTableWithAccountIntId(SqlConnection connection, SqlTransaction transaction)
        {
            try
            {
                using (var updateCommand = connection.CreateCommand())
                {
                    updateCommand.Transaction = transaction;
                    // The trial balance id is read from the staged rows rather than passed in, so
                    // all staged rows are expected to share one. NOLOCK reads can include
                    // uncommitted Account rows from other sessions.
                    updateCommand.CommandText =
@"
DECLARE     @trialBalanceIntId BIGINT
SELECT      @trialBalanceIntId = SourceTrialBalanceIntID 
FROM        #Accountapi
DECLARE     @maxAccountInId int
SELECT      @maxAccountInId = COALESCE(MAX(AccountIntID), 0)
FROM        Account  (nolock)
WHERE       TrialBalanceIntID = @trialBalanceIntId
UPDATE      #Accountapi 
SET         sourceAccountIntId =@maxAccountInId + [idcol]
";
                    updateCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region AddIdentityColToTempTable(SqlConnection connection, SqlTransaction transaction)
        /// <summary>
        /// Must run once per staging, after CreateTempTable and before rows are copied in. A second
        /// call fails because idcol already exists.
        /// </summary>
        void AddIdentityColToTempTable(SqlConnection connection, SqlTransaction transaction)
        {
            try
            {
                using (var identityCommand = connection.CreateCommand())
                {
                    identityCommand.Transaction = transaction;
                    // Because the bulk copy options leave out KeepIdentity, the server fills idcol
                    // itself in the order rows are written.
                    identityCommand.CommandText =
@"
ALTER TABLE #Accountapi
ADD  [idcol] INT IDENTITY (1,1)
";
                    identityCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region CreateTempTable(SqlConnection connection)
        /// <summary>
        /// Creates a fresh, empty #Accountapi on this connection's session, dropping any earlier
        /// one first so a reused connection does not see leftover rows.
        /// </summary>
        void CreateTempTable(SqlConnection connection)
        {
            try
            {
                using (var tempCommand = connection.CreateCommand())
                {
                    // The batch opens and commits its own transaction only when none is active, so
                    // it leaves no open transaction before the caller's BeginTransaction. The
                    // CATCH block only rolls back a transaction this batch opened itself and does
                    // not re-raise.
                    tempCommand.CommandText =
@"
DECLARE     @l_TranStarted  CHAR(1)
BEGIN TRY
    IF @@TRANCOUNT = 0
		BEGIN
		    BEGIN TRAN
		    SET @l_TranStarted = 'T'
		END

		SET NOCOUNT OFF

		IF EXISTS (
			        SELECT * 
			        FROM tempdb.sys.objects
			        WHERE object_id = OBJECT_ID('tempdb..#Accountapi')
			        AND type = 'U'
		           )
		    BEGIN
		        DROP TABLE #Accountapi
		    END

		CREATE TABLE #Accountapi (
			SourceTrialBalanceIntID			BIGINT	
			,SourceAccountIntID			    INT	
            ,SourceAccountCharNo            VARCHAR(256)
			,SourceDescription				VARCHAR(256)
			,IsRoundingAccountFlg			CHAR(1)	
            ,Balance                        MONEY
            ,FundCharID                     NVARCHAR(16)
            ,FundIntID                      INT
            ,LastUpdatedDtTm                DATETIME
		)  
        IF @l_TranStarted = 'T'
        BEGIN
            COMMIT TRAN
        END
END TRY
BEGIN CATCH
    IF @l_TranStarted = 'T'
    BEGIN
        ROLLBACK TRAN
    END
END CATCH
";
                    // Sent without parameters, so SqlClient runs it as a plain batch and
                    // #Accountapi lives for the whole session. Adding a parameter would route it
                    // through sp_executesql, and the table would be dropped when that call ends.
                    tempCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region InsertAccountsInTempTable(List<AccountData> models,SqlConnection connection, SqlTransaction transaction)
        /// <summary>
        /// Bulk copies the request's models into #Accountapi. The copy runs inside the caller's
        /// transaction, so it is rolled back with everything else.
        /// </summary>
        void InsertAccountsInTempTable(List<AccountData> models,SqlConnection connection, SqlTransaction transaction)
        {
            try
            {
                var dataSet = new DataSet();
                // The schema command is given the transaction because SqlClient rejects commands
                // on a connection that has a pending local transaction unless they carry it.
                // FillSchema also picks up idcol, which was added earlier.
                var accountAdapter = new SqlDataAdapter(new SqlCommand("select * from #Accountapi where 1=0", connection, transaction));
                accountAdapter.FillSchema(dataSet, SchemaType.Source, "#Accountapi");
                var table = dataSet.Tables[0];

                // One timestamp for the whole batch; later steps copy it into Account and balance
                // rows as LastUpdatedDtTm.
                var currentDateTime = DateTime.UtcNow;
                foreach (var model in models)
                {
                    // Uses the staging overload, which leaves FundCharID and FundIntID unset, so
                    // they stay null until fund processing fills them.
                    var dataRow = AccountDataModelToDataRow(table, model, currentDateTime);
                    table.Rows.Add(dataRow);
                }
                // KeepNulls stores null for the unset fund columns rather than any default the
                // temp table might define.
                const SqlBulkCopyOptions copyOptions = SqlBulkCopyOptions.CheckConstraints |
                                                        SqlBulkCopyOptions.KeepNulls |
                                                        SqlBulkCopyOptions.FireTriggers;

                // Bulk copy can target the # table because it runs on the same session connection
                // that created it.
                using (var bulkCopy = new SqlBulkCopy(connection, copyOptions, transaction))
                {
                    bulkCopy.DestinationTableName = "#Accountapi";
                    bulkCopy.WriteToServer(table);
                    bulkCopy.Close();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region UpdateAccountsDescriptionForAppend(SqlConnection connection, SqlTransaction transaction)
        /// <summary>
        /// Refreshes Description and LastUpdatedDtTm of accounts that already exist with the same
        /// AccountCharNo in the trial balance; unmatched staged rows are left for the insert step.
        /// </summary>
        void UpdateAccountsDescriptionForAppend(SqlConnection connection, SqlTransaction transaction)
        {
            try
            {
                using (var descCommand = connection.CreateCommand())
                {
                    descCommand.Transaction = transaction;
                    // Inner join means only matching accounts change. If two staged rows share an
                    // AccountCharNo, which one's description is used is not determined by the
                    // statement.
                    descCommand.CommandText =
@"
UPDATE Account
SET Description = aa.SourceDescription,
    LastUpdatedDtTm = aa.LastUpdatedDtTm
FROM Account ac
INNER JOIN #Accountapi aa
ON (ac.TrialBalanceIntID = aa.SourceTrialBalanceIntID 
	AND ac.AccountCharNo = aa.SourceAccountCharNo)
";
                    descCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region UpdateAccountBalancesForAppend(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        /// <summary>
        /// Overwrites CommonBalance.UnadjustedBalance for existing accounts, but only in the
        /// current period, which is the one with PriorPeriodNo 0.
        /// </summary>
        void UpdateAccountBalancesForAppend(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        {
            try
            {
                using (var updateBalanceCommand = connection.CreateCommand())
                {
                    updateBalanceCommand.Transaction = transaction;
                    // If no period has PriorPeriodNo 0, @currentPeriodNo stays NULL and no rows
                    // match. If several do, the variable keeps the value of the last row read.
                    updateBalanceCommand.CommandText =
@"
DECLARE     @currentPeriodNo INT
SELECT      @currentPeriodNo = PeriodIntNo
FROM        Period
WHERE       TrialBalanceIntID = @1
AND         PriorPeriodNo = 0
			
UPDATE      CommonBalance
SET         UnadjustedBalance = aa.Balance,
            LastUpdatedDtTm = aa.LastUpdatedDtTm
FROM        Account ac 
INNER JOIN  #Accountapi aa
ON          (ac.TrialBalanceIntID = aa.SourceTrialBalanceIntID 
	         AND ac.AccountCharNo = aa.SourceAccountCharNo)
INNER JOIN  CommonBalance cb
ON          (ac.AccountIntID = cb.AccountIntID 
	         AND ac.TrialBalanceIntID = cb.TrialBalanceIntID)
WHERE       cb.PeriodIntNo = @currentPeriodNo
";
                    updateBalanceCommand.Parameters.AddWithValue("@1", trialBalanceIntId);
                    updateBalanceCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region UpdateAccountBalancesForWriteupTb(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        /// <summary>
        /// Write-up counterpart of the previous method: the staged balance replaces
        /// ClientBalance.BeginningBalance of the current period for accounts that already exist.
        /// </summary>
        void UpdateAccountBalancesForWriteupTb(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        {
            try
            {
                using (var updateBalanceCommand = connection.CreateCommand())
                {
                    updateBalanceCommand.Transaction = transaction;
                    // The same current-period lookup applies, so a missing period means no update.
                    updateBalanceCommand.CommandText =
@"
DECLARE     @currentPeriodNo INT
SELECT      @currentPeriodNo = PeriodIntNo
FROM        Period
WHERE       TrialBalanceIntID = @1
AND         PriorPeriodNo = 0
			
UPDATE      ClientBalance
SET         BeginningBalance = aa.Balance,
            LastUpdatedDtTm = aa.LastUpdatedDtTm
FROM        Account ac 
INNER JOIN  #Accountapi aa
ON          (ac.TrialBalanceIntID = aa.SourceTrialBalanceIntID 
	         AND ac.AccountCharNo = aa.SourceAccountCharNo)
INNER JOIN  ClientBalance cb
ON          (ac.AccountIntID = cb.AccountIntID 
	         AND ac.TrialBalanceIntID = cb.TrialBalanceIntID)
WHERE       cb.PeriodIntNo = @currentPeriodNo
";
                    updateBalanceCommand.Parameters.AddWithValue("@1", trialBalanceIntId);
                    updateBalanceCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region InsertAccountsForAppend(SqlConnection connection, SqlTransaction transaction)
        /// <summary>
        /// Inserts staged rows that have no Account with the same AccountCharNo, using the
        /// SourceAccountIntID numbered earlier. Columns not listed take their table defaults.
        /// </summary>
        void InsertAccountsForAppend(SqlConnection connection, SqlTransaction transaction)
        {
            try
            {
                using (var accountCommand = connection.CreateCommand())
                {
                    accountCommand.Transaction = transaction;
                    // The anti-join on AccountCharNo keeps existing accounts from being inserted
                    // twice in append mode. After a full delete it matches nothing, so every
                    // staged row is inserted.
                    accountCommand.CommandText =
@"
INSERT Account (
			    TrialBalanceIntID
			    , AccountIntID
			    , AccountCharNo
			    , Description
                , FundIntID
			    , IsRoundingAccountFlg
			    , LastUpdatedDtTm)
SELECT 
			      aa.SourceTrialBalanceIntID
			    , aa.SourceAccountIntID
			    , aa.SourceAccountCharNo
			    , aa.SourceDescription
                , aa.FundIntID
			    , aa.IsRoundingAccountFlg
			    , aa.LastUpdatedDtTm
FROM #Accountapi aa
LEFT OUTER JOIN Account at
ON (at.TrialBalanceIntID = aa.SourceTrialBalanceIntID 
	AND at.AccountCharNo = aa.SourceAccountCharNo)
WHERE at.AccountIntID is null
";

                    accountCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region InsertAccountBalancesForAppend(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        /// <summary>
        /// Adds a current-period CommonBalance row with the staged balance for each staged account
        /// that has no CommonBalance row at all. PeriodTypeIntID is fixed at 0.
        /// </summary>
        void InsertAccountBalancesForAppend(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        {
            try
            {
                using (var balanceCommand = connection.CreateCommand())
                {
                    balanceCommand.Transaction = transaction;
                    // The LEFT JOIN to CommonBalance ignores PeriodIntNo, so an account with a
                    // balance row in any period is skipped. With no current period, rows would be
                    // inserted with a NULL PeriodIntNo.
                    balanceCommand.CommandText =
@"
DECLARE     @currentPeriodNo INT
SELECT      @currentPeriodNo = PeriodIntNo
FROM        Period
WHERE       TrialBalanceIntID = @1
AND         PriorPeriodNo = 0
INSERT CommonBalance (
			TrialBalanceIntID
			, PeriodTypeIntID
			, PeriodIntNo
			, AccountIntID
			, UnadjustedBalance
			, LastUpdatedDtTm)
SELECT 
			ac.TrialBalanceIntID
			, 0
			, @currentPeriodNo
			, ac.AccountIntID
			, aa.Balance
			, aa.LastUpdatedDtTm
FROM #Accountapi aa
INNER JOIN  Account ac
ON          (ac.TrialBalanceIntID = aa.SourceTrialBalanceIntID 
	            AND ac.AccountCharNo = aa.SourceAccountCharNo)
LEFT OUTER JOIN CommonBalance cb
ON              (ac.AccountIntID = cb.AccountIntID 
	                AND ac.TrialBalanceIntID = cb.TrialBalanceIntID)
WHERE cb.AccountIntID is null
";

                    balanceCommand.Parameters.AddWithValue("@1", trialBalanceIntId);
                    balanceCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region InsertAccountBalancesForCommonBalanceWriteup(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        /// <summary>
        /// For write-up trial balances, creates the CommonBalance row with UnadjustedBalance 0; the
        /// imported amount goes to ClientBalance in the next step.
        /// </summary>
        void InsertAccountBalancesForCommonBalanceWriteup(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        {
            try
            {
                using (var balanceCommand = connection.CreateCommand())
                {
                    balanceCommand.Transaction = transaction;
                    // Same selection as the non-write-up insert, differing only in the zero
                    // balance.
                    balanceCommand.CommandText =
@"
DECLARE     @currentPeriodNo INT
SELECT      @currentPeriodNo = PeriodIntNo
FROM        Period
WHERE       TrialBalanceIntID = @1
AND         PriorPeriodNo = 0
INSERT CommonBalance (
			TrialBalanceIntID
			, PeriodTypeIntID
			, PeriodIntNo
			, AccountIntID
			, UnadjustedBalance
			, LastUpdatedDtTm)
SELECT 
			ac.TrialBalanceIntID
			, 0
			, @currentPeriodNo
			, ac.AccountIntID
			, 0
			, aa.LastUpdatedDtTm
FROM #Accountapi aa
INNER JOIN  Account ac
ON          (ac.TrialBalanceIntID = aa.SourceTrialBalanceIntID 
	            AND ac.AccountCharNo = aa.SourceAccountCharNo)
LEFT OUTER JOIN CommonBalance cb
ON              (ac.AccountIntID = cb.AccountIntID 
	                AND ac.TrialBalanceIntID = cb.TrialBalanceIntID)
WHERE cb.AccountIntID is null
";

                    balanceCommand.Parameters.AddWithValue("@1", trialBalanceIntId);
                    balanceCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion
        
        #region InsertAccountBalancesForClientBalanceWriteup(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        /// <summary>
        /// Creates a current-period ClientBalance row for staged accounts without one. The staged
        /// amount becomes BeginningBalance, and the year-to-date and journal entry columns start at
        /// 0.
        /// </summary>
        void InsertAccountBalancesForClientBalanceWriteup(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        {
            try
            {
                using (var balanceCommand = connection.CreateCommand())
                {
                    balanceCommand.Transaction = transaction;
                    // The skip test joins on account and trial balance only, so any existing
                    // ClientBalance row for the account, in any period, prevents the insert.
                    balanceCommand.CommandText =
@"
DECLARE     @currentPeriodNo INT
SELECT      @currentPeriodNo = PeriodIntNo
FROM        Period
WHERE       TrialBalanceIntID = @1
AND         PriorPeriodNo = 0
INSERT      ClientBalance (
			TrialBalanceIntID
			, PeriodTypeIntID
			, PeriodIntNo
			, AccountIntID
			, BeginningBalance
            , YearToDateBeginningBalance
            , ClientJournalEntries
            , UnadjustedYearToDateBalance
			, LastUpdatedDtTm)
SELECT 
			ac.TrialBalanceIntID
			, 0
			, @currentPeriodNo
			, ac.AccountIntID
			, aa.Balance
            , 0
            , 0
            , 0
			, aa.LastUpdatedDtTm
FROM #Accountapi aa
INNER JOIN  Account ac
ON          (ac.TrialBalanceIntID = aa.SourceTrialBalanceIntID 
	            AND ac.AccountCharNo = aa.SourceAccountCharNo)
LEFT OUTER JOIN ClientBalance cb
ON              (ac.AccountIntID = cb.AccountIntID 
	                AND ac.TrialBalanceIntID = cb.TrialBalanceIntID)
WHERE cb.AccountIntID is null
";

                    balanceCommand.Parameters.AddWithValue("@1", trialBalanceIntId);
                    balanceCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region DeleteAllAccounts(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        /// <summary>
        /// Same procedure as the public DeleteAllAccounts, but bound to the caller's transaction so
        /// the replace-mode import can roll the delete back.
        /// </summary>
        void DeleteAllAccounts(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        {
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "USP_TB_Bin_AccountDelAll";
                    command.AddWithValue("@i_iTrialBalanceIntID", trialBalanceIntId);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion
        #endregion

        #region Helpers
        #region AccountDataModelToDataRow(DataTable dt, AccountData model, DateTime lastModifiedDateTime)
        /// <summary>
        /// Builds a staging row for #Accountapi from a request model. The account id and rounding
        /// flag are not taken from the model.
        /// </summary>
        DataRow AccountDataModelToDataRow(DataTable dt, AccountData model, DateTime lastModifiedDateTime)
        {
            try
            {
                var dataRow = dt.NewRow();
                dataRow.SetField("SourceTrialBalanceIntID", model.TrialBalanceIntId);
                // 0 is a placeholder; UpdateTempTableWithAccountIntId replaces it after the rows
                // are copied in.
                dataRow.SetField("SourceAccountIntID", 0);
                dataRow.SetField("SourceAccountCharNo", model.AccountCharNo);
                dataRow.SetField("SourceDescription", model.Description);
                // Every staged account is written as non-rounding, whatever the source model
                // holds.
                dataRow.SetField("IsRoundingAccountFlg", 'F');
                dataRow.SetField("Balance", model.Balance);
                dataRow.SetField("LastUpdatedDtTm", lastModifiedDateTime);
                return dataRow;
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region AccountDataModelToDataRow(DataTable dt, AccountDataModel model, int newAccountId, DateTime lastModifiedDateTime)
        /// <summary>
        /// Builds an Account row for the direct bulk insert, using the id computed by the caller.
        /// </summary>
        DataRow AccountDataModelToDataRow(DataTable dt,AccountDataModel model, int newAccountId, DateTime lastModifiedDateTime)
        {
            try
            {
                // Mutates the caller's model: a fund id of 0 is treated as no fund and becomes
                // null, so the row stores NULL through KeepNulls.
                if (model.FundIntId == 0) model.FundIntId = null;
                var dataRow = dt.NewRow();
                dataRow.SetField("TrialBalanceIntID", model.TrialBalanceIntId);
                dataRow.SetField("AccountIntID", newAccountId);
                dataRow.SetField("AccountCharNo", model.AccountCharNo);
                dataRow.SetField("Description", model.Description);
                // Classification, ratio, division and exchange-rate type columns are always
                // cleared on bulk-inserted accounts.
                dataRow.SetField<Int32?>("AccountClassIntID", null);
                dataRow.SetField<Int32?>("RatioClassIntID", null);
                dataRow.SetField<Int32?>("DivisionIntID", null);
                dataRow.SetField<Int32?>("ForeignCurrencyExchangeRateTypeIntID", null);
                dataRow.SetField("IsRoundingAccountFlg", model.IsRoundingAccount);
                dataRow.SetField("AllowDeleteFlg", model.AllowDeleteFlg);
                dataRow.SetField("CurrencySymbol", model.CurrencySymbol);
                dataRow.SetField("SignFlg", model.SignFlg);
                dataRow.SetField("FlipDisplayFlg", model.FlipDisplayFlg);
                dataRow.SetField("InactiveFlg", model.InactiveFlg);
                dataRow.SetField("IsRetainedEarningsAccountFlg", model.IsRetainedEarningAccountFlg);
                dataRow.SetField("LastUpdatedDtTm", lastModifiedDateTime);
                return dataRow;
            }
            catch (Exception ex) //error
            {
                LocalTraceHelper.Trace(System.Diagnostics.TraceLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
        #endregion
        #endregion

        #region InsertAccount(AccountDataModel model)
        /// <summary>
        /// Inserts one account through the procedure and writes the id it returns back into the
        /// model, so the caller sees the stored AccountIntId after the call.
        /// </summary>
        public void InsertAccount(AccountDataModel model)
        {
            using (var dc = _dataContextFactory())
            {
                using (var command = dc.GetBinConnection(model).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_AccountIns";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntId", model.TrialBalanceIntId);
                    command.Parameters.AddWithValue("@i_iAccountIntId", model.AccountIntId);
                    command.Parameters.AddWithValue("@i_sAccountCharNo", model.AccountCharNo);
                    command.Parameters.AddWithValue("@i_sDescription", model.Description);
                    command.Parameters.AddWithValue("@i_iAccountClassIntID", DBNull.Value);
                    command.Parameters.AddWithValue("@i_iRatioClassIntID", DBNull.Value);
                    command.Parameters.AddWithValue("@i_iDivisionIntID", DBNull.Value);
                    command.Parameters.AddWithValue("@i_iForeignCurrencyExchangeRateTypeIntID", DBNull.Value);
                    command.Parameters.AddWithValue("@i_cAllowDeleteFlg", model.AllowDeleteFlg);
                    command.Parameters.AddWithValue("@i_cIsRoundingAccountFlg", model.IsRoundingAccount);
                    command.Parameters.AddWithValue("@i_cCurrencySymbol", model.CurrencySymbol);
                    command.Parameters.AddWithValue("@i_cSignFlg", model.SignFlg);
                    command.Parameters.AddWithValue("@i_cFlipDisplayFlg", model.FlipDisplayFlg);
                    command.Parameters.AddWithValue("@i_cInactiveFlg", model.InactiveFlg);
                    command.Parameters.AddWithValue("@i_cIsRetainedEarningsAccountFlg", model.IsRetainedEarningAccountFlg);
                    // The output parameter has no initial value; it is read after ExecuteNonQuery
                    // completes.
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@o_iAccountIntID";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.DbType = DbType.Int32;
                    command.Parameters.Add(parameter);
                    command.ExecuteNonQuery();
                    // The cast throws if the procedure leaves the output NULL.
                    model.AccountIntId = (int)parameter.Value;
                }
            }
        }
        #endregion

        #region UpdateAccount(AccountDataModel model)
        /// <summary>
        /// Updates number, description, inactive and rounding flags of one account identified by
        /// trial balance and AccountIntId.
        /// </summary>
        public void UpdateAccount(AccountDataModel model)
        {
            using (var dc = _dataContextFactory())
            {
                using (var command = dc.GetBinConnection(model).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_AccountUpd";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
                    command.Parameters.AddWithValue("@i_iAccountIntID", model.AccountIntId);
                    command.Parameters.AddWithValue("@i_sAccountCharNo", model.AccountCharNo);
                    // Each value is paired with a _ChgFlg parameter, and every flag is sent as "T"
                    // whether or not the model's value differs from what is stored.
                    command.Parameters.AddWithValue("@i_cAccountCharNo_ChgFlg", "T");
                    command.Parameters.AddWithValue("@i_sDescription", model.Description);
                    command.Parameters.AddWithValue("@i_cDescription_ChgFlg", "T");
                    command.Parameters.AddWithValue("@i_cInactiveFlg", model.InactiveFlg);
                    command.Parameters.AddWithValue("@i_cInactiveFlg_ChgFlg", "T");
                    command.Parameters.AddWithValue("@i_cIsRoundingAccountFlg", model.IsRoundingAccount);
                    command.Parameters.AddWithValue("@i_cIsRoundingAccountFlg_ChgFlg", "T");
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion

        #region DeleteInactiveAccounts(TrialBalanceDataModel model)
        /// <summary>
        /// Removes the trial balance's inactive accounts through the procedure; the model only
        /// supplies the connection and id.
        /// </summary>
        public void DeleteInactiveAccounts(TrialBalanceDataModel model)
        {
            using (var dc = _dataContextFactory())
            {
                using (var command = dc.GetBinConnection(model).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_AccountInactiveDel";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion

        #region InitAllInactiveAccounts
        /// <summary>
        /// Runs the inactive-account update procedure for the model's trial balance; apart from the
        /// connection, only the id and the rounding flag are taken from the model.
        /// </summary>
        public void InitAllInactiveAccounts(AccountDataModel model)
        {
            using (var dc = _dataContextFactory())
            {
                using (var command = dc.GetBinConnection(model).CreateCommand())
                {
                    command.CommandText = "USP_TB_BIN_AccountInactiveUpd";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
                    // The model's IsRoundingAccount value is passed under the procedure's
                    // parameter name @i_cRoundinSelected.
                    command.Parameters.AddWithValue("@i_cRoundinSelected", model.IsRoundingAccount);
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
