using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ImportClientResult", Namespace = "http://schemas.datacontract.org/2004/07/MELRILIX.Galdalin.Portal.BusinessEntities.Admin")]
    [Serializable]
    [DebuggerStepThrough]
    public class ImportClientResult : EntityObject
    {
        [OptionalField]
        private string LogFileStringField;

        [OptionalField]
        private BatchClientIntegrationList batchClientListField;

        [OptionalField]
        private ImportBatchClientList importErrorsField;

        [OptionalField]
        private string nullValidErrStringField;
        [DataMember]
        public string LogFileString
        {
            get { return this.LogFileStringField; }
            set
            {
                if ((object.ReferenceEquals(this.LogFileStringField, value) != true))
                {
                    this.LogFileStringField = value;
                    this.RaisePropertyChanged("LogFileString");
                }
            }
        }

        [DataMember]
        public BatchClientIntegrationList batchClientList
        {
            get { return this.batchClientListField; }
            set
            {
                if ((object.ReferenceEquals(this.batchClientListField, value) != true))
                {
                    this.batchClientListField = value;
                    this.RaisePropertyChanged("batchClientList");
                }
            }
        }

        [DataMember]
        public ImportBatchClientList importErrors
        {
            get { return this.importErrorsField; }
            set
            {
                if ((object.ReferenceEquals(this.importErrorsField, value) != true))
                {
                    this.importErrorsField = value;
                    this.RaisePropertyChanged("importErrors");
                }
            }
        }

        [DataMember]
        public string nullValidErrString
        {
            get { return this.nullValidErrStringField; }
            set
            {
                if ((object.ReferenceEquals(this.nullValidErrStringField, value) != true))
                {
                    this.nullValidErrStringField = value;
                    this.RaisePropertyChanged("nullValidErrString");
                }
            }
        }
    }
}
