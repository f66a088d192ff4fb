/*
 * Returns the TabNoteDataModel list for one tab, located by file room, binder and tab keys.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface ITabNoteDataQueries
{
    List<TabNoteDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, TabGuid tabGuid);
}
