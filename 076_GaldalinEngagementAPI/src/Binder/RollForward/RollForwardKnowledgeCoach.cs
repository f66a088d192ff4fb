/*
 * Asks the business layer to roll knowledge coach content from the prior-period binder into the
 * roll-forward binder, but only when there is something to roll.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.KnowledgeCoach;
using System.Linq;

namespace Galdalin.Engagement.API.Binder.RollForward
{
    internal class RollForwardKnowledgeCoach
    {
        public void RollForward(RollForwardBinderRequestDto request)
        {
            using (IContext context = Context.Instance)
            {
                // The check passes when at least one prior-period workpaper is a knowledge coach
                // workpaper, is not set to be left out of roll forward, and is not in trash or
                // conflict; otherwise no request is sent.
                if (context.GetBinder(request.FileRoomId, request.PriorPeriodBinderId).Workpapers
                    .Any(wp => wp.WorkpaperType == Galdalin.Engagement.BL.Entities.Enums.WorkpaperType.KnowledgeCoach &&
                    wp.RollForward != Galdalin.Engagement.BL.Entities.Enums.RollForward.DoNotIncludeInRollForward &&
                    !wp.IsInTrashOrConflict))
                {
                    RollForwardKnowledgeCoachBinderRequest command = new RollForwardKnowledgeCoachBinderRequest()
                    {
                        FileRoomGuid = request.FileRoomId,
                        PriorPeriodBinderGuid = request.PriorPeriodBinderId,
                        RollForwardBinderGuid = request.RollForwardBinderId
                    };
                    context.RequestSink.Handle(command);
                }                    
            }
        }
    }
}
