/*
 * Hosts the supplementary-steps library in a Word task pane, on top of BasePaneController.
 * RegisterCSLAddIn gets a pane helper for the title id from PaneFactory, gives it its context,
 * registers it under PANETITLE and docks its UI to fill the pane. ShowCustomTaskPane then shows or
 * hides that pane by the same title, and does nothing while the base's m_AddinCommands is null.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.VstoFacade;
using Galdalin.KnowledgeCoach.Interface;

using Galdalin.KnowledgeCoach.ContentLibrary;

namespace Galdalin.KnowledgeCoach.Word.PaneController
{
    public class CSLPaneController : BasePaneController
    {
        #region Private Data

        private ICustomPSLPaneHelper m_CSLPaneHelper = null;

        /// <summary>
        /// Used both as the caption at registration and as the key for showing or hiding the pane,
        /// so both calls depend on the same value.
        /// </summary>
        private const string PANETITLE = "Library of Supplementary Steps";

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a helper form and hosts in the task pane.
        /// </summary>
        /// <param name="infoToPane">Information passed to the pane.</param>
        /// <param name="documentCommands">Document commands for the pane.</param>
        public void RegisterCSLAddIn(IInfoToCustomPSLPane infoToPane, IDocumentCommands documentCommands)
        {
            using (new FunctionTimer())
            {
                try
                {
                    this.m_CSLPaneHelper = PaneFactory.GetCustomPSLPaneObject(infoToPane.TitleID);
                    // With no helper for this title id, nothing is registered and the method
                    // returns quietly.
                    if (this.m_CSLPaneHelper != null) 
                    {
                        this.m_CSLPaneHelper.SetContext(infoToPane);
                        // The UI is docked only when the base registration reports success; any
                        // exception in this method is logged and not rethrown.
                        if (this.RegisterAddin(infoToPane, documentCommands, this.m_CSLPaneHelper, CSLPaneController.PANETITLE))
                        {
                            ((ICustomPSLPaneHelper)this.PaneHelper).UI.Dock = System.Windows.Forms.DockStyle.Fill;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void ShowCustomTaskPane(bool bShowPane)
        {
            using (new FunctionTimer(bShowPane.ToString()))
            {
                try
                {
                    if (this.m_AddinCommands != null)
                    {
                        this.m_AddinCommands.ShowHideActionPane(CSLPaneController.PANETITLE, bShowPane);
                    }
                }
                catch (Exception ex)
                {
                    // Unlike registration, a failure here is logged and then rethrown to the
                    // caller.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #endregion
    }
}
