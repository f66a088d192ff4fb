/*
 * Reads the LastSyncDateDataModel for a binder, keyed by the file room and binder pair that Get
 * also takes as two separate parameters.
 */
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface IBinderLastSyncDateDataQueries: IDataQueries<(FileRoomGuid fileRoomGuid, BinderGuid binderGuid), LastSyncDateDataModel>
{
    LastSyncDateDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
}
