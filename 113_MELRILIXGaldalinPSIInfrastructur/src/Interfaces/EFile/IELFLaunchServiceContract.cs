using System;
using MELRILIX.Galdalin.PSI.EFile.BusinessEntities;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.EFile
{
    /// <summary>
    /// Two overloads: one takes explicit permissions and one has no permission argument.
    /// </summary>
    public interface IELFLaunchServiceContract
    {
        /// <summary>
        /// Method will show SnapShot UI with all tabs/options
        /// </summary> 
        Boolean LaunchElfStatus(ElfStatusPermissions elfPermissions);

        /// <summary>
        /// Methods will show SnapShot UI
        /// </summary>       
        Boolean LaunchElfStatus();
    }
}
