/*
 * Forwards three extensibility hooks (initialisation, login and the moment before a workpaper
 * opens) to matching command objects. Each call builds a new command, so no state carries over
 * between hooks, and each runs through ApplicationEntryPoint.Invoke.
 */
using Galdalin.Engagement.Commands.Extensibility;

using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Recording;

using System.Runtime.InteropServices;
using System.ServiceModel;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Exceptions;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Facade
{
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IExtensibilityFacade))]
  [ProgId("Galdalin.Engagement.ExtensibilityFacade")]
  [GuidAttribute("31B5EE21-72E1-4863-A5D3-49D926E03AA9")]
  [Log]
  public class ExtensibilityFacade : IExtensibilityFacade
  {
    public void OnWmInit()
    {
      ApplicationEntryPoint.Invoke(() => new OnWmInitExtensibilityCommand().OnWmInit());
    }
    public void OnWmLogin()
    {
      ApplicationEntryPoint.Invoke(() => new OnWmLoginExtensibilityCommand().OnWmLogin());
    }

    public void OnBeforeOpenWorkpaper(string binderGuid, string workpaperGuid)
    {
      // Both string IDs are cast to typed GUIDs inside the lambda, so those conversions run within
      // ApplicationEntryPoint.Invoke rather than before it.
      ApplicationEntryPoint.Invoke(() => new OnBeforeOpenWorkpaperExtensibilityCommand().OnBeforeOpenWorkpaper((BinderGuid)binderGuid, (WorkpaperGuid)workpaperGuid));
    }
  }
}
