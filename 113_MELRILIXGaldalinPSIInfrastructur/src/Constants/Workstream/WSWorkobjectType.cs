using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream
{
    /// <summary>
    /// Enumeration representing the Engagement, Tax, and Writeup workobject types.
    /// </summary>
    public enum WSWorkobjectType
    {
        /// <summary>
        /// Represents the Tax Workobjects.
        /// </summary>
        Tax = 1,

        /// <summary>
        /// Represents the Engagement Workobjects.
        /// </summary>
        Engagement = 2,

        /// <summary>
        /// Represents the Writeup Workobjects.
        /// </summary>
        Writeup = 3,
    }
}
