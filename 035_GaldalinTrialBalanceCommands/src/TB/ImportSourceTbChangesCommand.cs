/*
 * Opens the source trial balance changes flow for an imported engagement. Within a
 * Context.Instance scope it builds the business and Office factories, wraps them in a UI factory
 * and runs its orchestrator through RunWithStateMgr.
 */
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure.ExceptionManagement;
using Galdalin.TrialBalance.UI.MVP.ImportEngagement;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.ImportEngagementTb;

namespace Galdalin.TrialBalance.Commands.TB
{
    public static class ImportSourceTbChangesCommand
    {
        public static void Invoke(ICommandContext commandContext)
        {
            using (var context = Context.Instance)
            {
                // One business factory instance is shared by the UI factory and the Office
                // factory.
                var blFactory = new ImportEngagementBLFactory(context.EntityQueryFactory);
                IImportEngagementUIFactory uiFactory = new ImportEngagementUIFactory
                    (blFactory,
                    new ImportEngagementBLOfficeFactory(blFactory));
                uiFactory.GetSourceChangesOrchestrator(commandContext).RunWithStateMgr();
            }
        }
    }
}
