namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// This class contains the constant values used for PSI Notification Services
    /// </summary>
    public class NotificationConstants
    {
        /// <summary>
        /// Key used for registering PSI Notifications Services specific controller in the DP adapter
        /// </summary>
        public const string PSI_TPI_NOTIFICATIONS_LINK_WORKITEM = "PsiTpiNotificationsLinkWorkItem";

        /// <summary>
        /// Key used for registering PSI Notification Services specific controller in PSI switchboard
        /// </summary>
        public const string PSI_NOTIFICATION_SERVICE_WORKITEM = "PSINotificationServiceModule";

        /// <summary>
        /// Key used for registering main Notification page in PSI switchboard
        /// </summary>
        public const string TPI_NOTIFICATION_MAIN_PAGE_WORKITEM = "TpiNotificationMainPageWorkitem";

        /// <summary>
        /// Key used for registering Notification Layout page in PSI switchboard
        /// </summary>
        public const string TPI_NOTIFICATION_LAYOUT_PAGE = "TpiNotificationLayoutPage";
        
        /// <summary>
        /// Key used for registering Notification Regestration Manager page in PSI switchboard
        /// </summary>
        public const string TPI_NOTIFICATION_REG_MANAGER_PAGE = "TpiNotificationRegManagerPage";

        /// <summary>
        /// Key used for registering PSI Notifications Services specific controller in the DP adapter
        /// </summary>
        public const string PSI_TPI_NOTIFICATIONS_MODEL_WORKITEM = "PsiTpiNotificationsModelWorkItem";

        /// <summary>
        /// Key used for registering PSI Notifications Adapter specific controller in the DP adapter
        /// </summary>
        public const string PSI_TPI_NOTIFICATIONS_MODEL_ADAPTER = "PsiTpiNotificationsModelAdapter";

        /// <summary>
        /// Binding for WCF based notification
        /// </summary>
        public const string NOTIFICATION_BINDING_CONFIGURATION = "CustomBinding_IAppNotificationService";

        /// <summary>
        /// Manager window close
        /// </summary>
        public const string NOTIFICATION_MANAGER_WINDOW_CLOSED = "NotificationManagerWindowClosed";

        /// <summary>
        /// Key used for registering PSI Notifications Services specific controller in the DP adapter
        /// </summary>
        public const string PSI_TPI_NOTIFICATIONS_FIRMSETUP_WORKITEM = "PSI_TPI_NOTIFICATIONS_FIRMSETUP_WORKITEM";

    }
}
