using System;
using System.IO;
using Hotfix.Installer;
using Xunit;

namespace Hotfix.Tests
{
    // A facade as a hotfix assembly carries it: created by name in the installer's child domain and
    // called late-bound. It records what it saw in the file named by HOTFIX_TEST_OUT.
    public class RecordingFacade
    {
        public int InstallHotFixes(string[] args)
        {
            var folder = Path.GetDirectoryName(GetType().Assembly.Location);
            File.WriteAllText(Environment.GetEnvironmentVariable("HOTFIX_TEST_OUT"),
                string.Join(" ", args) + "|" + File.Exists(Path.Combine(folder, "Hotfix.Infrastructure.dll")) + "|" + AppDomain.CurrentDomain.IsDefaultAppDomain());
            return 0;
        }
    }

    public class HotfixInstallerTests : IDisposable
    {
        private readonly string _out = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        private readonly string _oldDirectory = Environment.CurrentDirectory;
        private static readonly string BinFolder = Path.GetDirectoryName(new Uri(typeof(HotfixInstallerTests).Assembly.CodeBase).LocalPath);

        public HotfixInstallerTests()
        {
            Environment.SetEnvironmentVariable("HOTFIX_TEST_OUT", _out);
            // The child domain probes from the current directory, as when the installer is started
            // from its own folder.
            Environment.CurrentDirectory = BinFolder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _oldDirectory;
            File.Delete(_out);
        }

        private static HotfixAssemblySpec[] Specs(string facadeTypeName)
        {
            return new[]
            {
                new HotfixAssemblySpec { AssemblyFileName = "Hotfix.Facade.dll", FileBytesFromEmbeddedResource = File.ReadAllBytes(Path.Combine(BinFolder, "Hotfix.Tests.dll")), FacadeTypeName = facadeTypeName, HasFacade = true },
                new HotfixAssemblySpec { AssemblyFileName = "Hotfix.Infrastructure.dll", FileBytesFromEmbeddedResource = File.ReadAllBytes(Path.Combine(BinFolder, "Hotfix.Infrastructure.dll")), HasFacade = false },
            };
        }

        // Runs what HotfixAssemblies.Execute does for each spec (here with a recording facade instead of
        // its own payload list): write every payload file to one temp folder, then run each facade in its own domain.
        private static void Install(string[] args, HotfixAssemblySpec[] specs)
        {
            using (var tempFolder = new Hotfix.Infrastructure.Helpers.SelfDeletingTempFolder())
            {
                Directory.CreateDirectory(tempFolder.Path);
                var loaders = Array.ConvertAll(specs, spec => HotfixAssemblyLoader.Create(spec, tempFolder.Path));
                foreach (var loader in loaders)
                    Hotfix.Infrastructure.Helpers.FileHelper.StreamByteArrayToFile(loader.AssemblyFilePath, loader.Spec.FileBytesFromEmbeddedResource);
                foreach (var loader in loaders)
                    if (loader.Spec.HasFacade) loader.InstallHotfixes(args);
            }
        }

        // Job: the facade runs in a child domain beside Hotfix.Infrastructure.dll with the command line.
        [Fact]
        public void Loader_RunsFacadeInChildDomainBesideInfrastructure()
        {
            Install(new[] { "/c", "/m" }, Specs(typeof(RecordingFacade).FullName));

            Assert.Equal("/c /m|True|False", File.ReadAllText(_out));
        }

        // Job: the installer carries the assemblies this solution builds, the R75 facade first, under the
        // file names the facade's domain loads them by.
        [Fact]
        public void Payloads_AreTheBuiltR75FacadeAndInfrastructure()
        {
            var r75 = HotfixAssemblies.All[0];
            var infrastructure = HotfixAssemblies.All[1];

            Assert.NotNull(System.Reflection.Assembly.Load(r75.FileBytesFromEmbeddedResource).GetType(r75.FacadeTypeName));
            Assert.Equal(File.ReadAllBytes(Path.Combine(BinFolder, infrastructure.AssemblyFileName)), infrastructure.FileBytesFromEmbeddedResource);
        }

        [Fact]
        public void Loader_UnknownFacadeTypeFails()
        {
            Assert.Throws<TypeLoadException>(() => Install(new string[0], Specs("Hotfix.Tests.NoSuchFacade")));
            Assert.False(File.Exists(_out));
        }
    }
}
