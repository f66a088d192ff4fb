/*
 * Offers a static entry that opens the admin view by running its command inside
 * ApplicationEntryPoint.Invoke, passing the SQL computer name, central flag and logged-in staff
 * GUID through unchanged.
 */
using Galdalin.Engagement.Commands;

using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Infrastructure.Exceptions;

namespace Galdalin.Engagement.Facade
{
  public class AdminViewFacade
  {
    public static void Invoke(string sqlComputerName, bool isCentral, StaffGuid loggedInUserStaffGuid)
    {
      ApplicationEntryPoint.Invoke(() => AdminViewCommand.Invoke(sqlComputerName, isCentral, loggedInUserStaffGuid));
    }    
  }
}
