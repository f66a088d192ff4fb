/*
 * Bulk-maps the accounts of one trial balance to groupings by account number, group and subgroup,
 * all inside one SQL transaction on the bin connection. MapAccountGroupings runs three steps in a
 * fixed order on one connection: it recreates the session temp table #MapAccountGroupingApi,
 * bulk-copies one row per request model into it, then runs a set-based script that inserts the
 * MapAccountGrouping rows that are missing. The temp table is the only state the steps share, and
 * it is session-scoped, so every step must use the same connection and transaction. On central
 * contexts the document history is also updated before commit, and any exception rolls everything
 * back and is rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests.MapAccountGrouping;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class BulkMapAccountGroupingDataQueries : IBulkMapAccountGroupingDataQueries
    {
        private readonly Func<ISQLTBDataContext> _dataContextFactory;
        private readonly IDocHistoryDataQueries _docHistDataQueries;

        public BulkMapAccountGroupingDataQueries(Func<ISQLTBDataContext> dataContextFactory,
            IDocHistoryDataQueries docHistDataQueries)
        {
            _dataContextFactory = dataContextFactory;
            _docHistDataQueries = docHistDataQueries;
        }

        public void MapAccountGroupings(BulkMapAccountGroupingDataRequest request)
        {
            // An empty Models list does nothing: no context or connection is opened and nothing is
            // written.
            if (request.Models.Any())
            {
                var trialBalanceIntId = request.Models.First().TrialBalanceIntId;

                using (var context = _dataContextFactory())
                {
                    // The bin connection is chosen from the first model only, so every model in
                    // the request is written through that one database.
                    var binConnection = context.GetBinConnection(request.Models.First());
                    using (SqlTransaction transaction = binConnection.BeginTransaction())
                    {
                        try
                        {
                            // The bulk copy needs the temp table to exist, and the mapping script
                            // reads the rows the bulk copy put there, so this order must hold.
                            CreateTempTable(binConnection, transaction);
                            InsertInputDataIntoTempTable(binConnection, transaction ,request);
                            InsertDataIntoMapAccountGroupings(binConnection, transaction, request);
                            // This runs inside the try block, so a failure here also rolls back
                            // the mapping inserts.
                            if (context.IsCentral)
                                _docHistDataQueries.UpdateDocHistTable((Guid)(EntityGuid)request.FileRoomGuid, (Guid)(EntityGuid)request.BinderGuid, (Guid)(EntityGuid)request.WorkpaperGuid);
                            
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

        private void CreateTempTable(SqlConnection connection, SqlTransaction transaction)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = @"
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
			        WHERE object_id = OBJECT_ID('tempdb..#MapAccountGroupingApi')
			        AND type = 'U'
		           )
		    BEGIN
		        DROP TABLE #MapAccountGroupingApi
		    END

            CREATE TABLE #MapAccountGroupingApi (
	             GroupingListIntId	INT				NOT NULL	DEFAULT(0)
	            ,FirstLevelIndex	VARCHAR(32)		NOT NULL	DEFAULT('')	
	            ,SecondLevelIndex	VARCHAR(32)		NULL
	            ,AccountCharNo		VARCHAR(256)	NOT NULL	DEFAULT('')	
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
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The 1=0 filter returns the schema but no rows, which gives an empty DataTable shaped
        /// like the temp table. That table is filled from the request and bulk-copied under the
        /// same transaction.
        /// </summary>
        private void InsertInputDataIntoTempTable(SqlConnection connection, SqlTransaction transaction, BulkMapAccountGroupingDataRequest request)
        {
            var objDataSet = new DataSet();
            var objSQLCommand = connection.CreateCommand();
            objSQLCommand.Transaction = transaction;
            objSQLCommand.CommandText = "select * from #MapAccountGroupingApi where 1=0";
            var objSQLDataAdapter = new SqlDataAdapter(objSQLCommand);
            objSQLDataAdapter.FillSchema(objDataSet, SchemaType.Source, "#MapAccountGroupingApi");

            var dataTable = objDataSet.Tables[0];

            MapGroupingDataModelToDataRow(dataTable, request);

            // KeepNulls writes a null SubGroup as NULL rather than applying a default, and the
            // mapping script compares it as '' through COALESCE.
            var options = SqlBulkCopyOptions.CheckConstraints | SqlBulkCopyOptions.KeepNulls | SqlBulkCopyOptions.FireTriggers;

            using (var bulkCopy = new SqlBulkCopy(connection, options, transaction))
            {
                bulkCopy.DestinationTableName = "#MapAccountGroupingApi";

                bulkCopy.WriteToServer(dataTable);
                bulkCopy.Close();
            }
        }

        /// <summary>
        /// Adds one row per model. GroupingListIntId comes from the request, so every row uses the
        /// same grouping list, and the column names must match the temp table.
        /// </summary>
        private void MapGroupingDataModelToDataRow(DataTable dt, BulkMapAccountGroupingDataRequest request)
        { 
            foreach (var model in request.Models)
            {
                var dr = dt.NewRow();
                dr.SetField("GroupingListIntId", request.GroupingListId);
                dr.SetField("FirstLevelIndex", model.Group);
                dr.SetField("SecondLevelIndex", model.SubGroup);
                dr.SetField("AccountCharNo", model.Account);
                dt.Rows.Add(dr);
            }
        }

        private void InsertDataIntoMapAccountGroupings(SqlConnection connection, SqlTransaction transaction, 
            BulkMapAccountGroupingDataRequest request)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                // An account that already has the matching mapping is not staged, so its temp row
                // survives into pass two. The delete works by account number, so one staged match
                // clears every temp row for that account.
                command.CommandText = @"
DECLARE @MapAccountGrouping AS TABLE(
     TrialBalanceIntID      BIGINT 
    ,GroupingIntID          INT
    ,AccountIntID           INT
    ,LastUpdatedDtTm		DATETIME  
	,AccountCharNo			varchar(256)
)

INSERT INTO @MapAccountGrouping (
     TrialBalanceIntID          
    ,GroupingIntID              
    ,AccountIntID               
    ,LastUpdatedDtTm  
	,AccountCharNo
)

SELECT  A.TrialBalanceIntID, G.GroupingIntID,A.AccountIntID, @1, a.AccountCharNo
FROM  Account a (NOLOCK)
INNER JOIN #MapAccountGroupingApi tm (NOLOCK)
    ON (tm.AccountCharNo = a.AccountCharNo)
INNER JOIN Grouping g (NOLOCK)
	ON (	a.TrialBalanceIntID  = g.TrialBalanceIntID
		AND tm.GroupingListIntId = g.GroupingListIntId
		AND tm.FirstLevelIndex   = g.FirstLevelIndex 
		AND COALESCE(tm.SecondLevelIndex,'') = COALESCE(g.SecondLevelIndex,''))
LEFT OUTER JOIN MapAccountGrouping m (NOLOCK)
	ON (	a.TrialBalanceIntID = m.TrialBalanceIntID 
		AND	a.AccountIntID      = m.AccountIntID 
		AND g.GroupingIntID     = m.GroupingIntID 
	   )
 WHERE a.TrialBalanceIntID = @2
	    AND m.TrialBalanceIntID IS NULL

INSERT INTO MapAccountGrouping (
     TrialBalanceIntID          
    ,GroupingIntID              
    ,AccountIntID               
    ,LastUpdatedDtTm                 
)
SELECT 
     TrialBalanceIntID          
    ,GroupingIntID              
    ,AccountIntID               
    ,LastUpdatedDtTm                 
FROM @MapAccountGrouping

DELETE #MapAccountGroupingApi
WHERE AccountCharNo in (SELECT AccountCharNo from @MapAccountGrouping)

INSERT INTO MapAccountGrouping (
     TrialBalanceIntID          
    ,GroupingIntID              
    ,AccountIntID               
    ,LastUpdatedDtTm                 
)
SELECT  A.TrialBalanceIntID, G.GroupingIntID,A.AccountIntID, @1
FROM  Account a (NOLOCK)

INNER JOIN #MapAccountGroupingApi tm (NOLOCK)
    ON (tm.AccountCharNo = a.AccountCharNo)
INNER JOIN Grouping g (NOLOCK)
	ON (	a.TrialBalanceIntID  = g.TrialBalanceIntID
		AND tm.GroupingListIntId = g.GroupingListIntId
		AND tm.FirstLevelIndex   = g.FirstLevelIndex 
		AND COALESCE(g.SecondLevelIndex, '') = ''
		)
LEFT OUTER JOIN MapAccountGrouping m (NOLOCK)
	ON (	a.TrialBalanceIntID = m.TrialBalanceIntID 
		AND	a.AccountIntID      = m.AccountIntID 
		AND g.GroupingIntID  = m.GroupingIntID 
	   )
WHERE a.TrialBalanceIntID = @2
AND m.TrialBalanceIntID IS NULL
";
                // @1 stamps every inserted row with the same UTC time, and @2 limits both passes
                // to the request's trial balance.
                command.Parameters.AddWithValue("@1", DateTime.UtcNow);
                command.Parameters.AddWithValue("@2", request.TrialBalanceIntId);
                command.ExecuteNonQuery();
            }
        }
    }
}
