using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	[DebuggerStepThrough]
	[DataContract(Name = "EntityObject", Namespace = "http://schemas.melrilix.com/ProSystemfx/FAM/EntityObject")]
	[KnownType(typeof(BatchClientFolder))]
	[KnownType(typeof(LuPasswordQuestion))]
	[KnownType(typeof(StorageDetails))]
	[KnownType(typeof(LuUserEntityAuditType))]
	[KnownType(typeof(SecurityGroup))]
	[KnownType(typeof(SecurityGroupDetail))]
	[KnownType(typeof(FolderRetention))]
	[KnownType(typeof(UserPortal))]
	[KnownType(typeof(Reminder))]
	[KnownType(typeof(CollaborationFolderTemplateDetail))]
	[KnownType(typeof(UserAccessAudit))]
	[KnownType(typeof(GlobalStorage))]
	[KnownType(typeof(PortalIntegration))]
	[KnownType(typeof(PortalApprover))]
	[KnownType(typeof(SFEStorageDetail))]
	[KnownType(typeof(UserHomePagePanel))]
	[KnownType(typeof(AccessGroupUser))]
	[KnownType(typeof(RecycleBinConfigure))]
	[KnownType(typeof(ClientAreaFolder))]
	[KnownType(typeof(AnnouncementPortalList))]
	[KnownType(typeof(EULA))]
	[KnownType(typeof(EntityClass))]
	[KnownType(typeof(PortalSDKCredential))]
	[KnownType(typeof(PortalUser))]
	[KnownType(typeof(PortalSecuringFolder))]
	[KnownType(typeof(PortalCustomFolder))]
	[KnownType(typeof(MELRILIXAuditLog))]
	[KnownType(typeof(AccessGroupPortal))]
	[KnownType(typeof(AccessGroupPortalIntIDInfo))]
	[KnownType(typeof(AccessGroupPortalData))]
	[KnownType(typeof(ManagePortalInformation))]
	[KnownType(typeof(Task))]
	[KnownType(typeof(TaskAssigned))]
	[KnownType(typeof(DiskSpace))]
	[KnownType(typeof(UserEntityAudit))]
	[KnownType(typeof(AuditTrialConfig))]
	[KnownType(typeof(AuditPurgeConfigure))]
	[KnownType(typeof(UserAccessAuditConstraint))]
	[KnownType(typeof(AccessAuditUser))]
	[KnownType(typeof(FileSubclass))]
	[KnownType(typeof(PortalConfiguration))]
	[KnownType(typeof(UserPasswordQuestion))]
	[KnownType(typeof(PortalUsage))]
	[KnownType(typeof(LoginPanelData))]
	[KnownType(typeof(SFESendFile))]
	[KnownType(typeof(SFEFileMetadata))]
	[KnownType(typeof(User))]
	[KnownType(typeof(UserAddress))]
	[KnownType(typeof(UserSecurityGroup))]
	[KnownType(typeof(CollaborationFolderTemplate))]
	[KnownType(typeof(AuditLogStorage))]
	[KnownType(typeof(PortalInformation))]
	[KnownType(typeof(EULAAcceptance))]
	[KnownType(typeof(ImportPortal))]
	[KnownType(typeof(PortalLicense))]
	[KnownType(typeof(SecurityGroupModule))]
	[KnownType(typeof(BatchClientIntegration))]
	[KnownType(typeof(ImportClientResult))]
	[KnownType(typeof(ImportBatchClient))]
	[KnownType(typeof(PortalDetail))]
	[KnownType(typeof(AccessGroup))]
	[KnownType(typeof(RecentlyAccessedPortals))]
	[KnownType(typeof(PortalDiskSpace))]
	[KnownType(typeof(GaldalinClientIDMapping))]
	[KnownType(typeof(Announcements))]
	[KnownType(typeof(FirmConfiguration))]
	[KnownType(typeof(LicenseUsed))]
	[KnownType(typeof(TaxMapping))]
	[KnownType(typeof(UserAccessAuditResultEntity))]
	[KnownType(typeof(LastLoginAccess))]
	[KnownType(typeof(ImportResult))]
	[KnownType(typeof(FirmLogo))]
	[KnownType(typeof(UserAuditActivityReport))]
	[KnownType(typeof(DiskSpaceUsage))]
	[KnownType(typeof(Firm))]
	[KnownType(typeof(FileClass))]
	[KnownType(typeof(ImportGaldalinClientIDResult))]
	[KnownType(typeof(Year))]
	[KnownType(typeof(PortalExtendedDetail))]
	[KnownType(typeof(UserLogo))]
	[KnownType(typeof(UserNotLoggedIn))]
	[KnownType(typeof(Themes))]
	[KnownType(typeof(LuBatchClientApplication))]
	public class EntityObject : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
		
		[NonSerializedAttribute()]
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		
		[System.Runtime.Serialization.OptionalField()]
		private Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityMode ModeField;
		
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
		public Melrilix.Galdalin.Portal.Services.PortalAdmin.EntityMode Mode {
			get {
				return this.ModeField;
			}
			set {
				if ((this.ModeField.Equals(value) != true)) {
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
}
