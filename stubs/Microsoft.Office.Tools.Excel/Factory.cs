// Stands in for Microsoft.Office.Tools.Excel.Factory (VSTO, Microsoft.Office.Tools.Excel.dll): the factory the Excel
// host hands a workbook customization (038): the ribbon factory and the document actions pane. Excel is the host that
// implements it; nothing here does.
using System;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Excel
{
    public interface Factory
    {
        RibbonFactory GetRibbonFactory();
        ActionsPane CreateActionsPane(IServiceProvider serviceProvider, object hostItemProvider, string primaryCookie, string identifier, object containerComponent);
    }
}
