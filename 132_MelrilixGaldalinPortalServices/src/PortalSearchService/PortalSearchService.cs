namespace Melrilix.Galdalin.Portal.Services.PortalSearchService {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// Describes the search result.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchResult", Namespace="http://Galdalin.Net/Portal/SearchResult")]
    [System.SerializableAttribute()]
    public class SearchResult : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ClassIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClassNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileAppField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FileGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FileIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FileIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FileSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FileStatus FileStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FolderGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FolderNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SubclassIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubclassNameField;
        
        /// <summary>
        /// Gets or sets the class int id
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ClassIntID {
            get {
                return this.ClassIntIDField;
            }
            set {
                if ((this.ClassIntIDField.Equals(value) != true)) {
                    this.ClassIntIDField = value;
                    this.RaisePropertyChanged("ClassIntID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the class name.
        /// </summary>
        /// <value>The class name.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClassName {
            get {
                return this.ClassNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ClassNameField, value) != true)) {
                    this.ClassNameField = value;
                    this.RaisePropertyChanged("ClassName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the file app.
        /// </summary>
        /// <value>The file app.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileApp {
            get {
                return this.FileAppField;
            }
            set {
                if ((object.ReferenceEquals(this.FileAppField, value) != true)) {
                    this.FileAppField = value;
                    this.RaisePropertyChanged("FileApp");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the file GUID.
        /// </summary>
        /// <value>The file GUID.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FileGUID {
            get {
                return this.FileGUIDField;
            }
            set {
                if ((this.FileGUIDField.Equals(value) != true)) {
                    this.FileGUIDField = value;
                    this.RaisePropertyChanged("FileGUID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the file id.
        /// </summary>
        /// <value>The file id.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FileID {
            get {
                return this.FileIDField;
            }
            set {
                if ((this.FileIDField.Equals(value) != true)) {
                    this.FileIDField = value;
                    this.RaisePropertyChanged("FileID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the file int id.
        /// </summary>
        /// <value>The file int id.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FileIntID {
            get {
                return this.FileIntIDField;
            }
            set {
                if ((this.FileIntIDField.Equals(value) != true)) {
                    this.FileIntIDField = value;
                    this.RaisePropertyChanged("FileIntID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the size of the file.
        /// </summary>
        /// <value>The size of the file.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FileSize {
            get {
                return this.FileSizeField;
            }
            set {
                if ((this.FileSizeField.Equals(value) != true)) {
                    this.FileSizeField = value;
                    this.RaisePropertyChanged("FileSize");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the file status.
        /// </summary>
        /// <value>The file status.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileStatus FileStatus {
            get {
                return this.FileStatusField;
            }
            set {
                if ((this.FileStatusField.Equals(value) != true)) {
                    this.FileStatusField = value;
                    this.RaisePropertyChanged("FileStatus");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the firm int id.
        /// </summary>
        /// <value>The firm int id.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the folder GUID.
        /// </summary>
        /// <value>The folder GUID.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FolderGUID {
            get {
                return this.FolderGUIDField;
            }
            set {
                if ((this.FolderGUIDField.Equals(value) != true)) {
                    this.FolderGUIDField = value;
                    this.RaisePropertyChanged("FolderGUID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the name of the folder.
        /// </summary>
        /// <value>The name of the folder.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FolderName {
            get {
                return this.FolderNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FolderNameField, value) != true)) {
                    this.FolderNameField = value;
                    this.RaisePropertyChanged("FolderName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the name of the last updated by.
        /// </summary>
        /// <value>The name of the last updated by.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastUpdatedBy {
            get {
                return this.LastUpdatedByField;
            }
            set {
                if ((object.ReferenceEquals(this.LastUpdatedByField, value) != true)) {
                    this.LastUpdatedByField = value;
                    this.RaisePropertyChanged("LastUpdatedBy");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the last updated dt tm.
        /// </summary>
        /// <value>The last updated dt tm.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastUpdatedDtTm {
            get {
                return this.LastUpdatedDtTmField;
            }
            set {
                if ((this.LastUpdatedDtTmField.Equals(value) != true)) {
                    this.LastUpdatedDtTmField = value;
                    this.RaisePropertyChanged("LastUpdatedDtTm");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the portal int id.
        /// </summary>
        /// <value>The portal int id.</value>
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
        
        /// <summary>
        /// Gets or sets the subclass int id.
        /// </summary>
        /// <value>The subclass int id.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SubclassIntID {
            get {
                return this.SubclassIntIDField;
            }
            set {
                if ((this.SubclassIntIDField.Equals(value) != true)) {
                    this.SubclassIntIDField = value;
                    this.RaisePropertyChanged("SubclassIntID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the name of the subclass.
        /// </summary>
        /// <value>The name of the subclass.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubclassName {
            get {
                return this.SubclassNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SubclassNameField, value) != true)) {
                    this.SubclassNameField = value;
                    this.RaisePropertyChanged("SubclassName");
                }
            }
        }
    }
    
    /// <summary>
    /// Object containing the saved search information.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SavedSearch", Namespace="http://Galdalin.Net/Portal/SavedSearch")]
    [System.SerializableAttribute()]
    public class SavedSearch : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SavedSearchIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SearchTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SearchTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the firm int id.
        /// </summary>
        /// <value>The firm int id.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the last updated dt tm.
        /// </summary>
        /// <value>The last updated dt tm.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastUpdatedDtTm {
            get {
                return this.LastUpdatedDtTmField;
            }
            set {
                if ((this.LastUpdatedDtTmField.Equals(value) != true)) {
                    this.LastUpdatedDtTmField = value;
                    this.RaisePropertyChanged("LastUpdatedDtTm");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the saved search int id.
        /// </summary>
        /// <value>The saved search int id.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SavedSearchIntID {
            get {
                return this.SavedSearchIntIDField;
            }
            set {
                if ((this.SavedSearchIntIDField.Equals(value) != true)) {
                    this.SavedSearchIntIDField = value;
                    this.RaisePropertyChanged("SavedSearchIntID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>The search text.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SearchText {
            get {
                return this.SearchTextField;
            }
            set {
                if ((object.ReferenceEquals(this.SearchTextField, value) != true)) {
                    this.SearchTextField = value;
                    this.RaisePropertyChanged("SearchText");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the type of the search.
        /// </summary>
        /// <value>The type of the search.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SearchType {
            get {
                return this.SearchTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.SearchTypeField, value) != true)) {
                    this.SearchTypeField = value;
                    this.RaisePropertyChanged("SearchType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Timestamp {
            get {
                return this.TimestampField;
            }
            set {
                if ((object.ReferenceEquals(this.TimestampField, value) != true)) {
                    this.TimestampField = value;
                    this.RaisePropertyChanged("Timestamp");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the user int id.
        /// </summary>
        /// <value>The user int id.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserIntID {
            get {
                return this.UserIntIDField;
            }
            set {
                if ((this.UserIntIDField.Equals(value) != true)) {
                    this.UserIntIDField = value;
                    this.RaisePropertyChanged("UserIntID");
                }
            }
        }
    }
    
    /// <summary>
    /// Object containing the file search criteria.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileSearch", Namespace="http://Galdalin.Net/Portal/FileSearch")]
    [System.SerializableAttribute()]
    public class FileSearch : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ExpiryDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DateSearchType ExpiryDateSearchTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FileApprovalStatusSearch FileApprovalStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FileAreaSearch FileAreaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FileAvailabilityStatusSearch FileAvailabilityStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileMetadataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.Guid> FolderGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeywordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ModifiedDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DateSearchType ModifiedDateSearchTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModifiedUserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        /// <summary>
        /// Gets or sets the expiry date.
        /// </summary>
        /// <value>The expiry date.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ExpiryDate {
            get {
                return this.ExpiryDateField;
            }
            set {
                if ((this.ExpiryDateField.Equals(value) != true)) {
                    this.ExpiryDateField = value;
                    this.RaisePropertyChanged("ExpiryDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the expiry date search type.
        /// </summary>
        /// <value>The expiry date search type.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateSearchType ExpiryDateSearchType {
            get {
                return this.ExpiryDateSearchTypeField;
            }
            set {
                if ((this.ExpiryDateSearchTypeField.Equals(value) != true)) {
                    this.ExpiryDateSearchTypeField = value;
                    this.RaisePropertyChanged("ExpiryDateSearchType");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the file approval status to search.
        /// </summary>
        /// <value>The file approval status.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileApprovalStatusSearch FileApprovalStatus {
            get {
                return this.FileApprovalStatusField;
            }
            set {
                if ((this.FileApprovalStatusField.Equals(value) != true)) {
                    this.FileApprovalStatusField = value;
                    this.RaisePropertyChanged("FileApprovalStatus");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the file area to search.
        /// </summary>
        /// <value>The file area.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileAreaSearch FileArea {
            get {
                return this.FileAreaField;
            }
            set {
                if ((this.FileAreaField.Equals(value) != true)) {
                    this.FileAreaField = value;
                    this.RaisePropertyChanged("FileArea");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the file availability status.
        /// </summary>
        /// <value>The file availability status.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileAvailabilityStatusSearch FileAvailabilityStatus {
            get {
                return this.FileAvailabilityStatusField;
            }
            set {
                if ((this.FileAvailabilityStatusField.Equals(value) != true)) {
                    this.FileAvailabilityStatusField = value;
                    this.RaisePropertyChanged("FileAvailabilityStatus");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the file metadata.
        /// </summary>
        /// <value>The file metadata.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileMetadata {
            get {
                return this.FileMetadataField;
            }
            set {
                if ((object.ReferenceEquals(this.FileMetadataField, value) != true)) {
                    this.FileMetadataField = value;
                    this.RaisePropertyChanged("FileMetadata");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the filename to search.
        /// </summary>
        /// <value>The name of the filename.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this.FileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FileNameField, value) != true)) {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the firm int id.
        /// </summary>
        /// <value>The firm int id.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the folder GUID to search.
        /// </summary>
        /// <value>The folder GUID.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> FolderGUID {
            get {
                return this.FolderGUIDField;
            }
            set {
                if ((this.FolderGUIDField.Equals(value) != true)) {
                    this.FolderGUIDField = value;
                    this.RaisePropertyChanged("FolderGUID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the keyword to search.
        /// </summary>
        /// <value>The keyword.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Keyword {
            get {
                return this.KeywordField;
            }
            set {
                if ((object.ReferenceEquals(this.KeywordField, value) != true)) {
                    this.KeywordField = value;
                    this.RaisePropertyChanged("Keyword");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        /// <value>The modified date.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ModifiedDate {
            get {
                return this.ModifiedDateField;
            }
            set {
                if ((this.ModifiedDateField.Equals(value) != true)) {
                    this.ModifiedDateField = value;
                    this.RaisePropertyChanged("ModifiedDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the modified date search type.
        /// </summary>
        /// <value>The modified date search type.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateSearchType ModifiedDateSearchType {
            get {
                return this.ModifiedDateSearchTypeField;
            }
            set {
                if ((this.ModifiedDateSearchTypeField.Equals(value) != true)) {
                    this.ModifiedDateSearchTypeField = value;
                    this.RaisePropertyChanged("ModifiedDateSearchType");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the modified user ID.
        /// </summary>
        /// <value>The modified user ID.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedUserID {
            get {
                return this.ModifiedUserIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ModifiedUserIDField, value) != true)) {
                    this.ModifiedUserIDField = value;
                    this.RaisePropertyChanged("ModifiedUserID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the portal int id.
        /// </summary>
        /// <value>The portal int id.</value>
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
        
        /// <summary>
        /// Gets or sets the name of the portal.
        /// </summary>
        /// <value>The name of the portal.</value>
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
        
        /// <summary>
        /// Gets or sets the user ID.
        /// </summary>
        /// <value>The user ID.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserID {
            get {
                return this.UserIDField;
            }
            set {
                if ((object.ReferenceEquals(this.UserIDField, value) != true)) {
                    this.UserIDField = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the user int id.
        /// </summary>
        /// <value>The user int id.</value>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserIntID {
            get {
                return this.UserIntIDField;
            }
            set {
                if ((this.UserIntIDField.Equals(value) != true)) {
                    this.UserIntIDField = value;
                    this.RaisePropertyChanged("UserIntID");
                }
            }
        }
    }
}
namespace Melrilix.Galdalin.Portal.Services.PortalSearchService {
    
    
    /// <summary>
    /// This class is used to consume operations of WCF service "SearchService" as a SOA service.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SearchServiceClient : System.ServiceModel.ClientBase<ISearchService>, ISearchService {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchServiceClient"/> class.
        /// </summary>
        public SearchServiceClient() {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name.</param>
        public SearchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public SearchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public SearchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchServiceClient"/> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public SearchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Gets the service health.
        /// </summary>
        /// <param name="request">The request.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetServiceHealthResponse ISearchService.GetServiceHealth(GetServiceHealthRequest request) {
            return base.Channel.GetServiceHealth(request);
        }
        
        /// <summary>
        /// Gets service health.
        /// </summary>
        public ServiceHealth GetServiceHealth() {
            GetServiceHealthRequest inValue = new GetServiceHealthRequest();
            GetServiceHealthResponse retVal = ((ISearchService)(this)).GetServiceHealth(inValue);
            return retVal.GetServiceHealthResult;
        }
        
        /// <summary>
        /// Gets the files.
        /// </summary>
        /// <param name="firmIntID">The firm int id.</param>
        /// <param name="portalIntID">The portal int id.</param>
        /// <param name="classIntID">The class int id.</param>
        /// <param name="subClassIntID">The sub class int id.</param>
        public SearchResultList GetFiles(long firmIntID, long portalIntID, long classIntID, long subClassIntID) {
            return base.Channel.GetFiles(firmIntID, portalIntID, classIntID, subClassIntID);
        }
        
        /// <summary>
        /// Gets the files integrated.
        /// </summary>
        /// <param name="firmIntID">The firm int id.</param>
        /// <param name="portalIntID">The portal int id.</param>
        /// <param name="name">The name.</param>
        /// <param name="searchType">Type of the search.</param>
        public SearchResultList GetFilesIntegrated(long firmIntID, long portalIntID, string name, SearchType searchType) {
            return base.Channel.GetFilesIntegrated(firmIntID, portalIntID, name, searchType);
        }
        
        /// <summary>
        /// Gets the recent documents.
        /// </summary>
        /// <param name="firmIntID">The firm int id.</param>
        /// <param name="userIntID">The user int id.</param>
        public FileSearchResultList GetRecentDocuments(long firmIntID, long userIntID) {
            return base.Channel.GetRecentDocuments(firmIntID, userIntID);
        }
        
        /// <summary>
        /// Gets the documents that expire soon.
        /// </summary>
        /// <param name="firmIntID">The firm int id.</param>
        /// <param name="userIntID">The user int id.</param>
        public FileSearchResultList GetExpirySoontDocuments(long firmIntID, long userIntID) {
            return base.Channel.GetExpirySoontDocuments(firmIntID, userIntID);
        }
        
        /// <summary>
        /// Searches the files by word.
        /// </summary>
        /// <param name="searchInput">The search input.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="firmIntID">The firm int id.</param>
        public FileSearchResultList WordSearch(FileSearch searchInput, string searchText, long firmIntID) {
            return base.Channel.WordSearch(searchInput, searchText, firmIntID);
        }
        
        /// <summary>
        /// Views the files.
        /// </summary>
        /// <param name="searchInput">The search input.</param>
        public FileSearchResultList ViewFiles(FileSearch searchInput) {
            return base.Channel.ViewFiles(searchInput);
        }
        
        /// <summary>
        /// Searches the files.
        /// </summary>
        /// <param name="searchInput">The search input.</param>
        public FileSearchResultList SearchFiles(FileSearch searchInput) {
            return base.Channel.SearchFiles(searchInput);
        }
        
        /// <summary>
        /// Runs a quick search.
        /// </summary>
        /// <param name="firmIntID">The firm int id.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="userIntID">The user int id.</param>
        /// <param name="searchArea">The search area.</param>
        /// <param name="userID">The user ID.</param>
        public FileSearchResultList QuickSearch(long firmIntID, string searchText, long userIntID, string searchArea, string userID) {
            return base.Channel.QuickSearch(firmIntID, searchText, userIntID, searchArea, userID);
        }
        
        /// <summary>
        /// Gets the saved search by firm int id user int id.
        /// </summary>
        /// <param name="firmIntID">The firm int id.</param>
        /// <param name="userIntID">The user int id.</param>
        public SavedSearchList GetSavedSearchByFirmIntIDUserIntID(long firmIntID, long userIntID) {
            return base.Channel.GetSavedSearchByFirmIntIDUserIntID(firmIntID, userIntID);
        }
        
        /// <summary>
        /// Adds the saved search.
        /// </summary>
        /// <param name="savedSearch">The saved search.</param>
        public void AddSavedSearch(SavedSearch savedSearch) {
            base.Channel.AddSavedSearch(savedSearch);
        }
        
        /// <summary>
        /// Removes the saved search.
        /// </summary>
        /// <param name="savedSearchIntID">The saved search int id.</param>
        /// <param name="timestamp">The timestamp.</param>
        public void RemoveSavedSearch(long savedSearchIntID, byte[] timestamp) {
            base.Channel.RemoveSavedSearch(savedSearchIntID, timestamp);
        }
        
        /// <summary>
        /// Saves the saved search.
        /// </summary>
        /// <param name="savedSearch">The saved search.</param>
        public void SaveSavedSearch(SavedSearch savedSearch) {
            base.Channel.SaveSavedSearch(savedSearch);
        }
        
        /// <summary>
        /// Synchronizes the collaboration files.
        /// </summary>
        /// <param name="firmIntID">The firm int id.</param>
        public string SynchronizeCollaborationFiles(long firmIntID) {
            return base.Channel.SynchronizeCollaborationFiles(firmIntID);
        }
    }
}
