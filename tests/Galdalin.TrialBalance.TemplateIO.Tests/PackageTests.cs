using System;
using System.IO;
using System.IO.Compression;
using Galdalin.TrialBalance.TemplateIO;
using Xunit;

namespace Galdalin.TrialBalance.TemplateIO.Tests
{
    public class PackageTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "TemplateIOTests" + Guid.NewGuid().ToString("N"));

        public PackageTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        static TemplateIO NewTemplateIO(TBPackageTYPE type)
        {
            return new TemplateIO(Guid.NewGuid().ToString(), 1, null, "LocalBin", type);
        }

        string Package(string fileName, string packageType)
        {
            string path = Path.Combine(_dir, fileName);
            // The writer is disposed before the archive, so the entry is complete when the zip is
            // finalized.
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("propertyinfo.xml").Open()))
            {
                // The package type inside matches the requested type, so only the file extension
                // can make the read fail.
                writer.Write("<TBTemplateInfo><TrialBalanceType>0</TrialBalanceType><PackageType>" + packageType + "</PackageType><TemplateTables/></TBTemplateInfo>");
            }
            return path;
        }

        // A template is read from a .tbt file and a full trial balance from a .tbf file, whatever the case.
        [Theory]
        [InlineData(TBPackageTYPE.eTB_Template, "tb.tbf")]
        [InlineData(TBPackageTYPE.eTB_Full, "tb.TBT")]
        public void PackageOfTheOtherKindIsRefusedByExtension(TBPackageTYPE type, string fileName)
        {
            // The uppercase ".TBT" case shows the extension check ignores case yet still refuses
            // the other kind.
            string path = Package(fileName, type.ToString());

            var ex = Assert.Throws<Exception>(() => NewTemplateIO(type).ReceiveTrialBalancePackage(path));
            Assert.Equal("ERROR ReceiveTrialBalancePackage: INVALID file type to trial balance package. ", ex.Message);
        }

        [Fact]
        public void MissingPackageIsRefused()
        {
            // The extension is valid here, so the refusal comes from the missing file.
            var ex = Assert.Throws<Exception>(() => NewTemplateIO(TBPackageTYPE.eTB_Template).ReceiveTrialBalancePackage(Path.Combine(_dir, "none.tbt")));
            Assert.Equal("ERROR ReceiveTrialBalancePackage: INVALID path to trial balance package. ", ex.Message);
        }

        // Saving a template reads the trial balance from SQL; without its DAL nothing is written.
        [Fact]
        public void SaveAsTemplateNeedsSqlDal()
        {
            var ex = Assert.Throws<NullReferenceException>(() =>
                NewTemplateIO(TBPackageTYPE.eTB_Template).SaveTrialBalanceAsTemplate(false, false, false, false, false, false, "tb", _dir));
            Assert.Equal("ERROR SaveTrialBalanceAsTemplate: Require SQL DAL object does not exists.", ex.Message);
        }
    }
}
