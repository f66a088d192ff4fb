using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.Serialization;
using Galdalin.TrialBalance.DAL;
using UpgradeHelpers.VB6.DB.ADO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports.Tests
{
    public class ClassifiedReportTests
    {
        private const BindingFlags Member = BindingFlags.Instance | BindingFlags.NonPublic;

        private static T Report<T>(params object[] fields)
        {
            var report = (T)FormatterServices.GetUninitializedObject(typeof(T));
            for (int i = 0; i < fields.Length; i += 2)
                typeof(T).GetField((string)fields[i], Member).SetValue(report, fields[i + 1]);
            return report;
        }

        // AddWPRefcolumns puts a reference column found under side 1 before its account column ("Abbrev >") and one
        // found under side 2 after it ("< Abbrev"); updating the sheet keeps both while the view still includes them.
        [Theory]
        [InlineData(typeof(LegacyClassifiedDetailReport))]
        [InlineData(typeof(LegacyUnclassifiedDetailReport))]
        public void DetailReport_UpdateWPRefColumns_KeepsTheIncludedColumnsOfBothSides(Type reportType)
        {
            var sheet = new FakeExcelGrid();
            sheet.Row(10, null, null, null, null, "Account", "Description", "31", "100", "32", "-1");
            sheet.Row(11, null, null, null, null, null, null, "WPRef >", "Balance", "< WPRef");
            LegacyReportsGlobalVariables.oxlAPP = sheet.Application;
            var view = new TBSearchResultDictionary { ["1|31"] = new TBSearchResult { UID = 31 }, ["2|32"] = new TBSearchResult { UID = 32 } };
            var report = FormatterServices.GetUninitializedObject(reportType);
            reportType.GetField("g_GlobalTBSearch", Member).SetValue(report, new TBSearchController());
            reportType.GetField("g_oWPRef_ViewRS", Member).SetValue(report, view);

            reportType.GetMethod("UpdateWPRefColumns", Member).Invoke(report, null);

            Assert.Equal(new object[] { "31", "100", "32", "-1" }, new[] { sheet[10, 7], sheet[10, 8], sheet[10, 9], sheet[10, 10] });
        }

        // A report with no rows under its header (Sheet1Bottom 10) gets its total row on row 14: the "-4" marker, the
        // "Total" label and the unhiding all go to that one row.
        [Fact]
        public void SubgroupReport_SumTotal_PutsTheWholeTotalRowOnRow14()
        {
            var sheet = new FakeExcelGrid();
            LegacyReportsGlobalVariables.oxlAPP = sheet.Application;
            var report = Report<LegacyClassifiedSubgroupReport>("Sheet1Bottom", 10, "Sheet1Left", 5, "iNumberOfColumns", 0);

            typeof(LegacyClassifiedSubgroupReport).GetMethod("SumTotal", Member).Invoke(report, new object[] { 1 });

            Assert.Equal("-4", sheet[14, 1]);
            Assert.Equal("Total", sheet[14, 5]);
            Assert.False(sheet.HiddenRows.Contains(14));
            Assert.Null(sheet[12, 1]);
        }

        // A new total-of-all-groups row is inserted at RowB; the row that was there moves down with its contents.
        [Fact]
        public void SummaryReport_InsertTotalGroupRowValue_KeepsTheRowItInsertsAbove()
        {
            var sheet = new FakeExcelGrid();
            sheet.Row(20, "G_5", null, "G1", null, "5", "Cash");
            LegacyReportsGlobalVariables.oxlAPP = sheet.Application;
            var report = Report<LegacyClassifiedSummaryReport>("g_oDicSheet4", new Scripting.Dictionary());
            var args = new object[] { sheet.Sheet, 20 };

            typeof(LegacyClassifiedSummaryReport).GetMethod("InsertTotalGroupRowValue", Member).Invoke(report, args);

            Assert.Equal("TAG", sheet[20, 1]);
            Assert.Equal(21, args[1]);
            Assert.Equal("G_5", sheet[21, 1]);
            Assert.Equal("Cash", sheet[21, 6]);
        }

        // A group row code met a second time is skipped: the row placed the first time stays where it is.
        [Fact]
        public void SummaryReport_InsertGroupRow_LeavesAnAlreadyAddedRowInPlace()
        {
            var sheet = new FakeExcelGrid();
            sheet.Row(14, "G_7");
            sheet.Row(15, "AC_2");
            sheet.Row(16, "X");
            LegacyReportsGlobalVariables.oxlAPP = sheet.Application;
            var placed = new Scripting.Dictionary();
            placed.Add("G_7", sheet.Sheet.Rows[14]);
            var added = new OrderedDictionary { { "G_7", true } };
            var report = Report<LegacyClassifiedSummaryReport>("g_oDicSheet4", placed, "rowAdded", added);
            Type summary = typeof(LegacyClassifiedSummaryReport).GetNestedType("ReportSummary", BindingFlags.NonPublic);
            object group = summary.GetMethod("CreateInstance").Invoke(null, null);
            summary.GetField("sGrpUID").SetValue(group, "7");
            var args = new object[] { null, group, sheet.Sheet, 16, 0, false };
            MethodInfo insertGroupRow = typeof(LegacyClassifiedSummaryReport).GetMethod("InsertGroupRow", Member, null,
                new[] { typeof(ADORecordSetHelper), summary.MakeByRefType(), typeof(Excel.Worksheet), typeof(int).MakeByRefType(), typeof(int), typeof(bool).MakeByRefType() }, null);

            insertGroupRow.Invoke(report, args);

            Assert.Equal(new object[] { "G_7", "AC_2", "X" }, new[] { sheet[14, 1], sheet[15, 1], sheet[16, 1] });
            Assert.Equal(16, args[3]);
        }
    }
}
