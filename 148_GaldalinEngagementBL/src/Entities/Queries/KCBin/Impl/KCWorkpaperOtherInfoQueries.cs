/*
 * Fetches the extra information text for a knowledge-coach workpaper by passing the request to the
 * data layer.
 */
using Galdalin.Engagement.BL.Features.KnowledgeCoach;
using Galdalin.Engagement.Data.Queries.KCBin;
using System;
using Galdalin.Engagement.Services.Logging.Aspects.LoggingAspect;

namespace Galdalin.Engagement.BL.Entities.Queries.KCBin.Impl
{
    public class KCWorkpaperOtherInfoQueries : IKCWorkpaperOtherInfoQueries
    {
        private readonly IKCWorkpaperOtherInfoDataQueries _kcOtherInfoDataQueries;
        private readonly IEntityFactory _entityFactory;
        public KCWorkpaperOtherInfoQueries(
            IKCWorkpaperOtherInfoDataQueries dataQueries,
            IEntityFactory entityFactory)
        {
            _kcOtherInfoDataQueries = dataQueries;
            _entityFactory = entityFactory;
        }

        /// <summary>
        /// Both GUIDs are nullable and are forwarded as given, including null, so how a missing
        /// binder or workpaper is handled is left to the data query.
        /// </summary>
        public string GetKcWorkpaperOtherInfo(Guid? binderGuid, Guid? workPaperGuid)
        {
            return _kcOtherInfoDataQueries.GetKcWorkpaperOtherInfo(binderGuid, workPaperGuid);
        }
    }
}
