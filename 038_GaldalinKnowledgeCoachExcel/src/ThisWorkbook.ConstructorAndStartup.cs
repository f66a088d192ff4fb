// What Visual Studio generates for a workbook customization's ThisWorkbook that is not in the tree: the constructor
// the host calls (ThisWorkbook.Designer.cs) and InternalStartup, which hooks the Startup, BeforeClose and BeforeSave
// handlers.
using System;

namespace Galdalin.KnowledgeCoach.Excel
{
    public sealed partial class ThisWorkbook
    {
        public ThisWorkbook(Microsoft.Office.Tools.Excel.Factory factory, IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "ThisWorkbook", "ThisWorkbook")
        {
            Globals.Factory = factory;
        }

        private void InternalStartup()
        {
            this.Startup += new EventHandler(ThisWorkbook_Startup);
            this.BeforeClose += new Microsoft.Office.Interop.Excel.WorkbookEvents_BeforeCloseEventHandler(ThisWorkbook_BeforeClose);
            this.BeforeSave += new Microsoft.Office.Interop.Excel.WorkbookEvents_BeforeSaveEventHandler(ThisWorkbook_BeforeSave);
        }
    }
}
