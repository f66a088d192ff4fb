namespace Galdalin.TrialBalance.Import.Common
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;

    #endregion //Using Directives

    /// <summary>
    /// Transient storage type used by ImportAccounts methods.
    /// </summary>
    internal class AccountDetail : IAccountDetail
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the Account Number.
        /// </summary>
        /// <value>A String value representing the Account Number.</value>
        public string AccountNumber { get; private set; }

        /// <summary>
        /// Gets or sets the Account Description.
        /// </summary>
        /// <value>A String value representing the Account Description.</value>
        public string AccountDescription { get; private set; }

        /// <summary>
        /// Gets or sets the Fund Index.
        /// </summary>
        /// <value>A String value representing the Fund Index.</value>
        public string FundIndex { get; private set; }

        /// <summary>
        /// Gets or sets the List of Balances.
        /// </summary>
        /// <value>A List of IBalance, representing the Amounts by ColumnId for the Account.</value>
        public List<IBalance> Balances { get; private set; }


        #endregion //Public properties

        #region Constructors

        /// <summary>
        /// Exists solely to make sure the Create method is used. No other code can call it.
        /// </summary>
        private AccountDetail()
        {
        }

        /// <summary>
        /// Creates a new instance of the AccountDetail class.
        /// </summary>
        /// <param name="accountNumber">A string value representing the Account Number.</param>
        /// <param name="accountDescription">A string value representing the Account Description.</param>
        /// <param name="fundIndex">A string value representing the Fund Index.</param>
        /// <returns>IAccountDetail The initialized instance.</returns>
        public static IAccountDetail Create(string accountNumber, string accountDescription, string fundIndex)
        {
            // Balances starts as an empty list, never null, so callers can add to it directly.
            return new AccountDetail
            {
                AccountNumber = accountNumber,
                AccountDescription = accountDescription,
                FundIndex = fundIndex,
                Balances = new List<IBalance>()
            };
        }

        /// <summary>
        /// Creates a new instance of the AccountDetail class.
        /// </summary>
        /// <param name="accountNumber">A string value representing the Account Number.</param>
        /// <param name="accountDescription">A string value representing the Account Description.</param>
        /// <param name="fundIndex">A string value representing the Fund Index.</param>
        /// <param name="balances">An IEnumerable of IBalance, representing the Amounts by ColumnId for the Account.</param>
        /// <returns>IAccountDetail The initialized instance.</returns>
        public static IAccountDetail Create(string accountNumber, string accountDescription, string fundIndex, IEnumerable<IBalance> balances)
        {
            // ToList copies the sequence, so later changes to the caller's collection do not
            // affect this account. A null balances argument throws ArgumentNullException here. The
            // properties cannot be reassigned after creation, but the list itself can still be
            // changed through Balances.
            return new AccountDetail
            {
                AccountNumber = accountNumber,
                AccountDescription = accountDescription,
                FundIndex = fundIndex,
                Balances = balances.ToList()
            };
        }

        #endregion //Constructors
    }
}
