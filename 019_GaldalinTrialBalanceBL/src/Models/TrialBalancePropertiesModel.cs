/*
 * Carries the display and print options of a trial balance, plus whether it may be edited.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models
{
    public class TrialBalancePropertiesModel
    {
        public bool HideEmptyAccounts { get ; set ; }
        public bool HideEmptyGroups { get ; set; }
        public bool ShowJournalEntries { get ; set ; }
        public bool HideHeader { get; set; }
        public bool HideNetIncome { get ; set ; }
        public bool PrintBlackWhite { get ; set ; }
        public bool IsReadOnly { get; private set; }

        public TrialBalancePropertiesModel(ICommandContext commandContext, bool workbookReadonly)
        {
            // Read-only when either the workpaper or the workbook is read-only; the
            // non-short-circuit | evaluates both operands.
            IsReadOnly = commandContext.Workpaper.IsReadOnly | workbookReadonly;
        }
    }
}
