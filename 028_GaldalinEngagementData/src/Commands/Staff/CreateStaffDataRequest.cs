/*
 * Bundles a staff data model with its address, phone and rights-group data models into one request
 * object, holding only settable properties and no behavior.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Commands.Staff
{
    public class CreateStaffDataRequest {
        public StaffDataModel DataModel { get; set; }
        public StaffAddressDataModel AddressDataModel { get; set; }
        public StaffPhoneDataModel PhoneDataModel { get; set; }
        public Staff_RightsGroupDataModel StaffRRightsGroupDataModel { get; set; }
    }
}
