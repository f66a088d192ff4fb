using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports.Tests
{
    // One worksheet of cells behind Excel's interop interfaces, for the reports' row building: the application's active
    // sheet (its Index is SheetIndex); the application's and the sheet's Cells[row, col], Rows[row], Columns[col] and
    // Range[cell, cell]; a range's values (Value, Value2 and Formula share one slot, Text reads it), any other property
    // it is given (NumberFormat, Interior.ColorIndex, Font.Bold, ...), Hidden rows, Find in a column, Insert, Clear,
    // ClearContents and ClearFormats of whole rows (an insert shifts the rows below down, as in Excel; after a Cut of
    // rows it moves them there instead), and Insert and Delete of whole columns. Excel does not run here; any other
    // member throws.
    internal sealed class FakeExcelGrid
    {
        private const int LastColumn = 256;
        private const int LastRow = 65536;
        private const string ValueSlot = "Value2";
        private SortedDictionary<int, Dictionary<int, Dictionary<string, object>>> _rows = new SortedDictionary<int, Dictionary<int, Dictionary<string, object>>>();
        public SortedSet<int> HiddenRows = new SortedSet<int>();
        public int SheetIndex = 1;
        public readonly Excel.Application Application;
        public readonly Excel.Worksheet Sheet;
        private int _cutRow, _cutCount;

        public FakeExcelGrid()
        {
            Application = (Excel.Application)new Part(this, typeof(Excel.Application), "app").GetTransparentProxy();
            Sheet = (Excel.Worksheet)new Part(this, typeof(Excel.Worksheet), "sheet").GetTransparentProxy();
        }

        // A cell's value, or another property of it ("NumberFormat", "Interior.ColorIndex", ...).
        public object this[int row, int col, string property = ValueSlot]
        {
            get
            {
                Dictionary<int, Dictionary<string, object>> cells;
                Dictionary<string, object> cell;
                object v;
                return _rows.TryGetValue(row, out cells) && cells.TryGetValue(col, out cell) && cell.TryGetValue(property, out v) ? v : null;
            }
            set
            {
                Dictionary<int, Dictionary<string, object>> cells;
                if (!_rows.TryGetValue(row, out cells)) _rows[row] = cells = new Dictionary<int, Dictionary<string, object>>();
                Dictionary<string, object> cell;
                if (!cells.TryGetValue(col, out cell)) cells[col] = cell = new Dictionary<string, object>();
                cell[property] = value;
            }
        }

        // Puts values into a row's cells from column 1 on (null leaves a cell empty).
        public void Row(int row, params object[] values)
        {
            for (int i = 0; i < values.Length; i++)
                if (values[i] != null) this[row, i + 1] = values[i];
        }

        private void InsertRows(int from, int count)
        {
            if (_cutCount > 0)
            {
                int first = _cutRow, cut = _cutCount;
                _cutCount = 0;
                MoveRows(first, cut, from);
                return;
            }
            var moved = new SortedDictionary<int, Dictionary<int, Dictionary<string, object>>>();
            foreach (var row in _rows) moved[row.Key < from ? row.Key : row.Key + count] = row.Value;
            _rows = moved;
            HiddenRows = new SortedSet<int>(HiddenRows.Select(r => r < from ? r : r + count));
        }

        // Moves rows first..first+count-1 to stand before row 'before', as Excel's Insert of cut rows does.
        private void MoveRows(int first, int count, int before)
        {
            int target = before > first ? before - count : before;
            Func<int, int> to = r => r >= first && r < first + count ? target + r - first
                : r >= first + count && r < before ? r - count : r < first && r >= before ? r + count : r;
            var moved = new SortedDictionary<int, Dictionary<int, Dictionary<string, object>>>();
            foreach (var row in _rows) moved[to(row.Key)] = row.Value;
            _rows = moved;
            HiddenRows = new SortedSet<int>(HiddenRows.Select(to));
        }

        // Shifts the cells right of 'col' by one: right for an insert there, left over it for its delete.
        private void ShiftColumns(int col, bool insert)
        {
            foreach (var row in _rows.Values.ToList())
            {
                var cells = row.Where(cell => insert || cell.Key != col).ToList();
                row.Clear();
                foreach (var cell in cells) row[cell.Key < col ? cell.Key : insert ? cell.Key + 1 : cell.Key - 1] = cell.Value;
            }
        }

        private void Clear(int r1, int c1, int r2, int c2, Func<string, bool> which)
        {
            foreach (var row in _rows.Where(row => row.Key >= r1 && row.Key <= r2))
                foreach (var cell in row.Value.Where(cell => cell.Key >= c1 && cell.Key <= c2))
                    foreach (var property in cell.Value.Keys.Where(which).ToList()) cell.Value.Remove(property);
        }

        private sealed class Part : RealProxy
        {
            private readonly FakeExcelGrid _grid;
            private readonly string _kind;
            private readonly int _r1, _c1, _r2, _c2;

            public Part(FakeExcelGrid grid, Type type, string kind, int r1 = 0, int c1 = 0, int r2 = 0, int c2 = 0) : base(type)
            {
                _grid = grid;
                _kind = kind;
                _r1 = r1; _c1 = c1; _r2 = r2; _c2 = c2;
            }

            private object Range(int r1, int c1, int r2, int c2, string kind = "range")
            {
                return new Part(_grid, typeof(Excel.Range), kind, r1, c1, r2, c2).GetTransparentProxy();
            }

            private static Part Of(object range)
            {
                return (Part)RemotingServices.GetRealProxy(range);
            }

            private bool WholeRows => _c1 == 1 && _c2 == LastColumn;

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                string name = call.MethodName;
                object[] args = call.Args;
                object result = null;
                bool sheet = _kind == "app" || _kind == "sheet";
                if (sheet && name == "get_Cells") result = Range(1, 1, LastRow, LastColumn, "cells");
                else if (sheet && name == "get_Rows") result = Range(1, 1, LastRow, LastColumn, "rows");
                else if (sheet && name == "get_Columns") result = Range(1, 1, LastRow, LastColumn, "columns");
                else if (sheet && name == "get_Range" && args.Length == 0) result = Range(1, 1, LastRow, LastColumn, "cells");
                else if (sheet && name == "get_Application") result = _grid.Application;
                else if (_kind == "app" && name == "get_ActiveSheet") result = _grid.Sheet;
                else if (_kind == "sheet" && name == "get_Index") result = _grid.SheetIndex;
                else if (_kind == "app" && name == "get_ActiveWorkbook") result = null;
                else if ((_kind == "cells" || sheet) && (name == "get_Item" || name == "get__Default" || name == "get_Range") && RemotingServices.IsTransparentProxy(args[0]))
                {
                    Part a = Of(args[0]), b = args.Length > 1 && RemotingServices.IsTransparentProxy(args[1]) ? Of(args[1]) : a;
                    result = Range(Math.Min(a._r1, b._r1), Math.Min(a._c1, b._c1), Math.Max(a._r2, b._r2), Math.Max(a._c2, b._c2));
                }
                else if (_kind == "cells" && (name == "get_Item" || name == "get__Default")) { int r = Convert.ToInt32(args[0]), c = Convert.ToInt32(args[1]); result = Range(r, c, r, c); }
                else if (_kind == "rows" && (name == "get_Item" || name == "get__Default")) { int r = Convert.ToInt32(args[0]); result = Range(r, 1, r, LastColumn); }
                else if (_kind == "columns" && (name == "get_Item" || name == "get__Default")) { int c = Convert.ToInt32(args[0]); result = Range(1, c, LastRow, c); }
                else if (_kind == "range" && name == "get_Row") result = _r1;
                else if (_kind == "range" && name == "get_Column") result = _c1;
                else if (_kind == "range" && name == "get_Rows") result = Range(_r1, _c1, _r2, _c2, "range");
                else if (_kind == "range" && name == "get_Count") result = _r2 - _r1 + 1;
                else if (_kind == "range" && name == "get_Application") result = _grid.Application;
                else if (_kind == "range" && (name == "get_Interior" || name == "get_Font"))
                    result = new Part(_grid, name == "get_Interior" ? typeof(Excel.Interior) : typeof(Excel.Font), name.Substring(4), _r1, _c1, _r2, _c2).GetTransparentProxy();
                else if (_kind == "range" && name == "get_Hidden") result = _grid.HiddenRows.Contains(_r1);
                else if (_kind == "range" && name == "set_Hidden")
                {
                    for (int r = _r1; r <= _r2; r++)
                        if (Convert.ToBoolean(args[0])) _grid.HiddenRows.Add(r); else _grid.HiddenRows.Remove(r);
                }
                else if (_kind == "range" && (name == "Select" || name == "Activate")) { }
                else if (_kind == "range" && name == "Insert" && WholeRows) _grid.InsertRows(_r1, _r2 - _r1 + 1);
                else if (_kind == "range" && name == "Cut" && WholeRows) { _grid._cutRow = _r1; _grid._cutCount = _r2 - _r1 + 1; }
                else if (_kind == "range" && (name == "Insert" || name == "Delete") && _r1 == 1 && _r2 == LastRow && _c1 == _c2)
                    _grid.ShiftColumns(_c1, name == "Insert");
                else if (_kind == "range" && name == "Clear") _grid.Clear(_r1, WholeRows ? 0 : _c1, _r2, _c2, p => true);
                else if (_kind == "range" && name == "ClearContents") _grid.Clear(_r1, WholeRows ? 0 : _c1, _r2, _c2, p => p == ValueSlot);
                else if (_kind == "range" && name == "ClearFormats") _grid.Clear(_r1, WholeRows ? 0 : _c1, _r2, _c2, p => p != ValueSlot);
                else if (_kind == "range" && name == "Find")
                {
                    for (int r = _r1; r <= Math.Min(_r2, _grid._rows.Count == 0 ? 0 : _grid._rows.Keys.Max()) && result == null; r++)
                        if (Equals(Convert.ToString(_grid[r, _c1]), Convert.ToString(args[0]))) result = Range(r, _c1, r, _c1);
                }
                else if (_kind != "app" && _kind != "sheet" && (name.StartsWith("get_") && (args.Length == 0 || name == "get_Value") || name.StartsWith("set_") && args.Length == 1))
                {
                    string property = name.Substring(4);
                    if (property == "Value" || property == "Formula" || property == "Text") property = ValueSlot;
                    if (_kind != "range") property = _kind + "." + property;
                    if (name[0] == 'g')
                        result = property == ValueSlot && name == "get_Text" ? Convert.ToString(_grid[_r1, _c1]) : _grid[_r1, WholeRows ? 0 : _c1, property];
                    else
                        for (int r = _r1; r <= _r2; r++)
                            if (WholeRows) _grid[r, 0, property] = args[0];
                            else for (int c = _c1; c <= _c2; c++) _grid[r, c, property] = args[0];
                }
                else return new ReturnMessage(new NotSupportedException(_kind + "." + name), call);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
