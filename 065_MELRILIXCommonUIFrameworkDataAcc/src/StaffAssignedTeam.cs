namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="StaffAssignedTeam", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/17/StaffAssignedTeam")]
    public class StaffAssignedTeam : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.StaffTeam
    {
        
        private System.Guid RoleGuidField;
        
        private string RoleNameField;
        
        private string BasisOfAssignmentField;
        
        private string StaffTeamLastUpdatedByField;
        
        private System.DateTime StaffTeamLastUpdatedDateTimeField;
        
        private string TeamCriteriaLastUpdatedByField;
        
        private System.DateTime TeamCriteriaLastUpdatedDateTimeField;

        private string StaffTeamRoleLastUpdatedByField;
        
        private System.DateTime StaffTeamRoleLastUpdatedDateTimeField;

        [DataMember()]
        public System.Guid RoleGuid
        {
            get
            {
                return this.RoleGuidField;
            }
            set
            {
                this.RoleGuidField = value;
            }
        }

        [DataMember()]
        public string RoleName
        {
            get
            {
                return this.RoleNameField;
            }
            set
            {
                this.RoleNameField = value;
            }
        }

        [DataMember(Order=2)]
        public string BasisOfAssignment
        {
            get
            {
                return this.BasisOfAssignmentField;
            }
            set
            {
                this.BasisOfAssignmentField = value;
            }
        }
        
        [DataMember(Order=3)]
        public string StaffTeamLastUpdatedBy
        {
            get
            {
                return this.StaffTeamLastUpdatedByField;
            }
            set
            {
                this.StaffTeamLastUpdatedByField = value;
            }
        }
        
        [DataMember(Order=4)]
        public System.DateTime StaffTeamLastUpdatedDateTime
        {
            get
            {
                return this.StaffTeamLastUpdatedDateTimeField;
            }
            set
            {
                this.StaffTeamLastUpdatedDateTimeField = value;
            }
        }
        
        [DataMember(Order=5)]
        public string TeamCriteriaLastUpdatedBy
        {
            get
            {
                return this.TeamCriteriaLastUpdatedByField;
            }
            set
            {
                this.TeamCriteriaLastUpdatedByField = value;
            }
        }
        
        [DataMember(Order=6)]
        public System.DateTime TeamCriteriaLastUpdatedDateTime
        {
            get
            {
                return this.TeamCriteriaLastUpdatedDateTimeField;
            }
            set
            {
                this.TeamCriteriaLastUpdatedDateTimeField = value;
            }
        }

        [DataMember(Order=7)]
        public string StaffTeamRoleLastUpdatedBy
        {
            get
            {
                return this.StaffTeamRoleLastUpdatedByField;
            }
            set
            {
                this.StaffTeamRoleLastUpdatedByField = value;
            }
        }
        
        [DataMember(Order=8)]
        public System.DateTime StaffTeamRoleLastUpdatedDateTime
        {
            get
            {
                return this.StaffTeamRoleLastUpdatedDateTimeField;
            }
            set
            {
                this.StaffTeamRoleLastUpdatedDateTimeField = value;
            }
        }
    }
}
