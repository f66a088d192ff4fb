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
	[DataContract(Name = "PortalStorage", Namespace = "http://Galdalin.Net/Portal/PortalStroage")]
	public class PortalStorage : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
		public double ClientAreaDoubleField;
		public double CollaborationAreaDoubleField;

		[NonSerializedAttribute()]
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

		[System.Runtime.Serialization.OptionalField()]
		private long ClientAreaField;

		[System.Runtime.Serialization.OptionalField()]
		private long CollaborationAreaField;

		[System.Runtime.Serialization.OptionalField()]
		private long PortalIntIDField;

		[System.Runtime.Serialization.OptionalField()]
		private string PortalNameField;

        public double ClientAreaDouble
        {
            get
            {
                return this.ClientAreaDoubleField;
            }
            set
            {
                if ((this.ClientAreaDoubleField.Equals(value) != true))
                {
                    this.ClientAreaDoubleField = value;
                    this.RaisePropertyChanged("ClientAreaDouble");
                }
            }
        }

        public double CollaborationAreaDouble
        {
            get
            {
                return this.CollaborationAreaDoubleField;
            }
            set
            {
                if ((this.CollaborationAreaDoubleField.Equals(value) != true))
                {
                    this.CollaborationAreaDoubleField = value;
                    this.RaisePropertyChanged("CollaborationAreaDouble");
                }
            }
        }
        public double TotalAreaDouble
        {
            get
            {
                 return this.CollaborationAreaDoubleField + this.ClientAreaDoubleField;
            }

        }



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
		public long ClientArea {
			get {
				return this.ClientAreaField;
			}
			set {
				if ((this.ClientAreaField.Equals(value) != true)) {
					this.ClientAreaField = value;
					this.RaisePropertyChanged("ClientArea");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public long CollaborationArea {
			get {
				return this.CollaborationAreaField;
			}
			set {
				if ((this.CollaborationAreaField.Equals(value) != true)) {
					this.CollaborationAreaField = value;
					this.RaisePropertyChanged("CollaborationArea");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public long PortalIntID {
			get {
				return this.PortalIntIDField;
			}
			set {
				if ((this.PortalIntIDField.Equals(value) != true)) {
					this.PortalIntIDField = value;
					this.RaisePropertyChanged("PortalIntID");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string PortalName {
			get {
				return this.PortalNameField;
			}
			set {
				if ((object.ReferenceEquals(this.PortalNameField, value) != true)) {
					this.PortalNameField = value;
					this.RaisePropertyChanged("PortalName");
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
