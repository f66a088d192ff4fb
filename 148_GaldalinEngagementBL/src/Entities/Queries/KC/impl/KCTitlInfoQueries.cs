/*
 * Passes knowledge-coach title lookups for a title version straight through to the data-query
 * layer and returns the results unchanged, without turning them into entities.
 */
using Galdalin.Engagement.Data.Queries.KCAdmin;
using Galdalin.Engagement.Data.DataModels.KCAdmin;
using System;
using Galdalin.Engagement.Services.Logging.Aspects.LoggingAspect;

namespace Galdalin.Engagement.BL.Entities.Queries.KC.impl
{
    public class KCTitlInfoQueries : IKCTitleInfoQueries
    {
        /// <summary>
        /// Data-layer source for both lookups; each public method is a one-line call to it with the
        /// same title version ID.
        /// </summary>
        private readonly IKCTitleDataQueries _kcTitleInfoDataQueries;
        private readonly IEntityFactory _entityFactory;
        public KCTitlInfoQueries(
            IKCTitleDataQueries dataQueries,
            IEntityFactory entityFactory)
        {
            _kcTitleInfoDataQueries = dataQueries;
            _entityFactory = entityFactory;
        }

        /// <summary>
        /// Get KCTitle Data Model
        /// </summary>
        public KCTitleDataModel GetCurrentKCTitle(Guid titleVersionID)
        {
            return _kcTitleInfoDataQueries.GetCurrentKCTitle(titleVersionID);
        }

        /// <summary>
        /// Get next year KCTitle Data Model
        /// </summary>
        public string GetNextYearKCTile(Guid titleVersionID)
        {
            // The result is a string rather than a data model, and it is returned exactly as the
            // data layer produces it.
            return _kcTitleInfoDataQueries.GetNextYearKCTile(titleVersionID);
        }
    }
}
