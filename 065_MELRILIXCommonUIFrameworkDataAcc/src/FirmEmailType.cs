namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="FirmEmailType", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/03/16/FirmEmailType")]
    public class FirmEmailType : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.EntityObject
    {
        
        private string DescriptionField;
        
        private string NameField;
        
        private bool IsDefaultForNotificationsField;
        
        private byte DefaultSequenceNumberField;
        
        [DataMember()]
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
        
        [DataMember()]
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

        [DataMember(Order=2)]
        public bool IsDefaultForNotifications
        {
            get
            {
                return this.IsDefaultForNotificationsField;
            }
            set
            {
                this.IsDefaultForNotificationsField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=3)]
        public byte DefaultSequenceNumber
        {
            get
            {
                return this.DefaultSequenceNumberField;
            }
            set
            {
                this.DefaultSequenceNumberField = value;
            }
        }
    }
}
