/*
 * Shows a read-only warning text with a checkbox on a wizard page, and offers the wizard's Next
 * button only while that box is checked. OnSetActive and the checkbox handler apply the same rule,
 * so the buttons match the box both on entering the page and on every toggle. OnSetActive also
 * resizes and moves controls after the resource-driven designer layout has been applied.
 */
using System;
using System.Windows.Forms;

namespace MELRILIX.BackupRestoreUtil
{
	/// <summary>
	/// Wizard page that shows a warning the user must accept before going on.
	/// </summary>
	public class BRWarningPage : BRWizardPage
	{
		private System.Windows.Forms.GroupBox lbl_headingSeperator;
		private System.Windows.Forms.CheckBox cb_YesOnWarning;
		private System.Windows.Forms.Label lbl_Top;
		private System.Windows.Forms.Label lbl_Bottom;
		private System.Windows.Forms.TextBox tb_Warning;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public BRWarningPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BRWarningPage));
			this.lbl_headingSeperator = new System.Windows.Forms.GroupBox();
			this.tb_Warning = new System.Windows.Forms.TextBox();
			this.cb_YesOnWarning = new System.Windows.Forms.CheckBox();
			this.lbl_Top = new System.Windows.Forms.Label();
			this.lbl_Bottom = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pc_logo
			// 
			this.pc_logo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pc_logo.BackgroundImage")));
			this.pc_logo.Name = "pc_logo";
			// 
			// lbl_headingSeperator
			// 
			this.lbl_headingSeperator.AccessibleDescription = resources.GetString("lbl_headingSeperator.AccessibleDescription");
			this.lbl_headingSeperator.AccessibleName = resources.GetString("lbl_headingSeperator.AccessibleName");
			this.lbl_headingSeperator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_headingSeperator.Anchor")));
			this.lbl_headingSeperator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lbl_headingSeperator.BackgroundImage")));
			this.lbl_headingSeperator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_headingSeperator.Dock")));
			this.lbl_headingSeperator.Enabled = ((bool)(resources.GetObject("lbl_headingSeperator.Enabled")));
			this.lbl_headingSeperator.Font = ((System.Drawing.Font)(resources.GetObject("lbl_headingSeperator.Font")));
			this.lbl_headingSeperator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_headingSeperator.ImeMode")));
			this.lbl_headingSeperator.Location = ((System.Drawing.Point)(resources.GetObject("lbl_headingSeperator.Location")));
			this.lbl_headingSeperator.Name = "lbl_headingSeperator";
			this.lbl_headingSeperator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_headingSeperator.RightToLeft")));
			this.lbl_headingSeperator.Size = ((System.Drawing.Size)(resources.GetObject("lbl_headingSeperator.Size")));
			this.lbl_headingSeperator.TabIndex = ((int)(resources.GetObject("lbl_headingSeperator.TabIndex")));
			this.lbl_headingSeperator.TabStop = false;
			this.lbl_headingSeperator.Text = resources.GetString("lbl_headingSeperator.Text");
			this.lbl_headingSeperator.Visible = ((bool)(resources.GetObject("lbl_headingSeperator.Visible")));
			// 
			// tb_Warning
			// 
			this.tb_Warning.AccessibleDescription = resources.GetString("tb_Warning.AccessibleDescription");
			this.tb_Warning.AccessibleName = resources.GetString("tb_Warning.AccessibleName");
			this.tb_Warning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tb_Warning.Anchor")));
			this.tb_Warning.AutoSize = ((bool)(resources.GetObject("tb_Warning.AutoSize")));
			this.tb_Warning.BackColor = System.Drawing.SystemColors.Info;
			this.tb_Warning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tb_Warning.BackgroundImage")));
			this.tb_Warning.CausesValidation = false;
			this.tb_Warning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tb_Warning.Dock")));
			this.tb_Warning.Enabled = ((bool)(resources.GetObject("tb_Warning.Enabled")));
			this.tb_Warning.Font = ((System.Drawing.Font)(resources.GetObject("tb_Warning.Font")));
			this.tb_Warning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tb_Warning.ImeMode")));
			this.tb_Warning.Location = ((System.Drawing.Point)(resources.GetObject("tb_Warning.Location")));
			this.tb_Warning.MaxLength = ((int)(resources.GetObject("tb_Warning.MaxLength")));
			this.tb_Warning.Multiline = ((bool)(resources.GetObject("tb_Warning.Multiline")));
			this.tb_Warning.Name = "tb_Warning";
			this.tb_Warning.PasswordChar = ((char)(resources.GetObject("tb_Warning.PasswordChar")));
			this.tb_Warning.ReadOnly = true;
			this.tb_Warning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tb_Warning.RightToLeft")));
			this.tb_Warning.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("tb_Warning.ScrollBars")));
			this.tb_Warning.Size = ((System.Drawing.Size)(resources.GetObject("tb_Warning.Size")));
			this.tb_Warning.TabIndex = ((int)(resources.GetObject("tb_Warning.TabIndex")));
			this.tb_Warning.TabStop = false;
			this.tb_Warning.Text = resources.GetString("tb_Warning.Text");
			this.tb_Warning.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("tb_Warning.TextAlign")));
			this.tb_Warning.Visible = ((bool)(resources.GetObject("tb_Warning.Visible")));
			this.tb_Warning.WordWrap = ((bool)(resources.GetObject("tb_Warning.WordWrap")));
			// 
			// cb_YesOnWarning
			// 
			this.cb_YesOnWarning.AccessibleDescription = resources.GetString("cb_YesOnWarning.AccessibleDescription");
			this.cb_YesOnWarning.AccessibleName = resources.GetString("cb_YesOnWarning.AccessibleName");
			this.cb_YesOnWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cb_YesOnWarning.Anchor")));
			this.cb_YesOnWarning.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cb_YesOnWarning.Appearance")));
			this.cb_YesOnWarning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cb_YesOnWarning.BackgroundImage")));
			this.cb_YesOnWarning.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cb_YesOnWarning.CheckAlign")));
			this.cb_YesOnWarning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cb_YesOnWarning.Dock")));
			this.cb_YesOnWarning.Enabled = ((bool)(resources.GetObject("cb_YesOnWarning.Enabled")));
			this.cb_YesOnWarning.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cb_YesOnWarning.FlatStyle")));
			this.cb_YesOnWarning.Font = ((System.Drawing.Font)(resources.GetObject("cb_YesOnWarning.Font")));
			this.cb_YesOnWarning.Image = ((System.Drawing.Image)(resources.GetObject("cb_YesOnWarning.Image")));
			this.cb_YesOnWarning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cb_YesOnWarning.ImageAlign")));
			this.cb_YesOnWarning.ImageIndex = ((int)(resources.GetObject("cb_YesOnWarning.ImageIndex")));
			this.cb_YesOnWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cb_YesOnWarning.ImeMode")));
			this.cb_YesOnWarning.Location = ((System.Drawing.Point)(resources.GetObject("cb_YesOnWarning.Location")));
			this.cb_YesOnWarning.Name = "cb_YesOnWarning";
			this.cb_YesOnWarning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cb_YesOnWarning.RightToLeft")));
			this.cb_YesOnWarning.Size = ((System.Drawing.Size)(resources.GetObject("cb_YesOnWarning.Size")));
			this.cb_YesOnWarning.TabIndex = ((int)(resources.GetObject("cb_YesOnWarning.TabIndex")));
			this.cb_YesOnWarning.Text = resources.GetString("cb_YesOnWarning.Text");
			this.cb_YesOnWarning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cb_YesOnWarning.TextAlign")));
			this.cb_YesOnWarning.Visible = ((bool)(resources.GetObject("cb_YesOnWarning.Visible")));
			this.cb_YesOnWarning.CheckedChanged += new System.EventHandler(this.cb_YesOnWarning_CheckedChanged);
			// 
			// lbl_Top
			// 
			this.lbl_Top.AccessibleDescription = resources.GetString("lbl_Top.AccessibleDescription");
			this.lbl_Top.AccessibleName = resources.GetString("lbl_Top.AccessibleName");
			this.lbl_Top.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Top.Anchor")));
			this.lbl_Top.AutoSize = ((bool)(resources.GetObject("lbl_Top.AutoSize")));
			this.lbl_Top.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Top.Dock")));
			this.lbl_Top.Enabled = ((bool)(resources.GetObject("lbl_Top.Enabled")));
			this.lbl_Top.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Top.Font")));
			this.lbl_Top.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Top.Image")));
			this.lbl_Top.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Top.ImageAlign")));
			this.lbl_Top.ImageIndex = ((int)(resources.GetObject("lbl_Top.ImageIndex")));
			this.lbl_Top.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Top.ImeMode")));
			this.lbl_Top.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Top.Location")));
			this.lbl_Top.Name = "lbl_Top";
			this.lbl_Top.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Top.RightToLeft")));
			this.lbl_Top.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Top.Size")));
			this.lbl_Top.TabIndex = ((int)(resources.GetObject("lbl_Top.TabIndex")));
			this.lbl_Top.Text = resources.GetString("lbl_Top.Text");
			this.lbl_Top.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Top.TextAlign")));
			this.lbl_Top.Visible = ((bool)(resources.GetObject("lbl_Top.Visible")));
			// 
			// lbl_Bottom
			// 
			this.lbl_Bottom.AccessibleDescription = resources.GetString("lbl_Bottom.AccessibleDescription");
			this.lbl_Bottom.AccessibleName = resources.GetString("lbl_Bottom.AccessibleName");
			this.lbl_Bottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Bottom.Anchor")));
			this.lbl_Bottom.AutoSize = ((bool)(resources.GetObject("lbl_Bottom.AutoSize")));
			this.lbl_Bottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Bottom.Dock")));
			this.lbl_Bottom.Enabled = ((bool)(resources.GetObject("lbl_Bottom.Enabled")));
			this.lbl_Bottom.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Bottom.Font")));
			this.lbl_Bottom.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Bottom.Image")));
			this.lbl_Bottom.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Bottom.ImageAlign")));
			this.lbl_Bottom.ImageIndex = ((int)(resources.GetObject("lbl_Bottom.ImageIndex")));
			this.lbl_Bottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Bottom.ImeMode")));
			this.lbl_Bottom.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Bottom.Location")));
			this.lbl_Bottom.Name = "lbl_Bottom";
			this.lbl_Bottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Bottom.RightToLeft")));
			this.lbl_Bottom.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Bottom.Size")));
			this.lbl_Bottom.TabIndex = ((int)(resources.GetObject("lbl_Bottom.TabIndex")));
			this.lbl_Bottom.Text = resources.GetString("lbl_Bottom.Text");
			this.lbl_Bottom.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Bottom.TextAlign")));
			this.lbl_Bottom.Visible = ((bool)(resources.GetObject("lbl_Bottom.Visible")));
			// 
			// BRWarningPage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lbl_Bottom);
			this.Controls.Add(this.lbl_Top);
			this.Controls.Add(this.cb_YesOnWarning);
			this.Controls.Add(this.tb_Warning);
			this.Controls.Add(this.lbl_headingSeperator);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "BRWarningPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.lbl_headingSeperator, 0);
			this.Controls.SetChildIndex(this.tb_Warning, 0);
			this.Controls.SetChildIndex(this.cb_YesOnWarning, 0);
			this.Controls.SetChildIndex(this.lbl_Top, 0);
			this.Controls.SetChildIndex(this.lbl_Bottom, 0);
			this.Controls.SetChildIndex(this.pc_logo, 0);
			this.ResumeLayout(false);

		}
		#endregion
		//-----------------------------------------------------------------
		#region OnSetActive
		//-----------------------------------------------------------------
		protected internal override bool OnSetActive() 
		{
			// If the base page refuses activation, return at once and leave the buttons and layout
			// below untouched.
			if(! base.OnSetActive())
				return false;

			// The checkbox field keeps its state across visits to the page, so Next comes back on
			// return only if the box was left checked.
			if(cb_YesOnWarning.Checked)
				Wizard.SetWizardButtons(BRWizardButton.Back|BRWizardButton.Next);
			else
				Wizard.SetWizardButtons(BRWizardButton.Back);

			// These fixed pixel sizes and positions replace the designer values from resources
			// each time the page becomes active.
			tb_Warning.Width = 590;
			tb_Warning.Height = 286;
			cb_YesOnWarning.Location = new System.Drawing.Point(cb_YesOnWarning.Location.X,392);
			lbl_headingSeperator.Width = 680;
			pc_logo.Location = new System.Drawing.Point(600,pc_logo.Location.Y);
			return true;
		}
		#endregion



		private void cb_YesOnWarning_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cb_YesOnWarning.Checked)
				Wizard.SetWizardButtons(BRWizardButton.Back|BRWizardButton.Next);
			else
				Wizard.SetWizardButtons(BRWizardButton.Back);
		}

	}
}
