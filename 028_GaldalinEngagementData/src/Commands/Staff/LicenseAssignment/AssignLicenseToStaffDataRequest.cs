/*
 * Request data holding a list of pairs, each pairing one license identifier with one staff
 * identifier.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Staff.LicenseAssignment {
	public class AssignLicenseToStaffDataRequest {
		public List<(LicenseGuid, StaffGuid)> Licenses { get; set; }
	}
}
