using MELRILIX.Galdalin.PSI.Infrastructure.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    /// <summary>
    /// Defines the base properties of the data contract for publishing
    /// </summary>
    public interface IBaseFileInfoDataContract
    {
        /// <summary>
        /// File name of one item to publish. FilePath gives its location.
        /// </summary>
        string FileName { get; set; }

        string FilePath { get; set; }

        /// <summary>
        /// Whether an existing file at the destination may be replaced.
        /// </summary>
        bool AllowOverwrite { get; set; }

        /// <summary>
        /// Set per file, so one publish call can partly succeed.
        /// </summary>
        bool IsPublishSuccessful { get; set; }

        /// <summary>
        /// Nullable, so a file may carry no error info at all. Check HasValue before reading it.
        /// </summary>
        ErrorInfo? ErrorInfo { get; set; }
    }
}
