using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	[DebuggerStepThrough]
	[DataContract(Name="BatchClientFolder", Namespace="http://Galdalin.Net/Portal/BatchClientFolder")]
	public class BatchClientFolder : EntityObject {
		
		[System.Runtime.Serialization.OptionalField()]
		private long ApplicationIntIDField;
		
		[System.Runtime.Serialization.OptionalField()]
		private long BatchClientFolderIntIDField;
		
		[System.Runtime.Serialization.OptionalField()]
		private long FirmIntIDField;
		
		[System.Runtime.Serialization.OptionalField()]
		private System.Guid FolderGuidField;
		
		[System.Runtime.Serialization.OptionalField()]
		private long FolderTemplateIntIDField;
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public long ApplicationIntID {
			get {
				return this.ApplicationIntIDField;
			}
			set {
				if ((this.ApplicationIntIDField.Equals(value) != true)) {
					this.ApplicationIntIDField = value;
					this.RaisePropertyChanged("ApplicationIntID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public long BatchClientFolderIntID {
			get {
				return this.BatchClientFolderIntIDField;
			}
			set {
				if ((this.BatchClientFolderIntIDField.Equals(value) != true)) {
					this.BatchClientFolderIntIDField = value;
					this.RaisePropertyChanged("BatchClientFolderIntID");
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
		public long FolderTemplateIntID {
			get {
				return this.FolderTemplateIntIDField;
			}
			set {
				if ((this.FolderTemplateIntIDField.Equals(value) != true)) {
					this.FolderTemplateIntIDField = value;
					this.RaisePropertyChanged("FolderTemplateIntID");
				}
			}
		}
	}
}
