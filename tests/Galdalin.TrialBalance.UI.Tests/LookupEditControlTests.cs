using System.Data;
using System.Linq;
using Galdalin.TrialBalance.UI.UserControls;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class LookupEditControlTests
    {
        private static DataView FundSubtypes()
        {
            var table = new DataTable();
            table.Columns.Add("FundSubTypeIntID", typeof(int));
            table.Columns.Add("FundSubTypeIndex", typeof(string));
            table.Columns.Add("Description", typeof(string));
            table.Columns.Add("Sequence", typeof(int));
            // The rows are added out of Sequence order, so the list order comes from the Sequence
            // sort and not from row order.
            table.Rows.Add(7, "B2", "Endowment", 2);
            table.Rows.Add(5, "A1", "Grants", 1);
            return table.DefaultView;
        }

        [Fact]
        public void Fund_subtype_cell_shows_index_and_description_and_the_prompt_for_no_or_unknown_subtype()
        {
            var editor = new FundSubTypeGridEditControl(FundSubtypes());

            Assert.Equal("A1 - Grants", editor.GetDisplayValueByKeyValue(5));
            Assert.Equal("<Select a fund subtype>", editor.GetDisplayValueByKeyValue(null));
            // An id with no row, such as 99, falls back to the same prompt as null.
            Assert.Equal("<Select a fund subtype>", editor.GetDisplayValueByKeyValue(99));
            // The drop-down lists the blank entry first, then the subtypes in Sequence order, and shows
            // only the index and description.
            var list = (System.Collections.IList)editor.DataSource;
            // The list holds the blank entry and the two subtypes, so "A1" (Sequence 1) is at
            // index 1.
            Assert.Equal(3, list.Count);
            Assert.Equal("A1", ((DataRowView)list[1])["FundSubTypeIndex"]);
            Assert.Equal(new[] { "FundSubTypeIndex", "Description" }, editor.Columns.Where(c => c.Visible).Select(c => c.FieldName));
        }
    }
}
