// Stands in for the members of Excel's primary interop assembly that 140's report engine (the report-engine COM
// facade) calls: row outline levels, Application.Goto, workbook windows, sheet copy/move and closing a workbook with
// Excel's defaults. Excel implements the interfaces; nothing here does.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface Range
    {
        dynamic OutlineLevel { get; set; }
        dynamic Height { get; }
        dynamic Width { get; }
    }

    public partial interface _Application
    {
        void Goto([Optional] object Reference, [Optional] object Scroll);
    }

    public partial interface Window
    {
        bool Visible { get; set; }
    }

    public partial interface _Worksheet
    {
        void Copy([Optional] object Before, [Optional] object After);
        void Move([Optional] object Before, [Optional] object After);
    }

    public partial interface _Workbook
    {
        // Close with only the save choice given; file name and routing left to Excel.
        void Close(object SaveChanges);
    }
}
