// Stands in for Excel's application events (Microsoft.Office.Interop.Excel's AppEvents_Event): the workbook and
// sheet activation on which part 087 (the Excel ribbon add-in) refreshes its ribbon. Excel raises them; nothing here does.
namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);

    public partial interface AppEvents_Event
    {
        event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        event AppEvents_SheetActivateEventHandler SheetActivate;
    }

    public partial interface Application : AppEvents_Event
    {
    }
}
