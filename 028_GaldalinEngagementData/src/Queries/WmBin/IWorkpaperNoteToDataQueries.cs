/*
 * Returns NoteToDataModel lists for a binder by file room and binder keys, or for one note by
 * adding a WorkpaperNoteGuid.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface IWorkpaperNoteToDataQueries
{
    List<NoteToDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
    List<NoteToDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperNoteGuid noteGuid);
}
