/*
 * Exposes two Boolean checks on the facade; each builds a command context, runs an engagement data
 * query through ApplicationEntryPoint.Invoke, and passes false as the second argument.
 */
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Facade
{
    public partial class ExcelVbaFacade
    {
        /// <exclude/>
        public bool IsWUTbInBinder()
        {
            // CreateCommandContext is called inside the lambda, so it runs only when Invoke
            // executes the delegate.
            return ApplicationEntryPoint.Invoke(
                () => EngagementDataQueryExcel.IsWUTbInBinder(CreateCommandContext()), false);
        }

        /// <exclude />
        public bool HasValidProjWBGuild()
        {
            // Follows the same Invoke pattern as IsWUTbInBinder, delegating to
            // HasValidBinderAndWorkpaperGuid.
            return ApplicationEntryPoint.Invoke(
                () => EngagementDataQueryExcel.HasValidBinderAndWorkpaperGuid(CreateCommandContext()), false);
        }
    }
}
