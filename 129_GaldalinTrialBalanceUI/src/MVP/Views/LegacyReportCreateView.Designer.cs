using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
namespace Galdalin.TrialBalance.UI.MVP.Views
{
	public partial class LegacyReportCreateView : LegacyReportCreateView_Base, IViews.ILegacyReportCreateView, IViews.IGenericBaseView<Presenters.LegacyReportCreatePresenter>
	{
		[DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinGrid.UltraGridBand Band0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.Appearance tmpAppearance0 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance tmpAppearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance tmpAppearance2 = new Infragistics.Win.Appearance();
			this.ToolTipMain = new System.Windows.Forms.ToolTip(this.components);
			this.Command1 = new System.Windows.Forms.Button();
			this.cmdSelectAll = new System.Windows.Forms.Button();
			this.cmdUnselectAll = new System.Windows.Forms.Button();
			this.cmd_Format = new System.Windows.Forms.Button();
			this.cmd_Cancel = new System.Windows.Forms.Button();
			this.cmd_OK = new System.Windows.Forms.Button();
			this.frm_LeadsheetType = new System.Windows.Forms.GroupBox();
			this.chk_Combine = new System.Windows.Forms.CheckBox();
			this.opt_Detail = new System.Windows.Forms.RadioButton();
			this.opt_Summary = new System.Windows.Forms.RadioButton();
			this.opt_Subgroups = new System.Windows.Forms.RadioButton();
			this.txt_Name = new System.Windows.Forms.TextBox();
			this.frm_Settings = new System.Windows.Forms.GroupBox();
			this.chk_ShowWPRef = new System.Windows.Forms.CheckBox();
			this.chk_HideEmptyGroup = new System.Windows.Forms.CheckBox();
			this.chk_ZeroAccounts = new System.Windows.Forms.CheckBox();
			this.chk_PrintBlackWhite = new System.Windows.Forms.CheckBox();
			this.chk_IncludeSumAcc = new System.Windows.Forms.CheckBox();
			this.chk_IncludeNI = new System.Windows.Forms.CheckBox();
			this.frame_GrpList = new System.Windows.Forms.GroupBox();
			this.PVC_Grouping = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.frm_tb = new System.Windows.Forms.GroupBox();
			this.PVCmbTB = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.frm_Lead = new System.Windows.Forms.GroupBox();
			this.DTGroups = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.chk_ClassifiedReport = new System.Windows.Forms.CheckBox();
			this.opt_Specify = new System.Windows.Forms.RadioButton();
			this.opt_All = new System.Windows.Forms.RadioButton();
			this.lbl_Name = new System.Windows.Forms.Label();
			this.frm_LeadsheetType.SuspendLayout();
			this.frm_Settings.SuspendLayout();
			this.frame_GrpList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.PVC_Grouping).BeginInit();
			this.frm_tb.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.PVCmbTB).BeginInit();
			this.frm_Lead.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.DTGroups).BeginInit();
			this.SuspendLayout();
			//
			//Command1
			//
			this.Command1.BackColor = System.Drawing.SystemColors.Control;
			this.Command1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Command1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Command1.Location = new System.Drawing.Point(370, 82);
			this.Command1.Name = "Command1";
			this.Command1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Command1.Size = new System.Drawing.Size(85, 23);
			this.Command1.TabIndex = 8;
			this.Command1.Text = "&Help";
			this.Command1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.ToolTipMain.SetToolTip(this.Command1, "Help");
			this.Command1.UseVisualStyleBackColor = false;
			this.Command1.Click += new System.EventHandler(this.cmdHelp_Click);
			this.Command1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmdHelp_KeyDown);
			//
			//cmdSelectAll
			//
			this.cmdSelectAll.BackColor = System.Drawing.SystemColors.Control;
			this.cmdSelectAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdSelectAll.Location = new System.Drawing.Point(55, 451);
			this.cmdSelectAll.Name = "cmdSelectAll";
			this.cmdSelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdSelectAll.Size = new System.Drawing.Size(85, 25);
			this.cmdSelectAll.TabIndex = 3;
			this.cmdSelectAll.Text = "&Select All";
			this.cmdSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.ToolTipMain.SetToolTip(this.cmdSelectAll, "Check All Groups");
			this.cmdSelectAll.UseVisualStyleBackColor = false;
			this.cmdSelectAll.Click += new System.EventHandler(this.cmdSelectAll_Click);
			this.cmdSelectAll.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmdSelectAll_KeyDown);
			//
			//cmdUnselectAll
			//
			this.cmdUnselectAll.BackColor = System.Drawing.SystemColors.Control;
			this.cmdUnselectAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdUnselectAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdUnselectAll.Location = new System.Drawing.Point(146, 451);
			this.cmdUnselectAll.Name = "cmdUnselectAll";
			this.cmdUnselectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdUnselectAll.Size = new System.Drawing.Size(85, 25);
			this.cmdUnselectAll.TabIndex = 4;
			this.cmdUnselectAll.Text = "&Unselect All";
			this.cmdUnselectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.ToolTipMain.SetToolTip(this.cmdUnselectAll, "Uncheck All Groups");
			this.cmdUnselectAll.UseVisualStyleBackColor = false;
			this.cmdUnselectAll.Click += new System.EventHandler(this.cmdUnselectAll_Click);
			this.cmdUnselectAll.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmdUnselectAll_KeyDown);
			//
			//cmd_Format
			//
			this.cmd_Format.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Format.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Format.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Format.Location = new System.Drawing.Point(370, 57);
			this.cmd_Format.Name = "cmd_Format";
			this.cmd_Format.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Format.Size = new System.Drawing.Size(85, 23);
			this.cmd_Format.TabIndex = 7;
			this.cmd_Format.Text = "&Format";
			this.cmd_Format.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.ToolTipMain.SetToolTip(this.cmd_Format, "Report Column Format");
			this.cmd_Format.UseVisualStyleBackColor = false;
			this.cmd_Format.Click += new System.EventHandler(this.cmd_Format_Click);
			this.cmd_Format.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmd_Format_KeyDown);
			//
			//cmd_Cancel
			//
			this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Cancel.Location = new System.Drawing.Point(370, 32);
			this.cmd_Cancel.Name = "cmd_Cancel";
			this.cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Cancel.Size = new System.Drawing.Size(85, 23);
			this.cmd_Cancel.TabIndex = 6;
			this.cmd_Cancel.Text = "Cancel";
			this.cmd_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.ToolTipMain.SetToolTip(this.cmd_Cancel, "Cancel and Close");
			this.cmd_Cancel.UseVisualStyleBackColor = false;
			this.cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
			this.cmd_Cancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmd_Cancel_KeyDown);
			//
			//cmd_OK
			//
			this.cmd_OK.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_OK.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_OK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_OK.Location = new System.Drawing.Point(370, 4);
			this.cmd_OK.Name = "cmd_OK";
			this.cmd_OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_OK.Size = new System.Drawing.Size(85, 23);
			this.cmd_OK.TabIndex = 5;
			this.cmd_OK.Text = "OK";
			this.cmd_OK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.ToolTipMain.SetToolTip(this.cmd_OK, "Create Report and Close");
			this.cmd_OK.UseVisualStyleBackColor = false;
			this.cmd_OK.Click += new System.EventHandler(this.cmd_OK_Click);
			this.cmd_OK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmd_OK_KeyDown);
			//
			//frm_LeadsheetType
			//
			this.frm_LeadsheetType.BackColor = System.Drawing.SystemColors.Control;
			this.frm_LeadsheetType.Controls.Add(this.chk_Combine);
			this.frm_LeadsheetType.Controls.Add(this.opt_Detail);
			this.frm_LeadsheetType.Controls.Add(this.opt_Summary);
			this.frm_LeadsheetType.Controls.Add(this.opt_Subgroups);
			this.frm_LeadsheetType.ForeColor = System.Drawing.SystemColors.ControlText;
			this.frm_LeadsheetType.Location = new System.Drawing.Point(294, 154);
			this.frm_LeadsheetType.Name = "frm_LeadsheetType";
			this.frm_LeadsheetType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.frm_LeadsheetType.Size = new System.Drawing.Size(161, 136);
			this.frm_LeadsheetType.TabIndex = 10;
			this.frm_LeadsheetType.TabStop = false;
			this.frm_LeadsheetType.Text = "Report Type";
			//
			//chk_Combine
			//
			this.chk_Combine.BackColor = System.Drawing.SystemColors.Control;
			this.chk_Combine.Cursor = System.Windows.Forms.Cursors.Default;
			this.chk_Combine.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chk_Combine.Location = new System.Drawing.Point(28, 71);
			this.chk_Combine.Name = "chk_Combine";
			this.chk_Combine.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_Combine.Size = new System.Drawing.Size(120, 26);
			this.chk_Combine.TabIndex = 3;
			this.chk_Combine.Text = "Co&mbine Groups";
			this.chk_Combine.UseVisualStyleBackColor = false;
			this.chk_Combine.CheckStateChanged += new System.EventHandler(this.chk_Combine_CheckStateChanged);
			this.chk_Combine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_Combine_KeyDown);
			//
			//opt_Detail
			//
			this.opt_Detail.BackColor = System.Drawing.SystemColors.Control;
			this.opt_Detail.Cursor = System.Windows.Forms.Cursors.Default;
			this.opt_Detail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.opt_Detail.Location = new System.Drawing.Point(9, 55);
			this.opt_Detail.Name = "opt_Detail";
			this.opt_Detail.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.opt_Detail.Size = new System.Drawing.Size(130, 17);
			this.opt_Detail.TabIndex = 2;
			this.opt_Detail.TabStop = true;
			this.opt_Detail.Text = "&Detail";
			this.opt_Detail.UseVisualStyleBackColor = false;
			this.opt_Detail.CheckedChanged += new System.EventHandler(this.opt_Detail_CheckedChanged);
			this.opt_Detail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.opt_Detail_KeyDown);
			//
			//opt_Summary
			//
			this.opt_Summary.BackColor = System.Drawing.SystemColors.Control;
			this.opt_Summary.Cursor = System.Windows.Forms.Cursors.Default;
			this.opt_Summary.ForeColor = System.Drawing.SystemColors.ControlText;
			this.opt_Summary.Location = new System.Drawing.Point(9, 17);
			this.opt_Summary.Name = "opt_Summary";
			this.opt_Summary.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.opt_Summary.Size = new System.Drawing.Size(130, 17);
			this.opt_Summary.TabIndex = 0;
			this.opt_Summary.TabStop = true;
			this.opt_Summary.Text = "Summary - &Groups";
			this.opt_Summary.UseVisualStyleBackColor = false;
			this.opt_Summary.CheckedChanged += new System.EventHandler(this.opt_Summary_CheckedChanged);
			this.opt_Summary.KeyDown += new System.Windows.Forms.KeyEventHandler(this.opt_Summary_KeyDown);
			//
			//opt_Subgroups
			//
			this.opt_Subgroups.BackColor = System.Drawing.SystemColors.Control;
			this.opt_Subgroups.Cursor = System.Windows.Forms.Cursors.Default;
			this.opt_Subgroups.ForeColor = System.Drawing.SystemColors.ControlText;
			this.opt_Subgroups.Location = new System.Drawing.Point(9, 37);
			this.opt_Subgroups.Name = "opt_Subgroups";
			this.opt_Subgroups.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.opt_Subgroups.Size = new System.Drawing.Size(130, 17);
			this.opt_Subgroups.TabIndex = 1;
			this.opt_Subgroups.TabStop = true;
			this.opt_Subgroups.Text = "Summary - Su&bgroups";
			this.opt_Subgroups.UseVisualStyleBackColor = false;
			this.opt_Subgroups.CheckedChanged += new System.EventHandler(this.opt_Subgroups_CheckedChanged);
			this.opt_Subgroups.KeyDown += new System.Windows.Forms.KeyEventHandler(this.opt_Subgroups_KeyDown);
			//
			//txt_Name
			//
			this.txt_Name.AcceptsReturn = true;
			this.txt_Name.BackColor = System.Drawing.SystemColors.Window;
			this.txt_Name.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txt_Name.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txt_Name.Location = new System.Drawing.Point(294, 128);
			this.txt_Name.MaxLength = 64;
			this.txt_Name.Name = "txt_Name";
			this.txt_Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt_Name.Size = new System.Drawing.Size(161, 20);
			this.txt_Name.TabIndex = 9;
			this.txt_Name.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Name_KeyDown);
			this.txt_Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Name_KeyPress);
			//
			//frm_Settings
			//
			this.frm_Settings.BackColor = System.Drawing.SystemColors.Control;
			this.frm_Settings.Controls.Add(this.chk_ShowWPRef);
			this.frm_Settings.Controls.Add(this.chk_HideEmptyGroup);
			this.frm_Settings.Controls.Add(this.chk_ZeroAccounts);
			this.frm_Settings.Controls.Add(this.chk_PrintBlackWhite);
			this.frm_Settings.Controls.Add(this.chk_IncludeSumAcc);
			this.frm_Settings.Controls.Add(this.chk_IncludeNI);
			this.frm_Settings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.frm_Settings.Location = new System.Drawing.Point(294, 292);
			this.frm_Settings.Name = "frm_Settings";
			this.frm_Settings.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.frm_Settings.Size = new System.Drawing.Size(161, 184);
			this.frm_Settings.TabIndex = 11;
			this.frm_Settings.TabStop = false;
			this.frm_Settings.Text = "Settings";
			//
			//chk_ShowWPRef
			//
			this.chk_ShowWPRef.BackColor = System.Drawing.SystemColors.Control;
			this.chk_ShowWPRef.Cursor = System.Windows.Forms.Cursors.Default;
			this.chk_ShowWPRef.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chk_ShowWPRef.Location = new System.Drawing.Point(5, 96);
			this.chk_ShowWPRef.Name = "chk_ShowWPRef";
			this.chk_ShowWPRef.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_ShowWPRef.Size = new System.Drawing.Size(146, 27);
			this.chk_ShowWPRef.TabIndex = 3;
			this.chk_ShowWPRef.Text = "Show &WP Ref columns";
			this.chk_ShowWPRef.UseVisualStyleBackColor = false;
			this.chk_ShowWPRef.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_ShowWPRef_KeyDown);
			//
			//chk_HideEmptyGroup
			//
			this.chk_HideEmptyGroup.BackColor = System.Drawing.SystemColors.Control;
			this.chk_HideEmptyGroup.Cursor = System.Windows.Forms.Cursors.Default;
			this.chk_HideEmptyGroup.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chk_HideEmptyGroup.Location = new System.Drawing.Point(5, 15);
			this.chk_HideEmptyGroup.Name = "chk_HideEmptyGroup";
			this.chk_HideEmptyGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_HideEmptyGroup.Size = new System.Drawing.Size(146, 30);
			this.chk_HideEmptyGroup.TabIndex = 0;
			this.chk_HideEmptyGroup.Text = "Hide &empty groups and subgroups";
			this.chk_HideEmptyGroup.UseVisualStyleBackColor = false;
			this.chk_HideEmptyGroup.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_HideEmptyGroup_KeyDown);
			//
			//chk_ZeroAccounts
			//
			this.chk_ZeroAccounts.BackColor = System.Drawing.SystemColors.Control;
			this.chk_ZeroAccounts.Cursor = System.Windows.Forms.Cursors.Default;
			this.chk_ZeroAccounts.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chk_ZeroAccounts.Location = new System.Drawing.Point(5, 42);
			this.chk_ZeroAccounts.Name = "chk_ZeroAccounts";
			this.chk_ZeroAccounts.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_ZeroAccounts.Size = new System.Drawing.Size(146, 27);
			this.chk_ZeroAccounts.TabIndex = 1;
			this.chk_ZeroAccounts.Text = "Hide &accounts with zero balances";
			this.chk_ZeroAccounts.UseVisualStyleBackColor = false;
			this.chk_ZeroAccounts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_ZeroAccounts_KeyDown);
			//
			//chk_PrintBlackWhite
			//
			this.chk_PrintBlackWhite.BackColor = System.Drawing.SystemColors.Control;
			this.chk_PrintBlackWhite.Checked = true;
			this.chk_PrintBlackWhite.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chk_PrintBlackWhite.Cursor = System.Windows.Forms.Cursors.Default;
			this.chk_PrintBlackWhite.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chk_PrintBlackWhite.Location = new System.Drawing.Point(5, 69);
			this.chk_PrintBlackWhite.Name = "chk_PrintBlackWhite";
			this.chk_PrintBlackWhite.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_PrintBlackWhite.Size = new System.Drawing.Size(146, 27);
			this.chk_PrintBlackWhite.TabIndex = 2;
			this.chk_PrintBlackWhite.Text = "&Print as Black and White";
			this.chk_PrintBlackWhite.UseVisualStyleBackColor = false;
			this.chk_PrintBlackWhite.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_PrintBlackWhite_KeyDown);
			//
			//chk_IncludeSumAcc
			//
			this.chk_IncludeSumAcc.BackColor = System.Drawing.SystemColors.Control;
			this.chk_IncludeSumAcc.Cursor = System.Windows.Forms.Cursors.Default;
			this.chk_IncludeSumAcc.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chk_IncludeSumAcc.Location = new System.Drawing.Point(5, 123);
			this.chk_IncludeSumAcc.Name = "chk_IncludeSumAcc";
			this.chk_IncludeSumAcc.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_IncludeSumAcc.Size = new System.Drawing.Size(146, 30);
			this.chk_IncludeSumAcc.TabIndex = 4;
			this.chk_IncludeSumAcc.Text = "Include sum of acc&ount groups";
			this.chk_IncludeSumAcc.UseVisualStyleBackColor = false;
			this.chk_IncludeSumAcc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_IncludeSumAcc_KeyDown);
			//
			//chk_IncludeNI
			//
			this.chk_IncludeNI.BackColor = System.Drawing.SystemColors.Control;
			this.chk_IncludeNI.Cursor = System.Windows.Forms.Cursors.Default;
			this.chk_IncludeNI.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chk_IncludeNI.Location = new System.Drawing.Point(5, 150);
			this.chk_IncludeNI.Name = "chk_IncludeNI";
			this.chk_IncludeNI.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_IncludeNI.Size = new System.Drawing.Size(146, 27);
			this.chk_IncludeNI.TabIndex = 5;
			this.chk_IncludeNI.Text = "Include net in&come";
			this.chk_IncludeNI.UseVisualStyleBackColor = false;
			this.chk_IncludeNI.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_IncludeNI_KeyDown);
			//
			//frame_GrpList
			//
			this.frame_GrpList.BackColor = System.Drawing.SystemColors.Control;
			this.frame_GrpList.Controls.Add(this.PVC_Grouping);
			this.frame_GrpList.ForeColor = System.Drawing.SystemColors.ControlText;
			this.frame_GrpList.Location = new System.Drawing.Point(6, 46);
			this.frame_GrpList.Name = "frame_GrpList";
			this.frame_GrpList.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.frame_GrpList.Size = new System.Drawing.Size(281, 46);
			this.frame_GrpList.TabIndex = 1;
			this.frame_GrpList.TabStop = false;
			this.frame_GrpList.Text = "Grouping &List";
			//
			//PVC_Grouping
			//
			this.PVC_Grouping.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			tmpAppearance0.BackColor = System.Drawing.SystemColors.ControlDark;
			tmpAppearance0.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			tmpAppearance0.BackHatchStyle = Infragistics.Win.BackHatchStyle.None;
			tmpAppearance0.BorderColor = System.Drawing.Color.Black;
			Band0.Header.Appearance = tmpAppearance0;
			Band0.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			Band0.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
			this.PVC_Grouping.DisplayLayout.BandsSerializer.Add(Band0);
			tmpAppearance1.BackColor = System.Drawing.Color.LightGray;
			tmpAppearance1.BorderColor = System.Drawing.Color.Black;
			this.PVC_Grouping.DisplayLayout.Override.HeaderAppearance = tmpAppearance1;
			this.PVC_Grouping.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			this.PVC_Grouping.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.PVC_Grouping.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.PVC_Grouping.Location = new System.Drawing.Point(7, 16);
			this.PVC_Grouping.Name = "PVC_Grouping";
			this.PVC_Grouping.Size = new System.Drawing.Size(267, 22);
			this.PVC_Grouping.TabIndex = 0;
			this.PVC_Grouping.InitializeLayout += new InitializeLayoutEventHandler(this.PVC_Grouping_InitializeLayout);
			this.PVC_Grouping.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.Set_BeforeDropDown);
			this.PVC_Grouping.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.PVC_Grouping_Change);
			this.PVC_Grouping.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseEnterElement);
			this.PVC_Grouping.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseLeaveElement);
			this.PVC_Grouping.KeyDown += new KeyEventHandler(this.PVC_Grouping_KeyDownEvent);
			this.PVC_Grouping.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.PVC_Grouping_MouseWheel);
			//
			//frm_tb
			//
			this.frm_tb.BackColor = System.Drawing.SystemColors.Control;
			this.frm_tb.Controls.Add(this.PVCmbTB);
			this.frm_tb.ForeColor = System.Drawing.SystemColors.ControlText;
			this.frm_tb.Location = new System.Drawing.Point(6, 1);
			this.frm_tb.Name = "frm_tb";
			this.frm_tb.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.frm_tb.Size = new System.Drawing.Size(281, 46);
			this.frm_tb.TabIndex = 0;
			this.frm_tb.TabStop = false;
			this.frm_tb.Text = "&Trial Balance";
			//
			//PVCmbTB
			//
			this.PVCmbTB.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			this.PVCmbTB.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.PVCmbTB.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.PVCmbTB.Location = new System.Drawing.Point(5, 15);
			this.PVCmbTB.Name = "PVCmbTB";
			this.PVCmbTB.Size = new System.Drawing.Size(267, 22);
			this.PVCmbTB.TabIndex = 0;
			this.PVCmbTB.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.PVCmbTB_InitializeLayout);
			this.PVCmbTB.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.Set_BeforeDropDown);
			this.PVCmbTB.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.PVCmbTB_Change);
			this.PVCmbTB.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseEnterElement);
			this.PVCmbTB.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseLeaveElement);
			this.PVCmbTB.KeyDown += new KeyEventHandler(this.PVCmbTB_KeyDownEvent);
			this.PVCmbTB.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.PVCmbTB_MouseWheel);
			//
			//frm_Lead
			//
			this.frm_Lead.BackColor = System.Drawing.SystemColors.Control;
			this.frm_Lead.Controls.Add(this.DTGroups);
			this.frm_Lead.Controls.Add(this.chk_ClassifiedReport);
			this.frm_Lead.Controls.Add(this.opt_Specify);
			this.frm_Lead.Controls.Add(this.opt_All);
			this.frm_Lead.ForeColor = System.Drawing.SystemColors.ControlText;
			this.frm_Lead.Location = new System.Drawing.Point(6, 96);
			this.frm_Lead.Name = "frm_Lead";
			this.frm_Lead.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.frm_Lead.Size = new System.Drawing.Size(281, 349);
			this.frm_Lead.TabIndex = 2;
			this.frm_Lead.TabStop = false;
			this.frm_Lead.Text = "Account Groups";
			//
			//DTGroups
			//
			tmpAppearance2.BackColor = System.Drawing.Color.White;
			this.DTGroups.DisplayLayout.Appearance = tmpAppearance2;
			this.DTGroups.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.DTGroups.Location = new System.Drawing.Point(9, 80);
			this.DTGroups.Name = "DTGroups";
			this.DTGroups.Size = new System.Drawing.Size(263, 258);
			this.DTGroups.TabIndex = 0;
			this.DTGroups.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.DTGroups_UpdateCell);
			this.DTGroups.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.DTGroups_InitializeLayout);
			this.DTGroups.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.DTGroups_Change);
			this.DTGroups.BeforeCellActivate += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(this.DTGroups_BeforeCellActivate);
			this.DTGroups.KeyDown += new KeyEventHandler(this.DTGroups_KeyDownEvent);
			this.DTGroups.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DTGroups_MouseClick);
			this.DTGroups.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.DTGroups_MouseWheel);
			//
			//chk_ClassifiedReport
			//
			this.chk_ClassifiedReport.BackColor = System.Drawing.SystemColors.Control;
			this.chk_ClassifiedReport.Cursor = System.Windows.Forms.Cursors.Default;
			this.chk_ClassifiedReport.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chk_ClassifiedReport.Location = new System.Drawing.Point(28, 56);
			this.chk_ClassifiedReport.Name = "chk_ClassifiedReport";
			this.chk_ClassifiedReport.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_ClassifiedReport.Size = new System.Drawing.Size(106, 26);
			this.chk_ClassifiedReport.TabIndex = 3;
			this.chk_ClassifiedReport.Text = "Classified &report";
			this.chk_ClassifiedReport.UseVisualStyleBackColor = false;
			this.chk_ClassifiedReport.CheckStateChanged += new System.EventHandler(this.chk_ClassifiedReport_CheckStateChanged);
			this.chk_ClassifiedReport.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_ClassifiedReport_KeyDown);
			//
			//opt_Specify
			//
			this.opt_Specify.BackColor = System.Drawing.SystemColors.Control;
			this.opt_Specify.Cursor = System.Windows.Forms.Cursors.Default;
			this.opt_Specify.ForeColor = System.Drawing.SystemColors.ControlText;
			this.opt_Specify.Location = new System.Drawing.Point(9, 16);
			this.opt_Specify.Name = "opt_Specify";
			this.opt_Specify.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.opt_Specify.Size = new System.Drawing.Size(205, 19);
			this.opt_Specify.TabIndex = 1;
			this.opt_Specify.TabStop = true;
			this.opt_Specify.Text = "&Include selected";
			this.opt_Specify.UseVisualStyleBackColor = false;
			this.opt_Specify.CheckedChanged += new System.EventHandler(this.opt_Specify_CheckedChanged);
			this.opt_Specify.KeyDown += new System.Windows.Forms.KeyEventHandler(this.opt_Specify_KeyDown);
			//
			//opt_All
			//
			this.opt_All.BackColor = System.Drawing.SystemColors.Control;
			this.opt_All.Cursor = System.Windows.Forms.Cursors.Default;
			this.opt_All.ForeColor = System.Drawing.SystemColors.ControlText;
			this.opt_All.Location = new System.Drawing.Point(9, 38);
			this.opt_All.Name = "opt_All";
			this.opt_All.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.opt_All.Size = new System.Drawing.Size(200, 18);
			this.opt_All.TabIndex = 2;
			this.opt_All.TabStop = true;
			this.opt_All.Text = "I&nclude current and future";
			this.opt_All.UseVisualStyleBackColor = false;
			this.opt_All.CheckedChanged += new System.EventHandler(this.opt_All_CheckedChanged);
			this.opt_All.KeyDown += new System.Windows.Forms.KeyEventHandler(this.opt_All_KeyDown);
			//
			//lbl_Name
			//
			this.lbl_Name.BackColor = System.Drawing.SystemColors.Control;
			this.lbl_Name.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbl_Name.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbl_Name.Location = new System.Drawing.Point(294, 112);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lbl_Name.Size = new System.Drawing.Size(161, 17);
			this.lbl_Name.Text = "Report Name Guide";
			//
			//LegacyReportCreateView
			//
			this.AcceptButton = this.cmd_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(462, 482);
			this.Controls.Add(this.cmdSelectAll);
			this.Controls.Add(this.cmdUnselectAll);
			this.Controls.Add(this.frm_LeadsheetType);
			this.Controls.Add(this.txt_Name);
			this.Controls.Add(this.frm_Settings);
			this.Controls.Add(this.Command1);
			this.Controls.Add(this.frame_GrpList);
			this.Controls.Add(this.frm_tb);
			this.Controls.Add(this.frm_Lead);
			this.Controls.Add(this.cmd_Format);
			this.Controls.Add(this.cmd_Cancel);
			this.Controls.Add(this.cmd_OK);
			this.Controls.Add(this.lbl_Name);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(317, 306);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LegacyReportCreateView";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create TB Report";
			this.Closed += new System.EventHandler(this.frm_LeadsheetCreate_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_LeadsheetCreate_FormClosing);
			this.Click += new System.EventHandler(this.frm_LeadsheetCreate_Click);
			this.frm_LeadsheetType.ResumeLayout(false);
			this.frm_Settings.ResumeLayout(false);
			this.frame_GrpList.ResumeLayout(false);
			this.frame_GrpList.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.PVC_Grouping).EndInit();
			this.frm_tb.ResumeLayout(false);
			this.frm_tb.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.PVCmbTB).EndInit();
			this.frm_Lead.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.DTGroups).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
