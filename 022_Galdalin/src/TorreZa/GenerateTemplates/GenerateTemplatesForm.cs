/*
 * Collects the settings for generating templates from one binder's workpapers, checks them, and
 * runs a GenerateTemplatesWorker that is handed this form and the output directory. Generate calls
 * CaptureFormInputs and then the Verify methods in order, and the first one that fails stops the
 * run. The worker then calls back into the form. GenerateUsingMSOffice runs each job,
 * OnTemplateResults adds log rows and counts results, OnProgressChanged moves the bar, and
 * OnThreadComplete writes the log, resets state and quits the Excel and Word instances.
 * m_bGenerating, m_bCancelled and m_worker are shared between these steps and decide which
 * controls are enabled. In repair mode every input check is skipped.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;      

using Galdalin.TorreZa;
using Galdalin.Engagement.Ex.Helper.Resources;
using Galdalin.Engagement.Ex.Helper.Messages;

using Galdalin.TorreZa.DataAccess;

using Galdalin.TorreZa.Common;
using System.Reflection;
using System.Windows.Forms.VisualStyles;
using MSWord = Microsoft.Office.Interop.Word;
using Galdalin.TorreZa.GenerateTemplates;
using Galdalin.Engagement.DataAccess;


namespace Galdalin.TorreZa.GenerateTemplates
{
	/// <summary>
	/// The ComVisible(false) attribute keeps this form hidden from COM clients.
	/// </summary>
	[ComVisibleAttribute(false)]
	internal class GenerateTemplatesForm : System.Windows.Forms.Form
	{
		#region  Designer Controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button m_btnBrowse;
		private System.Windows.Forms.Label m_label1;
		private System.Windows.Forms.Label m_label2;
		private System.Windows.Forms.Label m_label3;
		private System.Windows.Forms.ComboBox m_cmbTitle;
		private System.Windows.Forms.Button m_btnGenerate;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.Label m_label4;
		private System.Windows.Forms.TextBox m_txtTitleVersion;
		private System.Windows.Forms.MaskedTextBox m_mskTxtReleaseDate;
		private System.Windows.Forms.Label m_label5;
		private System.Windows.Forms.TextBox m_txtDirectory;
		private System.Windows.Forms.FolderBrowserDialog m_folderBrowserDialog;
		private System.Windows.Forms.ProgressBar m_progressBar1;
		private System.Windows.Forms.LinkLabel m_linkLabelViewLog;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_textBoxLicenseGUIDEngagement;
		private System.Windows.Forms.TextBox m_textBoxLicenseGUIDStandalone;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.MaskedTextBox m_maskedTextBoxKTTitleYear;
		private System.Windows.Forms.CheckBox m_checkBoxClearAllSavedGuid;
		private System.Windows.Forms.CheckBox chkClearTitleParentGuid;
		private System.Windows.Forms.CheckBox chkClearTemplateParentGuid;
		#endregion

		#region  Member Variables
		/// <summary>
		/// Win32 system-menu command identifiers and EnableMenuItem flags used by EnableMenuButton.
		/// MF_BYCOMMAND makes the item argument a command identifier rather than a menu position.
		/// </summary>
		private const int SC_CLOSE				= 0xF060;
		private const int SC_MINIMIZE			= 0xF020;
		private const int MF_BYCOMMAND			= 0x00000000;
		private const int MF_GRAYED				= 0x00000001;
		private const int MF_ENABLED			= 0x00000000;
		private const int MF_DISABLED			= 0x00000002;
		/// <summary>
		/// Backing field for RepairWorkpapersOnly. When true, the form only offers Repair, and the
		/// input checks and field loading are skipped.
		/// </summary>
		public bool		m_bRepairWorkpapersOnly;
		private Object	missing = System.Reflection.Missing.Value;

		/// <summary>
		/// Set by the two-argument constructor, which also folds it into m_strWpPath and later uses
		/// it to look up the title help document.
		/// </summary>
		public  Guid	m_guidBinder = Guid.Empty;
		/// <summary>
		/// The binder folder path. It always ends in a backslash once the constructor has built it,
		/// so file names are appended directly.
		/// </summary>
		public	string	m_strWpPath			= string.Empty;
		/// <summary>
		/// The full path of the title XML, built in InitializeInputFields from m_strWpPath and
		/// strTitleFile.
		/// </summary>
		public	string	m_strTitleFilePath	= string.Empty;
		/// <summary>
		/// Cleared on each VerifyTitleHelpFile call and then set to the expected .chm path whenever
		/// the database returns a help document GUID, whether or not the file exists.
		/// </summary>
		public	string	m_strCHMfile		= string.Empty;

		public	string		m_strTitle			= string.Empty;
		public	string		m_strTitleVersion	= string.Empty;
		/// <summary>
		/// Keeps its construction-time value unless CaptureFormInputs finds a non-empty
		/// release-date text to parse.
		/// </summary>
		public	DateTime	m_dtReleaseDate		= DateTime.Now;
		private string m_strLogFile = string.Empty;

		/// <summary>
		/// Guid.Empty when the matching text box is blank. Both values are written to the
		/// current-user registry each time generation starts.
		/// </summary>
		public	Guid		m_guidTitleLicenseEngagement = Guid.Empty;
		public	Guid		m_guidTitleLicenseStandalone = Guid.Empty;
		
		/// <summary>
		/// Non-null from a successful Generate click until OnThreadComplete. btnCancel_Click uses
		/// this to choose between cancelling the run and closing the form.
		/// </summary>
		private	GenerateTemplatesWorker m_worker;
		/// <summary>
		/// Set by Cancel or by a failed worker start, checked by GenerateUsingMSOffice before every
		/// job, and cleared in OnThreadComplete.
		/// </summary>
		private bool				m_bCancelled;
		private bool				m_bGenerating;
		/// <summary>
		/// The "list_Industries" title list read from the title XML. Its item values fill the title
		/// combo box.
		/// </summary>
		private	WorkpaperList		m_listTitles;

		/// <summary>
		/// A new viewer is created on each Generate click. The counters below are reset at the same
		/// moment and are written with it when the thread completes.
		/// </summary>
		private HTMLLogViewer		m_htmlViewer;
		private int					m_nTemplatesCreated;
		private int					m_nTemplatesFailed;

		/// <summary>
		/// A fixed file name that is appended to m_strWpPath to find the title XML inside the
		/// binder folder.
		/// </summary>
		private	const string		strTitleFile	 = @"{D0AFCF68-7D0E-11D2-BAA8-0020AF740601}.xml";
		private	const string		strTaxonomyFile	 = @"Galdalin.TorreZa.Taxonomy.xml";
        #endregion

		#region  Public Interface
		public bool		RepairWorkpapersOnly { get { return m_bRepairWorkpapersOnly; } set { m_bRepairWorkpapersOnly = value; } }
		/// <summary>
		/// These public fields are filled by CaptureFormInputs from the check boxes and the year
		/// box. m_nTitleYear stays 0 unless the year box has text.
		/// </summary>
		public bool		m_bClearParentTitleGuid;
		public bool		m_bClearParentTemplateGuid;
        public int      m_nTitleYear;
        public bool     m_bUseNewGUIDsToGenerate;
        #endregion

		#region  Constructors
		/// <summary>
		/// Creates the form without calling InitializeComponent, so none of the designer controls
		/// exist. Only the two-argument constructor builds them.
		/// </summary>
		public GenerateTemplatesForm()
		{
			using(FunctionTimer timer = new FunctionTimer())
			{
			}
		}

		public GenerateTemplatesForm(Guid guidBinder, string strWpPath)
		{
			using(FunctionTimer timer = new FunctionTimer(guidBinder.ToString() + " : " + strWpPath))
			{
				m_guidBinder = guidBinder;
				// For a base path and a binder GUID, this gives base\{GUID in upper case}\.
				// ToString("B") adds the braces, ToUpper capitalises the hex digits, and the final
				// backslash is always appended.
				m_strWpPath	 = strWpPath.AddTrailingBackslash() + guidBinder.ToString("B").ToUpper()	+ @"\";
				InitializeComponent();
				GaldalinResManager.SetThreadCulture();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only the designer's component container is disposed here.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region  Windows Form Designer generated code
		/// <summary>
		/// Designer-generated. Text, positions and masks come from the form's resource file through
		/// ApplyResources. The wiring matters: text and selection changes in the title, version,
		/// date and directory controls call EnableDisableOkBtn, and Load runs
		/// GenerateTemplates_Load.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerateTemplatesForm));
			this.m_btnBrowse = new System.Windows.Forms.Button();
			this.m_label1 = new System.Windows.Forms.Label();
			this.m_label2 = new System.Windows.Forms.Label();
			this.m_label3 = new System.Windows.Forms.Label();
			this.m_cmbTitle = new System.Windows.Forms.ComboBox();
			this.m_btnGenerate = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_label4 = new System.Windows.Forms.Label();
			this.m_txtTitleVersion = new System.Windows.Forms.TextBox();
			this.m_mskTxtReleaseDate = new System.Windows.Forms.MaskedTextBox();
			this.m_label5 = new System.Windows.Forms.Label();
			this.m_txtDirectory = new System.Windows.Forms.TextBox();
			this.m_folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.m_progressBar1 = new System.Windows.Forms.ProgressBar();
			this.m_linkLabelViewLog = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.m_textBoxLicenseGUIDEngagement = new System.Windows.Forms.TextBox();
			this.m_textBoxLicenseGUIDStandalone = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.m_maskedTextBoxKTTitleYear = new System.Windows.Forms.MaskedTextBox();
			this.m_checkBoxClearAllSavedGuid = new System.Windows.Forms.CheckBox();
			this.chkClearTitleParentGuid = new System.Windows.Forms.CheckBox();
			this.chkClearTemplateParentGuid = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// m_btnBrowse
			// 
			resources.ApplyResources(this.m_btnBrowse, "m_btnBrowse");
			this.m_btnBrowse.Name = "m_btnBrowse";
			this.m_btnBrowse.UseVisualStyleBackColor = true;
			this.m_btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// m_label1
			// 
			resources.ApplyResources(this.m_label1, "m_label1");
			this.m_label1.Name = "m_label1";
			// 
			// m_label2
			// 
			resources.ApplyResources(this.m_label2, "m_label2");
			this.m_label2.Name = "m_label2";
			// 
			// m_label3
			// 
			resources.ApplyResources(this.m_label3, "m_label3");
			this.m_label3.Name = "m_label3";
			// 
			// m_cmbTitle
			// 
			this.m_cmbTitle.FormattingEnabled = true;
			resources.ApplyResources(this.m_cmbTitle, "m_cmbTitle");
			this.m_cmbTitle.Name = "m_cmbTitle";
			this.m_cmbTitle.SelectedIndexChanged += new System.EventHandler(this.cmbTitle_SelectedIndexChanged);
			// 
			// m_btnGenerate
			// 
			resources.ApplyResources(this.m_btnGenerate, "m_btnGenerate");
			this.m_btnGenerate.Name = "m_btnGenerate";
			this.m_btnGenerate.UseVisualStyleBackColor = true;
			this.m_btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// m_label4
			// 
			resources.ApplyResources(this.m_label4, "m_label4");
			this.m_label4.Name = "m_label4";
			// 
			// m_txtTitleVersion
			// 
			resources.ApplyResources(this.m_txtTitleVersion, "m_txtTitleVersion");
			this.m_txtTitleVersion.Name = "m_txtTitleVersion";
			this.m_txtTitleVersion.TextChanged += new System.EventHandler(this.txtTitleVersion_TextChanged);
			// 
			// m_mskTxtReleaseDate
			// 
			this.m_mskTxtReleaseDate.AllowPromptAsInput = false;
			this.m_mskTxtReleaseDate.BeepOnError = true;
			resources.ApplyResources(this.m_mskTxtReleaseDate, "m_mskTxtReleaseDate");
			this.m_mskTxtReleaseDate.Name = "m_mskTxtReleaseDate";
			this.m_mskTxtReleaseDate.RejectInputOnFirstFailure = true;
			this.m_mskTxtReleaseDate.ValidatingType = typeof(System.DateTime);
			this.m_mskTxtReleaseDate.TextChanged += new System.EventHandler(this.mskTxtReleaseDate_TextChanged);
			// 
			// m_label5
			// 
			resources.ApplyResources(this.m_label5, "m_label5");
			this.m_label5.Name = "m_label5";
			// 
			// m_txtDirectory
			// 
			resources.ApplyResources(this.m_txtDirectory, "m_txtDirectory");
			this.m_txtDirectory.Name = "m_txtDirectory";
			this.m_txtDirectory.TextChanged += new System.EventHandler(this.txtDirectory_TextChanged);
			// 
			// m_progressBar1
			// 
			resources.ApplyResources(this.m_progressBar1, "m_progressBar1");
			this.m_progressBar1.Name = "m_progressBar1";
			// 
			// m_linkLabelViewLog
			// 
			resources.ApplyResources(this.m_linkLabelViewLog, "m_linkLabelViewLog");
			this.m_linkLabelViewLog.Name = "m_linkLabelViewLog";
			this.m_linkLabelViewLog.TabStop = true;
			this.m_linkLabelViewLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelViewLog_LinkClicked);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// m_textBoxLicenseGUIDEngagement
			// 
			resources.ApplyResources(this.m_textBoxLicenseGUIDEngagement, "m_textBoxLicenseGUIDEngagement");
			this.m_textBoxLicenseGUIDEngagement.Name = "m_textBoxLicenseGUIDEngagement";
			// 
			// m_textBoxLicenseGUIDStandalone
			// 
			resources.ApplyResources(this.m_textBoxLicenseGUIDStandalone, "m_textBoxLicenseGUIDStandalone");
			this.m_textBoxLicenseGUIDStandalone.Name = "m_textBoxLicenseGUIDStandalone";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// m_maskedTextBoxKTTitleYear
			// 
			resources.ApplyResources(this.m_maskedTextBoxKTTitleYear, "m_maskedTextBoxKTTitleYear");
			this.m_maskedTextBoxKTTitleYear.Name = "m_maskedTextBoxKTTitleYear";
			// 
			// m_checkBoxClearAllSavedGuid
			// 
			resources.ApplyResources(this.m_checkBoxClearAllSavedGuid, "m_checkBoxClearAllSavedGuid");
			this.m_checkBoxClearAllSavedGuid.Name = "m_checkBoxClearAllSavedGuid";
			this.m_checkBoxClearAllSavedGuid.UseVisualStyleBackColor = true;
			// 
			// chkClearTitleParentGuid
			// 
			resources.ApplyResources(this.chkClearTitleParentGuid, "chkClearTitleParentGuid");
			this.chkClearTitleParentGuid.Name = "chkClearTitleParentGuid";
			this.chkClearTitleParentGuid.UseVisualStyleBackColor = true;
			// 
			// chkClearTemplateParentGuid
			// 
			resources.ApplyResources(this.chkClearTemplateParentGuid, "chkClearTemplateParentGuid");
			this.chkClearTemplateParentGuid.Name = "chkClearTemplateParentGuid";
			this.chkClearTemplateParentGuid.UseVisualStyleBackColor = true;
			// 
			// GenerateTemplatesForm
			// 
			this.AcceptButton = this.m_btnGenerate;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkClearTemplateParentGuid);
			this.Controls.Add(this.chkClearTitleParentGuid);
			this.Controls.Add(this.m_checkBoxClearAllSavedGuid);
			this.Controls.Add(this.m_maskedTextBoxKTTitleYear);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.m_textBoxLicenseGUIDStandalone);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_textBoxLicenseGUIDEngagement);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_linkLabelViewLog);
			this.Controls.Add(this.m_progressBar1);
			this.Controls.Add(this.m_txtDirectory);
			this.Controls.Add(this.m_label5);
			this.Controls.Add(this.m_mskTxtReleaseDate);
			this.Controls.Add(this.m_txtTitleVersion);
			this.Controls.Add(this.m_label4);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnGenerate);
			this.Controls.Add(this.m_cmbTitle);
			this.Controls.Add(this.m_label3);
			this.Controls.Add(this.m_label2);
			this.Controls.Add(this.m_label1);
			this.Controls.Add(this.m_btnBrowse);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.Name = "GenerateTemplatesForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.GenerateTemplates_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region  Control Initialization
		private void GenerateTemplates_Load(object sender, System.EventArgs e)
		{
			bool bSuccess = false;
			using(FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// Repair mode only relabels the window and the Generate button.
					// InitializeInputFields then returns true at once.
					if (RepairWorkpapersOnly)
					{
						this.Text = "Repair workpapers only (no templates generated)";
						m_btnGenerate.Text = "Repair";
					}

					if (InitializeInputFields())
					{
						//Initializer progress bar
						this.m_progressBar1.Value = 0;
						// Sets the progress range to 0 to 100 in steps of 1, which the
						// ProgressPercentage values in OnProgressChanged are written into.
						this.m_progressBar1.Minimum = 0;
						this.m_progressBar1.Maximum = 100;
						this.m_progressBar1.Step = 1;

						EnableDisableControls();

						bSuccess = true;
					}
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					Galdalin.CommonLibrary.KtMessageBox.ShowError(ex.Message);
				}
				finally
				{
					// Any failed or thrown initialization closes the form, so it never stays open
					// with a half-loaded title list.
					if (!bSuccess) Close();
				}
			}
		}

		private bool InitializeInputFields()
		{
			bool bSuccess = false;
			using(FunctionTimer timer = new FunctionTimer())
			{
				// Repair mode needs no title, version or directory inputs, so nothing is loaded.
				if (RepairWorkpapersOnly)
				{
					return true;
				}
				try
				{
					this.m_txtTitleVersion.Text	= String.Empty;
					// The release date starts as today's date in MM/dd/yyyy form. The title
					// version starts empty, which keeps Generate disabled until a version is
					// typed.
					this.m_mskTxtReleaseDate.Text = DateTime.Now.ToString("MM/dd/yyyy");

					// Restores the last output directory and both license GUIDs saved under the
					// current user. Empty registry values leave the boxes as they are.
					string		strRegPath = KtRegistryCurrentUser.GenerateTemplatesPath;
					if(!String.IsNullOrEmpty(strRegPath)) m_txtDirectory.Text = strRegPath;

					strRegPath = KtRegistryCurrentUser.GenerateTitleGuidEngagement;
					if(!String.IsNullOrEmpty(strRegPath)) m_textBoxLicenseGUIDEngagement.Text = strRegPath;
					
					strRegPath = KtRegistryCurrentUser.GenerateTitleGuidStandalone;
					if(!String.IsNullOrEmpty(strRegPath)) m_textBoxLicenseGUIDStandalone.Text = strRegPath;

					m_cmbTitle.Text = String.Empty;

					m_strTitleFilePath			= this.m_strWpPath + strTitleFile;
					// A missing title XML shows an error, closes the form and returns false.
					// GenerateTemplates_Load then calls Close a second time from its finally
					// block.
					if (!VerifyTitleXmlExists(m_strTitleFilePath, true))
					{
                        Close();
                        return false;
					}
                    else
                    {

                        try
                        {
                            KtDataAccess ktDataAccess = new KtDataAccess();
                            if (ktDataAccess.LoadDataFromTitleXml(m_strTitleFilePath))
                            { 
                                // Each item's Value becomes one combo entry, in list order.
                                // Selecting index 0 raises SelectedIndexChanged, which re-runs
                                // EnableDisableOkBtn.
                                m_listTitles = ktDataAccess.GetTitleListByID("list_Industries");
                                if (m_listTitles != null)
                                {
                                
                                    foreach (WorkpaperListItem item in m_listTitles.Items)
                                    {
                                        m_cmbTitle.Items.Add(item.Value);
                                    }
                                    
                                    if (m_cmbTitle.Items.Count > 0)
                            			m_cmbTitle.SelectedIndex = 0;
                                }
                                // Success requires only that the XML loaded. A missing or empty
                                // industries list still counts, leaving the combo box empty and
                                // Generate disabled.
                                bSuccess = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                            // The error message includes the XML path so the user can tell which
                            // file failed to load.
                            Galdalin.CommonLibrary.KtMessageBox.ShowError(ex.Message + "\n\n" + m_strTitleFilePath);
                        }
                    }
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					Galdalin.CommonLibrary.KtMessageBox.ShowError("Error initializing:  " + ex.Message);
				}
			}
			return bSuccess;
		}
		#endregion

		#region  Event Handlers
		/// <summary>
		/// Opens the folder dialog seeded with the current directory text. SelectedPath replaces
		/// the box whenever it is non-empty, and the box is written to whatever the dialog result
		/// was.
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e) 
		{
			using(FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					m_folderBrowserDialog.Description	= "Design: please provide text";
					m_folderBrowserDialog.SelectedPath	= m_txtDirectory.Text;
					m_folderBrowserDialog.ShowDialog();
					string strDir = m_folderBrowserDialog.SelectedPath;
					if(!String.IsNullOrEmpty(strDir)) m_txtDirectory.Text = strDir;
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				}
				finally
				{
					// Runs even when the dialog throws, so the Generate button always reflects the
					// current directory text.
					EnableDisableControls();
				}
			}
		}


		private void btnGenerate_Click(object sender, System.EventArgs e) 
		{
			using(FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// The && chain short-circuits. If input capture fails, no directory is
					// checked, and the overwrite question is asked only after the binder folder is
					// found. Repair mode skips the whole chain.
					if (RepairWorkpapersOnly ||
						(CaptureFormInputs() && 
						 VerifyBinderDirectoryExists(m_strWpPath, true) && 
						 VerifyOutputDirectory(m_txtDirectory.Text, true) && 
                         VerifyTitleHelpFile(true) ))
					{
						// The per-run counters and the log viewer are reset before m_bGenerating
						// is set, so OnTemplateResults never adds rows to a previous run's log.
						this.m_nTemplatesCreated		= 0;
						this.m_nTemplatesFailed			= 0;
						this.m_htmlViewer				= GenerateTemplatesLog.CreateViewer();
						this.m_bGenerating				= true;

						// With m_bGenerating set, this disables the inputs, greys the close and
						// minimize buttons and turns the Cancel button's text to "Cancel".
						this.EnableDisableControls();
						this.m_progressBar1.Value		= 0;

                        // Save engagement title license GUID
    					KtRegistryCurrentUser.GenerateTitleGuidEngagement = m_guidTitleLicenseEngagement.ToString();
    
    					// Save standalone title license GUID
    					KtRegistryCurrentUser.GenerateTitleGuidStandalone = m_guidTitleLicenseStandalone.ToString();

						try
						{
							// The worker receives this form and the directory text at this moment.
							// The captured settings are available through the form's public
							// fields.
							this.m_worker 					= new GenerateTemplatesWorker(this, m_txtDirectory.Text);
							this.m_worker.Start();
						}
						catch (Exception ex)
						{
							Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
							// A failure to create or start the worker is only traced. It marks the
							// run cancelled so any later GenerateUsingMSOffice call refuses to
							// run.
							this.m_bCancelled = true;
						}
					}
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					Galdalin.CommonLibrary.KtMessageBox.ShowError(ex.Message);
				}
			}
		}

		#region  Closing Functions
		/// <summary>
		/// While a worker exists, Cancel only flags cancellation, asks the worker to stop and
		/// refreshes the controls. The form closes only on a click made when no run is active.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e) 
		{
			using(FunctionTimer timer = new FunctionTimer())
			{
				if(this.m_worker != null)
				{
					this.m_bCancelled = true;
					this.m_worker.Cancel();
					EnableDisableControls();
				}
				else
					Close();
			}
		}
		#endregion
		#endregion

		#region  Input Validation
        /// <summary>
        /// A static check through KtMutexHelper. The error message appears only when bDisplayError
        /// is true, and exceptions count as not running.
        /// </summary>
        static bool VerifyEngagementRunning(bool bDisplayError)
        {
            bool bSuccess	= false;
            using(FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    if(KtMutexHelper.IsEngagementRunning())
                    {
                        bSuccess = true;
                    }
                    else
                    {
                        if(bDisplayError) Galdalin.CommonLibrary.KtMessageBox.ShowError(Galdalin_Engagement_Ex_MessageResources.Msg_GenerateTemplates_EngagementNotRunning);
                    }
                }
                catch(Exception ex) 
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    if(bDisplayError) Galdalin.CommonLibrary.KtMessageBox.ShowError(ex.Message);
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Succeeds only if the binder folder exists. When it is missing or the check throws, an
        /// error naming the path is shown.
        /// </summary>
        private bool VerifyBinderDirectoryExists(string strBinderPath, bool bDisplayError)
		{
			bool bSuccess	= false;
			using(FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					if(Directory.Exists(strBinderPath))
					{
						bSuccess = true;
					}
					else 
					{
						Galdalin.CommonLibrary.KtMessageBox.ShowError(Galdalin_Engagement_Ex_MessageResources.Msg_GenerateTemplates_MissingBinderDir + "\n\n" + strBinderPath);
					}
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					Galdalin.CommonLibrary.KtMessageBox.ShowError(ex.Message + "\n\n" + strBinderPath);
				}
			}
			return bSuccess;
		}

		/// <summary>
		/// Static so it can run before any instance state is loaded. It returns false on a missing
		/// file or an exception, and shows an error only when bDisplayError is true.
		/// </summary>
		private static bool VerifyTitleXmlExists(string strTitleXmlFile, bool bDisplayError)
		{
			bool bSuccess	= false;
			using(FunctionTimer timer = new FunctionTimer(strTitleXmlFile))
			{
				try
				{
					if(File.Exists(strTitleXmlFile))
					{
						bSuccess = true;
					}
					else 
					{
						if(bDisplayError) Galdalin.CommonLibrary.KtMessageBox.ShowError(Galdalin_Engagement_Ex_MessageResources.Msg_GenerateTemplates_MissingTitleXml + "\n\n" + strTitleXmlFile);
					}
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					if(bDisplayError) Galdalin.CommonLibrary.KtMessageBox.ShowError(ex.Message + "\n\n" + strTitleXmlFile);
				}
			}
			return bSuccess;
		}


        /// <summary>
        /// A directory that does not exist yet passes at once. An existing one passes only if the
        /// user answers Yes to the overwrite question, and No or an exception returns false.
        /// </summary>
        private bool VerifyOutputDirectory(string strOutputDirectory, bool bDisplayError)
		{
			bool bSuccess	= false;
			using(FunctionTimer timer = new FunctionTimer(strOutputDirectory))
			{
				try
				{
					if (!Directory.Exists(strOutputDirectory))
					{
						bSuccess = true;
					}
					else
					{
						if (KtMessageBox.ShowYesNo(
							Galdalin_Engagement_Ex_MessageResources.Msg_GenerateTemplates_AskOverwrite, 
							MessageBoxIcon.Question) == DialogResult.Yes)
						{
							bSuccess = true;
						}
					}
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					if(bDisplayError) Galdalin.CommonLibrary.KtMessageBox.ShowError(ex.Message + "\n\n" + strOutputDirectory);
				}
			}
			return bSuccess;
		}

		private	bool VerifyTitleHelpFile(bool bDisplayError)
		{
			bool		bSuccess = false;
			using(FunctionTimer timer = new FunctionTimer())
			{
                // Cleared first, so a failed lookup never leaves the previous run's help path
                // behind.
                m_strCHMfile                = string.Empty;
                Guid guidTitleHelpFile = Guid.Empty;
                try
                {
                    string strWarning = string.Empty;
                    DBAccessMgr dbAccessMgr = new DBAccessMgr();                    
                    // Asks the local database for the help document GUID of this binder under the
                    // current profile. An exception is traced and leaves the GUID empty, which the
                    // next block treats as missing.
                    guidTitleHelpFile = dbAccessMgr.GetTitleHelpDocGuid(
                        dbAccessMgr.LocalDBServer,
                        m_guidBinder,
                        dbAccessMgr.CurrentProfileGuid,
                        out strWarning);
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }

                try
                {
                    if (guidTitleHelpFile != Guid.Empty)
                    {
                        // ToString("B") gives the braced GUID in lower case here, joined to the
                        // binder folder with a .chm extension. Success needs the file to exist on
                        // disk.
                        m_strCHMfile = m_strWpPath + guidTitleHelpFile.ToString("B") + ".chm";
                        if (File.Exists(m_strCHMfile))
                        {
                            GaldalinTrace.WriteLine(m_strCHMfile);

                            bSuccess = true;
                        }               
                        
                    }

					// The same missing-help message is shown whether the GUID was empty or the
					// .chm file was absent.
					if (!bSuccess)
					{
						if(bDisplayError) 
						{
							Galdalin.CommonLibrary.KtMessageBox.ShowError(Galdalin_Engagement_Ex_MessageResources.Msg_GenerateTemplates_MissingTitleHelp);
						}
					}
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					if(bDisplayError) Galdalin.CommonLibrary.KtMessageBox.ShowError(ex + "\n\n" + m_strCHMfile);
				}
			}
			return bSuccess;
		}

		/// <summary>
		/// Copies the form's controls into the public fields. Parse failures in the date or year
		/// throw, and the outer catch turns them into an error message and a false result.
		/// </summary>
		private bool CaptureFormInputs()
		{
			bool bSuccess = false;
			using(FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					bool bInvalidGuids = false;

					this.m_strTitle						= m_cmbTitle.Text;
					this.m_strTitleVersion				= m_txtTitleVersion.Text;
                    if (!string.IsNullOrEmpty(m_mskTxtReleaseDate.Text))
                    { 
					    // DateTime.Parse uses the thread's current culture, so the masked
					    // MM/dd/yyyy text must match that culture's date order to parse as
					    // intended.
					    this.m_dtReleaseDate				= DateTime.Parse(m_mskTxtReleaseDate.Text);
                    }
                    if (!string.IsNullOrEmpty(m_maskedTextBoxKTTitleYear.Text))
                    {                    
                        // Convert.ToInt32 throws on text it cannot parse, such as a partly filled
                        // mask, and that ends the capture with an error.
                        this.m_nTitleYear                   = Convert.ToInt32(m_maskedTextBoxKTTitleYear.Text);
                    }
                    this.m_bUseNewGUIDsToGenerate       = m_checkBoxClearAllSavedGuid.Checked;
					this.m_bClearParentTitleGuid		= chkClearTitleParentGuid.Checked;
					this.m_bClearParentTemplateGuid		= chkClearTemplateParentGuid.Checked;
					
					//
					// Set default to empty
					//
					if(String.IsNullOrEmpty(this.m_textBoxLicenseGUIDEngagement.Text))
					{
						m_guidTitleLicenseEngagement = Guid.Empty;
					}
					else
					{
						try
						{
							m_guidTitleLicenseEngagement = new Guid(this.m_textBoxLicenseGUIDEngagement.Text);
						}
						catch(Exception ex) 
						{
							Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
							// A bad GUID only sets a flag, so both boxes are still parsed and a
							// single message covers either one or both.
							bInvalidGuids = true;
						}
					}
					
					//
					// Set default to empty
					//
					if(String.IsNullOrEmpty (this.m_textBoxLicenseGUIDStandalone.Text))
					{
						m_guidTitleLicenseStandalone = Guid.Empty; 
					}
					else
					{
						try
						{
							m_guidTitleLicenseStandalone = new Guid(this.m_textBoxLicenseGUIDStandalone.Text); 
						}
						catch(Exception ex) 
						{
							Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
							bInvalidGuids = true;
						}
					}


					if (bInvalidGuids)
					{
						Galdalin.CommonLibrary.KtMessageBox.ShowError(Galdalin_Engagement_Ex_MessageResources.Msg_Invalid_License_GUID);
					}
					else
					{
						bSuccess = true;
					}
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					Galdalin.CommonLibrary.KtMessageBox.ShowError(ex.Message);
					bSuccess = false;
				}
			}
			return bSuccess;
		}
		#endregion

		#region  Editing Workpaper Word Documents
        #region Helper
        /// <summary>
        /// Has the same signature as GenerateUsingMSOffice, so that method can be passed as a
        /// delegate.
        /// </summary>
        internal delegate void DelegateGenerateUsingMSOffice(GenerateTemplatesJob job);
		#endregion

		/// <summary>
		/// Runs one job unless the run was cancelled. Cancellation is raised as an exception so the
		/// caller sees the job fail rather than succeed silently.
		/// </summary>
		public void GenerateUsingMSOffice(GenerateTemplatesJob job)
		{
			using(FunctionTimer timer = new FunctionTimer(job.WorkpaperFilename))
			{
				try
				{
					if (m_bCancelled)
					{
						throw new GaldalinApplicationException("User Cancelled");
					}
					else
					{		
						job.Run();
					}
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					// Every exception is traced here and then rethrown unchanged to the caller.
					throw;
				}
				finally
				{
					// A garbage collection runs after every job, whether it succeeded, failed or
					// was cancelled.
					GarbageCollection.RunGC();
				}
			}
		}
		#endregion

		#region  Helpers

        #region Helper
        /// <summary>
        /// Has the same signature as OnTemplateResults, so that method can be passed as a delegate.
        /// </summary>
        internal delegate void DelegateTemplateResults(string strWpName, string strStatus, string strMessage);
		#endregion

		#region On Template Generation Results
		public void OnTemplateResults(string strWpName, string strStatus, string strMessage)
		{
			using(FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// Statuses are compared with the resource strings. A status equal to neither
					// still gets a log row but is counted in neither total.
					if(strStatus == Resources.IDS_SUCCESS)
					{
						this.m_nTemplatesCreated++;
					}
					else if(strStatus == Resources.IDS_ERROR)
					{
						this.m_nTemplatesFailed++;
					}

					HTMLLogViewer.HTML_Table_Row row = new HTMLLogViewer.HTML_Table_Row();
					// Each row gets a new braced GUID as its ID, and the three cells are then
					// attached to it by that ID in the order name, status, message.
					row.strID = Guid.NewGuid().ToString("B");
					this.m_htmlViewer.AddTableRow("tableWPReport", row);

					row.strClass="listing";

					HTMLLogViewer.HTML_Table_Cell cellTitle = new HTMLLogViewer.HTML_Table_Cell();
					cellTitle.strText = strWpName;
					this.m_htmlViewer.AddTableCell("tableWPReport", row.strID, cellTitle);

					HTMLLogViewer.HTML_Table_Cell cellStatus = new HTMLLogViewer.HTML_Table_Cell();
					cellStatus.strText = strStatus;
					this.m_htmlViewer.AddTableCell("tableWPReport", row.strID, cellStatus);						

					HTMLLogViewer.HTML_Table_Cell cellMessage= new HTMLLogViewer.HTML_Table_Cell();
					cellMessage.strText = strMessage;
					this.m_htmlViewer.AddTableCell("tableWPReport", row.strID, cellMessage);
				}
				catch(Exception ex) 
				{
					// A logging failure is traced and swallowed, so it never stops generation.
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				}
			}
		}		
		#endregion
				
		#region Enable/Disable Controls
		public void EnableDisableControls()
		{
			try
			{
				// Cancel State
                if (RepairWorkpapersOnly)
                {
                    m_cmbTitle.Enabled                  = false;
				    m_txtTitleVersion.Enabled			= false;
				    m_mskTxtReleaseDate.Enabled			= false;
				    m_txtDirectory.Enabled				= false;
				    m_linkLabelViewLog.Enabled			= false;
				    m_btnBrowse.Enabled					= false;
                    EnableMenuButton(SC_MINIMIZE,		false);
                    EnableMenuButton(SC_CLOSE,			false);
                    if (m_bGenerating && !m_bCancelled)
                    {
                        this.m_btnCancel.Text = "Cancel";
                    }
                    else
                    {
                        this.m_btnCancel.Text = "Close";
                    }
                }
                else
                {
				    // A cancelled run counts as not generating, so the controls return to the
				    // regular state even before OnThreadComplete.
				    if (m_bGenerating && !m_bCancelled)
				    {
					    this.m_btnCancel.Text				= "Cancel";

					    m_cmbTitle.Enabled					= false;
					    m_txtTitleVersion.Enabled			= false;
					    m_mskTxtReleaseDate.Enabled			= false;
					    m_txtDirectory.Enabled				= false;
					    m_linkLabelViewLog.Enabled			= false;
					    m_btnBrowse.Enabled					= false;
					    EnableMenuButton(SC_MINIMIZE,		false);
					    EnableMenuButton(SC_CLOSE,			false);
				    }

				    // Regular state
				    else
				    {
					    this.m_btnCancel.Text				= "Close";

					    m_cmbTitle.Enabled					= true;
					    m_txtTitleVersion.Enabled			= true;
					    m_mskTxtReleaseDate.Enabled			= true;
					    m_txtDirectory.Enabled				= true;
					    m_linkLabelViewLog.Enabled			= true;
					    m_btnBrowse.Enabled					= true;
					    EnableMenuButton(SC_MINIMIZE,		true);
					    EnableMenuButton(SC_CLOSE,			true);
				    }


                    // Forces an immediate repaint so the changed states show during long
                    // synchronous work.
                    Invalidate();
				    Update();
                }
			}
			catch(Exception ex) 
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
			}
			finally
			{
				// Always re-evaluates the Generate button last, even after an exception.
				EnableDisableOkBtn();
			}
		}

		// Helper to disable the form close box
		private void EnableMenuButton(int nButton, bool bEnable)
		{
			// Reading Handle creates the window handle if needed. GetSystemMenu with 0 returns the
			// window's own system menu for changing instead of resetting it.
			IntPtr hMenu = this.Handle;
			int		hSysMenu = Win32API.GetSystemMenu(hMenu, 0);
			

			// SC_CLOSE does not work with MinimizeBox
			if(bEnable)
			{
				if(nButton == SC_CLOSE)
				{
					Win32API.EnableMenuItem(hSysMenu, nButton, MF_BYCOMMAND | MF_ENABLED );
				}
				else if (nButton == SC_MINIMIZE)
				{
					MinimizeBox = true;
				}
			}
			else
			{
				if(nButton == SC_CLOSE)
				{
					Win32API.EnableMenuItem(hSysMenu, nButton, MF_BYCOMMAND | MF_GRAYED );
				}
				else if (nButton == SC_MINIMIZE)
				{
					MinimizeBox = false;
				}
			}
		}	

		// Helper to Disable and Enable the Generate button
		private void EnableDisableOkBtn()
		{
			bool bEnable = false;
			try
			{
                // In repair mode, Generate is enabled whenever no run is in progress.
                if (RepairWorkpapersOnly)
                {
                    if (!m_bGenerating)
                    {
                        bEnable = true;
                    }
                }
                else
                {
                    // Convert.ToInt64 throws on empty or non-numeric text, and the catch then
                    // disables the button. "7" passes the range test, "0" and "100" fail it, and
                    // "abc" throws.
                    long lVersion = Convert.ToInt64(m_txtTitleVersion.Text.Trim());
				    if (!m_bGenerating)
				    {
					    // Besides a version from 1 to 99, this needs a directory, a title and a
					    // completely filled release-date mask.
					    if (lVersion >= 1 && 
						    lVersion <= 99 &&
						    this.m_txtDirectory.Text.Length > 0 && 
						    this.m_txtTitleVersion.Text.Length > 0 && 
						    this.m_cmbTitle.Text.Length > 0 && 
						    this.m_mskTxtReleaseDate.MaskFull)
					    {
						    bEnable = true;
					    }
				    }
                }
			}
			catch
			{
				bEnable = false;
			}
			finally
			{
				// The button is always assigned, so it is disabled after any exception.
				m_btnGenerate.Enabled = bEnable;
			}
		}

		/// <summary>
		/// These change handlers re-check the Generate button after every edit of a field that
		/// EnableDisableOkBtn tests.
		/// </summary>
		private void txtDirectory_TextChanged(object sender, System.EventArgs e) 
		{
			EnableDisableOkBtn();
		}

		private void mskTxtReleaseDate_TextChanged(object sender, System.EventArgs e) 
		{
			EnableDisableOkBtn();
		}

		private void txtTitleVersion_TextChanged(object sender, System.EventArgs e) 
		{
			EnableDisableOkBtn();
		}

		private void cmbTitle_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			EnableDisableOkBtn();
		}
		#endregion
		#endregion

		#region Update Progress Control
		#region Update Progress CB w/
		public void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			try
			{	    
				// The percentage must stay within the 0 to 100 range set in Load. An out-of-range
				// value makes ProgressBar throw, and the exception is only traced.
				this.m_progressBar1.Value = e.ProgressPercentage;
			}
			catch(Exception ex) 
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
			}
		}
		#endregion
		#endregion

		#region  Thread Complete CB
		public void OnThreadComplete(Object sender, RunWorkerCompletedEventArgs e)
		{
			using(FunctionTimer timer = new FunctionTimer())
			{					
				try
				{
					// Each step has its own try, so a failure while showing the error does not
					// skip writing the log or resetting the state.
					try
					{
						// A worker error is shown once and then cleared, so a repeated completion
						// call does not show it again.
						if (this.m_worker != null && 
							!String.IsNullOrEmpty(this.m_worker.m_strDisplayErrorOnThreadComplete))
						{
							Galdalin.CommonLibrary.KtMessageBox.ShowError(this.m_worker.m_strDisplayErrorOnThreadComplete);
							this.m_worker.m_strDisplayErrorOnThreadComplete = string.Empty;
						}
					}
					catch(Exception ex) 
					{
						Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					}
				
					try
					{
						this.m_linkLabelViewLog.Enabled	= true;
						if (this.m_htmlViewer != null)
						{
							// Writes the log with the success and failure counts collected by
							// OnTemplateResults.
							GenerateTemplatesLog.Write(this.m_htmlViewer, 
								this.m_nTemplatesCreated, 
								this.m_nTemplatesFailed);
						}

						// Clearing both flags before EnableDisableControls returns the controls to
						// their idle state and re-enables the window's close and minimize buttons.
						this.m_bCancelled				= false;
						this.m_bGenerating				= false;
						this.EnableDisableControls();
					}
					catch(Exception ex) 
					{
						Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					}
				}
				finally
				{
					// Quits the Excel and Word instances and drops the worker even if the steps
					// above failed, so the next Cancel click closes the form.
					GenerateTemplatesExcel.QuitExcelInstance();
					GenerateTemplatesWord.QuitWordInstance();

					this.m_worker			= null;
				}
			}
		}
		#endregion

		#region  Log Viewing
		private void linkLabelViewLog_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			using(FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// The log can be viewed only after a Generate click has created a viewer.
					// Before that, the link does nothing.
					if(this.m_htmlViewer != null)
					{
						GenerateTemplatesLog.View(this.m_htmlViewer);
					}
				}
				catch(Exception ex) 
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				}
			}
		}
		#endregion
    }
}
