using System.Xml;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

namespace Galdalin.KnowledgeCoach.DataObjects.Tests
{
    public class TableStructureTests
    {
        // Job: a workpaper table's row structure is saved to XML and read back.
        [Fact]
        public void RowContainer_RoundTripsItsRows()
        {
            RowContainer container = new RowContainer { Id = "rc1", ParentId = "p1", IsDirty = true, RelativeIndex = 2 };
            // The asserts below fix the argument order for Id, Index, RowTemplateID, RowType,
            // State and RelativeIndex, then Level and IsParallelRow.
            RowData row = new RowData("r1", 3, "rt1", TemplateRowType.FORM, State.MODIFIED, 1, "p1", 2, true, false);
            row.CustomizeStatus = CustomizeStatus.NotCustomized;
            container.RowDataList.Add(row);

            XmlDocument doc = new XmlDocument();
            XmlNode node = container.Serialize(ref doc);

            RowContainer read = new RowContainer();
            read.Deserialize(node);

            Assert.Equal("rc1", read.Id);
            // The container's State stays UnReferenced through the round trip, while the row's
            // MODIFIED state survives.
            Assert.Equal(State.UnReferenced, container.State);
            Assert.Equal(State.UnReferenced, read.State);
            Assert.Equal("p1", read.ParentId);
            Assert.True(read.IsDirty);
            Assert.Equal(2, read.RelativeIndex);
            RowData readRow = Assert.Single(read.RowDataList);
            Assert.Equal("r1", readRow.Id);
            Assert.Equal(3, readRow.Index);
            Assert.Equal("rt1", readRow.RowTemplateID);
            Assert.Equal(TemplateRowType.FORM, readRow.RowType);
            Assert.Equal(State.MODIFIED, readRow.State);
            Assert.Equal(CustomizeStatus.NotCustomized, readRow.CustomizeStatus);
            Assert.Equal(1, readRow.RelativeIndex);
            Assert.Equal(2, readRow.Level);
            Assert.True(readRow.IsParallelRow);
        }

        // The "state" attribute holds the state name, not the id written just before it.
        [Fact]
        public void RowContainer_StateAttributeHoldsStateName()
        {
            RowContainer container = new RowContainer { Id = "rc9", State = State.DELETED };
            XmlDocument doc = new XmlDocument();
            XmlElement node = (XmlElement)container.Serialize(ref doc);
            Assert.Equal(State.DELETED.ToString(), node.GetAttribute("state"));
        }

        // A row node missing a required attribute is not fatal: the fields before it are read.
        [Fact]
        public void RowData_MissingAttribute_KeepsFieldsReadSoFar()
        {
            XmlDocument doc = new XmlDocument();
            // The node has no state attribute, so reading stops there and State keeps its
            // UnReferenced default.
            doc.LoadXml("<row id=\"r7\" index=\"5\" rtid=\"t7\" rtype=\"None\" />");
            RowData row = new RowData();
            row.Deserialize(doc.DocumentElement);
            Assert.Equal("r7", row.Id);
            Assert.Equal(5, row.Index);
            Assert.Equal("t7", row.RowTemplateID);
            Assert.Equal(State.UnReferenced, row.State);
        }

        // A diagnostic without a "tableindex" attribute is read as attached to no table (-1).
        [Theory]
        [InlineData("4", 4)]
        [InlineData("", -1)]
        [InlineData("x", -1)]
        public void DiagnosticInfo_TableIndexFallsBackToNoTable(string tableIndex, int expected)
        {
            // TableIndex starts at 0 so that the written value can never be mistaken for the -1
            // fallback.
            DiagnosticInfo info = new DiagnosticInfo { ElementID = "e1", CellID = "c1", RowID = "r1", TableIndex = 0 };
            XmlDocument doc = new XmlDocument();
            XmlElement node = (XmlElement)info.Serialize(doc);
            // An empty case means the attribute is removed. "x" checks that a non-numeric value
            // also falls back to -1.
            if (tableIndex.Length == 0) node.RemoveAttribute("tableindex"); else node.SetAttribute("tableindex", tableIndex);

            DiagnosticInfo read = new DiagnosticInfo();
            read.Deserialize(node);
            Assert.Equal("e1", read.ElementID);
            Assert.Equal("c1", read.CellID);
            Assert.Equal("r1", read.RowID);
            Assert.Equal(expected, read.TableIndex);
        }
    }
}
