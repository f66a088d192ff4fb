/*
 * Connects the program step pane to the Word workpaper. Registration happens only when Word allows
 * the pane and the licence permits program step suggestions. It hands the pane object to the base
 * controller, subscribes four pane events, then loads and shows the pane. The pane events call
 * back into the Word facade to show answer effects, apply dropped items, refresh the workpaper or
 * open the custom step list. The public methods let the host select steps, show or hide the pane,
 * and read or write column settings. The document commands kept at registration are reused later
 * if the custom step list is opened as its own pane.
 */
using System;
using System.Xml;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word.PaneController;
using Galdalin.KnowledgeCoach.Word.UI.CustomForms;

namespace Galdalin.KnowledgeCoach.Word
{
    /// =====================================================
    /// Galdalin.KnowledgeCoach.Word
    /// =====================================================
    public partial class ProgramStepPaneController : BasePaneController
    {
        /// <summary>
        /// Key passed to the add-in commands to name this pane when showing, hiding or toggling it.
        /// </summary>
        internal const string PANETITLE = "ProgramStep";
        /// <summary>
        /// Created on the first custom step list request when the registry setting asks for a pane,
        /// then reused so its registration runs only once.
        /// </summary>
        internal Galdalin.KnowledgeCoach.Word.PaneController.CSLPaneController m_CustomPaneController;
        /// <summary>
        /// Stored at registration so that the custom step list pane can later be registered with
        /// the same document commands.
        /// </summary>
        internal IDocumentCommands m_DocumentCommands;

        public void RegisterProgramStepAddin(IInfoToProgramStepPane infotoProgramStepPane, IDocumentCommands documentCommands)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Both conditions must hold; otherwise nothing is registered and no events are
                    // subscribed.
                    if (Word.IsShowProgramStepPane()
                        && Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AllowProgramStepSuggestions))
                    {
                        m_DocumentCommands = documentCommands;
                        // Handlers, context, refresh and display follow only when the base
                        // registration reports success.
                        if (RegisterAddin(
                            infotoProgramStepPane,
                            documentCommands,
                            PaneFactory.GetProgramStepPaneObject(infotoProgramStepPane.TitleID),
                            PANETITLE))
                        {
                            PaneHelper.OnViewAnswerEffects += programStepHelper_OnViewAnswerEffects;
                            PaneHelper.OnDragDropItemDropped += programStepHelper_OnDragDropItemDropped;
                            PaneHelper.OnRefreshWorkpaper += programStepHelper_OnRefreshWorkpaperFromAddIns;
                            PaneHelper.OnCustomPSL += ProgramStepPaneController_OnCustomPSL;
                            // The context is set before the refresh runs, and the pane is shown
                            // only after both.
                            PaneHelper.SetContext(infotoProgramStepPane);
                            RefreshProgramStepPane();
                            ShowCustomTaskPane(true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are traced and swallowed, so the caller is not told when the pane
                    // was left unregistered.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void SelectProgramStep(string id)
        {
            try
            {
                // The pane is made visible before the step is selected in it; errors are traced
                // and rethrown.
                m_AddinCommands.ShowHideActionPane(PANETITLE, true);
                PaneHelper.SelectProgramStep(id);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public void EnableDisableProgramStepPane(bool isDisableProgramStepPane)
        {
            try
            {
                // The flag is inverted: true hides the pane and false shows it.
                m_AddinCommands.ShowHideActionPane(PANETITLE, !isDisableProgramStepPane);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public XmlNode GetProgramStepSettings()
        {
            return PaneHelper.GetProgramStepSettings();
        }

        public void SetProgramStepPaneSettings(XmlNode columnSettingNode)
        {
            if (PaneHelper != null)
            {
                // after workpaper is saved and closed when this application is set free from the COMAddin
                PaneHelper.SetProgramStepPaneSettings(columnSettingNode);
            }
        }

        public void RefreshProgramStepPane()
        {
            if (PaneHelper != null)
            {
                // after workpaper is saved and closed when this application is set free from the COMAddin
                PaneHelper.RefreshProgramStepPane();
            }
        }

        public void ShowCustomTaskPane()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (m_AddinCommands != null)
                    {
                        // Flips the pane between shown and hidden; nothing happens when the add-in
                        // commands are not set.
                        m_AddinCommands.ToggleActionPaneVisible(PANETITLE);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        public void ShowCustomTaskPane(bool bShowPane)
        {
            // The requested state is handed to FunctionTimer as text, e.g. false becomes "False".
            using (new FunctionTimer(Convert.ToString(bShowPane)))
            {
                try
                {
                    if (m_AddinCommands != null)
                    {
                        // Sets the visibility explicitly, unlike the overload without arguments,
                        // which toggles it.
                        m_AddinCommands.ShowHideActionPane(PANETITLE, bShowPane);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        public void ShowCustomizationNotCompleteMessage(bool isCustomizationComplete)
        {
            try
            {
                // Skipped when no pane helper exists; errors are traced and not rethrown.
                if (PaneHelper != null)
                {
                    PaneHelper.ShowCustomizationNotCompleteMessage(isCustomizationComplete);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Handles the pane's view-answer-effects request by asking the Word facade for the answer
        /// effect expression; errors are only traced.
        /// </summary>
        void programStepHelper_OnViewAnswerEffects()
        {
            using (new FunctionTimer())
            {
                try
                {
                    Word.GetAnswerEffectInfoExpression();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Passes the dropped item text to the Word facade to update pane data from the workpaper;
        /// unlike the other handlers, errors are rethrown to the code that raised the event.
        /// </summary>
        void programStepHelper_OnDragDropItemDropped(string draggedItems)
        {
            using (new FunctionTimer())
            {
                try
                {
                    Word.UpdateProgramStepPaneDataFromWorkpaper(draggedItems);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        void programStepHelper_OnRefreshWorkpaperFromAddIns()
        {
            using (new FunctionTimer())
            {
                try
                {
                    try
                    {
                        // When automatic refresh is on, this handler does nothing.
                        if (!Word.AutomaticRefresh)
                        {
                            Word.RefreshWorkpaper(true, true);

                            // If the workpaper does not refresh automatically, suspend the refresh to
                            // avoid a duplicate refresh
                            Word.SuspendRefresh();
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
            }
        }
        /// <summary>
        /// Opens the custom step list, built from the current binder, title, workpaper instance,
        /// document path, binder type and title type.
        /// </summary>
        void ProgramStepPaneController_OnCustomPSL()
        {
            try
            {
                IInfoToCustomPSLPane infoToCustomPSLPane = new InfoToCustomPSLPane(
                    Word.BinderId,
                    Word.TitleId,
                    Word.WorkpaperInstanceId,
                    Word.WorkPaperDocument.Path,
                    Word.m_BinderType,
                    Word.m_TitleData.Type);
                // The CSLAsPane value under the HKLM_WM key, with true given as the fallback,
                // chooses a task pane over a modal dialog.
                if (RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "CSLAsPane", true))
                {
                    // Registered only on first use; later requests just show the existing pane.
                    if (m_CustomPaneController == null)
                    {
                        m_CustomPaneController = new CSLPaneController();
                        m_CustomPaneController.RegisterCSLAddIn(infoToCustomPSLPane, m_DocumentCommands);
                    }
                    m_CustomPaneController.ShowCustomTaskPane(true);
                }
                else
                {
                    // A new dialog is built on each request and shown modally, so this call blocks
                    // until it is closed.
                    CustomPSLHost customPSLHost = new CustomPSLHost(infoToCustomPSLPane);
                    customPSLHost.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
