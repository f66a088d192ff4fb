/*
 * Decides whether a vendor qualifies for M3 status by combining a vendor-type check with a
 * tax-entity check whose rules depend on the vendor year.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.TrialBalanceSetup;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class M3StatusModel : IM3StatusModel
    {
        private readonly ITaxEntityNumberModel _taxEntityModel;
        private readonly IVendorTypeModel _vendorType;

        public M3StatusModel(IVendorTypeModel vendorType, ITaxEntityNumberModel taxEntityModel)
        {
            _vendorType = vendorType;
            _taxEntityModel = taxEntityModel;
        }

        /// <summary>
        /// The vendor type must pass first; then a 2005 year accepts only C corporations, any year
        /// from 2006 on also accepts S corporations and partnerships, and years before 2005 always
        /// give false.
        /// </summary>
        public bool IsM3StatusEligible(int vendorYear, int vendorTypeId, int taxEntityNumber)
        {
            if (!_vendorType.IsM3Vendor(vendorTypeId))
                return false;

            if (vendorYear == 2005)
                return _taxEntityModel.IsCCorp(taxEntityNumber);

            if (vendorYear >= 2006)
                return _taxEntityModel.IsCCorpSCorpOrPartnership(taxEntityNumber);

            return false;
        }
    }

    public class CreateResult
    {
        public int NewId { get; set; }
        public bool Succeeded { get; set; }
    }
}
