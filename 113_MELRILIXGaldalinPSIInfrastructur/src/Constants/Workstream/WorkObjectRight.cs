using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream
{
    /// <summary>
    /// Enumeration identifying the current user rights on the workobject.
    /// </summary>
    public enum WorkObjectRight
    {
        /// <summary>
        /// User whose rights are requested can view the workobject.
        /// </summary>
        View,

        /// <summary>
        /// User whose rights are requested can edit the workobject.
        /// </summary>
        Edit,

        /// <summary>
        /// User whose rights are requested can add the workobject.
        /// </summary>
        Add,

        /// <summary>
        /// User whose rights are requested can delete the workobject.
        /// </summary>
        Delete
    }
}
