namespace Melrilix.Galdalin.Portal.Services.PortalCredentialService {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityMode", Namespace="http://Galdalin.Net/PortalCredential/EntityMode")]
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
    }
}

namespace Melrilix.Galdalin.Portal.Services.PortalCredentialService {
    
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Galdalin.Net/PortalCredential/IPortalCredentialService", ConfigurationName="PortalCredentialService.IPortalCredentialService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IPortalCredentialService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/PortalCredential/IPortalCredentialService/IPortalCredentialService/Upd" +
            "atePortalLoginCredential", ReplyAction="http://Galdalin.Net/PortalCredential/IPortalCredentialService/IPortalCredentialService/Upd" +
            "atePortalLoginCredentialResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalCredentialService.ValidationFault), Action="http://Galdalin.Net/PortalCredential/IPortalCredentialService/IPortalCredentialService/Upd" +
            "atePortalLoginCredentialValidationFaultFault", Name="ValidationFault", Namespace="http://Galdalin.Net/Document/ValidationFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalCredentialService.SystemFaultContract), Action="http://Galdalin.Net/PortalCredential/IPortalCredentialService/IPortalCredentialService/Upd" +
            "atePortalLoginCredentialSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/PortalCredential/SystemFault")]
        void UpdatePortalLoginCredential(Melrilix.Galdalin.Portal.Services.PortalCredentialService.PortalLoginCredential portalLoginCredential);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/PortalCredential/IPortalCredentialService/IPortalCredentialService/Get" +
            "PortalLoginCredentialByUserIntID", ReplyAction="http://Galdalin.Net/PortalCredential/IPortalCredentialService/IPortalCredentialService/Get" +
            "PortalLoginCredentialByUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalCredentialService.SystemFaultContract), Action="http://Galdalin.Net/PortalCredential/IPortalCredentialService/IPortalCredentialService/Get" +
            "PortalLoginCredentialByUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/PortalCredential/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalCredentialService.PortalLoginCredential GetPortalLoginCredentialByUserIntID(long userIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/PortalCredential/IPortalCredentialService/IPortalCredentialService/Get" +
            "PortalLoginCredentialByUserGuid", ReplyAction="http://Galdalin.Net/PortalCredential/IPortalCredentialService/IPortalCredentialService/Get" +
            "PortalLoginCredentialByUserGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalCredentialService.SystemFaultContract), Action="http://Galdalin.Net/PortalCredential/IPortalCredentialService/IPortalCredentialService/Get" +
            "PortalLoginCredentialByUserGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/PortalCredential/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalCredentialService.PortalLoginCredential GetPortalLoginCredentialByUserGuid(System.Guid userGuid);
    }
}
