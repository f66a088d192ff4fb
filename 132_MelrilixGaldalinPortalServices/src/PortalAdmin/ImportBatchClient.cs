using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ImportBatchClient", Namespace = "http://Galdalin.Net/Portal/ImportBatchClient")]
    [Serializable]
    [DebuggerStepThrough]
    public class ImportBatchClient : EntityObject
    {
        [OptionalField]
        private string BinderCPEndDateField;

        [OptionalField]
        private string BinderGUIDField;

        [OptionalField]
        private string BinderIDField;

        [OptionalField]
        private string BinderNameField;

        [OptionalField]
        private string ClientEmailAddressField;

        [OptionalField]
        private string ClientGUIDField;

        [OptionalField]
        private string ClientIDField;

        [OptionalField]
        private string ClientNameField;

        [OptionalField]
        private string ClientSubIDField;

        [OptionalField]
        private string ErrorMessageField;

        [OptionalField]
        private bool HasErrorField;

        [OptionalField]
        private string WarningMessageField;
        [DataMember]
        public string BinderCPEndDate
        {
            get { return this.BinderCPEndDateField; }
            set
            {
                if ((object.ReferenceEquals(this.BinderCPEndDateField, value) != true))
                {
                    this.BinderCPEndDateField = value;
                    this.RaisePropertyChanged("BinderCPEndDate");
                }
            }
        }

        [DataMember]
        public string BinderGUID
        {
            get { return this.BinderGUIDField; }
            set
            {
                if ((object.ReferenceEquals(this.BinderGUIDField, value) != true))
                {
                    this.BinderGUIDField = value;
                    this.RaisePropertyChanged("BinderGUID");
                }
            }
        }

        [DataMember]
        public string BinderID
        {
            get { return this.BinderIDField; }
            set
            {
                if ((object.ReferenceEquals(this.BinderIDField, value) != true))
                {
                    this.BinderIDField = value;
                    this.RaisePropertyChanged("BinderID");
                }
            }
        }

        [DataMember]
        public string BinderName
        {
            get { return this.BinderNameField; }
            set
            {
                if ((object.ReferenceEquals(this.BinderNameField, value) != true))
                {
                    this.BinderNameField = value;
                    this.RaisePropertyChanged("BinderName");
                }
            }
        }

        [DataMember]
        public string ClientEmailAddress
        {
            get { return this.ClientEmailAddressField; }
            set
            {
                if ((object.ReferenceEquals(this.ClientEmailAddressField, value) != true))
                {
                    this.ClientEmailAddressField = value;
                    this.RaisePropertyChanged("ClientEmailAddress");
                }
            }
        }

        [DataMember]
        public string ClientGUID
        {
            get { return this.ClientGUIDField; }
            set
            {
                if ((object.ReferenceEquals(this.ClientGUIDField, value) != true))
                {
                    this.ClientGUIDField = value;
                    this.RaisePropertyChanged("ClientGUID");
                }
            }
        }

        [DataMember]
        public string ClientID
        {
            get { return this.ClientIDField; }
            set
            {
                if ((object.ReferenceEquals(this.ClientIDField, value) != true))
                {
                    this.ClientIDField = value;
                    this.RaisePropertyChanged("ClientID");
                }
            }
        }

        [DataMember]
        public string ClientName
        {
            get { return this.ClientNameField; }
            set
            {
                if ((object.ReferenceEquals(this.ClientNameField, value) != true))
                {
                    this.ClientNameField = value;
                    this.RaisePropertyChanged("ClientName");
                }
            }
        }

        [DataMember]
        public string ClientSubID
        {
            get { return this.ClientSubIDField; }
            set
            {
                if ((object.ReferenceEquals(this.ClientSubIDField, value) != true))
                {
                    this.ClientSubIDField = value;
                    this.RaisePropertyChanged("ClientSubID");
                }
            }
        }

        [DataMember]
        public string ErrorMessage
        {
            get { return this.ErrorMessageField; }
            set
            {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true))
                {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }

        [DataMember]
        public bool HasError
        {
            get { return this.HasErrorField; }
            set
            {
                if ((this.HasErrorField.Equals(value) != true))
                {
                    this.HasErrorField = value;
                    this.RaisePropertyChanged("HasError");
                }
            }
        }

        [DataMember]
        public string WarningMessage
        {
            get { return this.WarningMessageField; }
            set
            {
                if ((object.ReferenceEquals(this.WarningMessageField, value) != true))
                {
                    this.WarningMessageField = value;
                    this.RaisePropertyChanged("WarningMessage");
                }
            }
        }
    }
}
