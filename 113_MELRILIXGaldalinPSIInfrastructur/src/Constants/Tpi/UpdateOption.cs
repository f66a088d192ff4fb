namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Defines an enumeration of update options supported by tpi.
    /// </summary>
    public enum UpdateOption
    {
        /// <summary>
        /// Merge
        /// </summary>
        Merge,
        /// <summary>
        /// Overwrite
        /// </summary>
        Overwrite,
        /// <summary>
        /// Overwrite Including Blanks.
        /// </summary>
        Overwriteincludingblanks
    }
}
