/*
 * Shows a fixed-size dialog that hosts a risk pane chosen by PaneFactory from the context's title
 * ID, and passes that pane's drill-down clicks on through OnRiskDrillDown. The constructor builds
 * the controls, stores the context and then creates the pane. ShowRiskDialog later reuses the same
 * pane for each new context. Errors during construction are logged and rethrown, while errors in
 * showing or relaying are logged and dropped.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.ContentLibrary;

namespace Galdalin.KnowledgeCoach.Excel
{
    public class AddRiskDialog : Form
    {
        private IInfoToRiskPane m_InfoToRiskPane = null;
        public IRiskPaneHelper addRiskControl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlRisks;

        public AddRiskDialog(IInfoToRiskPane infoToRiskPane)
        {
            using (FunctionTimer timer = new FunctionTimer(infoToRiskPane.RiskType.ToString()))
            {
                try
                {
                    // InitializeComponent must run first because InitializeRiskUI adds the pane to
                    // pnlRisks, which is created there.
                    InitializeComponent();
                    // The context is stored before InitializeRiskUI runs, because that method
                    // reads its TitleID.
                    m_InfoToRiskPane = infoToRiskPane;
                    InitializeRiskUI();
                }
                catch (Exception m)
                {
                    GaldalinTrace.WriteException(m);
                    // Rethrowing lets the caller see that the dialog could not be built, instead
                    // of receiving a half-initialised form.
                    throw;
                }
            }
        }

        /// <summary>
        /// Intialize the Risk User Control
        /// </summary>
        private void InitializeRiskUI()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // When the factory returns null for this title ID, the panel stays empty and
                    // later calls to ShowRiskDialog do nothing.
                    addRiskControl = PaneFactory.GetRiskPaneObject(m_InfoToRiskPane.TitleID);
                    if (addRiskControl != null)
                    {
                        addRiskControl.SetContext(m_InfoToRiskPane);
                        addRiskControl.UI.Dock = DockStyle.Fill;
                        // The handler is attached once per dialog, so each drill-down in the pane
                        // is relayed once, however many times ShowRiskDialog is called.
                        addRiskControl.OnRiskNodeDrillDown += AddRiskControl_OnRiskNodeDrillDown;
                        pnlRisks.Controls.Add(addRiskControl.UI);
                    }
                }
                catch (Exception m)
                {
                    GaldalinTrace.WriteException(m);
                    throw;
                }
            }
        }

        /// <summary>
        /// Triggers when clicked on the risk drilldown child node text
        /// </summary>
        /// <param name="refreshargs">event argument with risk domain, risktype and documentid and form type</param>
        private void AddRiskControl_OnRiskNodeDrillDown(RiskEventArgs refreshargs)
        {
            try
            {
                // With no subscriber the event is dropped; an exception thrown by a subscriber is
                // logged here and does not reach the pane.
                OnRiskDrillDown?.Invoke(refreshargs);
            }
            catch (Exception m)
            {
                GaldalinTrace.WriteException(m);
            }
        }

        /// <summary>
        /// Show riskdrilldown , if already visible bring to top
        /// </summary>
        /// <param name="infoToRiskPane">risk inforamtion</param>
        public void ShowRiskDialog(IInfoToRiskPane infoToRiskPane)
        {
            using (FunctionTimer timer = new FunctionTimer(infoToRiskPane.RiskType.ToString()))
            {
                try
                {
                    // A dialog without a pane ignores the call and is never shown.
                    if (addRiskControl != null)
                    {
                        m_InfoToRiskPane = infoToRiskPane;
                        // The new context replaces the stored one before the pane is asked to add
                        // the risk.
                        addRiskControl.AddRisk(m_InfoToRiskPane);
                        // Show opens the form modeless, and BringToFront raises it if it is
                        // already open behind other windows.
                        this.Show();
                        this.BringToFront();
                    }
                }
                catch (Exception m)
                {
                    GaldalinTrace.WriteException(m);
                }
            }
        }

        //To raise the event when we need to drilldown something in the risk
        public event RiskDrillDown OnRiskDrillDown;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlRisks = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlRisks
            // 
            this.pnlRisks.BackColor = System.Drawing.SystemColors.Control;
            this.pnlRisks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRisks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRisks.Location = new System.Drawing.Point(0, 0);
            this.pnlRisks.Name = "pnlRisks";
            this.pnlRisks.Size = new System.Drawing.Size(327, 550);
            this.pnlRisks.TabIndex = 33;
            // 
            // AddRiskDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(327, 628);
            this.Controls.Add(this.pnlRisks);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRiskDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Risks";
            this.ResumeLayout(false);
        }
    }
}
