/*
 * Holds one account comparison row that pairs a source account's id, chart number, description and
 * balance with the matching destination account's values, and formats all eight fields as text.
 */
using System;

namespace Galdalin.TrialBalance.Data.Requests.ImportEngagementTb
{
    public class AccountBalanceDifferenceModel
    {
        public int SourceAccountId { get; set; }
        public string SourceAccountCharNo { get; set; }
        public string SourceAccountDescription { get; set; }
        public decimal SourceBalance { get; set; }

        /// <summary>
        /// The destination id and balance are nullable, so a row can hold a source account with no
        /// destination values. String.Format prints those nulls as empty text.
        /// </summary>
        public int? DestinationAccountId { get; set; }
        public string DestinationAccountCharNo { get; set; }
        public string DestinationAccountDescription { get; set; }
        public decimal? DestinationBalance { get; set; }

        public override string ToString()
        {
            // Fields print in alphabetical name order, destination before source, not in
            // declaration order.
            return String.Format(
                "DestinationAccountCharNo: {0}, DestinationAccountDescription: {1}, DestinationAccountId: {2}, DestinationBalance: {3}, SourceAccountCharNo: {4}, SourceAccountDescription: {5}, SourceAccountId: {6}, SourceBalance: {7}",
                this.DestinationAccountCharNo, this.DestinationAccountDescription, this.DestinationAccountId,
                this.DestinationBalance, this.SourceAccountCharNo, this.SourceAccountDescription, this.SourceAccountId,
                this.SourceBalance);
        }
    }
}
