/*
 * Plain settable values for adding a grouping list to a consolidated trial balance; the binder and
 * document ids find that trial balance, and the other values go into a data request.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedGroupingListAddRequest
    {
        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid ConsolidatedTrialBalanceDocId { get; set; }
        public long ConsolidatedTrialBalanceId { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// A zero here reaches the data request as null.
        /// </summary>
        public short VendorTypeId { get; set; }
        public string Name { get; set; }
        public short TaxEntityId { get; set; }
        public short CreationYear { get; set; }
        public string SelectedGroupingListFlag { get; set; }
        public int Sequence { get; set; }
        public short M3Status { get; set; }
    }
}
