/*
 * Describes the validity of one release for one unit. It holds version, status, dates, a suggested
 * action with its deadline, and suite, product and tax year details. PreferredRelease nests
 * another entity of the same type, so a preferred release can itself carry a preferred release.
 * Local-date properties are ignored by every serializer and exist only in memory.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;
namespace ELDETEC.LORDETRA.Web.API.Business.SRM
{
    /// <summary>
    /// Only Version has an Order. Data contract members without Order are written first,
    /// alphabetically, so Version comes last in that output.
    /// </summary>
    [DataContract]
    [XmlRoot("ReleaseValidity")]
    public class ReleaseValidityEntity
    {
        /// <summary>
        /// Build info
        /// </summary>
        [DataMember(Name = "Version", Order = 1, EmitDefaultValue = false)]
        [XmlElement("Version")]
        public string Version { get; set; }

        #region "Release Status"

        /// <summary>
        /// The property UnitCode is written as "State" in both formats, so payload readers see no
        /// "UnitCode" field.
        /// </summary>
        [DataMember(Name = "State", EmitDefaultValue = false)]
        [XmlElement("State")]
        public string UnitCode { get; set; }

        [DataMember(Name = "Status", EmitDefaultValue = false)]
        [XmlElement("Status")]
        public string Status { get; set; }

        /// <summary>
        /// The data contract name is "ReleasedDate" but the XML element is "ReleaseDate".
        /// </summary>
        [DataMember(Name = "ReleasedDate", EmitDefaultValue = false)]
        [XmlElement("ReleaseDate")]
        public string ReleaseDate { get; set; }

        /// <summary>
        /// Ignored by XML and script serializers, with no DataMember.
        /// </summary>
        [XmlIgnore]
        [ScriptIgnore]
        public string ReleaseLocalDate { get; set; }

        [DataMember(Name = "UpgradeBy", EmitDefaultValue = false)]
        [XmlElement("UpgradeBy")]
        public string UpgradeToReleaseByDate { get; set; }

        [XmlIgnore]
        [ScriptIgnore]
        public string UpgradeToReleaseByLocalDate { get; set; }

        [DataMember(Name = "ExpiryDate", EmitDefaultValue = false)]
        [XmlElement("ExpiryDate")]
        public string ReleaseExpiryDate { get; set; }

        [XmlIgnore]
        [ScriptIgnore]
        public string ReleaseExpiryLocalDate { get; set; }

        /// <summary>
        /// SuggestedAction travels as "Action" and its deadline as "ActionBy".
        /// </summary>
        [DataMember(Name = "Action", EmitDefaultValue = false)]
        [XmlElement("Action")]
        public string SuggestedAction { get; set; }

        [DataMember(Name = "ActionBy", EmitDefaultValue = false)]
        [XmlElement("ActionBy")]
        public string SuggestedActionByDate { get; set; }

        /// <summary>
        /// Like the other local dates, this is never serialized.
        /// </summary>
        [XmlIgnore]
        [ScriptIgnore]
        public string SuggestedActionByLocalDate { get; set; }
        #endregion "Release Status"

        #region "PreferredRelease"
        /// <summary>
        /// This holds a single nested entity.
        /// </summary>
        [DataMember(Name = "Preferreds", EmitDefaultValue = false)]
        [XmlElement("Preferreds")]
        public ReleaseValidityEntity PreferredRelease { get; set; }
        #endregion "PreferredRelease"

        public ReleaseValidityEntity()
        {
            
        }

        [DataMember(Name = "Suite", EmitDefaultValue = false)]
        [XmlElement("Suite")]
        public string Suite { get; set; }

        [DataMember(Name = "Product", EmitDefaultValue = false)]
        [XmlElement("Product")]
        public string Product { get; set; }

        /// <summary>
        /// TaxYear is an int with EmitDefaultValue false, so a value of 0 is left out of data
        /// contract output, and a missing field reads back as 0.
        /// </summary>
        [DataMember(Name = "TaxYear", EmitDefaultValue = false)]
        [XmlElement("TaxYear")]
        public int TaxYear { get; set; }

        [DataMember(Name = "TaxSystem", EmitDefaultValue = false)]
        [XmlElement("TaxSystem")]
        public string TaxSystem { get; set; }
    }
}
