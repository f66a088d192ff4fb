namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="StaffTeam", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/03/20/StaffTeam")]
    [KnownType(typeof(MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.StaffAssignedTeam))]
    [KnownType(typeof(MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.StaffTeamAssignmentCriteriaDetail))]
    public class StaffTeam : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.Team
    {
        
        private bool ExcludeField;
        
        private bool IncludeField;
        
        private bool MeetCriteriaField;
        
        private bool IsOrganizationalField;
        
        [DataMember(IsRequired=true)]
        public bool Exclude
        {
            get
            {
                return this.ExcludeField;
            }
            set
            {
                this.ExcludeField = value;
            }
        }
        
        [DataMember(IsRequired=true)]
        public bool Include
        {
            get
            {
                return this.IncludeField;
            }
            set
            {
                this.IncludeField = value;
            }
        }
        
        [DataMember(IsRequired=true)]
        public bool MeetCriteria
        {
            get
            {
                return this.MeetCriteriaField;
            }
            set
            {
                this.MeetCriteriaField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=3)]
        public bool IsOrganizational
        {
            get
            {
                return this.IsOrganizationalField;
            }
            set
            {
                this.IsOrganizationalField = value;
            }
        }
    }
}
