/*
 * Maps a binder and file room pair to a Knowledge Coach binder guid, which is kept as a plain
 * Guid.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IKnowledgeCoachEntity
    {
        BinderGuid BinderGuid { get; }

        FileRoomGuid FileRoomGuid { get; }

        Guid KCBinderGUID { get; }
    }
}
