/*
 * Entry point that either installs or removes the "pfxengagement" URL scheme, or runs a command
 * built from its arguments. Running with no arguments or with /Regserver unregisters and then
 * re-registers the scheme with every registrator from ProtocolRegistratorFactory. Running with
 * /Unregserver only removes it. Any other arguments, such as a URL passed in when the scheme is
 * opened, go to CommandFactory.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.ProtocolHandler.Registration;

namespace Galdalin.Engagement.ProtocolHandler
{
    using Galdalin.Engagement.ProtocolHandler.Commands;

    internal static class Program
    {
        private const string Protocol = "pfxengagement";

        [STAThread]
        private static void Main(string[] args)
        {
            // A null argument array is traced as an empty string.
            string commands = args != null ? string.Join(" ", args) : string.Empty;
            GaldalinTrace.WriteLine(commands);

            // A launch with no arguments is treated the same as /Regserver, and the switch is
            // matched without regard to case.
            if (args == null || args.Length == 0 || string.Compare(args[0], "/Regserver", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // Removing the entries first means that running the registration again rewrites
                // the entries from scratch.
                Unregister();
                Register();
                return;
            }

            if (string.Compare(args[0], "/Unregserver", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                Unregister();
                return;
            }

            try
            {
                // Any exception from building or running the command is traced and not rethrown,
                // so the process still ends normally.
                CommandFactory.CreateCommand(args).Execute();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        private static void Register()
        {
            foreach (var protocolRegistrator in ProtocolRegistratorFactory.All())
            {
                protocolRegistrator.Register(Protocol);
            }
        }

        private static void Unregister()
        {
            foreach (var protocolRegistrator in ProtocolRegistratorFactory.All())
            {
                protocolRegistrator.Unregister(Protocol);
            }
        }
    }
}
