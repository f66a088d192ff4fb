/*
 * Shows the import wizard dialog built by FormImportWizardFactory and returns the guid of the
 * trial balance it imported. If the dialog closes with any result other than OK, it returns an
 * empty guid. The wizard gets a callback that opens the rounding account dialog through
 * ImportRoundingAccountOrchestrator, using the same command context.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Import.FormImportWizard;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.Import
{
    public class ImportConversionWizardOrchestrator
    {
        private readonly ICommandContext _commandContext;
        private readonly ImportSourceType _initialImportSource;

        public ImportConversionWizardOrchestrator(ICommandContext commandContext, ImportSourceType initialImportSource)
        {
            {
                _commandContext = commandContext;
                _initialImportSource = initialImportSource;
            }
        }

        public WorkpaperGuid Run()
        {
            {
                WorkpaperGuid returnValue = default(WorkpaperGuid);
                IFormImportWizard form;
                using (form = FormImportWizardFactory.Create(_commandContext, _initialImportSource, RunImportRoundingAccountOrchestrator))
                {
                    // TrialBalanceImported is read inside the using block, before the form is
                    // disposed; Cancel or any other non-OK result yields Guid.Empty cast to
                    // WorkpaperGuid.
                    returnValue = form.ShowDialog() == DialogResult.OK ? form.TrialBalanceImported : (WorkpaperGuid)Guid.Empty;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Handed to the factory as a delegate. Each call builds a new orchestrator and passes the
        /// caller's duplicate check and new-account handler through unchanged.
        /// </summary>
        private bool RunImportRoundingAccountOrchestrator(Func<string, bool> isDuplicate, Func<string, string, bool> handleNewRoundingAccount)
        {
            {
                var orch = new ImportRoundingAccountOrchestrator(_commandContext);

                return orch.Run(isDuplicate, handleNewRoundingAccount);
            }
        }
    }
}
