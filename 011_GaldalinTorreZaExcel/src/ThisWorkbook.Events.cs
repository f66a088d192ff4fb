namespace Galdalin.TorreZa.Excel
{
    // The event wiring of ThisWorkbook that the VSTO designer generates (InternalStartup, called by the generated
    // FinishInitialization) and its undoing (UnwireEvents, called at startup when VSTO events are disabled for the
    // file, e.g. while 022 converts it). Not in the tree: each of ThisWorkbook's handlers joins its workbook event.
    public sealed partial class ThisWorkbook
    {
        /// <summary>
        /// Startup and Shutdown are attached only here. UnwireEvents leaves them attached.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisWorkbook_Startup);
            this.Shutdown += new System.EventHandler(ThisWorkbook_Shutdown);
            WireEvents(true);
        }

        private void UnwireEvents()
        {
            WireEvents(false);
        }

        private void WireEvents(bool bWire)
        {
            // The delegates are rebuilt on every call. Removal still works because delegate
            // equality compares target and method, so a new delegate for the same handler detaches
            // the earlier one.
            var beforeSave = new Microsoft.Office.Interop.Excel.WorkbookEvents_BeforeSaveEventHandler(ThisWorkbook_BeforeSave);
            var activate = new Microsoft.Office.Interop.Excel.WorkbookEvents_ActivateEventHandler(ThisWorkbook_Activate);
            var deactivate = new Microsoft.Office.Interop.Excel.WorkbookEvents_DeactivateEventHandler(ThisWorkbook_DeActivate);
            var beforeClose = new Microsoft.Office.Interop.Excel.WorkbookEvents_BeforeCloseEventHandler(ThisWorkbook_BeforeClose);
            var beforePrint = new Microsoft.Office.Interop.Excel.WorkbookEvents_BeforePrintEventHandler(ThisWorkbook_BeforePrint);
            var newSheet = new Microsoft.Office.Interop.Excel.WorkbookEvents_NewSheetEventHandler(ThisWorkbook_NewSheet);
            var open = new Microsoft.Office.Interop.Excel.WorkbookEvents_OpenEventHandler(ThisWorkbook_Open);
            var sheetActivate = new Microsoft.Office.Interop.Excel.WorkbookEvents_SheetActivateEventHandler(ThisWorkbook_SheetActivate);
            var sheetDeactivate = new Microsoft.Office.Interop.Excel.WorkbookEvents_SheetDeactivateEventHandler(ThisWorkbook_SheetDeactivate);
            var windowActivate = new Microsoft.Office.Interop.Excel.WorkbookEvents_WindowActivateEventHandler(ThisWorkbook_WindowActivate);
            var windowDeactivate = new Microsoft.Office.Interop.Excel.WorkbookEvents_WindowDeactivateEventHandler(ThisWorkbook_WindowDeactivate);
            var windowResize = new Microsoft.Office.Interop.Excel.WorkbookEvents_WindowResizeEventHandler(ThisWorkbook_WindowResize);
            // Wiring twice attaches each handler twice, so every event then runs its handler
            // twice, and one unwire removes only one copy.
            if (bWire)
            {
                this.BeforeSave += beforeSave;
                // Activate is also a method on the workbook, so its event is exposed as
                // ActivateEvent.
                this.ActivateEvent += activate;
                this.Deactivate += deactivate;
                this.BeforeClose += beforeClose;
                this.BeforePrint += beforePrint;
                this.NewSheet += newSheet;
                this.Open += open;
                this.SheetActivate += sheetActivate;
                this.SheetDeactivate += sheetDeactivate;
                this.WindowActivate += windowActivate;
                this.WindowDeactivate += windowDeactivate;
                this.WindowResize += windowResize;
                // Disposed is wired with the workbook events, so unwiring also stops
                // ThisWorkbook_Disposed from running.
                this.Disposed += new System.EventHandler(ThisWorkbook_Disposed);
            }
            else
            {
                this.BeforeSave -= beforeSave;
                this.ActivateEvent -= activate;
                this.Deactivate -= deactivate;
                this.BeforeClose -= beforeClose;
                this.BeforePrint -= beforePrint;
                this.NewSheet -= newSheet;
                this.Open -= open;
                this.SheetActivate -= sheetActivate;
                this.SheetDeactivate -= sheetDeactivate;
                this.WindowActivate -= windowActivate;
                this.WindowDeactivate -= windowDeactivate;
                this.WindowResize -= windowResize;
                this.Disposed -= new System.EventHandler(ThisWorkbook_Disposed);
            }
        }
    }
}
