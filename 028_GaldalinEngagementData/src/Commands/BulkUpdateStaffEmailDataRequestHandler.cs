/*
 * Fills in missing staff work e-mail addresses in one pass over a single admin connection. Handle
 * creates the temp table #staff_to_update, bulk-copies the request rows into it and updates staff
 * rows joined by GUID. It then collects the row numbers that were not updated and drops the table.
 * Every step uses the same connection because a local temp table is visible only to the session
 * that created it. One UTC batchDate is both written as lastchangeddate and later compared against
 * to tell this batch's updates apart. Counts and failed row numbers go back on the request object;
 * the RequestResult is always Completed.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using FastMember;

namespace Galdalin.Engagement.Data.Commands
{
    /// <summary>
    /// Handles bulk update staff e-mail data requests.
    /// </summary>
    public class BulkUpdateStaffEmailDataRequestHandler : IRequestHandler<BulkUpdateStaffEmailDataRequest>
    {
        /// <summary>
        /// Called once per typed Handle call; the context it returns is disposed when that call
        /// ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="BulkUpdateStaffEmailDataRequestHandler" /> class.
        /// </summary>
        /// <param name="dataContextFactory">The data context factory.</param>
        public BulkUpdateStaffEmailDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            try
            {
                _dataContextFactory = dataContextFactory;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Handles the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>An instance of the result of the request.</returns>
        public RequestResult Handle(object request)
        {
            try
            {
                // With `as`, an object of any other type becomes null, which the typed overload
                // treats as nothing to do.
                return Handle(request as BulkUpdateStaffEmailDataRequest);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Handles the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>
        /// An instance of the result of the request.
        /// </returns>
        /// <exception cref="System.Exception">unable to acquire db connection</exception>
        public RequestResult Handle(BulkUpdateStaffEmailDataRequest request)
        {
            try
            {
                // A null request finishes without opening a data context or running any SQL.
                if (request == null)
                {
                    return RequestResult.Completed;
                }

                using (var dataContext = _dataContextFactory())
                {
                    var connection = dataContext.GetAdminConnection();
                    // Throws before any SQL runs, so no temp table is created.
                    if (connection == null)
                    {
                        throw new Exception("unable to acquire db connection");
                    }

                    // Taken once so the UPDATE and the failure query see the identical value. For
                    // example, a staff row with a blank e-mail gets lastchangeddate = batchDate
                    // and is not reported. A row that already had an address keeps its older date
                    // and is reported as failed.
                    DateTime batchDate = DateTime.UtcNow;
                    CreateTempTable(connection);
                    BulkCopyCsvRecordsToTempTable(connection, request);
                    UpdateStaffFromTempTable(connection, request, batchDate);
                    FailedToUpdate(connection, request, batchDate);
                    DropTempTable(connection);
                    return RequestResult.Completed;
                }
            }
            catch
            {
                throw;
            }
        }

        private static void CreateTempTable(SqlConnection connection)
        {
            try
            {
                using (var command = connection.CreateCommand())
                {
                    // Dropping any existing #staff_to_update first lets the create succeed when an
                    // earlier call on this session left the table behind. Column order matters
                    // because the bulk copy maps columns by ordinal.
                    command.CommandText = @"
IF OBJECT_ID('tempdb..#staff_to_update') IS NOT NULL
    DROP TABLE tempdb..#staff_to_update;

create table #staff_to_update ( 
    staffid     uniqueidentifier
    ,email      varchar(256)
    ,rownumber  int
);
";
                    command.CommandType = CommandType.Text;

                    command.ExecuteNonQuery();
                }
            }
            catch
            {
                throw;
            }
        }

        private static void DropTempTable(SqlConnection connection)
        {
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "drop table #staff_to_update";
                    command.CommandType = CommandType.Text;

                    command.ExecuteNonQuery();
                }

                return;
            }
            catch
            {
                throw;
            }

        }

        private static void UpdateStaffFromTempTable(SqlConnection connection, BulkUpdateStaffEmailDataRequest request, DateTime batchDate)
        {
            try
            {
                // Only addresses that are null or all spaces are filled, so existing work e-mails
                // are never overwritten. Input rows whose staffid matches no staffguid change
                // nothing.
                var sql = @"

UPDATE	
    Staff
SET	 
    workemail			= stu.email
    ,lastchangeddate	= @i_lastchangeddate
	,lastchangedby		= @i_lastchangedby
FROM  
    staff inner join 
        #staff_to_update stu on staffguid = staffid
WHERE
    (workemail is null OR len(ltrim(rtrim(workemail))) = 0)

";
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@i_lastchangedby", request.LastChangedBy);
                    command.Parameters.AddWithValue("@i_lastchangeddate", batchDate);

                    // ExecuteNonQuery returns the number of staff rows changed by the UPDATE.
                    request.UpdatedCount = command.ExecuteNonQuery();
                    request.Progress?.Report($"{request.UpdatedCount} staff updated. ");
                }

                return;
            }
            catch
            {
                throw;
            }
        }

        private static void FailedToUpdate(SqlConnection connection, BulkUpdateStaffEmailDataRequest request, DateTime batchDate)
        {
            try
            {
                // The first branch finds input rows that joined a staff member but did not get
                // this batch's timestamp. The second finds GUIDs absent from staff. UNION also
                // removes duplicate row numbers, so an input row number appears at most once.
                var sql = @"
select 
    s1.rownumber 
from 
    #staff_to_update s1 inner join staff s on s1.staffid = s.staffguid 
where 
    s.lastchangeddate != @i_lastchangeddate
union
-- rows that don't exist in the staff table
select 
    s2.rownumber
from #staff_to_update s2
where
    s2.staffid not in (
        select staffguid from staff
)";

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@i_lastchangeddate", batchDate);

                    List<int> failed = new List<int>();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Column 0 is rownumber, copied from each input row's RowNumber.
                            failed.Add(reader.GetInt32(0));
                        }
                    }
                    // Replaces the list the request was constructed with.
                    request.FailedRowNumbers = failed;
                    request.Progress?.Report($"{request.UpdatedCount} staff updated. ");
                }

                return;
            }
            catch
            {
                throw;
            }
        }

        private static void BulkCopyCsvRecordsToTempTable(SqlConnection connection, BulkUpdateStaffEmailDataRequest request)
        {
            try
            {
                // FastMember's ObjectReader exposes the named members as columns in the order
                // given. No column mappings are set, so StaffGuid, Email and RowNumber land in
                // staffid, email and rownumber by position.
                var reader = ObjectReader.Create(request.Requests, "StaffGuid", "Email","RowNumber");

                DoBulkCopy(connection, reader, request.Progress);

                return;
            }
            catch
            {
                throw;
            }
        }

        private static void DoBulkCopy(SqlConnection connection, IDataReader reader, IProgress<string> progress)
        {
            try
            {
                // The event handler lambda captures this local; a null value means progress events
                // report nothing.
                IProgress<string> prog = progress;

                using (var bulkCopy = new SqlBulkCopy(connection)
                {
                    DestinationTableName = "#staff_to_update"
                })
                {
                    // SqlRowsCopied fires each time another 100 rows are sent, with a cumulative
                    // count. For 250 rows it fires at 100 and 200, and not for the final 50.
                    bulkCopy.NotifyAfter = 100;
                    bulkCopy.SqlRowsCopied += (object sender, SqlRowsCopiedEventArgs args) => { prog?.Report($"Copied {args.RowsCopied} of "); };

                    // Streams every row of the reader into the temp table; an empty Requests list
                    // writes no rows.
                    bulkCopy.WriteToServer(reader);
                }

                return;
            }
            catch
            {
                throw;
            }
        }
    }
}
