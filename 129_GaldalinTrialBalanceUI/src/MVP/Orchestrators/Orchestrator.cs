/*
 * Holds the command context passed to its protected constructor, so only derived orchestrators can
 * create one, and each reaches that context through the protected field.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.UI.MVP.Views;
using LanteLio.RefactoringTask;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    [DoAsDescribedAttribute("Transition to interfaces", Assigned = "Dana")]
    public class Orchestrator<TModel, TView, TPresenter>
    {
        protected ICommandContext _commandContext;

        protected Orchestrator(ICommandContext commandContext)
        {
            _commandContext = commandContext;
        }
    }
}
