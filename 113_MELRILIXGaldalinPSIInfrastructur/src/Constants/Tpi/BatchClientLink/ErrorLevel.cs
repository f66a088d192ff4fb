namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi.BatchClientLink
{
    /// <summary>
    /// Enumeration of error levels for Databag and File output.
    /// </summary>
    public enum ErrorLevel
    {
        /// <summary>
        /// DefaultValue
        /// </summary>
        Undefined,

        /// <summary>
        /// Present when file is proper for processing and all entries got sucessfully processed.
        /// </summary>
        FullySucceeded,

        /// <summary>
        /// Present when for some entries insert/update is sucessful.
        /// </summary>
        PartlySucceeded,

        /// <summary>
        /// Not even a single entry present in the file or invalid file path.
        /// </summary>
        Failed
    }
}
