namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Provides the required options to pull the client information.
    /// </summary>
    public interface IQueryOptionsBase
    {
        /// <summary>
        /// Gets or sets the source processor system ID.
        /// </summary>
        /// <value>The source processor system ID.</value>
        int SourceProcessorSystemID { get; set; }
        /// <summary>
        /// Gets or sets the target processor system ID.
        /// </summary>
        /// <value>The target processor system ID.</value>
        int TargetProcessorSystemID { get; set; }
        /// <summary>
        /// Gets or sets the country code of the user.
        /// </summary>
        /// <value>The country code of the user.</value>
        string CountryCode { get; set; }
        /// <summary>
        /// Gets or sets the product type.
        /// </summary>
        /// <value>The product type.</value>
        char? ProductType { get; set; }
        /// <summary>
        /// Gets or sets the tax year.
        /// </summary>
        /// <value>The tax year.</value>
        int TaxYear { get; set; }
    }
}
