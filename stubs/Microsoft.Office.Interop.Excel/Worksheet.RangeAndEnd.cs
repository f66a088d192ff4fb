// Stands in for more of Excel's interop (Microsoft.Office.Interop.Excel): what 103's legacy-report property reader
// (built into 018 until 103 is built) calls to open a workbook read-only and find a sheet's last filled row. Excel
// does not run here, so nothing implements them. C# cannot declare COM indexed properties: Worksheet.Range and
// Range.End stand as Range-valued properties whose indexer takes the address or the direction.
namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Application
    {
        bool AskToUpdateLinks { get; set; }
    }

    public partial interface Worksheet
    {
        Range Range { get; }
        Range Rows { get; }
    }

    public partial interface Range
    {
        Range this[object Index] { get; }
        Range End { get; }
        int Row { get; }
    }

    public enum XlDirection
    {
        xlDown = -4121,
        xlToLeft = -4159,
        xlToRight = -4161,
        xlUp = -4162
    }
}
