/*
 * Opens a dialog that hosts a custom PSL pane created by PaneFactory from the context's title ID.
 * The constructor builds the empty form, stores the context and then creates the pane. If the
 * context is null, the factory returns null or creation throws, the exception is logged and the
 * form stays empty, so the caller still receives a usable window.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Windows;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Word.UI.CustomForms
{
    public class CustomPSLHost : Form
    {
        public IInfoToCustomPSLPane m_InfoCustomPSL;
        public ICustomPSLPaneHelper m_CustomPanePSLHelper;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the CustomPSLHost class.
        /// </summary>
        /// <param name="infoForPane">Pane data information</param>
        public CustomPSLHost(IInfoToCustomPSLPane infoForPane)
        {
            this.InitializeComponent();
            this.m_InfoCustomPSL = infoForPane;
            // This runs after the field is set, because CreateCustomPSLControl reads
            // m_InfoCustomPSL.
            this.CreateCustomPSLControl();
        }

        /// <summary>
        /// The handler is wired up in InitializeComponent but does no work.
        /// </summary>
        private void CustomPSLHost_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Software Solution service object initialized and added to user control Form.
        /// </summary>
        private void CreateCustomPSLControl()
        {
            try
            {
                if (this.m_InfoCustomPSL != null)
                {
                    this.m_CustomPanePSLHelper = PaneFactory.GetCustomPSLPaneObject(this.m_InfoCustomPSL.TitleID);
                    if (this.m_CustomPanePSLHelper != null)
                    {
                        // The helper is reached through IPaneHelper to get its UI control. That
                        // control is added, docked to fill the form and made visible before
                        // SetContext runs, so the pane receives its context only after it is
                        // already placed on the form.
                        this.Controls.Add(((IPaneHelper)this.m_CustomPanePSLHelper).UI);
                        ((IPaneHelper)this.m_CustomPanePSLHelper).UI.Dock = DockStyle.Fill;
                        ((IPaneHelper)this.m_CustomPanePSLHelper).UI.Visible = true;
                        this.m_CustomPanePSLHelper.SetContext(this.m_InfoCustomPSL);
                    }
                }
            }
            catch (Exception m)
            {
                GaldalinTrace.WriteException(m);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 437);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimizeBox = false;
            this.Name = "CustomPSLHost";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Library of Supplementary Steps";
            this.Load += new System.EventHandler(this.CustomPSLHost_Load);
            this.ResumeLayout(false);
        }
    }
}
