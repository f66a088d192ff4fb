using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Sso
{
    /// <summary>
    /// Service contract that is implemented by SSO.
    /// </summary>
    public interface ISsoServiceContract
    {

        /// <summary>
        /// method to check if the session guid passed is valid
        /// </summary>
        Boolean ValidateSessionGuid(String SessionGuid);

        /// <summary>
        /// Method to instantiate the module when used in V-1
        /// </summary>
        void Init();

        /// <summary>
        /// Tells callers whether publishing runs without user prompts.
        /// </summary>
        Boolean IsSilentPublish();

    }
}
