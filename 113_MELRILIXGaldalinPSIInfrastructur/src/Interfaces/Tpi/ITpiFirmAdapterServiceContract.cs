namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for TpiFirmAdapterServiceContract
    /// </summary>
    public interface ITpiFirmAdapterServiceContract
    {
        /// <summary>
        /// Init prepares the handlers and RegisterHandle registers them, in that order.
        /// </summary>
        void Init();

        /// <summary>
        /// Called after Init.
        /// </summary>
        void RegisterHandle();
    }
}
