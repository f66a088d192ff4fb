using System;
using System.IO;
using System.Linq;
using System.Xml;
using Galdalin.CommonLibrary;
using Xunit;

namespace Galdalin.TorreZa.DataAccess.Tests
{
    /// <summary>
    /// The workpaper's custom document properties as the data access lays them out for the file wrapper, and the
    /// workpaper XML it creates, saves, loads and queries.
    /// </summary>
    public class TorreZaDataAccessTests
    {
        /// <summary>
        /// Each property name occurs once in the array; Single fails on a missing or repeated one.
        /// </summary>
        private static CustomPropertyValue Slot(WorkpaperMetaData meta, string name)
        {
            CustomPropertyValue[] values;
            meta.GetMetaDataArray(out values);
            return values.Single(v => v.PropertyName == name);
        }

        [Fact]
        public void MetaData_PrepareToSave_MarksOnlyChangedFieldsDirty_InTheFileForms()
        {
            Guid license = Guid.NewGuid();
            WorkpaperMetaData meta = new WorkpaperMetaData();
            meta.STMode = "Build";
            meta.STTitleVersion = 5;
            meta.STTitleLicenseGUID = license;
            meta.STTrackChangesOn = true;

            // Values are written in their file forms: the GUID in braces format, the version as an
            // int, the flag as a bool. Changed ones are marked dirty.
            meta.PrepareToSave();

            Assert.Equal("Build", Slot(meta, WorkpaperMetaData.CDP_ST_MODE).PropertyValue);
            Assert.Equal(5, Slot(meta, WorkpaperMetaData.CDP_ST_TITLE_VERSION).PropertyValue);
            Assert.Equal(license.ToString("B"), Slot(meta, WorkpaperMetaData.CDP_ST_TITLE_LICENSE_GUID).PropertyValue);
            Assert.Equal(true, Slot(meta, WorkpaperMetaData.CDP_ST_TRACKCHANGES_ON).PropertyValue);
            Assert.True(Slot(meta, WorkpaperMetaData.CDP_ST_MODE).IsDirty);

            // A string field still holding the value it skips (here the empty title name) is left unwritten.
            CustomPropertyValue title = Slot(meta, WorkpaperMetaData.CDP_ST_TITLE_NAME);
            Assert.Null(title.PropertyValue);
            Assert.False(title.IsDirty);

            // A second pass with nothing changed writes nothing new.
            foreach (string name in new[] { WorkpaperMetaData.CDP_ST_MODE, WorkpaperMetaData.CDP_ST_TITLE_VERSION })
                Slot(meta, name).IsDirty = false;
            meta.PrepareToSave();
            Assert.False(Slot(meta, WorkpaperMetaData.CDP_ST_MODE).IsDirty);
            Assert.False(Slot(meta, WorkpaperMetaData.CDP_ST_TITLE_VERSION).IsDirty);
        }

        [Fact]
        public void MetaData_PopulateMetaData_ReadsTheFileForms_AndKeepsDefaultsForMissingValues()
        {
            WorkpaperMetaData meta = new WorkpaperMetaData();
            // Stored values are read from text: "12" gives 12 and "TRUE" gives true.
            Slot(meta, WorkpaperMetaData.CDP_ST_TITLE_VERSION).PropertyValue = "12";
            Slot(meta, WorkpaperMetaData.CDP_ST_TRACKCHANGES_ON).PropertyValue = "TRUE";
            // An unparsable GUID falls back to Guid.Empty rather than failing.
            Slot(meta, WorkpaperMetaData.CDP_ST_TITLE_LICENSE_GUID).PropertyValue = "not a guid";
            Slot(meta, WorkpaperMetaData.CDP_ST_TAG_VALIDATION_DATE).PropertyValue = "2015-03-07T14:05:00";

            meta.PopulateMetaData();

            Assert.Equal(12, meta.STTitleVersion);
            Assert.True(meta.STTrackChangesOn);
            Assert.Equal(Guid.Empty, meta.STTitleLicenseGUID);
            Assert.Equal(new DateTime(2015, 3, 7, 14, 5, 0), meta.STTagValidationDate);
            // STMode was given no value and keeps its default, "Use".
            Assert.Equal("Use", meta.STMode);
        }

        [Theory]
        [InlineData(true, "Build", WorkpaperMode.Build)]
        [InlineData(false, "Use", WorkpaperMode.Use)]
        public void NewWorkpaper_IsStampedWithItsGuidAndMode_AndSurvivesASaveAndLoad(bool build, string mode, WorkpaperMode parsed)
        {
            Guid guid = Guid.NewGuid();
            WorkpaperData data = new WorkpaperData(guid, build);
            // Two references under the root must survive the file round trip.
            XmlElement ref1 = data.CreateElement("WorkpaperReferences");
            data.GetSelectedNode("/pstWorkpaper").AppendChild(ref1);
            ref1.AppendChild(data.CreateElement("reference"));
            ref1.AppendChild(data.CreateElement("reference"));

            string path = Path.Combine(Path.GetTempPath(), "wp-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                data.SaveDataToFile(path);
                WorkpaperData loaded = new WorkpaperData(path);

                XmlElement root = (XmlElement)loaded.GetSelectedNode("/pstWorkpaper");
                // The guid attribute holds the braces form in upper case.
                Assert.Equal(guid.ToString("B").ToUpper(), root.GetAttribute("guid"));
                Assert.Equal(mode, root.GetAttribute("mode"));
                // The mode attribute parses into WorkpaperMode without regard to case.
                Assert.Equal(parsed, (WorkpaperMode)Enum.Parse(typeof(WorkpaperMode), root.GetAttribute("mode"), true));
                Assert.Equal(2, loaded.GetSelectedNodeLists("/pstWorkpaper/WorkpaperReferences/reference").Count);
                Assert.Equal("pstWorkpaper", loaded.RootElementName);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void NewWorkpaper_WithoutAGuid_GetsAFreshOne_InBuildMode()
        {
            // The parameterless form builds in Build mode. A Guid.Empty argument is replaced by a
            // fresh guid, also in upper case.
            XmlElement a = (XmlElement)new WorkpaperData().GetSelectedNode("/pstWorkpaper");
            XmlElement b = (XmlElement)new WorkpaperData(Guid.Empty, false).GetSelectedNode("/pstWorkpaper");

            Assert.Equal("Build", a.GetAttribute("mode"));
            Assert.NotEqual(Guid.Empty, new Guid(a.GetAttribute("guid")));
            Assert.NotEqual(Guid.Empty, new Guid(b.GetAttribute("guid")));
            Assert.Equal(b.GetAttribute("guid").ToUpper(), b.GetAttribute("guid"));
        }

        [Fact]
        public void TitleList_OnceInserted_IsFoundByName_AndItsNewDefaultItemIsTheDefault()
        {
            string path = Path.Combine(Path.GetTempPath(), "title-" + Guid.NewGuid().ToString("N") + ".xml");
            // This is the smallest title file the loader accepts: the root and an empty lists
            // element.
            File.WriteAllText(path, "<GaldalinTorreZaTitle><lists/></GaldalinTorreZaTitle>");
            try
            {
                KtDataAccess kt = new KtDataAccess();
                Assert.True(kt.LoadDataFromTitleXml(path));
                kt.InsertTitleList("L9", "Yes or no");

                WorkpaperList list = kt.GetTitleListByName("Yes or no");
                Assert.NotNull(list);
                // Passing true marks the inserted item as the list's default.
                Assert.True(list.InsertListItem("Yes", "&Yes", true).Default);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void NewWorkpaperObjects_KeepWhatTheyAreGiven_AndANewGuidGoesIntoTheXml()
        {
            XmlDocument doc = new XmlDocument();
            Assert.True(new WorkpaperTipsCollection(doc, "", true, null).IsBelongToTable);
            new WorkpaperRowRFInfo("R1", "{A}").WorkpaperCellRFInfos.Add("C1", new WorkpaperCellRFInfo());

            WorkpaperColumn column = new WorkpaperColumn(ref doc, "C1", ColumnType.Text, null);
            WorkpaperRow row = new WorkpaperRow(ref doc, "R1", RowType.TableHdr, null);
            // Setting GUID writes it to the node's colGUID or rowGUID attribute.
            column.GUID = "{C0000000-0000-0000-0000-000000000001}";
            row.GUID = "{B0000000-0000-0000-0000-000000000001}";

            Assert.Equal(column.GUID, ((XmlElement)column.XmlNodeData).GetAttribute("colGUID"));
            Assert.Equal(row.GUID, ((XmlElement)row.XmlNodeData).GetAttribute("rowGUID"));
        }

        [Fact]
        public void Taxonomy_ShippedBesideTheLibrary_Loads_AsTheWordWorkpaperLoadsIt()
        {
            // The taxonomy file must be deployed beside the library's assembly, or this test
            // fails.
            string taxonomy = Path.Combine(Path.GetDirectoryName(typeof(KtDataAccess).Assembly.Location), "Galdalin.TorreZa.Taxonomy.xml");

            Assert.True(new KtDataAccess(taxonomy, "wp.doc", null, "").TaxonomyDataLoaded);
        }
    }
}
