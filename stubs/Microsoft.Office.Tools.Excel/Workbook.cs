// Stands in for Microsoft.Office.Tools.Excel.Workbook of VSTO 2005 (the v8 Microsoft.Office.Tools.Excel.dll): the base
// of a workbook customization's ThisWorkbook (011, TorreZa Excel). The host creates the customization with its
// IHostItemProvider and service provider and starts it through IStartup; the workbook members forward to the host's
// Excel workbook, asked of the host by the customization's cookie. Its events are the host's to raise.
using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using XL = Microsoft.Office.Interop.Excel;

namespace Microsoft.Office.Tools.Excel
{
    public class Workbook : Component, ISupportInitialize
    {
        private readonly IHostItemProvider hostItemProvider;
        private readonly string primaryCookie;
        private XL.Workbook innerObject;

        public Workbook(IHostItemProvider hostItemProvider, IServiceProvider runtimeCallback, string primaryCookie, object container, string identifier)
        {
            this.hostItemProvider = hostItemProvider;
            this.primaryCookie = primaryCookie;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;
        public event XL.WorkbookEvents_ActivateEventHandler ActivateEvent;
        public event XL.WorkbookEvents_DeactivateEventHandler Deactivate;
        public event XL.WorkbookEvents_BeforeCloseEventHandler BeforeClose;
        public event XL.WorkbookEvents_BeforeSaveEventHandler BeforeSave;
        public event XL.WorkbookEvents_BeforePrintEventHandler BeforePrint;
        public event XL.WorkbookEvents_NewSheetEventHandler NewSheet;
        public event XL.WorkbookEvents_OpenEventHandler Open;
        public event XL.WorkbookEvents_SheetActivateEventHandler SheetActivate;
        public event XL.WorkbookEvents_SheetDeactivateEventHandler SheetDeactivate;
        public event XL.WorkbookEvents_WindowActivateEventHandler WindowActivate;
        public event XL.WorkbookEvents_WindowDeactivateEventHandler WindowDeactivate;
        public event XL.WorkbookEvents_WindowResizeEventHandler WindowResize;

        /// <summary>The host's Excel workbook for this customization's cookie.</summary>
        public XL.Workbook InnerObject
        {
            get { return innerObject ?? (innerObject = (XL.Workbook)hostItemProvider.GetHostObject(typeof(XL.Workbook), primaryCookie)); }
        }

        public XL.Application Application { get { return InnerObject.Application; } }
        public string FullName { get { return InnerObject.FullName; } }
        public string Name { get { return InnerObject.Name; } }
        public string Path { get { return InnerObject.Path; } }
        public bool ReadOnly { get { return InnerObject.ReadOnly; } }
        public bool Saved { get { return InnerObject.Saved; } set { InnerObject.Saved = value; } }
        public object CustomDocumentProperties { get { return InnerObject.CustomDocumentProperties; } }
        public XL.Windows Windows { get { return InnerObject.Windows; } }
        public XL.Names Names { get { return InnerObject.Names; } }
        public XL.Sheets Sheets { get { return InnerObject.Sheets; } }
        public void Activate() { InnerObject.Activate(); }
        public void Save() { InnerObject.Save(); }
        public void ChangeFileAccess(XL.XlFileAccess Mode, object WritePassword, object Notify) { InnerObject.ChangeFileAccess(Mode, WritePassword, Notify); }

        public void BeginInit() { }
        public void EndInit() { }

        protected virtual void OnStartup() { Startup?.Invoke(this, EventArgs.Empty); }
        public virtual void OnShutdown() { Shutdown?.Invoke(this, EventArgs.Empty); }
    }
}
