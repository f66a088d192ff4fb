// Stands in for Microsoft.Office.Interop.Excel.dll (Excel's primary interop assembly): the members that part 139
// (Galdalin.KnowledgeCoach.ExcelWorkPaperManager) calls to open a workpaper workbook and show Excel. Excel does not
// run here, so nothing implements them.
namespace Microsoft.Office.Interop.Excel
{
    public partial interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad);
    }

    public partial interface _Application
    {
        bool Visible { get; set; }
    }
}
