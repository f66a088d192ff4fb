/*
 * Reads Binder_Staff_AltRightsGroup models keyed by a (binder, staff) pair, either for one binder
 * or through text filters.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBinderStaffAlternateRightsGroupDataQueries : IDataQueries<(BinderGuid bid, StaffGuid staffguid), Binder_Staff_AltRightsGroupDataModel>
    {

        List<Binder_Staff_AltRightsGroupDataModel> GetAll(BinderGuid binderGuid);
        /// <summary>
        /// Filters on the staff member's first and last name plus binder and client name and id;
        /// the next overload replaces the staff names with a team name.
        /// </summary>
        List<Binder_Staff_AltRightsGroupDataModel> GetAll(string firstNameFilter, string lastNameFilter, string binderNameFilter, string binderIdFilter, string clientNameFilter, string clientIdFilter);
        List<Binder_Staff_AltRightsGroupDataModel> GetAll(string teamNameFilter, string binderNameFilter, string binderIdFilter, string clientNameFilter, string clientIdFilter);
    }
}
