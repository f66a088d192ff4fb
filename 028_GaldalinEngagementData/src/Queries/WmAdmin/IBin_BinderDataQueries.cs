/*
 * Lists the Bin_Binder models for one binder, located by its lfrGuid together with its binder
 * guid.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBin_BinderDataQueries
    {
        List<Bin_BinderDataModel> GetAll(FileRoomGuid lfrGuid, BinderGuid binderGuid);
    }
}
