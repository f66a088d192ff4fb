/*
 * Reads tabs keyed by file room, binder and tab; GetAll lists a binder's tabs from the first two
 * keys, and Get loads one tab with all three.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface ITabDataQueries: IDataQueries<(FileRoomGuid fileRoomGuid, BinderGuid binderGuid,TabGuid tabGuid), TabDataModel>
{
    List<TabDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
    TabDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, TabGuid tabGuid);
}
