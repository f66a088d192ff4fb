/*
 * Progress dialog that runs a LongBackProcess delegate on a BackgroundWorker as soon as it loads.
 * Load simulates an OK click, and the click handler packs the binder info and the delegate into
 * one argument object and starts the worker. The delegate receives the worker as its sender and
 * drives the progress bar through ReportProgress. On completion the result is stored as the OK
 * button's DialogResult, and a synthetic click on OK or Cancel closes the dialog. If LongProcess
 * is unset when the form loads, invoking it throws inside DoWork and the run ends as Abort.
 */
using System;
using System.Windows.Forms;
using WMToKCAPILib;
using Galdalin.CommonLibrary.Tracing;

namespace WMToKCAPILib.UI
{
	public delegate int LongBackProcess(string binderID,
		 string binderName, string binderPath,
		 string workpaperGuidList, string workPaperCaptionList, Boolean rollForwardMode, object sender);
	public class ProgressGettingDiagForm : System.Windows.Forms.Form
	{
		private string					m_strIndustryID		= string.Empty;
		private LongBackProcess		m_longProcess		= null;
		private WMToKCAPI			m_OwnerObject		= null;
		private BinderWPInfo		m_binderInfo;

		#region Setup ProgressGettingDiagForm idio
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;
		private System.ComponentModel.BackgroundWorker backgroundProgressWorker;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.TextBox progressTextBox;
		private System.Windows.Forms.ImageList smallIconImageList;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Layout is built before the binder info is stored; nothing runs until Load fires.
		/// </summary>
		public ProgressGettingDiagForm(BinderWPInfo binderInfo, WMToKCAPI ownerObject)
		{
			InitializeComponent();
			m_binderInfo	= binderInfo;
			m_OwnerObject	= ownerObject;
		}

		public LongBackProcess LongProcess
		{
			set { m_longProcess = value; }
			get { return m_longProcess; }
		}

		private void formEvents_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Starts the run automatically, through the same path a user click on OK would
				// take.
				buttonOK.PerformClick();
			}
			catch (Exception err)
			{
				GaldalinTrace.WriteException(err);
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				Button button = sender as Button;
				// The None check stops re-entry: after completion OK carries OK or Abort, so the
				// synthetic closing click does not start a second run.
				if (!this.backgroundProgressWorker.IsBusy && button.DialogResult == DialogResult.None)
				{
					toolStrip1.Visible = true;

					this.UseWaitCursor		= true;
					// Both buttons stay disabled while the worker runs; they are re-enabled here
					// only if startup throws, and a normal finish re-enables OK alone.
					this.buttonCancel.Enabled	= false;
					this.buttonOK.Enabled		= false;

					BackWorkerArgumentObjects	bwArgument = new BackWorkerArgumentObjects();
					bwArgument.m_binderInfo	= m_binderInfo;

					bwArgument.m_longProcess	= this.LongProcess;
					this.backgroundProgressWorker.RunWorkerAsync(bwArgument);
					label1.Text = "Generating a list of diagnostics. Please wait...";									
				}
			}
			catch (Exception err)
			{
				this.UseWaitCursor	= false;
				this.buttonCancel.Enabled	= true;
				this.buttonOK.Enabled		= true;
				GaldalinTrace.WriteException(err);
			}
		}

		/// <summary>
		/// Public way to start the same run as a click on OK; a failure restores the cursor and the
		/// buttons.
		/// </summary>
		public void ProcessBackgroudProgress()
		{
			try
			{
				buttonOK.PerformClick();
			}
			catch(Exception err)
			{
				this.UseWaitCursor			= false; 
				this.buttonCancel.Enabled	= true;
				this.buttonOK.Enabled		= true;
				GaldalinTrace.WriteException(err);
			}

		}
		#endregion

		#region background thread event handler
		private void  backgroundProgressWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			using(new FunctionTimer())
			{
				try
				{
					BackWorkerArgumentObjects	bwArgument = e.Argument as BackWorkerArgumentObjects;
					if (bwArgument != null)
					{
						BinderWPInfo	binderInfo = bwArgument.m_binderInfo;
						// Runs on the worker thread and passes the worker so the delegate can call
						// ReportProgress.
						bwArgument.m_longProcess(binderInfo.BinderID, binderInfo.BinderName, binderInfo.BinderPath, binderInfo.WPIDList, binderInfo.WPNameList, binderInfo.rollForwardMode, this.backgroundProgressWorker);
						// A normal return yields OK and an exception yields Abort;
						// RunWorkerCompleted reads either value.
						if (e.Result == null)
						{
							e.Result = DialogResult.None;
							e.Result = DialogResult.OK;
						}
					}
				}
				catch (Exception err)
				{
					GaldalinTrace.WriteException(err);
					// Exceptions are traced and turned into Abort rather than reaching e.Error, so
					// completion shows a message and cancels.
					if (e.Result == null)
					{
						e.Result = DialogResult.None;
						e.Result = DialogResult.Abort;
					}
				}
			}
		}

		private void  backgroundProgressWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			try
			{
				// A positive percentage advances the bar by exactly one step, whatever its value,
				// and shows UserState as text. A value of -1 sets the maximum, and 0 or other
				// negative values are ignored. For example, reporting -1 with 5 and then five
				// positive reports fills the bar.
				if (e.ProgressPercentage > 0)
				{
					this.toolStripProgressBar1.Increment(1);

					this.progressTextBox.Text = string.Format(" {0}", e.UserState.ToString());
				}
				else if (e.ProgressPercentage == -1)
				{
					// UserState must be a boxed int here; any other type throws and is only
					// traced.
					this.toolStripProgressBar1.Maximum = (int)e.UserState;
				}
			}
			catch (Exception err)
			{
				GaldalinTrace.WriteException(err);
			}
		}

		private void backgroundProgressWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			using(new FunctionTimer())
			{
				try
				{
					string	strTrace = string.Empty;
					this.UseWaitCursor = false;
					if (e.Error != null)
					{
						strTrace = string.Format("An error occurred: {0}", e.Error.Message);
						GaldalinTrace.WriteLine(strTrace);
					}
					// Result is null only if DoWork got no argument object; in that case nothing
					// closes the dialog and OK stays disabled.
					if (e.Result != null)
					{
						DialogResult result = (DialogResult)e.Result;

						// Setting DialogResult on OK makes the later synthetic click close the
						// modal dialog with that result.
						buttonOK.DialogResult	= result;
						this.buttonOK.Enabled	= true;
						strTrace				=	string.Format("Result = {0}" , result.ToString());
						GaldalinTrace.WriteLine(strTrace);

						if (buttonOK.DialogResult == DialogResult.OK)
						{
							System.EventArgs  eventArgs = new System.EventArgs();
							this.InvokeOnClick(buttonOK, eventArgs);
						}
						else if (buttonOK.DialogResult == DialogResult.Abort)
						{
							// The user sees the "Result = Abort" text, then a synthetic Cancel
							// click closes the dialog with Cancel.
							MessageBox.Show(strTrace);
							System.EventArgs  eventArgs = new System.EventArgs();
							this.InvokeOnClick(buttonCancel, eventArgs);
						}
					}
				}
				catch(Exception err)
				{
					GaldalinTrace.WriteException(err);
				}
			}
		}
		#endregion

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
		/// Designer layout: enables progress reporting and cancellation on the worker, wires its
		/// three events, and hooks Load to start the run.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.backgroundProgressWorker = new System.ComponentModel.BackgroundWorker();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.progressTextBox = new System.Windows.Forms.TextBox();
			this.smallIconImageList = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(436, 206);
			this.buttonOK.Margin = new System.Windows.Forms.Padding(4);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 28);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(544, 206);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 28);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Location = new System.Drawing.Point(664, 533);
			this.buttonHelp.Margin = new System.Windows.Forms.Padding(4);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(100, 28);
			this.buttonHelp.TabIndex = 8;
			this.buttonHelp.Text = "&Help";
			this.buttonHelp.UseVisualStyleBackColor = true;
			// 
			// backgroundProgressWorker
			// 
			this.backgroundProgressWorker.WorkerReportsProgress = true;
			this.backgroundProgressWorker.WorkerSupportsCancellation = true;
			this.backgroundProgressWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundProgressWorker_DoWork);
			this.backgroundProgressWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundProgressWorker_RunWorkerCompleted);
			this.backgroundProgressWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundProgressWorker_ProgressChanged);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.Enabled = false;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1});
			this.toolStrip1.Location = new System.Drawing.Point(9, 44);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip1.Size = new System.Drawing.Size(405, 30);
			this.toolStrip1.TabIndex = 9;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(400, 27);
			// 
			// progressTextBox
			// 
			this.progressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.progressTextBox.CausesValidation = false;
			this.progressTextBox.Enabled = false;
			this.progressTextBox.Location = new System.Drawing.Point(166, 536);
			this.progressTextBox.Margin = new System.Windows.Forms.Padding(4);
			this.progressTextBox.Name = "progressTextBox";
			this.progressTextBox.ReadOnly = true;
			this.progressTextBox.Size = new System.Drawing.Size(240, 15);
			this.progressTextBox.TabIndex = 10;
			this.progressTextBox.Text = "progress Text";
			this.progressTextBox.Visible = false;
			this.progressTextBox.WordWrap = false;
			// 
			// smallIconImageList
			// 
			this.smallIconImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.smallIconImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.smallIconImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(9, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(386, 23);
			this.label1.TabIndex = 10;
			this.label1.Text = "Generating a list of diagnostics. Please wait...";
			// 
			// ProgressGettingDiagForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(555, 114);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressGettingDiagForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Finalize Binder Wizard";
			this.Load += new System.EventHandler(this.formEvents_Load);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
