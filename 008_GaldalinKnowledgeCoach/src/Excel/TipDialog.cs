/*
 * Modeless window that hosts the tip pane for a title. The constructor asks PaneFactory for a pane
 * matching the title id in the supplied context, docks its UI to fill the form and hands it that
 * context. ShowTipDialog later refreshes the tips and shows the window, but only if such a pane
 * was obtained.
 */
using System;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Services;
using System.Windows;

namespace Galdalin.KnowledgeCoach.Excel
{
    public partial class TipDialog : System.Windows.Forms.Form
    {
        #region Properties
        public ITipPaneHelper m_TipPaneHelper;
        public TipCategory m_TipCategory = TipCategory.None;
        public IInfoToTipPane m_InfoToTipPane;
        #endregion

        public TipDialog(IInfoToTipPane infoForTipPane)
        {
            // The FunctionTimer scope is disposed when the constructor body exits, including on
            // exception.
            using (new FunctionTimer())
            {
                try
                {
                    InitializeComponent();
                    SetControlText();
                    //save the tipsData so that it can use later.
                    m_InfoToTipPane = infoForTipPane;
                    // The context must be stored first because CreateTipControl reads
                    // m_InfoToTipPane.
                    CreateTipControl();
                }
                catch (Exception localException)
                {
                    GaldalinTrace.WriteException(localException);
                    // Constructor failures are traced and rethrown, unlike those in ShowTipDialog
                    // and CreateTipControl, which are traced and swallowed.
                    throw;
                }
            }
        }

        private void SetControlText()
        {
            this.Text = ResourceHelper.GetString("Cntl_Tips_Caption");
        }

        public void ShowTipDialog()
        {
            using (new FunctionTimer())
            {
                try
                {

                    // With no pane, the call does nothing and the window stays hidden.
                    if( m_TipPaneHelper != null )
                    {
                        // Tips are refreshed before the window appears, so the pane is updated
                        // before it becomes visible.
                        m_TipPaneHelper.RefreshTips();
                        base.Show();
                        this.BringToFront();
                    }

                }
                catch(Exception localException)
                {
                    GaldalinTrace.WriteException(localException);
                }
            }
        }

        private void TipDialog_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This function will create the tip pane for the title
        /// of the current context and dock it in the dialog.
        /// </summary>
        private void CreateTipControl()
        {
            try
            {
                if (m_InfoToTipPane != null)
                {
                    // A null result leaves the dialog empty, and ShowTipDialog will then not show
                    // it.
                    this.m_TipPaneHelper = PaneFactory.GetTipPaneObject(m_InfoToTipPane.TitleID);
                    if (this.m_TipPaneHelper != null)
                    {
                        this.Controls.Add(this.m_TipPaneHelper.UI);
                        this.m_TipPaneHelper.UI.Dock = DockStyle.Fill;
                        this.m_TipPaneHelper.UI.Visible = true;
                        this.m_TipPaneHelper.SetContext(this.m_InfoToTipPane);
                    }
                }
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }
    }
}
