// Stands in for Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint (VSTO runtime): what the Office
// host calls on an add-in's entry class to set it up, start it and shut it down.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public interface IEntryPoint
    {
        void Initialize(IServiceProvider hostContext);
        void FinishInitialization();
        void OnShutdown();
    }
}
