/*
 * Applies client ids from parsed CSV rows to client records that have none, and reports which CSV
 * rows were not applied. The handler stages the rows in a session temp table with SqlBulkCopy on
 * one admin connection, runs a set-based update joined to that table, then queries the table again
 * to collect failed row numbers before dropping it. A single UTC timestamp written onto updated
 * clients is what separates rows updated in this run from rows that were skipped.
 */
using FastMember;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Commands
{
    /// <summary>
    /// One parsed CSV row; RowNumber carries the source row through staging so failures can be
    /// reported against the original file.
    /// </summary>
    public class BulkUpdateClientIdData
    {
        public Guid ClientGuid { get; set; }
        public string ClientId { get; set; }
        public int RowNumber { get; set; }
    }


    /// <summary>
    /// Serves as both input and output: the handler fills UpdatedCount and FailedRowNumbers while
    /// it runs, so callers read the results from this same object.
    /// </summary>
    public class BulkUpdateClientIdDataRequest
    {
        public Guid LastChangedBy { get; set; }
        public List<BulkUpdateClientIdData> Requests { get; set; }
        public IProgress<string> Progress { get; set; }
        public int UpdatedCount { get; set; }
        public List<int> FailedRowNumbers { get; set; } // csv row numbers

        public BulkUpdateClientIdDataRequest()
        {
            Requests = new List<BulkUpdateClientIdData>();
            FailedRowNumbers = new List<int>();
        }
    }


    public class BulkUpdateClientIdDataRequestHandler : IRequestHandler<BulkUpdateClientIdDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public BulkUpdateClientIdDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // A request of any other type casts to null and is treated as nothing to do.
            return Handle(request as BulkUpdateClientIdDataRequest);
        }

        public RequestResult Handle(BulkUpdateClientIdDataRequest request)
        {
            if (request == null) return RequestResult.Completed; // do nothing

            using (var context = _dataContextFactory())
            {
                var dbConnection = context.GetAdminConnection();

                if (dbConnection == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                // Captured once so the update and the failure query compare against the exact same
                // value; a matched client whose lastchangeddate differs from it was not touched in
                // this run.
                var batchDate = DateTime.UtcNow;

                // The order matters: the temp table lives only in this connection's session, so it
                // must exist before the bulk copy, and every step must share dbConnection.
                CreateTempTable(dbConnection);
                BulkCopyCsvRecordsToTempTable(dbConnection, request); // into temp table
                UpdateClientsFromTempTable(dbConnection, request, batchDate);
                FailedToUpdate(dbConnection, request, batchDate);
                DropTempTable(dbConnection);

                return RequestResult.Completed;
            }
        }


        private static void CreateTempTable(SqlConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                // Dropping any leftover copy first lets the create succeed if the session still
                // holds the table from an earlier call.
                command.CommandText = @"
IF OBJECT_ID('tempdb..#client_to_update') IS NOT NULL
    DROP TABLE tempdb..#client_to_update;


create table #client_to_update ( 
    clientguid     uniqueidentifier
    ,clientid      varchar(16)
    ,rownumber     int
);
";
                command.CommandType = CommandType.Text;

                command.ExecuteNonQuery();
            }
        }



        private static void DropTempTable(SqlConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "drop table #client_to_update";
                command.CommandType = CommandType.Text;

                command.ExecuteNonQuery();
            }
        }



        private static void UpdateClientsFromTempTable(SqlConnection connection, BulkUpdateClientIdDataRequest request, DateTime batchDate)
        {
            // Only clients whose clientid is null or blank after trimming are changed; a guid that
            // matches a client which already has an id is left alone and later appears among the
            // failed rows.
            var sql = @"

UPDATE	
    Client
SET	 
    clientid			= ctu.clientid
    ,lastchangeddate	= @i_lastchangeddate
	,lastchangedby		= @i_lastchangedby
FROM  
    client c inner join 
        #client_to_update ctu on c.clientguid = ctu.clientguid
WHERE
    (c.clientid is null OR len(ltrim(rtrim(c.clientid))) = 0)

";

            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.CommandType = CommandType.Text;

                command.Parameters.AddWithValue("@i_lastchangedby", request.LastChangedBy);
                command.Parameters.AddWithValue("@i_lastchangeddate", batchDate);

                // Number of client rows changed by the update.
                request.UpdatedCount = command.ExecuteNonQuery();
                request.Progress?.Report($"{request.UpdatedCount} client updated. ");
            }

        }



        private static void FailedToUpdate(SqlConnection connection, BulkUpdateClientIdDataRequest request, DateTime batchDate)
        {
            using (var command = connection.CreateCommand())
            {
                // First branch finds guids that match a client not stamped with batchDate, for
                // example because it already had an id; second branch finds guids with no client
                // at all. UNION also removes duplicate row numbers.
                command.CommandText = @"
select 
    c1.rownumber 
from 
    #client_to_update c1 inner join client c on c1.clientguid = c.clientguid 
where 
    c.lastchangeddate != @i_lastchangeddate
union
-- rows that don't exist in the client table
select 
    c2.rownumber
from #client_to_update c2
where
    c2.clientguid not in (
        select clientguid from client
)";
                command.CommandType = CommandType.Text;

                command.Parameters.AddWithValue("@i_lastchangeddate", batchDate);


                var returnValue = new List<int>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        returnValue.Add(reader.GetInt32(0));
                    }
                }
                // Replaces the list created in the constructor rather than appending to it.
                request.FailedRowNumbers = returnValue;
                request.Progress?.Report($"{request.UpdatedCount} client updated. ");
            }
        }



        private static void BulkCopyCsvRecordsToTempTable(SqlConnection connection, BulkUpdateClientIdDataRequest request)
        {
            // Member order must match the temp table's column order, because the bulk copy sets no
            // column mappings and columns line up by position.
            var reader = ObjectReader.Create(request.Requests, "ClientGuid", "ClientId", "RowNumber");
            DoBulkCopy(connection, reader, request.Progress);
        }


        private static void DoBulkCopy(SqlConnection connection, IDataReader reader, IProgress<string> progress)
        {
            using (var bulkCopy = new SqlBulkCopy(connection)
            {
                DestinationTableName = "#client_to_update"
            })
            {
                // SqlRowsCopied fires once per 100 rows, so copying 250 rows reports at 100 and at
                // 200.
                bulkCopy.NotifyAfter = 100;
                bulkCopy.SqlRowsCopied += (sender, args) => progress?.Report($"Copied {args.RowsCopied} of ");
                bulkCopy.WriteToServer(reader);
            }
        }
    }
}
