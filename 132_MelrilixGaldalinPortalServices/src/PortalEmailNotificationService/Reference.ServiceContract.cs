namespace Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailCheckStatus", Namespace="http://Galdalin.Net/Portal/EmailCheckStatus")]
    public enum EmailCheckStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UncheckedEnabled = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckedEnabled = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UncheckedDisabled = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckedDisabled = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailEventType", Namespace="http://Galdalin.Net/Portal/EmailEventType")]
    public enum EmailEventType : long {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalSetup = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalDeleted = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ScanReturnRoutingErrors = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckInFiletoPortal = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalFileApprovedRejected = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalUserCreated = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalUserPasswordChange = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalUserForgottenPassword = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PublishDocumenttoPortal = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SecurityAlert = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DiskSpace = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecycleBinSize = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DocumentRecycleBin = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddFilestoPortalbyFirmUser = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirmUserCreated = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirmUserForgottenPassword = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckInFileToPortalByFirmUserStandAlone = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddDocumentToPortalReadyForReview = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddFilestoPortalbyPortalUser = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckFilestoStandAlonePortalbyPortalUser = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalUserCreatedTempPassword = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileDownload = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileoverwrittenbyPortalUser = 31,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailFromType", Namespace="http://Galdalin.Net/Portal/EmailFromType")]
    public enum EmailFromType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirmAdministratorWhoCreatedThePortal = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserWhoInitiatedEvent = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpecificFirmUser = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OtherEmailaddress = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalAdmin = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalApprover = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirmUsersWhohaveAccesstothePortal = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SupportEmail = 7,
    }
    
    /// <summary>
    /// Email priority levels
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailPriority", Namespace="http://schemas.datacontract.org/2004/07/MELRILIX.Galdalin.Portal.BusinessEntities.Ema" +
        "ilNotification")]
    public enum EmailPriority : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        High = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Low = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Normal = 0,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityMode", Namespace="http://Galdalin.Net/Portal/EntityMode")]
    public enum EntityMode : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Changed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unchanged = 0,
    }
    
    /// <summary>
    /// Portal Email Notification. Provides operations for email event configuration and user notifications
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Galdalin.Net/Portal/IEmailNotificationService", ConfigurationName="PortalEmailNotificationService.IEmailNotificationService")]
    public interface IEmailNotificationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGaldalinServiceHealth/GetServiceHealth", ReplyAction="http://tempuri.org/IGaldalinServiceHealth/GetServiceHealthResponse")]
        GetServiceHealthResponse GetServiceHealth(GetServiceHealthRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetAllFrom" +
            "EmailSmartTagSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetAllFromE" +
            "mailSmartTag", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetAllFrom" +
            "EmailSmartTagResponse")]
        EmailSmartTagList GetAllFromEmailSmartTag(long emailEventTemplateIntID);

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetEmail" +
            "EventListSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetEmail" +
            "EventList", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetEmail" +
            "EventListResponse")]
        EmailEventList GetEmailEventList(long firmIntID);

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/IsEmailE" +
            "ventConfiguredSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/IsEmailE" +
            "ventConfigured", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/IsEmailE" +
            "ventConfiguredResponse")]
        bool IsEmailEventConfigured(long firmIntID, EmailEventType emailEventType);

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetEmail" +
            "ConfigurationByFirmIntIdSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetEmail" +
            "ConfigurationByFirmIntId", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetEmail" +
            "ConfigurationByFirmIntIdResponse")]
        EmailEventConfigurationList GetEmailConfigurationByFirmIntId(long firmIntID);

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetDefa" +
            "ultEmailConfigByEmailEventTemplateIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetDefa" +
            "ultEmailConfigByEmailEventTemplateIntID", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetDefa" +
            "ultEmailConfigByEmailEventTemplateIntIDResponse")]
        EmailEventConfiguration GetDefaultEmailConfigByEmailEventTemplateIntID(long emailEventTemplateIntID);

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Insert" +
            "DefaultEmailEventTemplatesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Insert" +
            "DefaultEmailEventTemplatesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Insert" +
            "DefaultEmailEventTemplates", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Insert" +
            "DefaultEmailEventTemplatesResponse")]
        void InsertDefaultEmailEventTemplates(long firmIntID, EmailEventList emailEventList, string createdBy);

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Update" +
            "EmailEventConfigurationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Update" +
            "EmailEventConfigurationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Update" +
            "EmailEventConfiguration", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Update" +
            "EmailEventConfigurationResponse")]
        void UpdateEmailEventConfiguration(EmailEventConfiguration emailEventConfiguration);

        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Synchro" +
            "nizeEmailEventConfigurationsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Synchro" +
            "nizeEmailEventConfigurationsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Synchro" +
            "nizeEmailEventConfigurations", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Synchro" +
            "nizeEmailEventConfigurationsResponse")]
        void SynchronizeEmailEventConfigurations(long firmIntID, EmailEventConfigurationList documentEmailConfigList);

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Inser" +
            "tNotificationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Inser" +
            "tNotificationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Inser" +
            "tNotification", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Inser" +
            "tNotificationResponse")]
        void InsertNotification(Notification notification, string toEmailAddress);

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetNotifi" +
            "cationsByUserGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetNotifi" +
            "cationsByUserGuid", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetNotifi" +
            "cationsByUserGuidResponse")]
        NotificationList GetNotificationsByUserGuid();

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetHome" +
            "PageNotificationsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetHome" +
            "PageNotifications", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/GetHome" +
            "PageNotificationsResponse")]
        NotificationList GetHomePageNotifications();

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Delete" +
            "NotificationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Delete" +
            "Notification", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/Delete" +
            "NotificationResponse")]
        void DeleteNotification(NotificationList notificationList);

        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/SendEma" +
            "ilForMultipleFilesAddSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/SendEma" +
            "ilForMultipleFilesAdd", ReplyAction="http://Galdalin.Net/Portal/IEmailNotificationService/IEmailNotificationService/SendEma" +
            "ilForMultipleFilesAddResponse")]
        void SendEmailForMultipleFilesAdd(Galdalin.Portal.Services.PortalEmailNotificationService.EmailForMultipleFiles[] fileDetails, long portalIntID, long firmIntID, string userID);
    }
}
