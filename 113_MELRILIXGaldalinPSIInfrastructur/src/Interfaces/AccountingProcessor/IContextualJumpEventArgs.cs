namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Specifies the methods and properties required for contextual jumping.
    /// </summary>
    public interface IContextualJumpEventArgs:IQuiklinkBaseEventArgs
    {
        /// <summary>
        /// Gets or sets the name of the instance to jump to. 
        /// </summary>
        /// <value>The name of the instance.</value>
        string TaxLine { get; set; }
    }
}
