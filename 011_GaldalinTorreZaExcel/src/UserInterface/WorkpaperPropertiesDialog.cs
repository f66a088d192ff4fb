/*
 * Read-only Windows Forms dialog that shows a workpaper's type, description, industry and
 * engagement types, and two template version strings. The constructor builds the controls.
 * RefreshTemplateVersion then writes both version strings into the shared WorkpaperProperties
 * object, and LoadValues copies every field of that object into the controls. F1 on the form or on
 * any of its four text boxes, and the Help button, all lead to DisplayHelpTopic. Errors are traced
 * everywhere; only the constructor and LoadValues rethrow them.
 */
using System;
using System.Windows.Forms;

using Galdalin.TorreZa.Excel.BusinessLogic;
using Galdalin.TorreZa.Excel.Helper.Resources;
using ExcelHelper = Galdalin.TorreZa.Excel;
using BusinessLogic = Galdalin.TorreZa.Excel.BusinessLogic;
using KT=Galdalin.TorreZa.DataAccess;
using OAuth = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using System.IO;
using Galdalin.Engagement.DataAccess;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Excel.UserInterface
{
	public class WorkpaperPropertiesDialog : System.Windows.Forms.Form
	{
		#region Designer Variables
		private System.Windows.Forms.Button m_btnClose;
        private System.Windows.Forms.Button m_btnHelp;
		private System.Windows.Forms.Label m_lblIndustryType;
		private System.Windows.Forms.TextBox m_txtWorkpaperType;
        private System.ComponentModel.IContainer components;
        #endregion

	    #region Member Variables
        /// <summary>
        /// Shared state for the dialog: RefreshTemplateVersion writes its two version fields and
        /// LoadValues reads all of its fields. It is created as a field initializer, so it exists
        /// before the constructor body runs.
        /// </summary>
        BusinessLogic.WorkpaperProperties m_WPProperties = new BusinessLogic.WorkpaperProperties();
        private System.Windows.Forms.TextBox m_txtWorkpaperDescription;
        private System.Windows.Forms.TextBox m_txtIndustryType;
        private System.Windows.Forms.TextBox m_txtEngagementType;
        private System.Windows.Forms.Panel panTemplateVersion;
        private Label lblDisplayWorkpaperTemplateVersion;
        private Label lblDisplayLatestTemplateVersion;
        private Label lblWorkpaperTemplateVersion;
        private Label lblLatestTemplateVersion;
        private Label lblTemplateVersion;
		#endregion

        #region Construction
		/// <summary>
		/// Order matters here. InitializeComponent must run first because LoadValues assigns to
		/// controls it creates. RefreshTemplateVersion must precede LoadValues so the version
		/// labels show the freshly discovered values. Any exception is traced and rethrown, so the
		/// caller gets no dialog.
		/// </summary>
		public WorkpaperPropertiesDialog()
		{
            using(FunctionTimer timer = new FunctionTimer())
            {
		        try
		        {
				    //
				    // Required for Windows Form Designer support
				    //
				    InitializeComponent();
                    RefreshTemplateVersion();
                    LoadValues();
		        }
		        catch( Exception exc )
		        {
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
		            throw;
		        }
            }
		}
		#endregion

		#region Private Methods
        private void LoadValues()
        {
            using(FunctionTimer timer = new FunctionTimer())
            {
                try
		        {
                    // Load values
				    m_txtWorkpaperType.Text = m_WPProperties.WorkpaperType;
				    m_txtWorkpaperDescription.Text = m_WPProperties.WorkpaperDescription;
                    // Industry type is stored as pipe-separated entries, each shown on its own
                    // line of the multiline box. For example, "Retail|Banking" yields two lines,
                    // and an empty string yields one empty line.
                    String[] strIndustryTypeArray = m_WPProperties.IndustryType.Split(new char[] { '|' });
                    m_txtIndustryType.Lines = strIndustryTypeArray;
                    // Engagement type uses the same pipe-separated format as industry type, one
                    // entry per line.
                    String[] strEngagementArray = m_WPProperties.EngagementType.Split(new char[] { '|' });
                    m_txtEngagementType.Lines = strEngagementArray;                    
                    // If RefreshTemplateVersion failed, these labels show whatever the properties
                    // object held before the lookup.
                    lblDisplayLatestTemplateVersion.Text = m_WPProperties.LatestTemplateVersion;
                    lblDisplayWorkpaperTemplateVersion.Text = m_WPProperties.WorkpaperTemplateVersion;
                    
		        }
		        catch( Exception exc )
		        {
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
		            throw;
		        }
            }
        }
		/// <summary>
		/// Wired to the Help button in InitializeComponent.
		/// </summary>
		private void m_btnHelp_Click(object sender, System.EventArgs e)
		{
			DisplayHelpTopic();
		}
		
		/// <summary>
		/// Form-level KeyDown handler; F1 opens the same topic as the Help button.
		/// </summary>
		private void WorkpaperPropertiesDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
			{
				DisplayHelpTopic();
			}
		}

		/// <summary>
		/// Picks the help file by the stand-alone flag: the stand-alone file name comes from
		/// resources, otherwise the file comes from HelpFileManager. Both are joined to the
		/// application path. Failures are only traced, so a help problem never propagates out of a
		/// key or click handler.
		/// </summary>
		private void DisplayHelpTopic()
		{
            using(FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    string strHelpFile;
                    if (Globals.ThisWorkbook.IsThisWorkbookKTStandAlone) 
                    {
                        strHelpFile = Path.Combine(Globals.ThisWorkbook.ApplicationPath, Galdalin.TorreZa.Excel.Helper.Resources.Resources.StandaloneHelpFileName);
                    }
                    else
                        strHelpFile = Path.Combine(Globals.ThisWorkbook.ApplicationPath, HelpFileManager.m_strWMHelpFile);
                    
                    HelpFileManager MyHelp = new HelpFileManager(strHelpFile);
                    // The same flag then selects the matching topic id, converted from the enum to
                    // an int for ShowHTMLHelp.
                    if (Globals.ThisWorkbook.IsThisWorkbookKTStandAlone == true)
					{
						MyHelp.ShowHTMLHelp( Convert.ToInt32( HelpFileManager.KT_HH_HelpTopic.ksEFTWorkpaperPropertiesDialog), 0);
					}
					else
					{
						MyHelp.ShowHTMLHelp( Convert.ToInt32( HelpFileManager.KT_HH_HelpTopic.kxlKTWorkpaperPropertiesDialog), 0);
					}
                }
                catch( Exception exc )
                {
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                }
            }
		}

		/// <summary>
		/// This handler and the three below are identical: each routes F1 from one read-only text
		/// box to the help topic. Each is wired in InitializeComponent.
		/// </summary>
		private void WorkpaperType_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
			{
				DisplayHelpTopic();
			}
		}

		private void WorkpaperDescription_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
			{
				DisplayHelpTopic();
			}
		}

		private void IndustryType_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
			{
				DisplayHelpTopic();
			}
		}

		private void EngagementType_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
			{
				DisplayHelpTopic();
			}
		}

        /// <summary>
        /// Asks a new DBAccessMgr for the latest template version and for the version this workbook
        /// uses. Both calls pass the workbook's full path plus the license GUID, template GUID and
        /// release date from the workpaper metadata. Exceptions are traced and swallowed so the
        /// dialog still opens. If the first call throws, neither version is set; if the second
        /// throws, only the latest version is set.
        /// </summary>
        private void RefreshTemplateVersion()
        {   
            try
            {
                DBAccessMgr m_EngDBAccessMgr = new DBAccessMgr();

                m_WPProperties.LatestTemplateVersion = m_EngDBAccessMgr.DiscoverLatestTemplate(Globals.ThisWorkbook.FullName, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STTitleLicenseGUID, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STWPTemplateGUID, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STTitleReleaseDate);
                m_WPProperties.WorkpaperTemplateVersion = m_EngDBAccessMgr.DiscoverTemplate(Globals.ThisWorkbook.FullName, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STTitleLicenseGUID, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STWPTemplateGUID, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STTitleReleaseDate);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
        #region Designer Methods
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer components only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkpaperPropertiesDialog));
			this.m_btnClose = new System.Windows.Forms.Button();
			this.m_btnHelp = new System.Windows.Forms.Button();
			this.m_lblIndustryType = new System.Windows.Forms.Label();
			this.m_txtWorkpaperType = new System.Windows.Forms.TextBox();
			this.m_txtWorkpaperDescription = new System.Windows.Forms.TextBox();
			this.m_txtIndustryType = new System.Windows.Forms.TextBox();
			this.m_txtEngagementType = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label m_lblWorkpaperType = new System.Windows.Forms.Label();
			System.Windows.Forms.Label m_lblWorkpaperDescription = new System.Windows.Forms.Label();
			System.Windows.Forms.Label m_lblEngagementType = new System.Windows.Forms.Label();
            this.panTemplateVersion = new System.Windows.Forms.Panel();
            this.lblDisplayWorkpaperTemplateVersion = new System.Windows.Forms.Label();
            this.lblDisplayLatestTemplateVersion = new System.Windows.Forms.Label();
            this.lblWorkpaperTemplateVersion = new System.Windows.Forms.Label();
            this.lblLatestTemplateVersion = new System.Windows.Forms.Label();
            this.lblTemplateVersion = new System.Windows.Forms.Label();
            this.panTemplateVersion.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lblWorkpaperType
			// 
			m_lblWorkpaperType.AutoSize = true;
			m_lblWorkpaperType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_lblWorkpaperType.Location = new System.Drawing.Point(12, 16);
			m_lblWorkpaperType.Name = "m_lblWorkpaperType";
			m_lblWorkpaperType.Size = new System.Drawing.Size(  99, 13);
			m_lblWorkpaperType.TabIndex = 0;
			m_lblWorkpaperType.Text = "Workpaper type";
			// 
			// m_lblWorkpaperDescription
			// 
			m_lblWorkpaperDescription.AutoSize = true;
			m_lblWorkpaperDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_lblWorkpaperDescription.Location = new System.Drawing.Point(12, 64);
			m_lblWorkpaperDescription.Name = "m_lblWorkpaperDescription";
			m_lblWorkpaperDescription.Size = new System.Drawing.Size(  136, 13);
			m_lblWorkpaperDescription.TabIndex = 2;
			m_lblWorkpaperDescription.Text = "Workpaper description";
			// 
			// m_lblEngagementType
			// 
			m_lblEngagementType.AutoSize = true;
			m_lblEngagementType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_lblEngagementType.Location = new System.Drawing.Point(12, 267);
			m_lblEngagementType.Name = "m_lblEngagementType";
			m_lblEngagementType.Size = new System.Drawing.Size(  107, 13);
			m_lblEngagementType.TabIndex = 6;
			m_lblEngagementType.Text = "Engagement type";
			// 
			// m_btnClose
			// 
			this.m_btnClose.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnClose.Location = new System.Drawing.Point(124, 599);
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Size = new System.Drawing.Size(75, 23);
			this.m_btnClose.TabIndex = 8;
			this.m_btnClose.Text = "Close";
			this.m_btnClose.UseVisualStyleBackColor = true;
			// 
			// m_btnHelp
			// 
			this.m_btnHelp.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_btnHelp.Location = new System.Drawing.Point(205, 599);
			this.m_btnHelp.Name = "m_btnHelp";
			this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
			this.m_btnHelp.TabIndex = 9;
			this.m_btnHelp.Text = "&Help";
			this.m_btnHelp.UseVisualStyleBackColor = true;
			this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
			// 
			// m_lblIndustryType
			// 
			this.m_lblIndustryType.AutoSize = true;
			this.m_lblIndustryType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblIndustryType.Location = new System.Drawing.Point(12, 183);
			this.m_lblIndustryType.Name = "m_lblIndustryType";
			this.m_lblIndustryType.Size = new System.Drawing.Size(   85, 13);
			this.m_lblIndustryType.TabIndex = 4;
			this.m_lblIndustryType.Text = "Industry type";
			// 
			// m_txtWorkpaperType
			// 
			this.m_txtWorkpaperType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtWorkpaperType.Location = new System.Drawing.Point(15, 32);
			this.m_txtWorkpaperType.Name = "m_txtWorkpaperType";
			this.m_txtWorkpaperType.ReadOnly = true;
			this.m_txtWorkpaperType.Size = new System.Drawing.Size(265, 21);
			this.m_txtWorkpaperType.TabIndex = 1;
			this.m_txtWorkpaperType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WorkpaperType_KeyDown);
			// 
			// m_txtWorkpaperDescription
			// 
			this.m_txtWorkpaperDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtWorkpaperDescription.Location = new System.Drawing.Point(15, 80);
			this.m_txtWorkpaperDescription.Multiline = true;
			this.m_txtWorkpaperDescription.Name = "m_txtWorkpaperDescription";
			this.m_txtWorkpaperDescription.ReadOnly = true;
			this.m_txtWorkpaperDescription.Size = new System.Drawing.Size(265, 90);
			this.m_txtWorkpaperDescription.TabIndex = 3;
			this.m_txtWorkpaperDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WorkpaperDescription_KeyDown);
			// 
			// m_txtIndustryType
			// 
			this.m_txtIndustryType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtIndustryType.Location = new System.Drawing.Point(15, 199);
			this.m_txtIndustryType.Multiline = true;
			this.m_txtIndustryType.Name = "m_txtIndustryType";
			this.m_txtIndustryType.ReadOnly = true;
			this.m_txtIndustryType.Size = new System.Drawing.Size(265, 57);
			this.m_txtIndustryType.TabIndex = 5;
			this.m_txtIndustryType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IndustryType_KeyDown);
			// 
			// m_txtEngagementType
			// 
			this.m_txtEngagementType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtEngagementType.Location = new System.Drawing.Point(15, 283);
			this.m_txtEngagementType.Multiline = true;
			this.m_txtEngagementType.Name = "m_txtEngagementType";
			this.m_txtEngagementType.ReadOnly = true;
			this.m_txtEngagementType.Size = new System.Drawing.Size(265, 57);
			this.m_txtEngagementType.TabIndex = 7;
			this.m_txtEngagementType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EngagementType_KeyDown);
			// 
			// panTemplateVersion
			// 
			this.panTemplateVersion.BackColor = System.Drawing.Color.Transparent;
			this.panTemplateVersion.Controls.Add(this.lblDisplayWorkpaperTemplateVersion);
			this.panTemplateVersion.Controls.Add(this.lblDisplayLatestTemplateVersion);
			this.panTemplateVersion.Controls.Add(this.lblWorkpaperTemplateVersion);
			this.panTemplateVersion.Controls.Add(this.lblLatestTemplateVersion);
			this.panTemplateVersion.Controls.Add(this.lblTemplateVersion);
			this.panTemplateVersion.Location = new System.Drawing.Point(10, 346);
			this.panTemplateVersion.Name = "panTemplateVersion";
			this.panTemplateVersion.Size = new System.Drawing.Size(251, 243);
			this.panTemplateVersion.TabIndex = 53;
			// 
			// lblDisplayWorkpaperTemplateVersion
			// 
			this.lblDisplayWorkpaperTemplateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.lblDisplayWorkpaperTemplateVersion.AutoEllipsis = true;
			this.lblDisplayWorkpaperTemplateVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblDisplayWorkpaperTemplateVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDisplayWorkpaperTemplateVersion.Location = new System.Drawing.Point(11, 160);
			this.lblDisplayWorkpaperTemplateVersion.Name = "lblDisplayWorkpaperTemplateVersion";
			this.lblDisplayWorkpaperTemplateVersion.Size = new System.Drawing.Size(231, 74);
			this.lblDisplayWorkpaperTemplateVersion.TabIndex = 46;
			this.lblDisplayWorkpaperTemplateVersion.Text = "Workpaper TemplateVersion";
			// 
			// lblDisplayLatestTemplateVersion
			// 
			this.lblDisplayLatestTemplateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.lblDisplayLatestTemplateVersion.AutoEllipsis = true;
			this.lblDisplayLatestTemplateVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblDisplayLatestTemplateVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDisplayLatestTemplateVersion.Location = new System.Drawing.Point(11, 53);
			this.lblDisplayLatestTemplateVersion.Name = "lblDisplayLatestTemplateVersion";
			this.lblDisplayLatestTemplateVersion.Size = new System.Drawing.Size(231, 76);
			this.lblDisplayLatestTemplateVersion.TabIndex = 46;
			this.lblDisplayLatestTemplateVersion.Text = "Latest Template Version";
			// 
			// lblWorkpaperTemplateVersion
			// 
			this.lblWorkpaperTemplateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.lblWorkpaperTemplateVersion.AutoEllipsis = true;
			this.lblWorkpaperTemplateVersion.AutoSize = true;
			this.lblWorkpaperTemplateVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblWorkpaperTemplateVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblWorkpaperTemplateVersion.Location = new System.Drawing.Point(11, 138);
			this.lblWorkpaperTemplateVersion.Name = "lblWorkpaperTemplateVersion";
			this.lblWorkpaperTemplateVersion.Size = new System.Drawing.Size(172, 13);
			this.lblWorkpaperTemplateVersion.TabIndex = 46;
			this.lblWorkpaperTemplateVersion.Text = "Workpaper Template Version";
			// 
			// lblLatestTemplateVersion
			// 
			this.lblLatestTemplateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.lblLatestTemplateVersion.AutoEllipsis = true;
			this.lblLatestTemplateVersion.AutoSize = true;
			this.lblLatestTemplateVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblLatestTemplateVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLatestTemplateVersion.Location = new System.Drawing.Point(11, 31);
			this.lblLatestTemplateVersion.Name = "lblLatestTemplateVersion";
			this.lblLatestTemplateVersion.Size = new System.Drawing.Size(145, 13);
			this.lblLatestTemplateVersion.TabIndex = 46;
			this.lblLatestTemplateVersion.Text = "Latest Template Version";
			// 
			// lblTemplateVersion
			// 
			this.lblTemplateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.lblTemplateVersion.AutoEllipsis = true;
			this.lblTemplateVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblTemplateVersion.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTemplateVersion.Location = new System.Drawing.Point(1, 9);
			this.lblTemplateVersion.Name = "lblTemplateVersion";
			this.lblTemplateVersion.Size = new System.Drawing.Size(241, 17);
			this.lblTemplateVersion.TabIndex = 46;
			this.lblTemplateVersion.Text = "Template Version";
			// 
			// WorkpaperPropertiesDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_btnClose;
			this.ClientSize = new System.Drawing.Size(298, 634);
			this.Controls.Add(this.panTemplateVersion);
			this.Controls.Add(this.m_txtEngagementType);
			this.Controls.Add(this.m_txtIndustryType);
			this.Controls.Add(this.m_txtWorkpaperDescription);
			this.Controls.Add(this.m_txtWorkpaperType);
			this.Controls.Add(m_lblEngagementType);
			this.Controls.Add(this.m_lblIndustryType);
			this.Controls.Add(m_lblWorkpaperDescription);
			this.Controls.Add(m_lblWorkpaperType);
			this.Controls.Add(this.m_btnHelp);
			this.Controls.Add(this.m_btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WorkpaperPropertiesDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Workpaper Properties";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WorkpaperPropertiesDialog_KeyDown);
			this.panTemplateVersion.ResumeLayout(false);
			this.panTemplateVersion.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
