/*
 * Unassigns staff from binders by staging the requested binder and staff pairs in the session temp
 * table #binder_staff_to_unassign and flagging the matching Binder_Staff_Assigned rows in one
 * UPDATE. Handle runs CreateTempTable, PopulateTempTable and UpdateDatabase on one admin
 * connection, in that order, since the temp table lives only in that connection's session. Rows
 * are not deleted: bit 0x1 is set in dbflag and lastchangeddate is refreshed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Binder.StaffAssignment
{
    public class UnassignBinderStaffDataRequestHandler : IRequestHandler<UnassignBinderStaffDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public UnassignBinderStaffDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as UnassignBinderStaffDataRequest);
        }

        /// <summary>
        /// Removes a same-named temp table left earlier in this session, so CREATE TABLE succeeds
        /// and the table starts empty.
        /// </summary>
        private void CreateTempTable(SqlConnection connection)
        {
            using (SqlCommand sqlCommand = new SqlCommand(
                          " \r\n"
                        + "IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#binder_staff_to_unassign'))\r\n"
                        + "BEGIN\r\n"
                        + "    DROP TABLE #binder_staff_to_unassign\r\n"
                        + "END\r\n"
                        + "\r\n"
                        + "CREATE TABLE #binder_staff_to_unassign (bid UNIQUEIDENTIFIER NOT NULL, StaffGuid UNIQUEIDENTIFIER NOT NULL)"
                        , connection))
            {
                sqlCommand.ExecuteNonQuery();
            }


        }

        private void PopulateTempTable(SqlConnection connection, UnassignBinderStaffDataRequest request)
        {

            DataTable table = new DataTable();
            DataColumn workingCol = table.Columns.Add("bid", typeof(Guid));
            workingCol.AllowDBNull = false;
            workingCol.Unique = false;

            // The lower-case column name does not matter to the bulk copy, which maps columns by
            // position: bid first, then the staff GUID.
            workingCol = table.Columns.Add("staffguid", typeof(Guid));
            workingCol.AllowDBNull = false;
            workingCol.Unique = false;

            // An empty list leaves the temp table empty, so no row is flagged; a null list throws
            // here, before any real table changes.
            foreach (var binder in request.BinderStaff)
            {
                var newRow = table.NewRow();
                newRow["bid"] = binder.Item1.ToString();
                newRow["staffguid"] = binder.Item2.ToString();
                table.Rows.Add(newRow);
            }

            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection))
            {
                bulkCopy.DestinationTableName = "#binder_staff_to_unassign";
                bulkCopy.WriteToServer(table);
            }
        }

        private void UpdateDatabase(SqlConnection connection)
        {
            // The OR sets bit 0x1 and keeps all other bits, so dbflag 64 becomes 65 and 0 becomes
            // 1. Pairs with no row in Binder_Staff_Assigned match nothing and are skipped, since
            // no INSERT follows. The final DROP removes the temp table in the same batch.
            using (SqlCommand sqlCommand = new SqlCommand(
                     "\r\n"
                    + "DECLARE @lastchangeddate DATETIME\r\n"
                    + "SET @lastchangeddate = GETUTCDATE()\r\n"
                    + "\r\n"
                    + "UPDATE Binder_Staff_Assigned\r\n"
                    + "SET \r\n"
                    + "    dbflag = dbflag | 0x1,\r\n"
                    + "    lastchangeddate = @lastchangeddate\r\n"
                    + "FROM Binder_Staff_Assigned\r\n"
                    + "INNER JOIN #binder_staff_to_unassign bstu\r\n"
                    + "    ON (Binder_Staff_Assigned.bid       = bstu.bid \r\n"
                    + "    AND Binder_Staff_Assigned.staffguid = bstu.staffGuid)\r\n"
                    + "\r\n"
                    + "DROP TABLE #binder_staff_to_unassign"
                    , connection))
            {
                sqlCommand.ExecuteNonQuery();
            }
        }

        public RequestResult Handle(UnassignBinderStaffDataRequest request)
        {
            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();

                // Stops before any SQL runs when the context yields no admin connection.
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
