/*
 * Describes the disposable caller context passed to API calls: machine name, central flag, token
 * and staff identity.
 */
using System;

using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API
{
    public interface IApiContext : IDisposable
    {
        string MachineName { get; }
        bool IsCentral { get; }
        IToken Token { get; }
        StaffGuid StaffGuid { get; }
    }
}
