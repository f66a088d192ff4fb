/*
 * Connects the risks task pane to the Word workpaper. RegisterRisk creates the pane through the
 * base registration under PANETITLEID, docks its UI to fill, subscribes three helper events and
 * sets its context. The other public methods then show, hide, query or drive the pane through
 * m_AddinCommands and PaneHelper cast to IRiskPaneHelper, so they assume registration succeeded.
 * Helper events are forwarded to Globals.WorkPaperDocument. Every public method traces exceptions
 * without rethrowing, so a failed call returns normally and a failed visibility check reports
 * false.
 */
namespace Galdalin.KnowledgeCoach.Word
{
    using System;
    using System.Windows.Forms;

    using Galdalin.KnowledgeCoach.AddInHelpers;
    using Galdalin.KnowledgeCoach.ContentLibrary;
    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.KnowledgeCoach.RiskControl;

    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.CommonLibrary;

	public class RiskPaneController : BasePaneController
    {
        #region Constants
        /// <summary>
        /// Pane key used for registration and every visibility call, so all of them address the
        /// same pane.
        /// </summary>
        private const string PANETITLEID = "Risks";
        #endregion

        /// <summary>
        /// Has no setting or licence gate and does not show the pane; it appears only through a
        /// later show call.
        /// </summary>
        public void RegisterRisk(IInfoToRiskPane infoToRiskPane, IDocumentCommands documentCommands)
        {
            try
            {
                if (RegisterAddin(infoToRiskPane, documentCommands,
                                  PaneFactory.GetRiskPaneObject(infoToRiskPane.TitleID), PANETITLEID))
                {
                    ((IRiskPaneHelper)this.PaneHelper).UI.Dock = DockStyle.Fill;
                    ((IRiskPaneHelper)this.PaneHelper).OnRiskNodeDrillDown += RiskNode_MouseDblClick;
                    ((IRiskPaneHelper)this.PaneHelper).OnEnableDisableDeleteRiskButton += RiskControl_OnEnableDisableRiskButton;
                    ((IRiskPaneHelper)this.PaneHelper).OnRefreshWorkpaper += RiskControl_OnRefreshWorkpaperFromAddIns;
                    ((IRiskPaneHelper)this.PaneHelper).SetContext(infoToRiskPane);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
		/// <summary>
		/// Returns false both when the pane is hidden and when the check throws, so callers cannot
		/// tell the two apart.
		/// </summary>
		public bool IsRiskPaneVisible()
		{
            using (FunctionTimer t = new FunctionTimer())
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
		}

        public void ShowHideRiskPane(bool bVisible)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    m_AddinCommands.ShowHideActionPane(PANETITLEID, bVisible);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

		/// <summary>
		/// Adds the risk before showing the pane, so if AddRisk throws the pane is not shown.
		/// </summary>
		public void AddRisk(IInfoToRiskPane infoToRiskPane)
		{
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    ((IRiskPaneHelper)this.PaneHelper).AddRisk(infoToRiskPane);
                    m_AddinCommands.ShowActionPane(PANETITLEID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
		}

        /// <summary>
        /// Shows the pane first, the opposite order to AddRisk, so a failure inside EditRisk still
        /// leaves the pane visible.
        /// </summary>
        public void EditRisk(string riskDetailXML)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    m_AddinCommands.ShowActionPane(PANETITLEID);
                    ((IRiskPaneHelper)this.PaneHelper).EditRisk(riskDetailXML);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #region Associated with InfoToPaneInterface
        public void ShowRiskPane()
        {
            using (FunctionTimer t = new FunctionTimer())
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
        }

		/// <summary>
		/// Does not show the pane, so locating a risk in a hidden pane leaves it hidden unless the
		/// caller shows it.
		/// </summary>
		public void LocateRiskInPane(RiskDetail riskDetail, string riskId)
		{
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    ((IRiskPaneHelper)this.PaneHelper).LocateRiskInPane(riskDetail, riskId);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
		}
        #endregion

		
        #region Riskcontrol events

        /// <summary>
        /// Drill-down arguments from a double-click in the pane go to the workpaper unchanged.
        /// </summary>
        void RiskNode_MouseDblClick(RiskEventArgs args)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    Globals.WorkPaperDocument.RiskDrillDown(args);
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
        /// The flag raised by the helper is passed straight on to the workpaper's risk button
        /// state.
        /// </summary>
        void RiskControl_OnEnableDisableRiskButton(bool isEdit)
        {
            try
            {
                Globals.WorkPaperDocument.EnableDisableRiskButton(isEdit);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Follows the same rule as the program-step pane: refresh only when automatic refresh is
        /// off, then suspend refresh; when it is on, nothing happens.
        /// </summary>
        void RiskControl_OnRefreshWorkpaperFromAddIns()
        {
            using (FunctionTimer t = new FunctionTimer())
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
        }
        #endregion
     }
   }
