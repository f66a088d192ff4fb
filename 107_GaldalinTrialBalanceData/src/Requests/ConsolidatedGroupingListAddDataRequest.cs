/*
 * Holds the values for adding a consolidated grouping list to a trial balance, with no logic and
 * no checks on any value.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedGroupingListAddDataRequest
    {
        public long TrialBalanceId { get; set; }
        public int Id { get; set; }
        public short CreationYear { get; set; }
        public short M3Status { get; set; }
        public string Name { get; set; }
        public string SelectedGroupingListFlag { get; set; }
        public int Sequence { get; set; }
        public short TaxEntityNumber { get; set; }
        /// <summary>
        /// Nullable, so a request may leave the vendor type unset.
        /// </summary>
        public short? VendorTypeId { get; set; }
    }
}
