using Microsoft.Office.Tools.Word;

namespace Galdalin.TorreZa.Word
{
    // The event wiring of ThisDocument that the VSTO designer generates (InternalStartup, called by the generated
    // FinishInitialization) and its undoing (UnwireEvents, called at startup when VSTO events are disabled for the
    // file, e.g. while 022 converts it). Not in the tree: each of ThisDocument's handlers joins its document event.
    // The document-wide SelectionChange is joined by Startup itself, in Build mode only.
    public sealed partial class ThisDocument
    {
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisDocument_Startup);
            this.Shutdown += new System.EventHandler(ThisDocument_Shutdown);
            WireEvents(true);
        }

        private void UnwireEvents()
        {
            WireEvents(false);
        }

        private void WireEvents(bool bWire)
        {
            var activate = new WindowEventHandler(ThisDocument_Activate);
            var deactivate = new WindowEventHandler(ThisDocument_DeActivate);
            var windowSize = new WindowEventHandler(ThisDocument_WindowSize);
            var beforeRightClick = new ClickEventHandler(ThisDocument_BeforeRightClick);
            var beforeClose = new System.ComponentModel.CancelEventHandler(ThisDocument_BeforeClose);
            var bindingContextChanged = new System.EventHandler(ThisDocument_BindingContextChanged);
            var closeEvent = new Microsoft.Office.Interop.Word.DocumentEvents2_CloseEventHandler(ThisDocument_CloseEvent);
            var newEvent = new Microsoft.Office.Interop.Word.DocumentEvents2_NewEventHandler(ThisDocument_New);
            var open = new Microsoft.Office.Interop.Word.DocumentEvents2_OpenEventHandler(ThisDocument_Open);
            var disposed = new System.EventHandler(ThisDocument_Disposed);
            if (bWire)
            {
                this.ActivateEvent += activate;
                this.Deactivate += deactivate;
                this.WindowSize += windowSize;
                this.BeforeRightClick += beforeRightClick;
                this.BeforeClose += beforeClose;
                this.BindingContextChanged += bindingContextChanged;
                this.CloseEvent += closeEvent;
                this.New += newEvent;
                this.Open += open;
                this.Disposed += disposed;
            }
            else
            {
                this.ActivateEvent -= activate;
                this.Deactivate -= deactivate;
                this.WindowSize -= windowSize;
                this.BeforeRightClick -= beforeRightClick;
                this.BeforeClose -= beforeClose;
                this.BindingContextChanged -= bindingContextChanged;
                this.CloseEvent -= closeEvent;
                this.New -= newEvent;
                this.Open -= open;
                this.Disposed -= disposed;
                this.SelectionChange -= new SelectionEventHandler(ThisDocument_SelectionChange);
            }
        }
    }
}
