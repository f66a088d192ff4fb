using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    /// <summary>
    /// Represents a GIFI Account Number
    /// Note - it does NOT require that an account with the given number exists
    /// </summary>
    public class AccountMapping : IAccountMapping
    {
        /// <summary>
        /// Set only in the constructors and never reassigned, so the grouping is fixed for the
        /// object's lifetime.
        /// </summary>
        private readonly IGroupingIdentity _groupingIdentity;

        /// <summary>Create using the accountNumber and no information about the underlying
        /// account - used when checking for presence of an account.</summary>
        public AccountMapping(string accountNumber, IGroupingIdentity grouping, int groupingListIntId)
        {
            AccountNumber = accountNumber;
            _groupingIdentity = grouping;
            GroupingListIntId = groupingListIntId;
        }

        /// <summary>Create GIFI information using the full AccountEntity. This will
        /// result in AccountIntId BEING present in this object.</summary>
        private AccountMapping(IAccountEntity accountEntity, IGroupingIdentity grouping, int groupingListIntId)
        {
            AccountIntId = accountEntity.AccountIntId;
            AccountNumber = accountEntity.AccountCharNo;
            _groupingIdentity = grouping;
            GroupingListIntId = groupingListIntId;
        }

        public string AccountNumber { get; private set; }
        /// <summary>
        /// AccountIntId stays 0 when built from an account number alone; only the entity overload
        /// sets it, so 0 means no underlying account was given.
        /// </summary>
        public int AccountIntId { get; private set; }
        public IGroupingIdentity Grouping => _groupingIdentity;
        public int GroupingListIntId { get; private set; }

        /// <summary>
        /// Create a non initialised shell of an AccountMapping
        /// </summary>
        public static IAccountMapping Create(string accountNumber, IGroupingIdentity grouping, int groupingListIntId = -1)
        {
            // GroupingListIntId defaults to -1 when no list position is passed, marking the
            // mapping as not yet placed in its grouping's list.
            return new AccountMapping(accountNumber, grouping, groupingListIntId);
        }

        /// <summary>
        /// Reads AccountIntId and AccountCharNo from the entity straight away, so a null entity
        /// throws here rather than later.
        /// </summary>
        public static IAccountMapping Create(IAccountEntity accountEntity, IGroupingIdentity grouping, int groupingListIntId = -1)
        {
            return new AccountMapping(accountEntity, grouping, groupingListIntId);
        }
    }
}
