/*
 * Unassigns teams from binders by staging the request's binder and team GUID pairs in the session
 * temp table #binder_team_to_unassign and setting bit 0x1 of dbflag on the matching Binder_Team
 * rows. Handle takes one admin connection and runs CreateTempTable, PopulateTempTable and
 * UpdateDatabase on it in that order, since the temp table exists only in that session. Pairs with
 * no Binder_Team row are left alone, and nothing is inserted or deleted.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Binder.TeamAssignment
{
    public class UnassignBinderTeamsDataRequestHandler : IRequestHandler<UnassignBinderTeamsDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public UnassignBinderTeamsDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as UnassignBinderTeamsDataRequest);
        }

        public RequestResult Handle(UnassignBinderTeamsDataRequest request)
        {
            // The context is created outside the using statement but is still disposed when Handle
            // returns or throws.
            ISqlDataContext dataContext = _dataContextFactory();
            using (dataContext)
            {
                var connection = dataContext.GetAdminConnection();

                if (connection == null)
                {
                    // Thrown before any SQL runs when no admin connection is available.
                    throw new InvalidOperationException("unable to acquire db connection");
                }

                CreateTempTable(connection);
                PopulateTempTable(connection, request);
                UpdateDatabase(connection);

                return RequestResult.Completed;
            }
        }

        /// <summary>
        /// Clears any #binder_team_to_unassign left earlier in this session, so the new table
        /// starts empty and CREATE TABLE does not hit an existing name.
        /// </summary>
        private void CreateTempTable(SqlConnection connection)
        {


            using (SqlCommand sqlCommand = new SqlCommand(
                          " \r\n"
                        + "IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#binder_team_to_unassign'))\r\n"
                        + "BEGIN\r\n"
                        + "    DROP TABLE #binder_team_to_unassign\r\n"
                        + "END\r\n"
                        + "\r\n"
                        + "CREATE TABLE #binder_team_to_unassign (bid UNIQUEIDENTIFIER NOT NULL, TeamGuid UNIQUEIDENTIFIER NOT NULL)"
                        , connection))
            {
                sqlCommand.ExecuteNonQuery();
            }
        }
        private void PopulateTempTable(SqlConnection connection, UnassignBinderTeamsDataRequest request)
        {

            DataTable table = new DataTable();
            // Column order matches the temp table because SqlBulkCopy without mappings copies by
            // position: bid first, then the team GUID.
            DataColumn workingCol = table.Columns.Add("bid", typeof(Guid));
            workingCol.AllowDBNull = false;
            workingCol.Unique = false;

            workingCol = table.Columns.Add("teamguid", typeof(Guid));
            workingCol.AllowDBNull = false;
            workingCol.Unique = false;

            // Item1 is the binder GUID and Item2 the team GUID; an empty list makes the later
            // UPDATE match nothing.
            foreach (var binder in request.BinderTeams)
            {
                var newRow = table.NewRow();
                newRow["bid"] = binder.Item1.ToString();
                newRow["teamguid"] = binder.Item2.ToString();
                table.Rows.Add(newRow);
            }

            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection))
            {
                bulkCopy.DestinationTableName = "#binder_team_to_unassign";
                bulkCopy.WriteToServer(table);
            }

        }

        private void UpdateDatabase(SqlConnection connection)
        {
            // One timestamp is taken for the whole update. The OR keeps the other flag bits, so
            // dbflag 0 becomes 1 and 64 becomes 65, while a row already at 1 only gets a newer
            // lastchangeddate. The temp table is dropped in the same batch.
            using (SqlCommand sqlCommand = new SqlCommand(
                     "\r\n"
                    + "DECLARE @lastchangeddate DATETIME\r\n"
                    + "SET @lastchangeddate = GETUTCDATE()\r\n"
                    + "\r\n"
                    + "UPDATE Binder_Team\r\n"
                    + "SET \r\n"
                    + "    dbflag = dbflag | 0x1,\r\n"
                    + "    lastchangeddate = @lastchangeddate\r\n"
                    + "FROM Binder_Team\r\n"
                    + "INNER JOIN #binder_team_to_unassign bttu\r\n"
                    + "    ON (Binder_Team.bid      = bttu.bid \r\n"
                    + "    AND Binder_Team.teamguid = bttu.teamGuid)\r\n"
                    + "\r\n"
                    + "DROP TABLE #binder_team_to_unassign"
                    , connection))
            {
                sqlCommand.ExecuteNonQuery();
            }
        }
    }
}
