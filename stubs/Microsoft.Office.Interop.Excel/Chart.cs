// Stands in for Excel's chart sheet in its interop assembly (Microsoft.Office.Interop.Excel.Chart): the name that 058
// (Galdalin.CommonLibrary.Office) reads when it checks a workbook's sheet names, chart sheets included. Excel does not
// run here, so nothing implements it.
namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Chart
    {
        string Name { get; set; }
    }

    public partial interface Chart : _Chart
    {
    }
}
