/*
 * Pairs a consolidated trial balance, grouping list and column with a subsidiary's, adding flags
 * and counts, all as plain settable properties without behaviour.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
	public class ConsolidatedConsolidateDataRequest
    {
        public long ConsolidatedTrialBalanceId { get; set; }
        public long ConsolidatedGroupingListId { get; set; }
        public short ConsolidatedColumnId { get; set; }
        public long SubsidiaryTrialBalanceId { get; set; }
        /// <summary>
        /// The only reference-typed member, so it stays null unless assigned; the others default to
        /// zero or false.
        /// </summary>
        public string SubsidiaryBinDatabaseName { get; set; }
        public short SubsidiaryColumnId { get; set; }
        public int SubsidiaryGroupingListId { get; set; }
        public bool SubsidiaryGroupingListIsM3Eligible { get; set; }
        public bool SubsidiaryIsOverride { get; set; }
        public int BookedBalanceMappingIntIdInSourceTb { get; set; }
        /// <summary>
        /// Declared short, so at most 32767 fits.
        /// </summary>
        public short NumberOfPriorPeriods { get; set; }
        public short ImportLevel { get; set; }
        public bool IsReconsolidate { get; set; }
    }
}
