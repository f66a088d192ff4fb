using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Galdalin.TrialBalance.DAL;
using Xunit;

namespace Galdalin.TrialBalance.LegacyReports.Tests
{
    public class UnclassifiedSubgroupReportTests
    {
        // A trial balance column (type 6) whose formula is the difference of two columns is added to the header
        // collection as a hidden helper column that carries its formula, so the report can fill it in. The columns
        // come from the report's column search, already loaded here, so no database is needed.
        [Fact]
        public void AHiddenDifferenceColumnKeepsItsFormula()
        {
            var report = new LegacyUnclassifiedSubgroupReport(() => null);
            var columns = new TBSearchResultDictionary
            {
                ["7"] = new TBSearchResult { UID = 7, Type = 6, Abbrev = "Var", Formula = "DIF(1,2)" },
                ["1"] = new TBSearchResult { UID = 1, Type = 2, Abbrev = "CY" },
                ["2"] = new TBSearchResult { UID = 2, Type = 2, Abbrev = "PY" },
            };
            const BindingFlags member = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(LegacyUnclassifiedSubgroupReport).GetField("g_oColumnsRS", member).SetValue(report, columns);
            var header = new OrderedDictionary();

            typeof(LegacyUnclassifiedSubgroupReport).GetMethod("GetCollectionForFormulaValLS", member)
                .Invoke(report, new object[] { 7, header, 10 });

            CellInfo difference = header.Values.Cast<CellInfo>().Single(c => c.Name.Trim() == "7");
            Assert.Equal("DIF(1,2)", difference.Formula);
            Assert.True(difference.bHidden);
        }

        // With no earlier total row to reuse, the total-of-all-groups row is inserted at the insertion row; the row
        // that sat there (here the net income row) moves down one with its contents.
        [Fact]
        public void ANewTotalRowIsInsertedAboveTheRowThatWasThere()
        {
            var grid = new FakeExcelGrid();
            grid[20, 1] = "NI2";
            grid[20, 6] = "Net (Income) Loss";
            var report = new LegacyUnclassifiedSubgroupReport(() => null);
            object[] args = { grid.Sheet, 20 };

            typeof(LegacyUnclassifiedSubgroupReport).GetMethod("InsertTotalGroupRowValue", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(report, args);

            Assert.Equal("TAG", grid[20, 1]);
            Assert.Equal("NI2", grid[21, 1]);
            Assert.Equal("Net (Income) Loss", grid[21, 6]);
            Assert.Equal(21, args[1]);
        }
    }
}
