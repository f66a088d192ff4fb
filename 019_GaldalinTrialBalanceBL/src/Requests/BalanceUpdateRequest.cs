using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    /// <summary>
    /// Model for updating table balance in the TB_BIN_TABLE
    /// </summary>
    public class BalanceUpdateRequest
    {
        /// <summary>
        /// Trial balance guid
        /// </summary>
        public TrialBalanceGuid TrialBalanceGuid { get; set; }

        /// <summary>
        /// Account id
        /// </summary>
        public int AccountId { get; set; }

        /// <summary>
        /// Account character id
        /// </summary>
        public string AccountCharId { get; set; }

        /// <summary>
        /// Column number
        /// </summary>
        public short ColumnId { get; set; }

        /// <summary>
        /// New balance
        /// </summary>
        public decimal Balance { get; set; }
    }
}
