/*
 * Adds setters for lead and classification conversion, the last period description and the period
 * range to the base configuration.
 */
using Galdalin.TrialBalance.Import.Common;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
    public interface IConfigureGaldalinTbImportRequest : IConfigureBaseImportRequest
    {
        bool ConvertLeadsAndClassifications { set; }
        string LastPeriodDescription { set; }
        int StartWithPeriod { set; }
        int MaxPeriod { set; }
    }
}
