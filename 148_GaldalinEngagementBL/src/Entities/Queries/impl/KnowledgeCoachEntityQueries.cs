/*
 * Fetches the knowledge-coach record for one binder in a file room and turns it into an entity
 * through the entity factory.
 */
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Services.Logging.Aspects.LoggingAspect;

namespace Galdalin.Engagement.BL.Entities.Queries.impl
{
    public class KnowledgeCoachEntityQueries : IKnowledgeCoachEntityQueries
    {
        private readonly IKnowledgeCoachDataQueries _knowledgeCoachDataQueries;

        private readonly IEntityFactory _entityFactory;

        public KnowledgeCoachEntityQueries(
            IKnowledgeCoachDataQueries knowledgeCoachDataQueries,
            IEntityFactory entityFactory)
        {
            _knowledgeCoachDataQueries = knowledgeCoachDataQueries;
            _entityFactory = entityFactory;
        }

        public IKnowledgeCoachEntity GetKnowledgeCoachEntity(BinderGuid binderId, FileRoomGuid fileRoomId)
        {
            // The method takes the binder first, but the data query takes the file room first, so
            // the arguments are swapped here; callers still pass the binder before the file room.
            var model = _knowledgeCoachDataQueries.Get(fileRoomId, binderId);
            return _entityFactory.CreateKnowledgeCoachEntity(model);
        }
    }
}
