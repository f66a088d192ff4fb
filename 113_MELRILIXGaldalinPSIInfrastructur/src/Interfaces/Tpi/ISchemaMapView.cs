namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides Common methods for SchemaMapView
    /// </summary>
    public interface ISchemaMapView : IView
    {
        /// <summary>
        /// Gets the Left Client Attributes Grid
        /// </summary>
        IBaseDataGrid LeftClientAttributesGrid { get; }

        /// <summary>
        /// Gets the Right Client Attributes Grid
        /// </summary>
        IBaseDataGrid RightClientAttributesGrid { get; }

        /// <summary>
        /// Gets the Mapped Client Attributes Grid
        /// </summary>
        IBaseDataGrid MappedClientAttributesGrid { get; }
    }
}
