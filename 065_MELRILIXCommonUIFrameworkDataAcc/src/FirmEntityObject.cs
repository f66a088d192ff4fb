namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="FirmEntityObject", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/08/17/FirmEntityObject")]
    public class FirmEntityObject : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.EntityObject
    {
        
        private System.Guid FirmGuidField;
        
        [DataMember(IsRequired=true)]
        public System.Guid FirmGuid
        {
            get
            {
                return this.FirmGuidField;
            }
            set
            {
                this.FirmGuidField = value;
            }
        }
    }
}
