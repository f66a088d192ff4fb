namespace Melrilix.Galdalin.Portal.Services.PortalSearchService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "FileSearchResult", Namespace = "http://Galdalin.Net/Portal/FileSearchResult")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class FileSearchResult : EntityObject
    {

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CheckOutDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CheckOutUserField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CheckedOutFromField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ExpirationDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileApprovalStatusIconField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileAreaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FileGuidField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FileIntIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FileSizeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileStatusField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileStatusIconField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FolderGuidField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FolderNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeywordField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ModifiedDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModifiedUserField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhysicalFileNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhysicalFilePathField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReadOnlyModeFlgField;

        public string FileCheckoutTime
        {
            get
            {
                return this.CheckOutDate.HasValue ? this.CheckOutDate.Value.ToLongTimeString() : string.Empty;
            }

        }

        public string FileCheckOutDate
        {
            get
            {
                return this.CheckOutDate.HasValue ? this.CheckOutDate.Value.ToShortDateString() : string.Empty;
            }

        }

        public string FileLockedDate
        {
            get
            {
                return this.ModifiedDate.ToShortDateString();
            }

        }

        public string FileLockedTime
        {
            get
            {
                return this.ModifiedDate.ToLongTimeString();
            }

        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> CheckOutDate
        {
            get
            {
                return this.CheckOutDateField;
            }
            set
            {
                if ((this.CheckOutDateField.Equals(value) != true))
                {
                    this.CheckOutDateField = value;
                    this.RaisePropertyChanged("CheckOutDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CheckOutUser
        {
            get
            {
                return this.CheckOutUserField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CheckOutUserField, value) != true))
                {
                    this.CheckOutUserField = value;
                    this.RaisePropertyChanged("CheckOutUser");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CheckedOutFrom
        {
            get
            {
                return this.CheckedOutFromField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CheckedOutFromField, value) != true))
                {
                    this.CheckedOutFromField = value;
                    this.RaisePropertyChanged("CheckedOutFrom");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ExpirationDate
        {
            get
            {
                return this.ExpirationDateField;
            }
            set
            {
                if ((this.ExpirationDateField.Equals(value) != true))
                {
                    this.ExpirationDateField = value;
                    this.RaisePropertyChanged("ExpirationDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileApprovalStatusIcon
        {
            get
            {
                return this.FileApprovalStatusIconField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FileApprovalStatusIconField, value) != true))
                {
                    this.FileApprovalStatusIconField = value;
                    this.RaisePropertyChanged("FileApprovalStatusIcon");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileArea
        {
            get
            {
                return this.FileAreaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FileAreaField, value) != true))
                {
                    this.FileAreaField = value;
                    this.RaisePropertyChanged("FileArea");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FileGuid
        {
            get
            {
                return this.FileGuidField;
            }
            set
            {
                if ((this.FileGuidField.Equals(value) != true))
                {
                    this.FileGuidField = value;
                    this.RaisePropertyChanged("FileGuid");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FileIntID
        {
            get
            {
                return this.FileIntIDField;
            }
            set
            {
                if ((this.FileIntIDField.Equals(value) != true))
                {
                    this.FileIntIDField = value;
                    this.RaisePropertyChanged("FileIntID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName
        {
            get
            {
                return this.FileNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FileNameField, value) != true))
                {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FileSize
        {
            get
            {
                return this.FileSizeField;
            }
            set
            {
                if ((this.FileSizeField.Equals(value) != true))
                {
                    this.FileSizeField = value;
                    this.RaisePropertyChanged("FileSize");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileStatus
        {
            get
            {
                return this.FileStatusField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FileStatusField, value) != true))
                {
                    this.FileStatusField = value;
                    this.RaisePropertyChanged("FileStatus");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileStatusIcon
        {
            get
            {
                return this.FileStatusIconField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FileStatusIconField, value) != true))
                {
                    this.FileStatusIconField = value;
                    this.RaisePropertyChanged("FileStatusIcon");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileType
        {
            get
            {
                return this.FileTypeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FileTypeField, value) != true))
                {
                    this.FileTypeField = value;
                    this.RaisePropertyChanged("FileType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID
        {
            get
            {
                return this.FirmIntIDField;
            }
            set
            {
                if ((this.FirmIntIDField.Equals(value) != true))
                {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FolderGuid
        {
            get
            {
                return this.FolderGuidField;
            }
            set
            {
                if ((this.FolderGuidField.Equals(value) != true))
                {
                    this.FolderGuidField = value;
                    this.RaisePropertyChanged("FolderGuid");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FolderName
        {
            get
            {
                return this.FolderNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FolderNameField, value) != true))
                {
                    this.FolderNameField = value;
                    this.RaisePropertyChanged("FolderName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Keyword
        {
            get
            {
                return this.KeywordField;
            }
            set
            {
                if ((object.ReferenceEquals(this.KeywordField, value) != true))
                {
                    this.KeywordField = value;
                    this.RaisePropertyChanged("Keyword");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ModifiedDate
        {
            get
            {
                return this.ModifiedDateField;
            }
            set
            {
                if ((this.ModifiedDateField.Equals(value) != true))
                {
                    this.ModifiedDateField = value;
                    this.RaisePropertyChanged("ModifiedDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedUser
        {
            get
            {
                return this.ModifiedUserField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ModifiedUserField, value) != true))
                {
                    this.ModifiedUserField = value;
                    this.RaisePropertyChanged("ModifiedUser");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhysicalFileName
        {
            get
            {
                return this.PhysicalFileNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.PhysicalFileNameField, value) != true))
                {
                    this.PhysicalFileNameField = value;
                    this.RaisePropertyChanged("PhysicalFileName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhysicalFilePath
        {
            get
            {
                return this.PhysicalFilePathField;
            }
            set
            {
                if ((object.ReferenceEquals(this.PhysicalFilePathField, value) != true))
                {
                    this.PhysicalFilePathField = value;
                    this.RaisePropertyChanged("PhysicalFilePath");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID
        {
            get
            {
                return this.PortalIntIDField;
            }
            set
            {
                if ((this.PortalIntIDField.Equals(value) != true))
                {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortalName
        {
            get
            {
                return this.PortalNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.PortalNameField, value) != true))
                {
                    this.PortalNameField = value;
                    this.RaisePropertyChanged("PortalName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReadOnlyModeFlg
        {
            get
            {
                return this.ReadOnlyModeFlgField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReadOnlyModeFlgField, value) != true))
                {
                    this.ReadOnlyModeFlgField = value;
                    this.RaisePropertyChanged("ReadOnlyModeFlg");
                }
            }
        }
    }
}
