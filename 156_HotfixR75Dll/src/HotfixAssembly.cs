namespace Hotfix.R75.Dll
{
    using System;
    using System.Reflection;

    using Infrastructure.Helpers;
    using Infrastructure.Hotfix;
    using Infrastructure.Messages;

    // !!! Do not rename "HotfixAssembly" class since its name is harcoded in EngagementHotfixService.dll.
    public class HotfixAssembly 
    {
        /// <summary>
        /// The installer and the log use this title, and it is reported alongside the assembly
        /// version.
        /// </summary>
        public static string Title => "7.5_2.5_Hotfix_032017";

        public static string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Installs the hotfixes
        /// </summary>
        /// <param name="args">Addition command line arguments.</param>
        /// <returns>The result code if it is positive, otherwise 0.</returns>
        public int InstallHotFixes(string[] args)
        {
            Logger.Initialize(Title);

            string commandLine = CommandLineHelper.ReconstructToString(
                                      args,
                                      Assembly.GetExecutingAssembly().Location);

            Logger.WriteLine($"Starting {commandLine}");
            Logger.WriteLine($"Running {Title} ({Version})");

            // The installer is given factories rather than built objects: the signature is read
            // and the context is built inside InstallHotFixes.
            ResultCode result = new Installer<
                    ICustomDeploymentSignature, Scenario
                >(
                    Title,
                    CustomDeploymentSignature.Create,
                    Context.Create,
                    new CustomPackageFactory(),
                    new ScenarioDetector(true),
                    ScenarioMessages.GetUserMessage
                )
                .InstallHotFixes(args);

            // A zero or negative result code is returned as 0.
            return Convert.ToInt32(result > 0 ? result : 0);
        }
    }
}
