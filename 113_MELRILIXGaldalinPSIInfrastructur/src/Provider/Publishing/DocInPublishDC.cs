using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing
{
    #region Request schema
    /// <summary>
    /// Represents the Root Element of the Input schema
    /// </summary>
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "http://schemas.example/galdalin.net/psi/publishing/",  IsNullable = false, ElementName = "PublishBatch")]
    public class DocInPublishDC
    {
        /// <summary>
        /// Generic properties.
        /// </summary>
        public General General
        {
            get;
            set;
        }

        /// <summary>
        /// Represents the type of Entity Client or Staff
        /// </summary>
        public EntityType EntityType
        {
            get;
            set;
        }

        /// <summary>
        /// Represents the ClientId/StaffId
        /// </summary>
        public Guid EntityGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Represents the WorkObject/TaxYear/FiscalYear Guid
        /// </summary>
        public Guid WorkObjectGuid
        {
            get;
            set;
        }

        public short Year
        {
            get;
            set;
        }

        public CountryCode CountryCode
        {
            get;
            set;
        }

        [XmlIgnore()]
        public char TaxSystem
        {
            get;
            set;
        }

        [XmlElement(ElementName = "TaxSystem")]
        public string TaxSystemString
        {
            get
            {
                return TaxSystem.ToString();
            }
            set
            {
                TaxSystem = value[0];
            }
        }

        /// <summary>
        /// Client Id of the client
        /// </summary>
        public string ClientID
        {
            get;
            set;
        }

        [XmlArrayItem("Job", IsNullable = false)]
        public JobIn[] Jobs
        {
            get;
            set;
        }

    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "http://schemas.example/galdalin.net/psi/publishing/", IsNullable = false, ElementName = "PublishBatch")]
    public class DocInLinkExPublishDC : DocInPublishDC
    {
        /// <summary>metadata information</summary>
        public MetadataBaseDataContract Metadata
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Represents the Root Element of the Input schema for Portal
    /// </summary>
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "http://schemas.example/galdalin.net/psi/publishing/", IsNullable = false, ElementName = "PublishBatch")]
    public class PortalInPublishDC
    {
        public General General
        {
            get;
            set;
        }

        /// <summary>
        /// Represents the ClientId/StaffId
        /// </summary>
        public Guid ClientGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Represents the WorkObject/TaxYear/FiscalYear Guid
        /// </summary>
        public Guid WorkObjectGuid
        {
            get;
            set;
        }

        public String UserName
        {
            get;
            set;
        }

        public String Password
        {
            get;
            set;
        }

        [XmlArrayItem("Job", IsNullable = false)]
        public JobIn[] Jobs
        {
            get;
            set;
        }
    }

    #endregion

}
