/*
 * Describes release status as one serializable object. It holds a version, release, upgrade and
 * expiry date strings, a list of per-release validity entries and one preferred release. Each date
 * has a local-date twin that stays out of every output format.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ELDETEC.LORDETRA.Web.API.Business.SRM;
using System.Web.Script.Serialization;

namespace ELDETEC.LORDETRA.Web.API.Business.Collections.SRM
{
    /// <summary>
    /// Represents a collection of <see cref="ReleaseValidityEntity"/> elements.
    /// </summary>
    [DataContract]
    [XmlRoot("ReleaseValidityCollection")]
    public class ReleasesValidityEntityCollection
    {
        #region Release Status

        [DataMember(Name = "Status", Order = 0, EmitDefaultValue = false)]
        [XmlElement("Status")]
        public string Status { get; set; }

        /// <summary>
        /// Build info
        /// </summary>
        [DataMember(Name = "Version", Order = 1, EmitDefaultValue = false)]
        [XmlElement("Version")]
        public string Version { get; set; }

        /// <summary>
        /// The data contract name is "ReleasedDate" while the XML element is "ReleaseDate", so the
        /// two formats spell this field differently.
        /// </summary>
        [DataMember(Name = "ReleasedDate", Order = 2, EmitDefaultValue = false)]
        [XmlElement("ReleaseDate")]
        public string ReleaseDate { get; set; }

        /// <summary>
        /// There is no DataMember, and XmlIgnore and ScriptIgnore are set, so none of the
        /// serializers here write this value; it exists only in memory.
        /// </summary>
        [XmlIgnore]
        [ScriptIgnore]
        public string ReleaseLocalDate { get; set; }

        /// <summary>
        /// The property UpgradeToReleaseByDate travels as "UpgradeBy" in both formats.
        /// </summary>
        [DataMember(Name = "UpgradeBy", Order = 3, EmitDefaultValue = false)]
        [XmlElement("UpgradeBy")]
        public string UpgradeToReleaseByDate { get; set; }

        [XmlIgnore]
        [ScriptIgnore]
        public string UpgradeToReleaseByLocalDate { get; set; }

        [DataMember(Name = "ExpiryDate", Order = 4, EmitDefaultValue = false)]
        [XmlElement("ExpiryDate")]
        public string ReleaseExpiryDate { get; set; }

        [XmlIgnore]
        [ScriptIgnore]
        public string ReleaseExpiryLocalDate { get; set; }

        [DataMember(Name = "ReleasesValidity", Order = 5, EmitDefaultValue = false)]
        [XmlArray("ReleasesValidity")]
        [XmlArrayItem("ReleaseValidity")]
        public List<ReleaseValidityEntity> ListOfRelease { get; set; }

        [XmlIgnore]
        [ScriptIgnore]
        public string SuggestedActionByLocalDate { get; set; }
        #endregion "PreferredRelease"

        #region "Preferred Release"
        /// <summary>
        /// This shares Order 5 with ReleasesValidity, and data contract members with equal Order
        /// are written alphabetically, so "Preferreds" comes out before "ReleasesValidity".
        /// </summary>
        [DataMember(Name = "Preferreds", Order = 5, EmitDefaultValue = false)]
        [XmlElement("Preferreds")]
        public ReleaseValidityEntity PreferredRelease { get; set; }
        #endregion "Preferred Release"
        public ReleasesValidityEntityCollection()
        {
            // The list starts empty so callers can add to it at once. A data contract read does
            // not run this constructor, so after reading a payload without ReleasesValidity the
            // list can be null.
            ListOfRelease = new List<ReleaseValidityEntity>();
        }
    }
}
