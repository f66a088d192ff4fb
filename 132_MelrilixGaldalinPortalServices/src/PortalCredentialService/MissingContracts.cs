// Data contracts of the PortalCredentialService service that this part's proxies name but that were not in the tree;
// written in the form of the generated contracts beside them, with the members the callers use.
namespace Melrilix.Galdalin.Portal.Services.PortalCredentialService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalLoginCredential", Namespace="http://Galdalin.Net/Portal/PortalLoginCredential")]
    public partial class PortalLoginCredential : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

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
        private long FirmIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                if ((object.Equals(this.FirmIntIDField, value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private System.Guid FirmGUIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FirmGUID {
            get {
                return this.FirmGUIDField;
            }
            set {
                if ((object.Equals(this.FirmGUIDField, value) != true)) {
                    this.FirmGUIDField = value;
                    this.RaisePropertyChanged("FirmGUID");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private long UserIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserIntID {
            get {
                return this.UserIntIDField;
            }
            set {
                if ((object.Equals(this.UserIntIDField, value) != true)) {
                    this.UserIntIDField = value;
                    this.RaisePropertyChanged("UserIntID");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private System.Guid UserGUIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid UserGUID {
            get {
                return this.UserGUIDField;
            }
            set {
                if ((object.Equals(this.UserGUIDField, value) != true)) {
                    this.UserGUIDField = value;
                    this.RaisePropertyChanged("UserGUID");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private string UserNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.Equals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private string PasswordField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.Equals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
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

}
