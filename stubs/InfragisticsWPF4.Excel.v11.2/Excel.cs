// Stands in for Infragistics.Excel (InfragisticsWPF4.Excel.v11.2): workbook, worksheets, rows and cells.
namespace Infragistics.Excel
{
    public partial class Workbook
    {
    }

    public partial class Worksheet
    {
    }

    public partial class WorksheetRow
    {
    }
}
