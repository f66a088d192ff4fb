// The wizard's third page (PDFBinderPkgWizard adds it between the workpaper selection and the summary), declared
// nowhere in the tree. Worked out from its callers: BinderPortfolioEngine reads the workpaper options from
// WPOptionList (eBinderAndWorkpaperOptions), the package path from Binder.PortfolioPackageName and its password
// from Password; the summary page shows SummaryValuesDictionary, which InitializeSummaryValuesDictionary fills
// from FileName, Password and the checked options. Built like the neighbouring PDFBinderPropertiesPage.
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Wizard.Lib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DalnoNix;

public class PDFBinderPackageAndWorkpaperOptions : GaldalinInteriorWizardPage
{
	private IContainer components;

	private Label label_WPOptions;

	private CheckedListBox checkedListBox_WPOptions;

	private Label label_FileName;

	private TextBox textBox_FileName;

	private Button button_Browse;

	private Label label_Password;

	private TextBox textBox_Password;

	private SaveFileDialog saveFileDialog1;

	public PDFBinderPkgWizard TheWizard => base.Wizard as PDFBinderPkgWizard;

	public PDFBinderPackageAndWorkpaperOptions()
	{
		try
		{
			InitializeComponent();
		}
		catch (Exception ex)
		{
			GaldalinTrace.WriteException(ex);
		}
	}

	private void PackageAndWorkpaperOptions_Load(object sender, EventArgs e)
	{
		try
		{
			int titleGap = label_WPOptions.Location.Y - m_titleLabel.Location.Y;
			m_headerPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			m_headerPanel.Size = MinimumSize;
			foreach (Control control in new Control[] { label_WPOptions, checkedListBox_WPOptions, label_FileName, textBox_FileName, button_Browse, label_Password, textBox_Password })
			{
				control.Location = new Point(control.Location.X, control.Location.Y - titleGap);
			}
			label_WPOptions.Text = TheWizard.DataManager.ResManager.GetString("CTRL_LBL_SELECT_WP_OPTIONS");
			label_FileName.Text = TheWizard.DataManager.ResManager.GetString("CTRL_LBL_FILENAME");
			button_Browse.Text = TheWizard.DataManager.ResManager.GetString("CTRL_BTN_BROWSE");
			label_Password.Text = TheWizard.DataManager.ResManager.GetString("CTRL_LBL_PASSWORD");
			LoadCheckedListCtrlItems();
		}
		catch (Exception ex)
		{
			GaldalinTrace.WriteException(ex);
		}
	}

	private void CheckListBox_ItemCheck(object sender, ItemCheckEventArgs e)
	{
		// Item indexes match WPOptionList because both are filled in the same loop in the same order.
		TheWizard.DataManager.WPOptionList[e.Index].ItemChecked = (e.NewValue == CheckState.Checked);
	}

	private void FileName_TextChanged(object sender, EventArgs e)
	{
		SetButtons();
	}

	private void Browse_Click(object sender, EventArgs e)
	{
		saveFileDialog1.FileName = textBox_FileName.Text;
		if (saveFileDialog1.ShowDialog() == DialogResult.OK)
		{
			textBox_FileName.Text = saveFileDialog1.FileName;
		}
	}

	protected override bool OnSetActive()
	{
		TheWizard.BannerText = TheWizard.DataManager.ResManager.GetString("STR_BANNER_TXT_BINDER_PKG_AND_WORKPAPER_OPTIONS_PAGE");
		SetButtons();
		return base.OnSetActive();
	}

	/// <summary>
	/// Keeps the package path and password in the data manager and refills the summary values that the
	/// summary page shows next. The package is a zip file: a name with no extension gets ".zip".
	/// </summary>
	protected override bool OnKillActive()
	{
		try
		{
			string fileName = textBox_FileName.Text.Trim();
			if (fileName != string.Empty && Path.GetExtension(fileName) == string.Empty)
			{
				fileName += ".zip";
			}
			TheWizard.DataManager.Binder.PortfolioPackageName = fileName;
			TheWizard.DataManager.FileName = fileName;
			// An empty password means none: the summary shows "None" for a null password.
			TheWizard.DataManager.Password = textBox_Password.Text == string.Empty ? null : textBox_Password.Text;
			TheWizard.DataManager.InitializeSummaryValuesDictionary();
		}
		catch (Exception ex)
		{
			GaldalinTrace.WriteException(ex);
		}
		return base.OnKillActive();
	}

	/// <summary>
	/// Next only once a package file name is given: the engine writes the package to that path.
	/// </summary>
	private void SetButtons()
	{
		TheWizard.SetWizardButtons(textBox_FileName.Text.Trim() == string.Empty
			? SMS.Windows.Forms.WizardButton.Back
			: SMS.Windows.Forms.WizardButton.Back | SMS.Windows.Forms.WizardButton.Next);
	}

	private void LoadCheckedListCtrlItems()
	{
		try
		{
			for (eBinderAndWorkpaperOptions option = eBinderAndWorkpaperOptions.eCTRL_CHECKBOX_REFRESH_WORKPAPERS; option <= eBinderAndWorkpaperOptions.eCTRL_CHECKBOX_INCLUDE_CUSTOM_SHEETS; option++)
			{
				CheckedItem checkedItem = new CheckedItem();
				checkedItem.EnumObject = option;
				// "eCTRL_X" looks up "CTRL_X", as on the other pages.
				checkedItem.Name = TheWizard.DataManager.ResManager.GetString(Enum.GetName(option.GetType(), option).Substring(1));
				TheWizard.DataManager.WPOptionList.Add(checkedItem);
				checkedListBox_WPOptions.Items.Add(checkedItem.Name, checkedItem.ItemChecked);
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
		this.label_WPOptions = new System.Windows.Forms.Label();
		this.checkedListBox_WPOptions = new System.Windows.Forms.CheckedListBox();
		this.label_FileName = new System.Windows.Forms.Label();
		this.textBox_FileName = new System.Windows.Forms.TextBox();
		this.button_Browse = new System.Windows.Forms.Button();
		this.label_Password = new System.Windows.Forms.Label();
		this.textBox_Password = new System.Windows.Forms.TextBox();
		this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
		SuspendLayout();
		this.label_WPOptions.AutoSize = true;
		this.label_WPOptions.Location = new System.Drawing.Point(20, 72);
		this.label_WPOptions.Name = "label_WPOptions";
		this.checkedListBox_WPOptions.CheckOnClick = true;
		this.checkedListBox_WPOptions.FormattingEnabled = true;
		this.checkedListBox_WPOptions.Location = new System.Drawing.Point(23, 98);
		this.checkedListBox_WPOptions.Name = "checkedListBox_WPOptions";
		this.checkedListBox_WPOptions.Size = new System.Drawing.Size(520, 64);
		this.checkedListBox_WPOptions.TabIndex = 1;
		this.checkedListBox_WPOptions.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(CheckListBox_ItemCheck);
		this.label_FileName.AutoSize = true;
		this.label_FileName.Location = new System.Drawing.Point(20, 182);
		this.label_FileName.Name = "label_FileName";
		this.textBox_FileName.Location = new System.Drawing.Point(23, 202);
		this.textBox_FileName.Name = "textBox_FileName";
		this.textBox_FileName.Size = new System.Drawing.Size(430, 20);
		this.textBox_FileName.TabIndex = 2;
		this.textBox_FileName.TextChanged += new System.EventHandler(FileName_TextChanged);
		this.button_Browse.Location = new System.Drawing.Point(463, 200);
		this.button_Browse.Name = "button_Browse";
		this.button_Browse.Size = new System.Drawing.Size(80, 23);
		this.button_Browse.TabIndex = 3;
		this.button_Browse.Click += new System.EventHandler(Browse_Click);
		this.label_Password.AutoSize = true;
		this.label_Password.Location = new System.Drawing.Point(20, 242);
		this.label_Password.Name = "label_Password";
		this.textBox_Password.Location = new System.Drawing.Point(23, 262);
		this.textBox_Password.Name = "textBox_Password";
		this.textBox_Password.Size = new System.Drawing.Size(200, 20);
		this.textBox_Password.TabIndex = 4;
		this.textBox_Password.UseSystemPasswordChar = true;
		this.saveFileDialog1.AddExtension = true;
		this.saveFileDialog1.DefaultExt = "zip";
		this.saveFileDialog1.Filter = "Zip files (*.zip)|*.zip";
		base.Controls.Add(this.label_WPOptions);
		base.Controls.Add(this.checkedListBox_WPOptions);
		base.Controls.Add(this.label_FileName);
		base.Controls.Add(this.textBox_FileName);
		base.Controls.Add(this.button_Browse);
		base.Controls.Add(this.label_Password);
		base.Controls.Add(this.textBox_Password);
		base.Name = "PDFBinderPackageAndWorkpaperOptions";
		base.Load += new System.EventHandler(PackageAndWorkpaperOptions_Load);
		ResumeLayout(false);
		PerformLayout();
	}
}
