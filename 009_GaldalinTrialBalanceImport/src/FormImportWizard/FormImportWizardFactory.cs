/*
 * Lets callers outside the assembly create the internal import wizard, which they receive only
 * through its IFormImportWizard interface.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    public class FormImportWizardFactory
    {
        /// <summary>
        /// Hands all three arguments unchanged to the wizard constructor.
        /// </summary>
        public static IFormImportWizard Create(
            ICommandContext commandContext,
            ImportSourceType initialImportSourceType,
            DelegateImportRoundingAccount runImportRoundingAccountOrchestrator)
        {
            return new FormImportWizard(commandContext, initialImportSourceType, runImportRoundingAccountOrchestrator);
        }
    }
}
