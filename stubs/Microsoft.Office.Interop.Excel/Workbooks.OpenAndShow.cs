// Stands in for Microsoft.Office.Interop.Excel.dll (Excel's primary interop assembly): the members that part 139
// (Galdalin.KnowledgeCoach.ExcelWorkPaperManager) calls to open a workpaper workbook and show Excel. Excel does not
// run here, so nothing implements them.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface Workbooks
    {
        Workbook Open(string Filename, [Optional] object UpdateLinks, [Optional] object ReadOnly, [Optional] object Format, [Optional] object Password,
            [Optional] object WriteResPassword, [Optional] object IgnoreReadOnlyRecommended, [Optional] object Origin, [Optional] object Delimiter, [Optional] object Editable,
            [Optional] object Notify, [Optional] object Converter, [Optional] object AddToMru, [Optional] object Local, [Optional] object CorruptLoad);
    }

    public partial interface _Application
    {
        bool Visible { get; set; }
    }
}
