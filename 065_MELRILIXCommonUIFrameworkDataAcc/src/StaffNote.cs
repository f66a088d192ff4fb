namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{

    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="StaffNote", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/10/03/StaffNote")]
    public class StaffNote : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.Note
    {
        
        private System.Guid StaffGuidField;
        
        private string ReportNameField;
        
        [DataMember(IsRequired=true)]
        public System.Guid StaffGuid
        {
            get
            {
                return this.StaffGuidField;
            }
            set
            {
                this.StaffGuidField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=1)]
        public string ReportName
        {
            get
            {
                return this.ReportNameField;
            }
            set
            {
                this.ReportNameField = value;
            }
        }
    }
}
