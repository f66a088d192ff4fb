namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="FirmConfiguration", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2008/06/05/FirmConfiguration")]
    public class FirmConfiguration : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.EntityObject
    {
        
        private string BusinessNameField;
        
        private System.Guid FirmGuidField;
        
        private System.Guid BusinessUnitGuidField;

        private System.Guid OfficeGuidField;

        private System.Guid UserGuidField;
        
        private bool IsFirmConfiguredFlgField;
        
        private bool IsOfficeConfiguredFlgField;
        
        private bool IsDefaultAdminStaffConfiguredFlgField;
        
        private bool IsBusinessUnitConfiguredFlgField;
        
        [DataMember(IsRequired=true)]
        public string BusinessName
        {
            get
            {
                return this.BusinessNameField;
            }
            set
            {
                this.BusinessNameField = value;
            }
        }
        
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
        
        [DataMember(IsRequired=true, Order=2)]
        public System.Guid BusinessUnitGuid
        {
            get
            {
                return this.BusinessUnitGuidField;
            }
            set
            {
                this.BusinessUnitGuidField = value;
            }
        }

        [DataMember(IsRequired=true, Order=3)]
        public System.Guid OfficeGuid
        {
            get
            {
                return this.OfficeGuidField;
            }
            set
            {
                this.OfficeGuidField = value;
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
        public bool IsFirmConfiguredFlg
        {
            get
            {
                return this.IsFirmConfiguredFlgField;
            }
            set
            {
                this.IsFirmConfiguredFlgField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=6)]
        public bool IsOfficeConfiguredFlg
        {
            get
            {
                return this.IsOfficeConfiguredFlgField;
            }
            set
            {
                this.IsOfficeConfiguredFlgField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=7)]
        public bool IsDefaultAdminStaffConfiguredFlg
        {
            get
            {
                return this.IsDefaultAdminStaffConfiguredFlgField;
            }
            set
            {
                this.IsDefaultAdminStaffConfiguredFlgField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=8)]
        public bool IsBusinessUnitConfiguredFlg
        {
            get
            {
                return this.IsBusinessUnitConfiguredFlgField;
            }
            set
            {
                this.IsBusinessUnitConfiguredFlgField = value;
            }
        }
    }
}
