/*
 * Disposable per-call context the API methods take: machine, staff, token, central and TB license
 * flags.
 */
using System;

namespace Galdalin.TrialBalance.Api
{
    public interface IApiContext : IDisposable
    {
        string MachineName { get; }

        bool IsCentral { get; }

        Guid StaffGuid { get; }

        Engagement.BL.Features.Broker.IToken Token { get; }

        bool HasTbLicense { get; }
    }
}
