// Stands in for Microsoft.Office.Tools.Word.DocumentBase (VSTO, Microsoft.Office.Tools.Word.v4.0.Utilities.dll): the
// base of a Word document customization's document class. The host calls it through IEntryPoint; the document and the
// application come from the host's IHostItemProvider, and the document members forward to the host's document.
using System;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using WD = Microsoft.Office.Interop.Word;

namespace Microsoft.Office.Tools.Word
{
    public class DocumentBase : IEntryPoint
    {
        private IServiceProvider hostContext;
        private readonly string primaryCookie;
        private WD.Document innerObject;

        /// <summary>
        /// The factory and identifier are ignored here. VSTO's DocumentBase uses the factory to
        /// make its host controls, so Controls stays null in this stub.
        /// </summary>
        public DocumentBase(object factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            hostContext = serviceProvider;
            this.primaryCookie = primaryCookie;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;
        // The document events VSTO forwards from Word (the host raises them).
        public event WD.DocumentEvents2_ContentControlOnEnterEventHandler ContentControlOnEnter;
        public event WD.DocumentEvents2_ContentControlOnExitEventHandler ContentControlOnExit;
        public event WD.DocumentEvents2_CloseEventHandler CloseEvent;
        public event SelectionEventHandler SelectionChange;
        public event ClickEventHandler BeforeRightClick;
        public event WindowEventHandler ActivateEvent;
        public event WindowEventHandler Deactivate;

        /// <summary>The host's document, asked of the host by this customization's cookie.</summary>
        public WD.Document InnerObject
        {
            // A null from the host is not cached, so each access asks the host again.
            get { return innerObject ?? (innerObject = GetHostItem<WD.Document>(typeof(WD.Document), primaryCookie)); }
        }

        public WD.Application Application { get { return InnerObject.Application; } }
        public string FullName { get { return InnerObject.FullName; } }
        public string Name { get { return InnerObject.Name; } }
        public object CustomDocumentProperties { get { return InnerObject.CustomDocumentProperties; } }
        public WD.Bookmarks Bookmarks { get { return InnerObject.Bookmarks; } }
        public WD.Window ActiveWindow { get { return InnerObject.ActiveWindow; } }
        public object AttachedTemplate { get { return InnerObject.AttachedTemplate; } set { InnerObject.AttachedTemplate = value; } }
        public string Path { get { return InnerObject.Path; } }
        public bool ReadOnly { get { return InnerObject.ReadOnly; } }
        public bool Saved { get { return InnerObject.Saved; } set { InnerObject.Saved = value; } }
        public string WordOpenXML { get { return InnerObject.WordOpenXML; } }
        public WD.Tables Tables { get { return InnerObject.Tables; } }
        public WD.Paragraphs Paragraphs { get { return InnerObject.Paragraphs; } }
        public WD.ContentControls ContentControls { get { return InnerObject.ContentControls; } }
        public WD.Comments Comments { get { return InnerObject.Comments; } }
        public WD.Shapes Shapes { get { return InnerObject.Shapes; } }
        public WD.WdProtectionType ProtectionType { get { return InnerObject.ProtectionType; } }
        public void Activate() { InnerObject.Activate(); }
        public void Save() { InnerObject.Save(); }
        public void UndoClear() { InnerObject.UndoClear(); }
        public void DeleteAllEditableRanges(ref object EditorID) { InnerObject.DeleteAllEditableRanges(ref EditorID); }
        public void Unprotect(ref object Password) { InnerObject.Unprotect(ref Password); }
        public void Protect(WD.WdProtectionType Type, ref object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock)
        {
            InnerObject.Protect(Type, ref NoReset, ref Password, ref UseIRM, ref EnforceStyleLock);
        }
        public WD.Range Range(ref object Start, ref object End) { return InnerObject.Range(ref Start, ref End); }

        /// <summary>The document's host controls (bookmark controls), which the host's factory makes; null until it does.</summary>
        public ControlCollection Controls { get; protected set; }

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
            // A null context keeps the provider given to the constructor rather than clearing it.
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
