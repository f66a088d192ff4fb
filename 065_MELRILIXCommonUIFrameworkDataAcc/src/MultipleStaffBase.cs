namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="MultipleStaffBase", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/10/03/MultipleStaffBase")]
    public class MultipleStaffBase : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.EntityObject
    {
        
        private guidList StaffGuidListField;
        
        private base64BinaryList StaffTimeStampListField;
        
        private System.Guid FirmGuidField;
        
        private string LanguageField;
        
        private System.Nullable<System.Guid> ReportingManagerStaffGuidField;
        
        private System.Nullable<System.Guid> FirmDepartmentGuidField;
        
        private System.Nullable<System.Guid> HomeOfficeGuidField;
        
        private string HireTypeField;
        
        private string SalaryTypeField;
        
        private System.Nullable<System.Guid> FirmPositionGuidField;
        
        private System.Nullable<System.Guid> BusinessUnitGUIDField;
        
        private System.Nullable<System.Guid> TeamGUIDField;
        
        private System.Nullable<System.DateTime> HireDateField;
        
        private System.Nullable<System.DateTime> ReviewDateField;
        
        private System.Nullable<decimal> HireSalaryField;
        
        private System.Nullable<decimal> CurrentSalaryField;
        
        private MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.StaffSkillList StaffSkillListField;
        
        [DataMember(IsRequired=true)]
        public guidList StaffGuidList
        {
            get
            {
                return this.StaffGuidListField;
            }
            set
            {
                this.StaffGuidListField = value;
            }
        }
        
        [DataMember(IsRequired=true)]
        public base64BinaryList StaffTimeStampList
        {
            get
            {
                return this.StaffTimeStampListField;
            }
            set
            {
                this.StaffTimeStampListField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=2)]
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
        
        [DataMember(IsRequired=true, Order=3)]
        public string Language
        {
            get
            {
                return this.LanguageField;
            }
            set
            {
                this.LanguageField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=4)]
        public System.Nullable<System.Guid> ReportingManagerStaffGuid
        {
            get
            {
                return this.ReportingManagerStaffGuidField;
            }
            set
            {
                this.ReportingManagerStaffGuidField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=5)]
        public System.Nullable<System.Guid> FirmDepartmentGuid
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
        
        [DataMember(IsRequired=true, Order=6)]
        public System.Nullable<System.Guid> HomeOfficeGuid
        {
            get
            {
                return this.HomeOfficeGuidField;
            }
            set
            {
                this.HomeOfficeGuidField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=7)]
        public string HireType
        {
            get
            {
                return this.HireTypeField;
            }
            set
            {
                this.HireTypeField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=8)]
        public string SalaryType
        {
            get
            {
                return this.SalaryTypeField;
            }
            set
            {
                this.SalaryTypeField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=9)]
        public System.Nullable<System.Guid> FirmPositionGuid
        {
            get
            {
                return this.FirmPositionGuidField;
            }
            set
            {
                this.FirmPositionGuidField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=10)]
        public System.Nullable<System.Guid> BusinessUnitGUID
        {
            get
            {
                return this.BusinessUnitGUIDField;
            }
            set
            {
                this.BusinessUnitGUIDField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=11)]
        public System.Nullable<System.Guid> TeamGUID
        {
            get
            {
                return this.TeamGUIDField;
            }
            set
            {
                this.TeamGUIDField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=12)]
        public System.Nullable<System.DateTime> HireDate
        {
            get
            {
                return this.HireDateField;
            }
            set
            {
                this.HireDateField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=13)]
        public System.Nullable<System.DateTime> ReviewDate
        {
            get
            {
                return this.ReviewDateField;
            }
            set
            {
                this.ReviewDateField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=14)]
        public System.Nullable<decimal> HireSalary
        {
            get
            {
                return this.HireSalaryField;
            }
            set
            {
                this.HireSalaryField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=15)]
        public System.Nullable<decimal> CurrentSalary
        {
            get
            {
                return this.CurrentSalaryField;
            }
            set
            {
                this.CurrentSalaryField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=16)]
        public StaffSkillList StaffSkillList
        {
            get
            {
                return this.StaffSkillListField;
            }
            set
            {
                this.StaffSkillListField = value;
            }
        }
    }
}
