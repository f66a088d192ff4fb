namespace Melrilix.Galdalin.Portal.Services.PortalSecurityService {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System;
    

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidatePasswordQuestionResponse", Namespace="http://Galdalin.Net/Portal/ValidatePasswordQuestionResponse")]
    [System.SerializableAttribute()]
    public partial class ValidatePasswordQuestionResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.FirmList FirmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string QuestionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string checkstringField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.FirmList Firm {
            get {
                return this.FirmField;
            }
            set {
                if ((object.ReferenceEquals(this.FirmField, value) != true)) {
                    this.FirmField = value;
                    this.RaisePropertyChanged("Firm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Question {
            get {
                return this.QuestionField;
            }
            set {
                if ((object.ReferenceEquals(this.QuestionField, value) != true)) {
                    this.QuestionField = value;
                    this.RaisePropertyChanged("Question");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string checkstring {
            get {
                return this.checkstringField;
            }
            set {
                if ((object.ReferenceEquals(this.checkstringField, value) != true)) {
                    this.checkstringField = value;
                    this.RaisePropertyChanged("checkstring");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SecurityServiceClient : System.ServiceModel.ClientBase<Melrilix.Galdalin.Portal.Services.PortalSecurityService.ISecurityService>, Melrilix.Galdalin.Portal.Services.PortalSecurityService.ISecurityService {
        
        public SecurityServiceClient() {
        }
        
        public SecurityServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SecurityServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SecurityServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SecurityServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Melrilix.Galdalin.Portal.Services.PortalSecurityService.GetServiceHealthResponse Melrilix.Galdalin.Portal.Services.PortalSecurityService.ISecurityService.GetServiceHealth(Melrilix.Galdalin.Portal.Services.PortalSecurityService.GetServiceHealthRequest request) {
            return base.Channel.GetServiceHealth(request);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.ServiceHealth GetServiceHealth() {
            Melrilix.Galdalin.Portal.Services.PortalSecurityService.GetServiceHealthRequest inValue = new Melrilix.Galdalin.Portal.Services.PortalSecurityService.GetServiceHealthRequest();
            Melrilix.Galdalin.Portal.Services.PortalSecurityService.GetServiceHealthResponse retVal = ((Melrilix.Galdalin.Portal.Services.PortalSecurityService.ISecurityService)(this)).GetServiceHealth(inValue);
            return retVal.GetServiceHealthResult;
        }
        
        public long CreateUser(Melrilix.Galdalin.Portal.Services.PortalSecurityService.User userData) {
            return base.Channel.CreateUser(userData);
        }
        
        public void UpdateUser(Melrilix.Galdalin.Portal.Services.PortalSecurityService.User userData) {
            base.Channel.UpdateUser(userData);
        }
        
        public void UpdateUserProfile(Melrilix.Galdalin.Portal.Services.PortalSecurityService.User userData, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserPasswordQuestionList userPasswordQuestionList) {
            base.Channel.UpdateUserProfile(userData, userPasswordQuestionList);
        }
        
        public void ValidateUserBeforeDelete(Melrilix.Galdalin.Portal.Services.PortalSecurityService.DeleteUserList users) {
            base.Channel.ValidateUserBeforeDelete(users);
        }
        
        public void BulkDeleteUsers(Melrilix.Galdalin.Portal.Services.PortalSecurityService.DeleteUserList users, bool forceDelete) {
            base.Channel.BulkDeleteUsers(users, forceDelete);
        }
        
        public void DeleteUsers(Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList user, bool forceDelete) {
            base.Channel.DeleteUsers(user, forceDelete);
        }
        
        public void DeleteUser(long userIntID, byte[] timestamp) {
            base.Channel.DeleteUser(userIntID, timestamp);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUser(long firmIntID) {
            return base.Channel.GetUser(firmIntID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserByFirmIntIDUserArea(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea) {
            return base.Channel.GetUserByFirmIntIDUserArea(firmIntID, userArea);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserProfileByFirmIntIDUserArea(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea) {
            return base.Channel.GetUserProfileByFirmIntIDUserArea(firmIntID, userArea);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserByFirmIntIDUserAreaPortal(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea, long?portalIntID) {
            return base.Channel.GetUserByFirmIntIDUserAreaPortal(firmIntID, userArea, portalIntID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserByFirmIntIDUserAreaForPortalUser(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea) {
            return base.Channel.GetUserByFirmIntIDUserAreaForPortalUser(firmIntID, userArea);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserByFirmIntIDUserAreaAndUserIntID(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea, long userIntID) {
            return base.Channel.GetUserByFirmIntIDUserAreaAndUserIntID(firmIntID, userArea, userIntID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserProfileByFirmIntIDUserAreaAndUserIntID(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea, long userIntID, long?portalIntID) {
            return base.Channel.GetUserProfileByFirmIntIDUserAreaAndUserIntID(firmIntID, userArea, userIntID, portalIntID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetUserProfileByPortalIntID(long portalIntID) {
            return base.Channel.GetUserProfileByPortalIntID(portalIntID);
        }
        
        public void UpdateDefaultRole(long firmIntID, long userIntID, long oldDefaultRole, long newDefaultRole, Melrilix.Galdalin.Portal.Services.PortalSecurityService.DefaultRoleOption roleOption) {
            base.Channel.UpdateDefaultRole(firmIntID, userIntID, oldDefaultRole, newDefaultRole, roleOption);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.User GetUserByUserIntID(long userIntID) {
            return base.Channel.GetUserByUserIntID(userIntID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.User GetUserDetailsByUserIntID(long userIntID) {
            return base.Channel.GetUserDetailsByUserIntID(userIntID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetEulaReport(long firmIntID) {
            return base.Channel.GetEulaReport(firmIntID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginUser(string emailAddress, string password) {
            return base.Channel.LoginUser(emailAddress, password);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginUserForPortalIntegration(System.Guid firmGuid, string emailAddress, string password) {
            return base.Channel.LoginUserForPortalIntegration(firmGuid, emailAddress, password);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidateLoginResponse ValidateLoginUser(string emailAddress, string password) {
            return base.Channel.ValidateLoginUser(emailAddress, password);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginUserWithFirmIntID(string emailAddress, string password, System.Guid firmGUID) {
            return base.Channel.LoginUserWithFirmIntID(emailAddress, password, firmGUID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidateLoginResponse ValidateLoginUserWithSession(string emailAddress, string password, System.Guid oldSession) {
            return base.Channel.ValidateLoginUserWithSession(emailAddress, password, oldSession);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginUserWithFirmIntIDWithSession(string emailAddress, string password, System.Guid firmGUID, System.Guid oldSession) {
            return base.Channel.LoginUserWithFirmIntIDWithSession(emailAddress, password, firmGUID, oldSession);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse RESTLoginUserWithFirmIntID(string emailAddress, string password, System.Guid firmGUID) {
            return base.Channel.RESTLoginUserWithFirmIntID(emailAddress, password, firmGUID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginUserForPortalSDK(string emailAddress, string password) {
            return base.Channel.LoginUserForPortalSDK(emailAddress, password);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.User GetUserInfo() {
            return base.Channel.GetUserInfo();
        }
        
        public void TrackLogin(Melrilix.Galdalin.Portal.Services.PortalSecurityService.PortalUIType portalUIType) {
            base.Channel.TrackLogin(portalUIType);
        }
        
        public void UpdatePassword(string userID, string oldPassword, string newPassword, string passwordHint) {
            base.Channel.UpdatePassword(userID, oldPassword, newPassword, passwordHint);
        }
        
        public void FirmAdminUpdatePassword(string userID, string password, string passwordHint, bool usePasswordHint) {
            base.Channel.FirmAdminUpdatePassword(userID, password, passwordHint, usePasswordHint);
        }
        
        public string GetSystemGeneratedPassword() {
            return base.Channel.GetSystemGeneratedPassword();
        }
        
        public bool IsUserLoggedIn(long portalIntID) {
            return base.Channel.IsUserLoggedIn(portalIntID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.User GetUserByEmailAddress(string emailAddress) {
            return base.Channel.GetUserByEmailAddress(emailAddress);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.User GetUserByEmailAddressAndFirmIntID(string emailAddress) {
            return base.Channel.GetUserByEmailAddressAndFirmIntID(emailAddress);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetPortalsUserByFirmIntIDAndPortalIntID(long firmIntID, long portalIntID) {
            return base.Channel.GetPortalsUserByFirmIntIDAndPortalIntID(firmIntID, portalIntID);
        }
        
        public void UpdateLogout(long userIntId) {
            base.Channel.UpdateLogout(userIntId);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidatePasswordQuestionResponse ValidatePasswordQuestion(string userID, string question, string answer, System.Guid firmGUID) {
            return base.Channel.ValidatePasswordQuestion(userID, question, answer, firmGUID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse LoginWithPasswordQuestion(string userID, string checkString, System.Guid firmGUID) {
            return base.Channel.LoginWithPasswordQuestion(userID, checkString, firmGUID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse RestLoginWithPasswordQuestion(string userID, string checkString, System.Guid firmGUID) {
            return base.Channel.RestLoginWithPasswordQuestion(userID, checkString, firmGUID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.LoginResponse RestLoginUser(string emailAddress, string password) {
            return base.Channel.RestLoginUser(emailAddress, password);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserList GetCurrentFirmUserByUserArea(Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea userArea) {
            return base.Channel.GetCurrentFirmUserByUserArea(userArea);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.ValidateLoginResponse ClientAxcessValidateLoginUser(string emailAddress, string password) {
            return base.Channel.ClientAxcessValidateLoginUser(emailAddress, password);
        }
        
        public string GetToken() {
            return base.Channel.GetToken();
        }
    }
}
