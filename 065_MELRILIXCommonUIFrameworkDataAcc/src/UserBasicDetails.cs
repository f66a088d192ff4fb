namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="UserBasicDetails", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2008/11/15/UserBasicDetails")]
    public class UserBasicDetails : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.EntityObject
    {
        
        private System.Guid FirmGuidField;
        
        private string FirmBusinessNameField;
        
        private System.Guid StaffGuidField;
        
        private string StaffReportNameField;
        
        private System.Guid UserGuidField;
        
        private Email SystemEmailAddressField;
        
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
        
        [DataMember(IsRequired=true, Order=1)]
        public string FirmBusinessName
        {
            get
            {
                return this.FirmBusinessNameField;
            }
            set
            {
                this.FirmBusinessNameField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=2)]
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
        
        [DataMember(IsRequired=true, Order=3)]
        public string StaffReportName
        {
            get
            {
                return this.StaffReportNameField;
            }
            set
            {
                this.StaffReportNameField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=4)]
        public System.Guid UserGuid
        {
            get
            {
                return this.UserGuidField;
            }
            set
            {
                this.UserGuidField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=5)]
        public Email SystemEmailAddress
        {
            get
            {
                return this.SystemEmailAddressField;
            }
            set
            {
                this.SystemEmailAddressField = value;
            }
        }
    }
}
