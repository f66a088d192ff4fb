/*
 * Lists Binder_Staff_SignOff models for a binder and a staff member, with the staff member given
 * as a plain Guid rather than a StaffGuid.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBinder_Staff_SignOffDataQueries
    {
        List<Binder_Staff_SignOffDataModel> GetAll(BinderGuid bid, Guid staffGuid);
    }
}
