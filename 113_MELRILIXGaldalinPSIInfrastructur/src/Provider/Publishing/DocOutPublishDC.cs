using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing
{
    #region Response Schema
    /// <summary>
    /// Represents the Root Element of the Output schema
    /// </summary>
    [Serializable()]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "http://schemas.example/galdalin.net/psi/publishing/", IsNullable = false, ElementName = "ReturnStatus")]
    public  class DocOutPublishDC
    {
        #region Fields
        private JobOut[] jobsField;
        #endregion

        [XmlArrayItem("Job", IsNullable = false)]
        public JobOut[] Jobs
        {
            get { return jobsField; }
            set { jobsField = value; }

        }

    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "http://schemas.example/galdalin.net/psi/publishing/", IsNullable = false)]
    public class General
    {
        /// <summary>
        /// Represents the SourceProcessorSystemID attribute of the General element in all schemas
        /// </summary>
        [XmlAttribute()]
        public SystemId SourceProcessorSystemID
        {
            get;
            set;
        }


    }

    /// <summary>
    /// Represents the Job element of the output schema
    /// </summary>
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "http://schemas.example/galdalin.net/psi/publishing/", IsNullable = false)]
    public class JobOut : Job
    {
        /// <summary>
        /// Represents the ErrorNumber attribute of the Job element
        /// </summary>
        [XmlAttribute("errorNumber")]
        public String ErrorNumber
        {
            get { return errorNumber; }
            set { errorNumber = value; }
        }

        /// <summary>
        /// Represents the ErrorDescription attribute of the Job element
        /// </summary>
        [XmlAttribute("errorDescription")]
        public String ErrorDescription
        {
            get { return errorDescription; }
            set { errorDescription = value; }
        }

        /// <summary>
        /// Represents the ReturnStatus attribute of the Job element
        /// </summary>
        [XmlAttribute("ReturnStatus")]
        public PublishStatus ReturnStatus
        {
            get { return returnStatusField; }
            set { returnStatusField = value; }
        }

        #region Fields
        private String errorNumber;
        private String errorDescription;
        private PublishStatus returnStatusField;
        #endregion

    }

    public class MetaDataInPublishDC
    {
        public Guid FileGuid { get; set; }

        public PublishMethodType MethodId { get; set; }

        public string FileName { get; set; }

        public string FilePath { get;  set; }

        public bool AllowOverwrite { get; set; }
    }

    public class MetaDataOutPublishDC
    {
        public string ErrorNumber { get; set; }

        public string ErrorDescription { get; set; }

        public PublishStatus ReturnStatus { get; set; }
    }
    #endregion
}
