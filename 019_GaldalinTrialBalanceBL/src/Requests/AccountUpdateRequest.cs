/*
 * Names one account by id within a trial balance and carries a number and description for it.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class AccountUpdateRequest
    {
        public TrialBalanceGuid TrialBalanceGuid { get; set; }

        public int AccountId { get; set; }

        public string Number { get; set; }

        public string Description { get; set; }
    }
}
