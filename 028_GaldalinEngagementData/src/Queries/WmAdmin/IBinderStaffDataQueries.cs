/*
 * Reads Binder_Staff_Assigned models keyed by a (binder, staff) pair: for one binder, for a list
 * of binders, or through text filters.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBinderStaffDataQueries : IDataQueries<(BinderGuid BinderGuid, StaffGuid StaffGuid), Binder_Staff_AssignedDataModel>
    {
        List<Binder_Staff_AssignedDataModel> GetAll(BinderGuid binderGuid);
        /// <summary>
        /// Filters on staff first and last name plus binder and client name and id; the overload
        /// after it uses a team name instead of staff names.
        /// </summary>
        List<Binder_Staff_AssignedDataModel> GetAll(string firstNameFilter, string lastNameFilter, string binderNameFilter, string binderIdFilter, string clientNameFilter, string clientIdFilter);
        List<Binder_Staff_AssignedDataModel> GetAll(string teamNameFilter, string binderNameFilter, string binderIdFilter, string clientNameFilter, string clientIdFilter);
        /// <summary>
        /// Takes several binders at once, the same argument type as IDataContext's
        /// EagerLoadBinderStaff overload.
        /// </summary>
        List<Binder_Staff_AssignedDataModel> GetAll(List<BinderGuid> binderGuids);
    }
}
