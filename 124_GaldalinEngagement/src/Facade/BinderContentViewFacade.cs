/*
 * Lets COM clients open binder views. Each method hands its SQL server, file room, binder, staff
 * and central arguments unchanged to a command and runs that command through
 * ApplicationEntryPoint.Invoke.
 */
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Recording;

using System.Runtime.InteropServices;
using System.ServiceModel;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Exceptions;
using Galdalin.Engagement.Commands;

namespace Galdalin.Engagement.Facade
{
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IBinderContentViewFacade))]
  [ProgId("Galdalin.Engagement.BinderContentViewFacade")]
  [GuidAttribute("070427D4-B883-4708-8B25-FA63BB12942E")]
  [Log]
  public class BinderContentViewFacade : IBinderContentViewFacade
  {
    [Log]
    public void ShowBinderContentView(string sqlComputerName, string fileRoomId, string binderId, string staffId, bool isCentral)
    {
      ApplicationEntryPoint.Invoke(() => BinderContentViewCommand.Invoke(sqlComputerName, fileRoomId, binderId, staffId, isCentral));
    }

    [Log]
    public int ShowBinderAction(string sqlComputerName, string fileRoomId, string binderId, string staffId, bool isCentral)
    {
      // Casting inside the lambda makes the delegate return int, so the command's result reaches
      // the COM caller as a plain integer. The constant 3 goes to ApplicationEntryPoint.Invoke as
      // its second argument.
      return ApplicationEntryPoint.Invoke(() => (int) DoubleClickCfrBinderMessageCommand.Invoke(sqlComputerName, fileRoomId, binderId, staffId, isCentral), 3);
    }
  }
}
