namespace Melrilix.Galdalin.Portal.Services.PortalDocument {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="CurrentUploadAction", Namespace="http://Galdalin.Net/Portal/CurrentUploadAction")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum CurrentUploadAction : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NewFile = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Validated = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Uploading = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Uploaded = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirusScanCompleted = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CancelUpload = 6,
        // Names the portal SDK (082) uses for the same steps; aliases, listed last.
        None = NewFile,
        Nothing = NewFile,
        NoAction = NewFile,
        ServerUpload = Uploading,
        Complete = Completed,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityMode", Namespace="http://Galdalin.Net/Portal/EntityMode")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EntityMode : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Changed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unchanged = 0,
        // The name the portal SDK (082) uses for a new entity; an alias, listed last.
        Insert = New,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="FileApprovalProcess", Namespace="http://Galdalin.Net/Portal/FileApprovalProcess")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum FileApprovalProcess : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Approve = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Reject = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Clarification = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Review = 3,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="FileUploadType", Namespace="http://Galdalin.Net/Portal/FileUploadType")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum FileUploadType : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddUniqueFile = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddDuplicateFile = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AppendThisFileToExisting = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AppendExistingFileToThis = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Overwrite = 4,
        // A new version of the stored file: 5, a number no other member has (the tree never numbers it).
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NewVersion = 5,
        // Names the portal SDK (082) uses for the same upload types; aliases, listed last.
        New = AddUniqueFile,
        NewFile = AddUniqueFile,
        Initialised = AddUniqueFile,
        DifferentFileInConflict = AddDuplicateFile,
        AppendFileInConflict = AppendThisFileToExisting,
        Update = Overwrite,
        OverwriteInConflict = Overwrite,
        DuplicateFileOverWrite = Overwrite,
    }
}
