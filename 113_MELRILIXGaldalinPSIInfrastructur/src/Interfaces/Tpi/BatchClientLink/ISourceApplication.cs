namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Source Application
    /// </summary>
    public interface ISourceApplication
    {
        /// <summary>
        /// Gets or sets the SystemId.
        /// </summary>        
        int SystemID
        {
            // Numeric id; AddUniqueSourceAppName returns it as the status code.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Name of the Source Application.
        /// </summary>        
        string Name
        {
            // Name used for the uniqueness check when an application is added.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Source Application's Display Name.
        /// </summary>
        string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the Source Application's Display Name with SystemId.
        /// </summary>
        string DisplayNameWithSystemId
        {
            // Read-only; it is derived from the display name and SystemID.
            get;
        }
    }
}
