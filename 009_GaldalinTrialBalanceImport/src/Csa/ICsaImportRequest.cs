/*
 * Read-only CSA request: the base settings plus the CSA tax vendor index, the external grouping
 * list index and the proxy, which stays settable.
 */
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Groupings;

namespace Galdalin.TrialBalance.Import.Csa
{
  public interface ICsaImportRequest : IBaseImportRequest, ITaxGroupingImportRequest
  {
    ICsaImportProxy CsaImportProxy { set; get; }
    CsaTaxVendorIndex CsaTaxVendorIndex { get; }
    int MapFromExternalGroupingListIndex { get; }
  }
}
