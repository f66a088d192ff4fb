namespace Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService {
    using System.Runtime.Serialization;
    using System;
    

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceHealth", Namespace="http://schemas.datacontract.org/2004/07/MELRILIX.Infrastructure.Services")]
    [System.SerializableAttribute()]
    public partial class ServiceHealth : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsHealthyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UniqueValueField;
        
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
        public bool IsHealthy {
            get {
                return this.IsHealthyField;
            }
            set {
                if ((this.IsHealthyField.Equals(value) != true)) {
                    this.IsHealthyField = value;
                    this.RaisePropertyChanged("IsHealthy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UniqueValue {
            get {
                return this.UniqueValueField;
            }
            set {
                if ((this.UniqueValueField.Equals(value) != true)) {
                    this.UniqueValueField = value;
                    this.RaisePropertyChanged("UniqueValue");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailSmartTag", Namespace="http://Galdalin.Net/Portal/EmailSmartTag")]
    [System.SerializableAttribute()]
    public partial class EmailSmartTag : Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailSmartTagIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EmailSmartTagIntID {
            get {
                return this.EmailSmartTagIntIDField;
            }
            set {
                if ((this.EmailSmartTagIntIDField.Equals(value) != true)) {
                    this.EmailSmartTagIntIDField = value;
                    this.RaisePropertyChanged("EmailSmartTagIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailEvent", Namespace="http://Galdalin.Net/Portal/EmailEvent")]
    [System.SerializableAttribute()]
    public partial class EmailEvent : Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailEventTemplateIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailEventTemplateNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EventConfiguredField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EmailEventTemplateIntID {
            get {
                return this.EmailEventTemplateIntIDField;
            }
            set {
                if ((this.EmailEventTemplateIntIDField.Equals(value) != true)) {
                    this.EmailEventTemplateIntIDField = value;
                    this.RaisePropertyChanged("EmailEventTemplateIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailEventTemplateName {
            get {
                return this.EmailEventTemplateNameField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailEventTemplateNameField, value) != true)) {
                    this.EmailEventTemplateNameField = value;
                    this.RaisePropertyChanged("EmailEventTemplateName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EventConfigured {
            get {
                return this.EventConfiguredField;
            }
            set {
                if ((this.EventConfiguredField.Equals(value) != true)) {
                    this.EventConfiguredField = value;
                    this.RaisePropertyChanged("EventConfigured");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailForMultipleFiles", Namespace="http://Galdalin.Net/Portal/EmailEvent")]
    [System.SerializableAttribute()]
    public partial class EmailForMultipleFiles : Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FileGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FolderGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FolderPathField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FileGuid {
            get {
                return this.FileGuidField;
            }
            set {
                if ((this.FileGuidField.Equals(value) != true)) {
                    this.FileGuidField = value;
                    this.RaisePropertyChanged("FileGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this.FileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FileNameField, value) != true)) {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FolderGuid {
            get {
                return this.FolderGuidField;
            }
            set {
                if ((this.FolderGuidField.Equals(value) != true)) {
                    this.FolderGuidField = value;
                    this.RaisePropertyChanged("FolderGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FolderPath {
            get {
                return this.FolderPathField;
            }
            set {
                if ((object.ReferenceEquals(this.FolderPathField, value) != true)) {
                    this.FolderPathField = value;
                    this.RaisePropertyChanged("FolderPath");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Notification", Namespace="http://Galdalin.Net/Portal/Notification")]
    [System.SerializableAttribute()]
    public partial class Notification : Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DetailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FromEmailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long NotificationIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PriorityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreatedDtTm {
            get {
                return this.CreatedDtTmField;
            }
            set {
                if ((this.CreatedDtTmField.Equals(value) != true)) {
                    this.CreatedDtTmField = value;
                    this.RaisePropertyChanged("CreatedDtTm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Details {
            get {
                return this.DetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.DetailsField, value) != true)) {
                    this.DetailsField = value;
                    this.RaisePropertyChanged("Details");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FromEmailAddress {
            get {
                return this.FromEmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.FromEmailAddressField, value) != true)) {
                    this.FromEmailAddressField = value;
                    this.RaisePropertyChanged("FromEmailAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long NotificationIntID {
            get {
                return this.NotificationIntIDField;
            }
            set {
                if ((this.NotificationIntIDField.Equals(value) != true)) {
                    this.NotificationIntIDField = value;
                    this.RaisePropertyChanged("NotificationIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Priority {
            get {
                return this.PriorityField;
            }
            set {
                if ((object.ReferenceEquals(this.PriorityField, value) != true)) {
                    this.PriorityField = value;
                    this.RaisePropertyChanged("Priority");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Title {
            get {
                return this.TitleField;
            }
            set {
                if ((object.ReferenceEquals(this.TitleField, value) != true)) {
                    this.TitleField = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserIntID {
            get {
                return this.UserIntIDField;
            }
            set {
                if ((this.UserIntIDField.Equals(value) != true)) {
                    this.UserIntIDField = value;
                    this.RaisePropertyChanged("UserIntID");
                }
            }
        }
    }
}
