namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Specifies whether given column(of TPI Sdk) exists in data store
    /// </summary>
    public enum ColumnExists
    {
        /// <summary>
        /// Column exists.
        /// </summary>
        Yes,
        /// <summary>
        /// Column does not exist.
        /// </summary>
        No,
        /// <summary>
        /// Error in processing.
        /// </summary>
        None
    }
}
