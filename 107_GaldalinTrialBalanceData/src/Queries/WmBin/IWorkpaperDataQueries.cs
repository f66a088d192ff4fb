/*
 * Declares workpaper reads scoped by file room and binder, for one workpaper or all of them. A
 * further Get overload takes a trial balance guid and returns the WmBin trial balance model.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Data.DataModels.WmBin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.WmBin
{
    public interface IWorkpaperDataQueries
    {
        WorkpaperDataModels Get(FileRoomGuid lfrGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        List<WorkpaperDataModels> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        Data.DataModels.WmBin.TrialBalanceDataModel Get(TrialBalanceGuid trialBalanceGuid);
    }
}
