/*
 * Carries one account's identity, column and balance from a source together with a matching set of
 * destination fields. The destination id, column and balance are nullable, so a record can stand
 * with no destination values filled in.
 */
namespace Galdalin.TrialBalance.Data.Requests.ImportEngagementTb
{
    public class PriorPeriodAccountBalanceDifferenceModel
    {
        public int SourceAccountId { get; set; }
        public string SourceAccountCharNo { get; set; }
        public string SourceAccountDescription { get; set; }
        public int SourceColumnId { get; set; }
        public decimal SourceBalance { get; set; }
        public int? DestinationAccountId { get; set; }
        public string DestinationAccountCharNo { get; set; }
        public string DestinationAccountDescription { get; set; }
        public int? DestinationColumnId { get; set; }
        public decimal? DestinationBalance { get; set; }

        /// <summary>
        /// Destination fields are written first, then source fields, each group in alphabetical
        /// order. A null destination value formats as empty text, so a record with no destination
        /// shows blanks after those labels.
        /// </summary>
        public override string ToString()
        {
            return string.Format("DestinationAccountCharNo: {0}, DestinationAccountDescription: {1}, DestinationAccountId: {2}, DestinationBalance: {3}, DestinationColumnId: {4}, SourceAccountCharNo: {5}, SourceAccountDescription: {6}, SourceAccountId: {7}, SourceBalance: {8}, SourceColumnId: {9}", DestinationAccountCharNo, DestinationAccountDescription, DestinationAccountId, DestinationBalance, DestinationColumnId, SourceAccountCharNo, SourceAccountDescription, SourceAccountId, SourceBalance, SourceColumnId);
        }
    }
}
