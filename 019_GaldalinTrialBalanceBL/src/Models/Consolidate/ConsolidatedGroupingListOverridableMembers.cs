/*
 * Holds the name, year, vendor type and tax type built from an override grouping list and read by
 * the M3 status check.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedGroupingListOverridableMembers
    {
        public string GroupName { get; set; }
        public short Year { get; set; }
        public short VendorTypeId { get; set; }
        public short TaxType { get; set; }
    }
}
