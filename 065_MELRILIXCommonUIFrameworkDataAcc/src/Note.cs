namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContract(Name="Note", Namespace="http://schemas.melrilix.com/ProSystemfx/MDS/2007/10/03/Note")]
    [KnownType(typeof(MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.StaffNote))]
    public class Note : MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.EntityObject
    {
        
        private string NoteTextField;
        
        private bool StatusField;
        
        private string NoteSubjectField;
        
        private System.DateTime NoteDateTimeField;
        
        [DataMember(IsRequired=true)]
        public string NoteText
        {
            get
            {
                return this.NoteTextField;
            }
            set
            {
                this.NoteTextField = value;
            }
        }
        
        [DataMember(IsRequired=true)]
        public bool Status
        {
            get
            {
                return this.StatusField;
            }
            set
            {
                this.StatusField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=2)]
        public string NoteSubject
        {
            get
            {
                return this.NoteSubjectField;
            }
            set
            {
                this.NoteSubjectField = value;
            }
        }
        
        [DataMember(IsRequired=true, Order=3)]
        public System.DateTime NoteDateTime
        {
            get
            {
                return this.NoteDateTimeField;
            }
            set
            {
                this.NoteDateTimeField = value;
            }
        }
    }
}
