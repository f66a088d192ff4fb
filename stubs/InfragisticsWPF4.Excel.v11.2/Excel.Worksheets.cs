// Stands in for more of Infragistics.Excel (InfragisticsWPF4.Excel.v11.2), as the grid export of the common WPF
// controls (068) calls it: worksheets of rows of cells with a value and a format. Save writes the cell values as
// tab-separated lines (no Excel file format is produced).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Infragistics.Excel
{
    public enum WorkbookFormat { Excel97To2003, Excel2007 }

    public enum FillPatternStyle { Default, None, Solid }

    public enum CellBorderLineStyle { Default, None, Thin, Medium, Thick }

    public enum ExcelDefaultableBoolean { Default, False, True }

    public partial class Workbook
    {
        private readonly WorksheetCollection worksheets = new WorksheetCollection();

        public Workbook()
        {
        }

        public Workbook(WorkbookFormat format)
        {
            CurrentFormat = format;
        }

        public WorkbookFormat CurrentFormat { get; private set; }

        public WorksheetCollection Worksheets
        {
            get { return worksheets; }
        }

        public void SetCurrentFormat(WorkbookFormat format)
        {
            CurrentFormat = format;
        }

        public void Save(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
            {
                Save(stream);
            }
        }

        public void Save(Stream stream)
        {
            using (StreamWriter writer = new StreamWriter(stream))
            {
                foreach (Worksheet sheet in worksheets)
                {
                    // Only cell values are written, so sheet names, hidden rows, outline levels
                    // and cell formats are lost. Sheets follow one another with no break, and
                    // missing rows or cells leave no gap: cells 0 and 3 come out as adjacent
                    // fields.
                    foreach (KeyValuePair<int, WorksheetRow> row in sheet.Rows.All.OrderBy(r => r.Key))
                    {
                        writer.WriteLine(string.Join("\t", row.Value.Cells.All.OrderBy(c => c.Key).Select(c => c.Value.Value == null ? string.Empty : c.Value.Value.ToString())));
                    }
                }
            }
        }
    }

    public partial class WorksheetCollection : List<Worksheet>
    {
        public Worksheet Add(string name)
        {
            Worksheet sheet = new Worksheet { Name = name };
            base.Add(sheet);
            return sheet;
        }
    }

    public partial class Worksheet
    {
        private readonly WorksheetRowCollection rows = new WorksheetRowCollection();

        public string Name { get; set; }

        public WorksheetRowCollection Rows
        {
            get { return rows; }
        }
    }

    public partial class WorksheetRowCollection
    {
        internal readonly Dictionary<int, WorksheetRow> All = new Dictionary<int, WorksheetRow>();

        public WorksheetRow this[int index]
        {
            get
            {
                WorksheetRow row;
                if (!All.TryGetValue(index, out row))
                {
                    row = new WorksheetRow();
                    All[index] = row;
                }
                return row;
            }
        }
    }

    public partial class WorksheetRow
    {
        private readonly WorksheetCellCollection cells = new WorksheetCellCollection();

        public bool Hidden { get; set; }

        public int OutlineLevel { get; set; }

        public WorksheetCellCollection Cells
        {
            get { return cells; }
        }
    }

    public partial class WorksheetCellCollection
    {
        internal readonly Dictionary<int, WorksheetCell> All = new Dictionary<int, WorksheetCell>();

        public WorksheetCell this[int index]
        {
            get
            {
                WorksheetCell cell;
                if (!All.TryGetValue(index, out cell))
                {
                    cell = new WorksheetCell();
                    All[index] = cell;
                }
                return cell;
            }
        }
    }

    public partial class WorksheetCell
    {
        private readonly CellFormat cellFormat = new CellFormat();

        public object Value { get; set; }

        public CellFormat CellFormat
        {
            get { return cellFormat; }
        }
    }

    public partial class CellFormat
    {
        public FillPatternStyle FillPattern { get; set; }

        public System.Drawing.Color FillPatternForegroundColor { get; set; }

        public ExcelDefaultableBoolean WrapText { get; set; }

        public CellBorderLineStyle BottomBorderStyle { get; set; }

        public CellBorderLineStyle TopBorderStyle { get; set; }

        public CellBorderLineStyle LeftBorderStyle { get; set; }

        public CellBorderLineStyle RightBorderStyle { get; set; }

        public System.Drawing.Color BottomBorderColor { get; set; }

        public System.Drawing.Color TopBorderColor { get; set; }

        public System.Drawing.Color LeftBorderColor { get; set; }

        public System.Drawing.Color RightBorderColor { get; set; }
    }
}
