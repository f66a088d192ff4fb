// Stands in for Microsoft.Office.Interop.Excel.dll (Excel's primary interop assembly): the workbook members the
// knowledge-coach Excel workbook (038) reads through its VSTO workbook class. Excel does not run here, so nothing
// implements them.
namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Workbook
    {
        bool Saved { get; set; }
    }
}
