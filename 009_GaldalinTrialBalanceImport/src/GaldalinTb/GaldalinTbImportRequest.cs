/*
 * Carries the settings for importing a trial balance, on top of BaseImportRequest's fields:
 * whether to convert leads and classifications, the period range and last period description, and
 * period type info.
 */
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.Common;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
  public class GaldalinTbImportRequest : BaseImportRequest, IGaldalinTbImportRequest, IConfigureGaldalinTbImportRequest
  {
    public bool ConvertLeadsAndClassifications { get; set; }

    public string LastPeriodDescription { get; set; }

    public int StartWithPeriod { get; set; }

    public int index { get; set; }

    public int MaxPeriod { get; set; }

    public PeriodTypeInfo PeriodTypeInfo { get; set; }
  }
}
