/*
 * Controls the tips task pane. Registration hands the tip pane object to the base controller.
 * Later calls show the pane and ask the pane helper, as an ITipPaneHelper, to reload its tips.
 * RefreshTips and ShowTipActionPane rethrow errors after tracing them, while ShowHideTipsPane and
 * IsTipsPaneVisible only trace them.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Word
{
    /// =====================================================
    /// Galdalin.KnowledgeCoach.Word.PaneController.TipPaneController.cs
    /// =====================================================
    public partial class TipPaneController : BasePaneController
    {
        const string PANETITLEID = "Tips";
        
        /// <summary>
        /// Has no error handling and ignores whether registration succeeded, so exceptions reach
        /// the caller.
        /// </summary>
        public void RegisterTip(IInfoToTipPane infoToTipPane, IDocumentCommands documentCommands)
        {
            RegisterAddin(
                infoToTipPane,
                documentCommands,
                PaneFactory.GetTipPaneObject(infoToTipPane.TitleID),
                PANETITLEID);
        }

        public void RefreshTips()
        {
            try
            {
                // The pane is shown first, then the helper reloads its tips through
                // RefreshTipsWhenNotBusy.
                m_AddinCommands.ShowActionPane(PANETITLEID);

                if (PaneHelper != null)
                {
                    (PaneHelper as ITipPaneHelper).RefreshTipsWhenNotBusy();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public void RefreshTips(IInfoToTipPane refreshInfo)
        {
            try
            {
                // The new refresh info is stored only when the helper is a tip helper, but the
                // refresh below runs either way.
                if (PaneHelper as ITipPaneHelper != null)
                {
                    PaneHelper.SetRefreshInfo(refreshInfo);
                }

                RefreshTips();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public void ShowHideTipsPane()
        {
            try
            {
                // This overload only ever shows the pane; the bool overload can also hide it.
                m_AddinCommands.ShowActionPane(PANETITLEID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void ShowHideTipsPane(bool bShowPane)
        {
            try
            {
                m_AddinCommands.ShowHideActionPane(PANETITLEID, bShowPane);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public bool IsTipsPaneVisible()
        {
            try
            {
                // Returns false when the check fails.
                return m_AddinCommands.IsPanevisible(PANETITLEID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public void ShowTipActionPane()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Refreshes tips directly, without first showing the pane as RefreshTips does.
                    if (PaneHelper as ITipPaneHelper != null)
                    {
                        (PaneHelper as ITipPaneHelper).RefreshTips();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
