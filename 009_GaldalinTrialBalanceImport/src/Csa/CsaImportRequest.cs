/*
 * Extends the shared import request with a proxy that does the import work, a tax vendor index,
 * and the index of the external grouping list that mapping reads from.
 */
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Groupings;

namespace Galdalin.TrialBalance.Import.Csa
{
    public class CsaImportRequest : BaseImportRequest, IConfigureCsaImportRequest, ICsaImportRequest
    {
        public ICsaImportProxy CsaImportProxy { get; set; }

        public CsaTaxVendorIndex CsaTaxVendorIndex { get; set; }

        public int MapFromExternalGroupingListIndex { get; set; }
    }
}
