// Stands in for Microsoft.Office.Interop.Excel.Workbook (Excel's primary interop assembly): part 096
// (Galdalin.TorreZa.CCW) only holds one. Excel does not run here, so nothing implements it.
namespace Microsoft.Office.Interop.Excel
{
    public partial interface Workbook
    {
    }
}
