/*
 * Builds the read-only tax grouping request used by the import. Create branches on the incoming
 * request's GIFI flag: non-GIFI requests go to CreateForUsa, which copies entity type, vendor and
 * year, and GIFI requests go to CreateForCanada, which fixes those values. Both paths pass the
 * wanted list name through GroupingListHelper.GetNextValidGroupingListName against the trial
 * balance entity, so the stored name may differ from the one requested.
 */
using Galdalin.TrialBalance.Import.Syvofen;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class TaxGroupingImportRequest : ITaxGroupingImportRequest
    {
        /// <summary>
        /// Private, so instances come only from the factories; these defaults mark every field
        /// unspecified until the object initializer overwrites them.
        /// </summary>
        private TaxGroupingImportRequest() 
        {

            this.TaxEntityType = TaxType.Tax_Unspecified;
            TaxVendorType = Infrastructure.Enums.TaxVendorType.TaxVendor_Unspecified;
            TaxYear = 0;
            TaxGroupingListName = string.Empty;
            IsGifi = false;
        }
        public TaxType TaxEntityType { get; private set; }
        public TaxVendorType TaxVendorType { get; private set; }
        public int TaxYear { get; private set; }
        public string TaxGroupingListName { get; private set; }
        public bool IsGifi { get; private set; }
       
        /// <summary>
        /// Only request.IsGifi picks the branch; for GIFI requests, GifiGroupingListName is the
        /// only value read from the request.
        /// </summary>
        internal static ITaxGroupingImportRequest Create(ISyvofenImportRequest request, ITrialBalanceEntity trialBalanceEntity)
        {
          ITaxGroupingImportRequest result = null;
            if (!request.IsGifi)
            {
                result = CreateForUsa(request, trialBalanceEntity);
            }
            else
            {
                ITaxGroupingImportRequest  groupingImportRequest = CreateForCanada(request.GifiGroupingListName, trialBalanceEntity);
                result = groupingImportRequest;
            }
            return result;
        }

        /// <summary>
        /// The base list name comes from TaxGroupingName.GetShortName applied to the incoming
        /// request, not from a name field on it.
        /// </summary>
        internal static ITaxGroupingImportRequest CreateForUsa(ITaxGroupingImportRequest request, ITrialBalanceEntity trialBalanceEntity)
        {
            return new TaxGroupingImportRequest()
            {
                IsGifi = false,
                TaxEntityType = request.TaxEntityType,
                TaxGroupingListName = GroupingListHelper.GetNextValidGroupingListName(TaxGroupingName.GetShortName(request), trialBalanceEntity),
                TaxVendorType = request.TaxVendorType,
                TaxYear = request.TaxYear
            };
        }

        /// <summary>
        /// GIFI requests always use the GIFI tax type, the SyvoFen vendor and tax year 2006,
        /// whatever the caller supplies.
        /// </summary>
        internal static TaxGroupingImportRequest CreateForCanada(string gifiGroupingListName, ITrialBalanceEntity trialBalanceEntity)
        {
            return new TaxGroupingImportRequest()
            {
                IsGifi = true,
                TaxEntityType = TaxType.CA_Tax_GIFI,
                TaxGroupingListName = GroupingListHelper.GetNextValidGroupingListName(gifiGroupingListName, trialBalanceEntity),
                TaxVendorType = TaxVendorType.TaxVendor_SyvoFen,
                TaxYear = 2006
            };
        }
    
    }
}
