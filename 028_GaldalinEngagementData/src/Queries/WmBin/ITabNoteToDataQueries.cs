/*
 * Returns TabNoteToDataModel rows for one tab note, located by file room, binder and tab note
 * keys.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface ITabNoteToDataQueries
{
    List<TabNoteToDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, TabNoteGuid tabNoteGuid);
}
