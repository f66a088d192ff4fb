/*
 * Runs the tickmark definition orchestrator through its state manager and copies its Changed flag
 * into changed. Resetting changed first leaves it false if the run throws.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.UI.MVP.TickmarkDefinition;

namespace Galdalin.TrialBalance.Commands.WM
{
   public static class TickmarkDefinitionCommand
   {
      public static void Invoke(ICommandContext commandContext, ref bool changed)
      {
         changed = false;

         var orchestrator = new TickmarkDefinitionOrchestrator(commandContext);
         orchestrator.RunWithStateMgr(false);

         changed = orchestrator.Changed;
      }
   }
}
