/*
 * Opens the engagement organizer for a COM caller by packing the string arguments into a command
 * request and running the command through ApplicationEntryPoint.Invoke.
 */
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Recording;

using System.Runtime.InteropServices;
using System.ServiceModel;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Exceptions;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Commands;

namespace Galdalin.Engagement.Facade
{
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IEngagementOrganizerFacade))]
  [ProgId("Galdalin.Engagement.EngagementOrganizer")]
  [GuidAttribute("D4C1957B-1DDA-46C7-842E-5148B802D2E2")]
  [Log]
  public class EngagementOrganizerFacade : IEngagementOrganizerFacade
  {
    [Log]
    public void Invoke(string sqlComputerName, string frId, string binderId, string staffId, bool isCentral)
    {
      // The string IDs are turned into typed GUIDs by explicit casts inside the lambda, so those
      // conversions run within ApplicationEntryPoint.Invoke rather than before it. The argument
      // frId becomes FileRoomGuid, and SuppressUserInterface is fixed at false for this entry.
      ApplicationEntryPoint.Invoke(() => EngagementOrganizerCommand.Invoke(new EngagementOrganizerCommandRequest(){SqlComputerName = sqlComputerName, FileRoomGuid = (FileRoomGuid)frId, BinderGuid = (BinderGuid)binderId,  StaffGuid = (StaffGuid)staffId, IsCentral = isCentral, SuppressUserInterface = false}));
    }
  }
}
