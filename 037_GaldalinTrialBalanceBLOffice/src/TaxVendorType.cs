using Galdalin.TrialBalance.BL.Tax;

namespace Galdalin.TrialBalance.BL.Office
{
    /// <summary>
    /// The tax vendor ids the quick link jump compares a trial balance's tax software vendor id with; declared nowhere in
    /// the tree. The ids are AOPTX's, which 019's quick link update compares the same id with.
    /// </summary>
    internal enum TaxVendorType
    {
        CAN = AOPTX.TaxVendor.Can
    }
}
