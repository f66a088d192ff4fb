using System;
using System.Data;
using System.IO;
using Galdalin.KnowledgeCoach.Sync.DataAccessLayer;
using Xunit;

namespace Galdalin.KnowledgeCoach.Sync.Tests
{
    public class XmlDataAccessLayerTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, holding KC.xml and KC_Bin.xml.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "kcsync-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Fixed GUIDs, so the InlineData strings below can name them. Those strings must match
        /// these exactly.
        /// </summary>
        private static readonly Guid Binder = new Guid("b0000000-0000-0000-0000-000000000001");
        private static readonly Guid Workpaper = new Guid("a0000000-0000-0000-0000-000000000001");
        private static readonly Guid Audit2023 = new Guid("10000000-0000-0000-0000-000000002023");
        private static readonly Guid Audit2024 = new Guid("10000000-0000-0000-0000-000000002024");
        private static readonly Guid Review2024 = new Guid("20000000-0000-0000-0000-000000002024");
        private static readonly Guid Unknown = new Guid("90000000-0000-0000-0000-000000000009");

        public XmlDataAccessLayerTests()
        {
            Directory.CreateDirectory(_folder);

            DataSet content = new DataSet();
            // The table and column names are the ones the content layer reads. WriteSchema keeps
            // the Guid, int and DateTime column types on reading back.
            DataTable titles = content.Tables.Add("Ecosystem.TitleVersion");
            titles.Columns.Add("TitleVersionID", typeof(Guid));
            titles.Columns.Add("TitleID", typeof(int));
            titles.Columns.Add("Name", typeof(string));
            titles.Columns.Add("Year", typeof(int));
            titles.Columns.Add("MELRILIXReleaseDate", typeof(DateTime));
            titles.Columns.Add("ItemXML", typeof(string));
            titles.Rows.Add(Audit2023, 1, "Audit", 2023, new DateTime(2023, 6, 1), "<title />");
            // Audit2024's item XML names Audit2023 as its base title. This link is why Audit2023
            // counts as its ancestor and why the workpaper is found when asked with Audit2024.
            titles.Rows.Add(Audit2024, 1, "Audit", 2024, new DateTime(2024, 6, 1), "<title basetitleid='" + Audit2023 + "' />");
            // Another TitleID with no base title, so neither Audit version relates to it.
            titles.Rows.Add(Review2024, 2, "Review", 2024, new DateTime(2024, 6, 1), "<title />");
            content.WriteXml(Path.Combine(_folder, "KC.xml"), XmlWriteMode.WriteSchema);

            DataSet bin = new DataSet();
            DataTable workpapers = bin.Tables.Add("BinderData.Workpaper");
            workpapers.Columns.Add("KCBinderGuid", typeof(Guid));
            workpapers.Columns.Add("WorkpaperGuid", typeof(Guid));
            workpapers.Columns.Add("KCWorkpaperGuid", typeof(Guid));
            workpapers.Columns.Add("TitleVersionID", typeof(Guid));
            workpapers.Columns.Add("WorkpaperDefinitionID", typeof(string));
            workpapers.Columns.Add("AssociationName", typeof(string));
            workpapers.Columns.Add("Version", typeof(int));
            // The association name is pipe-separated. The first field (A1) is the association and
            // the seventh (Cash) the major container, as the A2 and Bank rows show. Version 4 is
            // what GetSyncVersion answers.
            workpapers.Rows.Add(Binder, Workpaper, Workpaper, Audit2023, "AUD-100", "A1|x|x|x|x|x|Cash", 4);
            bin.WriteXml(Path.Combine(_folder, "KC_Bin.xml"), XmlWriteMode.WriteSchema);
        }

        public void Dispose() { Directory.Delete(_folder, true); }

        [Theory]
        [InlineData("10000000-0000-0000-0000-000000002023", "A1", "Cash", true)]   // same title version
        [InlineData("10000000-0000-0000-0000-000000002024", "A1", "Cash", true)]   // a later version of the same title
        [InlineData("20000000-0000-0000-0000-000000002024", "A1", "Cash", false)]  // another title
        [InlineData("10000000-0000-0000-0000-000000002023", "A2", "Cash", false)]  // another association
        [InlineData("10000000-0000-0000-0000-000000002023", "A1", "Bank", false)]  // another major container
        public void AWorkpaperInstanceIsFoundByAssociationContainerAndRelatedTitleVersion(string titleVersion, string association, string containers, bool exists)
        {
            XmlKcBinDataAccessLayer bin = new XmlKcBinDataAccessLayer(_folder);
            XmlKcContentDataAccessLayer content = new XmlKcContentDataAccessLayer(_folder);

            // The content layer is passed so title versions can be related. When nothing is found,
            // the out value is Guid.Empty.
            bool found = bin.DoesWorkpaperInstanceExist(content, Binder, new Guid(titleVersion), "AUD-100", association, containers, out Guid workpaper);

            Assert.Equal(exists, found);
            Assert.Equal(exists ? Workpaper : Guid.Empty, workpaper);
        }

        [Fact]
        public void TitleVersionsAnswerForTheirNameReleaseAndBaseTitle()
        {
            XmlKcContentDataAccessLayer content = new XmlKcContentDataAccessLayer(_folder);

            content.GetTitleInformation(Audit2024, out string name, out string version);
            // The name is built as year, " - ", then name.
            Assert.Equal("2024 - Audit", name);
            Assert.StartsWith("Publisher ", version);
            Assert.Equal(Audit2023, content.GetBaseTitle(Audit2024));
            Assert.Equal(Guid.Empty, content.GetBaseTitle(Audit2023));
            Assert.True(content.IsTitleVersionExists(Review2024));
            Assert.False(content.IsTitleVersionExists(Unknown));

            // An unknown title version throws nothing. Both outs come back empty.
            content.GetTitleInformation(Unknown, out name, out version);
            Assert.Equal(string.Empty, name + version);
        }

        /// <summary>
        /// InlineData lists the ancestor first, but the method takes the descendent first.
        /// </summary>
        [Theory]
        [InlineData("10000000-0000-0000-0000-000000002023", "10000000-0000-0000-0000-000000002024", true)]
        [InlineData("10000000-0000-0000-0000-000000002024", "10000000-0000-0000-0000-000000002023", false)]
        [InlineData("10000000-0000-0000-0000-000000002023", "20000000-0000-0000-0000-000000002024", false)]
        [InlineData("90000000-0000-0000-0000-000000000009", "10000000-0000-0000-0000-000000002024", false)]
        public void OnlyAnEarlierReleaseOfTheSameTitleIsAnAncestor(string ancestor, string descendent, bool isAncestor)
        {
            Assert.Equal(isAncestor, new XmlKcContentDataAccessLayer(_folder).IsTitleVersionAncestorOfTitleVersion(new Guid(descendent), new Guid(ancestor)));
        }

        [Fact]
        public void AStoreWithoutWorkpapersHasNoWorkpaperInstance()
        {
            string empty = Path.Combine(_folder, "empty");
            Directory.CreateDirectory(empty);
            DataSet bin = new DataSet();
            // The store has a Binder table and no Workpaper table.
            bin.Tables.Add("BinderData.Binder").Columns.Add("KCBinderGuid", typeof(Guid));
            bin.WriteXml(Path.Combine(empty, "KC_Bin.xml"), XmlWriteMode.WriteSchema);

            // The content layer is null here, so the call must answer false without needing it.
            bool found = new XmlKcBinDataAccessLayer(empty).DoesWorkpaperInstanceExist(null, Binder, Audit2023, "AUD-100", "A1", "Cash", out Guid workpaper);

            Assert.False(found);
            Assert.Equal(Guid.Empty, workpaper);
        }

        [Fact]
        public void BinderAndWorkpaperRecordsAreKeptAndTheLastWorkpaperDeletedIsReported()
        {
            XmlKcBinDataAccessLayer bin = new XmlKcBinDataAccessLayer(_folder);
            // Before any change, the row's version 4 is answered, and with no binder record the
            // primary title version is empty.
            Assert.Equal(4, bin.GetSyncVersion(Binder, Workpaper));
            Assert.Equal(Guid.Empty, bin.GetPrimaryTitleVersionId(Binder));

            bin.CreateBinder(Binder, Audit2023);
            bin.SetPrimaryTitleVersionId(Binder, Audit2024);
            bin.DeleteWorkpaper(Binder, Workpaper, out bool lastWorkpaperDeleted);
            // The changes reach the file only at CommitTransaction. The second layer reads them
            // from disk.
            bin.CommitTransaction();

            XmlKcBinDataAccessLayer reread = new XmlKcBinDataAccessLayer(_folder);
            Assert.True(lastWorkpaperDeleted);
            Assert.Equal(Audit2024, reread.GetPrimaryTitleVersionId(Binder));
            // Once the workpaper is deleted, its sync version reads as 0.
            Assert.Equal(0, reread.GetSyncVersion(Binder, Workpaper));
            Assert.Empty(reread.GetBinderTitles(Binder));
        }
    }
}
