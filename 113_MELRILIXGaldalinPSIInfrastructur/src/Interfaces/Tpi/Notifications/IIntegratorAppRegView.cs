namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.Notifications
{
    /// <summary>
    /// View for adding or editing one integrator app registration; the presenter passed to
    /// InitWindow drives it, so InitWindow must be called before ShowWindow or any setter that
    /// touches controls.
    /// </summary>
    public interface IIntegratorAppRegView
    {
        /// <summary>
        /// Initializes the DataReceived view window
        /// </summary>
        /// <param name="presenter">Reference to the presenter managing the view</param>
        void InitWindow(INotificationLayoutPresenter presenter);

        /// <summary>
        /// Get and Sets whether the current mode is ADD mode or EDIT mode
        /// </summary>
        bool ModeAdd { get; set; }

        /// <summary>
        /// Sets the Display name of Integrator which needs to be shown on the Registration view
        /// </summary>
        string DisplayName { set; }

        /// <summary>
        /// Sets the View window title
        /// </summary>
        string WindowTitle { set; }

        /// <summary>
        /// Sets the MessageBox title
        /// </summary>
        string MessageBoxTitle { set; }

        /// <summary>
        /// Sets the data context on UI controls in the data context provided
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="intgRegAppData"></param>
        void SetDataContext<T>(T intgRegAppData);

        /// <summary>
        /// shows the integrator registration screen
        /// </summary>
        void ShowWindow();

        /// <summary>
        /// Enables the KeyPair Generation control
        /// </summary>
        /// <param name="bEnable"></param>
        void EnableKeyPair(bool bEnable);

        /// <summary>
        /// Enables the Registration componets
        /// </summary>
        /// <param name="enable"></param>
        void EnableComponents(bool enable);

        /// <summary>
        /// Refreshes the DataContext - IntegratorApp object by setting the new appId
        /// </summary>
        /// <param name="appId"></param>
        void SetNewAppId(long appId);

        /// <summary>
        /// Closes the window
        /// </summary>
        void CloseWindow();

        /// <summary>
        /// Enables publish yes and no radio button
        /// </summary>
        /// <param name="enable"></param>
        void EnablePublishYesNo(bool enable);
    }
}
