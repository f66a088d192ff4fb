/*
 * Hosts a risk pane, picked by PaneFactory from the context's TitleID, inside the designer's
 * pnlRisks panel, and passes the pane's drill-down events on to outside listeners. The constructor
 * builds the form, stores the context and creates, configures and docks the pane. ShowRiskDialog
 * later hands a new context to that same pane through AddRisk and shows the form. If the factory
 * returned no pane, showing does nothing.
 */
using System;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Excel
{
    public partial class AddRiskDialog : System.Windows.Forms.Form
    {
        public event RiskDrillDown OnRiskDrillDown;


        IInfoToRiskPane m_InfoToRiskPane;

        public  IRiskPaneHelper addRiskControl;

        /// <summary>
        /// InitializeComponent must run first because it creates pnlRisks, and m_InfoToRiskPane
        /// must be set before InitializeRiskUI reads TitleID. A null infoToRiskPane throws while
        /// building the timer label, which is outside the try block, so that error is not traced.
        /// </summary>
        public AddRiskDialog(IInfoToRiskPane infoToRiskPane)
        {
            using (FunctionTimer ft1 = new FunctionTimer(infoToRiskPane.RiskType.ToString()))
            {
                try
                {
                    InitializeComponent();
                    m_InfoToRiskPane = infoToRiskPane;
                    InitializeRiskUI();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }


        private void InitializeRiskUI()
        {
            using (FunctionTimer ft1 = new FunctionTimer())
            {
                try
                {
                    // A null result leaves the panel empty and addRiskControl null, which makes
                    // ShowRiskDialog do nothing.
                    addRiskControl = PaneFactory.GetRiskPaneObject(m_InfoToRiskPane.TitleID);
                    if (addRiskControl != null)
                    {
                        addRiskControl.SetContext(m_InfoToRiskPane);
                        addRiskControl.UI.Dock = DockStyle.Fill;
                        addRiskControl.OnRiskNodeDrillDown += new RiskNodeDrillDown(addRiskControl_OnRiskNodeDrillDown);
                        pnlRisks.Controls.Add(addRiskControl.UI);
                    }

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        void addRiskControl_OnRiskNodeDrillDown(RiskEventArgs refreshargs)
        {
            try
            {
                // With no subscriber the event is dropped. Exceptions thrown by a handler are
                // traced and swallowed, so they do not reach the pane that raised the event.
                if(OnRiskDrillDown != null)
                OnRiskDrillDown(refreshargs);
            }
            catch (Exception e)
            {
               GaldalinTrace.WriteException(e);
            }
        }


        /// <summary>
        /// The new context replaces the stored one and goes only to AddRisk; SetContext is not
        /// called again. Unlike the constructor, errors here are traced and not rethrown.
        /// </summary>
        public  void ShowRiskDialog(IInfoToRiskPane infoToRiskPane)
        {
            using (FunctionTimer ft1 = new FunctionTimer(infoToRiskPane.RiskType.ToString()))
            {
                try
                {
                    if (addRiskControl != null)
                    {

                        m_InfoToRiskPane = infoToRiskPane;
                        addRiskControl.AddRisk(m_InfoToRiskPane);

                        this.Show();
                        this.BringToFront();

                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }
    }
}
