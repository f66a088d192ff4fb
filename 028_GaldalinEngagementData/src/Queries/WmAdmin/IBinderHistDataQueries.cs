/*
 * Lists BinderHist models for one binder identified by file room guid and binder guid; the second
 * overload also takes a binderHistGuid.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBinderHistDataQueries
    {
        List<BinderHistDataModel> GetAll(FileRoomGuid lfrguid, BinderGuid bid);

        List<BinderHistDataModel> GetAll(FileRoomGuid lfrguid, BinderGuid bid, Guid binderHistGuid);
    }
}
