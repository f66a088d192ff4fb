/*
 * Drives the risks task pane. On success, registration hands the risk pane object to the base
 * controller, fills the host with it, subscribes three pane events and sets the context. Public
 * methods show the pane, report its visibility, and add, edit or locate risks through the pane
 * helper. The event handlers pass drill-downs, risk button state changes and refresh requests back
 * to the Word facade. Every method traces exceptions and swallows them instead of passing them to
 * the caller.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Word
{
    /// =====================================================
    /// Galdalin.KnowledgeCoach.Word
    /// =====================================================
    public partial class RiskPaneController : BasePaneController
    {
        /// <summary>
        /// Key identifying the risks pane to the add-in commands; WordDocumentCommands compares
        /// incoming pane titles with this text in upper case.
        /// </summary>
        const string PANETITLEID = "Risks";
              
        public void RegisterRisk(
            IInfoToRiskPane infoToRiskPane,
            IDocumentCommands documentCommands)
        {
            try
            {
                // Nothing else is set up when the base registration fails.
                if(RegisterAddin(
                    infoToRiskPane, 
                    documentCommands,
                    PaneFactory.GetRiskPaneObject(infoToRiskPane.TitleID),
                    PANETITLEID))
                {
                    // Docks the pane helper's UI so it fills the whole area of its host.
                    PaneHelper.UI.Dock = DockStyle.Fill;
             
                    PaneHelper.OnRiskNodeDrillDown += RiskNode_MouseDblClick;
                    PaneHelper.OnEnableDisableDeleteRiskButton += RiskControl_OnEnableDisableRiskButton;
                    PaneHelper.OnRefreshWorkpaper += RiskControl_OnRefreshWorkpaperFromAddIns;

                    // The context is set after the handlers are attached; unlike the program step
                    // pane, the pane is not shown here.
                    PaneHelper.SetContext(infoToRiskPane);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public bool IsRiskPaneVisible()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Any failure, such as missing add-in commands, is traced and reported as not
                    // visible.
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
            using (new FunctionTimer())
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

        public void AddRisk(IInfoToRiskPane infoToRiskPane)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The risk is added before the pane is shown, whereas EditRisk shows the pane
                    // first.
                    PaneHelper.AddRisk(infoToRiskPane);
                    m_AddinCommands.ShowActionPane(PANETITLEID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void EditRisk(string riskDetailXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    m_AddinCommands.ShowActionPane(PANETITLEID);
                    PaneHelper.EditRisk(riskDetailXML);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void ShowRiskPane()
        {
            using (new FunctionTimer())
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
        
        public void LocateRiskInPane(
            RiskDetail riskDetail,
            string riskId)
        {
            using (new FunctionTimer())
            {
                try
                {
                    PaneHelper.LocateRiskInPane(riskDetail, riskId);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Handles a risk node drill-down from the pane by passing its event arguments to the Word
        /// facade.
        /// </summary>
        void RiskNode_MouseDblClick(RiskEventArgs args)
        {
            using (new FunctionTimer())
            {
                try
                {
                    Word.RiskDrillDown(args);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Passes the pane's flag unchanged to the Word facade's risk button switch.
        /// </summary>
        void RiskControl_OnEnableDisableRiskButton(bool isEdit)
        {
            try
            {
                Word.EnableDisableRiskButton(isEdit);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Refreshes and then suspends refresh only when automatic refresh is off; otherwise it
        /// does nothing.
        /// </summary>
        void RiskControl_OnRefreshWorkpaperFromAddIns()
        {
            using (new FunctionTimer())
            {
                try
                {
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
        }
    }
}
