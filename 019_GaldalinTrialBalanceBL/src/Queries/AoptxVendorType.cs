// The AOPTX vendor of a grouping list and the tax vendor it answers to, as 019's GroupingListEntityQueries
// switches on them; their source is not in the tree. Numbered nowhere in the tree: a grouping list's vendor type id
// runs over six vendors 1-6 (as 117's TaxVendorType numbers them), so each takes the next of 1-6 in the order the
// query lists them, and each vendor answers to the tax vendor of the same number.
namespace Galdalin.TrialBalance.BL.Queries
{
    public enum AoptxVendorType : short
    {
        TaxAction = 1,
        CorporateSelf = 2,
        CsThirdParty = 3,
        BloombergTaxDiscovery = 4,
        Creativesystems = 5,
        Vertex = 6
    }

    public enum TaxVendorType
    {
        ThirdParty = 1,
        Corporate = 2,
        CorporateThirdParty = 3,
        Bloomberg = 4,
        CreativeSystems = 5,
        Vertex = 6
    }
}
