/*
 * True when the current Windows identity holds the Administrators role; a non-elevated UAC token
 * gives false.
 */
using System.Security.Principal;

namespace Hotfix.Infrastructure.Helpers
{
    public static class SecurityHelper
    {
        public static bool IsElevated
        {
            get
            {
                return (new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

    }
}
