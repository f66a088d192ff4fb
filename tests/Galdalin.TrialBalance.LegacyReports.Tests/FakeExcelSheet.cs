using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports.Tests
{
    // One sheet of column-A markers behind Excel's interop interfaces, for the reports' row walks: the application's
    // Cells[row, col] (Value, Value2, Text), Rows[row] (Select, Delete shifting the rows below up, Hidden) and
    // Selection. Excel does not run here; any other member throws, and so does a walk that deletes more rows than
    // the sheet could hold (a walk that never ends).
    internal sealed class FakeExcelSheet
    {
        /// <summary>
        /// The keys are 1-based row numbers. Empty rows have no entry and read as null, the same as
        /// rows past the end.
        /// </summary>
        private readonly SortedDictionary<int, object> _columnA = new SortedDictionary<int, object>();
        private object _selection;
        public int Deletes { get; private set; }
        public readonly HashSet<int> HiddenRows = new HashSet<int>();
        public readonly Excel.Application Application;

        public FakeExcelSheet(params object[] columnA)
        {
            // Null markers are left out, so they read the same as an empty row.
            for (int i = 0; i < columnA.Length; i++)
                if (columnA[i] != null) _columnA[i + 1] = columnA[i];
            Application = (Excel.Application)new Part(this, typeof(Excel.Application), "app", 0).GetTransparentProxy();
        }

        public object this[int row]
        {
            get { object v; return _columnA.TryGetValue(row, out v) ? v : null; }
        }

        private void DeleteRow(int row)
        {
            // Each delete is counted, and the count is capped so that an endless walk fails
            // instead of hanging the test.
            if (++Deletes > 65536) throw new InvalidOperationException("the row walk does not end");
            // The rows are copied into a new dictionary because the keys change. Every row below
            // the deleted one moves up by one, and the deleted row's value is dropped.
            var moved = new SortedDictionary<int, object>();
            foreach (var cell in _columnA)
                if (cell.Key != row) moved[cell.Key > row ? cell.Key - 1 : cell.Key] = cell.Value;
            _columnA.Clear();
            foreach (var cell in moved) _columnA[cell.Key] = cell.Value;
        }

        private sealed class Part : RealProxy
        {
            private readonly FakeExcelSheet _sheet;
            private readonly string _kind;
            private readonly int _row;

            public Part(FakeExcelSheet sheet, Type type, string kind, int row) : base(type)
            {
                _sheet = sheet;
                _kind = kind;
                _row = row;
            }

            private object Range(string kind, int row)
            {
                return new Part(_sheet, typeof(Excel.Range), kind, row).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                string name = call.MethodName;
                // The kind of proxy decides which members it answers. Anything not listed comes
                // back as a NotSupportedException.
                if (_kind == "app" && name == "get_Cells") result = Range("cells", 0);
                else if (_kind == "app" && name == "get_Rows") result = Range("rows", 0);
                else if (_kind == "app" && name == "get_Selection") result = _sheet._selection;
                else if (_kind == "cells" && name == "get_Item" && Convert.ToInt32(call.Args[1]) == 1) result = Range("cell", Convert.ToInt32(call.Args[0]));
                else if (_kind == "rows" && name == "get_Item") result = Range("row", Convert.ToInt32(call.Args[0]));
                else if (_kind == "cell" && (name == "get_Value" || name == "get_Value2")) result = _sheet[_row];
                else if (_kind == "cell" && name == "get_Text") result = Convert.ToString(_sheet[_row]);
                else if (_kind == "row" && name == "Select") _sheet._selection = GetTransparentProxy();
                else if (_kind == "row" && name == "Delete") _sheet.DeleteRow(_row);
                else if (_kind == "row" && name == "set_Hidden") _sheet.HiddenRows.Add(_row);
                else return new ReturnMessage(new NotSupportedException(_kind + "." + name), call);
                // Getters return the result; void members such as Delete and set_Hidden return
                // null, with no out arguments.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
