// Stands in for Microsoft.Office.Interop.Excel.dll (Excel's primary interop assembly): the application, workbook and
// worksheet members that part 087 (Galdalin.Ribbon.ExcelAddIn, the Excel ribbon) calls. Variant results are dynamic,
// as an add-in that embeds the interop types sees them. Excel does not run here, so nothing implements them.
namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Application
    {
        Workbook ActiveWorkbook { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }

        object Run(object Macro, object Arg1, object Arg2, object Arg3, object Arg4, object Arg5, object Arg6,
            object Arg7, object Arg8, object Arg9, object Arg10, object Arg11, object Arg12, object Arg13, object Arg14,
            object Arg15, object Arg16, object Arg17, object Arg18, object Arg19, object Arg20, object Arg21,
            object Arg22, object Arg23, object Arg24, object Arg25, object Arg26, object Arg27, object Arg28,
            object Arg29, object Arg30);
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
