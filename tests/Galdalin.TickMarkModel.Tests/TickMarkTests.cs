using System.Data;
using System.Linq;
using System.Reflection;
using Galdalin.TickMarkModel;
using Xunit;

namespace Galdalin.TickMarkModel.Tests
{
    public class TickMarkTests
    {
        // GetDataSet fills the TickMark table through OLE DB (the tick-mark database), which is not here: the list
        // is given the table GetDataSet would have filled (UID, Name, Description, FileName).
        private static TickMarkDataList ListOf(params string[][] rows)
        {
            DataSet data = new DataSet();
            DataTable table = data.Tables.Add("TickMark");
            table.Columns.Add("UID", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Description", typeof(string));
            table.Columns.Add("FileName", typeof(string));
            // UIDs run from 1 in row order.
            int uid = 1;
            foreach (string[] row in rows)
                table.Rows.Add(uid++, row[0], row[1], row[2]);
            // Accepting changes makes the given rows count as loaded, so only rows the list adds
            // are new.
            table.AcceptChanges();
            TickMarkDataList list = new TickMarkDataList();
            // The list is handed its table through its private field.
            typeof(TickMarkDataList).GetField("m_TickDataSet", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(list, data);
            return list;
        }

        private static DataTable TableOf(TickMarkDataList list)
        {
            return ((DataSet)typeof(TickMarkDataList).GetField("m_TickDataSet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list)).Tables[0];
        }

        [Fact]
        public void NewRowStartsWithTheDefaultsOnlyOnceAndIsDiscardedWhenLeftUnedited()
        {
            TickMarkDataList list = ListOf(new[] { "Footed", "Footed and cross-footed", "foot.bmp" });

            list.AddRows();
            // A second call while the default row is still unedited adds nothing.
            list.AddRows();

            DataTable table = TableOf(list);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(TickMarkStatic.DEFAULTNAME, table.Rows[1]["Name"]);
            Assert.Equal(TickMarkStatic.DEFAULTDESC, table.Rows[1]["Description"]);
            // A row holding both defaults is valid.
            Assert.Equal(TickError.NONE, list.ValidateEntry());

            list.DiscardInvalidRow();

            Assert.Equal(1, table.Rows.Count);
            Assert.Equal("Footed", table.Rows[0]["Name"]);
        }

        [Theory]
        [InlineData("Tick", " tICK ", true)]
        [InlineData("Tick", "Tock", false)]
        public void NamesAreUniqueIgnoringCaseAndSpaces(string first, string second, bool duplicate)
        {
            TickMarkDataList list = ListOf(new[] { first, "a", "" }, new[] { second, "b", "" });

            Assert.Equal(duplicate, list.CheckForDuplicate());
        }

        [Fact]
        public void DeletedRowsDoNotCountAsDuplicates()
        {
            TickMarkDataList list = ListOf(new[] { "Tick", "a", "" }, new[] { "tick", "b", "" });
            // A deleted row stays in Rows with its current values unreadable, so every check must
            // skip it.
            TableOf(list).Rows[0].Delete();

            Assert.False(list.CheckForDuplicate());
            Assert.False(list.CheckForDuplicate("Name", "Tick"));
        }

        [Fact]
        public void DeletedRowsAreSkippedWhenRowsAreAddedValidatedAndDiscarded()
        {
            TickMarkDataList list = ListOf(new[] { "Gone", "x", "" }, new[] { "Tick", TickMarkStatic.DEFAULTDESC, "" });
            DataTable table = TableOf(list);
            // The live row keeps the default description but has a changed name, and that mix is
            // refused.
            table.Rows[0].Delete();

            Assert.Equal(TickError.DEFAULTENTRYCHANGE, list.ValidateEntry());
            list.AddRows();
            // The table now holds the deleted row, the live one and the new default row.
            Assert.Equal(3, table.Rows.Count);

            list = ListOf(new[] { TickMarkStatic.DEFAULTNAME, TickMarkStatic.DEFAULTDESC, "" }, new[] { "Gone", "x", "" });
            table = TableOf(list);
            table.Rows[1].Delete();
            list.DiscardInvalidRow();
            // The unedited default row is removed outright, leaving only the deleted row.
            Assert.Equal(DataRowState.Deleted, table.Rows.Cast<DataRow>().Single().RowState);

            // A list whose table never loaded has nothing to check, so the dialog can still close.
            typeof(TickMarkDataList).GetField("m_TickDataSet", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(list, new DataSet());
            Assert.Equal(TickError.NONE, list.ValidateEntry());
        }

        [Theory]
        [InlineData("Name", "tick ", true)]
        [InlineData("Name", "Footed", false)]
        [InlineData("Description", "a", false)]
        public void AnEditedNameIsADuplicateWhenAnotherRowHoldsIt(string field, string value, bool duplicate)
        {
            // A value is a duplicate only when two or more rows hold it, ignoring case and spaces.
            // "tick " matches Tick and TICK, while "Footed" matches only its own row.
            TickMarkDataList list = ListOf(new[] { "Tick", "a", "" }, new[] { "TICK", "a", "" }, new[] { "Footed", "c", "" });

            Assert.Equal(duplicate, list.CheckForDuplicate(field, value));
        }

        [Theory]
        [InlineData("Tick", "Checked", "tick?.bmp", TickError.INVALIDFILENAME)]
        [InlineData("Tick", "Checked", "", TickError.NONE)]
        [InlineData("Tick", "<Description>", "tick.bmp", TickError.DEFAULTENTRYCHANGE)]
        [InlineData("<Name>", "Checked", "tick.bmp", TickError.DEFAULTENTRYCHANGE)]
        public void EntriesNeedAValidFileNameAndBothOrNeitherDefaultChanged(string name, string description, string fileName, TickError expected)
        {
            // An empty file name is allowed; changing only one of name and description is not.
            Assert.Equal(expected, ListOf(new[] { name, description, fileName }).ValidateEntry());
        }

        [Theory]
        [InlineData(@"sub\tick.bmp", true)]
        [InlineData("a:b.bmp", false)]
        [InlineData("a|b", false)]
        [InlineData(null, false)]
        public void FileNamesMayNotHoldCharactersWindowsRefuses(string fileName, bool valid)
        {
            // A backslash passes as a subfolder; a colon, a pipe and null all fail.
            Assert.Equal(valid, TickMarkStatic.VaidateString(fileName));
        }
    }
}
