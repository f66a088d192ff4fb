// Stands in for Microsoft.Office.Tools.XL.WorkbookBase (VSTO, Microsoft.Office.Tools.Excel.v4.0.Utilities.dll): the
// base of a workbook customization's ThisWorkbook. The host calls it through IEntryPoint; the workbook and the
// application come from the host's IHostItemProvider, and the workbook members forward to the host's workbook.
using System;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using XL = Microsoft.Office.Interop.Excel;

namespace Microsoft.Office.Tools.Excel
{
    public class WorkbookBase : IEntryPoint
    {
        private IServiceProvider hostContext;
        private readonly string primaryCookie;
        private XL.Workbook innerObject;

        public WorkbookBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            hostContext = serviceProvider;
            this.primaryCookie = primaryCookie;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;
        /// <summary>Raised by the host before the workbook closes or is saved (it forwards Excel's workbook events).</summary>
        public event XL.WorkbookEvents_BeforeCloseEventHandler BeforeClose;
        public event XL.WorkbookEvents_BeforeSaveEventHandler BeforeSave;

        public void OnBeforeClose(ref bool cancel) { BeforeClose?.Invoke(ref cancel); }
        public void OnBeforeSave(bool saveAsUI, ref bool cancel) { BeforeSave?.Invoke(saveAsUI, ref cancel); }

        /// <summary>The host's workbook, asked of the host by this customization's cookie.</summary>
        public XL.Workbook InnerObject
        {
            get { return innerObject ?? (innerObject = GetHostItem<XL.Workbook>(typeof(XL.Workbook), primaryCookie)); }
        }

        public XL.Application Application { get { return InnerObject.Application; } }
        public string FullName { get { return InnerObject.FullName; } }
        public string Name { get { return InnerObject.Name; } }
        public XL.Windows Windows { get { return InnerObject.Windows; } }
        public string Path { get { return InnerObject.Path; } }
        public bool ReadOnly { get { return InnerObject.ReadOnly; } }
        public object CustomDocumentProperties { get { return InnerObject.CustomDocumentProperties; } }
        public bool Saved { get { return InnerObject.Saved; } set { InnerObject.Saved = value; } }
        public void Save() { InnerObject.Save(); }

        /// <summary>The host's data cache for this document, or null where the host keeps none.</summary>
        protected object DataHost
        {
            get { return hostContext == null ? null : hostContext.GetService(typeof(ICachedDataProvider)); }
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected virtual void Initialize() { }
        protected virtual void FinishInitialization() { OnStartup(); }
        protected virtual void InitializeDataBindings() { }
        protected virtual void OnStartup() { Startup?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnShutdown() { Shutdown?.Invoke(this, EventArgs.Empty); }

        protected T GetHostItem<T>(Type primaryType, string cookie)
        {
            var provider = hostContext?.GetService(typeof(IHostItemProvider)) as IHostItemProvider;
            return provider == null ? default(T) : (T)provider.GetHostObject(primaryType, cookie);
        }

        void IEntryPoint.Initialize(IServiceProvider context)
        {
            hostContext = context ?? hostContext;
            Initialize();
        }

        void IEntryPoint.FinishInitialization()
        {
            InitializeDataBindings();
            FinishInitialization();
        }

        void IEntryPoint.OnShutdown()
        {
            OnShutdown();
        }
    }
}
