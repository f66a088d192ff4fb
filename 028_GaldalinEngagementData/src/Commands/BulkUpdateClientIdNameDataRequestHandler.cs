/*
 * Applies a batch of client id, name and entity type changes as one set-based update. Handle opens
 * an admin connection and creates a session temp table. It then bulk copies one row per request
 * into that table and runs a single UPDATE inside a transaction, joining Client to the temp table
 * and to the entity type lookup. All helpers share the temp table name, and the table is dropped
 * in the finally block whether the update commits or rolls back. A null request, or a request of
 * another type, does nothing and still reports completion.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Galdalin.Engagement.Data.Commands
{
    public class BulkUpdateClientIdNameDataRequestHandler : IRequestHandler<BulkUpdateClientIdNameDataRequest>
    {
        /// <summary>
        /// Called once per Handle call; the context it returns is disposed when the batch finishes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;
        private readonly string _tempTable;

        public BulkUpdateClientIdNameDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            // The # prefix makes this a session-local temp table, so every step must run on the
            // same connection to see it.
            _tempTable = "#CLIENTS";
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // `as` yields null for any other request type, which the typed overload treats as a
            // no-op.
            return Handle(request as BulkUpdateClientIdNameDataRequest);
        }

        public RequestResult Handle(BulkUpdateClientIdNameDataRequest request)
        {
            if (request != null)
            {
                using (var context = _dataContextFactory())
                {
                    var connection = context.GetAdminConnection();

                    if (connection == null)
                    {
                        throw new Exception("Unable to acquire a database connection");
                    }

                    // Table creation and the bulk copy run outside the transaction. Only the
                    // UPDATE is rolled back on failure, and the copied rows go away when the table
                    // is dropped.
                    CreateTempTable(connection);
                    BulkCopyRequestDataToTempTable(connection, request);

                    using (var tran = connection.BeginTransaction())
                    {
                        try
                        {
                            BulkUpdateClientsFromTempTable(connection, tran);
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            tran.Rollback();
                            throw;
                        }
                        finally
                        {
                            DropTempTable(connection);
                        }
                    }
                }
            }
            return RequestResult.Completed;
        }

        private void CreateTempTable(SqlConnection connection)
        {
            using (var cmd = connection.CreateCommand())
            {
                // Drops any table of this name left on the session first, so that CREATE does not
                // fail.
                cmd.CommandText = $@"
SET NOCOUNT OFF
IF EXISTS (
			SELECT * 
			FROM tempdb.sys.objects
			WHERE object_id = OBJECT_ID('tempdb..{_tempTable}')
			AND type = 'U'
		    )
	BEGIN
		DROP TABLE {_tempTable}
	END

CREATE TABLE {_tempTable} ( 
    clientguid      uniqueidentifier
    ,clientid       varchar(16)
    ,clientname     varchar(64)
    ,clientname2    varchar(64)
    ,entitytypename varchar(32)
    ,entitytypeid   smallint
    ,lastchangedby  uniqueidentifier
)
";
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }
        }

        private void BulkCopyRequestDataToTempTable(SqlConnection connection, BulkUpdateClientIdNameDataRequest request)
        {
            using (var bulkCopy = new SqlBulkCopy(connection)
            {
                DestinationTableName = _tempTable
            })
            {
                DataSet dataSet = new DataSet();
                var schemaCommand = connection.CreateCommand();
                // The `where 1=0` clause returns no rows, so FillSchema only reads the column
                // layout that the rows in Transfer are built against.
                schemaCommand.CommandText = @"select * from " + _tempTable + " where 1=0";
                SqlDataAdapter da = new SqlDataAdapter(schemaCommand);
                da.FillSchema(dataSet, SchemaType.Source, _tempTable);
                DataTable dataTable = dataSet.Tables[0];

                // An empty request list writes no rows, and the update then changes nothing.
                var rows = request.Requests.Select(q => Transfer(q, dataTable)).ToArray();

                bulkCopy.WriteToServer(rows);
                bulkCopy.Close();
            }
        }

        private void BulkUpdateClientsFromTempTable(SqlConnection connection,  SqlTransaction transaction)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.Transaction = transaction;
                // The inner joins update a client only when its guid is in the temp table and its
                // entity type name matches a lookup row for the current product. Requests that
                // match nothing are skipped without error.
                cmd.CommandText = $@"
UPDATE Client
SET clientid = tt.clientid
    ,name = tt.clientname
    ,name2 = tt.clientname2
    ,entitytypeid = et.entitytypeid
    ,lastchangedby = tt.lastchangedby
    ,lastchangeddate = GETUTCDATE()
FROM Client cl
INNER JOIN {_tempTable} tt
ON cl.clientguid = tt.clientguid
INNER JOIN LU_EntityType et
ON et.name = tt.entitytypename
AND et.ProductID = @productId
";
                cmd.Parameters.AddWithValue("@productId", Localization.ProductId);
                cmd.ExecuteNonQuery();
            }
        }

        private void DropTempTable(SqlConnection connection)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = $"DROP TABLE {_tempTable}";
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }
        }

        private DataRow Transfer(BulkUpdateClientIdNameData data, DataTable dataTable)
        {
            var row = dataTable.NewRow();
            row["clientguid"] = data.ClientGuid.Guid;
            row["clientid"] = data.ClientId;
            row["clientname"] = data.ClientName;
            row["clientname2"] = data.ClientName2;
            row["entitytypename"] = data.EntityTypeName;
            // Set to 0 because the UPDATE takes the entity type id from LU_EntityType by name, not
            // from this column.
            row["entitytypeid"] = 0;
            row["lastchangedby"] = data.LastChangedBy.Guid;
            return row;
        }

    }
}
