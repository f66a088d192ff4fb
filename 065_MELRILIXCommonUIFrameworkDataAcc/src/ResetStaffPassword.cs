namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="ResetStaffPassword", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2008/03/10/ResetStaffPassword")]
    public class ResetStaffPassword : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.EntityObject
    {
        
        private System.Guid InitiatingUserGuidField;
        
        private System.Guid CaseStaffGuidField;
        
        private System.Guid InitiatingUserStaffGuidField;
        
        private string InitiatingUserIDField;
        
        private string InitiatingUserReportNameField;
        
        private System.Guid CaseStaffUserGuidField;
        
        private string CaseStaffUserIDField;
        
        private string AccountNoField;
        
        private string TempPasswordField;
        
        private string CaseStaffReportNameField;
        
        private string InitiatingUserNotificationTextField;
        
        [DataMember(IsRequired=true)]
        public System.Guid InitiatingUserGuid
        {
            get
            {
                return this.InitiatingUserGuidField;
            }
            set
            {
                this.InitiatingUserGuidField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=1)]
        public System.Guid CaseStaffGuid
        {
            get
            {
                return this.CaseStaffGuidField;
            }
            set
            {
                this.CaseStaffGuidField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=2)]
        public System.Guid InitiatingUserStaffGuid
        {
            get
            {
                return this.InitiatingUserStaffGuidField;
            }
            set
            {
                this.InitiatingUserStaffGuidField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=3)]
        public string InitiatingUserID
        {
            get
            {
                return this.InitiatingUserIDField;
            }
            set
            {
                this.InitiatingUserIDField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=4)]
        public string InitiatingUserReportName
        {
            get
            {
                return this.InitiatingUserReportNameField;
            }
            set
            {
                this.InitiatingUserReportNameField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=5)]
        public System.Guid CaseStaffUserGuid
        {
            get
            {
                return this.CaseStaffUserGuidField;
            }
            set
            {
                this.CaseStaffUserGuidField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=6)]
        public string CaseStaffUserID
        {
            get
            {
                return this.CaseStaffUserIDField;
            }
            set
            {
                this.CaseStaffUserIDField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=7)]
        public string AccountNo
        {
            get
            {
                return this.AccountNoField;
            }
            set
            {
                this.AccountNoField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=8)]
        public string TempPassword
        {
            get
            {
                return this.TempPasswordField;
            }
            set
            {
                this.TempPasswordField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=9)]
        public string CaseStaffReportName
        {
            get
            {
                return this.CaseStaffReportNameField;
            }
            set
            {
                this.CaseStaffReportNameField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=10)]
        public string InitiatingUserNotificationText
        {
            get
            {
                return this.InitiatingUserNotificationTextField;
            }
            set
            {
                this.InitiatingUserNotificationTextField = value;
            }
        }
    }
}
