/*
 * Connects the tips task pane to the Word workpaper. RegisterTip registers the pane under
 * PANETITLEID without subscribing events or setting a context. Later calls show the pane through
 * m_AddinCommands or refresh it through PaneHelper cast to ITipPaneHelper, skipping the helper
 * when it is null. The refresh methods rethrow after tracing, while the show and visibility
 * methods only trace.
 */
namespace Galdalin.KnowledgeCoach.Word
{
    using System;
    using System.Windows;
    using Galdalin.KnowledgeCoach.ContentLibrary;
    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.KnowledgeCoach.TipControl;
    using Galdalin.KnowledgeCoach.Word.PaneController;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.CommonLibrary;
    using System.Windows.Controls;
    using Microsoft.Office.Interop.Word;
    using System.Windows.Interop;
    using Window = System.Windows.Window;


    public class TipPaneController : BasePaneController
    {
        #region Constants
        private const string PANETITLEID = "Tips";
        #endregion

		#region Methods externally accessable
		/// <summary>
		/// Has no try block, so any exception from registration reaches the caller, and the success
		/// result of RegisterAddin is not used.
		/// </summary>
		public void RegisterTip(IInfoToTipPane infoToTipPane, IDocumentCommands documentCommands)
		{
            RegisterAddin(infoToTipPane, documentCommands,
                          PaneFactory.GetTipPaneObject(infoToTipPane.TitleID), PANETITLEID);
		}

		/// <summary>
		/// The pane is shown even when PaneHelper is null; only the refresh is skipped.
		/// </summary>
		public void RefreshTips()
		{
            try
            {
                m_AddinCommands.ShowActionPane(PANETITLEID);
                if (this.PaneHelper != null)
                {
                    ((ITipPaneHelper) this.PaneHelper).RefreshTipsWhenNotBusy();
                }
            }
            catch (Exception ex)
            {
                
                GaldalinTrace.WriteException(ex);
                throw;
            }
		}

		/// <summary>
		/// Stores the new refresh info in the helper before refreshing, so the refresh that follows
		/// uses it. Without a helper the info is dropped, but the pane is still shown.
		/// </summary>
		public void RefreshTips(IInfoToTipPane refreshInfo)
		{
            try
            {
                if (this.PaneHelper != null)
                {
                    ((ITipPaneHelper) this.PaneHelper).SetRefreshInfo(refreshInfo);
                }
                RefreshTips();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
		}

        /// <summary>
        /// Always shows the pane; use the overload that takes a flag to hide it.
        /// </summary>
        public void ShowHideTipsPane()
        {
            try
            {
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
                return m_AddinCommands.IsPanevisible(PANETITLEID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
		#endregion

        #region Associated with InfoToPaneInterface
        /// <summary>
        /// Calls the helper's plain RefreshTips rather than the variant used by RefreshTips above,
        /// and does not show the pane.
        /// </summary>
        public void ShowTipActionPane()
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    if (this.PaneHelper != null)
                    {
                        ((ITipPaneHelper) this.PaneHelper).RefreshTips();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #endregion
    }
}
