using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.UserControls
{
	public partial class FundsMaskControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._fundSegmentPositionUpDown = new System.Windows.Forms.NumericUpDown();
			this._fundSegmentLengthUpDown = new System.Windows.Forms.NumericUpDown();
			this._hasSegmentCheckBox = new System.Windows.Forms.CheckBox();
			this._instructionsLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label fundSegmentLengthLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label charactersLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label fundSegmentStartLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label accountNumberLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.TableLayoutPanel tableLayoutPanelFundSegmentStarts = new System.Windows.Forms.TableLayoutPanel();
			System.Windows.Forms.TableLayoutPanel tableLayoutPanelFundSegmentLength = new System.Windows.Forms.TableLayoutPanel();
			tableLayoutPanelFundSegmentStarts.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) this._fundSegmentPositionUpDown).BeginInit();
			tableLayoutPanelFundSegmentLength.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) this._fundSegmentLengthUpDown).BeginInit();
			this.SuspendLayout();
			//
			//_fundSegmentLengthLabel
			//
			fundSegmentLengthLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			fundSegmentLengthLabel.AutoSize = true;
			fundSegmentLengthLabel.Dock = System.Windows.Forms.DockStyle.None;
			fundSegmentLengthLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			fundSegmentLengthLabel.Location = new System.Drawing.Point(3, 7);
			fundSegmentLengthLabel.Name = "_fundSegmentLengthLabel";
			fundSegmentLengthLabel.Size = new System.Drawing.Size(138, 13);
			fundSegmentLengthLabel.TabIndex = 2;
			fundSegmentLengthLabel.Text = "The fund segment length is ";
			//
			//_charactersLabel
			//
			charactersLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			charactersLabel.AutoSize = true;
			charactersLabel.Dock = System.Windows.Forms.DockStyle.None;
			charactersLabel.Location = new System.Drawing.Point(188, 7);
			charactersLabel.Name = "_charactersLabel";
			charactersLabel.Size = new System.Drawing.Size(60, 13);
			charactersLabel.TabIndex = 4;
			charactersLabel.Text = "characters.";
			//
			//_fundSegmentStartLabel
			//
			fundSegmentStartLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			fundSegmentStartLabel.AutoSize = true;
			fundSegmentStartLabel.Dock = System.Windows.Forms.DockStyle.None;
			fundSegmentStartLabel.Location = new System.Drawing.Point(3, 6);
			fundSegmentStartLabel.Name = "_fundSegmentStartLabel";
			fundSegmentStartLabel.Size = new System.Drawing.Size(172, 13);
			fundSegmentStartLabel.TabIndex = 5;
			fundSegmentStartLabel.Text = "The fund segment starts at position";
			//
			//_accountNumberLabel
			//
			accountNumberLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			accountNumberLabel.AutoSize = true;
			accountNumberLabel.Dock = System.Windows.Forms.DockStyle.None;
			accountNumberLabel.Location = new System.Drawing.Point(222, 6);
			accountNumberLabel.Name = "_accountNumberLabel";
			accountNumberLabel.Size = new System.Drawing.Size(117, 13);
			accountNumberLabel.TabIndex = 7;
			accountNumberLabel.Text = "of the account number.";
			//
			//_tableLayoutPanelFundSegmentStarts
			//
			tableLayoutPanelFundSegmentStarts.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
			tableLayoutPanelFundSegmentStarts.ColumnCount = 3;
			tableLayoutPanelFundSegmentStarts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanelFundSegmentStarts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanelFundSegmentStarts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanelFundSegmentStarts.Controls.Add(fundSegmentStartLabel, 0, 0);
			tableLayoutPanelFundSegmentStarts.Controls.Add(this._fundSegmentPositionUpDown, 1, 0);
			tableLayoutPanelFundSegmentStarts.Controls.Add(accountNumberLabel, 2, 0);
			tableLayoutPanelFundSegmentStarts.Location = new System.Drawing.Point(27, 95);
			tableLayoutPanelFundSegmentStarts.Name = "_tableLayoutPanelFundSegmentStarts";
			tableLayoutPanelFundSegmentStarts.RowCount = 1;
			tableLayoutPanelFundSegmentStarts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			tableLayoutPanelFundSegmentStarts.Size = new System.Drawing.Size(598, 26);
			tableLayoutPanelFundSegmentStarts.TabIndex = 3;
			//
			//_fundSegmentPositionUpDown
			//
			this._fundSegmentPositionUpDown.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._fundSegmentPositionUpDown.AutoSize = true;
			this._fundSegmentPositionUpDown.Location = new System.Drawing.Point(181, 3);
			this._fundSegmentPositionUpDown.Maximum = new decimal(new int[]{64, 0, 0, 0});
			this._fundSegmentPositionUpDown.Minimum = new decimal(new int[]{1, 0, 0, 0});
			this._fundSegmentPositionUpDown.Name = "_fundSegmentPositionUpDown";
			this._fundSegmentPositionUpDown.ReadOnly = true;
			this._fundSegmentPositionUpDown.Size = new System.Drawing.Size(35, 20);
			this._fundSegmentPositionUpDown.TabIndex = 6;
			this._fundSegmentPositionUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._fundSegmentPositionUpDown.Value = new decimal(new int[]{1, 0, 0, 0});
			this._fundSegmentPositionUpDown.Validated += new System.EventHandler(this.FundSegmentStartPosition_Validated);
			//
			//_tableLayoutPanelFundSegmentLength
			//
			tableLayoutPanelFundSegmentLength.ColumnCount = 3;
			tableLayoutPanelFundSegmentLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanelFundSegmentLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanelFundSegmentLength.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanelFundSegmentLength.Controls.Add(fundSegmentLengthLabel, 0, 0);
			tableLayoutPanelFundSegmentLength.Controls.Add(this._fundSegmentLengthUpDown, 1, 0);
			tableLayoutPanelFundSegmentLength.Controls.Add(charactersLabel, 2, 0);
			tableLayoutPanelFundSegmentLength.Location = new System.Drawing.Point(27, 59);
			tableLayoutPanelFundSegmentLength.Name = "_tableLayoutPanelFundSegmentLength";
			tableLayoutPanelFundSegmentLength.RowCount = 1;
			tableLayoutPanelFundSegmentLength.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			tableLayoutPanelFundSegmentLength.Size = new System.Drawing.Size(598, 27);
			tableLayoutPanelFundSegmentLength.TabIndex = 3;
			//
			//_fundSegmentLengthUpDown
			//
			this._fundSegmentLengthUpDown.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._fundSegmentLengthUpDown.AutoSize = true;
			this._fundSegmentLengthUpDown.Location = new System.Drawing.Point(147, 3);
			this._fundSegmentLengthUpDown.Maximum = new decimal(new int[]{10, 0, 0, 0});
			this._fundSegmentLengthUpDown.Minimum = new decimal(new int[]{1, 0, 0, 0});
			this._fundSegmentLengthUpDown.Name = "_fundSegmentLengthUpDown";
			this._fundSegmentLengthUpDown.ReadOnly = true;
			this._fundSegmentLengthUpDown.Size = new System.Drawing.Size(35, 20);
			this._fundSegmentLengthUpDown.TabIndex = 3;
			this._fundSegmentLengthUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._fundSegmentLengthUpDown.Value = new decimal(new int[]{1, 0, 0, 0});
			this._fundSegmentLengthUpDown.ValueChanged += new System.EventHandler(this.FundSegmentLength_ValueChanged);
			this._fundSegmentLengthUpDown.Validated += new System.EventHandler(this.FundSegmentLength_Validated);
			//
			//_hasSegmentCheckBox
			//
			this._hasSegmentCheckBox.AutoSize = true;
			this._hasSegmentCheckBox.Location = new System.Drawing.Point(12, 26);
			this._hasSegmentCheckBox.Name = "_hasSegmentCheckBox";
			this._hasSegmentCheckBox.Size = new System.Drawing.Size(510, 17);
			this._hasSegmentCheckBox.TabIndex = 2;
			this._hasSegmentCheckBox.Text = "This trial &balance contains an &account number structure with a segment that iden" + "tifies the fund number.";
			this._hasSegmentCheckBox.UseVisualStyleBackColor = true;
			this._hasSegmentCheckBox.CheckedChanged += new System.EventHandler(this.HasSegment_CheckChanged);
			this._hasSegmentCheckBox.Validated += new System.EventHandler(this.HasSegment_Validated);
			//
			//_instructionsLabel
			//
			this._instructionsLabel.AutoSize = true;
			this._instructionsLabel.Location = new System.Drawing.Point(9, 4);
			this._instructionsLabel.Name = "_instructionsLabel";
			this._instructionsLabel.Size = new System.Drawing.Size(361, 13);
			this._instructionsLabel.TabIndex = 1;
			this._instructionsLabel.Text = "The fund mask is used during Paste TB Import to assign accounts to funds.";
			//
			//FundsMaskControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(tableLayoutPanelFundSegmentLength);
			this.Controls.Add(tableLayoutPanelFundSegmentStarts);
			this.Controls.Add(this._instructionsLabel);
			this.Controls.Add(this._hasSegmentCheckBox);
			this.Name = "FundsMaskControl";
			this.Size = new System.Drawing.Size(729, 411);
			tableLayoutPanelFundSegmentStarts.ResumeLayout(false);
			tableLayoutPanelFundSegmentStarts.PerformLayout();
			((System.ComponentModel.ISupportInitialize) this._fundSegmentPositionUpDown).EndInit();
			tableLayoutPanelFundSegmentLength.ResumeLayout(false);
			tableLayoutPanelFundSegmentLength.PerformLayout();
			((System.ComponentModel.ISupportInitialize) this._fundSegmentLengthUpDown).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.NumericUpDown _fundSegmentPositionUpDown;
		private System.Windows.Forms.NumericUpDown _fundSegmentLengthUpDown;
		private System.Windows.Forms.CheckBox _hasSegmentCheckBox;
		private System.Windows.Forms.Label _instructionsLabel;
	}
}
