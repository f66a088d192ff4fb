/*
 * Loads one TrialBalanceDataModel for a workpaper located by file room, binder and workpaper keys.
 */
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface ITrialBalanceDataQueries
{
    TrialBalanceDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
}
