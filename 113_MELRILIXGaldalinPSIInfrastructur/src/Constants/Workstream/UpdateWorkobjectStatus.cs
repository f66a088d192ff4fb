using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream
{
    /// <summary>
    /// Status of Autoflow method UpdateWorkobject.
    /// </summary>
    public enum UpdateWorkobjectStatus
    {
        /// <summary>
        /// Operation is successful.
        /// </summary>
        Success,

        /// <summary>
        /// Operation is not successful.
        /// </summary>
        Failure,
    }
}
