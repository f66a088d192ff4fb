#region Namespaces

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Defines the base class for the QuikLink event args that would be passed within the PSI.
    /// </summary>
    /// <remarks>
    /// These event args are marshalled to the non-TR integrees. Hence kept the class as simple as possible.
    /// </remarks>
    public interface IQuiklinkBaseEventArgs
    {
        #region Properties

        /// <summary>
        /// All identifying values are strings, which keeps these args simple to marshal to other
        /// integrees.
        /// </summary>
        string ClientId { get; set; }

        /// <summary>
        /// Passed through as text. No product type values are fixed by this contract.
        /// </summary>
        string ProductType { get; set; }

        /// <summary>
        /// Text, unlike the int tax year in the batch linking contracts, so convert when moving
        /// values between them.
        /// </summary>
        string TaxYear { get; set; }

        /// <summary>
        /// Version of the sender, so a receiver can tell which layout of these args it was given.
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// ProcessorSystemID of the processor from where the jump originated.
        /// </summary>
        int SourceProcessorSystemID { get; set; }

        /// <summary>
        /// ProcessorSystemID of the processor to which the tax object is passed
        /// </summary>
        int TargetProcessorSystemID { get; set; }

        #endregion

        #region Method
        /// <summary>
        /// Redeclared so the text form is part of the contract every implementer and consumer
        /// relies on.
        /// </summary>
        string ToString();

        #endregion
    }
}
