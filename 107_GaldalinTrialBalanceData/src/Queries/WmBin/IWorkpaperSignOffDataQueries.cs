/*
 * Declares a read of all sign-off records for one workpaper, addressed by its file room, binder
 * and workpaper guids.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.WmBin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.WmBin
{
    public interface IWorkpaperSignOffDataQueries
    {
        List<DocSignOffDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
    }
}
