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
	[DataContract(Name="ServiceHealth", Namespace="http://schemas.datacontract.org/2004/07/MELRILIX.Infrastructure.Services")]
	public class ServiceHealth : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
		
		[NonSerializedAttribute()]
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		
		[System.Runtime.Serialization.OptionalField()]
		private bool IsHealthyField;
		
		[System.Runtime.Serialization.OptionalField()]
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
}
