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
	[DataContract(Name="LuBatchClientApplication", Namespace="http://Galdalin.Net/Portal/LuBatchClientApplication")]
	public class LuBatchClientApplication : EntityObject {
		
		[System.Runtime.Serialization.OptionalField()]
		private int ApplicationIDField;
		
		[System.Runtime.Serialization.OptionalField()]
		private string ApplicationNameField;
		
		[System.Runtime.Serialization.OptionalField()]
		private long BatchClientApplicationIntIDField;
		
		[System.Runtime.Serialization.OptionalField()]
		private string DisplayNameField;
		
		[System.Runtime.Serialization.OptionalField()]
		private int MapIDField;
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int ApplicationID {
			get {
				return this.ApplicationIDField;
			}
			set {
				if ((this.ApplicationIDField.Equals(value) != true)) {
					this.ApplicationIDField = value;
					this.RaisePropertyChanged("ApplicationID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string ApplicationName {
			get {
				return this.ApplicationNameField;
			}
			set {
				if ((object.ReferenceEquals(this.ApplicationNameField, value) != true)) {
					this.ApplicationNameField = value;
					this.RaisePropertyChanged("ApplicationName");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public long BatchClientApplicationIntID {
			get {
				return this.BatchClientApplicationIntIDField;
			}
			set {
				if ((this.BatchClientApplicationIntIDField.Equals(value) != true)) {
					this.BatchClientApplicationIntIDField = value;
					this.RaisePropertyChanged("BatchClientApplicationIntID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string DisplayName {
			get {
				return this.DisplayNameField;
			}
			set {
				if ((object.ReferenceEquals(this.DisplayNameField, value) != true)) {
					this.DisplayNameField = value;
					this.RaisePropertyChanged("DisplayName");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int MapID {
			get {
				return this.MapIDField;
			}
			set {
				if ((this.MapIDField.Equals(value) != true)) {
					this.MapIDField = value;
					this.RaisePropertyChanged("MapID");
				}
			}
		}
	}
}
