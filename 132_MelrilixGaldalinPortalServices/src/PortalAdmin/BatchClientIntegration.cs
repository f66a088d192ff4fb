using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "BatchClientIntegration", Namespace = "http://Galdalin.Net/Portal/BatchClientIntegration")]
    [Serializable]
    [DebuggerStepThrough]
    public class BatchClientIntegration : EntityObject
    {
        [OptionalField]
        private long ApplicationIntIDField;

        [OptionalField]
        private long BatchClientIntegrationIntIDField;

        [OptionalField]
        private Nullable<DateTime> BinderCPEndDateField;

        [OptionalField]
        private Nullable<Guid> BinderGUIDField;

        [OptionalField]
        private string BinderIDField;

        [OptionalField]
        private string BinderNameField;

        [OptionalField]
        private string ClientEmailAddressField;

        [OptionalField]
        private Nullable<Guid> ClientGUIDField;

        [OptionalField]
        private string ClientIDField;

        [OptionalField]
        private string ClientNameField;

        [OptionalField]
        private string ClientSubIDField;

        [OptionalField]
        private string DisplayNameField;

        [OptionalField]
        private Guid FirmGuidField;

        [OptionalField]
        private long FirmIntIDField;

        [OptionalField]
        private Guid FolderGuidField;

        [OptionalField]
        private string FolderNameField;

        [OptionalField]
        private long PortalIntIDField;

        [OptionalField]
        private string PortalNameField;

        [OptionalField]
        private bool ResolvedField;
        [DataMember]
        public long ApplicationIntID
        {
            get { return this.ApplicationIntIDField; }
            set
            {
                if ((this.ApplicationIntIDField.Equals(value) != true))
                {
                    this.ApplicationIntIDField = value;
                    this.RaisePropertyChanged("ApplicationIntID");
                }
            }
        }

        [DataMember]
        public long BatchClientIntegrationIntID
        {
            get { return this.BatchClientIntegrationIntIDField; }
            set
            {
                if ((this.BatchClientIntegrationIntIDField.Equals(value) != true))
                {
                    this.BatchClientIntegrationIntIDField = value;
                    this.RaisePropertyChanged("BatchClientIntegrationIntID");
                }
            }
        }

        [DataMember]
        public Nullable<DateTime> BinderCPEndDate
        {
            get { return this.BinderCPEndDateField; }
            set
            {
                if ((this.BinderCPEndDateField.Equals(value) != true))
                {
                    this.BinderCPEndDateField = value;
                    this.RaisePropertyChanged("BinderCPEndDate");
                }
            }
        }

        [DataMember]
        public Nullable<Guid> BinderGUID
        {
            get { return this.BinderGUIDField; }
            set
            {
                if ((this.BinderGUIDField.Equals(value) != true))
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
        public Nullable<Guid> ClientGUID
        {
            get { return this.ClientGUIDField; }
            set
            {
                if ((this.ClientGUIDField.Equals(value) != true))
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
        public string DisplayName
        {
            get { return this.DisplayNameField; }
            set
            {
                if ((object.ReferenceEquals(this.DisplayNameField, value) != true))
                {
                    this.DisplayNameField = value;
                    this.RaisePropertyChanged("DisplayName");
                }
            }
        }

        [DataMember]
        public Guid FirmGuid
        {
            get { return this.FirmGuidField; }
            set
            {
                if ((this.FirmGuidField.Equals(value) != true))
                {
                    this.FirmGuidField = value;
                    this.RaisePropertyChanged("FirmGuid");
                }
            }
        }

        [DataMember]
        public long FirmIntID
        {
            get { return this.FirmIntIDField; }
            set
            {
                if ((this.FirmIntIDField.Equals(value) != true))
                {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }

        [DataMember]
        public Guid FolderGuid
        {
            get { return this.FolderGuidField; }
            set
            {
                if ((this.FolderGuidField.Equals(value) != true))
                {
                    this.FolderGuidField = value;
                    this.RaisePropertyChanged("FolderGuid");
                }
            }
        }

        [DataMember]
        public string FolderName
        {
            get { return this.FolderNameField; }
            set
            {
                if ((object.ReferenceEquals(this.FolderNameField, value) != true))
                {
                    this.FolderNameField = value;
                    this.RaisePropertyChanged("FolderName");
                }
            }
        }

        [DataMember]
        public long PortalIntID
        {
            get { return this.PortalIntIDField; }
            set
            {
                if ((this.PortalIntIDField.Equals(value) != true))
                {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }

        [DataMember]
        public string PortalName
        {
            get { return this.PortalNameField; }
            set
            {
                if ((object.ReferenceEquals(this.PortalNameField, value) != true))
                {
                    this.PortalNameField = value;
                    this.RaisePropertyChanged("PortalName");
                }
            }
        }

        [DataMember]
        public bool Resolved
        {
            get { return this.ResolvedField; }
            set
            {
                if ((this.ResolvedField.Equals(value) != true))
                {
                    this.ResolvedField = value;
                    this.RaisePropertyChanged("Resolved");
                }
            }
        }
    }
}
