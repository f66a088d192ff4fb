/*
 * Declares reads of conflict workpapers within one binder of a file room: either all of them, or
 * one chosen by workpaper guid.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.WmBin
{
    public interface IConflictWorkpaperDataQueries
    {
        List<ConflictWorkpaperDataModels> GetAll(FileRoomGuid lfrGuid, BinderGuid binderGuid);
        ConflictWorkpaperDataModels Get(FileRoomGuid lfrGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
    }
}
