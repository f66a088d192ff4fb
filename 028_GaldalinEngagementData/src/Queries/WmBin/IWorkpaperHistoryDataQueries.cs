/*
 * Reads DocHistDataModel rows for one workpaper by file room, binder and workpaper keys; Get
 * returns a single row, and GetAll returns the list.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface IWorkpaperHistoryDataQueries
{
    DocHistDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
    List<DocHistDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
}
