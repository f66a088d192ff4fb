/*
 * Lists the note-to entities that belong to a workpaper note.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public interface IWorkpaperNoteEntityQueries
    {
        List<IWorkpaperNoteToEntity> GetNotesTo(IWorkpaperNoteEntity note);
    }
}
