using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SecurityGroupModule", Namespace = "http://Galdalin.Net/Portal/SecurityGroupModule")]
    [Serializable]
    [DebuggerStepThrough]
    public class SecurityGroupModule : EntityObject
    {
        [DataMember]
        public string Add
        {
            get { return this.AddField; }
            set
            {
                if ((object.ReferenceEquals(this.AddField, value) != true))
                {
                    this.AddField = value;
                    this.RaisePropertyChanged("Add");
                }
            }
        }

        [DataMember]
        public SecurityArea AreaCode
        {
            get { return this.AreaCodeField; }
            set
            {
                if ((this.AreaCodeField.Equals(value) != true))
                {
                    this.AreaCodeField = value;
                    this.RaisePropertyChanged("AreaCode");
                }
            }
        }

        [DataMember]
        public string Delete
        {
            get { return this.DeleteField; }
            set
            {
                if ((object.ReferenceEquals(this.DeleteField, value) != true))
                {
                    this.DeleteField = value;
                    this.RaisePropertyChanged("Delete");
                }
            }
        }

        [DataMember]
        public string Edit
        {
            get { return this.EditField; }
            set
            {
                if ((object.ReferenceEquals(this.EditField, value) != true))
                {
                    this.EditField = value;
                    this.RaisePropertyChanged("Edit");
                }
            }
        }

        [DataMember]
        public byte Level
        {
            get { return this.LevelField; }
            set
            {
                if ((this.LevelField.Equals(value) != true))
                {
                    this.LevelField = value;
                    this.RaisePropertyChanged("Level");
                }
            }
        }

        [DataMember]
        public int ModuleCode
        {
            get { return this.ModuleCodeField; }
            set
            {
                if ((this.ModuleCodeField.Equals(value) != true))
                {
                    this.ModuleCodeField = value;
                    this.RaisePropertyChanged("ModuleCode");
                }
            }
        }

        [DataMember]
        public string ModuleName
        {
            get { return this.ModuleNameField; }
            set
            {
                if ((object.ReferenceEquals(this.ModuleNameField, value) != true))
                {
                    this.ModuleNameField = value;
                    this.RaisePropertyChanged("ModuleName");
                }
            }
        }

        [DataMember]
        public int SeqNo
        {
            get { return this.SeqNoField; }
            set
            {
                if ((this.SeqNoField.Equals(value) != true))
                {
                    this.SeqNoField = value;
                    this.RaisePropertyChanged("SeqNo");
                }
            }
        }

        [DataMember]
        public string Type
        {
            get { return this.TypeField; }
            set
            {
                if ((object.ReferenceEquals(this.TypeField, value) != true))
                {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }

        [DataMember]
        public string View
        {
            get { return this.ViewField; }
            set
            {
                if ((object.ReferenceEquals(this.ViewField, value) != true))
                {
                    this.ViewField = value;
                    this.RaisePropertyChanged("View");
                }
            }
        }
        [OptionalField]
        private string AddField;
        [OptionalField]
        private SecurityArea AreaCodeField;
        [OptionalField]
        private string DeleteField;
        [OptionalField]
        private string EditField;
        [OptionalField]
        private byte LevelField;
        [OptionalField]
        private int ModuleCodeField;
        [OptionalField]
        private string ModuleNameField;
        [OptionalField]
        private int SeqNoField;
        [OptionalField]
        private string TypeField;
        [OptionalField]
        private string ViewField;
    }
}
