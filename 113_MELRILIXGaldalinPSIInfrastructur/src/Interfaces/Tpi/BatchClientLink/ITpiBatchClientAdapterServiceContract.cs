namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Contract for the batch client adapter service; implementations expect Init to run before
    /// RegisterHandle so the handle is registered on an initialized instance.
    /// </summary>
    public interface ITpiBatchClientAdapterServiceContract
    {
        // To initialize this instance
        void Init();
        // this method is used to register this service handle with TPI consumer. Will be called during initialization of this service handle by PSI consumer.
        void RegisterHandle();
    }
}
