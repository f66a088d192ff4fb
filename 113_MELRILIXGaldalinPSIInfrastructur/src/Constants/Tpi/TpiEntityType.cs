namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Defines an enumeration of entity types supported by tpi.
    /// </summary>
    public enum TpiEntityType
    {
        /// <summary>
        /// Clients
        /// </summary>
        Clients,
        /// <summary>
        /// Staff
        /// </summary>
        Staff
    }
}
