#pragma warning disable 1591

namespace Melrilix.Galdalin.Portal.Services.PortalSecurityService {
    /// <summary>
    /// Defines the <see cref="ISecurityService" />
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Galdalin.Net/Document/ISecurityService", ConfigurationName="PortalSecurityService.ISecurityService")]
    public interface ISecurityService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGaldalinServiceHealth/GetServiceHealth", ReplyAction="http://tempuri.org/IGaldalinServiceHealth/GetServiceHealthResponse")]
        GetServiceHealthResponse GetServiceHealth(GetServiceHealthRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/CreateUser", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/CreateUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidationFault), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/CreateUserValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/CreateUserSystemFaultContractF" +
            "ault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        long CreateUser(Melrilix.Galdalin.Portal.Services.PortalSecurityService.User userData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateUser", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidationFault), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateUserValidationFaultF" +
            "ault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateUserSystemFaultContra" +
            "ctFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UpdateUser(Melrilix.Galdalin.Portal.Services.PortalSecurityService.User userData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateUserProfile", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateUserProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateUserProfileSystem" +
            "FaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UpdateUserProfile(Melrilix.Galdalin.Portal.Services.PortalSecurityService.User userData, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserPasswordQuestionList userPasswordQuestionList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidateUserBeforeDelete", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidateUserBeforeDeleteResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidationFault), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidateUserBeforeDeleteVa" +
            "lidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidateUserBeforeDeleteSy" +
            "stemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void ValidateUserBeforeDelete(Melrilix.Galdalin.Portal.Services.PortalSecurityService.DeleteUserList users);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/BulkDeleteUsers", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/BulkDeleteUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/BulkDeleteUsersSystemFault" +
            "ContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidationFault), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/BulkDeleteUsersValidationF" +
            "aultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void BulkDeleteUsers(Melrilix.Galdalin.Portal.Services.PortalSecurityService.DeleteUserList users, bool forceDelete);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/DeleteUsers", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/DeleteUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidationFault), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/DeleteUsersValidationFault" +
            "Fault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/DeleteUsersSystemFaultCon" +
            "tractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void DeleteUsers(Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList user, bool forceDelete);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/DeleteUser", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/DeleteUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/DeleteUserSystemFaultCont" +
            "ractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void DeleteUser(long userIntID, byte[] timestamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUser", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserSystemFaultContrac" +
            "tFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUser(long firmIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserArea", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserAreaRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserAre" +
            "aSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserByFirmIntIDUserArea(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserProfileByFirmIntIDUserArea", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserProfileByFirmIntIDUserA" +
            "reaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserProfileByFirmIntID" +
            "UserAreaSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserProfileByFirmIntIDUserArea(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserAreaPortal", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserArea" +
            "PortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserAre" +
            "aPortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserByFirmIntIDUserAreaPortal(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea, System.Nullable<long> portalIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserAreaForPortalUser", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDU" +
            "serAreaForPortalUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserAre" +
            "aForPortalUserSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserByFirmIntIDUserAreaForPortalUser(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserAreaAndUserIntI" +
            "D", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserAreaAndUserIntI" +
            "DResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByFirmIntIDUserAreaAnd" +
            "UserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserByFirmIntIDUserAreaAndUserIntID(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea, long userIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserProfileByFirmIntIDUserArea" +
            "AndUserIntID", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserProfileByFirmIntIDUserArea" +
            "AndUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserProfileByFirmIn" +
            "tIDUserAreaAndUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserProfileByFirmIntIDUserAreaAndUserIntID(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea, long userIntID, System.Nullable<long> portalIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserProfileByPortalIntID", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserProfileByPortalIntIDResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserProfileByPortalIn" +
            "tIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserProfileByPortalIntID(long portalIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateDefaultRole", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateDefaultRoleResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateDefaultRoleSystem" +
            "FaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UpdateDefaultRole(long firmIntID, long userIntID, long oldDefaultRole, long newDefaultRole, Melrilix.Galdalin.Portal.Services.PortalSecurityService.DefaultRoleOption roleOption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByUserIntID", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByUserIntIDSystem" +
            "FaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.User GetUserByUserIntID(long userIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserDetailsByUserIntID", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserDetailsByUserIntIDRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserDetailsByUserIntID" +
            "SystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.User GetUserDetailsByUserIntID(long userIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetEulaReport", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetEulaReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetEulaReportSystemFaultC" +
            "ontractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetEulaReport(long firmIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUser", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserSystemFaultContr" +
            "actFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginUser(string emailAddress, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserForPortalIntegration", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserForPortalIntegrationRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserForPortalIntegr" +
            "ationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginUserForPortalIntegration(System.Guid firmGuid, string emailAddress, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidateLoginUser", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidateLoginUserResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidateLoginUserSyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidateLoginResponse ValidateLoginUser(string emailAddress, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserWithFirmIntID", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserWithFirmIntIDRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserWithFirmIntIDS" +
            "ystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginUserWithFirmIntID(string emailAddress, string password, System.Guid firmGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidateLoginUserWithSession", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidateLoginUserWithSessionRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidateLoginUserWithSe" +
            "ssionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidateLoginResponse ValidateLoginUserWithSession(string emailAddress, string password, System.Guid oldSession);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserWithFirmIntIDWithSession", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserWithFirmIntIDWithSessi" +
            "onResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserWithFirmIntIDWit" +
            "hSessionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginUserWithFirmIntIDWithSession(string emailAddress, string password, System.Guid firmGUID, System.Guid oldSession);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/RESTLoginUserWithFirmIntID", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/RESTLoginUserWithFirmIntIDRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/RESTLoginUserWithFirmInt" +
            "IDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse RESTLoginUserWithFirmIntID(string emailAddress, string password, System.Guid firmGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserForPortalSDK", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserForPortalSDKResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginUserForPortalSDK" +
            "SystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginUserForPortalSDK(string emailAddress, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserInfo", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserInfoSystemFaultCo" +
            "ntractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.User GetUserInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/TrackLogin", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/TrackLoginResponse")]
        void TrackLogin(Melrilix.Galdalin.Portal.Services.PortalSecurityService.PortalUIType portalUIType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdatePassword", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdatePasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdatePasswordSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UpdatePassword(string userID, string oldPassword, string newPassword, string passwordHint);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/FirmAdminUpdatePassword", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/FirmAdminUpdatePasswordRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/FirmAdminUpdatePassword" +
            "SystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void FirmAdminUpdatePassword(string userID, string password, string passwordHint, bool usePasswordHint);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetSystemGeneratedPassword", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetSystemGeneratedPasswordRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetSystemGeneratedPassw" +
            "ordSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        string GetSystemGeneratedPassword();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/IsUserLoggedIn", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/IsUserLoggedInResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/IsUserLoggedInSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        bool IsUserLoggedIn(long portalIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByEmailAddress", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByEmailAddressResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByEmailAddressSyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.User GetUserByEmailAddress(string emailAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByEmailAddressAndFirmIntID", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByEmailAddressAnd" +
            "FirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetUserByEmailAddressAnd" +
            "FirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.User GetUserByEmailAddressAndFirmIntID(string emailAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetPortalsUserByFirmIntIDAndPorta" +
            "lIntID", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetPortalsUserByFirmIntIDAndPorta" +
            "lIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetPortalsUserByFirmIntI" +
            "DAndPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetPortalsUserByFirmIntIDAndPortalIntID(long firmIntID, long portalIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateLogout", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateLogoutRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/UpdateLogoutSystemFault" +
            "ContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UpdateLogout(long userIntId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidatePasswordQuestion", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidatePasswordQuestionRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ValidatePasswordQuestionS" +
            "ystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidatePasswordQuestionResponse ValidatePasswordQuestion(string userID, string question, string answer, System.Guid firmGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginWithPasswordQuestion", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginWithPasswordQuestionRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidationFault), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginWithPasswordQuestionV" +
            "alidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/LoginWithPasswordQues" +
            "tionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginWithPasswordQuestion(string userID, string checkString, System.Guid firmGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/RestLoginWithPasswordQuestion", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/RestLoginWithPasswordQuestionRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/RestLoginWithPasswordQ" +
            "uestionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidationFault), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/RestLoginWithPasswordQ" +
            "uestionValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse RestLoginWithPasswordQuestion(string userID, string checkString, System.Guid firmGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/RestLoginUser", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/RestLoginUserResponse")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse RestLoginUser(string emailAddress, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetCurrentFirmUserByUserA" +
            "rea", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetCurrentFirmUserByUserA" +
            "reaResponse")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetCurrentFirmUserByUserArea(Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ClientAxcessValidateLoginUser", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/ClientAxcessValidateLogin" +
            "UserResponse")]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidateLoginResponse ClientAxcessValidateLoginUser(string emailAddress, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetToken", ReplyAction="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidationFault), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetTokenValidationFaultFaul" +
            "t", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract), Action="http://Galdalin.Net/Document/ISecurityService/ISecurityService/GetTokenSystemFaultCont" +
            "ractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        string GetToken();
    }
    
    /// <summary>
    /// Defines the <see cref="LicenseType" />
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseType", Namespace="http://Galdalin.Net/Portal/LicenseType")]
    public enum LicenseType : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Basic = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Premier = 1,
    }
}

#pragma warning restore 1591
