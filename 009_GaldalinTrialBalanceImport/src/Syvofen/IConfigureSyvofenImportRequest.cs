using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Enums;

namespace Galdalin.TrialBalance.Import.Syvofen
{
    /// <summary>
    /// Write-only configuration side of the SyvoFen request, internal to this assembly.
    /// </summary>
    internal interface IConfigureSyvofenImportRequest : IConfigureBaseImportRequest
    {
        /// <summary>
        /// Setting this picks the GIFI grouping list named by GifiGroupingListName.
        /// </summary>
        bool IsGifi { set; }
        string GifiGroupingListName { set; }
        ISyvofenImportProxy SyvofenImportProxy { set; }
        SyvofenTaxVendorIndex SyvofenTaxVendorIndex { set; }
        int StartPeriod { set; }
        int FinalPeriod { set; }
        int MapFromExternalGroupingListIndex { set; }
    }
}
