/*
 * Writes a batch of account balances for one trial balance and period. The period number is found
 * by matching the request's prior period number against the trial balance's periods. The rows are
 * then bulk-copied into a temporary table created on the bin connection, and the query layer
 * applies them using the request's column id. When the data context is central, the document
 * history is also updated. Each request gets its own data context, and that context is disposed
 * once the work finishes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests.Balances;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    /// <summary>
    /// The non-generic Handle forwards to the typed overload.
    /// </summary>
    public class BalanceBulkInsertUpdateDataRequestHandler : IRequestHandler<BalanceBulkInsertUpdateDataRequest>, IRequestHandler
    {
        private  readonly Func<ISQLTBDataContext> _dataContextFactory;
        private readonly IPeriodDataQueries _periodDataQueries;
        private readonly IBalanceDataQueries _balanceDataQueries;
        private readonly IDocHistoryDataQueries _docHistDataQueries;
        public BalanceBulkInsertUpdateDataRequestHandler(IPeriodDataQueries periodDataQueries, IBalanceDataQueries balanceDataQueries, IDocHistoryDataQueries docHistDataQueries, Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
            _periodDataQueries = periodDataQueries;
            _balanceDataQueries = balanceDataQueries;
            _docHistDataQueries = docHistDataQueries;
        }

        public RequestResult Handle(object request)
        {
            // The `as` cast turns a request of the wrong type into null, so the typed overload
            // throws ArgumentException instead of InvalidCastException.
            return Handle(request as BalanceBulkInsertUpdateDataRequest);
        }

        public RequestResult Handle(BalanceBulkInsertUpdateDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("request");
            }
            // This model carries only the trial balance id, which is enough to choose the bin
            // connection and to look up the periods.
            var dataModel = new TrialBalanceDataModel() { TrialBalanceIntId = request.TrialBalanceIntId};
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetBinConnection(dataModel);
                if (connection == null)
                {
                    throw new Exception("unable to acquire db connection");
                }
                // If no period has a matching PriorPeriodNo, reading PeriodIntNo throws before any
                // table is touched. Otherwise, that period's number is stamped on every row.
                var periodIntNo = (short)_periodDataQueries.GetAll(dataModel).FirstOrDefault(p => p.PriorPeriodNo == request.PriorPeriodNumber).PeriodIntNo;          
                UpdateBalanceTable(request, connection, periodIntNo);
                // The document history is updated only after the balances are written, and only
                // for central contexts.
                if (dataContext.IsCentral)
                {
                    _docHistDataQueries.UpdateDocHistTable(request.FileRoomGuid.Guid, request.BinderGuid.Guid, request.WorkpaperGuid.Guid);
                }
            }
            return RequestResult.Completed;
        }

        /// <summary>
        /// The temporary table must exist before its schema can be read, and the rows must be
        /// bulk-copied into it before the final update runs.
        /// </summary>
        private void UpdateBalanceTable(BalanceBulkInsertUpdateDataRequest request, SqlConnection connection, short periodIntNo)
        {
            var tempTableName = _balanceDataQueries.CreateTempBalanceTable(connection);

            try
            {
                // The schema query returns no rows, so the DataTable has the temporary table's
                // columns but no data.
                var balancesTable = GetSchema(tempTableName ?? "", connection);
                balancesTable.Rows.Clear();
                foreach (var acct in request.AcctBalances)
                {
                    var row = balancesTable.NewRow();
                    row["TrialBalanceIntID"] = request.TrialBalanceIntId;
                    // Every row gets period type 0.
                    row["PeriodTypeIntID"] = Convert.ToInt16(0);
                    row["PeriodIntNo"] = periodIntNo;
                    row["AccountCharNo"] = acct.AccountCharId;
                    row["AccountIntID"] = acct.AccountIntId;
                    row["Balance"] = acct.Balance;
                    // UtcNow is evaluated once per row, so the timestamps within a batch can
                    // differ slightly.
                    row["LastUpdatedDtTm"] = DateTime.UtcNow;
                    balancesTable.Rows.Add(row);
                }
                // AcceptChanges does not limit the copy, because the DataTable overload of
                // WriteToServer sends all rows.
                balancesTable.AcceptChanges();

                // KeepNulls writes null source values as nulls instead of applying the column
                // defaults.
                const SqlBulkCopyOptions copyOptions = SqlBulkCopyOptions.KeepNulls;
                using (var bulkCopy = new SqlBulkCopy(connection, copyOptions, null))
                {
                    bulkCopy.DestinationTableName = tempTableName ?? "";
                    bulkCopy.WriteToServer(balancesTable);
                }

                // This call runs after the temporary table is filled, on the same connection.
                _balanceDataQueries.UpdateBalanceTable(request.ColumnId,connection);
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown with a bare throw, which keeps the
                // original stack trace.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private DataTable GetSchema(string tableName, SqlConnection connection)
        {
            // TOP 0 reads only the column layout, and the NOLOCK hint stops the read from waiting
            // on locks.
            var query = "SELECT TOP 0 * FROM " + tableName + " (NOLOCK)";
            using (var cmd = new SqlCommand(query, connection))
            {
                var schema = new DataTable(tableName);
                // KeyInfo makes the reader return key metadata, so Load can set key information on
                // the DataTable.
                using (var reader = cmd.ExecuteReader(CommandBehavior.KeyInfo))
                {
                    schema.Load(reader);
                    return schema;
                }
            }
        }
    }
}
