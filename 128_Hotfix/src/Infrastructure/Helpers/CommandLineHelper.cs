/*
 * Joins the assembly location and each argument with single spaces, e.g. "a.exe" with ["/m","x"]
 * gives "a.exe /m x".
 */
namespace Hotfix.Infrastructure.Helpers
{
    using System.Linq;

    public class CommandLineHelper
    {
        public static string ReconstructToString(string[] args, string assemblyLocation)
        {
            // Reconstruct calling String
            return args.Aggregate(assemblyLocation, (current, arg) => current + string.Format(" {0}", arg));
        }
    }
}
