using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Groupings;

namespace Galdalin.TrialBalance.Import.Syvofen
{
    /// <summary>
    /// Read-only view of a SyvoFen import; StartPeriod and FinalPeriod bound the imported periods.
    /// </summary>
    public interface ISyvofenImportRequest : IBaseImportRequest, ITaxGroupingImportRequest
    {
        /// <summary>
        /// Used when IsGifi is set on the tax grouping request.
        /// </summary>
        string GifiGroupingListName { get; }
        ISyvofenImportProxy SyvofenImportProxy { set; get; }
        SyvofenTaxVendorIndex SyvofenTaxVendorIndex { get; }
        int StartPeriod { get; }
        int FinalPeriod { get; }
        int MapFromExternalGroupingListIndex { get; }
    }
}
