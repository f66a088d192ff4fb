/*
 * Opens the rounding account dialog modally and passes the duplicate check into it. On OK it hands
 * the account number and description to the caller's handler and returns that handler's result.
 * Any other dialog result returns false without calling the handler.
 */
using Galdalin.TrialBalance.BL;
using System;

namespace Galdalin.TrialBalance.UI.MVP.Import
{
    public class ImportRoundingAccountOrchestrator
    {
        private readonly ICommandContext _commandContext;

        public ImportRoundingAccountOrchestrator(ICommandContext commandContext)
        {
            {
                _commandContext = commandContext;
            }
        }

        public bool Run(Func<string, bool> isDuplicate, Func<string, string, bool> handleNewRoundingAccount)
        {
            {
                var newRoundingAccountView = new ImportRoundingAccountView(isDuplicate);
                if (newRoundingAccountView.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return handleNewRoundingAccount(newRoundingAccountView.AccountNumber, newRoundingAccountView.Description);
                }
                return false;
            }

        }
    }
}
