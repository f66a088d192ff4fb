namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for TpiStaffAdapterServiceContract
    /// </summary>
    public interface ITpiStaffAdapterServiceContract
    {
        /// <summary>
        /// Initializes the service request handlers.
        /// </summary>
        void Init();

        /// <summary>
        /// Registers the handles.
        /// </summary>
        void RegisterHandle();
    }
}
