/*
 * Shows a progress dialog while a worker thread refreshes database statistics for each bin in a
 * copied list, reusing the text of that list's entries. OnLoad starts the worker. For each bin,
 * the worker opens a database connection, optionally asks whether statistics are stale, and
 * updates them, pushing label and progress changes to the UI through Invoke. Cancel only sets a
 * flag, which the worker reads between bins. When the loop ends, the worker invokes
 * OnThreadComplete on the UI thread, which relabels the button; OnClosing blocks every close until
 * that relabel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using DBBinMgr;
using Galdalin.CommonLibrary.Tracing;

namespace BinMgr
{
	public delegate void DelegateThreadComplete();
	public delegate void DelegateItemStart(DBBinders.BinderInfo binderInfo);
	public delegate void DelegateItemComplete(DBBinders.BinderInfo binderInfo);
	public delegate void DelegateItemProgress(DBBinders.BinderInfo binderInfo, string strStatus, ref string strError);

	public class UpdateStatisticsFrm : Form
	{
		private System.Windows.Forms.Label labelUpdateStatistics;
		private System.Windows.Forms.ProgressBar progressBarUpdateStatistics;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary> Required designer variable. </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created and started in OnLoad.
		/// </summary>
		private Thread m_threadMain;

		/// <summary>
		/// Bound to OnThreadComplete in OnLoad and invoked by the worker once its loop ends,
		/// including after a cancel.
		/// </summary>
		public DelegateThreadComplete m_DelegateThreadComplete;

		/// <summary>
		/// If the constructor gets an empty list, this stays empty, so the worker does nothing and
		/// the summary reports 0 of 0.
		/// </summary>
		private ArrayList m_alBins = new ArrayList();
		/// <summary>
		/// When false, every bin is updated without first asking the database whether it needs it.
		/// </summary>
		private bool m_bCheckStatistics;
		/// <summary>
		/// Written by the Cancel button on the UI thread and read by the worker only at the top of
		/// each iteration, so the bin in progress still finishes.
		/// </summary>
		private bool m_bCanceled;
		/// <summary>
		/// Counts bins that reached the end of the loop body, including bins whose check said no
		/// update was needed.
		/// </summary>
		private int m_nSuccess;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="alBins"></param>
		/// <param name="bCheckStatistics"></param>
		public UpdateStatisticsFrm(
			ArrayList alBins,
			bool bCheckStatistics)
		{
			InitializeComponent();
			// This static setting turns off the cross-thread control check for the whole process,
			// not just this form.
			Control.CheckForIllegalCrossThreadCalls = false;

			// Returning early leaves the empty initial list and m_bCheckStatistics false; a null
			// alBins throws here.
			if(alBins.Count < 1)
				return;
			if(m_alBins != null)
				m_alBins = null;
			m_alBins = new ArrayList(alBins);

			m_bCheckStatistics = bCheckStatistics;
			m_bCanceled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpdateStatisticsFrm));
			this.labelUpdateStatistics = new System.Windows.Forms.Label();
			this.progressBarUpdateStatistics = new System.Windows.Forms.ProgressBar();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelUpdateStatistics
			// 
			this.labelUpdateStatistics.AccessibleDescription = resources.GetString("labelUpdateStatistics.AccessibleDescription");
			this.labelUpdateStatistics.AccessibleName = resources.GetString("labelUpdateStatistics.AccessibleName");
			this.labelUpdateStatistics.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelUpdateStatistics.Anchor")));
			this.labelUpdateStatistics.AutoSize = ((bool)(resources.GetObject("labelUpdateStatistics.AutoSize")));
			this.labelUpdateStatistics.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelUpdateStatistics.Dock")));
			this.labelUpdateStatistics.Enabled = ((bool)(resources.GetObject("labelUpdateStatistics.Enabled")));
			this.labelUpdateStatistics.Font = ((System.Drawing.Font)(resources.GetObject("labelUpdateStatistics.Font")));
			this.labelUpdateStatistics.Image = ((System.Drawing.Image)(resources.GetObject("labelUpdateStatistics.Image")));
			this.labelUpdateStatistics.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUpdateStatistics.ImageAlign")));
			this.labelUpdateStatistics.ImageIndex = ((int)(resources.GetObject("labelUpdateStatistics.ImageIndex")));
			this.labelUpdateStatistics.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelUpdateStatistics.ImeMode")));
			this.labelUpdateStatistics.Location = ((System.Drawing.Point)(resources.GetObject("labelUpdateStatistics.Location")));
			this.labelUpdateStatistics.Name = "labelUpdateStatistics";
			this.labelUpdateStatistics.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelUpdateStatistics.RightToLeft")));
			this.labelUpdateStatistics.Size = ((System.Drawing.Size)(resources.GetObject("labelUpdateStatistics.Size")));
			this.labelUpdateStatistics.TabIndex = ((int)(resources.GetObject("labelUpdateStatistics.TabIndex")));
			this.labelUpdateStatistics.Text = resources.GetString("labelUpdateStatistics.Text");
			this.labelUpdateStatistics.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUpdateStatistics.TextAlign")));
			this.labelUpdateStatistics.Visible = ((bool)(resources.GetObject("labelUpdateStatistics.Visible")));
			// 
			// progressBarUpdateStatistics
			// 
			this.progressBarUpdateStatistics.AccessibleDescription = resources.GetString("progressBarUpdateStatistics.AccessibleDescription");
			this.progressBarUpdateStatistics.AccessibleName = resources.GetString("progressBarUpdateStatistics.AccessibleName");
			this.progressBarUpdateStatistics.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("progressBarUpdateStatistics.Anchor")));
			this.progressBarUpdateStatistics.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("progressBarUpdateStatistics.BackgroundImage")));
			this.progressBarUpdateStatistics.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("progressBarUpdateStatistics.Dock")));
			this.progressBarUpdateStatistics.Enabled = ((bool)(resources.GetObject("progressBarUpdateStatistics.Enabled")));
			this.progressBarUpdateStatistics.Font = ((System.Drawing.Font)(resources.GetObject("progressBarUpdateStatistics.Font")));
			this.progressBarUpdateStatistics.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("progressBarUpdateStatistics.ImeMode")));
			this.progressBarUpdateStatistics.Location = ((System.Drawing.Point)(resources.GetObject("progressBarUpdateStatistics.Location")));
			this.progressBarUpdateStatistics.Name = "progressBarUpdateStatistics";
			this.progressBarUpdateStatistics.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("progressBarUpdateStatistics.RightToLeft")));
			this.progressBarUpdateStatistics.Size = ((System.Drawing.Size)(resources.GetObject("progressBarUpdateStatistics.Size")));
			this.progressBarUpdateStatistics.TabIndex = ((int)(resources.GetObject("progressBarUpdateStatistics.TabIndex")));
			this.progressBarUpdateStatistics.Text = resources.GetString("progressBarUpdateStatistics.Text");
			this.progressBarUpdateStatistics.Visible = ((bool)(resources.GetObject("progressBarUpdateStatistics.Visible")));
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
			this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
			this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
			this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
			this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
			this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
			this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
			this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
			this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
			this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
			this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
			this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
			this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
			this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
			this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
			this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// UpdateStatisticsFrm
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = buttonCancel;
			this.CausesValidation = false;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.progressBarUpdateStatistics);
			this.Controls.Add(this.labelUpdateStatistics);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "UpdateStatisticsFrm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnLoad(object sender, System.EventArgs e)
		{
			m_DelegateThreadComplete = new DelegateThreadComplete(this.OnThreadComplete);
			// The thread is started from Load so the form's handle exists before the worker calls
			// Invoke.
			m_threadMain = new Thread(new ThreadStart(this.threadFuncUpdateStatistics));

			m_threadMain.Name = "Update Database Statistics";
			m_threadMain.Start();
		}

		private void threadFuncUpdateStatistics()
		{

			string strErrorString = "";

			// Called first on the new thread, before any resource string is read.
			CommonLib.GaldalinResManager.SetThreadCulture();

			string strStatus = MainWindow.m_ResourceMgr.GetString("MSG_UPDATING_BIN_DATABASE_STA_INFO");

			int nCount = 1;
			foreach(BinDatabase.DBBinData oBinData in m_alBins)
			{
				if(m_bCanceled)
					break;
				try
				{
					// On the final bin the Cancel button is disabled, because no later iteration
					// would ever read the flag.
					bool bLast = nCount >= m_alBins.Count;

					string strText
						= string.Format(strStatus, nCount, m_alBins.Count, oBinData.BinName);
					// The post-increment uses the 1-based position, then advances it; with 3 bins
					// the bar goes 33, 66, 100.
					int nValue
						= (nCount++ * 100) / m_alBins.Count;

					this.Invoke((MethodInvoker)delegate
					{
						if(bLast)
							buttonCancel.Enabled = false;
						labelUpdateStatistics.Text = strText;
						progressBarUpdateStatistics.Value = nValue;
					});

					BinDatabase oBinDB = new BinDatabase();
					oBinDB.Connect();

					System.Threading.Thread.Sleep(200);	// visual - let user see what is happening

					bool bStatisticsNeedUpdate = false;

					if(m_bCheckStatistics)
					{
						
						// On failure, an error box is shown and the bin is skipped without
						// counting a success.
						if(!oBinDB.CheckBinStatisticsStatus(oBinData.BinGUID, ref bStatisticsNeedUpdate, ref strErrorString))
						{
							strErrorString = string.Format("Bin statistical information for [{0}] cannot be retrieved.\r\nDescription:  {1}",
											   oBinData.BinName, strErrorString);
							MainWindow.m_ResourceMgr.DisplayMessageByString(
								this, // owner
								strErrorString,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							continue;
						}
					}
					else
					{
						bStatisticsNeedUpdate = true;
					}

					if(bStatisticsNeedUpdate)
					{
						if(!oBinDB.UpdateBinStatistics(oBinData.BinGUID, ref strErrorString))
						{
							strErrorString = string.Format("Bin statistical information for [{0}] cannot be updated.\r\nDescription:  {1}",
											   oBinData.BinName, strErrorString);
							MainWindow.m_ResourceMgr.DisplayMessageByString(
								this, // owner
								strErrorString,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							continue;
						}
					}


					// Reached both when an update succeeded and when the check reported no update
					// was needed.
					m_nSuccess++;

					System.Threading.Thread.Sleep(200);	// visual - let user see what is happening
					
					oBinDB.Disconnect();
				}
				catch (Exception x)
				{
					// Any exception is traced and shown, and the loop moves on to the next bin.
					GaldalinTrace.WriteException(x);
					strErrorString = x.Message;
					strErrorString = "An unknown error occurred while processing the bin statistical information.\r\nDescription:  " + strErrorString;
					MainWindow.m_ResourceMgr.DisplayMessageByString(
						this, // owner
						strErrorString,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}

			this.Invoke(m_DelegateThreadComplete);
		}

		private void OnThreadComplete()
		{
			string strStatus = MainWindow.m_ResourceMgr.GetString("MSG_PROCESS_COMPLETED");
			if(m_bCanceled)
				strStatus = MainWindow.m_ResourceMgr.GetString("MSG_PROCESS_CANCELED");
			// The combined text is formatted with the success count and the total bin count.
			strStatus += MainWindow.m_ResourceMgr.GetString("MSG_STA_INFO_BIN_SUCCESS");

			labelUpdateStatistics.Text = string.Format(
				strStatus,
				m_nSuccess,
				m_alBins.Count);
			// OnClosing compares the button text against this same resource string to decide
			// whether closing is allowed.
			buttonCancel.Text = MainWindow.m_ResourceMgr.GetString("LABEL_CLOSE");
			buttonCancel.Enabled = true;
			progressBarUpdateStatistics.Visible = false;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult also tries to close the form; OnClosing refuses that until
			// the worker has finished.
			m_bCanceled = true;
		}

		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(buttonCancel.Text != MainWindow.m_ResourceMgr.GetString("LABEL_CLOSE"))
				e.Cancel = true;
		}
	}
}
