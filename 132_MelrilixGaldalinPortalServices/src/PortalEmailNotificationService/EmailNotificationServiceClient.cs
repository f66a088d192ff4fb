// The WCF client proxy of IEmailNotificationService, as the service reference generates it; the portal SDK (082)
// creates it and the tree did not hold it.
namespace Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class EmailNotificationServiceClient : System.ServiceModel.ClientBase<IEmailNotificationService>, IEmailNotificationService {
        
        public EmailNotificationServiceClient() {
        }
        
        public EmailNotificationServiceClient(string endpointConfigurationName) 
            : base(endpointConfigurationName) {
        }
        
        public EmailNotificationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) 
            : base(binding, remoteAddress) {
        }
        
        public GetServiceHealthResponse GetServiceHealth(GetServiceHealthRequest request) {
            return base.Channel.GetServiceHealth(request);
        }
        
        public EmailSmartTagList GetAllFromEmailSmartTag(long emailEventTemplateIntID) {
            return base.Channel.GetAllFromEmailSmartTag(emailEventTemplateIntID);
        }
        
        public EmailEventList GetEmailEventList(long firmIntID) {
            return base.Channel.GetEmailEventList(firmIntID);
        }
        
        public bool IsEmailEventConfigured(long firmIntID, EmailEventType emailEventType) {
            return base.Channel.IsEmailEventConfigured(firmIntID, emailEventType);
        }
        
        public EmailEventConfigurationList GetEmailConfigurationByFirmIntId(long firmIntID) {
            return base.Channel.GetEmailConfigurationByFirmIntId(firmIntID);
        }
        
        public EmailEventConfiguration GetDefaultEmailConfigByEmailEventTemplateIntID(long emailEventTemplateIntID) {
            return base.Channel.GetDefaultEmailConfigByEmailEventTemplateIntID(emailEventTemplateIntID);
        }
        
        public void InsertDefaultEmailEventTemplates(long firmIntID, EmailEventList emailEventList, string createdBy) {
            base.Channel.InsertDefaultEmailEventTemplates(firmIntID, emailEventList, createdBy);
        }
        
        public void UpdateEmailEventConfiguration(EmailEventConfiguration emailEventConfiguration) {
            base.Channel.UpdateEmailEventConfiguration(emailEventConfiguration);
        }
        
        public void SynchronizeEmailEventConfigurations(long firmIntID, EmailEventConfigurationList documentEmailConfigList) {
            base.Channel.SynchronizeEmailEventConfigurations(firmIntID, documentEmailConfigList);
        }
        
        public void InsertNotification(Notification notification, string toEmailAddress) {
            base.Channel.InsertNotification(notification, toEmailAddress);
        }
        
        public NotificationList GetNotificationsByUserGuid() {
            return base.Channel.GetNotificationsByUserGuid();
        }
        
        public NotificationList GetHomePageNotifications() {
            return base.Channel.GetHomePageNotifications();
        }
        
        public void DeleteNotification(NotificationList notificationList) {
            base.Channel.DeleteNotification(notificationList);
        }
        
        public void SendEmailForMultipleFilesAdd(EmailForMultipleFiles[] fileDetails, long portalIntID, long firmIntID, string userID) {
            base.Channel.SendEmailForMultipleFilesAdd(fileDetails, portalIntID, firmIntID, userID);
        }
    }
}
