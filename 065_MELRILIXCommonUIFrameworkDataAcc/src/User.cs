namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name = "User", Namespace = "http://schemas.melrilix.com/ProSystemfx/MDS/2007/06/05/User")]
    [KnownType(typeof(MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.DefaultAdmin))]
    public class User : EntityObject
    {
        
        private string UserIDField;
        
        private bool UserLoginEnabledFlgField;
        
        private string UserTypeCdField;
        
        [DataMember(IsRequired=true)]
        public string UserID
        {
            get
            {
                return this.UserIDField;
            }
            set
            {
                this.UserIDField = value;
            }
        }
        
        [DataMember(IsRequired=true)]
        public bool UserLoginEnabledFlg
        {
            get
            {
                return this.UserLoginEnabledFlgField;
            }
            set
            {
                this.UserLoginEnabledFlgField = value;
            }
        }
        
        [DataMember(IsRequired=true)]
        public string UserTypeCd
        {
            get
            {
                return this.UserTypeCdField;
            }
            set
            {
                this.UserTypeCdField = value;
            }
        }
    }
}
