// Stands in for Excel's _Workbook: the custom XML parts that 140's report engine reads and writes. Excel implements
// the interface.
namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Workbook
    {
        Microsoft.Office.Core.CustomXMLParts CustomXMLParts { get; }
    }
}
