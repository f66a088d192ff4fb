namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Details the properties needed by a QuickLinkDataTransfer
    /// </summary>
    public interface IQuikLinkDataTransferEventArgs : IQuiklinkBaseEventArgs
    {
        /// <summary>
        /// Gets or sets the comp record.
        /// </summary>
        /// <value>The comp record.</value>
        string CompRecord { get; set; }
        /// <summary>
        /// Gets or sets the line count.
        /// </summary>
        /// <value>The line count.</value>
        int LineCount { get; set; }

    }
}
