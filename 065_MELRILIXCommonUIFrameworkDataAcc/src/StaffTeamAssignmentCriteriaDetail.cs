namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="StaffTeamAssignmentCriteriaDetail", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/14/StaffTeamAssignmentCriteriaD" +
        "etail")]
    public class StaffTeamAssignmentCriteriaDetail : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.StaffTeam
    {
        
        private string StaffTeamLastUpdatedByField;
        
        private System.DateTime StaffTeamLastUpdatedDateTimeField;
        
        private string TeamCriteriaLastUpdatedByField;
        
        private System.DateTime TeamCriteriaLastUpdatedDateTimeField;
        
        [DataMember()]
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
        
        [DataMember()]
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
        
        [DataMember()]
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
        
        [DataMember()]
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
    }
}
