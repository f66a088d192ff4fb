/*
 * Returns the DocSignOffDataModel list for one workpaper, located by file room, binder and
 * workpaper keys.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface IWorkpaperSignOffDataQueries
{
    List<DocSignOffDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
}
