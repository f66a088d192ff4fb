/*
 * Reads knowledge-coach binder workpaper records from the data layer and wraps each one in an
 * entity through the shared entity factory. The list method fetches every record of one binder and
 * maps each of them. The single method fetches one record by workpaper and binder and wraps it the
 * same way.
 */
using Galdalin.CommonLibrary;
using Galdalin.Engagement.Data.DataModels.KCBin;
using Galdalin.Engagement.Data.Queries.KCBin;
using Galdalin.Engagement.Services.Configuration.Client;
using Galdalin.Engagement.BL.Features.KnowledgeCoach;
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Services.Logging.Aspects.LoggingAspect;

namespace Galdalin.Engagement.BL.Entities.Queries.KCBin.Impl
{
    public class BinderData_WorkpaperEntityQueries : IBinderData_WorkpaperEntityQueries
    {
        private readonly IBinderData_WorkpaperDataQueries _binderdataWPDataQueries;
        private readonly IEntityFactory _entityFactory;
        public BinderData_WorkpaperEntityQueries(
        IBinderData_WorkpaperDataQueries dataQueries,
        IEntityFactory entityFactory)
        {
            _binderdataWPDataQueries = dataQueries;
            _entityFactory = entityFactory;
        }

        /// <summary>
        /// Get all KCWorkpapers by binderGuid
        /// </summary>
        public List<IBinderData_WorkpaperEntity> GetAllKCWorkpapers(Guid kcBinderGuid)
        {
            // ToList runs the mapping at once, so the factory is called for every record before
            // this method returns and the caller gets a new list; a binder with no records yields
            // an empty list.
            return _binderdataWPDataQueries.GetAll(kcBinderGuid).Select(d => _entityFactory.CreateBinderData_WorkpaperEntity(d)).ToList();
        }

        /// <summary>
        /// Get kCWorkpaper by workpaperGuid and binderGuid
        /// </summary>
        public IBinderData_WorkpaperEntity GetKCWorkpaper(Guid kcWorkpaperGuid, Guid kcBinderGuid)
        {
            // The workpaper GUID comes first and the binder GUID second, matching the parameter
            // order of the data query.
            KCBinderData_WorkpaperDataModel kcBinder_WorkpaperDataModel = _binderdataWPDataQueries.Get(kcWorkpaperGuid, kcBinderGuid);
            return _entityFactory.CreateBinderData_WorkpaperEntity(kcBinder_WorkpaperDataModel);
        }
    }
}
