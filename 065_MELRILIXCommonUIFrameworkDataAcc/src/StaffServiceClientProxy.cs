using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "BusinessUnitList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "BusinessUnit")]
    [DebuggerStepThrough]
    public class BusinessUnitList : System.Collections.Generic.List<BusinessUnit>
    {
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "OfficeBusinessUnitList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "OfficeBusinessUnit")]
    [DebuggerStepThrough]
    public class OfficeBusinessUnitList : System.Collections.Generic.List<OfficeBusinessUnit>
    {

    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "StaffTeamList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "StaffTeam")]
    [DebuggerStepThrough]
    public class StaffTeamList : System.Collections.Generic.List<StaffTeam>
    {

    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "TeamRoleList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "TeamRole")]
    [DebuggerStepThrough]
    public class TeamRoleList : System.Collections.Generic.List<TeamRole>
    {
    }


    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name = "TeamRole", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/07/16/TeamRole")]
    [DebuggerStepThrough]
    public class TeamRole : IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private System.Guid TeamGuidField;
        private System.Guid FirmRoleGuidField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember(IsRequired = true)]
        public System.Guid TeamGuid
        {
            get
            {
                return this.TeamGuidField;
            }
            set
            {
                this.TeamGuidField = value;
            }
        }

        [DataMember(Order = 1, IsRequired = true)]
        public System.Guid FirmRoleGuid
        {
            get
            {
                return this.FirmRoleGuidField;
            }
            set
            {
                this.FirmRoleGuidField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "StaffList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "Staff")]
    [DebuggerStepThrough]
    public class StaffList : System.Collections.Generic.List<Staff>
    {
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "SimpleStaffBaseList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "SimpleStaffBase")]
    [DebuggerStepThrough]
    public class SimpleStaffBaseList : System.Collections.Generic.List<SimpleStaffBase>
    {
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name = "QueryCriteria", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/03/07/QueryCriteria")]
    [DebuggerStepThrough]
    public class QueryCriteria : Criteria
    {
        private System.Guid FirmGuidField;

        private long TimestampField;

        [DataMember]
        public System.Guid FirmGuid
        {
            get
            {
                return FirmGuidField;
            }
            set
            {
                FirmGuidField = value;
            }
        }


        [DataMember]
        public long Timestamp
        {
            get
            {
                return TimestampField;
            }
            set
            {
                TimestampField = value;
            }
        }


    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "StaffTeamAssignmentCriteriaDetailList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "StaffTeamAssignmentCriteriaDetail")]
    [DebuggerStepThrough]
    public class StaffTeamAssignmentCriteriaDetailList : System.Collections.Generic.List<StaffTeamAssignmentCriteriaDetail>
    {
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "StaffAssignedTeamList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "StaffAssignedTeam")]
    [DebuggerStepThrough]
    public class StaffAssignedTeamList : System.Collections.Generic.List<StaffAssignedTeam>
    {
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "TeamList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "Team")]
    [DebuggerStepThrough]
    public class TeamList : System.Collections.Generic.List<Team>
    {
    }


    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "StaffNoteList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "StaffNote")]
    [DebuggerStepThrough]
    public class StaffNoteList : System.Collections.Generic.List<StaffNote>
    {
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name = "ValidationFaultContract", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2006/12/24/ValidationFaultContract")]
    [DebuggerStepThrough]
    public class ValidationFaultContract : SystemFaultContract
    {
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "FirmOfficeList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "FirmOffice")]
    [DebuggerStepThrough]
    public class FirmOfficeList : System.Collections.Generic.List<FirmOffice>
    {
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "BasicBusinessUnitList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "BasicBusinessUnit")]
    [DebuggerStepThrough]
    public class BasicBusinessUnitList : System.Collections.Generic.List<BasicBusinessUnit>
    {
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [CollectionDataContract(Name = "LookUpEntityList", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName = "LookUpEntity")]
    [DebuggerStepThrough]
    public class LookUpEntityList : System.Collections.Generic.List<LookUpEntity>
    {
    }
}
