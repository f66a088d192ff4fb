/*
 * Reads a tab's data model and a tab's notes from the bin data layer. A tab is addressed by the
 * file room, binder and tab guids together. GetNotes takes those three guids from the tab entity's
 * navigation chain and maps each note row through CreateTabNote, with no flag filtering.
 */
using System.Collections.Generic;
using System.Linq;

using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public class TabEntityQueries : ITabEntityQueries
    {
        private readonly IEntityFactory _entityFactory;
        private readonly ITabDataQueries _tabDataQueries;
        private readonly ITabNoteDataQueries _tabNoteDataQueries;

        public TabEntityQueries(ITabDataQueries tabDataQueries, ITabNoteDataQueries tabNoteDataQueries,
            IEntityFactory entityFactory)
        {
            _entityFactory = entityFactory;
            _tabNoteDataQueries = tabNoteDataQueries;
            _tabDataQueries = tabDataQueries;
        }

        #region ITabEntityQueries Members

        public TabDataModel GetDataModel(FileRoomGuid frGuid, BinderGuid binderGuid, TabGuid tabGuid)
        {
            return _tabDataQueries.Get(frGuid, binderGuid, tabGuid);
        }


        public List<ITabNoteEntity> GetNotes(ITabEntity tab)
        {
            // tab, tab.Binder and Binder.FileRoom must all be non-null. A null anywhere in that
            // chain throws a NullReferenceException before any query runs.
            return _tabNoteDataQueries.GetAll(tab.Binder.FileRoom.FileRoomGuid, tab.Binder.BinderGuid, tab.TabGuid)
                .Select(dm => _entityFactory.CreateTabNote(dm)).ToList();
        }

        #endregion
    }
}
