/*
 * Answers switch queries over the raw arguments: each property scans the whole array for its exact
 * switch, case ignored, so position and repeats do not matter.
 */
using System;
using System.Linq;

namespace Galdalin.AppChecker.Console
{
    public class CommandLine
    {
        private readonly string[] _args;

        public CommandLine(string[] args)
        {
            _args = args;
        }

        public bool ResourceZip => _args.Any(a => a.Equals("-resourceZip", StringComparison.OrdinalIgnoreCase));
        public bool LocalZip => _args.Any(a => a.Equals("-localZip", StringComparison.OrdinalIgnoreCase));
        public bool UseBinDebug => _args.Any(a => a.Equals("-binDebug", StringComparison.OrdinalIgnoreCase));
    }
}
