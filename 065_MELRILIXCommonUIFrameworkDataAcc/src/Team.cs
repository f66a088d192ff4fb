namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="Team", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/03/20/Team")]
    [KnownType(typeof(MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.StaffAssignedTeam))]
    [KnownType(typeof(MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.StaffTeam))]
    [KnownType(typeof(MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.StaffTeamAssignmentCriteriaDetail))]
    public class Team : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.EntityObject
    {
        
        private string NameField;
        
        private string DescriptionField;
        
        private bool IsActiveField;
        
        private System.Guid FirmGuidField;
        
        private System.Guid FirmDepartmentGuidField;
        
        private System.DateTime ActiveDtField;
        
        private System.DateTime InactiveDtField;
        
        [DataMember(IsRequired=true)]
        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                this.NameField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=1)]
        public string Description
        {
            get
            {
                return this.DescriptionField;
            }
            set
            {
                this.DescriptionField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=2)]
        public bool IsActive
        {
            get
            {
                return this.IsActiveField;
            }
            set
            {
                this.IsActiveField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=3)]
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
        
        [DataMember(IsRequired=true, Order=4)]
        public System.Guid FirmDepartmentGuid
        {
            get
            {
                return this.FirmDepartmentGuidField;
            }
            set
            {
                this.FirmDepartmentGuidField = value;
            }
        }
        
        [DataMember(Order=5)]
        public System.DateTime ActiveDt
        {
            get
            {
                return this.ActiveDtField;
            }
            set
            {
                this.ActiveDtField = value;
            }
        }
        
        [DataMember(Order=6)]
        public System.DateTime InactiveDt
        {
            get
            {
                return this.InactiveDtField;
            }
            set
            {
                this.InactiveDtField = value;
            }
        }
    }
}
