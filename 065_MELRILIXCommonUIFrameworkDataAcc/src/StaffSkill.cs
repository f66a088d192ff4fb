namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="StaffSkill", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/08/17/StaffSkill")]
    public class StaffSkill : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.EntityObject
    {
        
        private byte DisplaySeqNoField;
        
        private System.Nullable<System.Guid> AreaOfExpertiseGuidField;
        
        private System.Nullable<System.Guid> AreaOfExpertiseLevelGuidField;
        
        [DataMember(IsRequired=true)]
        public byte DisplaySeqNo
        {
            get
            {
                return this.DisplaySeqNoField;
            }
            set
            {
                this.DisplaySeqNoField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=1)]
        public System.Nullable<System.Guid> AreaOfExpertiseGuid
        {
            get
            {
                return this.AreaOfExpertiseGuidField;
            }
            set
            {
                this.AreaOfExpertiseGuidField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=2)]
        public System.Nullable<System.Guid> AreaOfExpertiseLevelGuid
        {
            get
            {
                return this.AreaOfExpertiseLevelGuidField;
            }
            set
            {
                this.AreaOfExpertiseLevelGuidField = value;
            }
        }
    }
}
