/*
 * Internal CSA configuration: adds the proxy, the tax vendor choice and the external grouping list
 * index, each readable and writable, to the base setters.
 */
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Enums;

namespace Galdalin.TrialBalance.Import.Csa
{
    internal interface IConfigureCsaImportRequest : IConfigureBaseImportRequest
    {
        ICsaImportProxy CsaImportProxy { set; get; }
        CsaTaxVendorIndex CsaTaxVendorIndex { set; get; }
        int MapFromExternalGroupingListIndex { set; get; }
    }
}
