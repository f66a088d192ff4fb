using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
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
            var sheet = new FakeGrid();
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
            var sheet = new FakeGrid();
            LegacyReportsGlobalVariables.oxlAPP = sheet.Application;
            var report = Report<LegacyClassifiedSubgroupReport>("Sheet1Bottom", 10, "Sheet1Left", 5, "iNumberOfColumns", 0);

            typeof(LegacyClassifiedSubgroupReport).GetMethod("SumTotal", Member).Invoke(report, new object[] { 1 });

            Assert.Equal("-4", sheet[14, 1]);
            Assert.Equal("Total", sheet[14, 5]);
            Assert.False(sheet.IsHidden(14));
            Assert.Null(sheet[12, 1]);
        }

        // A new total-of-all-groups row is inserted at RowB; the row that was there moves down with its contents.
        [Fact]
        public void SummaryReport_InsertTotalGroupRowValue_KeepsTheRowItInsertsAbove()
        {
            var sheet = new FakeGrid();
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
            var sheet = new FakeGrid();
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

        // One sheet of cells behind Excel's interop interfaces: Cells[row, col] (values, text, formulas), Rows[row] and
        // Columns[col] (Insert, Delete, Clear, Cut then Insert to move a row, Hidden), Range[cell, cell], and the
        // application's Cells, Rows, Columns and Range on that sheet. A row range follows its row as rows move, as
        // Excel's does. Formatting members (Font, Interior, alignment, number formats) are accepted and not kept.
        private sealed class FakeGrid
        {
            private sealed class GridRow
            {
                public readonly Dictionary<int, object> Cells = new Dictionary<int, object>();
                public bool Hidden;
            }

            private readonly List<GridRow> _rows = new List<GridRow>();
            private GridRow _cut;
            public readonly Excel.Application Application;
            public readonly Excel.Worksheet Sheet;

            public FakeGrid()
            {
                Application = (Excel.Application)new Part(this, typeof(Excel.Application), "sheet", null, 0).GetTransparentProxy();
                Sheet = (Excel.Worksheet)new Part(this, typeof(Excel.Worksheet), "sheet", null, 0).GetTransparentProxy();
            }

            public void Row(int row, params object[] values)
            {
                for (int i = 0; i < values.Length; i++)
                    if (values[i] != null) At(row).Cells[i + 1] = values[i];
            }

            public object this[int row, int col]
            {
                get { object v; return At(row).Cells.TryGetValue(col, out v) ? v : null; }
            }

            public bool IsHidden(int row) { return At(row).Hidden; }

            private GridRow At(int row)
            {
                while (_rows.Count < row) _rows.Add(new GridRow());
                return _rows[row - 1];
            }

            private void InsertBefore(GridRow target)
            {
                GridRow moved = _cut ?? new GridRow();
                if (_cut != null) _rows.Remove(_cut);
                _cut = null;
                _rows.Insert(_rows.IndexOf(target), moved);
            }

            private void ShiftColumns(int col, int by)
            {
                foreach (GridRow row in _rows)
                {
                    var moved = new Dictionary<int, object>();
                    foreach (var cell in row.Cells)
                        if (by > 0 || cell.Key != col) moved[cell.Key >= col ? cell.Key + by : cell.Key] = cell.Value;
                    row.Cells.Clear();
                    foreach (var cell in moved) row.Cells[cell.Key] = cell.Value;
                }
            }

            private sealed class Part : RealProxy
            {
                private readonly FakeGrid _grid;
                private readonly string _kind;
                private readonly GridRow _row;
                private readonly int _col;

                public Part(FakeGrid grid, Type type, string kind, GridRow row, int col) : base(type)
                {
                    _grid = grid;
                    _kind = kind;
                    _row = row;
                    _col = col;
                }

                private object Range(string kind, GridRow row, int col)
                {
                    return new Part(_grid, typeof(Excel.Range), kind, row, col).GetTransparentProxy();
                }

                private object Cell(object row, object col)
                {
                    return Range("cell", _grid.At(Convert.ToInt32(row)), Convert.ToInt32(col));
                }

                public override IMessage Invoke(IMessage msg)
                {
                    var call = (IMethodCallMessage)msg;
                    string name = call.MethodName;
                    object[] args = call.Args;
                    object result = null;
                    if (_kind == "sheet" && name == "get_Cells") result = Range("cells", null, 0);
                    else if (_kind == "sheet" && name == "get_Rows") result = Range("rows", null, 0);
                    else if (_kind == "sheet" && name == "get_Columns") result = Range("columns", null, 0);
                    else if (_kind == "sheet" && name == "get_Application") result = _grid.Application;
                    else if (_kind == "sheet" && (name == "get_Range" || name == "get_Item")) result = Range("block", null, 0);
                    else if (_kind == "cells" && name == "get_Item") result = Cell(args[0], args[1]);
                    else if (_kind == "rows" && name == "get_Item") result = Range("row", _grid.At(Convert.ToInt32(args[0])), 0);
                    else if (_kind == "columns" && name == "get_Item") result = Range("column", null, Convert.ToInt32(args[0]));
                    else if (_kind == "cell" && (name == "get_Value" || name == "get_Value2" || name == "get_Formula"))
                    {
                        object v;
                        result = _row.Cells.TryGetValue(_col, out v) ? v : null;
                    }
                    else if (_kind == "cell" && name == "get_Text") result = Convert.ToString(_row.Cells.ContainsKey(_col) ? _row.Cells[_col] : null);
                    else if (_kind == "cell" && (name == "set_Value" || name == "set_Value2" || name == "set_Formula")) _row.Cells[_col] = args[args.Length - 1];
                    else if (_kind == "row" && name == "get_Row") result = _grid._rows.IndexOf(_row) + 1;
                    else if (_kind == "row" && name == "get_Rows") result = Range("count1", null, 0);
                    else if (_kind == "count1" && name == "get_Count") result = 1;
                    else if (_kind == "row" && name == "get_Hidden") result = _row.Hidden;
                    else if (_kind == "row" && name == "set_Hidden") _row.Hidden = Convert.ToBoolean(args[0]);
                    else if (_kind == "row" && name == "Insert") _grid.InsertBefore(_row);
                    else if (_kind == "row" && name == "Delete") _grid._rows.Remove(_row);
                    else if (_kind == "row" && (name == "Clear" || name == "ClearContents")) _row.Cells.Clear();
                    else if (_kind == "row" && name == "Cut") _grid._cut = _row;
                    else if (_kind == "column" && name == "Delete") _grid.ShiftColumns(_col, -1);
                    else if (_kind == "column" && name == "Insert") _grid.ShiftColumns(_col, 1);
                    else if (name.StartsWith("set_") || name == "Select" || name == "ClearFormats" || name == "AutoFit") { }
                    else if (name.StartsWith("get_") && ((MethodInfo)call.MethodBase).ReturnType.IsInterface)
                        result = new Part(_grid, ((MethodInfo)call.MethodBase).ReturnType, "format", null, 0).GetTransparentProxy();
                    else if (!(_kind == "format" && name.StartsWith("get_")))
                        return new ReturnMessage(new NotSupportedException(_kind + "." + name), call);
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
            }
        }
    }
}
