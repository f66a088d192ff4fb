/*
 * Lists BinderDeleted models for one binder, addressed by file room guid and binder guid as two
 * arguments rather than a composite key.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBinderDeletedDataQueries
    {
        List<BinderDeletedDataModel> GetAll(FileRoomGuid lfrguid, BinderGuid bid);
    }
}
