/*
 * Request for setting many account balances at once under one trial balance and one balance type
 * period mapping.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class BulkBalanceUpdateDataRequest
    {
        public long TrialBalanceIntId { get; set; }
        public int BalanceTypePeriodMappingIntId { get; set; }
        public List<AccountBalance> AccountBalances { get; set; }

        /// <summary>
        /// One account's balance entry within the list.
        /// </summary>
        public class AccountBalance
        {
            public int AccountIntId { get; set; }
            public decimal Balance { get; set; }
        }
    }
}
