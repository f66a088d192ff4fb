/*
 * Reads DocConflictDataModel rows for a binder: GetAll lists the rows under a file room and
 * binder, and Get picks out one row by adding a WorkpaperGuid.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface IConflictWorkpaperDataQueries
{
    List<DocConflictDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
    DocConflictDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
}
