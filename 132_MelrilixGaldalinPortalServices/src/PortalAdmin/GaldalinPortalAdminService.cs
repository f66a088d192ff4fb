using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PortalDetail", Namespace = "http://Galdalin.Net/Portal/PortalDetail")]
    [Serializable]
    [DebuggerStepThrough]
    public class PortalDetail : EntityObject
    {
        [OptionalField]
        private string ActiveFlgField;

        [OptionalField]
        private string CreatedByField;

        [OptionalField]
        private DateTime CreatedDtTmField;

        [OptionalField]
        private string EmailAddressField;

        [OptionalField]
        private string PortalNameField;
        [DataMember]
        public string ActiveFlg
        {
            get { return this.ActiveFlgField; }
            set
            {
                if ((object.ReferenceEquals(this.ActiveFlgField, value) != true))
                {
                    this.ActiveFlgField = value;
                    this.RaisePropertyChanged("ActiveFlg");
                }
            }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return this.CreatedByField; }
            set
            {
                if ((object.ReferenceEquals(this.CreatedByField, value) != true))
                {
                    this.CreatedByField = value;
                    this.RaisePropertyChanged("CreatedBy");
                }
            }
        }

        [DataMember]
        public DateTime CreatedDtTm
        {
            get { return this.CreatedDtTmField; }
            set
            {
                if ((this.CreatedDtTmField.Equals(value) != true))
                {
                    this.CreatedDtTmField = value;
                    this.RaisePropertyChanged("CreatedDtTm");
                }
            }
        }

        [DataMember]
        public string EmailAddress
        {
            get { return this.EmailAddressField; }
            set
            {
                if ((object.ReferenceEquals(this.EmailAddressField, value) != true))
                {
                    this.EmailAddressField = value;
                    this.RaisePropertyChanged("EmailAddress");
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
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "AccessGroup", Namespace = "http://Galdalin.Net/Portal/AccessGroup")]
    [Serializable]
    [DebuggerStepThrough]
    public class AccessGroup : EntityObject
    {
        [OptionalField]
        private long AccessGroupIntIDField;

        [OptionalField]
        private string CreatedByField;

        [OptionalField]
        private DateTime CreatedDtTmField;

        [OptionalField]
        private Nullable<DateTime> ExpiresOnField;

        [OptionalField]
        private long FirmIntIDField;

        [OptionalField]
        private string LastUpdatedByField;

        [OptionalField]
        private DateTime LastUpdatedDtTmField;

        [OptionalField]
        private string NameField;

        [OptionalField]
        private byte[] TimestampField;

        [OptionalField]
        private AccessGroupType TypeField;
        [DataMember]
        public long AccessGroupIntID
        {
            get { return this.AccessGroupIntIDField; }
            set
            {
                if ((this.AccessGroupIntIDField.Equals(value) != true))
                {
                    this.AccessGroupIntIDField = value;
                    this.RaisePropertyChanged("AccessGroupIntID");
                }
            }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return this.CreatedByField; }
            set
            {
                if ((object.ReferenceEquals(this.CreatedByField, value) != true))
                {
                    this.CreatedByField = value;
                    this.RaisePropertyChanged("CreatedBy");
                }
            }
        }

        [DataMember]
        public DateTime CreatedDtTm
        {
            get { return this.CreatedDtTmField; }
            set
            {
                if ((this.CreatedDtTmField.Equals(value) != true))
                {
                    this.CreatedDtTmField = value;
                    this.RaisePropertyChanged("CreatedDtTm");
                }
            }
        }

        [DataMember]
        public Nullable<DateTime> ExpiresOn
        {
            get { return this.ExpiresOnField; }
            set
            {
                if ((this.ExpiresOnField.Equals(value) != true))
                {
                    this.ExpiresOnField = value;
                    this.RaisePropertyChanged("ExpiresOn");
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
        public string LastUpdatedBy
        {
            get { return this.LastUpdatedByField; }
            set
            {
                if ((object.ReferenceEquals(this.LastUpdatedByField, value) != true))
                {
                    this.LastUpdatedByField = value;
                    this.RaisePropertyChanged("LastUpdatedBy");
                }
            }
        }

        [DataMember]
        public DateTime LastUpdatedDtTm
        {
            get { return this.LastUpdatedDtTmField; }
            set
            {
                if ((this.LastUpdatedDtTmField.Equals(value) != true))
                {
                    this.LastUpdatedDtTmField = value;
                    this.RaisePropertyChanged("LastUpdatedDtTm");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return this.NameField; }
            set
            {
                if ((object.ReferenceEquals(this.NameField, value) != true))
                {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public byte[] Timestamp
        {
            get { return this.TimestampField; }
            set
            {
                if ((object.ReferenceEquals(this.TimestampField, value) != true))
                {
                    this.TimestampField = value;
                    this.RaisePropertyChanged("Timestamp");
                }
            }
        }

        [DataMember]
        public AccessGroupType Type
        {
            get { return this.TypeField; }
            set
            {
                if ((this.TypeField.Equals(value) != true))
                {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "RecentlyAccessedPortals", Namespace = "http://Galdalin.Net/Portal/RecentlyAccessedPortals")]
    [Serializable]
    [DebuggerStepThrough]
    public class RecentlyAccessedPortals : EntityObject
    {
        [OptionalField]
        private long FirmIntIDField;

        [OptionalField]
        private DateTime LastUpdatedDtTmField;

        [OptionalField]
        private long PortalIntIDField;

        [OptionalField]
        private string PortalNameField;

        [OptionalField]
        private long UserIntIDField;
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
        public DateTime LastUpdatedDtTm
        {
            get { return this.LastUpdatedDtTmField; }
            set
            {
                if ((this.LastUpdatedDtTmField.Equals(value) != true))
                {
                    this.LastUpdatedDtTmField = value;
                    this.RaisePropertyChanged("LastUpdatedDtTm");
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
        public long UserIntID
        {
            get { return this.UserIntIDField; }
            set
            {
                if ((this.UserIntIDField.Equals(value) != true))
                {
                    this.UserIntIDField = value;
                    this.RaisePropertyChanged("UserIntID");
                }
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PortalDiskSpace", Namespace = "http://Galdalin.Net/Portal/PortalDiskSpace")]
    [Serializable]
    [DebuggerStepThrough]
    public class PortalDiskSpace : EntityObject
    {
        [OptionalField]
        private long FirmDiskCostField;

        [OptionalField]
        private long FirmIntIdField;

        [OptionalField]
        private long PortalDiskSpaceUsedField;

        [OptionalField]
        private long PortalIntIDField;
        [DataMember]
        public long FirmDiskCost
        {
            get { return this.FirmDiskCostField; }
            set
            {
                if ((this.FirmDiskCostField.Equals(value) != true))
                {
                    this.FirmDiskCostField = value;
                    this.RaisePropertyChanged("FirmDiskCost");
                }
            }
        }

        [DataMember]
        public long FirmIntId
        {
            get { return this.FirmIntIdField; }
            set
            {
                if ((this.FirmIntIdField.Equals(value) != true))
                {
                    this.FirmIntIdField = value;
                    this.RaisePropertyChanged("FirmIntId");
                }
            }
        }

        [DataMember]
        public long PortalDiskSpaceUsed
        {
            get { return this.PortalDiskSpaceUsedField; }
            set
            {
                if ((this.PortalDiskSpaceUsedField.Equals(value) != true))
                {
                    this.PortalDiskSpaceUsedField = value;
                    this.RaisePropertyChanged("PortalDiskSpaceUsed");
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
    }
}
