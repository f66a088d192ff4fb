using System.Collections;
using System.Linq;
using System.Xml;
using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.DataAccess;
using Xunit;

namespace Galdalin.TorreZa.Compare.Tests
{
    public class CompareTests
    {
        // One table; a row is (rowID, rowType, answer of its TextField cell in the Text column "C1").
        private static XmlNode Workpaper(params string[][] rows)
        {
            // Values go into the XML unescaped, so row values must hold no markup characters.
            string xml = "<wp><tables><table tableGuid='T-1' tableID='T1' tableType='Procedure'>" +
                "<columns><column colID='C1' columnType='Text' /></columns><rows>";
            foreach (string[] row in rows)
                xml += "<row rowID='" + row[0] + "' rowType='" + row[1] + "'><cells>" +
                    "<cell colID='C1' cellType='TextField' overrideEnabled='true' overrideResetBehavior='unanswered' overrideRetainValue='retain'>" +
                    "<textValue>" + row[2] + "</textValue></cell></cells></row>";
            xml += "</rows></table></tables></wp>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        private static CompareKTWorkpaper Compare(XmlNode template, XmlNode workpaper, bool keepAnswer)
        {
            CompareKTWorkpaper compare = new CompareKTWorkpaper { TemplateXMLData = template, WorkpaperXMLData = workpaper };
            // Only the first flag, keeping answers, varies in these tests; the other two stay
            // false.
            compare.GenerateDelta(keepAnswer, false, false);
            return compare;
        }

        [Fact]
        public void DeltaOfAWorkpaperAgainstItsTemplateListsChangedDeletedAndInsertedRows()
        {
            XmlNode template = Workpaper(new[] { "R1", "Question", "Yes" }, new[] { "R2", "Question", "" });
            // Against the template, R1's answer changes, R2 is gone and R3 is new.
            XmlNode workpaper = Workpaper(new[] { "R1", "Question", "No" }, new[] { "R3", "ProgramStep", "" });

            CompareKTWorkpaper compare = Compare(template, workpaper, true);

            TableDelta table = (TableDelta)compare.TableDeltaList[0];
            Assert.Equal(1, compare.TableDeltaList.Count);
            Assert.Equal(DeltaStatus.Modified, table.DeltaStatus);
            RowDelta[] rows = table.RowDeltaList.Cast<RowDelta>().ToArray();
            Assert.Equal(new[] { "R1:Modified", "R2:Deleted", "R3:Inserted" },
                rows.Select(r => r.ID + ":" + r.DeltaStatus).OrderBy(s => s).ToArray());
            CellDelta answer = (CellDelta)rows.Single(r => r.ID == "R1").CellDeltaList[0];
            Assert.Equal(CellKind.Answer, answer.Kind);
            Assert.Equal("Yes", answer.OriginalData);
            Assert.Equal("No", answer.ModifiedData);
            // R3 is the second row of the workpaper, so its position is 1, counting from 0.
            Assert.Equal(1, rows.Single(r => r.ID == "R3").AbsolutePositionIndex);
        }

        [Fact]
        public void ACellOfNoListedColumnDoesNotTakeThePreviousCellsColumnType()
        {
            string cell = "<cell colID='{0}' cellType='TextField' overrideEnabled='true' overrideResetBehavior='unanswered' overrideRetainValue='retain'>" +
                "<textValue>{1}</textValue></cell>";
            XmlNode template = Workpaper(new[] { "R1", "Question", "Yes" }), workpaper = Workpaper(new[] { "R1", "Question", "No" });
            // C9 is in neither table's column list.
            template.SelectSingleNode("//cells").InnerXml += string.Format(cell, "C9", "a");
            workpaper.SelectSingleNode("//cells").InnerXml += string.Format(cell, "C9", "b");

            RowDelta row = (RowDelta)((TableDelta)Compare(template, workpaper, true).TableDeltaList[0]).RowDeltaList[0];

            // Only C1 yields a cell delta. The C9 cells are skipped rather than typed as Text from
            // the cell before them.
            Assert.Equal(new[] { "C1:Text" }, row.CellDeltaList.Cast<CellDelta>().Select(c => c.ID + ":" + c.ColumnType).ToArray());
        }

        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 0)]
        public void ChangedAnswersCountOnlyWhenAnswersAreKeptAndUnchangedTablesAreLeftOut(bool keepAnswer, int tables)
        {
            XmlNode template = Workpaper(new[] { "R1", "Question", "Yes" });
            XmlNode workpaper = Workpaper(new[] { "R1", "Question", "No" });

            // Without keeping answers, a changed answer is no change, and a table with no other
            // change is left out.
            Assert.Equal(tables, Compare(template, workpaper, keepAnswer).TableDeltaList.Count);
        }

        [Theory]
        [InlineData(" Yes\r\a", "YES", true)]
        [InlineData("Yes", "No", false)]
        [InlineData(null, "No", false)]
        public void TextCellsCompareIgnoringCaseSpacesAndCellMarks(string original, string modified, bool same)
        {
            CellDelta cell = new CompareKTWorkpaper().CreateCellDelta();
            cell.Type = CellType.TextField;
            cell.OriginalData = original;
            cell.ModifiedData = modified;

            Assert.Equal(same, cell.IsValueSame());
        }

        [Theory]
        [InlineData(new[] { "a", "B" }, new[] { " A", "b " }, true)]
        [InlineData(new[] { "a", "b" }, new[] { "b", "a" }, false)]
        [InlineData(new[] { "a" }, new[] { "a", "b" }, false)]
        public void ListCellsCompareItemByItemInOrder(string[] original, string[] modified, bool same)
        {
            CellDelta cell = new CompareKTWorkpaper().CreateCellDelta();
            cell.Type = CellType.CheckboxField;
            cell.OriginalData = new ArrayList(original);
            cell.ModifiedData = new ArrayList(modified);

            Assert.Equal(same, cell.IsValueSame());
        }

        [Fact]
        public void StoredDeltaReadsBackWithItsOptionsAndRows()
        {
            CompareKTWorkpaper compare = Compare(Workpaper(new[] { "R1", "Question", "Yes" }), Workpaper(new[] { "R1", "Question", "No" }), true);
            // This is set after the delta is generated and is still stored with it.
            compare.WorkpaperTitleVersion = "2024.1";
            XmlDocument doc = new XmlDocument();
            // XML(ref doc) writes the delta, and XML(node) reads it back.
            XmlNode stored = compare.XML(ref doc);

            CompareKTWorkpaper read = new CompareKTWorkpaper();
            read.XML(stored);

            Assert.True(read.KeepAnswer);
            Assert.False(read.KeepComment);
            Assert.Equal("2024.1", read.WorkpaperTitleVersion);
            TableDelta table = (TableDelta)read.TableDeltaList[0];
            CellDelta cell = (CellDelta)((RowDelta)table.RowDeltaList[0]).CellDeltaList[0];
            Assert.Equal("Yes", cell.OriginalData);
            Assert.Equal("No", cell.ModifiedData);
        }
    }
}
