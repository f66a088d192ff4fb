/*
 * Builds the trial balance report dialog by creating its controls, nesting them in group boxes
 * within a fill-docked panel, and wiring each control's event handlers.
 */
#region

using System;
using System.Diagnostics;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;

#endregion

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportPropertiesView : LegacyReportPropertiesView_Base, ILegacyReportPropertiesView, IGenericBaseView<LegacyReportPropertiesPresenter>
    {
        #region Windows Form Designer generated code	
        /// <summary>
        /// Layout stays suspended and both Infragistics grids stay in BeginInit while properties
        /// are set, so each container lays out once at the end.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            ToolTipMain = new System.Windows.Forms.ToolTip(components);
            cmdHelp = new System.Windows.Forms.Button();
            cmd_Format = new System.Windows.Forms.Button();
            cmd_Cancel = new System.Windows.Forms.Button();
            cmd_OK = new System.Windows.Forms.Button();
            cmdSelectAll = new System.Windows.Forms.Button();
            cmdUnselectAll = new System.Windows.Forms.Button();
            frame_GrpList = new System.Windows.Forms.GroupBox();
            PVC_Grouping = new Infragistics.Win.UltraWinGrid.UltraCombo();
            frm_tb = new System.Windows.Forms.GroupBox();
            PVCmbTB = new System.Windows.Forms.ComboBox();
            frm_Lead = new System.Windows.Forms.GroupBox();
            DTGroups = new Infragistics.Win.UltraWinGrid.UltraGrid();
            chk_ClassifiedReport = new System.Windows.Forms.CheckBox();
            opt_Specify = new System.Windows.Forms.RadioButton();
            opt_All = new System.Windows.Forms.RadioButton();
            frm_Settings = new System.Windows.Forms.GroupBox();
            chk_IncludeSumAcc = new System.Windows.Forms.CheckBox();
            chk_IncludeNI = new System.Windows.Forms.CheckBox();
            chk_ShowWPRef = new System.Windows.Forms.CheckBox();
            chk_HideEmptyGroup = new System.Windows.Forms.CheckBox();
            chk_ZeroAccounts = new System.Windows.Forms.CheckBox();
            chk_PrintBlackWhite = new System.Windows.Forms.CheckBox();
            txt_Name = new System.Windows.Forms.TextBox();
            frm_LeadsheetType = new System.Windows.Forms.GroupBox();
            opt_Subgroups = new System.Windows.Forms.RadioButton();
            opt_Summary = new System.Windows.Forms.RadioButton();
            opt_Detail = new System.Windows.Forms.RadioButton();
            chk_Combine = new System.Windows.Forms.CheckBox();
            lbl_Name = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel pannelLegacyReportProperties = new System.Windows.Forms.Panel();
            frame_GrpList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PVC_Grouping).BeginInit();
            frm_tb.SuspendLayout();
            frm_Lead.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)DTGroups).BeginInit();
            frm_Settings.SuspendLayout();
            frm_LeadsheetType.SuspendLayout();
            pannelLegacyReportProperties.SuspendLayout();
            this.SuspendLayout();
            //
            //cmdHelp
            //
            cmdHelp.BackColor = System.Drawing.SystemColors.Control;
            cmdHelp.Cursor = System.Windows.Forms.Cursors.Default;
            cmdHelp.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdHelp.Location = new System.Drawing.Point(370, 82);
            cmdHelp.Name = "cmdHelp";
            cmdHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdHelp.Size = new System.Drawing.Size(85, 23);
            cmdHelp.TabIndex = 8;
            cmdHelp.Text = "&Help";
            cmdHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            ToolTipMain.SetToolTip(this.cmdHelp, "Help");
            cmdHelp.UseVisualStyleBackColor = false;
            cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            cmdHelp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmdHelp_KeyDown);
            //
            //cmd_Format
            //
            cmd_Format.BackColor = System.Drawing.SystemColors.Control;
            cmd_Format.Cursor = System.Windows.Forms.Cursors.Default;
            cmd_Format.ForeColor = System.Drawing.SystemColors.ControlText;
            cmd_Format.Location = new System.Drawing.Point(370, 57);
            cmd_Format.Name = "cmd_Format";
            cmd_Format.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmd_Format.Size = new System.Drawing.Size(85, 23);
            cmd_Format.TabIndex = 7;
            cmd_Format.Text = "&Format";
            cmd_Format.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            ToolTipMain.SetToolTip(this.cmd_Format, "Report Column Format");
            cmd_Format.UseVisualStyleBackColor = false;
            cmd_Format.Click += new System.EventHandler(this.cmd_Format_Click);
            cmd_Format.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmd_Format_KeyDown);
            //
            //cmd_Cancel
            //
            cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
            cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            cmd_Cancel.Location = new System.Drawing.Point(370, 32);
            cmd_Cancel.Name = "cmd_Cancel";
            cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmd_Cancel.Size = new System.Drawing.Size(85, 23);
            cmd_Cancel.TabIndex = 6;
            cmd_Cancel.Text = "Cancel";
            cmd_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            ToolTipMain.SetToolTip(this.cmd_Cancel, "Cancel and Close");
            cmd_Cancel.UseVisualStyleBackColor = false;
            cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
            cmd_Cancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmd_Cancel_KeyDown);
            //
            //cmd_OK
            //
            cmd_OK.BackColor = System.Drawing.SystemColors.Control;
            cmd_OK.Cursor = System.Windows.Forms.Cursors.Default;
            cmd_OK.ForeColor = System.Drawing.SystemColors.ControlText;
            cmd_OK.Location = new System.Drawing.Point(370, 4);
            cmd_OK.Name = "cmd_OK";
            cmd_OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmd_OK.Size = new System.Drawing.Size(85, 23);
            cmd_OK.TabIndex = 5;
            cmd_OK.Text = "OK";
            cmd_OK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            ToolTipMain.SetToolTip(this.cmd_OK, "Create Report and Close");
            cmd_OK.UseVisualStyleBackColor = false;
            cmd_OK.Click += new System.EventHandler(this.cmd_OK_Click);
            cmd_OK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmd_OK_KeyDown);
            //
            //cmdSelectAll
            //
            cmdSelectAll.BackColor = System.Drawing.SystemColors.Control;
            cmdSelectAll.Cursor = System.Windows.Forms.Cursors.Default;
            cmdSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdSelectAll.Location = new System.Drawing.Point(56, 446);
            cmdSelectAll.Name = "cmdSelectAll";
            cmdSelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdSelectAll.Size = new System.Drawing.Size(85, 25);
            cmdSelectAll.TabIndex = 3;
            cmdSelectAll.Text = "&Select All";
            cmdSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            ToolTipMain.SetToolTip(this.cmdSelectAll, "Check All Groups");
            cmdSelectAll.UseVisualStyleBackColor = false;
            cmdSelectAll.Click += new System.EventHandler(this.cmdSelectAll_Click);
            //
            //cmdUnselectAll
            //
            cmdUnselectAll.BackColor = System.Drawing.SystemColors.Control;
            cmdUnselectAll.Cursor = System.Windows.Forms.Cursors.Default;
            cmdUnselectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdUnselectAll.Location = new System.Drawing.Point(146, 446);
            cmdUnselectAll.Name = "cmdUnselectAll";
            cmdUnselectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdUnselectAll.Size = new System.Drawing.Size(85, 25);
            cmdUnselectAll.TabIndex = 4;
            cmdUnselectAll.Text = "&Unselect All";
            cmdUnselectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            ToolTipMain.SetToolTip(this.cmdUnselectAll, "Uncheck All Groups");
            cmdUnselectAll.UseVisualStyleBackColor = false;
            cmdUnselectAll.Click += new System.EventHandler(this.cmdUnselectAll_Click);
            //
            //frame_GrpList
            //
            frame_GrpList.BackColor = System.Drawing.SystemColors.Control;
            frame_GrpList.Controls.Add(PVC_Grouping);
            frame_GrpList.ForeColor = System.Drawing.SystemColors.ControlText;
            frame_GrpList.Location = new System.Drawing.Point(6, 46);
            frame_GrpList.Name = "frame_GrpList";
            frame_GrpList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            frame_GrpList.Size = new System.Drawing.Size(281, 46);
            frame_GrpList.TabIndex = 1;
            frame_GrpList.TabStop = false;
            frame_GrpList.Text = "Grouping &List";
            //
            //PVC_Grouping
            //
            PVC_Grouping.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            PVC_Grouping.Location = new System.Drawing.Point(7, 16);
            PVC_Grouping.Name = "PVC_Grouping";
            PVC_Grouping.Size = new System.Drawing.Size(267, 22);
            PVC_Grouping.TabIndex = 0;
            PVC_Grouping.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.PVC_Grouping_InitializeLayout);
            PVC_Grouping.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.Set_BeforeDropDown);
            PVC_Grouping.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.PVC_Grouping_Change);
            PVC_Grouping.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseEnterElement);
            PVC_Grouping.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseLeaveElement);
            PVC_Grouping.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PVC_Grouping_KeyDownEvent);
            //
            //frm_tb
            //
            frm_tb.BackColor = System.Drawing.SystemColors.Control;
            frm_tb.Controls.Add(PVCmbTB);
            frm_tb.ForeColor = System.Drawing.SystemColors.ControlText;
            frm_tb.Location = new System.Drawing.Point(6, 1);
            frm_tb.Name = "frm_tb";
            frm_tb.RightToLeft = System.Windows.Forms.RightToLeft.No;
            frm_tb.Size = new System.Drawing.Size(281, 46);
            frm_tb.TabIndex = 0;
            frm_tb.TabStop = false;
            frm_tb.Text = "&Trial Balance";
            //
            //PVCmbTB
            //
            PVCmbTB.Location = new System.Drawing.Point(5, 15);
            PVCmbTB.Name = "PVCmbTB";
            PVCmbTB.Size = new System.Drawing.Size(267, 21);
            PVCmbTB.TabIndex = 0;
            PVCmbTB.SelectedIndexChanged += new System.EventHandler(this.PVCmbTB_Change);
            PVCmbTB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PVCmbTB_KeyDownEvent);
            //
            //frm_Lead
            //
            frm_Lead.BackColor = System.Drawing.SystemColors.Control;
            frm_Lead.Controls.Add(DTGroups);
            frm_Lead.Controls.Add(chk_ClassifiedReport);
            frm_Lead.Controls.Add(opt_Specify);
            frm_Lead.Controls.Add(opt_All);
            frm_Lead.ForeColor = System.Drawing.SystemColors.ControlText;
            frm_Lead.Location = new System.Drawing.Point(6, 96);
            frm_Lead.Name = "frm_Lead";
            frm_Lead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            frm_Lead.Size = new System.Drawing.Size(281, 346);
            frm_Lead.TabIndex = 2;
            frm_Lead.TabStop = false;
            frm_Lead.Text = "Account Groups";
            //
            //DTGroups
            //
            appearance1.BackColor = System.Drawing.Color.White;
            DTGroups.DisplayLayout.Appearance = appearance1;
            DTGroups.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            DTGroups.Location = new System.Drawing.Point(9, 82);
            DTGroups.Name = "DTGroups";
            DTGroups.Size = new System.Drawing.Size(263, 258);
            DTGroups.TabIndex = 0;
            DTGroups.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.DTGroups_InitializeLayout);
            DTGroups.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DTGroups_KeyDownEvent);
            //
            //chk_ClassifiedReport
            //
            chk_ClassifiedReport.BackColor = System.Drawing.SystemColors.Control;
            chk_ClassifiedReport.Cursor = System.Windows.Forms.Cursors.Default;
            chk_ClassifiedReport.ForeColor = System.Drawing.SystemColors.ControlText;
            chk_ClassifiedReport.Location = new System.Drawing.Point(28, 60);
            chk_ClassifiedReport.Name = "chk_ClassifiedReport";
            chk_ClassifiedReport.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chk_ClassifiedReport.Size = new System.Drawing.Size(106, 14);
            chk_ClassifiedReport.TabIndex = 3;
            chk_ClassifiedReport.Text = "Classified &report";
            chk_ClassifiedReport.UseVisualStyleBackColor = false;
            //
            //opt_Specify
            //
            opt_Specify.BackColor = System.Drawing.SystemColors.Control;
            opt_Specify.Cursor = System.Windows.Forms.Cursors.Default;
            opt_Specify.ForeColor = System.Drawing.SystemColors.ControlText;
            opt_Specify.Location = new System.Drawing.Point(9, 16);
            opt_Specify.Name = "opt_Specify";
            opt_Specify.RightToLeft = System.Windows.Forms.RightToLeft.No;
            opt_Specify.Size = new System.Drawing.Size(200, 19);
            opt_Specify.TabIndex = 1;
            opt_Specify.TabStop = true;
            opt_Specify.Text = "&Include selected";
            opt_Specify.UseVisualStyleBackColor = false;
            opt_Specify.KeyDown += new System.Windows.Forms.KeyEventHandler(this.opt_Specify_KeyDown);
            //
            //opt_All
            //
            opt_All.BackColor = System.Drawing.SystemColors.Control;
            opt_All.Cursor = System.Windows.Forms.Cursors.Default;
            opt_All.ForeColor = System.Drawing.SystemColors.ControlText;
            opt_All.Location = new System.Drawing.Point(9, 36);
            opt_All.Name = "opt_All";
            opt_All.RightToLeft = System.Windows.Forms.RightToLeft.No;
            opt_All.Size = new System.Drawing.Size(205, 22);
            opt_All.TabIndex = 2;
            opt_All.TabStop = true;
            opt_All.Text = "I&nclude current and future";
            opt_All.UseVisualStyleBackColor = false;
            opt_All.CheckedChanged += new System.EventHandler(this.opt_All_CheckedChanged);
            opt_All.KeyDown += new System.Windows.Forms.KeyEventHandler(this.opt_All_KeyDown);
            //
            //frm_Settings
            //
            frm_Settings.BackColor = System.Drawing.SystemColors.Control;
            frm_Settings.Controls.Add(chk_IncludeSumAcc);
            frm_Settings.Controls.Add(chk_IncludeNI);
            frm_Settings.Controls.Add(chk_ShowWPRef);
            frm_Settings.Controls.Add(chk_HideEmptyGroup);
            frm_Settings.Controls.Add(chk_ZeroAccounts);
            frm_Settings.Controls.Add(chk_PrintBlackWhite);
            frm_Settings.ForeColor = System.Drawing.SystemColors.ControlText;
            frm_Settings.Location = new System.Drawing.Point(294, 292);
            frm_Settings.Name = "frm_Settings";
            frm_Settings.RightToLeft = System.Windows.Forms.RightToLeft.No;
            frm_Settings.Size = new System.Drawing.Size(160, 184);
            frm_Settings.TabIndex = con_RowHeader;
            frm_Settings.TabStop = false;
            frm_Settings.Text = "Settings";
            //
            //chk_IncludeSumAcc
            //
            chk_IncludeSumAcc.BackColor = System.Drawing.SystemColors.Control;
            chk_IncludeSumAcc.Cursor = System.Windows.Forms.Cursors.Default;
            chk_IncludeSumAcc.ForeColor = System.Drawing.SystemColors.ControlText;
            chk_IncludeSumAcc.Location = new System.Drawing.Point(5, 120);
            chk_IncludeSumAcc.Name = "chk_IncludeSumAcc";
            chk_IncludeSumAcc.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chk_IncludeSumAcc.Size = new System.Drawing.Size(146, 30);
            chk_IncludeSumAcc.TabIndex = 4;
            chk_IncludeSumAcc.Text = "Include sum of acc&ount groups";
            chk_IncludeSumAcc.UseVisualStyleBackColor = false;
            //
            //chk_IncludeNI
            //
            chk_IncludeNI.BackColor = System.Drawing.SystemColors.Control;
            chk_IncludeNI.Cursor = System.Windows.Forms.Cursors.Default;
            chk_IncludeNI.ForeColor = System.Drawing.SystemColors.ControlText;
            chk_IncludeNI.Location = new System.Drawing.Point(5, 147);
            chk_IncludeNI.Name = "chk_IncludeNI";
            chk_IncludeNI.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chk_IncludeNI.Size = new System.Drawing.Size(146, 27);
            chk_IncludeNI.TabIndex = 5;
            chk_IncludeNI.Text = "Include net in&come";
            chk_IncludeNI.UseVisualStyleBackColor = false;
            //
            //chk_ShowWPRef
            //
            chk_ShowWPRef.BackColor = System.Drawing.SystemColors.Control;
            chk_ShowWPRef.Cursor = System.Windows.Forms.Cursors.Default;
            chk_ShowWPRef.ForeColor = System.Drawing.SystemColors.ControlText;
            chk_ShowWPRef.Location = new System.Drawing.Point(5, 100);
            chk_ShowWPRef.Name = "chk_ShowWPRef";
            chk_ShowWPRef.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chk_ShowWPRef.Size = new System.Drawing.Size(146, 20);
            chk_ShowWPRef.TabIndex = 3;
            chk_ShowWPRef.Text = "Show &WP Ref Columns";
            chk_ShowWPRef.UseVisualStyleBackColor = false;
            chk_ShowWPRef.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_ShowWPRef_KeyDown);
            //
            //chk_HideEmptyGroup
            //
            chk_HideEmptyGroup.BackColor = System.Drawing.SystemColors.Control;
            chk_HideEmptyGroup.Cursor = System.Windows.Forms.Cursors.Default;
            chk_HideEmptyGroup.ForeColor = System.Drawing.SystemColors.ControlText;
            chk_HideEmptyGroup.Location = new System.Drawing.Point(5, 15);
            chk_HideEmptyGroup.Name = "chk_HideEmptyGroup";
            chk_HideEmptyGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chk_HideEmptyGroup.Size = new System.Drawing.Size(146, 30);
            chk_HideEmptyGroup.TabIndex = 0;
            chk_HideEmptyGroup.Text = "Hide &empty groups and subgroups";
            chk_HideEmptyGroup.UseVisualStyleBackColor = false;
            chk_HideEmptyGroup.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_HideEmptyGroup_KeyDown);
            //
            //chk_ZeroAccounts
            //
            chk_ZeroAccounts.BackColor = System.Drawing.SystemColors.Control;
            chk_ZeroAccounts.Cursor = System.Windows.Forms.Cursors.Default;
            chk_ZeroAccounts.ForeColor = System.Drawing.SystemColors.ControlText;
            chk_ZeroAccounts.Location = new System.Drawing.Point(5, 46);
            chk_ZeroAccounts.Name = "chk_ZeroAccounts";
            chk_ZeroAccounts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chk_ZeroAccounts.Size = new System.Drawing.Size(146, 27);
            chk_ZeroAccounts.TabIndex = 1;
            chk_ZeroAccounts.Text = "Hide &accounts with zero balances";
            chk_ZeroAccounts.UseVisualStyleBackColor = false;
            chk_ZeroAccounts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_ZeroAccounts_KeyDown);
            //
            //chk_PrintBlackWhite
            //
            chk_PrintBlackWhite.BackColor = System.Drawing.SystemColors.Control;
            chk_PrintBlackWhite.Checked = true;
            chk_PrintBlackWhite.CheckState = System.Windows.Forms.CheckState.Checked;
            chk_PrintBlackWhite.Cursor = System.Windows.Forms.Cursors.Default;
            chk_PrintBlackWhite.ForeColor = System.Drawing.SystemColors.ControlText;
            chk_PrintBlackWhite.Location = new System.Drawing.Point(5, 71);
            chk_PrintBlackWhite.Name = "chk_PrintBlackWhite";
            chk_PrintBlackWhite.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chk_PrintBlackWhite.Size = new System.Drawing.Size(146, 27);
            chk_PrintBlackWhite.TabIndex = 2;
            chk_PrintBlackWhite.Text = "&Print as Black and White";
            chk_PrintBlackWhite.UseVisualStyleBackColor = false;
            chk_PrintBlackWhite.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_PrintBlackWhite_KeyDown);
            //
            //txt_Name
            //
            txt_Name.AcceptsReturn = true;
            txt_Name.BackColor = System.Drawing.SystemColors.Window;
            txt_Name.Cursor = System.Windows.Forms.Cursors.IBeam;
            txt_Name.ForeColor = System.Drawing.SystemColors.WindowText;
            txt_Name.Location = new System.Drawing.Point(294, 128);
            txt_Name.MaxLength = 56;
            txt_Name.Name = "txt_Name";
            txt_Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txt_Name.Size = new System.Drawing.Size(161, 20);
            txt_Name.TabIndex = 11;
            txt_Name.TabStop = false;
            txt_Name.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Name_KeyDown);
            txt_Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Name_KeyPress);
            //
            //frm_LeadsheetType
            //
            frm_LeadsheetType.BackColor = System.Drawing.SystemColors.Control;
            frm_LeadsheetType.Controls.Add(opt_Subgroups);
            frm_LeadsheetType.Controls.Add(opt_Summary);
            frm_LeadsheetType.Controls.Add(opt_Detail);
            frm_LeadsheetType.Controls.Add(chk_Combine);
            frm_LeadsheetType.ForeColor = System.Drawing.SystemColors.ControlText;
            frm_LeadsheetType.Location = new System.Drawing.Point(294, 151);
            frm_LeadsheetType.Name = "frm_LeadsheetType";
            frm_LeadsheetType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            frm_LeadsheetType.Size = new System.Drawing.Size(162, 136);
            frm_LeadsheetType.TabIndex = 9;
            frm_LeadsheetType.TabStop = false;
            frm_LeadsheetType.Text = "Report Type";
            //
            //opt_Subgroups
            //
            opt_Subgroups.BackColor = System.Drawing.SystemColors.Control;
            opt_Subgroups.Cursor = System.Windows.Forms.Cursors.Default;
            opt_Subgroups.ForeColor = System.Drawing.SystemColors.ControlText;
            opt_Subgroups.Location = new System.Drawing.Point(9, 37);
            opt_Subgroups.Name = "opt_Subgroups";
            opt_Subgroups.RightToLeft = System.Windows.Forms.RightToLeft.No;
            opt_Subgroups.Size = new System.Drawing.Size(130, 17);
            opt_Subgroups.TabIndex = 1;
            opt_Subgroups.TabStop = true;
            opt_Subgroups.Text = "Summary - S&ubgroups";
            opt_Subgroups.UseVisualStyleBackColor = false;
            opt_Subgroups.CheckedChanged += new System.EventHandler(this.opt_Subgroups_CheckedChanged);
            opt_Subgroups.KeyDown += new System.Windows.Forms.KeyEventHandler(this.opt_Subgroups_KeyDown);
            //
            //opt_Summary
            //
            opt_Summary.BackColor = System.Drawing.SystemColors.Control;
            opt_Summary.Cursor = System.Windows.Forms.Cursors.Default;
            opt_Summary.ForeColor = System.Drawing.SystemColors.ControlText;
            opt_Summary.Location = new System.Drawing.Point(9, 17);
            opt_Summary.Name = "opt_Summary";
            opt_Summary.RightToLeft = System.Windows.Forms.RightToLeft.No;
            opt_Summary.Size = new System.Drawing.Size(130, 17);
            opt_Summary.TabIndex = 0;
            opt_Summary.TabStop = true;
            opt_Summary.Text = "Summary - &Groups";
            opt_Summary.UseVisualStyleBackColor = false;
            opt_Summary.CheckedChanged += new System.EventHandler(this.opt_Summary_CheckedChanged);
            opt_Summary.KeyDown += new System.Windows.Forms.KeyEventHandler(this.opt_Summary_KeyDown);
            //
            //opt_Detail
            //
            opt_Detail.BackColor = System.Drawing.SystemColors.Control;
            opt_Detail.Cursor = System.Windows.Forms.Cursors.Default;
            opt_Detail.ForeColor = System.Drawing.SystemColors.ControlText;
            opt_Detail.Location = new System.Drawing.Point(9, 55);
            opt_Detail.Name = "opt_Detail";
            opt_Detail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            opt_Detail.Size = new System.Drawing.Size(130, 17);
            opt_Detail.TabIndex = 2;
            opt_Detail.TabStop = true;
            opt_Detail.Text = "&Detail";
            opt_Detail.UseVisualStyleBackColor = false;
            opt_Detail.CheckedChanged += new System.EventHandler(this.opt_Detail_CheckedChanged);
            opt_Detail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.opt_Detail_KeyDown);
            //
            //chk_Combine
            //
            chk_Combine.BackColor = System.Drawing.SystemColors.Control;
            chk_Combine.Cursor = System.Windows.Forms.Cursors.Default;
            chk_Combine.ForeColor = System.Drawing.SystemColors.ControlText;
            chk_Combine.Location = new System.Drawing.Point(28, 71);
            chk_Combine.Name = "chk_Combine";
            chk_Combine.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chk_Combine.Size = new System.Drawing.Size(106, 26);
            chk_Combine.TabIndex = 3;
            chk_Combine.Text = "Co&mbine Groups";
            chk_Combine.UseVisualStyleBackColor = false;
            chk_Combine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chk_Combine_KeyDown);
            //
            //lbl_Name
            //
            lbl_Name.BackColor = System.Drawing.SystemColors.Control;
            lbl_Name.Cursor = System.Windows.Forms.Cursors.Default;
            lbl_Name.ForeColor = System.Drawing.SystemColors.ControlText;
            lbl_Name.Location = new System.Drawing.Point(296, 112);
            lbl_Name.Name = "lbl_Name";
            lbl_Name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lbl_Name.Size = new System.Drawing.Size(155, 17);
            lbl_Name.TabIndex = 12;
            lbl_Name.Text = "Report Name Guide";
            //
            //_pannelLegacyReportProperties
            //
            pannelLegacyReportProperties.Controls.Add(frm_tb);
            pannelLegacyReportProperties.Controls.Add(cmdSelectAll);
            pannelLegacyReportProperties.Controls.Add(lbl_Name);
            pannelLegacyReportProperties.Controls.Add(cmdUnselectAll);
            pannelLegacyReportProperties.Controls.Add(frm_LeadsheetType);
            pannelLegacyReportProperties.Controls.Add(cmdHelp);
            pannelLegacyReportProperties.Controls.Add(cmd_OK);
            pannelLegacyReportProperties.Controls.Add(frame_GrpList);
            pannelLegacyReportProperties.Controls.Add(cmd_Cancel);
            pannelLegacyReportProperties.Controls.Add(txt_Name);
            pannelLegacyReportProperties.Controls.Add(frm_Lead);
            pannelLegacyReportProperties.Controls.Add(cmd_Format);
            pannelLegacyReportProperties.Controls.Add(frm_Settings);
            pannelLegacyReportProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            pannelLegacyReportProperties.Location = new System.Drawing.Point(0, 0);
            pannelLegacyReportProperties.Name = "_pannelLegacyReportProperties";
            pannelLegacyReportProperties.Size = new System.Drawing.Size(462, 479);
            pannelLegacyReportProperties.TabIndex = 13;
            //
            //LegacyReportPropertiesView
            //
            this.AcceptButton = cmd_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(462, 479);
            this.Controls.Add(pannelLegacyReportProperties);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(317, 306);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LegacyReportPropertiesView";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create TB Report";
            this.Closed += new System.EventHandler(this.frm_LeadsheetProperty_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_LeadsheetProperty_FormClosing);
            this.Shown += new System.EventHandler(this.frm_LeadsheetProperty_Shown);
            this.Click += new System.EventHandler(this.frm_LeadsheetProperty_Click);
            frame_GrpList.ResumeLayout(false);
            frame_GrpList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)PVC_Grouping).EndInit();
            frm_tb.ResumeLayout(false);
            frm_Lead.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)DTGroups).EndInit();
            frm_Settings.ResumeLayout(false);
            frm_LeadsheetType.ResumeLayout(false);
            pannelLegacyReportProperties.ResumeLayout(false);
            pannelLegacyReportProperties.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
