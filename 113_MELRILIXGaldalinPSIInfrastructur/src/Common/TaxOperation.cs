using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Common
{
    #region Tax Operation enum

    /// <summary>
    /// Represents the tax operation.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.melrilix.com/galdalin.net/psi/")]
    public enum TaxOperation : int
    {
        /// <summary>
        /// Specifies to create tax return.
        /// </summary>
       [XmlEnum("0")]
        CreateNewReturn = 0,
        /// <summary>
        /// Specifies to open an existing tax return.
        /// </summary>
       [XmlEnum("1")]
        OpenExistingReturn = 1
    }
    #endregion

    /// <summary>
    /// Its only member is Return, with value 0. It has no XmlEnum attribute, so XML serialization
    /// writes the name rather than a number.
    /// </summary>
    public  enum WorkObjectType
    {
        Return
    }
}
