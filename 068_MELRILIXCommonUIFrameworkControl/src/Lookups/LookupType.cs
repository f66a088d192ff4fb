using System.Linq;

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// This Enumeration defines the the different Lookup vales associated with the User Control.
    /// </summary>
    public enum LookupType
    {
        /// <summary>
        /// None is the default value, meaning no lookup.
        /// </summary>
        None,
        Client,
        Staff,
        Project,
        Workstep,
        ServiceCode
    }
}
