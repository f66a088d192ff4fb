/*
 * Plain property bag naming a file room, the prior-period binder to copy from and the roll-forward
 * binder to fill.
 */
using Galdalin.Engagement.Infrastructure.Guids;
namespace Galdalin.Engagement.BL.Features.KnowledgeCoach
{
    public class RollForwardKnowledgeCoachBinderRequest
    {
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid PriorPeriodBinderGuid { get; set; }
        public BinderGuid RollForwardBinderGuid { get; set; }
    }
}
