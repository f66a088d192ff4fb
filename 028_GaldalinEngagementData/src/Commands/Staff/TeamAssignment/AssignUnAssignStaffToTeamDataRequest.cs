/*
 * Request data naming one team, a list of staff members and one flag; the handler turns that flag
 * into the Flag value of every row.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Staff.TeamAssignment {
	public class AssignUnAssignStaffToTeamDataRequest {
		public TeamGuid TeamId { get; set; }
		public List<StaffGuid> StaffIds { get; set; }
		public bool IsAssigned { get; set; }
	}
}
