namespace Melrilix.Galdalin.Portal.Services.PortalSearchService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ServiceHealth", Namespace = "http://schemas.datacontract.org/2004/07/MELRILIX.Infrastructure.Services")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceHealth : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsHealthyField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UniqueValueField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHealthy
        {
            get
            {
                return this.IsHealthyField;
            }
            set
            {
                if ((this.IsHealthyField.Equals(value) != true))
                {
                    this.IsHealthyField = value;
                    this.RaisePropertyChanged("IsHealthy");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UniqueValue
        {
            get
            {
                return this.UniqueValueField;
            }
            set
            {
                if ((this.UniqueValueField.Equals(value) != true))
                {
                    this.UniqueValueField = value;
                    this.RaisePropertyChanged("UniqueValue");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
