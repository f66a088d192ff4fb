/*
 * Connects a workpaper pane to the Word add-in. RegisterAddin finds the add-in named in the code
 * through WordLibrary.GetActiveCOMAddIn, reads its exposed object as IKCAddinCommands, and hands
 * it the workpaper document, a command handler, a pane helper and a title. Subclasses such as
 * DiagnosticPaneController prepare their pane object, call RegisterAddin, and later drive the pane
 * through the stored m_AddinCommands. Word must be assigned before registration, because the
 * lookup and the document handed over both come from it.
 */
using System;
using System.Text;
using Microsoft.Office.Core;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.CommonControls;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;

namespace Galdalin.KnowledgeCoach.Word {
    public abstract class BasePaneController {

        protected IKCAddinCommands m_AddinCommands;
        public Galdalin.KnowledgeCoach.VstoFacade.FacadeWord Word { get; set; }
        public IPaneHelper PaneHelper;
        public IInfoToPane InfoToPane;

        /// <summary>
        /// Subclasses may override this; the base version always reports false.
        /// </summary>
        public virtual bool ValidatePane() {
            return false;
        }

        protected bool RegisterAddin(IInfoToPane infoToPane, IDocumentCommands documentCommands, IPaneHelper paneHelper, string title) {
            using (FunctionTimer ft = new FunctionTimer()) {
                string addInName = "Galdalin.KnowledgeCoach.WordAddin";
                bool bWordAddinErr = false;
                // Stored before the try block, so InfoToPane is kept even when registration fails.
                InfoToPane = infoToPane;

                try {
                    COMAddIn addin = Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.GetActiveCOMAddIn(Word, addInName, out bWordAddinErr);
                    // For an add-in that is missing or not connected, GetActiveCOMAddIn returns
                    // null with bWordAddinErr set, so registration is skipped.
                    if (!bWordAddinErr && addin != null) {

                        m_AddinCommands = addin.Object as IKCAddinCommands;

                        // A null here means the add-in's exposed object does not implement
                        // IKCAddinCommands, and that counts as an add-in error.
                        if (m_AddinCommands != null) {

                            PaneHelper = paneHelper;
                            m_AddinCommands.RegisterDocument(Word.WorkPaperDocument.InnerObject, documentCommands, paneHelper, title);

                        } else
                            bWordAddinErr = true;

                    }

                } catch (Exception ex) {
                    bWordAddinErr = true;
                    GaldalinTrace.WriteException(ex);
                }

                // Every failure path ends in the same two-part resource message and a false
                // result, including any exception such as Word not being set.
                if (bWordAddinErr) {
                    MessageBoxWithMoreInfo.Show(ResourceHelper.GetString("Msg_ErrorAddIn1"), ResourceHelper.GetString("Msg_ErrorAddIn2"));
                    return false;
                }

                return true;
            }
        }

    }
}
