/*
 * COM-visible command object for the Word add-in. It implements IKCAddinCommands so other
 * components can register a document's pane and show, hide or toggle it by title. Each method
 * forwards to the FacadeWordAddin in WordAddin, which must be assigned before any call.
 * PendingTaskPane groups the same four values that RegisterDocument receives.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;

using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.WordAddIn  {
    internal class PendingTaskPane {
        public PendingTaskPane(Microsoft.Office.Interop.Word.Document document
            , IDocumentCommands documentCommand
            , IPaneHelper paneControl
            , string paneTitle) {
            Document = document;
            DocumentCommand = documentCommand;
            PaneControl = paneControl;
            PaneTitle = paneTitle;
        }

        public Microsoft.Office.Interop.Word.Document Document { get; set; }
        public IDocumentCommands DocumentCommand { get; set; }
        public IPaneHelper PaneControl { get; set; }
        public string PaneTitle {
            get;
            set;
        }
    }

    /// <summary>
    /// ClassInterfaceType.None exposes no class interface, so COM clients reach the object only
    /// through its implemented interfaces such as IKCAddinCommands; StandardOleMarshalObject makes
    /// calls from other apartments go through the standard COM marshaler.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
	public class KCAddInCommands : StandardOleMarshalObject, IKCAddinCommands {
        public Galdalin.KnowledgeCoach.VstoFacade.FacadeWordAddin WordAddin {
            get;
            set;
        }

        /// <summary>
        /// A null lease means the remoting lifetime service never expires this object.
        /// </summary>
        public override object InitializeLifetimeService() {
            return null;
        }

        public void RegisterDocument(object doc, IDocumentCommands docCommands, IPaneHelper paneHelper, string paneTitle) {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer()) {
                try {
                    // The document arrives as object across COM and becomes null if it is not a
                    // Word Document; exceptions are traced and not passed back to the caller.
                    WordAddin.RegisterDocument(doc as Microsoft.Office.Interop.Word.Document, docCommands, paneHelper, paneTitle);
                } catch (Exception ex) {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
            }

        }

        public void ShowActionPane(string paneTitle) {
            
            WordAddin.ShowTaskPane(paneTitle);
            
        }

        public void ShowHideActionPane(string paneTitle, bool bVisible) {
            WordAddin.ShowHideActionPane(paneTitle, bVisible);
        }

        public bool IsPanevisible(string paneTitle) {
            return WordAddin.IsPanevisible(paneTitle);
        }

        public void ToggleActionPaneVisible(string taskpaneTitle) {
            WordAddin.ToggleActionPaneVisible(taskpaneTitle);
        }

        public void ToggleActionPaneVisible(string taskpaneTitle, bool bStartBottom) {
            WordAddin.ToggleActionPaneVisible(taskpaneTitle, bStartBottom);
        }

        public void ShowActionPane(string paneTitle , bool bStartBottom) {

            WordAddin.ShowTaskPane(paneTitle, bStartBottom);

        }
	}
}
