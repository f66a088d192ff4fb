/*
 * Read-only trial balance file request: the base settings plus lead and classification conversion,
 * the period range, the last period description and period type information.
 */
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Groupings;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
  public interface IGaldalinTbImportRequest : IBaseImportRequest, ITaxGroupingImportRequest
  {
    bool ConvertLeadsAndClassifications { get; }
    string LastPeriodDescription { get; }
    int MaxPeriod { get; }
    int StartWithPeriod { get; }
    PeriodTypeInfo PeriodTypeInfo { get; }
  }
}
