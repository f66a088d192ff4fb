/*
 * Reports one view column whose account balances don't sum to zero. The constructor sets a
 * localized type and a localized description. The description is formatted from the column's
 * abbreviation and the nonzero total. Both are then written to the trace.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
  public class OutOfBalanceDiagnostic : IDiagnostic
  {
    [Log(AttributeExclude = true)]
    public OutOfBalanceDiagnostic(IColumnEntity periodBalanceType, decimal total)
    {
      Type = Localizer.GetMessage(MessageId.OutOfBalance);
      Description = string.Format(Localizer.GetMessage(MessageId.OutOfBalanceMessage), periodBalanceType.Abbreviation, total);
      GaldalinTrace.WriteLine(string.Format("{0}: {1}", Type, Description));
    }
    [Log(AttributeExclude = true)]public string Type { get; private set; }
    [Log(AttributeExclude = true)]public string Description { get; private set; }
  }
}
