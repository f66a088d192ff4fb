/*
 * Hosts a tip pane, picked by PaneFactory from the context's TitleID, which fills a form whose
 * caption comes from a resource string. The constructor builds the form, sets the caption, stores
 * the context and creates the pane. ShowTipDialog refreshes that pane's tips each time before
 * showing the form.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.CommonControls;
using Galdalin.CommonLibrary.Tracing;
namespace Galdalin.KnowledgeCoach.Excel
{
    public  partial class TipDialog : System.Windows.Forms.Form
    {
        public ITipPaneHelper m_TipPaneHelper;
        public IInfoToTipPane m_InfoToTipPane;
        public TipCategory m_TipCategory = TipCategory.unknown;
        
        /// <summary>
        /// Errors from InitializeComponent or SetControlText are traced and rethrown.
        /// CreateTipControl catches its own errors, so a pane that fails to build leaves the dialog
        /// without a pane rather than failing construction.
        /// </summary>
        public TipDialog(IInfoToTipPane infoForTipPane)
        {
            using (FunctionTimer ft1 = new FunctionTimer())
            {
                try
                {
                    InitializeComponent();
                    SetControlText();
                    m_InfoToTipPane = infoForTipPane;
                    CreateTipControl();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private void  SetControlText()
        {
              this.Text = ResourceHelper.GetString("Cntl_Tips_Caption");
        }


        public void ShowTipDialog()
        {
            using (FunctionTimer ft1 = new FunctionTimer())
            {
                try
                {
                    // When no pane was created, the form is never shown. Errors are traced, not
                    // rethrown.
                    if (m_TipPaneHelper != null)
                    {

                        m_TipPaneHelper.RefreshTips();
                        this.Show();
                        this.BringToFront();

                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void TipDialog_Load(object sender, EventArgs e)
        {

        }

        private void CreateTipControl()
        {
            try
            {
                // A null context skips pane creation and leaves m_TipPaneHelper null.
                if (m_InfoToTipPane != null)
                {

                    m_TipPaneHelper = PaneFactory.GetTipPaneObject(m_InfoToTipPane.TitleID);
                    if (m_TipPaneHelper != null)
                    {
                        // The pane's UI is added and docked before SetContext runs, so the context
                        // is applied to a control already placed in the form.
                        this.Controls.Add(m_TipPaneHelper.UI);
                        m_TipPaneHelper.UI.Dock = DockStyle.Fill;

                        m_TipPaneHelper.UI.Visible = true;
                        m_TipPaneHelper.SetContext(m_InfoToTipPane);

                    }

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
