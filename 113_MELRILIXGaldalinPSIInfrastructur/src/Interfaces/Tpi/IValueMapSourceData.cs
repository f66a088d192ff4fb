namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for ValueMapSourceData
    /// </summary>
    public interface IValueMapSourceData
    {
        /// <summary>
        /// Gets or Sets the Target Value
        /// </summary>
        string TargetValue { get; set; }

        /// <summary>
        ///  Gets or Sets whether the comarison is valid
        /// </summary>
        bool IsValid { get; set; }
    }
}
