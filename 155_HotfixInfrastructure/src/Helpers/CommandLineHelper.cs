/*
 * Rebuilds a command line: "app.exe" with args {"/a", "b"} gives "app.exe /a b", and arguments are
 * not quoted.
 */
using System.Linq;

namespace Hotfix.Infrastructure.Helpers
{
    public class CommandLineHelper
    {
        public static string ReconstructToString(string[] args, string assemblyLocation)
        {
            return args.Aggregate(assemblyLocation, (current, arg) => current + string.Format(" {0}", arg));
        }
    }
}
