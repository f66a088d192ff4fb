namespace Melrilix.Galdalin.Portal.Services.PortalDocument {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SourceApplicationType", Namespace="http://Galdalin.Net/Portal/SourceApplicationType")]
    public enum SourceApplicationType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Portal = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WfxTax = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        GfxTax = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PracticeNextgenSaaS = 70,
    }
}
