// Data contracts of the PortalAdmin service that this part's proxies name but that were not in the tree;
// written in the form of the generated contracts beside them, with the members the callers use.
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuditLogStorage", Namespace="http://Galdalin.Net/Portal/AuditLogStorage")]
    public partial class AuditLogStorage : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CollaborationFolderTemplate", Namespace="http://Galdalin.Net/Portal/CollaborationFolderTemplate")]
    public partial class CollaborationFolderTemplate : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FirmLogoResponce", Namespace="http://Galdalin.Net/Portal/FirmLogoResponce")]
    public partial class FirmLogoResponce : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalListResponce", Namespace="http://Galdalin.Net/Portal/PortalListResponce")]
    public partial class PortalListResponce : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalResponse", Namespace="http://Galdalin.Net/Portal/PortalResponse")]
    public partial class PortalResponse : EntityObject {

        [System.Runtime.Serialization.OptionalField()]
        private long PortalIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID {
            get {
                return this.PortalIntIDField;
            }
            set {
                if ((object.Equals(this.PortalIntIDField, value) != true)) {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalSearchRequest", Namespace="http://Galdalin.Net/Portal/PortalSearchRequest")]
    public partial class PortalSearchRequest : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalSearchResponse", Namespace="http://Galdalin.Net/Portal/PortalSearchResponse")]
    public partial class PortalSearchResponse : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SFEIncomingFileRequest", Namespace="http://Galdalin.Net/Portal/SFEIncomingFileRequest")]
    public partial class SFEIncomingFileRequest : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SFERecipient", Namespace="http://Galdalin.Net/Portal/SFERecipient")]
    public partial class SFERecipient : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="User", Namespace="http://Galdalin.Net/Portal/User")]
    public partial class User : EntityObject {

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
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAndFirmInformation", Namespace="http://Galdalin.Net/Portal/UserAndFirmInformation")]
    public partial class UserAndFirmInformation : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserSecurityGroup", Namespace="http://Galdalin.Net/Portal/UserSecurityGroup")]
    public partial class UserSecurityGroup : EntityObject {

        [System.Runtime.Serialization.OptionalField()]
        private long UserSecurityGroupIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserSecurityGroupIntID {
            get {
                return this.UserSecurityGroupIntIDField;
            }
            set {
                if ((object.Equals(this.UserSecurityGroupIntIDField, value) != true)) {
                    this.UserSecurityGroupIntIDField = value;
                    this.RaisePropertyChanged("UserSecurityGroupIntID");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private long UserIntIdField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserIntId {
            get {
                return this.UserIntIdField;
            }
            set {
                if ((object.Equals(this.UserIntIdField, value) != true)) {
                    this.UserIntIdField = value;
                    this.RaisePropertyChanged("UserIntId");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private long PortalIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID {
            get {
                return this.PortalIntIDField;
            }
            set {
                if ((object.Equals(this.PortalIntIDField, value) != true)) {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private long SecurityGroupIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SecurityGroupIntID {
            get {
                return this.SecurityGroupIntIDField;
            }
            set {
                if ((object.Equals(this.SecurityGroupIntIDField, value) != true)) {
                    this.SecurityGroupIntIDField = value;
                    this.RaisePropertyChanged("SecurityGroupIntID");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private string SecurityGroupField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SecurityGroup {
            get {
                return this.SecurityGroupField;
            }
            set {
                if ((object.ReferenceEquals(this.SecurityGroupField, value) != true)) {
                    this.SecurityGroupField = value;
                    this.RaisePropertyChanged("SecurityGroup");
                }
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalAccess", Namespace="http://Galdalin.Net/Portal/PortalAccess")]
    public partial class PortalAccess : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalAnnouncements", Namespace="http://Galdalin.Net/Portal/PortalAnnouncements")]
    public partial class PortalAnnouncements : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccessGroupBasedOn", Namespace="http://Galdalin.Net/Portal/AccessGroupBasedOn")]
    public enum AccessGroupBasedOn : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Self = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Portal = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccessGroupType", Namespace="http://Galdalin.Net/Portal/AccessGroupType")]
    public enum AccessGroupType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DaysOfWeek", Namespace="http://Galdalin.Net/Portal/DaysOfWeek")]
    public enum DaysOfWeek : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityMode", Namespace="http://Galdalin.Net/Portal/EntityMode")]
    public enum EntityMode : short {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unchanged = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Modified = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityType", Namespace="http://Galdalin.Net/Portal/EntityType")]
    public enum EntityType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileSource", Namespace="http://Galdalin.Net/Portal/FileSource")]
    public enum FileSource : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileStatus", Namespace="http://Galdalin.Net/Portal/FileStatus")]
    public enum FileStatus : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FirmSearchType", Namespace="http://Galdalin.Net/Portal/FirmSearchType")]
    public enum FirmSearchType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseType", Namespace="http://Galdalin.Net/Portal/LicenseType")]
    public enum LicenseType : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Standard = 0,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Permission", Namespace="http://Galdalin.Net/Portal/Permission")]
    public enum Permission : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalType", Namespace="http://Galdalin.Net/Portal/PortalType")]
    public enum PortalType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductType", Namespace="http://Galdalin.Net/Portal/ProductType")]
    public enum ProductType : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchType", Namespace="http://Galdalin.Net/Portal/SearchType")]
    public enum SearchType : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContainAllTheText = 0,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SecurityGroupType", Namespace="http://Galdalin.Net/Portal/SecurityGroupType")]
    public enum SecurityGroupType : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Portal = 0,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAccessAuditReportType", Namespace="http://Galdalin.Net/Portal/UserAccessAuditReportType")]
    public enum UserAccessAuditReportType : int {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="UserPortalBasedOn", Namespace="http://Galdalin.Net/Portal/UserPortalBasedOn")]
    public enum UserPortalBasedOn : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Portal = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Group = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AccessAuditUserList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="AccessAuditUser")]
    public class AccessAuditUserList : System.Collections.Generic.List<AccessAuditUser> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AccessGroupList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="AccessGroup")]
    public class AccessGroupList : System.Collections.Generic.List<AccessGroup> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AccessGroupPortalDataList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="AccessGroupPortalData")]
    public class AccessGroupPortalDataList : System.Collections.Generic.List<AccessGroupPortalData> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AccessGroupPortalIntIDInfoList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="AccessGroupPortalIntIDInfo")]
    public class AccessGroupPortalIntIDInfoList : System.Collections.Generic.List<AccessGroupPortalIntIDInfo> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AccessGroupPortalList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="AccessGroupPortal")]
    public class AccessGroupPortalList : System.Collections.Generic.List<AccessGroupPortal> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AccessGroupUserList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="AccessGroupUser")]
    public class AccessGroupUserList : System.Collections.Generic.List<AccessGroupUser> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AnnouncementPortalListList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="AnnouncementPortalList")]
    public class AnnouncementPortalListList : System.Collections.Generic.List<AnnouncementPortalList> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AnnouncementsList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="Announcements")]
    public class AnnouncementsList : System.Collections.Generic.List<Announcements> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AuditPurgeConfigureList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="AuditPurgeConfigure")]
    public class AuditPurgeConfigureList : System.Collections.Generic.List<AuditPurgeConfigure> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AuditTrialConfigList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="AuditTrialConfig")]
    public class AuditTrialConfigList : System.Collections.Generic.List<AuditTrialConfig> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BatchClientFolderList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="BatchClientFolder")]
    public class BatchClientFolderList : System.Collections.Generic.List<BatchClientFolder> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BatchClientIntegrationList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="BatchClientIntegration")]
    public class BatchClientIntegrationList : System.Collections.Generic.List<BatchClientIntegration> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ClientAreaFolderList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="ClientAreaFolder")]
    public class ClientAreaFolderList : System.Collections.Generic.List<ClientAreaFolder> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="CollaborationFolderTemplateList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="CollaborationFolderTemplate")]
    public class CollaborationFolderTemplateList : System.Collections.Generic.List<CollaborationFolderTemplate> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DiskSpaceList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="DiskSpace")]
    public class DiskSpaceList : System.Collections.Generic.List<DiskSpace> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="EntityClassList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="EntityClass")]
    public class EntityClassList : System.Collections.Generic.List<EntityClass> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileClassList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="FileClass")]
    public class FileClassList : System.Collections.Generic.List<FileClass> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileSubclassList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="FileSubclass")]
    public class FileSubclassList : System.Collections.Generic.List<FileSubclass> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FirmList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="Firm")]
    public class FirmList : System.Collections.Generic.List<Firm> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FolderRetentionList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="FolderRetention")]
    public class FolderRetentionList : System.Collections.Generic.List<FolderRetention> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="GaldalinClientIDMappingList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="GaldalinClientIDMapping")]
    public class GaldalinClientIDMappingList : System.Collections.Generic.List<GaldalinClientIDMapping> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="GlobalStorageList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="GlobalStorage")]
    public class GlobalStorageList : System.Collections.Generic.List<GlobalStorage> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ImportBatchClientList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="ImportBatchClient")]
    public class ImportBatchClientList : System.Collections.Generic.List<ImportBatchClient> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ImportPortalList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="ImportPortal")]
    public class ImportPortalList : System.Collections.Generic.List<ImportPortal> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="LastLoginAccessList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="LastLoginAccess")]
    public class LastLoginAccessList : System.Collections.Generic.List<LastLoginAccess> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="LicenseUsedList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="LicenseUsed")]
    public class LicenseUsedList : System.Collections.Generic.List<LicenseUsed> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="LoginPanelDataList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="LoginPanelData")]
    public class LoginPanelDataList : System.Collections.Generic.List<LoginPanelData> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="LuPasswordQuestionList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="LuPasswordQuestion")]
    public class LuPasswordQuestionList : System.Collections.Generic.List<LuPasswordQuestion> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="LuUserEntityAuditTypeList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="LuUserEntityAuditType")]
    public class LuUserEntityAuditTypeList : System.Collections.Generic.List<LuUserEntityAuditType> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="MELRILIXAuditLogList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="MELRILIXAuditLog")]
    public class MELRILIXAuditLogList : System.Collections.Generic.List<MELRILIXAuditLog> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ManagePortalInformationList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="ManagePortalInformation")]
    public class ManagePortalInformationList : System.ComponentModel.BindingList<ManagePortalInformation> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalAccessList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalAccess")]
    public class PortalAccessList : System.Collections.Generic.List<PortalAccess> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalAnnouncementsList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalAnnouncements")]
    public class PortalAnnouncementsList : System.Collections.Generic.List<PortalAnnouncements> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalApproverList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalApprover")]
    public class PortalApproverList : System.Collections.Generic.List<PortalApprover> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalConfigurationList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalConfiguration")]
    public class PortalConfigurationList : System.Collections.Generic.List<PortalConfiguration> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalCustomFolderList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalCustomFolder")]
    public class PortalCustomFolderList : System.Collections.Generic.List<PortalCustomFolder> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalDetailList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalDetail")]
    public class PortalDetailList : System.Collections.Generic.List<PortalDetail> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalDiskSpaceList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalDiskSpace")]
    public class PortalDiskSpaceList : System.Collections.Generic.List<PortalDiskSpace> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalExtendedDetailList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalExtendedDetail")]
    public class PortalExtendedDetailList : System.Collections.Generic.List<PortalExtendedDetail> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalInformationList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalInformation")]
    public class PortalInformationList : System.Collections.Generic.List<PortalInformation> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalLicenseList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalLicense")]
    public class PortalLicenseList : System.Collections.Generic.List<PortalLicense> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalSecuringFolderList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalSecuringFolder")]
    public class PortalSecuringFolderList : System.Collections.Generic.List<PortalSecuringFolder> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalStorageList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalStorage")]
    public class PortalStorageList : System.Collections.Generic.List<PortalStorage> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalUsageList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalUsage")]
    public class PortalUsageList : System.Collections.Generic.List<PortalUsage> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PortalUserList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PortalUser")]
    public class PortalUserList : System.Collections.Generic.List<PortalUser> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="RecentlyAccessedPortalsList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="RecentlyAccessedPortals")]
    public class RecentlyAccessedPortalsList : System.Collections.Generic.List<RecentlyAccessedPortals> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ReminderList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="Reminder")]
    public class ReminderList : System.Collections.Generic.List<Reminder> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SFEFileMetadataList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="SFEFileMetadata")]
    public class SFEFileMetadataList : System.Collections.Generic.List<SFEFileMetadata> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SecurityGroupDetailList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="SecurityGroupDetail")]
    public class SecurityGroupDetailList : System.Collections.Generic.List<SecurityGroupDetail> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SecurityGroupList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="SecurityGroup")]
    public class SecurityGroupList : System.Collections.Generic.List<SecurityGroup> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SecurityGroupModuleList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="SecurityGroupModule")]
    public class SecurityGroupModuleList : System.Collections.Generic.List<SecurityGroupModule> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SecurityGroupPermissionList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="SecurityGroupPermission")]
    public class SecurityGroupPermissionList : System.Collections.Generic.List<SecurityGroupPermission> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="StorageDetailsList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="StorageDetails")]
    public class StorageDetailsList : System.Collections.Generic.List<StorageDetails> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="TaskAssignedList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="TaskAssigned")]
    public class TaskAssignedList : System.Collections.Generic.List<TaskAssigned> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="TaskList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="Task")]
    public class TaskList : System.Collections.Generic.List<Task> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="TaxMappingList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="TaxMapping")]
    public class TaxMappingList : System.Collections.Generic.List<TaxMapping> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ThemesList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="Themes")]
    public class ThemesList : System.Collections.Generic.List<Themes> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UserAccessAuditList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="UserAccessAudit")]
    public class UserAccessAuditList : System.Collections.Generic.List<UserAccessAudit> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UserEntityAuditList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="UserEntityAudit")]
    public class UserEntityAuditList : System.Collections.Generic.List<UserEntityAudit> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UserList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="User")]
    public class UserList : System.Collections.Generic.List<User> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UserNotLoggedInList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="UserNotLoggedIn")]
    public class UserNotLoggedInList : System.Collections.Generic.List<UserNotLoggedIn> {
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="YearList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="Year")]
    public class YearList : System.Collections.Generic.List<Year> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="longList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="long")]
    public class longList : System.Collections.Generic.List<long> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="stringList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="string")]
    public class stringList : System.Collections.Generic.List<string> {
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
