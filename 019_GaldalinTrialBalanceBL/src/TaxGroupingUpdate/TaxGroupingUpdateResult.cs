/*
 * Holds the outcome of a tax grouping update as settable counters, flags and years.
 */
namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    public class TaxGroupingUpdateResult
    {
        public TaxGroupingUpdateResult()
        {
            // A new result counts as not updated until the caller sets another code.
            ResultCode = TaxGroupingUpdateResultCode.NotUpdatedForUnspecifiedReason;
            TaxYear = 0;
        }

        public int GroupingListsHandled { get; set; }

        public bool AnyGroupingListsUpdated { get; set; }

        public bool SubgroupsAdded { get; set; }

        public int YearsProcessed { get; set; }

        public bool YearUpdated { get; set; }

        public TaxGroupingUpdateResultCode ResultCode { get; set; }

        public short TaxYear { get; set; }

        public short PrevYear { get; set; }

        public short RollbackYear { get; set; }

        /// <summary>
        /// Builds a new instance on each access, so a caller can change the one it gets without
        /// affecting any other.
        /// </summary>
        public static TaxGroupingUpdateResult UnspecifiedError => new TaxGroupingUpdateResult();
    }
}
