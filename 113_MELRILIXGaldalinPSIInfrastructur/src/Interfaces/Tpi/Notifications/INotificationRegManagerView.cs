namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.Notifications
{
    /// <summary>
    /// Window managing notification registrations for the firm.
    /// </summary>
    public interface INotificationRegManagerView
    {
        /// <summary>
        /// Opens the window; ActivateWindow brings an already open window to the front instead.
        /// </summary>
        void ShowWindow();

        void ActivateWindow();

        /// <summary>
        /// Enables the Edit registration if any one of the registration is made else disables the Edit registration.
        /// </summary>
        void EnableEditRegistration(bool bEnable);
    }
}
