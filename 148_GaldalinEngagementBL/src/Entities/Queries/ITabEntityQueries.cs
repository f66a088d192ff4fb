/*
 * Query contract for a tab: loads its data model by file room, binder and tab guids, and lists its
 * notes.
 */
using Galdalin.Engagement.Data.DataModels.WmBin;
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public interface ITabEntityQueries
    {
        TabDataModel GetDataModel(FileRoomGuid frGuid, BinderGuid binderGuid, TabGuid tabGuid);
        List<ITabNoteEntity> GetNotes(ITabEntity tab);
    }
}
