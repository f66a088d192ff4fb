/*
 * Parses the arguments, runs the upgrade only when parsing succeeds, and returns the ReturnValue
 * as the exit code, e.g. 3 for InvalidArgument; any exception that escapes gives 5, UnknownError.
 */
namespace WMDatabaseUpgrade
{
    public class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                var request = new UpgradeRequest();
                var returnValue = CommandLine.Parse(args, request);

                if (returnValue == ReturnValue.Success)
                {
                    var process = new ProcessUpgrade(request);
                    returnValue = process.UpgradeDatabases();
                }
                return (int)returnValue;
            }
            catch
            {
                return (int)ReturnValue.UnknownError;
            }
        }
    }
}
