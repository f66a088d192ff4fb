namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Planning
{
    /// <summary>
    /// Carries the export request ids and also gets back the outcome: file path, log text and
    /// success flag.
    /// </summary>
    public interface IExportReturnDataContract
    {
        /// <summary>
        /// Gets or sets the source processor system id.
        /// </summary>
        /// <value>The source processor system id.</value>
        int SourceProcessorSystemId { get; set; }
        /// <summary>
        /// Gets or sets the target processor system id.
        /// </summary>
        /// <value>The target processor system id.</value>
        int TargetProcessorSystemId { get; set; }
        /// <summary>
        /// Gets or sets the export file path.
        /// </summary>
        /// <value>The export file path.</value>
        string ExportFilePath { get; set; }
        /// <summary>
        /// Gets or sets the log message.
        /// </summary>
        /// <value>The log message.</value>
        string LogMessage { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is successful.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is successful; otherwise, <c>false</c>.
        /// </value>
        bool IsSuccessful { get; set; }
    }
}
