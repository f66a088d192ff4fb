using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "http://tax.example/galdalin.net/psi/publishing/", IsNullable = false)]
    public class Job
    {
        private Guid idField;

        [XmlAttribute("Id")]
        public Guid Id
        {
            get { return this.idField; }
            set { this.idField = value; }
        }
        [XmlAttribute("Description")]
        public String Description { get; set; }
        public String FileName { get; set; }
    }
    public class MJobs : JobIn
    {
        public Guid ClientGuid { get; set; }
        public String ClientId { get; set; }
        public String ClientSubId { get; set; }
        public Boolean Readonly { get; set; }
    }
    [GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "http://tax.example/galdalin.net/psi/publishing/", IsNullable = false)]
    public class JobIn : Job
    {
        private bool overwriteField;

        [XmlAttribute("Overwrite")]
        public bool Overwrite
        {
            get { return this.overwriteField; }
            set { this.overwriteField = value; }
        }
    }
    [GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "http://tax.example/galdalin.net/psi/publishing/", IsNullable = false,
        ElementName = "PortalPublishBatch")]
    public class PortalInBatchPublishDC
    {
        public MJobs[] Jobs { get; set; }

        public General General { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public PortalInteractionMode mode { get; set; }
    }
    [GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "http://tax.example/galdalin.net/psi/publishing/", IsNullable = false, ElementName = "ReturnStatus")]
    public class PortalOutPublishDC
    {
        private JobOut[] jobsField;

        [XmlArrayItemAttribute("Job", IsNullable = false)]
        public JobOut[] Jobs
        {
            get { return this.jobsField; }
            set { this.jobsField = value; }
        }
    }
    [GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "http://tax.example/galdalin.net/psi/publishing/", IsNullable = false,
        ElementName = "ReturnStatus")]
    public class PortalOutBatchPublishDC : PortalOutPublishDC
    {
    }
}
