/*
 * Hosts the TB conversion wizard form, which creates its five pages in a fixed order and runs the
 * conversion on a BackgroundWorker. On Load it creates a TBConvertMgr and the pages; it keeps the
 * binder-selection page because Finish reads its result grid. Finish locks the buttons and shows
 * the progress strip, then passes ConvertManager.ConvertTBs and that grid to the worker. The
 * worker reports progress, first a total and then one step per item, and the form closes once the
 * worker completes. Pages call LoadDataForRtfCtrl to fill rich text boxes from a two-step resource
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using SMS.Windows.Forms;
using Galdalin.Wizard.Lib;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Wrappers;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Commands;
using Galdalin.CommonLibrary.Configuration.Access;

namespace Galdalin.TB.Conversion.Wizard
{ 
    public class TBConversionWizard : GaldalinWizardForm
    {
        /// <summary>
        /// Kept in a field because buttonFinish_click needs its ResultDataGrid. It is null until
        /// wizard_Load runs.
        /// </summary>
        TBConversionBinderSelectionPage binderSelectionPage;

        /// <summary>
        /// Starts as a resource string set in the constructor, before InitializeComponent, so it
        /// holds even if designer setup throws.
        /// </summary>
        private string fileroomName;
        public string SelectedFileroom
        {
            get
            {
                return this.fileroomName;
            }
            set
            {
                this.fileroomName = value;
            }
        }


        /// <summary>
        /// Created in wizard_Load, so ConvertManager returns null before the form has loaded.
        /// </summary>
        private TBConvertMgr convertManager;
        public TBConvertMgr ConvertManager
        {
            get
            {
                return this.convertManager;
            }
        }

        private String loginname;
        public String LoginName
        {
            get
            {
                return this.loginname;
            }
            set
            {
                this.loginname = value;
            }
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        /// <summary>
        /// Public so code outside the form can reach the worker. Its handlers are attached in
        /// InitializeComponent.
        /// </summary>
        public System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;

        public TBConversionWizard()
        {
            this.fileroomName = TB.Conversion.Wizard.Properties.Resources.ResourceManager.GetString("STR_WIZARD_FORM_LFR");
            this.loginname = String.Empty;

            try
            {
                InitializeComponent();
                base.BannerImage = global::Galdalin.TB.Conversion.Wizard.Properties.Resources.melrilix_blur;
                this.Text = TB.Conversion.Wizard.Properties.Resources.ResourceManager.GetString("STR_CAPTION");
                this.Icon = global::Galdalin.TB.Conversion.Wizard.Properties.Resources.tb_conversion;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
                   
        /// <summary>
        /// The order of the array is the page order: welcome, backup confirmation, login, binder
        /// selection, summary. The welcome page reads Parent in its own Load, so each page must
        /// have this form as parent.
        /// </summary>
        private void wizard_Load(object sender, EventArgs e)
        {
            try
            {
                this.convertManager = new TBConvertMgr();
                binderSelectionPage = new TBConversionBinderSelectionPage();

                Control[] objControls = new Control[]
                {
                    new TBConversionWelcomePage(),
                    new TBConversionDataBackupConfirmPage(),
                    new TBConversionLoginPage(),
                    binderSelectionPage,
                    new TBConversionSummaryPage()
                 };
                this.Controls.AddRange(objControls);

                objControls[0].Parent = this;
                objControls[1].Parent = this;
                objControls[2].Parent = this;
                objControls[3].Parent = this;
                objControls[4].Parent = this;

                m_finishButton.AutoSize = true;
            }
            catch (Exception ex)
            {
                String str = ex.Message;
            }
        }

        private void buttonCancel_click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void buttonNext_click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void buttonBack_click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void buttonFinish_click(object sender, EventArgs e)
        {
            try
            {
                // A second RunWorkerAsync on a busy BackgroundWorker throws
                // InvalidOperationException, so repeated Finish clicks during a run are ignored.
                if (!this.backgroundWorker1.IsBusy)
                {
                    this.toolStrip1.Visible = true;
                    
                    this.UseWaitCursor = true;
                    // Only Close stays available, and Cancel is disabled, so the user cannot leave
                    // pages mid-conversion. RunWorkerCompleted closes the form afterwards.
                    this.SetWizardButtons(SMS.Windows.Forms.WizardButton.Close);
                    m_cancelButton.Enabled = false;

                    BackWorkerArguments argsForBackgroundThread = new BackWorkerArguments();
                    // The delegate runs on the worker thread with the result grid and the worker.
                    // It drives the progress bar through ReportProgress.
                    argsForBackgroundThread.BackGroundProcess = ConvertManager.ConvertTBs;
                    argsForBackgroundThread.ResultsDataGrid = binderSelectionPage.ResultDataGrid;

                    backgroundWorker1.RunWorkerAsync(argsForBackgroundThread);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns false, with nothing traced, if AddRange throws.
        /// </summary>
        protected bool AddPages(Control[] objPages)
        {
            bool retVal = true;

            try
            {
                this.Controls.AddRange(objPages);
            }
            catch(Exception ex)
            {
                retVal = false;
                string st = ex.Message;
            }

            return retVal;
        }

        /// <summary>
        /// strResourceNameId names a string resource whose value is itself the name of a second
        /// resource holding the RTF text. For example, "STR_RTF_WELCOME" gives a name, and that
        /// name gives the RTF string. If either lookup yields null, the code below throws; the
        /// catch traces it and the control keeps its old content.
        /// </summary>
        public void LoadDataForRtfCtrl(ref RichTextBox rtfCtrl, String strResourceNameId)
        {
            try
            {

                string rtfGenericFileTextResource = TB.Conversion.Wizard.Properties.Resources.ResourceManager.GetString(strResourceNameId);
                string rtfGenericFileTextContents = global::Galdalin.TB.Conversion.Wizard.Properties.Resources.ResourceManager.GetObject(rtfGenericFileTextResource) as string;

                int iLength = rtfGenericFileTextContents.Length;
                byte[] byteArray = new byte[iLength];
                // Each char is cast to one byte, keeping only its low 8 bits. For example, '{'
                // (123) becomes 123. This turns the RTF string into the byte stream LoadFile
                // reads.
                for (int i = 0; i < iLength; i++)
                {
                    byteArray[i] = (byte)rtfGenericFileTextContents[i];
                }
                MemoryStream memoryStream = new MemoryStream(byteArray);
                rtfCtrl.LoadFile(memoryStream, RichTextBoxStreamType.RichText);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same lookup as the overload above, but it first substitutes values into the RTF text.
        /// Each key's text is replaced by its value's ToString(). For example, a key "%N%" with
        /// value 3 turns "%N% binders" into "3 binders". Keys are replaced in enumeration order, so
        /// a value that contains another key may itself be replaced later.
        /// </summary>
        public void LoadDataForRtfCtrl(ref RichTextBox rtfCtrl, String strResourceNameId, GaldalinDictionary valuesToChange)
        {
            try
            {
                String outPath = string.Empty;

                string rtfGenericFileTextResource = TB.Conversion.Wizard.Properties.Resources.ResourceManager.GetString(strResourceNameId);
                string rtfGenericFileTextContents = global::Galdalin.TB.Conversion.Wizard.Properties.Resources.ResourceManager.GetObject(rtfGenericFileTextResource) as string;

                if (valuesToChange != null)
                {
                    foreach(object key in valuesToChange.Keys)
                    {
                        rtfGenericFileTextContents = rtfGenericFileTextContents.Replace(key.ToString(), valuesToChange[key.ToString()].ToString());
                    }
                }
                int iLength = rtfGenericFileTextContents.Length;
                byte[] byteArray = new byte[iLength];
                for (int i = 0; i < iLength; i++)
                {
                    byteArray[i] = (byte)rtfGenericFileTextContents[i];
                }
                MemoryStream memoryStream = new MemoryStream(byteArray);
                rtfCtrl.LoadFile(memoryStream, RichTextBoxStreamType.RichText);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread. Result is OK if the conversion delegate returns and Abort if
        /// it throws. Either result is set only when nothing has set Result already. A missing or
        /// wrong argument type makes taskArgs null, the call throws, and the result is Abort.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            using (FunctionTimer _timer = new FunctionTimer())
            {
                try
                {
                    BackgroundWorker worker = sender as BackgroundWorker;
                    BackWorkerArguments taskArgs = e.Argument as BackWorkerArguments;
                    taskArgs.BackGroundProcess(taskArgs.ResultsDataGrid, worker);

                    if (e.Result == null)
                    {
                        e.Result = DialogResult.None;
                        e.Result = DialogResult.OK;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    if (e.Result == null)
                    {
                        e.Result = DialogResult.None;
                        e.Result = DialogResult.Abort;
                    }
                }
            }
        }

        /// <summary>
        /// Reporting -1 with an int UserState sets the bar's maximum. Every later positive report
        /// adds exactly one step whatever its percentage and shows UserState as text. For example,
        /// -1 with 20, then 20 positive reports, fills the bar. Zero and other negative values are
        /// ignored.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage > 0)
                {
                    this.toolStripProgressBar1.Increment(1);
                    this.toolStripLabel1.Text = e.UserState.ToString();
                }
                else if (e.ProgressPercentage == -1)
                {
                    this.toolStripProgressBar1.Maximum = (int)e.UserState;
                    this.toolStripLabel1.Text = "Processing...";
                }
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Raised on the UI thread after DoWork ends. The form closes whatever the result; errors
        /// and the result are only traced.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                DialogResult result = DialogResult.None;
                this.UseWaitCursor = false;

                if (e.Error != null)
                {
                    GaldalinTrace.WriteLine(String.Format("An error occurred: {0}", e.Error.Message));
                }

                if (e.Result != null)
                {
                    result = (DialogResult)e.Result;
                    GaldalinTrace.WriteLine(String.Format("Result = {0}", result.ToString()));
                }
                this.Close();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// WorkerReportsProgress must be true, or ReportProgress from the conversion throws. The
        /// tool strip starts hidden and buttonFinish_click shows it. toolStrip1 gets
        /// SetChildIndex(…, 0) last, so it sits in front of the other controls.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
                this.toolStrip1 = new System.Windows.Forms.ToolStrip();
                this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
                this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();

                this.panel1TopBanner.SuspendLayout();
                this.toolStrip1.SuspendLayout();
                this.SuspendLayout();
                // 
                // labelBannerText
                // 
                this.labelBannerText.Size = new System.Drawing.Size(129, 14);
                this.labelBannerText.Text = "Getting started with ...";
                // 
                // m_backButton
                // 
                this.m_backButton.Location = new System.Drawing.Point(298, 396);
                this.m_backButton.Click += new System.EventHandler(this.buttonBack_click);
                // 
                // m_nextButton
                // 
                this.m_nextButton.Location = new System.Drawing.Point(377, 396);
                this.m_nextButton.Click += new System.EventHandler(this.buttonNext_click);
                // 
                // m_cancelButton
                // 
                this.m_cancelButton.Click += new System.EventHandler(this.buttonCancel_click);
                // 
                // m_finishButton
                // 
                this.m_finishButton.Location = new System.Drawing.Point(374, 396);
                this.m_finishButton.Size = new System.Drawing.Size(78, 23);
                this.m_finishButton.Click += new System.EventHandler(this.buttonFinish_click);
                // 
                // m_separator
                // 
                this.m_separator.Size = new System.Drawing.Size(566, 2);
                // 
                // backgroundWorker1
                // 
                this.backgroundWorker1.WorkerReportsProgress = true;
                this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
                this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
                this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
                // 
                // toolStrip1
                // 
                this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
                this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
                this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.toolStripProgressBar1,
                    this.toolStripLabel1});
                this.toolStrip1.Location = new System.Drawing.Point(4, 395);
                this.toolStrip1.Name = "toolStrip1";
                this.toolStrip1.Size = new System.Drawing.Size(209, 25);
                this.toolStrip1.TabIndex = 49;
                this.toolStrip1.Text = "toolStrip1";
                this.toolStrip1.Visible = false;
                // 
                // toolStripProgressBar1
                // 
                this.toolStripProgressBar1.Name = "toolStripProgressBar1";
                this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 22);
                this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
                // 
                // toolStripLabel1
                // 
                this.toolStripLabel1.Name = "toolStripLabel1";
                this.toolStripLabel1.Size = new System.Drawing.Size(73, 22);
                this.toolStripLabel1.Text = "Processing...";
                // 
                // TBConversionWizard
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BannerText = "Getting started with ...";
                this.ClientSize = new System.Drawing.Size(567, 430);
                this.ControlBox = true;
                this.Controls.Add(this.toolStrip1);
                this.MinimizeBox = true;
                this.Name = "TBConversionWizard";
                this.ShowInTaskbar = true;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Load += new System.EventHandler(this.wizard_Load);
                this.Controls.SetChildIndex(this.panel1TopBanner, 0);
                this.Controls.SetChildIndex(this.m_nextButton, 0);
                this.Controls.SetChildIndex(this.m_backButton, 0);
                this.Controls.SetChildIndex(this.m_finishButton, 0);
                this.Controls.SetChildIndex(this.m_cancelButton, 0);
                this.Controls.SetChildIndex(this.m_separator, 0);
                this.Controls.SetChildIndex(this.toolStrip1, 0);
                this.panel1TopBanner.ResumeLayout(false);
                this.panel1TopBanner.PerformLayout();
                this.toolStrip1.ResumeLayout(false);
                this.toolStrip1.PerformLayout();
                this.ResumeLayout(false);
                this.PerformLayout();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }

}
