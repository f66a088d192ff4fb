/*
 * Shows the wizard's last page, a summary report rendered as HTML in a WebBrowser hosted inside a
 * bordered panel, with buttons to print it or save it to a file. When the page becomes active it
 * sets the Finish and Back buttons and the banner, then asks the wizard to fill the browser from
 * the data manager's summary dictionary. On load it hides the base page's welcome controls, sizes
 * the panel to the page height and places the browser inside it. Saving writes whatever the
 * browser currently holds as DocumentText.
 */
using Galdalin.Wizard.Lib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DalnoNix;

public class PDFBinderPackageSummaryPage : GaldalinExteriorWizardPage
{
	private IContainer components;

	private Label warningLabel;

	private WebBrowser webBrowser1;

	private Panel panel1;

	private SaveFileDialog saveFileDialog1;

	private PrintDialog printDialog1;

	private Button button1;

	private Button button2;

	private System.Drawing.Printing.PrintDocument printDocument1;

	public PDFBinderPkgWizard TheWizard => base.Wizard as PDFBinderPkgWizard;

	public string HtmlContent { get; set; }

	public WebBrowser TheWebBrowser => webBrowser1;

	public PDFBinderPackageSummaryPage()
	{
		InitializeComponent();
	}

	private void summaryPage_Load(object sender, EventArgs e)
	{
		// The base page's rich text and welcome text stay hidden so only the panel-hosted browser
		// is visible.
		richTextBox1.Visible = false;
		panel1.Visible = true;
		webBrowser1.Visible = true;
		textBoxWelcomeText.Visible = false;
		Point location = new Point(30, 40);
		panel1.Location = location;
		// The panel height follows the page height: a page 400 high gives a panel 348 high,
		// starting at Y 40.
		panel1.Size = new Size(570, base.Size.Height - 52);
		// Once the browser is a child of the panel, (0,0) is the panel's corner, and the 4 px
		// reduction keeps it inside the panel's FixedSingle border.
		webBrowser1.Parent = panel1;
		webBrowser1.Location = new Point(0, 0);
		webBrowser1.Size = new Size(panel1.Width - 4, panel1.Height - 4);
		webBrowser1.DataBindings.Add(new Binding("DocumentText", this, "HtmlContent"));
	}

	protected override bool OnSetActive()
	{
		// If the base page refuses activation, the buttons, banner and content are left untouched.
		if (!base.OnSetActive())
		{
			return false;
		}
		base.Wizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Finish | SMS.Windows.Forms.WizardButton.Back);
		TheWizard.BannerText = TheWizard.DataManager.ResManager.GetString("STR_BANNER_TXT_BINDER_PKG_SUMMARY_PAGE");
		textBoxWelcomeText.Text = "Summary Text";
		TheWizard.SetFinishText(TheWizard.DataManager.ResManager.GetString("STR_CREATE"));
		// LoadData replaces the placeholders in the summary template and writes the result
		// straight into this page's browser.
		TheWizard.LoadData("STR_HTM_WIZ_CONFIRM", TheWizard.DataManager.SummaryValuesDictionary);
		return true;
	}

	protected override string OnWizardBack()
	{
		return base.OnWizardBack();
	}

	protected override bool OnWizardFinish()
	{
		if (!base.OnWizardFinish())
		{
			return false;
		}
		return true;
	}

	private void button1_Click(object sender, EventArgs e)
	{
		webBrowser1.ShowPrintDialog();
	}

	private void button2_Click(object sender, EventArgs e)
	{
		if (TheWizard.DataManager.Binder.PortfolioPackageName != null)
		{
			// Keeps the text after the last backslash, e.g. "C:\Out\Client.zip" gives
			// "Client.zip"; with no backslash, LastIndexOf returns -1 and the whole name is kept.
			string packageFileName = TheWizard.DataManager.Binder.PortfolioPackageName.Substring(TheWizard.DataManager.Binder.PortfolioPackageName.LastIndexOf('\\') + 1, TheWizard.DataManager.Binder.PortfolioPackageName.Length - TheWizard.DataManager.Binder.PortfolioPackageName.LastIndexOf('\\') - 1);
			if (packageFileName.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
			{
				// Drops the four characters of ".zip", so "Client.zip" leads to a suggested name
				// of "ClientSummaryReport.htm".
				packageFileName = packageFileName.Substring(0, packageFileName.Length - 4);
			}
			saveFileDialog1.FileName = packageFileName + "SummaryReport.htm";
		}
		saveFileDialog1.AddExtension = true;
		saveFileDialog1.Filter = "HTM files (*.htm)|*.html|All files (*.*)|*.*";
		// The result of ShowDialog is not checked; the file is written in the FileOk handler,
		// which runs only when the user confirms a name.
		saveFileDialog1.ShowDialog();
	}

	private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
	{
		// File.WriteAllText replaces any existing file with the browser's current HTML.
		File.WriteAllText(saveFileDialog1.FileName, TheWebBrowser.DocumentText);
	}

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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFBinderPackageSummaryPage));
		this.warningLabel = new System.Windows.Forms.Label();
		this.webBrowser1 = new System.Windows.Forms.WebBrowser();
		this.panel1 = new System.Windows.Forms.Panel();
		this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
		this.printDialog1 = new System.Windows.Forms.PrintDialog();
		this.button1 = new System.Windows.Forms.Button();
		this.button2 = new System.Windows.Forms.Button();
		this.printDocument1 = new System.Drawing.Printing.PrintDocument();
		((System.ComponentModel.ISupportInitialize)m_watermarkPicture).BeginInit();
		SuspendLayout();
		this.richTextBox1.Location = new System.Drawing.Point(240, 83);
		this.richTextBox1.ReadOnly = true;
		this.richTextBox1.ShortcutsEnabled = false;
		this.richTextBox1.Size = new System.Drawing.Size(274, 105);
		this.richTextBox1.TabStop = false;
		this.richTextBox1.Visible = false;
		this.checkBoxDoNotShow.Visible = false;
		this.textBoxWelcomeText.BackColor = System.Drawing.SystemColors.ControlLightLight;
		this.textBoxWelcomeText.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.textBoxWelcomeText.Location = new System.Drawing.Point(13, 13);
		this.textBoxWelcomeText.Size = new System.Drawing.Size(531, 305);
		m_titleLabel.Visible = false;
		m_watermarkPicture.Visible = false;
		this.warningLabel.AutoSize = true;
		this.warningLabel.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold);
		this.warningLabel.Location = new System.Drawing.Point(237, 83);
		this.warningLabel.Name = "warningLabel";
		this.warningLabel.Size = new System.Drawing.Size(57, 15);
		this.warningLabel.TabIndex = 5;
		this.warningLabel.Text = "Warning:";
		this.warningLabel.UseMnemonic = false;
		this.warningLabel.Visible = false;
		this.webBrowser1.CausesValidation = false;
		this.webBrowser1.Location = new System.Drawing.Point(270, 203);
		this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
		this.webBrowser1.Name = "webBrowser1";
		this.webBrowser1.Size = new System.Drawing.Size(274, 105);
		this.webBrowser1.TabIndex = 2;
		this.webBrowser1.TabStop = false;
		this.webBrowser1.Url = new System.Uri("http://www.google.com", System.UriKind.Absolute);
		this.webBrowser1.Visible = false;
		this.webBrowser1.WebBrowserShortcutsEnabled = false;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Font = new System.Drawing.Font("Segoe UI", 9f);
		this.panel1.Location = new System.Drawing.Point(270, 123);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(274, 50);
		this.panel1.TabIndex = 6;
		this.panel1.Visible = false;
		this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(saveFileDialog1_FileOk);
		this.printDialog1.UseEXDialog = true;
		this.button1.FlatAppearance.BorderSize = 0;
		this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.button1.Font = new System.Drawing.Font("Segoe UI", 9f);
		this.button1.Image = (System.Drawing.Image)resources.GetObject("button1.Image");
		this.button1.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
		this.button1.Location = new System.Drawing.Point(430, 14);
		this.button1.Name = "button1";
		this.button1.Size = new System.Drawing.Size(84, 21);
		this.button1.TabIndex = 8;
		this.button1.TabStop = false;
		this.button1.Text = "Print...";
		this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		this.button1.UseVisualStyleBackColor = true;
		this.button1.Click += new System.EventHandler(button1_Click);
		this.button2.FlatAppearance.BorderSize = 0;
		this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.button2.Font = new System.Drawing.Font("Segoe UI", 9f);
		this.button2.Image = (System.Drawing.Image)resources.GetObject("button2.Image");
		this.button2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
		this.button2.Location = new System.Drawing.Point(509, 13);
		this.button2.Name = "button2";
		this.button2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.button2.Size = new System.Drawing.Size(84, 21);
		this.button2.TabIndex = 9;
		this.button2.TabStop = false;
		this.button2.Text = "Save As...";
		this.button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		this.button2.UseVisualStyleBackColor = true;
		this.button2.Click += new System.EventHandler(button2_Click);
		base.Controls.Add(this.button2);
		base.Controls.Add(this.button1);
		base.Controls.Add(this.panel1);
		base.Controls.Add(this.webBrowser1);
		base.Controls.Add(this.warningLabel);
		base.Name = "PDFBinderPackageSummaryPage";
		base.Load += new System.EventHandler(summaryPage_Load);
		base.Controls.SetChildIndex(this.richTextBox1, 0);
		base.Controls.SetChildIndex(this.warningLabel, 0);
		base.Controls.SetChildIndex(m_watermarkPicture, 0);
		base.Controls.SetChildIndex(this.textBoxWelcomeText, 0);
		base.Controls.SetChildIndex(this.checkBoxDoNotShow, 0);
		base.Controls.SetChildIndex(m_titleLabel, 0);
		base.Controls.SetChildIndex(this.webBrowser1, 0);
		base.Controls.SetChildIndex(this.panel1, 0);
		base.Controls.SetChildIndex(this.button1, 0);
		base.Controls.SetChildIndex(this.button2, 0);
		((System.ComponentModel.ISupportInitialize)m_watermarkPicture).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
