/*
 * Workpaper queries: GetDataModel finds a workpaper by file room, binder and workpaper guids; the
 * list methods take a loaded workpaper entity and return its history, notes or sign-offs.
 */
using Galdalin.Engagement.Data.DataModels;
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public interface IWorkpaperEntityQueries
    {
        WorkpaperDataModels GetDataModel(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid guid);
        List<IWorkpaperHistoryEntity> GetHistory(IWorkpaperEntity workpaper);
        List<IWorkpaperNoteEntity> GetNotes(IWorkpaperEntity workpaper);
        List<IWorkpaperSignOffEntity> GetSignoffs(IWorkpaperEntity workpaper);
    }
}
