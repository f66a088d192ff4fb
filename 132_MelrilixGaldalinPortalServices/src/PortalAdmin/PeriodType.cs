namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="PeriodType", Namespace="http://Galdalin.Net/Portal/PeriodType")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum PeriodType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Days = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Weeks = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Months = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Years = 3,
    }
}
