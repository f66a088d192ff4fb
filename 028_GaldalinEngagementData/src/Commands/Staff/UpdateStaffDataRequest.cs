/*
 * Request data for a staff update: the staff record, plus a phone record and a rights-group record
 * that the handler may skip.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Staff {
	public class UpdateStaffDataRequest {
		public StaffDataModel DataModel { get; set; }
		public StaffPhoneDataModel PhoneDataModel { get; set; }
		public Staff_RightsGroupDataModel StaffRRightsGroupDataModel { get; set; }
	}
}
