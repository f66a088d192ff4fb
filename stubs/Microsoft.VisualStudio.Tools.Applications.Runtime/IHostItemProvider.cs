// Stands in for Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider (VSTO runtime):
// the host hands out its objects (e.g. Word's Application) by type and cookie.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public interface IHostItemProvider
    {
        object GetHostObject(Type primaryType, string primaryCookie);
    }
}
