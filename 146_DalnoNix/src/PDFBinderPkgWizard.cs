/*
 * Hosts the binder-package wizard and owns the PortfolioDataManager and BinderPortfolioEngine that
 * the pages reach through their TheWizard property. On Load it creates the four pages, adds them
 * to the form and gives the engine the same data manager. LoadData and LoadDataForRtfCtrl fill a
 * template by replacing each dictionary key's text with its value. The first sends the result to
 * the summary page's browser, and the second loads it into a RichTextBox. Exceptions in these
 * steps go to GaldalinTrace and are not rethrown.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Wizard.Lib;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DalnoNix;

public class PDFBinderPkgWizard : GaldalinWizardForm
{
	private object _parent;

	private IContainer components;

	/// <summary>
	/// Created with the form, so both constructors can read ResManager before any page exists.
	/// </summary>
	private PortfolioDataManager _dataManager = new PortfolioDataManager();

	private BinderPortfolioEngine _bpEngine = new BinderPortfolioEngine();

	public PortfolioDataManager DataManager => _dataManager;

	public BinderPortfolioEngine BPEngine => _bpEngine;

	public PDFBinderPkgWizard()
	{
		InitializeComponent();
		base.BannerImage = global::DalnoNix.Resources.ResourceFile1.ProSystem_Banner;
		base.Text = DataManager.ResManager.GetString("STR_CAPTION");
	}

	public PDFBinderPkgWizard(object parent)
	{
		InitializeComponent();
		base.BannerImage = global::DalnoNix.Resources.ResourceFile1.ProSystem_Banner;
		base.Text = DataManager.ResManager.GetString("STR_CAPTION");
		_parent = parent;
	}

	private void PDFBinderPkgWizard_OnLoad(object sender, EventArgs e)
	{
		try
		{
			// The summary page is fourth in this array; LoadData reaches it through PagesList
			// index 3.
			Control[] pages = new Control[4]
			{
				new PDFBinderIndexViewOptions(),
				new PDFBinderSelectWorkpapersPage(),
				new PDFBinderPackageAndWorkpaperOptions(),
				new PDFBinderPackageSummaryPage()
			};
			base.Controls.AddRange(pages);
			m_finishButton.AutoSize = true;
			base.Icon = global::DalnoNix.Resources.ResourceFile1.create_binder_portfolio;
			// The engine shares the data manager instance that the pages fill, so it sees their
			// choices.
			BPEngine.DataMgr = DataManager;
		}
		catch (Exception ex)
		{
			GaldalinTrace.WriteException(ex);
		}
	}

	public void LoadDataForRtfCtrl(ref RichTextBox rtfCtrl, string strResourceNameId, GaldalinDictionary valuesToChange)
	{
		try
		{
			string rtfResourceName = DataManager.ResManager.GetString("STR_RTF_WIZ_CONFIRM");
			// The lookup is indirect: the string resource gives the name of the RTF resource
			// object, which is then read from the project resources.
			string rtfText = global::DalnoNix.Properties.Resources.ResourceManager.GetObject(rtfResourceName) as string;
			if (valuesToChange != null)
			{
				foreach (object key in valuesToChange.Keys)
				{
					// Every occurrence of the key text is replaced, e.g. key "{NAME}" with value
					// "Smith" turns each "{NAME}" into "Smith".
					rtfText = rtfText.Replace(key.ToString(), valuesToChange[key.ToString()].ToString());
				}
			}
			int length = rtfText.Length;
			byte[] rtfBytes = new byte[length];
			for (int i = 0; i < length; i++)
			{
				// The cast keeps only the low 8 bits of each char, so the bytes match the string
				// only for characters below 256.
				rtfBytes[i] = (byte)rtfText[i];
			}
			MemoryStream stream = new MemoryStream(rtfBytes);
			rtfCtrl.LoadFile(stream, RichTextBoxStreamType.RichText);
		}
		catch (Exception ex)
		{
			GaldalinTrace.WriteException(ex);
		}
	}

	public void LoadData(string strResourceNameId, GaldalinDictionary valuesToChange)
	{
		try
		{
			DataManager.ResManager.GetString("STR_HTM_WIZ_CONFIRM");
			string summaryHtml = DataManager.ResManager.GetString("PDF_Binder_Package_Summary_Report_Template");
			// If either the dictionary or the template is null, the browser is left as it was.
			if (valuesToChange != null && summaryHtml != null)
			{
				foreach (object key in valuesToChange.Keys)
				{
					summaryHtml = summaryHtml.Replace(key.ToString(), valuesToChange[key.ToString()].ToString());
				}
				(base.PagesList[3] as PDFBinderPackageSummaryPage).TheWebBrowser.DocumentText = summaryHtml;
			}
		}
		catch (Exception ex)
		{
			GaldalinTrace.WriteException(ex);
		}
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
		panel1TopBanner.SuspendLayout();
		SuspendLayout();
		panel1TopBanner.Size = new System.Drawing.Size(622, 54);
		labelBannerText.Font = new System.Drawing.Font("Segoe UI", 11.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		labelBannerText.ForeColor = System.Drawing.SystemColors.HighlightText;
		labelBannerText.Size = new System.Drawing.Size(153, 21);
		labelBannerText.Text = "Sample Header Only";
		m_backButton.FlatAppearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
		m_backButton.Location = new System.Drawing.Point(365, 430);
		m_nextButton.Location = new System.Drawing.Point(449, 430);
		m_cancelButton.Location = new System.Drawing.Point(533, 430);
		m_finishButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		m_finishButton.Location = new System.Drawing.Point(449, 430);
		m_separator.Location = new System.Drawing.Point(0, 431);
		m_separator.Size = new System.Drawing.Size(617, 2);
		base.BackColor = System.Drawing.SystemColors.Window;
		base.BannerText = "Sample Header Only";
		base.ClientSize = new System.Drawing.Size(622, 475);
		base.ControlBox = true;
		base.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		base.MaximumSize = new System.Drawing.Size(628, 500);
		base.MinimumSize = new System.Drawing.Size(628, 500);
		base.Name = "PDFBinderPkgWizard";
		base.Load += new System.EventHandler(PDFBinderPkgWizard_OnLoad);
		panel1TopBanner.ResumeLayout(false);
		panel1TopBanner.PerformLayout();
		ResumeLayout(false);
	}
}
