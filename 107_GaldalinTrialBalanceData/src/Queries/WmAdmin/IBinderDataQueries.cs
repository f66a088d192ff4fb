/*
 * Declares binder reads keyed by file room: fetch one binder by its guid, or list every binder in
 * a file room.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
    public interface IBinderDataQueries
    {
        BinderDataModels Get(FileRoomGuid lfrGuid, BinderGuid id);
        List<BinderDataModels> GetAll(FileRoomGuid fileRoomGuid);
    }
}
