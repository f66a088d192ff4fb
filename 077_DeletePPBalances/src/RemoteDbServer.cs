/*
 * Holds one process-wide instance name string, empty until code assigns it.
 */
using System.Windows.Forms;

namespace DeletePPBalances
{
    static class RemoteDbServer
    {       
        public static string InstanceName { get; set; } = "";        
    }
}
