// Stands in for Microsoft.Office.Interop.Excel.dll (Excel's primary interop assembly): the application, workbook and
// worksheet members that part 087 (Galdalin.Ribbon.ExcelAddIn, the Excel ribbon) calls. Variant results are dynamic,
// as an add-in that embeds the interop types sees them. Excel does not run here, so nothing implements them.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Application
    {
        Workbook ActiveWorkbook { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }

        object Run(object Macro, [Optional] object Arg1, [Optional] object Arg2, [Optional] object Arg3, [Optional] object Arg4, [Optional] object Arg5, [Optional] object Arg6,
            [Optional] object Arg7, [Optional] object Arg8, [Optional] object Arg9, [Optional] object Arg10, [Optional] object Arg11, [Optional] object Arg12, [Optional] object Arg13, [Optional] object Arg14,
            [Optional] object Arg15, [Optional] object Arg16, [Optional] object Arg17, [Optional] object Arg18, [Optional] object Arg19, [Optional] object Arg20, [Optional] object Arg21,
            [Optional] object Arg22, [Optional] object Arg23, [Optional] object Arg24, [Optional] object Arg25, [Optional] object Arg26, [Optional] object Arg27, [Optional] object Arg28,
            [Optional] object Arg29, [Optional] object Arg30);
    }

    public partial interface _Workbook
    {
        string FullName { get; }
        dynamic ActiveSheet { get; }
        dynamic CustomDocumentProperties { get; }
    }

    public partial interface Workbook : _Workbook
    {
    }

    public partial interface Worksheet
    {
        string Name { get; set; }
    }
}
