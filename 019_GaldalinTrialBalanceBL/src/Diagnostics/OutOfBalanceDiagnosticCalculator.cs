/*
 * Flags out-of-balance columns. It takes the distinct columns shown in any view of the trial
 * balance and keeps the current-period consolidated or balance ones. It sums each column over all
 * accounts and adds one diagnostic per nonzero total, ordered by column Id.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
  public class OutOfBalanceDiagnosticCalculator : IDiagnosticCalculator
  {
    [Log(AttributeExclude = true)]
    public List<IDiagnostic> Calculate(ITrialBalanceEntity trialBalance)
    {
      var diagnostics = new List<IDiagnostic>();

      // Only current-period balance and consolidated columns included in a tb view need to be in balance.
      var viewColumns = (from v in trialBalance.Tbviews
                         from c in v.ViewColumns
                         select c.Column).Distinct();

      // Columns with no PriorPeriod are excluded; PriorPeriodNo 0 selects the current period only.
      var periodBalanceTypes = viewColumns.Where(pbt => ((pbt.BalanceType.Category == BalanceTypeCategory.Consolidated
        || pbt.BalanceType.Category == BalanceTypeCategory.Balance)
        && (pbt.PriorPeriod != null && pbt.PriorPeriod.PriorPeriodNo == 0)));

      foreach (var periodBalanceType in periodBalanceTypes.OrderBy(pbt => pbt.Id))
      {
        var total = GetTotalBalanceForPeriodBalanceType(trialBalance, periodBalanceType);
        // Decimal sums are exact, so even a 0.01 difference raises a diagnostic.
        if (total != 0)
          diagnostics.Add(new OutOfBalanceDiagnostic(periodBalanceType, total));
      }
      return diagnostics;
    }

    [Log(AttributeExclude = true)]
    public decimal GetTotalBalanceForPeriodBalanceType(ITrialBalanceEntity trialBalance, IColumnEntity periodBalanceType)
    {
      var total = 0.00M;
      foreach (var a in trialBalance.Accounts)
      {
        // A null balance counts as zero. For example, balances 100, -100 and null total 0, which
        // gives no diagnostic.
        total += trialBalance.AccountBalances[periodBalanceType][a].Balance ?? 0.00M;
      }
      return total;
    }
    [Log(AttributeExclude = true)]
    public List<ITrialBalanceEntity> GetAffectedTrialBalances(ITrialBalanceEntity trialBalance)
    {
      // A change to one trial balance affects only its own balance check.
      return new List<ITrialBalanceEntity>{trialBalance};
    }
  }
}
