using System;
using System.IO;
using System.Linq;
using Hotfix.Infrastructure.Helpers;
using Hotfix.Infrastructure.Hotfix;
using Hotfix.Infrastructure.Messages;
using Hotfix.Infrastructure.Mocks;
using Hotfix.Infrastructure.Scenarios;
using Xunit;

namespace Hotfix.Infrastructure.Tests
{
    public enum TestScenario { NotInstalled = -2, Unidentified = 0, Old = 1 }

    public class TestSignature : IDeploymentSignature
    {
        public TestSignature() { ProductVersions = new MockProductVersions(); Flags = new MockDeploymentFlags(); }
        public ProductVersions ProductVersions { get; set; }
        public DeploymentFlags Flags { get; set; }
    }

    // Detection from versions and flags, as a product's detector does it.
    public class TestDetector : IScenarioDetector<TestSignature, TestScenario>
    {
        public TestScenario DetectScenario(TestSignature ds)
        {
            if (!ds.Flags.Anything) return TestScenario.NotInstalled;
            return ds.ProductVersions.WMorAdmin < new Version(7, 5) ? TestScenario.Old : TestScenario.Unidentified;
        }
    }

    public class NoPackageFactory : PackageFactory<TestSignature, TestScenario>
    {
        /// <summary>
        /// With no package for any scenario, the result depends on the scenario alone: NotInstalled
        /// gives EngagementNotInstalled, and Old gives Incompatible.
        /// </summary>
        public override Package<TestSignature> Create(TestScenario scenario) { return null; }
    }

    public class TestContext : IContext<TestSignature, TestScenario>
    {
        private readonly TestScenario _scenario;
        public TestContext(TestSignature signature, TestScenario scenario) { Signature = signature; _scenario = scenario; }
        public TestSignature Signature { get; }
        public TestScenario ToEnum() { return _scenario; }
    }

    public class HotfixInfrastructureTests
    {
        /// <summary>
        /// An empty version string becomes 0.0.0.0.
        /// </summary>
        private static TestSignature Signature(string wm, string admin, bool wmInstalled)
        {
            var s = new TestSignature();
            s.ProductVersions.WM = VersionHelper.MakeVersionFromString(wm);
            s.ProductVersions.Admin = VersionHelper.MakeVersionFromString(admin);
            s.Flags.WMWorkstation = wmInstalled;
            return s;
        }

        // Job: detect what is installed, pick the package, report the result (run as root, as here
        // and in CI, so the administrator check passes).
        [Theory]
        [InlineData("", "", false, TestScenario.NotInstalled, ResultCode.EngagementNotInstalled)]
        [InlineData("7.0.1.0", "", true, TestScenario.Old, ResultCode.Incompatible)]
        public void Installer_ReportsDetectedScenarioWithoutPackage(string wm, string admin, bool wmInstalled, TestScenario scenario, ResultCode expected)
        {
            TestScenario detected = TestScenario.Unidentified;
            // The context factory records the scenario the installer detected, so the test can
            // check detection apart from the result code.
            var installer = new Installer<TestSignature, TestScenario>(
                "Test_Hotfix",
                () => Signature(wm, admin, wmInstalled),
                (sig, sc) => { detected = sc; return new TestContext(sig, sc); },
                new NoPackageFactory(),
                new TestDetector(),
                sc => new[] { "Detected version " + sc });

            // Without /m no message box is requested.
            var result = installer.InstallHotFixes(new string[0]);

            Assert.Equal(expected, result);
            Assert.Equal(scenario, detected);
            Assert.False(installer.MessageBoxRequested);
        }

        // Job: with /m the result reaches the user in its box, and the installer answers its own code. The
        // Cancel-relabelling hook cannot be set here (no user32/kernel32), so the box shows with its plain
        // Cancel caption; the user's OK (clicked by the closer) leaves the log closed.
        [Fact]
        public void Installer_ShowsItsResultBoxWhereTheCancelHookCannotBeSet()
        {
            var installer = new Installer<TestSignature, TestScenario>("Test_Hotfix", () => Signature("", "", false),
                (sig, sc) => new TestContext(sig, sc), new NoPackageFactory(), new TestDetector(), sc => new[] { "Detected version " + sc });
            string shown = null;
            // The closer polls every 200 ms for up to 20 s. It looks for an open form with an OK
            // button, records the caption, the text and the button labels, then clicks OK so
            // InstallHotFixes can return.
            var closer = new System.Threading.Thread(() =>
            {
                for (int i = 0; i < 100 && shown == null; i++)
                {
                    System.Threading.Thread.Sleep(200);
                    foreach (var box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray())
                    {
                        var ok = box.Controls.OfType<System.Windows.Forms.Button>().FirstOrDefault(b => b.Text == "OK");
                        if (ok == null) continue;
                        // msgbox_text is a private field read by reflection; if it is absent, ?.
                        // adds nothing, and the StartsWith check below fails.
                        shown = box.Text + "|" + box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box)
                            + "|" + string.Join(",", box.Controls.OfType<System.Windows.Forms.Button>().Select(b => b.Text));
                        // Invoke runs the click on the thread that owns the box, as Windows Forms
                        // requires.
                        box.Invoke((Action)ok.PerformClick);
                    }
                }
            }) { IsBackground = true };
            // The closer is started before InstallHotFixes because the box blocks that call until
            // it is closed.
            closer.Start();

            var result = installer.InstallHotFixes(new[] { "/m" });

            // After the click the closer's loop ends, so five seconds is enough for it to finish.
            Assert.True(closer.Join(5000));
            Assert.Equal(ResultCode.EngagementNotInstalled, result);
            Assert.StartsWith("Test_Hotfix|Detected version NotInstalled", shown);
            // The second button keeps its plain Cancel label.
            Assert.EndsWith("|OK,Cancel", shown);
            Assert.False(installer.DisplayLogRequested);
        }

        // Job: the deployment plan: GAC files first, then plain files, then folder assemblies; each
        // file is extracted with its given timestamp.
        [Fact]
        public void DeploymentPlan_OrdersGacThenFilesThenAssemblies()
        {
            // The specs are given in the reverse of the plan's order, so the assertion shows the
            // plan sorts them itself.
            var specs = new[]
            {
                FileSpecFactory.ToFolderWM(new byte[] { 1 }, "Engagement.dll", "7.5.0.0", "7.5.1.0", "03/01/2017", "10:00 AM"),
                FileSpecFactory.ToFolderWM(new byte[] { 2 }, "Engagement.vsto", null, null, "03/01/2017", "10:00 AM"),
                FileSpecFactory.ToGac(new byte[] { 3 }, "Galdalin.Core.dll", "7.5.0.0", "7.5.1.0", "03/02/2017", "11:30 PM"),
            }.ToList();

            using (var temp = new SelfDeletingTempFolder())
            {
                var plan = Subpackage<TestSignature>.GetHotFixFiles(temp, specs);

                Assert.Equal(new[] { "Galdalin.Core.dll", "Engagement.vsto", "Engagement.dll" }, plan.Select(r => r.Spec.FileName));
                Assert.EndsWith("v4.0_7.5.0.0__21b98a3ae763e7ad\\Galdalin.Core.dll", plan[0].GacFilePath);
                // "03/02/2017" "11:30 PM" reads as month/day on a 12-hour clock, giving 2 March
                // 23:30, and is set as the UTC write time.
                Assert.Equal(new DateTime(2017, 3, 2, 23, 30, 0), File.GetLastWriteTimeUtc(plan[0].TempFilePath));
                // A spec with null versions is still extracted with its bytes.
                Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(plan[1].TempFilePath));
            }
        }

        // Job: two subpackages ship the same file; the one with the higher version is deployed.
        [Fact]
        public void PackageInstaller_PicksTheNumericallyHighestVersionOfAFile()
        {
            // A filter matching every signature, so both subpackages take part.
            var all = DeploymentSignatureFilter<TestSignature>.Create(s => true);
            var older = FileSpecFactory.ToFolderWM(new byte[] { 9 }, "Engagement.exe", null, "7.5.100.999", "03/01/2017", "10:00 AM");
            // Versions compare numerically: 1203 is above 999, though "1203" sorts before "999" as
            // text.
            var newer = FileSpecFactory.ToFolderWM(new byte[] { 10 }, "Engagement.exe", null, "7.5.100.1203", "03/01/2017", "10:00 AM");
            var subpackages = new[]
            {
                Subpackage<TestSignature>.Create("Hotfix1", all, new[] { older }.ToList()),
                Subpackage<TestSignature>.Create("Hotfix2", all, new[] { newer }.ToList()),
            };
            var installer = new PackageInstaller<TestSignature>(new TestSignature(), null);

            // SelectFileRequests is private and called by name through reflection.
            var selected = (System.Collections.Generic.IEnumerable<FileSpec>)typeof(PackageInstaller<TestSignature>)
                .GetMethod("SelectFileRequests", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(installer, new object[] { subpackages });

            // Both specs share a file name, so exactly one survives, and it is the very object
            // from Hotfix2.
            Assert.Same(newer, selected.Single());
        }

        [Fact]
        public void SubpackageFilter_MatchesSignatureAndNeverNull()
        {
            var calls = 0;
            // The counter shows the predicate never runs for a null signature.
            var filter = DeploymentSignatureFilter<TestSignature>.Create(s => { calls++; return s.Flags.AnyAdmin; });
            var admin = Signature("", "7.5.0.0", false);
            admin.Flags.AdminWorkstation = true;

            Assert.True(filter.IsMatch(admin));
            Assert.False(filter.IsMatch(Signature("7.5.0.0", "", true)));
            Assert.False(filter.IsMatch(null));
            // Two calls, not three: the null signature is rejected before the predicate.
            Assert.Equal(2, calls);
        }

        [Theory]
        [InlineData(true, false, false, false, true, true, false)]   // WM workstation only
        [InlineData(false, true, false, false, true, false, false)]  // TS database only
        [InlineData(false, false, true, false, true, false, true)]   // admin workstation
        [InlineData(false, false, false, false, false, false, false)] // nothing
        public void DeploymentFlags_Combinations(bool wm, bool tsDb, bool adminWs, bool tsClient,
            bool anything, bool anyWm, bool anyAdmin)
        {
            var flags = new MockDeploymentFlags { WMWorkstation = wm, TSDatabase = tsDb, AdminWorkstation = adminWs, TSClient = tsClient };
            Assert.Equal(anything, flags.Anything);
            Assert.Equal(anyWm, flags.AnyWM);
            Assert.Equal(anyAdmin, flags.AnyAdmin);
            Assert.Equal(tsDb && !wm && !adminWs, flags.TSDatabaseOnly);
        }

        [Fact]
        public void Versions_EmptyIsZeroAndWmOrAdminTakesNewer()
        {
            Assert.Equal(new Version(0, 0, 0, 0), VersionHelper.MakeVersionFromString(null));
            Assert.Equal(new Version(0, 0, 0, 0), VersionHelper.GetFileVersionSafely(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dll")));
            var versions = new MockProductVersions { WM = new Version("7.2.0.0"), Admin = new Version("7.10.0.0") };
            // Numeric comparison: 7.10 is newer than 7.2, although it sorts lower as text.
            Assert.Equal(new Version("7.10.0.0"), versions.WMorAdmin);
            // Unlike null, non-numeric text throws.
            Assert.Throws<ArgumentException>(() => VersionHelper.MakeVersionFromString("seven"));
        }

        [Theory]
        [InlineData(ResultCode.Success, "T was successfully applied.")]
        [InlineData(ResultCode.NotAdminstrator, "T failed to install.")]
        [InlineData(ResultCode.Incompatible, UserMessages.HotfixNotApplicable)]
        [InlineData(ResultCode.EngagementOrAdminRunning, "")]
        [InlineData(ResultCode.FileProcessing_NothingToInstall, "")]
        public void LastLineOfMessageBox_PerResult(ResultCode code, string expected)
        {
            Assert.Equal(expected, UserMessages.GetLastLineOfMessageBox(code, "T"));
        }

        [Fact]
        public void ScenarioMessages_AfterAttemptTurnToPastTenseAndDropLogPointer()
        {
            var before = new[] { UserMessages.HotfixWillBeApplied("7.5.0.0", "7.5.2.0") };
            // The visible text turns "will be applied" into past tense and points to the log or
            // Help/About. The loggable text below keeps the original sentence, and null gives
            // null.
            Assert.Equal("Detected version 7.5.0.0. Hotfix was successfully applied. The new version is 7.5.2.0 which can be seen in the log or Help/About.",
                global::Hotfix.Infrastructure.Hotfix.Messages.GetVisibleScenarioMessageAfterHotfixAttempt(before).Single());
            Assert.Equal("Detected version 7.5.0.0. Hotfix will be applied. The new version will be 7.5.2.0.",
                global::Hotfix.Infrastructure.Hotfix.Messages.GetLoggableScenarioMessageAfterHotfixAttempt(before).Single());
            Assert.Null(global::Hotfix.Infrastructure.Hotfix.Messages.GetVisibleScenarioMessageAfterHotfixAttempt(null));
        }

        [Fact]
        public void Logger_WritesExceptionThatWasNeverThrown()
        {
            var output = new StringWriter();
            var old = Console.Out;
            // Logger writes to Console.Out. The writer is put back in finally so later tests write
            // to the real console even if this one throws.
            Console.SetOut(output);
            // The exception is passed without being thrown, so it has no stack trace; its type and
            // message must still be written.
            try { Logger.WriteException(new InvalidOperationException("payload missing")); }
            finally { Console.SetOut(old); }
            Assert.Contains("System.InvalidOperationException in ", output.ToString());
            Assert.Contains("payload missing", output.ToString());
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void TempFolder_DeletedOnDisposeUnlessSuppressed(bool suppress, bool remains)
        {
            var temp = new SelfDeletingTempFolder();
            Directory.CreateDirectory(temp.Path);
            // A file inside shows the delete removes a folder that is not empty.
            File.WriteAllText(Path.Combine(temp.Path, "a.txt"), "x");
            temp.SuppressDelete = suppress;
            temp.Dispose();
            Assert.Equal(remains, Directory.Exists(temp.Path));
            // A folder left by SuppressDelete is removed here, so it does not collect in the temp
            // folder.
            if (remains) Directory.Delete(temp.Path, true);
        }
    }
}
