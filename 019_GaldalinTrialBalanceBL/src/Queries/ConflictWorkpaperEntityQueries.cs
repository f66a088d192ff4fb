/*
 * Serves workpaper entities built from a binder's conflict data, pairing each data model from the
 * conflict data queries with its binder through the entity factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Data.Queries.WmBin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Queries
{
    [UsedImplicitly]
    public class ConflictWorkpaperEntityQueries : IConflictWorkpaperEntityQueries
    {
        private readonly IEntityFactory _entityFactory;
        private readonly IConflictWorkpaperDataQueries _dataQueries;
        private readonly IWorkpaperEntityQueries _workpaperEntityQueries;

        public ConflictWorkpaperEntityQueries(IEntityFactory entityFactory, IConflictWorkpaperDataQueries dataQueries,
            IWorkpaperEntityQueries workpaperEntityQueries)
        {
            _entityFactory = entityFactory;
            _dataQueries = dataQueries;
            _workpaperEntityQueries = workpaperEntityQueries;
        }

        public IWorkpaperEntity GetWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid)
        {
            // Builds the workpaper from the binder and GUID alone; the conflict data queries are
            // not consulted here.
            return _entityFactory.CreateWorkpaper(binder, workpaperGuid);
        }

        public ConflictWorkpaperDataModels GetDataModel(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid guid)
        {
            var dataModel = _dataQueries.Get(fileRoomGuid, binderGuid, guid);

            // A missing row is reported as ArgumentOutOfRangeException, so callers never receive
            // null.
            if (dataModel == null) throw new ArgumentOutOfRangeException();

            return dataModel;
        }

        public List<IWorkpaperEntity> GetAll(BinderEntity binderEntity)
        {
            // Rows are scoped by the binder's local file room GUID and binder GUID, and the
            // explicit type arguments make each conflict workpaper be collected as
            // IWorkpaperEntity.
            return _dataQueries.GetAll(binderEntity.LocalFileRoom.LocalFileRoomGuid, binderEntity.BinderGuid)
                               .Select<ConflictWorkpaperDataModels, IWorkpaperEntity>(dataModel => _entityFactory.CreateConflictWorkpaper(binderEntity, dataModel))
                               .ToList();
        }
    }
}
