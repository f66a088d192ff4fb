using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Melrilix.Galdalin.Portal.Services.PortalDocument
{
    [DebuggerStepThrough()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable()]
    [DataContract(Name="Metadata", Namespace="http://Galdalin.Net/Portal/Metadata")]
    public class Metadata : Melrilix.Galdalin.Portal.Services.PortalDocument.EntityObject
    {
        [OptionalField()]
        private long FileIntIDField;
        
        [OptionalField()]
        private long FirmIntIDField;
        
        [OptionalField()]
        private long PortalIntIDField;
        
        [OptionalField()]
        private System.Guid FileGUIDField;
        
        [OptionalField()]
        private int FileIDField;
        
        [OptionalField()]
        private System.Nullable<long> FileTypeIntIDField;
        
        [OptionalField()]
        private string NameField;
        
        [OptionalField()]
        private string SourceFileNameField;
        
        [OptionalField()]
        private string DescriptionField;
        
        [OptionalField()]
        private string FileNameField;
        
        [OptionalField()]
        private long FileSizeField;
        
        [OptionalField()]
        private bool PermanentFlgField;
        
        [OptionalField()]
        private string FilePathField;
        
        [OptionalField()]
        private string FileAreaField;
        
        [OptionalField()]
        private string KeywordField;
        
        [OptionalField()]
        private string ReadOnlyModeFlgField;
        
        [OptionalField()]
        private string CheckedOutFromField;
        
        [OptionalField()]
        private System.Nullable<System.DateTime> CheckOutDateField;
        
        [OptionalField()]
        private string CheckOutuserField;
        
        [OptionalField()]
        private System.Nullable<System.DateTime> CheckInDateField;
        
        [OptionalField()]
        private System.Nullable<System.DateTime> ExpectedCOReturnField;
        
        [OptionalField()]
        private System.Nullable<System.DateTime> ExpiryDateField;
        
        [OptionalField()]
        private string SourceField;
        
        [OptionalField()]
        private int VersionField;
        
        [OptionalField()]
        private string FileStatusField;
        
        [OptionalField()]
        private string CreatedByField;
        
        [OptionalField()]
        private System.DateTime CreatedDtTmField;
        
        [OptionalField()]
        private string LastUpdatedByField;
        
        [OptionalField()]
        private System.DateTime LastUpdatedDtTmField;
        
        [OptionalField()]
        private byte[] TimestampField;
        
        [OptionalField()]
        private System.Guid FolderGuidField;
        
        [OptionalField()]
        private string FileTypeImagePathField;

        [OptionalField()]
        private bool UploadStatusField;

        [OptionalField()]
        private string CommentsField;

        [OptionalField()]
        private long ClassIntIDField;

        [OptionalField()]
        private long SubclassIntIDField;

        [OptionalField()]
        private string RetBasedOnField;

        [OptionalField()]
        private long YearIntIDField;

        [OptionalField()]
        private string FolderPathStringField;

        [OptionalField()]
        private string PortalNameField;
        
        [OptionalField()]
        private bool IsEncryptedFlgField;

        [OptionalField()]
        private string FTSStatusField;

        [OptionalField()]
        private string FileAccessStateField;

        private string _folderName;
        private string _retention;
        private int _retentionValue;
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.PeriodType _retentionPeriod;

        private bool _isSelected;
        private System.Guid _clientGuid;

        public string FolderName
        {
            get
            {
                return _folderName;
            }
            set
            {
                if ((_folderName != value))
                {
                    _folderName = value;
                    RaisePropertyChanged("FolderName");
                }
            }
        }

        public string RetentionText
        {
            get
            {
                if(this._retentionValue == 0)
                    return string.Empty;

                string retention = string.Empty;
                switch (this._retentionPeriod)
                {
                    case Melrilix.Galdalin.Portal.Services.PortalAdmin.PeriodType.Days:
                        retention = this._retentionValue + " Days";
                        break;
                    case Melrilix.Galdalin.Portal.Services.PortalAdmin.PeriodType.Months:
                        retention = this._retentionValue + " Months";
                        break;
                    case Melrilix.Galdalin.Portal.Services.PortalAdmin.PeriodType.Weeks:
                        retention = this._retentionValue + " Weeks";
                        break;
                    case Melrilix.Galdalin.Portal.Services.PortalAdmin.PeriodType.Years:
                        retention = this._retentionValue + " Years";
                        break;
                    default:
                        break;
                }
                if (_retentionValue == 1)
                    retention = retention.Remove(retention.Length - 1);
                
                return retention;

            }
            private set
            {
                if ((_retention != value))
                {
                    _retention = value;
                    RaisePropertyChanged("RetentionText");
                }
            }
        }

        public int RetentionValue
        {
            get
            {
                return this._retentionValue;
            }
            set
            {
                if (!this._retentionValue.Equals(value))
                {
                    this._retentionValue = value;
                    RaisePropertyChanged("RetentionValue");
                    RaisePropertyChanged("RetentionText");
                }
            }
        }

        public Melrilix.Galdalin.Portal.Services.PortalAdmin.PeriodType RetentionPeriod
        {
            get
            {
                return this._retentionPeriod;
            }
            set
            {
                if ((_retentionPeriod != value))
                {
                    _retentionPeriod = value;
                    RaisePropertyChanged("RetentionPeriod");
                    RaisePropertyChanged("RetentionText");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                if ((_isSelected != value))
                {
                    _isSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        public System.Guid ClientGuid
        {
            get
            {
                return _clientGuid;
            }
            set
            {
                if ((_clientGuid != value))
                {
                    _clientGuid = value;
                    RaisePropertyChanged("ClientGuid");
                }
            }
        }
        

        private bool _overwrite;
        public bool Overwrite
        {
            get
            {
                return this._overwrite;
            }
            set
            {
                if ((_overwrite != value))
                {
                    _overwrite = value;
                    RaisePropertyChanged("Overwrite");
                }
            }
        }

        private bool _copyToMultiple;
        public bool CopyToMultiple
        {
            get
            {
                return this._copyToMultiple;
            }
            set
            {
                if ((_copyToMultiple != value))
                {
                    this._copyToMultiple = value;
                    RaisePropertyChanged("CopyToMultiple");
                }
            }
        }

        private int _outlookFileID;
        public int OutlookFileID
        {
            get
            {
                return this._outlookFileID;
            }
            set
            {
                if ((_outlookFileID != value))
                {
                    this._outlookFileID = value;
                    RaisePropertyChanged("OutlookFileID");
                }
            }
        }

        private System.Guid _jobInGuid;
        public System.Guid JobInGuid
        {
            get { return this._jobInGuid; }
            set
            {
                if ((_jobInGuid != value))
                {
                    this._jobInGuid = value;
                    RaisePropertyChanged("JobInGuid");
                }
            }
        }

        public bool IsPremissionElevationNeeded {
            get; set;
        }

        private bool _isPremissionElevationResolved = true;
        public bool IsPremissionElevationResolved {
            get
            {
                return _isPremissionElevationResolved;
            }
            set
            {
                if (_isPremissionElevationResolved != value)
                {
                    _isPremissionElevationResolved = value;
                }
            }
        }

        private bool _hasPermissionProblems;
        public bool HasPermissionProblems {
            get { return _hasPermissionProblems; }
            set {
                if(_hasPermissionProblems != value)
                {
                    _hasPermissionProblems = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public System.Nullable<long> FileTypeIntID {
            get {
                return this.FileTypeIntIDField;
            }
            set {
                if ((this.FileTypeIntIDField.Equals(value) != true)) {
                    this.FileTypeIntIDField = value;
                    this.RaisePropertyChanged("FileTypeIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string SourceFileName {
            get {
                return this.SourceFileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceFileNameField, value) != true)) {
                    this.SourceFileNameField = value;
                    this.RaisePropertyChanged("SourceFileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public bool PermanentFlg {
            get {
                return this.PermanentFlgField;
            }
            set {
                if ((this.PermanentFlgField.Equals(value) != true)) {
                    this.PermanentFlgField = value;
                    this.RaisePropertyChanged("PermanentFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string FilePath {
            get {
                return this.FilePathField;
            }
            set {
                if ((object.ReferenceEquals(this.FilePathField, value) != true)) {
                    this.FilePathField = value;
                    this.RaisePropertyChanged("FilePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string FileArea {
            get {
                return this.FileAreaField;
            }
            set {
                if ((object.ReferenceEquals(this.FileAreaField, value) != true)) {
                    this.FileAreaField = value;
                    this.RaisePropertyChanged("FileArea");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string ReadOnlyModeFlg {
            get {
                return this.ReadOnlyModeFlgField;
            }
            set {
                if ((object.ReferenceEquals(this.ReadOnlyModeFlgField, value) != true)) {
                    this.ReadOnlyModeFlgField = value;
                    this.RaisePropertyChanged("ReadOnlyModeFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string CheckedOutFrom {
            get {
                return this.CheckedOutFromField;
            }
            set {
                if ((object.ReferenceEquals(this.CheckedOutFromField, value) != true)) {
                    this.CheckedOutFromField = value;
                    this.RaisePropertyChanged("CheckedOutFrom");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public System.Nullable<System.DateTime> CheckOutDate {
            get {
                return this.CheckOutDateField;
            }
            set {
                if ((this.CheckOutDateField.Equals(value) != true)) {
                    this.CheckOutDateField = value;
                    this.RaisePropertyChanged("CheckOutDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string CheckOutuser {
            get {
                return this.CheckOutuserField;
            }
            set {
                if ((object.ReferenceEquals(this.CheckOutuserField, value) != true)) {
                    this.CheckOutuserField = value;
                    this.RaisePropertyChanged("CheckOutuser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public System.Nullable<System.DateTime> CheckInDate {
            get {
                return this.CheckInDateField;
            }
            set {
                if ((this.CheckInDateField.Equals(value) != true)) {
                    this.CheckInDateField = value;
                    this.RaisePropertyChanged("CheckInDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public System.Nullable<System.DateTime> ExpectedCOReturn {
            get {
                return this.ExpectedCOReturnField;
            }
            set {
                if ((this.ExpectedCOReturnField.Equals(value) != true)) {
                    this.ExpectedCOReturnField = value;
                    this.RaisePropertyChanged("ExpectedCOReturn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public System.Nullable<System.DateTime> ExpiryDate {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string Source {
            get {
                return this.SourceField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceField, value) != true)) {
                    this.SourceField = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=23)]
        public int Version {
            get {
                return this.VersionField;
            }
            set {
                if ((this.VersionField.Equals(value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string FileStatus {
            get {
                return this.FileStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.FileStatusField, value) != true)) {
                    this.FileStatusField = value;
                    this.RaisePropertyChanged("FileStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string CreatedBy {
            get {
                return this.CreatedByField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatedByField, value) != true)) {
                    this.CreatedByField = value;
                    this.RaisePropertyChanged("CreatedBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public System.DateTime CreatedDtTm {
            get {
                return this.CreatedDtTmField;
            }
            set {
                if ((this.CreatedDtTmField.Equals(value) != true)) {
                    this.CreatedDtTmField = value;
                    this.RaisePropertyChanged("CreatedDtTm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=30)]
        public System.Guid FolderGuid {
            get {
                return this.FolderGuidField;
            }
            set {
                if ((this.FolderGuidField.Equals(value) != true)) {
                    this.FolderGuidField = value;
                    this.RaisePropertyChanged("FolderGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public string FileTypeImagePath {
            get {
                return this.FileTypeImagePathField;
            }
            set {
                if ((object.ReferenceEquals(this.FileTypeImagePathField, value) != true)) {
                    this.FileTypeImagePathField = value;
                    this.RaisePropertyChanged("FileTypeImagePath");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public bool UploadStatus {
            get {
                return this.UploadStatusField;
            }
            set {
                if ((this.UploadStatusField.Equals(value) != true)) {
                    this.UploadStatusField = value;
                    this.RaisePropertyChanged("UploadStatus");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=33)]
        public string Comments {
            get {
                return this.CommentsField;
            }
            set {
                if ((object.ReferenceEquals(this.CommentsField, value) != true)) {
                    this.CommentsField = value;
                    this.RaisePropertyChanged("Comments");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=35)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=36)]
        public string RetBasedOn {
            get {
                return this.RetBasedOnField;
            }
            set {
                if ((object.ReferenceEquals(this.RetBasedOnField, value) != true)) {
                    this.RetBasedOnField = value;
                    this.RaisePropertyChanged("RetBasedOn");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=37)]
        public long YearIntID {
            get {
                return this.YearIntIDField;
            }
            set {
                if ((this.YearIntIDField.Equals(value) != true)) {
                    this.YearIntIDField = value;
                    this.RaisePropertyChanged("YearIntID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=38)]
        public string FolderPathString {
            get {
                return this.FolderPathStringField;
            }
            set {
                if ((object.ReferenceEquals(this.FolderPathStringField, value) != true)) {
                    this.FolderPathStringField = value;
                    this.RaisePropertyChanged("FolderPathString");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 39)]
        public string PortalName {
            get {
                return this.PortalNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalNameField, value) != true))
                {
                    this.PortalNameField = value;
                    this.RaisePropertyChanged("PortalName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 40)]
        public bool IsEncryptedFlg
        {
            get
            {
                return this.IsEncryptedFlgField;
            }
            set
            {
                if ((this.IsEncryptedFlgField.Equals(value) != true))
                {
                    this.IsEncryptedFlgField = value;
                    this.RaisePropertyChanged("IsEncryptedFlg");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 41)]
        public string FTSStatus
        {
            get
            {
                return this.FTSStatusField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FTSStatusField, value) != true))
                {
                    this.FTSStatusField = value;
                    this.RaisePropertyChanged("FTSStatus");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 42)]
        public string FileAccessState
        {
            get
            {
                return this.FileAccessStateField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FileAccessStateField, value) != true))
                {
                    this.FileAccessStateField = value;
                    this.RaisePropertyChanged("FileAccessState");
                }
            }
        }
    }
}


namespace Melrilix.Galdalin.Portal.Services.PortalDocument
{
    [DebuggerStepThrough()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable()]
    [DataContract(Name = "ServiceHealth", Namespace = "http://schemas.datacontract.org/2004/07/MELRILIX.Infrastructure.Services")]
    public class ServiceHealth : object, IExtensibleDataObject, INotifyPropertyChanged
    {

        [NonSerialized()]
        private ExtensionDataObject extensionDataField;

        [OptionalField()]
        private bool IsHealthyField;

        [OptionalField()]
        private long UniqueValueField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public ExtensionDataObject ExtensionData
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

        [DataMember()]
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

        [DataMember()]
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

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
