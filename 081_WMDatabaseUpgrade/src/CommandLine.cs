/*
 * Fills an UpgradeRequest from arguments in fixed positions and returns InvalidArgument at the
 * first one that is out of place.
 */
using System;

namespace WMDatabaseUpgrade
{
    class CommandLine
    {
        internal static ReturnValue Parse(string[] args, UpgradeRequest request)
        {
            // At least seven arguments are needed, and any beyond the seventh are ignored.
            if (args.Length < 7)
            {
                return ReturnValue.InvalidArgument;
            }

            int argumentIndex = 0;

            // The first argument is always consumed: '-silent' in any case turns silent mode on,
            // and any other value leaves it off without being rejected.
            request.SilentMode = args[argumentIndex].ToLower() == "-silent";
            argumentIndex++;

            if (args[argumentIndex].ToLower().StartsWith("-log"))
            {
                // Each value sits in the same argument as its switch. The switches come in a fixed
                // order: -log, -host, -fromversion, -targetversion, -admin, -bin. The switch test
                // ignores case, e.g. '-LOGC:\x.log' gives 'C:\x.log'.
                request.LogFilePath = args[argumentIndex].Substring(4).Trim();
            }
            else
            {
                return ReturnValue.InvalidArgument;
            }

            argumentIndex++;
            
            if (args[argumentIndex].ToLower().StartsWith("-host"))
            {
                request.HostName = args[argumentIndex].Substring(5).Trim();
            }
            else
            {
                return ReturnValue.InvalidArgument;
            }

            argumentIndex++;

            if (args[argumentIndex].ToLower().StartsWith("-fromversion"))
            {
                // The log and host values are trimmed but this one and the script paths are not,
                // so a trailing space would stop a version from matching.
                request.FromVersionString = args[argumentIndex].Substring(12);
            }
            else
            {
                return ReturnValue.InvalidArgument;
            }

            argumentIndex++;

            if (args[argumentIndex].ToLower().StartsWith("-targetversion"))
            {
                request.TargetVersionString = args[argumentIndex].Substring(14);
            }
            else
            {
                return ReturnValue.InvalidArgument;
            }

            argumentIndex++;

            if (args[argumentIndex].ToLower().StartsWith("-admin"))
            {
                request.AdminScript = args[argumentIndex].Substring(6);
            }
            else
            {
                return ReturnValue.InvalidArgument;
            }

            argumentIndex++;

            if (args[argumentIndex].ToLower().StartsWith("-bin"))
            {
                request.BinScript = args[argumentIndex].Substring(4);
            }
            else
            {
                return ReturnValue.InvalidArgument;
            }

            return ReturnValue.Success;
        }
    }
}
