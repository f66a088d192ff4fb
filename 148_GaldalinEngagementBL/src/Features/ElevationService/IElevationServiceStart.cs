using System;

namespace Galdalin.Engagement.BL.Features.ElevationService
{
    /// <summary>
    /// Engagement ElevationServiceStart interface, used to manage the service side of the request lifetime.
    /// </summary>
    public interface IElevationServiceStart : IDisposable
    {
        /// <summary>
        /// Send the request to perform the native Win32 Service Control Manager StartService operation.
        /// </summary>
        /// <param name="serviceName">The name of the system service to start.</param>
        void ElevatedServiceStart(string serviceName);
    }
}
