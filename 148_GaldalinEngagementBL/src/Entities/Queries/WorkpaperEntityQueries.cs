/*
 * Loads a workpaper's data model and its history, notes and sign-offs, each from its own
 * data-query source. The three child lookups address the workpaper by the file room, binder and
 * workpaper GUIDs read from the entity passed in. Each record is then handed to the factory
 * together with that same parent entity, so every child entity is tied to the workpaper it was
 * queried for.
 */
namespace Galdalin.Engagement.BL.Entities.Queries
{
    using System.Collections.Generic;
    using System.Linq;
    using Galdalin.Engagement.Data.Queries.WmBin;
    using Galdalin.Engagement.Data.DataModels;
    using Galdalin.Engagement.Infrastructure.Guids;
    using Galdalin.Engagement.Services.Logging.Aspects.LoggingAspect;

    public class WorkpaperEntityQueries : IWorkpaperEntityQueries
    {
        private readonly IWorkpaperDataQueries _dataQueries;

        private readonly IWorkpaperHistoryDataQueries _workpaperHistoryDataQueries;

        private readonly IWorkpaperNoteDataQueries _workpaperNoteDataQueries;

        private readonly IWorkpaperSignOffDataQueries _workpaperSignOffDataQueries;

        private readonly IEntityFactory _entityFactory;

        public WorkpaperEntityQueries(
            IWorkpaperDataQueries dataQueries,
            IWorkpaperHistoryDataQueries workpaperHistoryDataQueries,
            IWorkpaperNoteDataQueries workpaperNoteDataQueries,
            IWorkpaperSignOffDataQueries workpaperSignOffDataQueries,
            IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _workpaperHistoryDataQueries = workpaperHistoryDataQueries;
            _workpaperNoteDataQueries = workpaperNoteDataQueries;
            _workpaperSignOffDataQueries = workpaperSignOffDataQueries;
            _entityFactory = entityFactory;
        }

        /// <summary>
        /// The parameters run file room, binder, workpaper, the same order the child lookups use
        /// when they read these GUIDs from an entity.
        /// </summary>
        public WorkpaperDataModels GetDataModel(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid guid)
        {
            return _dataQueries.Get(fileRoomGuid, binderGuid, guid);
        }

        public List<IWorkpaperHistoryEntity> GetHistory(IWorkpaperEntity workpaper)
        {
            // Reads workpaper.Binder.FileRoom, so the workpaper, its Binder and its FileRoom must
            // all be non-null, or a NullReferenceException is thrown before any query runs.
            return
                _workpaperHistoryDataQueries.GetAll(
                    workpaper.Binder.FileRoom.FileRoomGuid, workpaper.Binder.BinderGuid, workpaper.WorkpaperGuid)
                    .Select(dm => _entityFactory.CreateWorkpaperHistory(workpaper, dm)).ToList();
        }

        public List<IWorkpaperNoteEntity> GetNotes(IWorkpaperEntity workpaper)
        {
            return
                _workpaperNoteDataQueries.GetAll(
                    workpaper.Binder.FileRoom.FileRoomGuid, workpaper.Binder.BinderGuid, workpaper.WorkpaperGuid)
                    .Select(dm => _entityFactory.CreateWorkpaperNote(workpaper, dm)).ToList();
        }

        /// <summary>
        /// Works the same way as GetHistory and GetNotes; only the data source and the factory
        /// method differ.
        /// </summary>
        public List<IWorkpaperSignOffEntity> GetSignoffs(IWorkpaperEntity workpaper)
        {
            return
                _workpaperSignOffDataQueries.GetAll(
                    workpaper.Binder.FileRoom.FileRoomGuid, workpaper.Binder.BinderGuid, workpaper.WorkpaperGuid)
                    .Select(dm => _entityFactory.CreateWorkpaperSignOff(workpaper, dm)).ToList();
        }
    }
}
