using Galdalin.CommonLibrary.DependencyInjection;
using System;
namespace Galdalin.TrialBalance.BL.Accounts
{
    /// <summary>
    /// Keeps account number lookups case-insensitive so that keys differing only in case are
    /// treated as the same account.
    /// </summary>
    public class AccountNumberComparer
    {
        /// <summary Tag="">
        /// Gets the comparer to be used with account number keys.
        /// </summary>
        public static System.StringComparer GetComparer
        {
            get
            {
                // Ordinal comparison ignores culture, so the result does not depend on the current
                // locale.
                return System.StringComparer.OrdinalIgnoreCase;
            }
        }
    }
}
