// Data contracts of the PortalSecurityService service that this part's proxies name but that were not in the tree;
// written in the form of the generated contracts beside them, with the members the callers use.
namespace Melrilix.Galdalin.Portal.Services.PortalSecurityService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityObject", Namespace="http://Galdalin.Net/Portal/EntityObject")]
    public partial class EntityObject : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private EntityMode ModeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityMode Mode {
            get {
                return this.ModeField;
            }
            set {
                if ((object.Equals(this.ModeField, value) != true)) {
                    this.ModeField = value;
                    this.RaisePropertyChanged("Mode");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginResponse", Namespace="http://Galdalin.Net/Portal/LoginResponse")]
    public partial class LoginResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private string TokenField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Token {
            get {
                return this.TokenField;
            }
            set {
                if ((object.Equals(this.TokenField, value) != true)) {
                    this.TokenField = value;
                    this.RaisePropertyChanged("Token");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private string TokenRefreshTimeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TokenRefreshTime {
            get {
                return this.TokenRefreshTimeField;
            }
            set {
                if ((object.Equals(this.TokenRefreshTimeField, value) != true)) {
                    this.TokenRefreshTimeField = value;
                    this.RaisePropertyChanged("TokenRefreshTime");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private string TokenTimeoutField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TokenTimeout {
            get {
                return this.TokenTimeoutField;
            }
            set {
                if ((object.Equals(this.TokenTimeoutField, value) != true)) {
                    this.TokenTimeoutField = value;
                    this.RaisePropertyChanged("TokenTimeout");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private User UserField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public User User {
            get {
                return this.UserField;
            }
            set {
                if ((object.Equals(this.UserField, value) != true)) {
                    this.UserField = value;
                    this.RaisePropertyChanged("User");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private string FirmTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirmType {
            get {
                return this.FirmTypeField;
            }
            set {
                if ((object.Equals(this.FirmTypeField, value) != true)) {
                    this.FirmTypeField = value;
                    this.RaisePropertyChanged("FirmType");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private LoginStatus LoginStatusField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public LoginStatus LoginStatus {
            get {
                return this.LoginStatusField;
            }
            set {
                if ((object.Equals(this.LoginStatusField, value) != true)) {
                    this.LoginStatusField = value;
                    this.RaisePropertyChanged("LoginStatus");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private string MessageField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.Equals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private System.Guid CurrentSessionGuidField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid CurrentSessionGuid {
            get {
                return this.CurrentSessionGuidField;
            }
            set {
                if ((object.Equals(this.CurrentSessionGuidField, value) != true)) {
                    this.CurrentSessionGuidField = value;
                    this.RaisePropertyChanged("CurrentSessionGuid");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceHealth", Namespace="http://Galdalin.Net/Portal/ServiceHealth")]
    public partial class ServiceHealth : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
    public partial class SystemFaultContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAddress", Namespace="http://Galdalin.Net/Portal/UserAddress")]
    public partial class UserAddress : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserSecurityGroup", Namespace="http://Galdalin.Net/Portal/UserSecurityGroup")]
    public partial class UserSecurityGroup : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidateLoginResponse", Namespace="http://Galdalin.Net/Portal/ValidateLoginResponse")]
    public partial class ValidateLoginResponse : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
    public partial class ValidationFault : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserPasswordQuestion", Namespace="http://Galdalin.Net/Portal/UserPasswordQuestion")]
    public partial class UserPasswordQuestion : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserPortal", Namespace="http://Galdalin.Net/Portal/UserPortal")]
    public partial class UserPortal : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DefaultRoleOption", Namespace="http://Galdalin.Net/Portal/DefaultRoleOption")]
    public enum DefaultRoleOption : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FirmSearchType", Namespace="http://Galdalin.Net/Portal/FirmSearchType")]
    public enum FirmSearchType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalType", Namespace="http://Galdalin.Net/Portal/PortalType")]
    public enum PortalType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalUIType", Namespace="http://Galdalin.Net/Portal/PortalUIType")]
    public enum PortalUIType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserArea", Namespace="http://Galdalin.Net/Portal/UserArea")]
    public enum UserArea : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Site = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MELRILIX = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Firm = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalUser = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceProvider = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginStatus", Namespace="http://Galdalin.Net/Portal/LoginStatus")]
    public enum LoginStatus : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PasswordExpired = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PasswordMismatch = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncorrectAccountState = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionMaxedOut = 5,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DeleteUserList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="DeleteUser")]
    public class DeleteUserList : System.Collections.Generic.List<DeleteUser> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FirmList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="Firm")]
    public class FirmList : System.Collections.Generic.List<Firm> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UserList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="User")]
    public class UserList : System.Collections.Generic.List<User> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UserPasswordQuestionList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="UserPasswordQuestion")]
    public class UserPasswordQuestionList : System.Collections.Generic.List<UserPasswordQuestion> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UserPortalList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="UserPortal")]
    public class UserPortalList : System.Collections.Generic.List<UserPortal> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UserSecurityGroupList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="UserSecurityGroup")]
    public class UserSecurityGroupList : System.Collections.Generic.List<UserSecurityGroup> {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetServiceHealth", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetServiceHealthRequest {

        public GetServiceHealthRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetServiceHealthResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetServiceHealthResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ServiceHealth GetServiceHealthResult;

        public GetServiceHealthResponse() {
        }

        public GetServiceHealthResponse(ServiceHealth GetServiceHealthResult) {
            this.GetServiceHealthResult = GetServiceHealthResult;
        }
    }

}
