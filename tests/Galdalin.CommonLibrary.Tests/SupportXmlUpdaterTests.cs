using System;
using System.IO;
using Galdalin.CommonLibrary.Support;
using Xunit;

namespace Galdalin.CommonLibrary.Tests
{
    public class SupportXmlUpdaterTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "gcl-support-" + Guid.NewGuid().ToString("N"));

        public SupportXmlUpdaterTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "server"));
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // With no registry override the update fetches from the default address; the download folder holds the current
        // support file (the embedded defaults), and a download copies the file that the address names.
        [Fact]
        public void UpdateFromTheDefaultAddressInstallsTheCurrentSupportFile()
        {
            var server = Path.Combine(_dir, "server");
            File.WriteAllText(Path.Combine(server, SupportXmlVersion.CurrentFilename), SupportXmlVersion.GaldalinEngagementSupportDefaultsXml);
            var target = Path.Combine(_dir, "local", SupportXmlVersion.CurrentFilename);
            var downloader = new FileDownloader((url, path) => File.Copy(Path.Combine(server, Path.GetFileName(new Uri(url).AbsolutePath)), path, true));

            new SupportXmlUpdater(SupportXmlUpdater.ActiveHttpUrl, target, downloader).UpdateFile();

            Assert.True(SupportXmlLoader.ValidateFile(target));
        }
    }
}
