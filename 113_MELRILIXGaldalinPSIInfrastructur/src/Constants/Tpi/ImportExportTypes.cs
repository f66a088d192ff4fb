namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Specifies the TPI export type
    /// </summary>
    public enum ImportExportTypes
    {
        /// <summary>
        /// Add
        /// </summary>
        Add,
        /// <summary>
        /// Update
        /// </summary>
        Update,
        /// <summary>
        /// Export
        /// </summary>
        Export
    }
}
