// Stands in for Microsoft.Office.Tools.Word.Document of VSTO 2005 (the v8 Microsoft.Office.Tools.Word.dll): the base
// of a document customization's ThisDocument (118, TorreZa Word). The host creates the customization with its
// IHostItemProvider and service provider and starts it through IStartup; the document members forward to the host's
// Word document, asked of the host by the customization's cookie. Its events are the host's to raise. Its host
// controls are the ones the customization adds: the runtime makes no bookmark host controls here (Word would).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using WD = Microsoft.Office.Interop.Word;

namespace Microsoft.Office.Tools.Word
{
    public class Document : Component, ISupportInitialize
    {
        private readonly IHostItemProvider hostItemProvider;
        private readonly string primaryCookie;
        private WD.Document innerObject;
        private readonly DocumentControls controls = new DocumentControls();

        /// <summary>
        /// runtimeCallback, container and identifier are ignored here. Without a hostItemProvider,
        /// the first InnerObject access throws a NullReferenceException.
        /// </summary>
        public Document(IHostItemProvider hostItemProvider, IServiceProvider runtimeCallback, string primaryCookie, object container, string identifier)
        {
            this.hostItemProvider = hostItemProvider;
            this.primaryCookie = primaryCookie;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;
        public event CancelEventHandler BeforeClose;
        public event WindowEventHandler ActivateEvent;
        public event WindowEventHandler Deactivate;
        public event WindowEventHandler WindowSize;
        public event ClickEventHandler BeforeRightClick;
        public event SelectionEventHandler SelectionChange;
        public event EventHandler BindingContextChanged;
        public event WD.DocumentEvents2_NewEventHandler New;
        public event WD.DocumentEvents2_OpenEventHandler Open;
        public event WD.DocumentEvents2_CloseEventHandler CloseEvent;

        /// <summary>The host's Word document for this customization's cookie.</summary>
        public WD.Document InnerObject
        {
            get { return innerObject ?? (innerObject = (WD.Document)hostItemProvider.GetHostObject(typeof(WD.Document), primaryCookie)); }
        }

        public ControlCollection Controls { get { return controls; } }

        public WD.Application Application { get { return InnerObject.Application; } }
        public string FullName { get { return InnerObject.FullName; } }
        public string Name { get { return InnerObject.Name; } }
        public string Path { get { return InnerObject.Path; } }
        public bool ReadOnly { get { return InnerObject.ReadOnly; } }
        public bool Saved { get { return InnerObject.Saved; } set { InnerObject.Saved = value; } }
        public object AttachedTemplate { get { return InnerObject.AttachedTemplate; } set { InnerObject.AttachedTemplate = value; } }
        public object CustomDocumentProperties { get { return InnerObject.CustomDocumentProperties; } }
        public WD.Window ActiveWindow { get { return InnerObject.ActiveWindow; } }
        public WD.Bookmarks Bookmarks { get { return InnerObject.Bookmarks; } }
        public WD.Comments Comments { get { return InnerObject.Comments; } }
        public WD.Range Content { get { return InnerObject.Content; } }
        public WD.Fields Fields { get { return InnerObject.Fields; } }
        public WD.Sections Sections { get { return InnerObject.Sections; } }
        public WD.Shapes Shapes { get { return InnerObject.Shapes; } }
        public WD.Styles Styles { get { return InnerObject.Styles; } }
        public WD.Tables Tables { get { return InnerObject.Tables; } }
        public WD.WdProtectionType ProtectionType { get { return InnerObject.ProtectionType; } }
        public bool ShowRevisions { get { return InnerObject.ShowRevisions; } set { InnerObject.ShowRevisions = value; } }
        public int SaveFormat { get { return InnerObject.SaveFormat; } }
        public bool TrackRevisions { get { return InnerObject.TrackRevisions; } set { InnerObject.TrackRevisions = value; } }
        public void Activate() { InnerObject.Activate(); }
        public void Save() { InnerObject.Save(); }
        public void AcceptAllRevisions() { InnerObject.AcceptAllRevisions(); }
        public void DeleteAllComments() { InnerObject.DeleteAllComments(); }
        public void DeleteAllEditableRanges(ref object EditorID) { InnerObject.DeleteAllEditableRanges(ref EditorID); }
        public void Repaginate() { InnerObject.Repaginate(); }
        public void UpdateStyles() { InnerObject.UpdateStyles(); }
        public void UndoClear() { InnerObject.UndoClear(); }
        public void Unprotect(ref object Password) { InnerObject.Unprotect(ref Password); }
        public void Protect(WD.WdProtectionType Type, ref object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock)
        {
            InnerObject.Protect(Type, ref NoReset, ref Password, ref UseIRM, ref EnforceStyleLock);
        }
        public WD.Range Range(ref object Start, ref object End) { return InnerObject.Range(ref Start, ref End); }

        public void BeginInit() { }
        public void EndInit() { }

        protected virtual void OnStartup() { Startup?.Invoke(this, EventArgs.Empty); }
        public virtual void OnShutdown() { Shutdown?.Invoke(this, EventArgs.Empty); }

        /// <summary>The host controls the customization has added, by name.</summary>
        private sealed class DocumentControls : ControlCollection
        {
            private readonly Dictionary<string, object> items = new Dictionary<string, object>();

            public Bookmark AddBookmark(WD.Bookmark bookmark, string name)
            {
                throw new NotSupportedException("Word's VSTO runtime makes bookmark host controls; it is not here.");
            }

            public Bookmark AddBookmark(WD.Range range, string name)
            {
                throw new NotSupportedException("Word's VSTO runtime makes bookmark host controls; it is not here.");
            }

            /// <summary>
            /// Nothing in this stub adds to items, because both AddBookmark overloads throw. Every
            /// lookup by name therefore throws KeyNotFoundException, and Contains is always false.
            /// </summary>
            public object this[string name] { get { return items[name]; } }
            public bool Contains(string name) { return items.ContainsKey(name); }
            public bool Remove(string name) { return items.Remove(name); }
            public void Remove(object control)
            {
                // Matches by reference; returning at once keeps the loop from going on over a
                // dictionary it has just changed.
                foreach (var pair in items)
                    if (pair.Value == control) { items.Remove(pair.Key); return; }
            }
            public IEnumerator GetEnumerator() { return items.Values.GetEnumerator(); }
        }
    }
}
