namespace Melrilix.Galdalin.Portal.Services.PortalSecurityService {
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityMode", Namespace="http://Galdalin.Net/Portal/EntityMode")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EntityMode : short {

        /// <summary>
        /// Entity is new
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 1,

        /// <summary>
        /// Entity is Deleted
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 3,

        /// <summary>
        /// Entity Is Changed
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Changed = 2,

        /// <summary>
        /// Entity is un-changed
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unchanged = 0,
    }
}
