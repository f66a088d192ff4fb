using System;
using System.Xml.Serialization;


#region Security Public Attributes

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants
{
    /// <summary>
    /// Specifies the type of a secured entity and the way it is serialized in the xml.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.melrilix.com/galdalin.net/psi/")]
    public enum EntityType
    {
        /// <summary>
        /// Specifies invalid entity types
        /// </summary>
        [XmlEnum("0")]
        Undefined,
        /// <summary>
        /// Specifies client entities.
        /// </summary>
        [XmlEnum("1")]
        Client,
        /// <summary>
        /// Specifies firm entities.
        /// </summary>
        [XmlEnum("2")]
        Firm,
        /// <summary>
        /// Specifies office entities.
        /// </summary>
        [XmlEnum("3")]
        Office,
        /// <summary>
        /// Specifies business unit entities.
        /// </summary>
        [XmlEnum("4")]
        BusinessUnit,
        /// <summary>
        /// Specifies staff entities.
        /// </summary>
        [XmlEnum("5")]
        Staff
    }
}

#endregion
