/*
 * Builds an HTML summary of the chosen backup or restore settings and shows it in an embedded
 * WebBrowser on the wizard's confirmation page. OnSetActive drives the sequence: it enables Back
 * and Next, calls GenerateHTMLReport to rebuild the shared m_strHTML buffer and relabel the page
 * for the selected operation, then calls GotoURL to load about:blank and write the buffer into the
 * document, and finally registers the page as the document's UI handler. The Save As and Print
 * buttons write the same buffer to disk, so both use the report from the most recent activation.
 * Each document-host handler method either has an empty body or sets its out parameter to null or
 * an empty string.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Data;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using MELRILIX.BackupRestoreUtil.BL.Restore;
using MELRILIX.BackupRestoreUtil;
using System.Reflection;
using System.Net;

namespace MELRILIX.BackupRestoreUtil
{
	/// <summary>
	/// Confirmation page showing a summary report of the selected settings.
	/// </summary>
	public class ConfirmPage : BRWizardPage, MsHtmHstInterop.IDocHostUIHandler
	{
		/// <summary>
		/// Shared report buffer, filled by GenerateHTMLReport and read by GotoURL, BtnSaveAs_Click
		/// and BtnPrint_Click; the initial "&lt;html&gt;" text is removed when the first report is
		/// generated.
		/// </summary>
		private StringBuilder m_strHTML = new StringBuilder("<html>");
		private System.Windows.Forms.Label lbl_settings;
		private WebBrowser WebBrowser1;
		private Label lbl_clickButton;
		private Button BtnPrint;
		private Button BtnSaveAs;
		private PrintDocument printDocument1;
		private PrintPreviewDialog printPreviewDialog1;
		private PrintDialog printDialog1;
		private System.ComponentModel.IContainer components;

		#region Private Methods

		public ConfirmPage()
		{
			InitializeComponent();

			// The browser is created here rather than in InitializeComponent. SetBounds runs after
			// Size, so the final bounds are 590 by 260 at (40, 130), and DockStyle.None keeps
			// those bounds from being overridden.
			WebBrowser1 = new System.Windows.Forms.WebBrowser();
			WebBrowser1.Size = new System.Drawing.Size(600, 260);
			WebBrowser1.TabIndex = 3;
			WebBrowser1.SetBounds(40, 130, 590, 260);
			WebBrowser1.Dock = System.Windows.Forms.DockStyle.None;
			this.Controls.Add(WebBrowser1);

			// Runs after InitializeComponent, so this text replaces whatever the resources applied
			// to lbl_Top.
			this.lbl_Top.Text = BackupRestoreWizard.resMgr.GetString("COMPLETING_GALDALIN_BACKUP_RESTORE");
		}
		/// <summary>
		/// Navigates the web browser and writes the report into it
		/// </summary>
		/// <param name="theURL"></param>
		public void GotoURL(string theURL)
		{
			// Either reuses the loaded document by clearing and rewriting it, or navigates first
			// and waits for a body before setting its HTML.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				Object objEmpty = System.Reflection.Missing.Value;
				// Document is checked first, so the body property, which dereferences Document, is
				// not evaluated when no document exists yet.
				if (this.WebBrowser1.Document == null || this.body == null)
					this.WebBrowser1.Navigate(theURL);
				if (this.body != null)
				{
					// Clearing, writing the whole buffer and then calling close() finishes the
					// document write so the new report replaces the old one instead of being
					// appended.
					mshtml.IHTMLDocument2 doc = this.WebBrowser1.Document.DomDocument as mshtml.IHTMLDocument2;
					this.body.innerHTML = "";
					doc.clear();
					doc.writeln(m_strHTML.ToString(0, m_strHTML.Length));
					doc.close();
				}
				else
				{
					// Navigation completes on the UI thread, so DoEvents pumps messages until the
					// browser has produced a body element.
					while (this.body == null)
					{
						Application.DoEvents();
					}
					this.body.innerHTML = m_strHTML.ToString(0, m_strHTML.Length);
				}
			}
			catch (System.Runtime.InteropServices.COMException excep)
			{
				MessageBox.Show(this, excep.Message,
					BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			catch (Exception exception)
			{
				MessageBox.Show(this, exception.Message,
					BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on success and after either catch, so the wait cursor is always restored.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Generates html which is to be displayed as report.
		/// It also retreives necessary information from the UI.
		/// </summary>

		private bool GenerateHTMLReport()
		{
			// Returns false when the binder grid yields no selection array or when building the
			// HTML throws, and OnSetActive then stops before loading the browser.
			string selected = "";
			string fileName = string.Empty;
			string fileDirectory = string.Empty;
            List<string> individualFilesListForLogBackupBuilder = new List<string>();
            bool isIndividualFileListAvailable = false;

			// Empties the buffer so that activating the page again, for example after Back then
			// Next, does not append a second report.
			m_strHTML.Remove(0, m_strHTML.Length);

            // When listing is on, only chain files marked for restore are reported, and
            // fileDirectory ends up as the directory of the last such file.
            if (Wizard.ListBackupFilesOnConfirmPage)
            {
                isIndividualFileListAvailable = true;
                foreach (BackupFile file in Wizard.BackupChainBuilder.BackupFileChain)
                {
                    if (file.SelectedForRestore)
                    {
                        individualFilesListForLogBackupBuilder.Add(file.Name);
                        fileDirectory = file.Directory;
                    }
                }
            }
            else
            {
                // The text box value may be wrapped in brackets, so they are trimmed before
                // splitting; for example "[C:\Backups\db.bak]" gives directory "C:\Backups" and
                // name "db.bak".
                fileName = Wizard.GetSecondPage().tbFileNameValue.Text;
                fileName = fileName.TrimStart('[');
                fileName = fileName.TrimEnd(']');
                fileDirectory = Path.GetDirectoryName(fileName);
                fileName = Path.GetFileName(fileName);
            }
            
			// Binder restore is tested before the backup types, and OS restore is tested last. If
			// none of these match, selected stays empty and the labels and Next text keep their
			// previous values.
			if (Wizard.IsBinderRestore)
			{
				selected = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_BINDER_ONLY");
				this.lbl_settings.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_SETTINGS_AS_FOLLOWS");
				this.lbl_clickButton.Text = BackupRestoreWizard.resMgr.GetString("LBL_CLICK_RESTORE_BUTTON_TO_START");
				this.lbl_Bottom.Text = BackupRestoreWizard.resMgr.GetString("LBL_REVIEW_RESTORE_SETTINGS");
				Wizard.SetNextButtonText(BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_BUTTON"));
			}
			else if (Wizard.externalBackupType == ExternalBackupType.Differencial)
			{
				selected = BackupRestoreWizard.resMgr.GetString("LBL_INCREM_BACKUP");
				this.lbl_settings.Text = BackupRestoreWizard.resMgr.GetString("LBL_BACKUP_SETTINGS_AS_FOLLOWS");
				this.lbl_clickButton.Text = BackupRestoreWizard.resMgr.GetString("LBL_CLICK_BACKUP_TO_START");
				this.lbl_Bottom.Text = BackupRestoreWizard.resMgr.GetString("LBL_REVIEW_BACKUP_SETTINGS");
				Wizard.SetNextButtonText(BackupRestoreWizard.resMgr.GetString("LBL_BACKUP_BUTTON"));
			}
			else if (Wizard.externalBackupType == ExternalBackupType.Full)
			{
				selected = BackupRestoreWizard.resMgr.GetString("LBL_FULL_BACKUP");
				this.lbl_settings.Text = BackupRestoreWizard.resMgr.GetString("LBL_BACKUP_SETTINGS_AS_FOLLOWS");
				this.lbl_clickButton.Text = BackupRestoreWizard.resMgr.GetString("LBL_CLICK_BACKUP_TO_START");
				this.lbl_Bottom.Text = BackupRestoreWizard.resMgr.GetString("LBL_REVIEW_BACKUP_SETTINGS");
				Wizard.SetNextButtonText(BackupRestoreWizard.resMgr.GetString("LBL_BACKUP_BUTTON"));

			}
			else if (Wizard.externalBackupType == ExternalBackupType.TransactionLog)
			{
				selected = BackupRestoreWizard.resMgr.GetString("LBL_TRANSACTION_LOG_BACKUP");
				this.lbl_settings.Text = BackupRestoreWizard.resMgr.GetString("LBL_BACKUP_SETTINGS_AS_FOLLOWS");
				this.lbl_clickButton.Text = BackupRestoreWizard.resMgr.GetString("LBL_CLICK_BACKUP_TO_START");
				this.lbl_Bottom.Text = BackupRestoreWizard.resMgr.GetString("LBL_REVIEW_BACKUP_SETTINGS");
				Wizard.SetNextButtonText(BackupRestoreWizard.resMgr.GetString("LBL_BACKUP_BUTTON"));

			}
            else if (Wizard.IsOSRestore)
			{
				selected = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_OS");
				this.lbl_settings.Text = BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_SETTINGS_AS_FOLLOWS");
				this.lbl_clickButton.Text = BackupRestoreWizard.resMgr.GetString("LBL_CLICK_RESTORE_BUTTON_TO_START");
				this.lbl_Bottom.Text = BackupRestoreWizard.resMgr.GetString("LBL_REVIEW_RESTORE_SETTINGS");
				Wizard.SetNextButtonText(BackupRestoreWizard.resMgr.GetString("LBL_RESTORE_BUTTON"));

			}

			try
			{
				m_strHTML.Append("<head><title>" + BackupRestoreWizard.resMgr.GetString("DATABASE_BR_SUMMARY_REPORT") + "</title>" +
					"<STYLE TYPE='text/css'>BODY{font-family:Tahoma; font-size:9pt;}" +
					"TABLE{cellpadding:1;cellspacing:1; WIDTH:880px; font-family:Tahoma; font-size:9pt;}" +
					"TH{BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;}" +
					".ReportHeader{width:880px; font-size:9pt; text-align:left; background-color: #006699; color: white; font-weight:bold;}" +
					".SectionHeader{width:880px; font-size:9pt; text-align:left; background-color: #6699CC; color: white; font-weight:bold;}" +
					"</STYLE></head><body>");

				m_strHTML.Append("<div style =" +
					"'width:880px; height:24px; line-height:24px; font-size:9pt; text-align:left; background-color: #006699; color: white; font-weight:bold;' >" +
					"&nbsp;" + BackupRestoreWizard.resMgr.GetString("DATABASE_BR_SUMMARY_REPORT") +
					"</div>" +
					"<br><br>");

				m_strHTML.Append("<div style =" +
					"'width:880px; height:24px; line-height:24px; font-size:9pt; text-align:left; background-color: #6699CC; color: white; font-weight:bold;'>" +
					"&nbsp;" + BackupRestoreWizard.resMgr.GetString("BACKUP_RESTORE_INFO") +
					"</div>");
				// This table is closed later, either by "</table></html>" for backups or by the
				// "</TABLE>" emitted in the restore branch.
				m_strHTML.Append("<table style =" +
					"'{cellpadding:1;cellspacing:1; WIDTH:880px; font-family:Tahoma; font-size:9pt;'>" +
					"<TR>" +
					"<TD>" + BackupRestoreWizard.resMgr.GetString("OPTION_SELECTED") + "</TD>" +
					"<TD>");

				m_strHTML.Append(selected);
				m_strHTML.Append("</TD>" +
					"</TR>");

                // Writes either a single FILE_NAME row from the text box or one FILE_NAME row per
                // selected chain file.
                if (!isIndividualFileListAvailable)
                {
                    m_strHTML.Append("<TR>" +
                        "<TD>" + BackupRestoreWizard.resMgr.GetString("FILE_NAME") + "</TD>" +
                        "<TD>");

                    // File names come from user input, so they are HTML-encoded; this makes
                    // characters such as & or < appear literally in the report.
                    m_strHTML.Append(WebUtility.HtmlEncode(fileName));
                    m_strHTML.Append("</TD>" +
                        "</TR>");
                }
                else
                {
                    foreach (string indv in individualFilesListForLogBackupBuilder)
                    {
                        m_strHTML.Append("<TR>" +
                        "<TD>" + BackupRestoreWizard.resMgr.GetString("FILE_NAME") + "</TD>" +
                        "<TD>");

                        m_strHTML.Append(WebUtility.HtmlEncode(indv));
                        m_strHTML.Append("</TD>" +
                            "</TR>");
                    }
                }

                m_strHTML.Append("<TR>" +
                    "<TD>" + BackupRestoreWizard.resMgr.GetString("PATH") + "</TD>" +
                    "<TD>");

                m_strHTML.Append(WebUtility.HtmlEncode(fileDirectory));
				m_strHTML.Append("</TD>" +
					"</TR>");

				// Only restores get the backup detail table and, for binder restores, the
				// selected-binder table.
				if (Wizard.IsBinderRestore || Wizard.IsOSRestore)
				{
					List<ListViewItem> items = GetDetails();
					m_strHTML.Append("<TR><TD>" + BackupRestoreWizard.resMgr.GetString("BACKUP_FILE_DETAILS") + "</TD></TR>");
					// The header row is written only when there are detail rows; "</TABLE>" first
					// closes the settings table so the details can use their own column layout.
					if (items.Count > 0)
					{
						m_strHTML.Append("</TABLE>" +
							"<TABLE style =" +
							"'{cellpadding:1;cellspacing:1; WIDTH:880px; font-family:Tahoma; font-size:9pt;'>" +
							"<TR>" +
							"<TH style='{BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;'> " + BackupRestoreWizard.resMgr.GetString("LBL_SERVER_NAME") + " </TH>" +
							"<TH style ='BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;'> " + BackupRestoreWizard.resMgr.GetString("LBL_DB_NAME") + " </TH>" +
							"<TH style ='BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;'> " + BackupRestoreWizard.resMgr.GetString("LBL_DATE_AND_TIME") + " </TH>" +
							"<TH style ='BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;'> " + BackupRestoreWizard.resMgr.GetString("LBL_SIZE_KB") + " </TH>" +
							"</TR>" +
							"<TR>");
					}
					// Each sub-item becomes one cell, in the order GetDetails builds them: server,
					// database, date and time, size.
					foreach (ListViewItem item in items)
					{
						ListViewItem.ListViewSubItemCollection row = item.SubItems;
						foreach (ListViewItem.ListViewSubItem column in row)
						{
							m_strHTML.Append("<TD style ='font-family:Tahoma; font-size:9pt;'>");
							m_strHTML.Append(WebUtility.HtmlEncode(column.Text));
							m_strHTML.Append("</TD>");
						}
						m_strHTML.Append("</TR>");
					}
					m_strHTML.Append("</TABLE>");
					if (Wizard.IsBinderRestore)
					{
						// A null selection shows an error and disables Next; returning false makes
						// OnSetActive report failure.
						int[] selectedRows = Wizard.GetSelectIndividualBindersPage().gridView1.GetSelectedRows();
						if (selectedRows == null)
						{
							MessageBox.Show(this,
								BackupRestoreWizard.resMgr.GetString("NO_BINDER_EXIST_IN_SELECTED_FILE"),
								BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							Wizard.btnNext.Enabled = false;
							return false;
						}
						// With an empty selection, no binder table is written.
						int totalSelected = selectedRows.Length;
						if (totalSelected > 0)
						{
							m_strHTML.Append("<TABLE style =" +
								"'{cellpadding:1;cellspacing:1; WIDTH:720px; font-family:Tahoma; font-size:9pt;'>" +
								"<TR>" +
								"<TD>" + BackupRestoreWizard.resMgr.GetString("LBL_SELECTED_BINDERS") + "</TD>" +
								"</TR>" +
								"</TABLE>");
							m_strHTML.Append("<TABLE style =" +
								"'{cellpadding:1;cellspacing:1; WIDTH:980px; font-family:Tahoma; font-size:9pt;'>" +
										"<TR>" +
										"<TH style='{BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;'> " + BackupRestoreWizard.resMgr.GetString("LBL_BINDER_ID") + " </TH>" +
										"<TH style ='BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;'> " + BackupRestoreWizard.resMgr.GetString("LBL_BINDER_NAME") + " </TH>" +
										"<TH style ='BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;'> " + BackupRestoreWizard.resMgr.GetString("LBL_PERIOD_END") + " </TH>" +
										"<TH style ='BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;'> " + BackupRestoreWizard.resMgr.GetString("LBL_CLIENT_ID") + " </TH>" +
										"<TH style ='BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;'> " + BackupRestoreWizard.resMgr.GetString("LBL_CLIENT_NAME") + " </TH>" +
										"<TH style ='BORDER-TOP-STYLE: none; BORDER-BOTTOM: black thin solid; BORDER-RIGHT-STYLE: none;'> " + BackupRestoreWizard.resMgr.GetString("LBL_CFR") + " </TH>" +
										"</TR>" +
										"<TR>");
							if (selectedRows != null)
							{
								// Sorting the indices ascending lists the binders in grid row
								// order rather than in the order they were selected.
								Array.Sort(selectedRows);
								for (int i = 0; i < selectedRows.Length; i++)
								{
									// Rows that GetRow cannot return are skipped. A missing column
									// name makes the indexer throw, and the catch below reports it
									// and returns false.
									DataRowView row = (DataRowView)Wizard.GetSelectIndividualBindersPage().gridView1.GetRow(selectedRows[i]);
									if (row != null)
									{
										m_strHTML.Append("<TD style ='font-family:Tahoma; font-size:9pt;'>");
										m_strHTML.Append(WebUtility.HtmlEncode(row["BinderID"].ToString()));
										m_strHTML.Append("</TD>");
										m_strHTML.Append("<TD style ='font-family:Tahoma; font-size:9pt;'>");
										m_strHTML.Append(WebUtility.HtmlEncode(row["BinderName"].ToString()));
										m_strHTML.Append("</TD>");
										m_strHTML.Append("<TD style ='font-family:Tahoma; font-size:9pt;'>");
										m_strHTML.Append(WebUtility.HtmlEncode(row["PeriodEnd"].ToString()));
										m_strHTML.Append("</TD>");
										m_strHTML.Append("<TD style ='font-family:Tahoma; font-size:9pt;'>");
										m_strHTML.Append(WebUtility.HtmlEncode(row["ClientID"].ToString()));
										m_strHTML.Append("</TD>");
										m_strHTML.Append("<TD style ='font-family:Tahoma; font-size:9pt;'>");
										m_strHTML.Append(WebUtility.HtmlEncode(row["ClientName"].ToString()));
										m_strHTML.Append("</TD>");
										m_strHTML.Append("<TD style ='font-family:Tahoma; font-size:9pt;'>");
										m_strHTML.Append(WebUtility.HtmlEncode(row["CFR"].ToString()));
										m_strHTML.Append("</TD>");
										m_strHTML.Append("</TR>");
									}
								}
								m_strHTML.Append("</TABLE>");
							}
						}
					}

					m_strHTML.Append("</HTML>");
				}
				else
				{
					m_strHTML.Append("</table></html>");
				}
			}
			catch (Exception ex)
			{
				// Any exception while building the HTML is shown to the user and returns false,
				// which leaves the buffer partly filled.
				MessageBox.Show(this, ex.Message,
					BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

				return false;
			}
			return true;
		}
		/// <summary>
		/// Chooses the detail source from the second page's backup type: Full and Differencial both
		/// read the SMO header table, and TransactionLog reads the built log chains. Any other
		/// value returns null.
		/// </summary>
		private List<ListViewItem> GetDetails()
		{
			switch (Wizard.GetSecondPage().externalBackupType)
			{
				case ExternalBackupType.Full:
					return GetFullBackupDetails();

				case ExternalBackupType.Differencial:
					return GetFullBackupDetails();

				case ExternalBackupType.TransactionLog:
					return GetTransactionLogBackupDetails();

				default:
					break;
			}
			return null;
		}

		/// <summary>
		/// Builds one row per header entry whose BackupType text is not "2". The database name is
		/// upper-cased and filtered so that a migration-plan restore lists only MIGRATIONPLAN and
		/// any other restore excludes it.
		/// </summary>
		private List<ListViewItem> GetFullBackupDetails()
		{
			DataTable dt = Wizard.GetSecondPage().smoHeader;
			List<ListViewItem> items = new List<ListViewItem>();
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				if (dt.Rows[i]["BackupType"].ToString() != "2")
				{
					// The item is created before the filters run, and items for skipped rows are
					// discarded.
					ListViewItem item = new ListViewItem(dt.Rows[i][8].ToString()); //column 8 contains server name
					string dbname = dt.Rows[i][9].ToString().ToUpper(); //column 9 contains database name
					if (Wizard.IsMigrationPlanRestore && dbname.ToUpper() != "MIGRATIONPLAN")
						continue;
					if (!Wizard.IsMigrationPlanRestore && dbname.ToUpper() == "MIGRATIONPLAN")
						continue;
					item.SubItems.Add(dbname.ToUpper());
					// Column 17 sits under the date-and-time header, and column 12 sits under the
					// size (KB) header.
					item.SubItems.Add(dt.Rows[i][17].ToString());
					long size = Convert.ToInt64(dt.Rows[i][12]);
					// Integer division truncates, so for example 5,000,000 becomes 4882.
					size = size / 1024;
					item.SubItems.Add(size.ToString());
					items.Add(item);
				}
			}
			return items;
		}

		/// <summary>
		/// Builds one row per database chain; the first column is filled with the database name.
		/// </summary>
		private List<ListViewItem> GetTransactionLogBackupDetails()
		{
			DataTable dt = Wizard.GetSecondPage().smoHeader;
			List<ListViewItem> items = new List<ListViewItem>();
			foreach (DatabaseBackupChain dbChain in Wizard.BackupChainBuilder.DatabaseBackupChains)
			{
				ListViewItem item = new ListViewItem(dbChain.DatabaseName);
				item.SubItems.Add(dbChain.DatabaseName.ToUpper());
				// The finish time of the last backup in the chain is formatted in the current
				// culture; an empty chain makes Last() or First() throw, which GenerateHTMLReport
				// catches.
				item.SubItems.Add(dbChain.BackupChain.Last().BackupFinishTime.ToString(CultureInfo.CurrentCulture));
				// Dividing by 1024d keeps the fraction, so for example 1536 is shown as 1.5.
				item.SubItems.Add((dbChain.BackupChain.First().BackupSize / 1024d).ToString(CultureInfo.CurrentCulture));
				items.Add(item);
			}
			return items;
		}

		/// <summary>
		/// Casts the browser's DOM document to the MSHTML type; this throws if the browser has no
		/// document yet.
		/// </summary>
		private mshtml.HTMLDocument document
		{
			get
			{
				return (mshtml.HTMLDocument)WebBrowser1.Document.DomDocument;
			}
		}
		/// <summary>
		/// Null until the loaded document has a body, which is the condition GotoURL polls.
		/// </summary>
		private mshtml.HTMLBody body
		{
			get
			{
				return (mshtml.HTMLBody)document.body;
			}
		}

		#endregion Private Methods

		#region Declared Functions
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is called when wizard page is activated.
		/// We can set next button text and set enable button states etc.
		/// </summary>
		protected internal override bool OnSetActive()
		{
			// When the base refuses activation, the report is not generated.
			if (!base.OnSetActive())
			{
				return false;
			}

			Wizard.SetWizardButtons(BRWizardButton.Back | BRWizardButton.Next);

			// The report must be generated before GotoURL, because GotoURL writes whatever the
			// buffer currently holds.
			if (!GenerateHTMLReport())
			{
				return false;
			}
			GotoURL("about:blank");
			// After GotoURL a document exists, so its DOM can be cast to ICustomDoc and host UI
			// callbacks can be routed to this page's handler methods.
			MsHtmHstInterop.ICustomDoc icustomdoc = (MsHtmHstInterop.ICustomDoc)this.WebBrowser1.Document.DomDocument;
			icustomdoc.SetUIHandler(this);

			return true;
		}

		/// <summary>
		/// Designer layout: resources supply text and placement. Each SetChildIndex(…, 0) moves a
		/// control to the front, so lbl_Bottom, set last, ends up frontmost.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmPage));
			this.lbl_settings = new System.Windows.Forms.Label();
			this.lbl_clickButton = new System.Windows.Forms.Label();
			this.BtnPrint = new System.Windows.Forms.Button();
			this.BtnSaveAs = new System.Windows.Forms.Button();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			((System.ComponentModel.ISupportInitialize)(this.pc_logo)).BeginInit();
			this.SuspendLayout();
			// 
			// pc_logo
			// 
			resources.ApplyResources(this.pc_logo, "pc_logo");
			// 
			// lbl_Top
			// 
			resources.ApplyResources(this.lbl_Top, "lbl_Top");
			// 
			// lbl_headingSeperator
			// 
			resources.ApplyResources(this.lbl_headingSeperator, "lbl_headingSeperator");
			// 
			// lbl_settings
			// 
			this.lbl_settings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.lbl_settings, "lbl_settings");
			this.lbl_settings.Name = "lbl_settings";
			// 
			// lbl_clickButton
			// 
			this.lbl_clickButton.BackColor = System.Drawing.Color.White;
			this.lbl_clickButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.lbl_clickButton, "lbl_clickButton");
			this.lbl_clickButton.Name = "lbl_clickButton";
			// 
			// BtnPrint
			// 
			resources.ApplyResources(this.BtnPrint, "BtnPrint");
			this.BtnPrint.Name = "BtnPrint";
			this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
			// 
			// BtnSaveAs
			// 
			resources.ApplyResources(this.BtnSaveAs, "BtnSaveAs");
			this.BtnSaveAs.Name = "BtnSaveAs";
			this.BtnSaveAs.Click += new System.EventHandler(this.BtnSaveAs_Click);
			// 
			// printPreviewDialog1
			// 
			resources.ApplyResources(this.printPreviewDialog1, "printPreviewDialog1");
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			// 
			// printDialog1
			// 
			this.printDialog1.Document = this.printDocument1;
			// 
			// ConfirmPage
			// 
			this.Controls.Add(this.BtnSaveAs);
			this.Controls.Add(this.BtnPrint);
			this.Controls.Add(this.lbl_clickButton);
			this.Controls.Add(this.lbl_settings);
			this.Name = "ConfirmPage";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.lbl_settings, 0);
			this.Controls.SetChildIndex(this.lbl_clickButton, 0);
			this.Controls.SetChildIndex(this.BtnPrint, 0);
			this.Controls.SetChildIndex(this.BtnSaveAs, 0);
			this.Controls.SetChildIndex(this.lbl_headingSeperator, 0);
			this.Controls.SetChildIndex(this.pc_logo, 0);
			this.Controls.SetChildIndex(this.lbl_Top, 0);
			this.Controls.SetChildIndex(this.lbl_Bottom, 0);
			((System.ComponentModel.ISupportInitialize)(this.pc_logo)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Saves the current report buffer as an .htm file, using a default name that differs for
		/// restores and backups.
		/// </summary>
		private void BtnSaveAs_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Title = BackupRestoreWizard.resMgr.GetString("SUMMARY_REPORT_FILE");
			sfd.Filter = BackupRestoreWizard.resMgr.GetString("SUMMARY_REPORT_FILE") + " (*.htm)|*.htm";
			sfd.FilterIndex = 2;
			sfd.AddExtension = true;
			sfd.ValidateNames = true;
			sfd.DefaultExt = ".htm";
			if (Wizard.IsBinderRestore || Wizard.IsOSRestore)
				sfd.FileName = BackupRestoreWizard.resMgr.GetString("DB_RESTORE_SUMMARY_REPORT");
			else
				sfd.FileName = BackupRestoreWizard.resMgr.GetString("DB_BACKUP_SUMMARY_REPORT");

			// CreateText overwrites an existing file. The file holds the current time in the "f"
			// format, then " : ", then the report HTML.
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				FileInfo fi = new FileInfo(sfd.FileName);
				StreamWriter tw = fi.CreateText();
				tw.WriteLine(DateTime.Now.ToString("f") + " : " + m_strHTML);
				tw.Flush();
				tw.Close();
			}
		}

		/// <summary>
		/// Writes the report to a temporary .htm file and asks the shell to print it.
		/// </summary>
		private void BtnPrint_Click(object sender, EventArgs e)
		{
			FileInfo fi = null;
			StreamWriter tw = null;
			string source = m_strHTML.ToString();
			// GetTempFileName creates an empty temporary file; appending ".htm" gives a different
			// path, whose extension selects the shell handler used for printing.
			string path = System.IO.Path.GetTempFileName() + ".htm";

			try
			{
                fi = new FileInfo(path);
                tw = fi.CreateText();
                tw.WriteLine(m_strHTML);
                tw.Flush();
                tw.Close();

				// Start the process and give it the verb "Print"
				ProcessStartInfo info = new ProcessStartInfo(path);
				// The "Print" verb makes the program registered for .htm files print the file.
				info.Verb = "Print";

				Process.Start(info);
			}
			catch (Exception ex)
			{
				// Removes the temporary file when writing or starting the print process fails,
				// then shows the error.
				fi.Delete();
				MessageBox.Show(BackupRestoreWizard.resMgr.GetString("ERROR_OCCURRED_PRINTING") + ex.Message);
			}
		}

		#endregion Declared Functions

		#region Overrides

		/// <summary>
		/// Return identifier of the page, that should be shown 
		/// when user clicks 'Back' button.
		/// </summary>

		protected internal override string OnWizardBack()
		{
			// Incomplete transaction-log chains send Back to the validation page before any other
			// check.
			if (Wizard.GetSecondPage().externalBackupType == ExternalBackupType.TransactionLog &&
				Wizard.BackupChainBuilder.ChainBuildStatus == LogBackupChainsBuildStatus.ChainsAreIncompleted)
			{
				return "ValidationPage";
			}

			// The binder page is the previous step only when the binders-only box is both checked
			// and enabled; its bChanged flag is reset before returning there.
			if (Wizard.GetSecondPage().cb_BindersOnly.Checked && Wizard.GetSecondPage().cb_BindersOnly.Enabled)
			{
				Wizard.GetSelectIndividualBindersPage().bChanged = false;
				return "SelectIndividualBindersPage";
			}
			// Otherwise Back returns to the second page.
			return "SecondPage";
		}
		#endregion Overrides

		#region IDocHostUIHandler Members

		/// <summary>
		/// This and the other handler methods below have empty bodies or set only their out
		/// parameters.
		/// </summary>
		public void EnableModeless(int fEnable)
		{
		}

		public void GetOptionKeyPath(out string pchKey, uint dw)
		{
			// A null key path is returned to the browser.
			pchKey = null;
		}

		public void TranslateAccelerator(ref MsHtmHstInterop.tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID)
		{
		}

		public void FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet)
		{
			ppDORet = null;
		}

		public void OnFrameWindowActivate(int fActivate)
		{
		}

		public void UpdateUI()
		{
		}

		public void ShowContextMenu(uint dwID, ref MsHtmHstInterop.tagPOINT ppt, object pcmdtReserved, object pdispReserved)
		{
		}

		public void TranslateUrl(uint dwTranslate, string urlIn, out string urlOut)
		{
			// The URL is returned as an empty string.
			urlOut = string.Empty;
		}

		public void ShowUI(uint dwID, MsHtmHstInterop.IOleInPlaceActiveObject pActiveObject, MsHtmHstInterop.IOleCommandTarget pCommandTarget, MsHtmHstInterop.IOleInPlaceFrame pFrame, MsHtmHstInterop.IOleInPlaceUIWindow pDoc)
		{
		}

		public void GetExternal(out object ppDispatch)
		{
			ppDispatch = null;
		}

		public void ResizeBorder(ref MsHtmHstInterop.tagRECT prcBorder, MsHtmHstInterop.IOleInPlaceUIWindow pUIWindow, int fRameWindow) 
		{
		}

		public void GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget)
		{
			ppDropTarget = null;
		}

		public void GetHostInfo(ref MsHtmHstInterop._DOCHOSTUIINFO pInfo)
		{
		}

		public void HideUI()
		{
		}

		public void OnDocWindowActivate(int fActivate)
		{
		}
		#endregion
	}
}
