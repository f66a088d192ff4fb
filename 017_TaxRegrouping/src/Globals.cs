// Globals of TaxRegrouping: the settings the form reads (which SQL machine holds the PROFXENGAGEMENT instance,
// whether a login is already fixed, and whether Reset returns to the login choice). Named by FormTaxRegrouping but
// declared nowhere in the tree.
using Galdalin.Engagement.Common;

namespace TaxRegrouping
{
    internal static class Globals
    {
        /// <summary>The machine of the local PROFXENGAGEMENT instance: the Admin registry's SqlCxnName, else this machine.</summary>
        public static string SqlServerInstanceName
        {
            get { return AdminRegistryLocalMachine.LocalDbServer; }
        }

        /// <summary>When set, the login list preselects LoginName and is locked.</summary>
        public static bool IsLoggedIn { get; set; }

        public static string LoginName { get; set; }

        /// <summary>When set, Reset also clears the login and client choices.</summary>
        public static bool IsAdminUser { get; set; }
    }
}
