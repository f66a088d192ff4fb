using System;
using System.IO;
using Galdalin.AppChecker.Console;
using Galdalin.DevOps.Infrastructure;
using Galdalin.DevOps.Infrastructure.Helpers;
using Xunit;

namespace Galdalin.AppChecker.Console.Tests
{
    public class AppCheckerConsoleTests
    {
        // Job: the console's switches pick where the checker comes from.
        [Theory]
        [InlineData(new string[0], false, false, false)]
        [InlineData(new[] { "-RESOURCEZIP" }, true, false, false)]
        [InlineData(new[] { "x", "-localZip", "-binDebug" }, false, true, true)]
        [InlineData(new[] { "/resourceZip", "-binDebug2" }, false, false, false)]
        public void CommandLine_SwitchesMatchWholeArgumentIgnoringCase(string[] args, bool resourceZip, bool localZip, bool binDebug)
        {
            var cmd = new CommandLine(args);
            Assert.Equal(resourceZip, cmd.ResourceZip);
            Assert.Equal(localZip, cmd.LocalZip);
            Assert.Equal(binDebug, cmd.UseBinDebug);
        }

        [Theory]
        [InlineData("", "Galdalin.AppChecker.dll")]
        [InlineData("/tmp/checker", "/tmp/checker/Galdalin.AppChecker.dll")]
        public void Model_PathIsInFacadeFolderOrBareName(string folder, string expected)
        {
            var model = HotAssemblyModel.Create(new HotAssemblySpec { AssemblyFileName = "Galdalin.AppChecker.dll" }, folder);
            Assert.Equal(expected, model.AssemblyFilePath);
        }

        [Fact]
        public void Facade_MissingCheckerIsReported()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The folder is never created, so the checker assembly is absent. The failure is an
            // ArgumentException naming the file.
            var model = HotAssemblyModel.Create(new HotAssemblySpec { AssemblyFileName = "Galdalin.AppChecker.dll", FacadeTypeName = "Galdalin.AppChecker.Facade", HasFacade = true }, folder);

            var ex = Assert.Throws<ArgumentException>(() => new FacadeController(model).ExecuteInSeparateAppDomain(new string[0]));
            Assert.Contains("Galdalin.AppChecker.dll does not exist", ex.Message);
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void TempFolder_DeletedOnDisposeUnlessSuppressed(bool suppress, bool remains)
        {
            // Dispose deletes the folder with its contents unless SuppressDelete is set. In that
            // case the test removes the folder itself.
            var temp = new SelfDeletingTempFolder();
            File.WriteAllText(Path.Combine(temp.Path, "a.txt"), "x");
            temp.SuppressDelete = suppress;
            temp.Dispose();
            Assert.Equal(remains, Directory.Exists(temp.Path));
            if (remains) Directory.Delete(temp.Path, true);
        }
    }
}
