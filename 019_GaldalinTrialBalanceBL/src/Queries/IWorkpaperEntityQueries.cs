/*
 * Reads workpaper details and finds workpapers in a binder; preparer, reviewer and their dates
 * come back as strings, not typed values.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Data.DataModels.WmBin;
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Queries
{
    public interface IWorkpaperEntityQueries
    {
        string GetPreparer(IWorkpaperEntity workpaper);

        string GetPreparedDate(IWorkpaperEntity workpaper);

        string GetReviewer(IWorkpaperEntity workpaper);

        string GetReviewedDate(IWorkpaperEntity workpaper);

        /// <summary>
        /// Produces a name that is unique within the given binder, based on sName.
        /// </summary>
        string GetUniqueName(BinderGuid binderGuid, string sName);

        IWorkpaperEntity GetWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid);

        TrialBalanceDataModel GetDataModel(TrialBalanceGuid trialBalanceGuid);

        List<IWorkpaperEntity> GetAll(BinderEntity binderEntity);

        /// <summary>
        /// Needs the file room, binder and workpaper guids together to locate one workpaper's data
        /// models.
        /// </summary>
        WorkpaperDataModels GetDataModel(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid guid);
    }
}
