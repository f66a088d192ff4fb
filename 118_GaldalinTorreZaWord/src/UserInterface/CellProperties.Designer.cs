using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.UserInterface
{
	partial class CellProperties
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.Label lblCellType = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblCellValues = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblCellValuesLine = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblNote = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblDataRetentionDescription = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblDataRetentionBehavior = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblLineDataRetention = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblResetBehavior = new System.Windows.Forms.Label();
			this.m_chkListAssociation = new System.Windows.Forms.CheckBox();
			this.m_lblTextDefaultNote = new System.Windows.Forms.Label();
			this.m_cmbBottom = new System.Windows.Forms.ComboBox();
			this.m_lblBottom = new System.Windows.Forms.Label();
			this.m_cmbTop = new System.Windows.Forms.ComboBox();
			this.m_txtTop = new System.Windows.Forms.TextBox();
			this.m_lblTop = new System.Windows.Forms.Label();
			this.m_optReset = new System.Windows.Forms.RadioButton();
			this.m_optRetain = new System.Windows.Forms.RadioButton();
			this.m_chkEnabled = new System.Windows.Forms.CheckBox();
			this.m_cmbCellType = new System.Windows.Forms.ComboBox();
			this.m_txtBottom = new System.Windows.Forms.TextBox();
			this.m_chklDefaultValues = new System.Windows.Forms.CheckedListBox();
			this.panelCellPropScrollableArea = new System.Windows.Forms.Panel();
			this.m_panelDataRetention = new System.Windows.Forms.Panel();
			this.m_panelResetBehavior = new System.Windows.Forms.Panel();
			this.m_optResetToUnanswered = new System.Windows.Forms.RadioButton();
			this.m_optResetToDefaultValues = new System.Windows.Forms.RadioButton();
			this.m_PaneCake.SuspendLayout();
			this.panelCellPropScrollableArea.SuspendLayout();
			this.m_panelDataRetention.SuspendLayout();
			this.m_panelResetBehavior.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_PaneCake
			// 
			this.m_PaneCake.Controls.Add(this.panelCellPropScrollableArea);
			this.m_PaneCake.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_PaneCake.Size = new System.Drawing.Size(269, 473);
			this.m_PaneCake.Text = "Cell Properties";
			// 
			// lblCellValues
			// 
			lblCellValues.AutoSize = true;
			lblCellValues.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblCellValues.Location = new System.Drawing.Point(10, 243);
			lblCellValues.Name = "m_lblCellValues";
			lblCellValues.Size = new System.Drawing.Size(67, 13);
			lblCellValues.TabIndex = 73;
			lblCellValues.Text = "Cell Values";
			// 
			// lblCellValuesLine
			// 
			lblCellValuesLine.AutoSize = true;
			lblCellValuesLine.Location = new System.Drawing.Point(7, 249);
			lblCellValuesLine.Name = "m_lblCellValuesline";
			lblCellValuesLine.Size = new System.Drawing.Size(245, 14);
			lblCellValuesLine.TabIndex = 74;
			lblCellValuesLine.Text = "__________________________________";
			// 
			// lblNote
			// 
			lblNote.AutoSize = true;
			lblNote.Location = new System.Drawing.Point(15, 222);
			lblNote.Name = "m_lblNote";
			lblNote.Size = new System.Drawing.Size(201, 14);
			lblNote.TabIndex = 72;
			lblNote.Text = "* Indicates default for this cell type";
			// 
			// lblDataRetentionDescription
			// 
			lblDataRetentionDescription.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblDataRetentionDescription.Location = new System.Drawing.Point(12, 72);
			lblDataRetentionDescription.Name = "m_lblDataRetentionDescription";
			lblDataRetentionDescription.Size = new System.Drawing.Size(232, 46);
			lblDataRetentionDescription.TabIndex = 69;
			lblDataRetentionDescription.Text = "(Applies to : creating new binder/wp from template , paste wp ,  and rollforward)";
			// 
			// lblDataRetentionBehavior
			// 
			lblDataRetentionBehavior.AutoSize = true;
			lblDataRetentionBehavior.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblDataRetentionBehavior.Location = new System.Drawing.Point(11, 51);
			lblDataRetentionBehavior.Name = "m_lblDataRetentionBehavior";
			lblDataRetentionBehavior.Size = new System.Drawing.Size(152, 13);
			lblDataRetentionBehavior.TabIndex = 67;
			lblDataRetentionBehavior.Text = "Data retention  behavior :";
			// 
			// lblCellType
			// 
			lblCellType.AutoSize = true;
			lblCellType.Location = new System.Drawing.Point(13, 12);
			lblCellType.Name = "m_lblCellType";
			lblCellType.Size = new System.Drawing.Size(54, 14);
			lblCellType.TabIndex = 64;
			lblCellType.Text = "Cell type";
			// 
			// lblLineDataRetention
			// 
			lblLineDataRetention.AutoSize = true;
			lblLineDataRetention.Location = new System.Drawing.Point(8, 57);
			lblLineDataRetention.Name = "m_lblLineDataRetention";
			lblLineDataRetention.Size = new System.Drawing.Size(245, 14);
			lblLineDataRetention.TabIndex = 68;
			lblLineDataRetention.Text = "__________________________________";
			// 
			// lblResetBehavior
			// 
			lblResetBehavior.AutoSize = true;
			lblResetBehavior.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblResetBehavior.Location = new System.Drawing.Point(13, 159);
			lblResetBehavior.Name = "m_lblResetBehavior";
			lblResetBehavior.Size = new System.Drawing.Size(102, 13);
			lblResetBehavior.TabIndex = 89;
			lblResetBehavior.Text = "Reset  behavior :";
			// 
			// lblLineResetBehavior
			// 
			System.Windows.Forms.Label lblLineResetBehavior = new System.Windows.Forms.Label();
			lblLineResetBehavior.AutoSize = true;
			lblLineResetBehavior.Location = new System.Drawing.Point(8, 165);
			lblLineResetBehavior.Name = "m_lblLineResetBehavior";
			lblLineResetBehavior.Size = new System.Drawing.Size(245, 14);
			lblLineResetBehavior.TabIndex = 90;
			lblLineResetBehavior.Text = "__________________________________";
			// 
			// m_chkListAssociation
			// 
			this.m_chkListAssociation.AutoSize = true;
			this.m_chkListAssociation.Location = new System.Drawing.Point(15, 326);
			this.m_chkListAssociation.Name = "m_chkListAssociation";
			this.m_chkListAssociation.Size = new System.Drawing.Size(108, 18);
			this.m_chkListAssociation.TabIndex = 76;
			this.m_chkListAssociation.Text = "List Association";
			this.m_chkListAssociation.UseVisualStyleBackColor = true;
			this.m_chkListAssociation.Visible = false;
			this.m_chkListAssociation.CheckedChanged += new System.EventHandler(this.AssociatedListID_Changed);
			// 
			// m_lblTextDefaultNote
			// 
			this.m_lblTextDefaultNote.AutoSize = true;
			this.m_lblTextDefaultNote.Location = new System.Drawing.Point(11, 308);
			this.m_lblTextDefaultNote.Name = "m_lblTextDefaultNote";
			this.m_lblTextDefaultNote.Size = new System.Drawing.Size(230, 14);
			this.m_lblTextDefaultNote.TabIndex = 82;
			this.m_lblTextDefaultNote.Text = "Seperate default values with semi-colons";
			this.m_lblTextDefaultNote.Visible = false;
			// 
			// m_cmbBottom
			// 
			this.m_cmbBottom.FormattingEnabled = true;
			this.m_cmbBottom.Location = new System.Drawing.Point(13, 367);
			this.m_cmbBottom.Name = "m_cmbBottom";
			this.m_cmbBottom.Size = new System.Drawing.Size(217, 22);
			this.m_cmbBottom.TabIndex = 80;
			this.m_cmbBottom.Visible = false;
			this.m_cmbBottom.SelectionChangeCommitted += new System.EventHandler(this.SomethingElse_Changed);
			// 
			// m_lblBottom
			// 
			this.m_lblBottom.AutoSize = true;
			this.m_lblBottom.Location = new System.Drawing.Point(11, 350);
			this.m_lblBottom.Name = "m_lblBottom";
			this.m_lblBottom.Size = new System.Drawing.Size(95, 14);
			this.m_lblBottom.TabIndex = 79;
			this.m_lblBottom.Text = "Default Value(s)";
			// 
			// m_cmbTop
			// 
			this.m_cmbTop.DropDownHeight = 300;
			this.m_cmbTop.FormattingEnabled = true;
			this.m_cmbTop.IntegralHeight = false;
			this.m_cmbTop.Location = new System.Drawing.Point(14, 284);
			this.m_cmbTop.Name = "m_cmbTop";
			this.m_cmbTop.Size = new System.Drawing.Size(216, 22);
			this.m_cmbTop.TabIndex = 78;
			this.m_cmbTop.Visible = false;
			this.m_cmbTop.SelectionChangeCommitted += new System.EventHandler(this.AssociatedListID_Changed);
			this.m_cmbTop.TextChanged += new System.EventHandler(this.AssociatedListID_Changed);
			// 
			// m_txtTop
			// 
			this.m_txtTop.Location = new System.Drawing.Point(14, 284);
			this.m_txtTop.Name = "m_txtTop";
			this.m_txtTop.Size = new System.Drawing.Size(216, 22);
			this.m_txtTop.TabIndex = 77;
			this.m_txtTop.Visible = false;
			this.m_txtTop.Leave += new System.EventHandler(this.DefaultValueTextField_TopTextBox_LostFocus);
			// 
			// m_lblTop
			// 
			this.m_lblTop.AutoSize = true;
			this.m_lblTop.Location = new System.Drawing.Point(12, 266);
			this.m_lblTop.Name = "m_lblTop";
			this.m_lblTop.Size = new System.Drawing.Size(89, 14);
			this.m_lblTop.TabIndex = 75;
			this.m_lblTop.Text = "List Association";
			// 
			// m_optReset
			// 
			this.m_optReset.AutoSize = true;
			this.m_optReset.Location = new System.Drawing.Point(113, 3);
			this.m_optReset.Name = "m_optReset";
			this.m_optReset.Size = new System.Drawing.Size(63, 18);
			this.m_optReset.TabIndex = 71;
			this.m_optReset.Text = "*Reset";
			this.m_optReset.UseVisualStyleBackColor = true;
			this.m_optReset.CheckedChanged += new System.EventHandler(this.SomethingElse_Changed);
			// 
			// m_optRetain
			// 
			this.m_optRetain.AutoSize = true;
			this.m_optRetain.Location = new System.Drawing.Point(3, 3);
			this.m_optRetain.Name = "m_optRetain";
			this.m_optRetain.Size = new System.Drawing.Size(59, 18);
			this.m_optRetain.TabIndex = 70;
			this.m_optRetain.Text = "Retain";
			this.m_optRetain.UseVisualStyleBackColor = true;
			this.m_optRetain.CheckedChanged += new System.EventHandler(this.SomethingElse_Changed);
			// 
			// m_chkEnabled
			// 
			this.m_chkEnabled.AutoSize = true;
			this.m_chkEnabled.Location = new System.Drawing.Point(166, 35);
			this.m_chkEnabled.Name = "m_chkEnabled";
			this.m_chkEnabled.Size = new System.Drawing.Size(69, 18);
			this.m_chkEnabled.TabIndex = 66;
			this.m_chkEnabled.Text = "Enabled";
			this.m_chkEnabled.UseVisualStyleBackColor = true;
			this.m_chkEnabled.CheckedChanged += new System.EventHandler(this.SomethingElse_Changed);
			// 
			// m_cmbCellType
			// 
			this.m_cmbCellType.DropDownHeight = 300;
			this.m_cmbCellType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbCellType.FormattingEnabled = true;
			this.m_cmbCellType.IntegralHeight = false;
			this.m_cmbCellType.Location = new System.Drawing.Point(71, 9);
			this.m_cmbCellType.Name = "m_cmbCellType";
			this.m_cmbCellType.Size = new System.Drawing.Size(159, 22);
			this.m_cmbCellType.TabIndex = 65;
			this.m_cmbCellType.SelectionChangeCommitted += new System.EventHandler(this.CellType_Changed);
			// 
			// m_txtBottom
			// 
			this.m_txtBottom.Enabled = false;
			this.m_txtBottom.Location = new System.Drawing.Point(13, 369);
			this.m_txtBottom.Name = "m_txtBottom";
			this.m_txtBottom.Size = new System.Drawing.Size(217, 22);
			this.m_txtBottom.TabIndex = 81;
			this.m_txtBottom.Visible = false;
			// 
			// m_chklDefaultValues
			// 
			this.m_chklDefaultValues.FormattingEnabled = true;
			this.m_chklDefaultValues.Location = new System.Drawing.Point(13, 369);
			this.m_chklDefaultValues.Name = "m_chklDefaultValues";
			this.m_chklDefaultValues.Size = new System.Drawing.Size(217, 55);
			this.m_chklDefaultValues.TabIndex = 83;
			this.m_chklDefaultValues.Visible = false;
			this.m_chklDefaultValues.SelectedValueChanged += new System.EventHandler(this.SomethingElse_Changed);
			// 
			// panelCellPropScrollableArea
			// 
			this.panelCellPropScrollableArea.AutoScroll = true;
			this.panelCellPropScrollableArea.Controls.Add(lblResetBehavior);
			this.panelCellPropScrollableArea.Controls.Add(lblLineResetBehavior);
			this.panelCellPropScrollableArea.Controls.Add(this.m_panelDataRetention);
			this.panelCellPropScrollableArea.Controls.Add(this.m_panelResetBehavior);
			this.panelCellPropScrollableArea.Controls.Add(lblDataRetentionBehavior);
			this.panelCellPropScrollableArea.Controls.Add(lblCellType);
			this.panelCellPropScrollableArea.Controls.Add(this.m_cmbBottom);
			this.panelCellPropScrollableArea.Controls.Add(this.m_lblTextDefaultNote);
			this.panelCellPropScrollableArea.Controls.Add(this.m_lblBottom);
			this.panelCellPropScrollableArea.Controls.Add(this.m_chkListAssociation);
			this.panelCellPropScrollableArea.Controls.Add(this.m_cmbTop);
			this.panelCellPropScrollableArea.Controls.Add(this.m_chklDefaultValues);
			this.panelCellPropScrollableArea.Controls.Add(this.m_txtTop);
			this.panelCellPropScrollableArea.Controls.Add(this.m_txtBottom);
			this.panelCellPropScrollableArea.Controls.Add(this.m_lblTop);
			this.panelCellPropScrollableArea.Controls.Add(lblLineDataRetention);
			this.panelCellPropScrollableArea.Controls.Add(lblCellValues);
			this.panelCellPropScrollableArea.Controls.Add(this.m_cmbCellType);
			this.panelCellPropScrollableArea.Controls.Add(lblCellValuesLine);
			this.panelCellPropScrollableArea.Controls.Add(this.m_chkEnabled);
			this.panelCellPropScrollableArea.Controls.Add(lblNote);
			this.panelCellPropScrollableArea.Controls.Add(lblDataRetentionDescription);
			this.panelCellPropScrollableArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCellPropScrollableArea.Location = new System.Drawing.Point(0, 31);
			this.panelCellPropScrollableArea.Name = "panelCellPropScrollableArea";
			this.panelCellPropScrollableArea.Size = new System.Drawing.Size(269, 442);
			this.panelCellPropScrollableArea.TabIndex = 84;
			// 
			// m_panelDataRetention
			// 
			this.m_panelDataRetention.Controls.Add(this.m_optRetain);
			this.m_panelDataRetention.Controls.Add(this.m_optReset);
			this.m_panelDataRetention.Location = new System.Drawing.Point(18, 121);
			this.m_panelDataRetention.Name = "m_panelDataRetention";
			this.m_panelDataRetention.Size = new System.Drawing.Size(200, 25);
			this.m_panelDataRetention.TabIndex = 87;
			// 
			// m_panelResetBehavior
			// 
			this.m_panelResetBehavior.Controls.Add(this.m_optResetToUnanswered);
			this.m_panelResetBehavior.Controls.Add(this.m_optResetToDefaultValues);
			this.m_panelResetBehavior.Location = new System.Drawing.Point(18, 183);
			this.m_panelResetBehavior.Name = "m_panelResetBehavior";
			this.m_panelResetBehavior.Size = new System.Drawing.Size(248, 28);
			this.m_panelResetBehavior.TabIndex = 86;
			// 
			// m_optResetToUnanswered
			// 
			this.m_optResetToUnanswered.AutoSize = true;
			this.m_optResetToUnanswered.Location = new System.Drawing.Point(3, 3);
			this.m_optResetToUnanswered.Name = "m_optResetToUnanswered";
			this.m_optResetToUnanswered.Size = new System.Drawing.Size(100, 18);
			this.m_optResetToUnanswered.TabIndex = 84;
			this.m_optResetToUnanswered.Text = "*Unanswered";
			this.m_optResetToUnanswered.UseVisualStyleBackColor = true;
			this.m_optResetToUnanswered.CheckedChanged += new System.EventHandler(this.SomethingElse_Changed);
			// 
			// m_optResetToDefaultValues
			// 
			this.m_optResetToDefaultValues.AutoSize = true;
			this.m_optResetToDefaultValues.Location = new System.Drawing.Point(113, 3);
			this.m_optResetToDefaultValues.Name = "m_optResetToDefaultValues";
			this.m_optResetToDefaultValues.Size = new System.Drawing.Size(111, 18);
			this.m_optResetToDefaultValues.TabIndex = 85;
			this.m_optResetToDefaultValues.Text = "Default value(s)";
			this.m_optResetToDefaultValues.UseVisualStyleBackColor = true;
			this.m_optResetToDefaultValues.CheckedChanged += new System.EventHandler(this.SomethingElse_Changed);
			// 
			// CellProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScroll = false;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "CellProperties";
			this.Size = new System.Drawing.Size(269, 473);
			this.m_PaneCake.ResumeLayout(false);
			this.panelCellPropScrollableArea.ResumeLayout(false);
			this.panelCellPropScrollableArea.PerformLayout();
			this.m_panelDataRetention.ResumeLayout(false);
			this.m_panelDataRetention.PerformLayout();
			this.m_panelResetBehavior.ResumeLayout(false);
			this.m_panelResetBehavior.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox m_chkListAssociation;
		private System.Windows.Forms.ComboBox m_cmbBottom;
		private System.Windows.Forms.ComboBox m_cmbTop;
		private System.Windows.Forms.TextBox m_txtTop;
		private System.Windows.Forms.RadioButton m_optReset;
		private System.Windows.Forms.RadioButton m_optRetain;
		private System.Windows.Forms.CheckBox m_chkEnabled;
		private System.Windows.Forms.ComboBox m_cmbCellType;
		private System.Windows.Forms.TextBox m_txtBottom;
		private System.Windows.Forms.CheckedListBox m_chklDefaultValues;
		private System.Windows.Forms.Label m_lblBottom;
		private System.Windows.Forms.Label m_lblTop;
		private System.Windows.Forms.Label m_lblTextDefaultNote;
		private System.Windows.Forms.Panel panelCellPropScrollableArea;
		private System.Windows.Forms.RadioButton m_optResetToDefaultValues;
		private System.Windows.Forms.RadioButton m_optResetToUnanswered;
		private System.Windows.Forms.Panel m_panelResetBehavior;
		private System.Windows.Forms.Panel m_panelDataRetention;
	}
}
