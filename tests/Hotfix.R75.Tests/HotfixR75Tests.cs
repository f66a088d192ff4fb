using System;
using System.IO;
using Hotfix.Infrastructure.Helpers;
using Hotfix.R75.Dll;
using Xunit;

namespace Hotfix.R75.Tests
{
    public class HotfixAssemblyTests
    {
        [Fact]
        public void InstallHotFixes_OnMachineWithoutEngagement_ReportsItAndInstallsNothing()
        {
            // The facade reports to Console.Out; the writer is restored in finally whatever the
            // outcome.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            int result;
            try
            {
                result = new HotfixAssembly().InstallHotFixes(new string[0]);
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("Running 7.5_2.5_Hotfix_032017", output.ToString());
            // The outcome depends on whether the test process runs elevated: only elevated, it
            // gets as far as detection.
            if (SecurityHelper.IsElevated)
            {
                // EngagementNotInstalled is a negative result code, which the facade returns as 0.
                Assert.Equal(0, result);
                Assert.Contains("Engagement is not installed. Hotfix cannot be applied.", output.ToString());
            }
            else
            {
                // Without elevation the facade returns 2 and reports the administrator
                // requirement.
                Assert.Equal(2, result);
                Assert.Contains("Must be run as administrator", output.ToString());
            }
        }
    }

    public class ScenarioDetectorTests
    {
        /// <summary>
        /// Only a TS database signature has no second file version. Any other setup name, such as
        /// "None", gives a machine without Engagement.
        /// </summary>
        private static CustomDeploymentSignature Make(string setup, string productVersion, string commonLibrary, string other)
        {
            Version version = new Version(productVersion);
            switch (setup)
            {
                case "WM": return CustomDeploymentSignatureMockFactory.MakeWMWorkstation(commonLibrary, other, version);
                case "TSClient": return CustomDeploymentSignatureMockFactory.MakeTsClient(commonLibrary, other, version);
                case "AdminFull": return CustomDeploymentSignatureMockFactory.MakeAdminFull(commonLibrary, other, version);
                case "TSDatabase": return CustomDeploymentSignatureMockFactory.MakeTsDatabase(commonLibrary, version);
                default: return CustomDeploymentSignatureMockFactory.MakeEngagementNotInstalled();
            }
        }

        /// <summary>
        /// For product 1220 with common library 1220, the other file's last part picks the
        /// scenario: 1220 gives V1, 1225 gives V2, 1226 gives Future, and 1219 gives Unidentified.
        /// A common library of 1223 or 1224 gives Hotfix2, and 1225 gives Future.
        /// </summary>
        [Theory]
        [InlineData("None", "0.0.0.0", null, null, Scenario.EngagementNotInstalled)]
        // R7.5 Q4 (product 1220): the common library file version tells the patch level.
        [InlineData("WM", "7.5.100.1220", "7.5.100.1225", "75.100.5.1220", Scenario.R75Q4_Future)]
        [InlineData("WM", "7.5.100.1220", "7.5.100.1224", "75.100.5.1225", Scenario.R75Q4_Hotfix2)]
        [InlineData("WM", "7.5.100.1220", "7.5.100.1223", "75.100.5.1225", Scenario.R75Q4_Hotfix2)]
        [InlineData("WM", "7.5.100.1220", "7.5.100.1222", "75.100.5.1222", Scenario.R75Q4_Hotfix1)]
        [InlineData("WM", "7.5.100.1220", "7.5.100.1221", "75.100.5.1226", Scenario.R75Q4_Future)]
        [InlineData("WM", "7.5.100.1220", "7.5.100.1221", "75.100.5.1221", Scenario.R75Q4_V2)]
        [InlineData("WM", "7.5.100.1220", "7.5.100.1220", "75.100.5.1220", Scenario.R75Q4_V1)]
        [InlineData("TSClient", "7.5.100.1220", "7.5.100.1220", "75.100.5.1225", Scenario.R75Q4_V2)]
        [InlineData("WM", "7.5.100.1220", "7.5.100.1220", "75.100.5.1226", Scenario.R75Q4_Future)]
        [InlineData("WM", "7.5.100.1220", "7.5.100.1220", "75.100.5.1219", Scenario.Unidentified)]
        [InlineData("AdminFull", "7.5.100.1220", "7.5.100.1220", "7.5.100.1220", Scenario.R75Q4_V1orV2_AdminOrTSDatabase)]
        [InlineData("WM", "7.5.100.1220", "7.5.100.1219", "75.100.5.1220", Scenario.Unidentified)]
        // R7.5 Q2/Q3 (product 1192).
        [InlineData("WM", "7.5.100.1192", "7.5.100.1205", "75.100.5.1192", Scenario.R75Q3_Future)]
        [InlineData("WM", "7.5.100.1192", "7.5.100.1204", "75.100.5.1207", Scenario.R75Q3_Hotfix2)]
        [InlineData("WM", "7.5.100.1192", "7.5.100.1203", "75.100.5.1207", Scenario.R75Q3_Hotfix2)]
        [InlineData("WM", "7.5.100.1192", "7.5.100.1202", "75.100.5.1192", Scenario.R75Q3_Hotfix1)]
        [InlineData("WM", "7.5.100.1192", "7.5.100.1201", "75.100.5.1192", Scenario.R75Q3)]
        [InlineData("TSDatabase", "7.5.100.1192", "7.5.100.1192", null, Scenario.R75Q2orQ3_TSDatabaseOnly)]
        [InlineData("WM", "7.5.100.1192", "7.5.100.1192", "75.100.5.1192", Scenario.R75Q2)]
        [InlineData("WM", "7.5.100.1192", "7.5.100.1192", "75.100.5.1193", Scenario.R75Q3)]
        [InlineData("AdminFull", "7.5.100.1192", "7.5.100.1192", "7.5.100.1193", Scenario.R75Q3)]
        // Older and newer releases are told by major and minor version only.
        [InlineData("WM", "7.2.100.5", "7.2.100.5", "72.100.5.1", Scenario.R72)]
        [InlineData("WM", "7.1.0.0", "7.1.0.0", "71.0.0.0", Scenario.R71)]
        [InlineData("WM", "7.0.1.2", "7.0.1.2", "70.0.0.0", Scenario.R70)]
        [InlineData("WM", "6.3.0.0", "6.3.0.0", "63.0.0.0", Scenario.R6X)]
        [InlineData("WM", "2017.0.0.1", "2017.0.0.1", "2017.0.0.1", Scenario.R2017_WorkInProgress)]
        [InlineData("WM", "7.5.100.1300", "7.5.100.1300", "75.100.5.1300", Scenario.Unidentified)]
        public void DetectScenario_MapsSignatureToRelease(string setup, string productVersion, string commonLibrary, string other, Scenario expected)
        {
            ICustomDeploymentSignature signature = Make(setup, productVersion, commonLibrary, other);

            // Built with false or true, the detector must give the same answer, for one signature
            // or for a list of one.
            Assert.Equal(expected, new ScenarioDetector(false).DetectScenario(signature));
            Assert.Equal(new[] { expected }, new ScenarioDetector(true).DetectScenario(new[] { signature }));
        }
    }

    public class PackageAndMessageTests
    {
        [Theory]
        [InlineData(Scenario.EngagementNotInstalled)]
        [InlineData(Scenario.Unidentified)]
        [InlineData(Scenario.R75Q2)]
        [InlineData(Scenario.R75Q2orQ3_TSDatabaseOnly)]
        [InlineData(Scenario.R75Q3_Future)]
        [InlineData(Scenario.R75Q4_Future)]
        public void CustomPackageFactory_ScenarioOutsideBothReleaseRanges_GivesNoPackage(Scenario scenario)
        {
            // Scenarios without a package, including the Future ones, give null rather than
            // throwing.
            Assert.Null(new CustomPackageFactory().Create(scenario));
        }

        [Theory]
        [InlineData(Scenario.EngagementNotInstalled, "Engagement is not installed. Hotfix cannot be applied.")]
        [InlineData(Scenario.R70, "Detected version 7.0. Hotfix is not required for this version. Hotfix is applicable only to ")]
        [InlineData(Scenario.R75Q2orQ3_TSDatabaseOnly, "Detected version 7.5.100.1200 (September 2016). Hotfix will be applied. The new version will be 7.5.100.1203 ")]
        [InlineData(Scenario.R75Q4_V1orV2_AdminOrTSDatabase, "Detected version 7.5.100.1220 (December 2016). Hotfix will be applied. The new version will be 7.5.100.1223 ")]
        [InlineData(Scenario.R75Q4_Hotfix2, "Detected version 7.5.100.1223 (December 2016 with March 2017 hotfix). Hotfix will be re-applied.")]
        [InlineData(Scenario.R75Q3_Future, "Hotfix is not applicable to the detected version of Engagement. Hotfix is applicable only to 7.5.100.1200 (September 2016), ")]
        public void GetUserMessage_GivesOneMessagePerScenario(Scenario scenario, string expectedStart)
        {
            // Only the start is compared; the text goes on with the applicable versions.
            string[] message = ScenarioMessages.GetUserMessage(scenario);

            Assert.Single(message);
            Assert.StartsWith(expectedStart, message[0]);
        }
    }
}
