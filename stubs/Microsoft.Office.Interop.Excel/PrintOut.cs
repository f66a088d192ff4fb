// Stands in for the PrintOut methods of Excel's interop workbook and worksheet (Microsoft.Office.Interop.Excel), which
// 085's print command calls; no printer is here: they print nothing.
namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Workbook
    {
        void PrintOut(object From, object To, object Copies, object Preview, object ActivePrinter, object PrintToFile, object Collate, object PrToFileName);
    }

    public partial interface _Worksheet
    {
        void PrintOut(object From, object To, object Copies, object Preview, object ActivePrinter, object PrintToFile, object Collate, object PrToFileName);
    }
}
