/*
 * Loads a KnowledgeCoachDataModel either by file room and binder keys or directly by a
 * KnowledgeCoachBinderGuid.
 */
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface IKnowledgeCoachDataQueries
{
    KnowledgeCoachDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
    KnowledgeCoachDataModel Get(KnowledgeCoachBinderGuid kcBinderGuid);
}
