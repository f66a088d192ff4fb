namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="SecurityArea", Namespace="http://Galdalin.Net/Portal/SecurityArea")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum SecurityArea : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirmAdministration = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirmRecycleBin = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirmCollaborationArea = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalAdministration = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalCollaborationArea = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalClientArea = 5,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="SortColumn", Namespace="http://schemas.datacontract.org/2004/07/MELRILIX.Galdalin.Portal.BusinessEntities.Admin")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum SortColumn : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortalName = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GrantAccess = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RoleName = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExpirationDate = 4,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="StorageAreaType", Namespace="http://Galdalin.Net/Portal/StorageAreaType")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum StorageAreaType : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CollaborationAreaStoragePath = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CollaborationAreaRecycleBin = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientAreaStoragePath = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientAreaRecycleBin = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ShareSafeStoragePath = 4,
    }
}
