/*
 * Declares a refresh request: target machine name, resource, an integer operation code, and a
 * parameter map returned by a method rather than a property.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.Refresh
{
    public interface IRefreshRequest {
        string MachineName { get; }
        string Resource { get; }
        int Operation { get; }
        Dictionary < string, string > GetRefreshParameters();
    }
}
