/*
 * Starts a trial balance roll forward for each prior-period trial balance workpaper that already
 * exists in the roll-forward binder under the same workpaper id.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Features.TrialBalance;
using System;
using System.Linq;

namespace Galdalin.Engagement.API.Binder.RollForward
{
    internal class RollForwardTrialBalances
    {
        public void RollForward(RollForwardBinderRequestDto request)
        {
            using (IContext context = Context.Instance)
            {
                var binder = context.GetBinder(request.FileRoomId, request.RollForwardBinderId);
                foreach (var ppTrialBalanceWorkpaper in context.GetBinder(request.FileRoomId, request.PriorPeriodBinderId).Workpapers
                    .Where(w => WorkpaperTypeHelper.IsTrialBalance(w.WorkpaperType)))
                {
                    // The match depends on the roll-forward binder already holding a copy of the
                    // workpaper under its prior-period id; a trial balance with no such copy is
                    // skipped without error.
                    var workpaper = binder.Workpapers.FirstOrDefault(w => w.WorkpaperGuid == ppTrialBalanceWorkpaper.WorkpaperGuid);
                    if (workpaper != null)
                    {
                        // Each request carries a newly generated id for the target trial balance
                        // and passes on the caller's choice about writing up balances to the
                        // beginning.
                        var command = new RollforwardTrialBalanceRequest
                        {
                            FileRoomGuid = request.FileRoomId,
                            SourceBinderGuid = request.PriorPeriodBinderId,
                            TargetBinderGuid = request.RollForwardBinderId,
                            WorkpaperGuid = workpaper.WorkpaperGuid,
                            SourceTrialBalanceGuid = ppTrialBalanceWorkpaper.TrialBalanceId,
                            TargetTrialBalanceGuid = Guid.NewGuid(),
                            WriteupBalanceToRollToBeginning = request.WriteupBalanceToRollToBeginning
                        };
                        context.RequestSink.Handle(command);
                    }
                }

            }
        }
    }
}
