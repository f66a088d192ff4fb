namespace Hotfix.Installer
{
    using System;
    using System.Linq;
    using System.Reflection;

    using Hotfix.Infrastructure.Helpers;

    using Logger = Hotfix.Infrastructure.Messages.Logger;

    internal static class Program
    {
        private const string Title = "7.5_2.5_Hotfix_032017";

        private static readonly bool _pauseOnExit =
        false
#if DEBUG
        || true
#endif
            ;

        private static int Main(string[] args)
        {
            int result;
            try
            {
                if (!Assembly.GetExecutingAssembly().GetName().Name.ToLower().Contains("silent"))
                {
                    if (!args.Contains("/m"))
                    {
                        args = args.Concat(new[]
                        {
                            "/m"
                        }).ToArray();
                    }
                }
                result = HotfixAssemblies.Execute(args, HotfixAssemblies.All);
            }
            catch (Exception e)
            {
                try
                {
                    Logger.Initialize(Title);
                    Logger.WriteException(e);
                }
                catch (Exception eEmbedded)
                {
                    Console.WriteLine(eEmbedded.Message);
                }

                result = 1;
            }

            if (_pauseOnExit)
            {
                Console.WriteLine("Press any key...");
                Console.ReadKey();
            }

            return result;
        }
    }
}
