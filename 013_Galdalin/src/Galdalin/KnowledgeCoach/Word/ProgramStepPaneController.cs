/*
 * Connects the program-step task pane to the Word workpaper. Registration runs only when the
 * workpaper asks for this pane and the ProgramStepPane licence module is available. It creates the
 * pane through the shared base registration, subscribes four helper events, and then refreshes and
 * shows the pane. Later calls reach the pane through PaneHelper cast to IProgramStepPaneHelper and
 * through m_AddinCommands keyed by PANETITLE, so they depend on registration having succeeded;
 * some of them check for null first. Helper events are routed back to Globals.WorkPaperDocument.
 * The custom PSL event opens either a lazily created pane controller or a modal dialog, depending
 * on a registry value.
 */
namespace Galdalin.KnowledgeCoach.Word
{
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.Xml;

    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.CommonLibrary;
    using Microsoft.Office.Interop.Word;
    using Microsoft.Office.Core;
    using Microsoft.Office.Tools;
    using Galdalin.KnowledgeCoach.ContentLibrary;
    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.KnowledgeCoach.ProgramStepPaneControl;
    using Galdalin.KnowledgeCoach.Word.PaneController;
    using Galdalin.KnowledgeCoach.Word.UI.CustomForms; 

    public class ProgramStepPaneController : BasePaneController
    {
        #region Constants
        /// <summary>
        /// Key passed to RegisterAddin and to every m_AddinCommands call in this class, so the pane
        /// registered here is the one later shown, hidden or toggled.
        /// </summary>
        internal const string PANETITLE = "ProgramStep";
        #endregion

        #region Members
        /// <summary>
        /// Created on the first custom PSL request that the registry routes to a pane, then reused
        /// for later requests, so this controller registers at most one such pane.
        /// </summary>
        internal CSLPaneController m_CustomPaneController;
        /// <summary>
        /// Kept so the custom PSL pane can be registered with the same document commands; it is
        /// assigned only after both gating checks pass.
        /// </summary>
        internal IDocumentCommands m_DocumentCommands;
        
        #endregion

        /// <summary>
        /// When either gating check fails, nothing is registered and the pane fields stay unset.
        /// Exceptions are traced and not rethrown, so a caller cannot tell a failure from a skipped
        /// registration.
        /// </summary>
        public void RegisterProgramStepAddin(IInfoToProgramStepPane infotoProgramStepPane, IDocumentCommands documentCommands)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    if (Globals.WorkPaperDocument.IsShowProgramStepPane() && Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.ProgramStepPane))
                    {
                        m_DocumentCommands = documentCommands;
                        // If RegisterAddin returns false, no handlers or context are attached and
                        // the pane is neither refreshed nor shown.
                        if (RegisterAddin(infotoProgramStepPane, documentCommands,
                                          PaneFactory.GetProgramStepPaneObject(infotoProgramStepPane.TitleID), PANETITLE))
                        {
                            ((IProgramStepPaneHelper)this.PaneHelper).OnViewAnswerEffects += programStepHelper_OnViewAnswerEffects;
                            ((IProgramStepPaneHelper)PaneHelper).OnDragDropItemDropped += programStepHelper_OnDragDropItemDropped;
                            ((IProgramStepPaneHelper)PaneHelper).OnRefreshWorkpaper += programStepHelper_OnRefreshWorkpaperFromAddIns;
                            ((IProgramStepPaneHelper)PaneHelper).OnCustomPSL += ProgramStepPaneController_OnCustomPSL; 
                            ((IProgramStepPaneHelper)PaneHelper).SetContext(infotoProgramStepPane);
                            // Runs after SetContext, so the first refresh works with the context
                            // just passed in.
                            RefreshProgramStepPane();
                            ShowCustomTaskPane(true); 
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                }
            }
        }

		/// <summary>
		/// Makes the pane visible before selecting so the chosen step can be seen. PaneHelper is
		/// used without a null check, so this expects a registered pane. Failures are traced and
		/// then rethrown to the caller.
		/// </summary>
		public void SelectProgramStep(string id)
		{
            try
            {
                m_AddinCommands.ShowHideActionPane(PANETITLE, true);
                ((IProgramStepPaneHelper)PaneHelper).SelectProgramStep(id);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
		}

		/// <summary>
		/// The flag is inverted: true hides the pane and false shows it.
		/// </summary>
		public void EnableDisableProgramStepPane(bool isDisableProgramStepPane)
		{
            try
            {
                m_AddinCommands.ShowHideActionPane(PANETITLE, ! isDisableProgramStepPane);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
		}

        /// <summary>
        /// Uses PaneHelper without a null check, so like SelectProgramStep it expects registration
        /// to have succeeded.
        /// </summary>
        public XmlNode GetProgramStepSettings()
        {
            return ((IProgramStepPaneHelper)PaneHelper).GetProgramStepSettings();
        }

        /// <summary>
        /// When no pane helper exists, the settings are silently ignored.
        /// </summary>
        public void SetProgramStepPaneSettings(XmlNode columnSettingNode)
        {
            if(PaneHelper != null)
                ((IProgramStepPaneHelper)PaneHelper).SetProgramStepPaneSettings(columnSettingNode);            
        }

        public void RefreshProgramStepPane()
        {
           
            if(PaneHelper != null)
                ((IProgramStepPaneHelper)PaneHelper).RefreshProgramStepPane();
        }

        #region Associated with InfoToPaneInterface
        /// <summary>
        /// Toggles visibility rather than setting it, so two calls restore the original state; the
        /// overload below sets the state explicitly.
        /// </summary>
        public void ShowCustomTaskPane()
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    if (m_AddinCommands != null)
                    {
                        m_AddinCommands.ToggleActionPaneVisible(PANETITLE);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }
        #endregion

		
		// For task pane 
		public void ShowCustomTaskPane(bool bShowPane)
		{
            using (FunctionTimer t = new FunctionTimer(bShowPane.ToString()))
            {
                try
                {
                    // When m_AddinCommands is null the call is skipped instead of throwing.
                    if (m_AddinCommands != null)
                    {
                        m_AddinCommands.ShowHideActionPane(PANETITLE, bShowPane);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
		}

        /// <summary>
        /// Unlike the show methods, errors here are traced and swallowed rather than rethrown.
        /// </summary>
        public void ShowCustomizationNotCompleteMessage(bool isCustomizationComplete)
        {
            try
            {
                if(PaneHelper != null)
                    ((IProgramStepPaneHelper)PaneHelper).ShowCustomizationNotCompleteMessage(isCustomizationComplete);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #region programStepHelper Events

        /// <summary>
        /// Raised by the pane helper; asks the workpaper for the answer-effect information, and
        /// failures are only traced.
        /// </summary>
        void programStepHelper_OnViewAnswerEffects()
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    Globals.WorkPaperDocument.GetAnswerEffectInfoExpression();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex); 
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// The dropped items arrive as one string and are passed unchanged to the workpaper.
        /// Exceptions are rethrown, so they propagate back to whoever raised the event.
        /// </summary>
        void programStepHelper_OnDragDropItemDropped(string draggedItems)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
					            Globals.WorkPaperDocument.UpdateProgramStepPaneDataFromWorkpaper(draggedItems);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex); 
                    throw;
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Refreshes only when automatic refresh is off, and calls SuspendRefresh after the
        /// refresh. When automatic refresh is on, nothing happens.
        /// </summary>
        void programStepHelper_OnRefreshWorkpaperFromAddIns()
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    try
                    {
                        if (Globals.WorkPaperDocument.AutomaticRefresh == false)
                        {
                            Globals.WorkPaperDocument.RefreshWorkpaper(true, true);
                            Globals.WorkPaperDocument.SuspendRefresh();
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex); 
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                }
            }
        }
        #endregion

        #region Custom PSL methods
        /// <summary>
        /// Builds the pane context from the current workpaper's binder, title, instance, path and
        /// types, then picks how to present it.
        /// </summary>
        private void ProgramStepPaneController_OnCustomPSL()
        {
            try
            {
                 IInfoToCustomPSLPane infoToCustomPSLPane  = new InfoToCustomPSLPane(
                     Globals.WorkPaperDocument.BinderId,
                     Globals.WorkPaperDocument.TitleId,
					           Globals.WorkPaperDocument.WorkpaperInstanceId,
                     Globals.WorkPaperDocument.Path,
                     Globals.WorkPaperDocument.m_BinderType,
                     Globals.WorkPaperDocument.m_TitleData.Type);

                // Reads CSLAsPane under HKLM_WM, passing true as the third argument to
                // GetBoolSafely.
                if (RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "CSLAsPane", true))
                {
                    // The context built above is used only on first creation. Later requests reuse
                    // the existing pane with its original context and just show it.
                    if (m_CustomPaneController == null)
                    {
                        m_CustomPaneController = new CSLPaneController();
                        m_CustomPaneController.RegisterCSLAddIn(infoToCustomPSLPane, m_DocumentCommands);
                    }
                    m_CustomPaneController.ShowCustomTaskPane(true);

                }
                
                else
                {
                    // Otherwise a new modal host is created for each request, and ShowDialog
                    // blocks until it is closed.
                    CustomPSLHost cslhost = new CustomPSLHost(infoToCustomPSLPane);
                    cslhost.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
