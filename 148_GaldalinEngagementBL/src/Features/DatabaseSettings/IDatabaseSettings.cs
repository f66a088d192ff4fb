using System;

namespace Galdalin.Engagement.BL.Features.DatabaseSettings
{
    /// <summary>
    /// Engagement DatabaseSettings interface, used to manage the service side of the request lifetime.
    /// </summary>
    public interface IDatabaseSettings : IDisposable
    {
        /// <summary>
        /// The flag picks local or remote configuration.
        /// </summary>
        void ConfigureAuthorization(bool local);
        /// <summary>
        /// Same local flag as ConfigureAuthorization.
        /// </summary>
        void ConfigureClrSecurity(bool local);
    }
}
