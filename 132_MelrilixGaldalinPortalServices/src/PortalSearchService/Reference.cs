namespace Melrilix.Galdalin.Portal.Services.PortalSearchService {

    /// <summary>
    /// Defines the DateSearch Types for File/Folder Search criteria
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DateSearchType", Namespace="http://Galdalin.Net/Portal/DateSearchType")]
    public enum DateSearchType : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Any = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Is = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Before = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        After = 3,
    }

    /// <summary>
    /// Defines the operation modes for entity objects
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityMode", Namespace="http://Galdalin.Net/Portal/EntityMode")]
    public enum EntityMode : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Changed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unchanged = 0,        
    }

    /// <summary>
    /// Defines the CheckInCheckOut Status for a document to mark for File filtering criteria.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileAvailabilityStatusSearch", Namespace="http://Galdalin.Net/Portal/FileAvailabilityStatusSearch")]
    public enum FileAvailabilityStatusSearch : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckedOut = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckedIn = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Locked = 3,
    }
}
