using System;
using System.Linq;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.DomainModel;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.Import.Helpers
{
    internal class AccountHelper
    {
        /// <summary>
        /// Determines if an account number is in an list and/or a trial balance
        /// and based on desired behavior (e.g. append) and accout number in trial 
        /// balance
        /// </summary>
        /// <param name="accountNumber">Account number to test</param>
        /// <param name="append">While testing for accounts in a passed in collection 
        /// (like group accounts), if this variable is set to true, we also test for 
        /// account in the trial balance.</param>
        /// <param name="listItems">Collection of items to test the account against (
        /// e.g. group accounts)</param>
        /// <param name="trialBalanceEntity">The trial balance to test the account 
        /// against</param>
        /// <returns>true if account is found, false if otherwise</returns>

        internal static bool IsAccountInListOrTrialBalance(string accountNumber, 
            bool append, IEnumerable<string> listItems, 
            ITrialBalanceEntity trialBalanceEntity)
        {
            try {
                // List items are compared on the text before the first colon, trimmed and
                // case-insensitive. For example, "1000: Cash" matches " 1000". A null list, null
                // item or null account number throws.
                bool found = listItems.Any((string listItem) => listItem.Split(':')[0].Trim().ToUpper() == accountNumber.Trim().ToUpper());
                // The trial balance is searched only when the list had no match and append is set.
                // That comparison is exact and case-sensitive, with no trimming.
                if (!found && append && trialBalanceEntity.Accounts.Any((IAccountEntity a) => a.AccountCharNo == accountNumber))
                {
                    found = true;
                }
                return found;
            } catch (Exception) {
                throw;
            }
        }
    }
}
