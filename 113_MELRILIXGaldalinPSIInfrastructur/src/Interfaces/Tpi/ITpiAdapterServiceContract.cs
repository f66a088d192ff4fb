namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for TpiAdapterServiceContract
    /// </summary>
    public interface ITpiAdapterServiceContract
    {
        /// <summary>
        /// Init prepares the handlers, and RegisterHandle then registers them, so Init is called
        /// first.
        /// </summary>
        void Init();

        /// <summary>
        /// Called after Init.
        /// </summary>
        void RegisterHandle();
    }
}
