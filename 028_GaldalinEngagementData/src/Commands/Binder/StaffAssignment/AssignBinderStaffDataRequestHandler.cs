/*
 * Assigns staff to binders by staging the requested binder and staff GUID pairs in the session
 * temp table #binder_staff_to_assign and merging them into Binder_Staff_Assigned with set-based
 * SQL. Handle takes one admin connection and runs CreateTempTable, PopulateTempTable and
 * UpdateDatabase on it in that order, since the temp table exists only in that session. Pairs that
 * already have a row are reset to dbflag 0, and pairs with no row are inserted with dbflag 64.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Binder.StaffAssignment
{
    internal class AssignBinderStaffDataRequestHandler : IRequestHandler<AssignBinderStaffDataRequest>
    {
        /// <summary>
        /// Yields a new data context for each call, which Handle disposes when it ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public AssignBinderStaffDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as AssignBinderStaffDataRequest);
        }

        /// <summary>
        /// Drops any same-named temp table left earlier in this session, so CREATE TABLE succeeds
        /// and no stale rows join this batch.
        /// </summary>
        private void CreateTempTable(SqlConnection connection)
        {
            using (SqlCommand sqlCommand = new SqlCommand(
                      "\r\n"
                    + "IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#binder_staff_to_assign'))\r\n"
                    + "BEGIN\r\n"
                    + "    DROP TABLE #binder_staff_to_assign\r\n"
                    + "END\r\n"
                    + "\r\n"
                    + "CREATE TABLE #binder_staff_to_assign (bid UNIQUEIDENTIFIER NOT NULL, StaffGuid UNIQUEIDENTIFIER NOT NULL)"
                    , connection))
            {
                sqlCommand.ExecuteNonQuery();
            }
        }

        private void PopulateTempTable(SqlConnection connection, AssignBinderStaffDataRequest request)
        {

            // Without column mappings SqlBulkCopy copies by position, so bid must stay first and
            // StaffGuid second, as in the temp table.
            DataTable table = new DataTable();
            DataColumn workingCol = table.Columns.Add("bid", typeof(Guid));
            workingCol.AllowDBNull = false;
            // Unique stays false because one binder can appear in several pairs, such as (B1,S1)
            // and (B1,S2).
            workingCol.Unique = false;

            workingCol = table.Columns.Add("StaffGuid", typeof(Guid));
            workingCol.AllowDBNull = false;
            workingCol.Unique = false;

            // An empty list leaves the temp table empty, so the SQL changes nothing; a null list
            // throws here, before any real table is touched.
            foreach (var binder in request.BinderStaff)
            {
                var newRow = table.NewRow();
                newRow["bid"] = binder.Item1.ToString();
                newRow["StaffGuid"] = binder.Item2.ToString();
                table.Rows.Add(newRow);
            }

            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection))
            {
                bulkCopy.DestinationTableName = "#binder_staff_to_assign";
                bulkCopy.WriteToServer(table);
            }

        }

        /// <summary>
        /// One timestamp serves both statements, so updated and inserted rows share the same
        /// lastchangeddate. The UPDATE must run first: run the other way, the newly inserted rows
        /// would match its join and lose their 64. Example: (B1,S1) existing with dbflag 1 becomes
        /// 0, while (B1,S2) with no row is inserted with 64. Resetting to 0 also clears the 0x1 bit
        /// that the unassign handler sets.
        /// </summary>
        private void UpdateDatabase(SqlConnection connection)
        {
            using (SqlCommand sqlCommand = new SqlCommand(
                    "\r\n" +
                    "DECLARE @lastchangeddate DATETIME\r\n" +
                    "SET @lastchangeddate = GETUTCDATE()\r\n" +
                    "\r\n" +
                    "UPDATE Binder_Staff_Assigned\r\n" +
                    "SET \r\n" +
                    "    dbflag = 0,\r\n" +
                    "    lastchangeddate = @lastchangeddate\r\n" +
                    "FROM Binder_Staff_Assigned\r\n" +
                    "INNER JOIN #binder_staff_to_assign bsta\r\n" +
                    "    ON (Binder_Staff_Assigned.bid       = bsta.bid \r\n" +
                    "    AND Binder_Staff_Assigned.StaffGuid = bsta.StaffGuid)\r\n" +
                    "\r\n" +
                    "INSERT INTO Binder_Staff_Assigned(bid, StaffGuid, lastchangeddate, dbflag)\r\n" +
                    "SELECT \r\n" +
                    "    bsta.bid, \r\n" +
                    "    bsta.StaffGuid, \r\n" +
                    "    @lastchangeddate, \r\n" +
                    "    64\r\n" +
                    "FROM #binder_staff_to_assign bsta\r\n" +
                    "LEFT OUTER JOIN Binder_Staff_Assigned\r\n" +
                    "    ON (bsta.bid       = Binder_Staff_Assigned.bid \r\n" +
                    "    AND bsta.StaffGuid = Binder_Staff_Assigned.StaffGuid)\r\n" +
                    "WHERE Binder_Staff_Assigned.bid IS NULL;\r\n" +
                    "\r\n" +
                    "DROP TABLE #binder_staff_to_assign"
                    , connection))
            {
                sqlCommand.ExecuteNonQuery();
            }
        }

        public RequestResult Handle(AssignBinderStaffDataRequest request)
        {
            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();

                // Stops before any SQL runs when no admin connection is available.
                if (connection == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                CreateTempTable(connection);
                PopulateTempTable(connection, request);
                UpdateDatabase(connection);

                return RequestResult.Completed;
            }
        }
    }
}
