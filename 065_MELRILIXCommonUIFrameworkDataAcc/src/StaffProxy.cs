namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DefaultAdmin", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2008/06/05/DefaultAdmin")]
    public class DefaultAdmin : User {
        
        private System.Guid FirmGuidField;
        
        private System.Guid StaffGuidField;
        
        private System.Guid StaffEmailGuidField;
        
        private System.Guid UserGuidField;
        
        private string SystemEmailField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid FirmGuid {
            get {
                return this.FirmGuidField;
            }
            set {
                this.FirmGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid StaffGuid {
            get {
                return this.StaffGuidField;
            }
            set {
                this.StaffGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.Guid StaffEmailGuid {
            get {
                return this.StaffEmailGuidField;
            }
            set {
                this.StaffEmailGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Guid UserGuid {
            get {
                return this.UserGuidField;
            }
            set {
                this.UserGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public string SystemEmail {
            get {
                return this.SystemEmailField;
            }
            set {
                this.SystemEmailField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FirmOffice", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/03/20/FirmOffice")]
    public class FirmOffice : EntityObject {
        
        private System.Guid FirmGuidField;
        
        private string EmailIDField;
        
        private string BillingNameField;
        
        private string NameField;
        
        private string StatusField;
        
        private string WebPageURLField;
        
        private BaseAddress OfficeAddressField;
        
        private BasePhone OfficePhoneField;
        
        private bool IsPrimaryField;
        
        private System.Guid FirmRegionGuidField;
        
        private string FirmRegionNameField;
        
        private BusinessUnitList BusinessUnitListField;
        
        private string UILabelSettingsField;
        
        private byte DisplaySeqNoField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid FirmGuid {
            get {
                return this.FirmGuidField;
            }
            set {
                this.FirmGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string EmailID {
            get {
                return this.EmailIDField;
            }
            set {
                this.EmailIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string BillingName {
            get {
                return this.BillingNameField;
            }
            set {
                this.BillingNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public string Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public string WebPageURL {
            get {
                return this.WebPageURLField;
            }
            set {
                this.WebPageURLField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public BaseAddress OfficeAddress {
            get {
                return this.OfficeAddressField;
            }
            set {
                this.OfficeAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public BasePhone OfficePhone {
            get {
                return this.OfficePhoneField;
            }
            set {
                this.OfficePhoneField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public bool IsPrimary {
            get {
                return this.IsPrimaryField;
            }
            set {
                this.IsPrimaryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Guid FirmRegionGuid {
            get {
                return this.FirmRegionGuidField;
            }
            set {
                this.FirmRegionGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public string FirmRegionName {
            get {
                return this.FirmRegionNameField;
            }
            set {
                this.FirmRegionNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public BusinessUnitList BusinessUnitList {
            get {
                return this.BusinessUnitListField;
            }
            set {
                this.BusinessUnitListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public string UILabelSettings {
            get {
                return this.UILabelSettingsField;
            }
            set {
                this.UILabelSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public byte DisplaySeqNo {
            get {
                return this.DisplaySeqNoField;
            }
            set {
                this.DisplaySeqNoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BusinessUnit", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/08/09/BusinessUnit")]
    public class BusinessUnit : EntityObject {
        
        private System.Guid BusinessUnitGUIDField;
        
        private string NameField;
        
        private string DescriptionField;
        
        private OfficeBusinessUnitList OfficeBusinessUnitListField;
        
        private bool DefaultFlgField;

        private byte DisplaySeqNoField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid BusinessUnitGUID {
            get {
                return this.BusinessUnitGUIDField;
            }
            set {
                this.BusinessUnitGUIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public OfficeBusinessUnitList OfficeBusinessUnitList {
            get {
                return this.OfficeBusinessUnitListField;
            }
            set {
                this.OfficeBusinessUnitListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool DefaultFlg {
            get {
                return this.DefaultFlgField;
            }
            set {
                this.DefaultFlgField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public byte DisplaySeqNo {
            get {
                return this.DisplaySeqNoField;
            }
            set {
                this.DisplaySeqNoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfficeBusinessUnit", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/08/09/OfficeBusinessUnit")]
    public class OfficeBusinessUnit : EntityObject {
        
        private System.Guid OfficeGuidField;
        
        private long OfficeBusinessUnitIntIDField;
        
        private string OfficeNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid OfficeGuid {
            get {
                return this.OfficeGuidField;
            }
            set {
                this.OfficeGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public long OfficeBusinessUnitIntID {
            get {
                return this.OfficeBusinessUnitIntIDField;
            }
            set {
                this.OfficeBusinessUnitIntIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string OfficeName {
            get {
                return this.OfficeNameField;
            }
            set {
                this.OfficeNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BasicBusinessUnit", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2008/08/05/BasicBusinessUnit")]
    public class BasicBusinessUnit : EntityObject {
        
        private System.Guid BusinessUnitGuidField;
        
        private string NameField;
        
        private string DescriptionField;
        
        private System.Guid OfficeGuidField;
        
        private bool DefaultFlgField;
        
        private long OfficeBusinessUnitIntIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid BusinessUnitGuid {
            get {
                return this.BusinessUnitGuidField;
            }
            set {
                this.BusinessUnitGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Guid OfficeGuid {
            get {
                return this.OfficeGuidField;
            }
            set {
                this.OfficeGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool DefaultFlg {
            get {
                return this.DefaultFlgField;
            }
            set {
                this.DefaultFlgField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public long OfficeBusinessUnitIntId {
            get {
                return this.OfficeBusinessUnitIntIdField;
            }
            set {
                this.OfficeBusinessUnitIntIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SimpleStaffBase", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/07/15/SimpleStaffBase")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TeamStaff))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StaffTeamRoles))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Staff))]
    public class SimpleStaffBase : EntityObject {
        
        private System.Guid FirmDepartmentGuidField;
        
        private System.Guid FirmGuidField;
        
        private System.Guid FirmPositionGuidField;
        
        private string FirstNameField;
        
        private string HireTypeField;
        
        private System.Guid HomeOfficeGuidField;
        
        private string LastNameField;
        
        private string MiddleNameField;
        
        private System.Nullable<System.Guid> ReportingManagerStaffGuidField;
        
        private string StaffIdField;
        
        private System.Guid BusinessUnitGUIDField;
        
        private System.Guid TeamGUIDField;
        
        private string ReportNameField;
        
        private string StaffStatusCdField;
        
        private bool DeleteFlgField;
        
        private string HomeOfficeNameField;
        
        private string FirmDepartmentNameField;
        
        private string FirmPositionNameField;
        
        private string BusinessUnitNameField;
        
        private string ReportingManagerNameField;
        
        private System.Guid UserGuidField;
        
        private string UserTypeCodeField;
        
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid FirmDepartmentGuid {
            get {
                return this.FirmDepartmentGuidField;
            }
            set {
                this.FirmDepartmentGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid FirmGuid {
            get {
                return this.FirmGuidField;
            }
            set {
                this.FirmGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute]
        public System.Guid FirmPositionGuid {
            get {
                return this.FirmPositionGuidField;
            }
            set {
                this.FirmPositionGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                this.FirstNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute]
        public string HireType {
            get {
                return this.HireTypeField;
            }
            set {
                this.HireTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid HomeOfficeGuid {
            get {
                return this.HomeOfficeGuidField;
            }
            set {
                this.HomeOfficeGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                this.LastNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MiddleName {
            get {
                return this.MiddleNameField;
            }
            set {
                this.MiddleNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> ReportingManagerStaffGuid {
            get {
                return this.ReportingManagerStaffGuidField;
            }
            set {
                this.ReportingManagerStaffGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string StaffId {
            get {
                return this.StaffIdField;
            }
            set {
                this.StaffIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public System.Guid BusinessUnitGUID {
            get {
                return this.BusinessUnitGUIDField;
            }
            set {
                this.BusinessUnitGUIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public System.Guid TeamGUID {
            get {
                return this.TeamGUIDField;
            }
            set {
                this.TeamGUIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public string ReportName {
            get {
                return this.ReportNameField;
            }
            set {
                this.ReportNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public string StaffStatusCd {
            get {
                return this.StaffStatusCdField;
            }
            set {
                this.StaffStatusCdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public bool DeleteFlg {
            get {
                return this.DeleteFlgField;
            }
            set {
                this.DeleteFlgField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public string HomeOfficeName {
            get {
                return this.HomeOfficeNameField;
            }
            set {
                this.HomeOfficeNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public string FirmDepartmentName {
            get {
                return this.FirmDepartmentNameField;
            }
            set {
                this.FirmDepartmentNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public string FirmPositionName {
            get {
                return this.FirmPositionNameField;
            }
            set {
                this.FirmPositionNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public string BusinessUnitName {
            get {
                return this.BusinessUnitNameField;
            }
            set {
                this.BusinessUnitNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public string ReportingManagerName {
            get {
                return this.ReportingManagerNameField;
            }
            set {
                this.ReportingManagerNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
        public System.Guid UserGuid {
            get {
                return this.UserGuidField;
            }
            set {
                this.UserGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=21)]
        public string UserTypeCode {
            get {
                return this.UserTypeCodeField;
            }
            set {
                this.UserTypeCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TeamStaff", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/07/15/TeamStaff")]
    public class TeamStaff : SimpleStaffBase {
        
        private bool ExcludeField;
        
        private bool IncludeField;
        
        private bool MeetCriteriaField;
        
        private System.Guid BusinessUnitGuid1Field;
        
        private System.Guid StaffGuidField;
        
        private bool StatusField;
        
        private bool IsOrganizationalField;
        
        private StaffTeamList StaffTeamListField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Exclude {
            get {
                return this.ExcludeField;
            }
            set {
                this.ExcludeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Include {
            get {
                return this.IncludeField;
            }
            set {
                this.IncludeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool MeetCriteria {
            get {
                return this.MeetCriteriaField;
            }
            set {
                this.MeetCriteriaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="BusinessUnitGuid", Order=3)]
        public System.Guid BusinessUnitGuid1 {
            get {
                return this.BusinessUnitGuid1Field;
            }
            set {
                this.BusinessUnitGuid1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Guid StaffGuid {
            get {
                return this.StaffGuidField;
            }
            set {
                this.StaffGuidField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool IsOrganizational {
            get {
                return this.IsOrganizationalField;
            }
            set {
                this.IsOrganizationalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public StaffTeamList StaffTeamList {
            get {
                return this.StaffTeamListField;
            }
            set {
                this.StaffTeamListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="StaffTeamRoles", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/18/StaffTeamRoles")]
    public class StaffTeamRoles : SimpleStaffBase {
        
        private System.Guid StaffGuidField;
        
        private TeamRoleList TeamRolesListField;
        
        private System.Guid RoleGuidField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid StaffGuid {
            get {
                return this.StaffGuidField;
            }
            set {
                this.StaffGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TeamRoleList TeamRolesList {
            get {
                return this.TeamRolesListField;
            }
            set {
                this.TeamRolesListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Guid RoleGuid {
            get {
                return this.RoleGuidField;
            }
            set {
                this.RoleGuidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Staff", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/03/06/Staff")]
    public class Staff : SimpleStaffBase {
        
        private decimal CurrentSalaryField;
        
        private string EmergencyContactNameField;
        
        private string EmergencyContactPhoneField;
        
        private string EmergencyContactRelationshipField;
        
        private string EmployeeNumberField;
        
        private System.DateTime HireDateField;
        
        private decimal HireSalaryField;
        
        private string HonorificField;
        
        private System.DateTime ReviewDateField;
        
        private string SalaryTypeField;
        
        private string SuffixField;
        
        private string TaxIdField;
        
        private System.DateTime TerminationDateField;
        
        private string LanguageField;
        
        private BaseAddress BaseAddressField;
        
        private BasePhone BasePhoneField;
        
        private InstantMessengerList InstantMessengerListField;
        
        private EmailList EmailAddressListField;
        
        private string UserTypeCdField;
        
        private string UserIDField;
        
        private System.DateTime LastActiveDtTmField;
        
        private System.DateTime LastInactiveDtTmField;
        
        private StaffSkillList StaffSkillListField;
        
        private bool UnAssignLicenseFlgField;
        
        private string UILabelSettingsField;
        
        private bool SuccessFlagField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CurrentSalary {
            get {
                return this.CurrentSalaryField;
            }
            set {
                this.CurrentSalaryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmergencyContactName {
            get {
                return this.EmergencyContactNameField;
            }
            set {
                this.EmergencyContactNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmergencyContactPhone {
            get {
                return this.EmergencyContactPhoneField;
            }
            set {
                this.EmergencyContactPhoneField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmergencyContactRelationship {
            get {
                return this.EmergencyContactRelationshipField;
            }
            set {
                this.EmergencyContactRelationshipField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmployeeNumber {
            get {
                return this.EmployeeNumberField;
            }
            set {
                this.EmployeeNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime HireDate {
            get {
                return this.HireDateField;
            }
            set {
                this.HireDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal HireSalary {
            get {
                return this.HireSalaryField;
            }
            set {
                this.HireSalaryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Honorific {
            get {
                return this.HonorificField;
            }
            set {
                this.HonorificField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ReviewDate {
            get {
                return this.ReviewDateField;
            }
            set {
                this.ReviewDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string SalaryType {
            get {
                return this.SalaryTypeField;
            }
            set {
                this.SalaryTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Suffix {
            get {
                return this.SuffixField;
            }
            set {
                this.SuffixField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxId {
            get {
                return this.TaxIdField;
            }
            set {
                this.TaxIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TerminationDate {
            get {
                return this.TerminationDateField;
            }
            set {
                this.TerminationDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public string Language {
            get {
                return this.LanguageField;
            }
            set {
                this.LanguageField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public BaseAddress BaseAddress {
            get {
                return this.BaseAddressField;
            }
            set {
                this.BaseAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public BasePhone BasePhone {
            get {
                return this.BasePhoneField;
            }
            set {
                this.BasePhoneField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public InstantMessengerList InstantMessengerList {
            get {
                return this.InstantMessengerListField;
            }
            set {
                this.InstantMessengerListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public EmailList EmailAddressList {
            get {
                return this.EmailAddressListField;
            }
            set {
                this.EmailAddressListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public string UserTypeCd {
            get {
                return this.UserTypeCdField;
            }
            set {
                this.UserTypeCdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public string UserID {
            get {
                return this.UserIDField;
            }
            set {
                this.UserIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
        public System.DateTime LastActiveDtTm {
            get {
                return this.LastActiveDtTmField;
            }
            set {
                this.LastActiveDtTmField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=21)]
        public System.DateTime LastInactiveDtTm {
            get {
                return this.LastInactiveDtTmField;
            }
            set {
                this.LastInactiveDtTmField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=22)]
        public StaffSkillList StaffSkillList {
            get {
                return this.StaffSkillListField;
            }
            set {
                this.StaffSkillListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=23)]
        public bool UnAssignLicenseFlg {
            get {
                return this.UnAssignLicenseFlgField;
            }
            set {
                this.UnAssignLicenseFlgField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public string UILabelSettings {
            get {
                return this.UILabelSettingsField;
            }
            set {
                this.UILabelSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=25)]
        public bool SuccessFlag {
            get {
                return this.SuccessFlagField;
            }
            set {
                this.SuccessFlagField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="InstantMessengerList", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName="InstantMessenger")]
    public class InstantMessengerList : System.Collections.Generic.List<InstantMessenger> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="EmailList", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName="Email")]
    public class EmailList : System.Collections.Generic.List<Email> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="StaffSkillList", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName="StaffSkill")]
    public class StaffSkillList : System.Collections.Generic.List<StaffSkill> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AddressList", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName="Address")]
    public class AddressList : System.Collections.Generic.List<Address> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PhoneList", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName="Phone")]
    public class PhoneList : System.Collections.Generic.List<Phone> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="guidList", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName="guid")]
    public class guidList : System.Collections.Generic.List<System.Guid> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="base64BinaryList", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/09/11/BaseList", ItemName="base64Binary")]
    public class base64BinaryList : System.Collections.Generic.List<byte[]> {
    }
}
