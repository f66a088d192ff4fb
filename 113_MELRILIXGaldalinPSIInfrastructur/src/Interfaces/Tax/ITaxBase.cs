namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tax
{
    /// <summary>
    /// Defines the base class for the Return and Project Entity.
    /// </summary>
    /// <remarks>
    /// This contract is used for marshalling Entity information in PSL.
    /// </remarks>
    public interface ITaxBase
    {
        /// <summary>
        /// Source and target processor ids, shared by the return and project contracts.
        /// </summary>
        int SourceProcessorSystemId { get; set; }

        int TargetProcessorSystemId { get; set; }
    }
}
