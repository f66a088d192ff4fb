// Stands in for Microsoft.Office.Interop.Excel.dll (Excel's primary interop assembly): the worksheet range members
// that 099 (DCDReportLib) calls to write and format the report header. Excel does not run here, so nothing
// implements them.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface Worksheet
    {
        Range get_Range(object Cell1, [Optional] object Cell2);
    }

    public partial interface Range
    {
        Font Font { get; }
        object HorizontalAlignment { get; set; }
        void Merge([Optional] object Across);
    }

    public enum XlHAlign
    {
        xlHAlignLeft = -4131,
        xlHAlignCenter = -4108,
        xlHAlignGeneral = 1,
        xlHAlignRight = -4152
    }
}
