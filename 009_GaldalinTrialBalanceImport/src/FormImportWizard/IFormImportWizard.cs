/*
 * Modal import wizard shown with ShowDialog that holds the imported trial balance's workpaper
 * guid; it is disposable.
 */
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    /// <summary>
    /// Receives a duplicate check and a handler for a new rounding account.
    /// </summary>
    public delegate bool DelegateImportRoundingAccount(Func<string, bool> isDuplicate, Func<string, string, bool> handleNewRoundingAccount);

    public interface IFormImportWizard : IDisposable
    {
        DialogResult ShowDialog();

        WorkpaperGuid TrialBalanceImported { set; get; }
    }
}
