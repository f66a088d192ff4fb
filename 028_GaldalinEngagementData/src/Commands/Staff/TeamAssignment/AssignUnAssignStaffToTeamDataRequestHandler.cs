/*
 * Changes one team's staff membership in three steps on one admin connection: it creates a session
 * temp table, bulk-copies one row per staff identifier into it, then merges it into Staff_Team and
 * drops it. The steps must run in this order on the same connection, because a #-prefixed temp
 * table is visible only to the session that created it. Existing Staff_Team pairs get the batch's
 * flag in dbflag, and missing pairs are inserted only when the batch flag is 0.
 */
using System.Data.SqlClient;
using System;
using System.Data;
using System.Data.Common;

namespace Galdalin.Engagement.Data.Commands.Staff.TeamAssignment {
	public class AssignUnAssignStaffToTeamDataRequestHandler : Galdalin.CommonLibrary.Infrastructure.Requests.IRequestHandler<AssignUnAssignStaffToTeamDataRequest> {
		private readonly Func<ISqlDataContext> _dataContextFactory;

		public AssignUnAssignStaffToTeamDataRequestHandler(Func<ISqlDataContext> dataContextFactory) {
			this._dataContextFactory = dataContextFactory;
		}

		/// <summary>
		/// Untyped entry point; 'as' turns a request of any other type into null before it reaches
		/// the typed overload.
		/// </summary>
		public Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult Handle(object request) => this.Handle(request as AssignUnAssignStaffToTeamDataRequest);

		public Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult Handle(Galdalin.Engagement.Data.Commands.Staff.TeamAssignment.AssignUnAssignStaffToTeamDataRequest request) {
			using(ISqlDataContext dbContext = this._dataContextFactory())
			{
				var connection = dbContext.GetAdminConnection();
				// A missing connection fails here, before any table is created.
				if(connection == null) throw new System.InvalidOperationException("unable to acquire db connection");
				this.CreateTempTable(connection);
				this.PopulateTempTable(connection, request);
				this.UpdateDatabase(connection);

				return Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult.Completed;
			}
		}
		/// <summary>
		/// Any leftover table is dropped first, so the CREATE still succeeds when an earlier call
		/// on the same session stopped before the final DROP.
		/// </summary>
		private void CreateTempTable(SqlConnection connection) {
			string script =
			@"
IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#team_staff_to_assignunassign'))
BEGIN
    DROP TABLE #team_staff_to_assignunassign
END

CREATE TABLE #team_staff_to_assignunassign (TeamGuid UNIQUEIDENTIFIER NOT NULL,StaffGuid UNIQUEIDENTIFIER NOT NULL,Flag SMALLINT)";

			using(SqlCommand cmd = new SqlCommand(script, connection)) {
				cmd.ExecuteNonQuery();
			}

		}
		private void PopulateTempTable(SqlConnection connection, AssignUnAssignStaffToTeamDataRequest request) {
			var queryDataTable = new System.Data.DataTable();
			var columnCompanyIdField = queryDataTable.Columns.Add("TeamGuid", typeof(Guid));
			columnCompanyIdField.AllowDBNull = false;
			columnCompanyIdField.Unique = false;
			var columnTitle = queryDataTable.Columns.Add("StaffGuid", typeof(Guid));
			columnTitle.AllowDBNull = false;
			columnTitle.Unique = false;
			var columnAttributeData = queryDataTable.Columns.Add("Flag", typeof(int));
			columnAttributeData.AllowDBNull = false;
			columnAttributeData.Unique = false;
			// An empty StaffIds list gives zero rows, so the later UPDATE and INSERT change
			// nothing.
			foreach(var i in request.StaffIds) {
				var row = queryDataTable.NewRow();
				row["TeamGuid"] = request.TeamId.Guid;
				row["StaffGuid"] = i.Guid;
				// Assigning (IsAssigned true) gives Flag 0, and unassigning gives Flag 1. Every
				// row in one request shares the same value.
				row["Flag"] = request.IsAssigned ==false ? 1 : 0;
				queryDataTable.Rows.Add(row);
			}
			// SqlBulkCopy maps columns by position by default, so the DataTable column order has
			// to match the CREATE TABLE order: TeamGuid, StaffGuid, Flag.
			using(var sqlBulkCopy = new SqlBulkCopy(connection)) {
				sqlBulkCopy.DestinationTableName = "#team_staff_to_assignunassign";
				sqlBulkCopy.WriteToServer(queryDataTable);
			}

		}

		/// <summary>
		/// Both statements share one timestamp. The UPDATE runs first and writes the flag to pairs
		/// that already exist; for example, an unassign sets dbflag to 1. Because the batch holds a
		/// single flag, the INSERT runs only for an assign, and the left join with IS NULL limits
		/// it to pairs that have no Staff_Team row yet.
		/// </summary>
		private void UpdateDatabase(SqlConnection connection) {
			string script = @"
DECLARE @lastchangeddate DATETIME

SET @lastchangeddate = GETUTCDATE()

UPDATE Staff_Team
SET 
dbflag = tsua.Flag,
    lastchangeddate = @lastchangeddate
FROM Staff_Team
INNER JOIN #team_staff_to_assignunassign tsua
 ON (Staff_Team.teamguid       = tsua.TeamGuid 
    AND Staff_Team.StaffGuid = tsua.StaffGuid)

IF EXISTS (SELECT * from #team_staff_to_assignunassign where Flag =0)
BEGIN
INSERT INTO Staff_Team(teamguid, StaffGuid, lastchangeddate, dbflag)
SELECT tsua.TeamGuid,
    tsua.StaffGuid,
@lastchangeddate, 
tsua.Flag
FROM #team_staff_to_assignunassign tsua
LEFT OUTER JOIN Staff_Team
     ON (tsua.TeamGuid       = Staff_Team.teamguid 
    AND tsua.StaffGuid = Staff_Team.StaffGuid)
WHERE Staff_Team.teamguid IS NULL;
END
DROP TABLE #team_staff_to_assignunassign";

			using(SqlCommand cmd = new SqlCommand(script, connection)) {
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();
			}
		}
	}
}
