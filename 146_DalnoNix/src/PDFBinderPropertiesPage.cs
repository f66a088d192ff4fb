/*
 * Lets the user pick which binder property categories to include, using a checked list inside a
 * wizard interior page. On Load it moves the label and the list up by the label's distance from
 * the title, then builds one item for each enum value in a fixed range. Each item is added both to
 * DataManager.BinderPropertiesList and to the list box, in the same order. The ItemCheck handler
 * relies on that order to copy a list-box check into the matching data item by index.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Wizard.Lib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalnoNix;

public class PDFBinderPropertiesPage : GaldalinInteriorWizardPage
{
	private IContainer components;

	private Label label2;

	private CheckedListBox checkedListBox_BinderProperties;

	private CheckBox checkBox1;

	public PDFBinderPkgWizard TheWizard => base.Wizard as PDFBinderPkgWizard;

	public PDFBinderPropertiesPage()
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

	private void BinderProperties_Load(object sender, EventArgs e)
	{
		try
		{
			int titleGap = 0;
			// The gap is measured from the designer positions. For example, with the title at Y
			// 12, the gap is 60, which moves the label to Y 12 and the list to Y 38.
			titleGap = label2.Location.Y - m_titleLabel.Location.Y;
			m_headerPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// With GrowAndShrink the header panel can shrink down to the page's MinimumSize.
			m_headerPanel.Size = MinimumSize;
			label2.Text = TheWizard.DataManager.ResManager.GetString("CTRL_LBL_BINDER_PROPERTIES_TO_INCLUDE");
			label2.Location = new Point(label2.Location.X, label2.Location.Y - titleGap);
			checkedListBox_BinderProperties.Location = new Point(checkedListBox_BinderProperties.Location.X, checkedListBox_BinderProperties.Location.Y - titleGap);
			LoadCheckedListCtrlItems();
		}
		catch (Exception ex)
		{
			GaldalinTrace.WriteException(ex);
		}
	}

	private void CheckListBox_ItemCheck(object sender, ItemCheckEventArgs e)
	{
		// ItemCheck fires before the box changes, so the new state is read from NewValue rather
		// than from the control.
		TheWizard.DataManager.BinderPropertiesList[e.Index].ItemChecked = (e.NewValue == CheckState.Checked);
	}

	protected override bool OnSetActive()
	{
		TheWizard.BannerText = TheWizard.DataManager.ResManager.GetString("STR_BANNER_TXT_BINDER_PROPERTIES_PAGE");
		TheWizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Back | SMS.Windows.Forms.WizardButton.Next);
		// The banner and the Back and Next buttons are set before the base call, whatever it
		// returns.
		return base.OnSetActive();
	}

	protected override bool OnKillActive()
	{
		return base.OnKillActive();
	}

	private void LoadCheckedListCtrlItems()
	{
		try
		{
			// Each enum value from General through OtherProperties becomes one item, so the loop
			// depends on those values being consecutive.
			for (eBinderPropertiesPages page = eBinderPropertiesPages.eCTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_GENERAL; page <= eBinderPropertiesPages.eCTRL_CHEKCKED_LIST_ITEM_BINDER_PROPERTIES_OTHER_PROPERTIES; page++)
			{
				CheckedItem checkedItem = new CheckedItem();
				checkedItem.EnumObject = page;
				// Dropping the first character turns
				// "eCTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_GENERAL" into the resource key
				// "CTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_GENERAL".
				string name = Enum.GetName(page.GetType(), page).Substring(1);
				checkedItem.Name = TheWizard.DataManager.ResManager.GetString(name);
				// Only General and Periods start checked.
				if (page == eBinderPropertiesPages.eCTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_GENERAL || page == eBinderPropertiesPages.eCTRL_CHECKED_LIST_ITEM_BINDER_PROPERTIES_PERIODS)
				{
					checkedItem.ItemChecked = true;
				}
				else
				{
					checkedItem.ItemChecked = false;
				}
				// The data item is added before the list-box item, so its index already exists if
				// ItemCheck fires for the new entry.
				TheWizard.DataManager.BinderPropertiesList.Add(checkedItem);
				checkedListBox_BinderProperties.Items.Add(checkedItem.Name, checkedItem.ItemChecked);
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
		this.label2 = new System.Windows.Forms.Label();
		this.checkedListBox_BinderProperties = new System.Windows.Forms.CheckedListBox();
		this.checkBox1 = new System.Windows.Forms.CheckBox();
		((System.ComponentModel.ISupportInitialize)m_headerPicture).BeginInit();
		SuspendLayout();
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(20, 72);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(35, 13);
		this.label2.TabIndex = 7;
		this.label2.Text = "label2";
		this.checkedListBox_BinderProperties.CheckOnClick = true;
		this.checkedListBox_BinderProperties.FormattingEnabled = true;
		this.checkedListBox_BinderProperties.Location = new System.Drawing.Point(23, 98);
		this.checkedListBox_BinderProperties.Name = "checkedListBox_BinderProperties";
		this.checkedListBox_BinderProperties.Size = new System.Drawing.Size(520, 124);
		this.checkedListBox_BinderProperties.TabIndex = 8;
		this.checkedListBox_BinderProperties.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(CheckListBox_ItemCheck);
		this.checkBox1.AutoSize = true;
		this.checkBox1.Location = new System.Drawing.Point(305, 271);
		this.checkBox1.Name = "checkBox1";
		this.checkBox1.Size = new System.Drawing.Size(80, 17);
		this.checkBox1.TabIndex = 9;
		this.checkBox1.Text = "checkBox1";
		this.checkBox1.UseVisualStyleBackColor = true;
		this.checkBox1.Visible = false;
		base.Controls.Add(this.checkBox1);
		base.Controls.Add(this.label2);
		base.Controls.Add(this.checkedListBox_BinderProperties);
		base.Name = "PDFBinderPropertiesPage";
		base.Load += new System.EventHandler(BinderProperties_Load);
		base.Controls.SetChildIndex(this.checkedListBox_BinderProperties, 0);
		base.Controls.SetChildIndex(this.label2, 0);
		base.Controls.SetChildIndex(this.checkBox1, 0);
		base.Controls.SetChildIndex(m_headerPanel, 0);
		base.Controls.SetChildIndex(m_headerSeparator, 0);
		base.Controls.SetChildIndex(m_titleLabel, 0);
		base.Controls.SetChildIndex(m_subtitleLabel, 0);
		base.Controls.SetChildIndex(m_headerPicture, 0);
		((System.ComponentModel.ISupportInitialize)m_headerPicture).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
