namespace Galdalin.TrialBalance.Import.Common
{
    #region Using Directives

    using System;

    #endregion //Using Directives

    /// <summary>
    /// A balance structure used to represent an account's balance.
    /// </summary>
    public class Balance : IBalance
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the Column Id.
        /// </summary>
        /// <value>An Int value representing the Column Id.</value>
        public int ColumnId { get; set; }

        /// <summary>
        /// Gets or sets the Amount.
        /// </summary>
        /// <value>A Double Amount.</value>
        public double Amount { get; set; }
        #endregion //Public Properties
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Balance" /> class.
        /// </summary>
        public Balance()
        {
        }    
        #endregion //Constructor
    }
}
