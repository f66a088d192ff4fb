/*
 * Keeps a process-wide user name and two independent flags, empty and false until set.
 */
using System.Windows.Forms;

namespace DeletePPBalances
{
    static class UserInfo
    {       
        public static string Name { get; set; } = "";
        public static bool IsAdmin { get; set; } = false;
        public static bool IsUser { get; set; } = false;
    }
}
