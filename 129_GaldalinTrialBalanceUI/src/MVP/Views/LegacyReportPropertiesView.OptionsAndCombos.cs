/*
 * Event handlers and helpers for the legacy report properties form: option buttons, the trial
 * balance and grouping pickers, the report name box, grid layouts and localized captions. Picking
 * a trial balance in PVCmbTB resets the shared LegacyReportsGlobalVariables, opens a connection
 * through BL.AoDB.Configure and refills PVC_Grouping; picking a grouping row reloads DTGroups
 * through SetDataTable, and GetGroupsIntoCollection later reads the ticked rows back out. The
 * lead-sheet option handlers enable or disable the combine, zero-account and WP-ref check boxes
 * between them. F1 on most controls is sent to cmdHelp_Click. Every handler rethrows with a bare
 * throw, so exceptions reach the caller with their original stack trace.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using Infragistics.Win.UltraWinGrid;
using System.Drawing;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportPropertiesView : LegacyReportPropertiesView_Base, ILegacyReportPropertiesView, IGenericBaseView<LegacyReportPropertiesPresenter>
    {
        /// <summary>
        /// Collects the ticked rows of DTGroups, keyed by row index as a string, with each value
        /// taken from cell 2. Rows are walked in ascending order and OrderedDictionary keeps
        /// insertion order. For example, ticks on rows 0 and 2 of three give {"0": row 0 cell 2,
        /// "2": row 2 cell 2}. An empty grid or no ticks gives an empty dictionary. Keys cannot
        /// repeat because each row index is used once.
        /// </summary>
        private OrderedDictionary GetGroupsIntoCollection()
        {


            string sKeyValue;
            OrderedDictionary groupsList;

            try
            {
                sKeyValue = string.Empty;
                groupsList = new OrderedDictionary();
                for (int iRow = 0; iRow <= DTGroups.Rows.Count - 1; iRow++)
                {
                    // Convert.ToBoolean turns a null cell value into false, so such a row is
                    // skipped. Convert.ToString turns a null cell 2 value into an empty string.
                    if (Convert.ToBoolean(DTGroups.Rows[iRow].Cells[con_DataTableCheckCol].Value))
                    {
                        sKeyValue = Convert.ToString(DTGroups.Rows[iRow].Cells[2].Value);
                        groupsList.Add(iRow.ToString(), sKeyValue);
                    }
                }
                return groupsList;

            }
            catch (Exception ex)
            {     
                 throw;
            }
        }




        /// <summary>
        /// The handler acts only on the button that became checked, because CheckedChanged also
        /// fires on the button being cleared.
        /// </summary>
        private void opt_All_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {

            try
            {
                if (((RadioButton)eventSender).Checked)
                {
                    // Select-all runs first; afterwards combine is forced on and both it and the
                    // select-all button are locked. PVC_Grouping_Change enables cmdSelectAll again
                    // on the next grouping change.
                    cmdSelectAll_Click(cmdSelectAll, new EventArgs());
                    chk_Combine.CheckState = System.Windows.Forms.CheckState.Checked;
                    chk_Combine.Enabled = false;
                    cmdSelectAll.Enabled = false;
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        /// <summary>
        /// KeyCode leaves out modifier keys, so Shift, Ctrl or Alt together with F1 also opens
        /// help. The same test is used in every KeyDown handler in this class.
        /// </summary>
        private void opt_All_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {

            try
            {
                int KeyCode = (int)eventArgs.KeyCode;
                if (KeyCode == (int)System.Windows.Forms.Keys.F1)
                {
                    cmdHelp_Click(cmdHelp, new EventArgs());
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        /// <summary>
        /// Turns the zero-account and WP-ref boxes back on, which the summary and subgroup options
        /// disable.
        /// </summary>
        private void opt_Detail_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {

            try
            {
                if (((RadioButton)eventSender).Checked)
                {
                    chk_ZeroAccounts.Enabled = true;
                    chk_ShowWPRef.Enabled = true;
                    // When the sender is this button, opt_Detail.Checked is already true, so in
                    // practice combine is enabled only while opt_All is not checked.
                    if (!opt_All.Checked && opt_Detail.Checked)
                    {
                        chk_Combine.Enabled = true;
                    }
                    else
                    {
                        chk_Combine.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        private void opt_Detail_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {

            try
            {
                int KeyCode = (int)eventArgs.KeyCode;
                if (KeyCode == (int)System.Windows.Forms.Keys.F1)
                {
                    cmdHelp_Click(cmdHelp, new EventArgs());
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        private void opt_Specify_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {

            try
            {
                int KeyCode = (int)eventArgs.KeyCode;
                if (KeyCode == (int)System.Windows.Forms.Keys.F1)
                {
                    cmdHelp_Click(cmdHelp, new EventArgs());
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        /// <summary>
        /// Subgroups and summary apply the same settings: the name box is enabled, and combine, WP
        /// ref and zero accounts are disabled. Zero accounts is also cleared, so a tick made under
        /// the detail option is not kept.
        /// </summary>
        private void opt_Subgroups_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {

            try
            {
                if (((RadioButton)eventSender).Checked)
                {

                    chk_Combine.Enabled = false;
                    txt_Name.Enabled = true;
                    chk_ZeroAccounts.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    chk_ZeroAccounts.Enabled = false;
                    chk_ShowWPRef.Enabled = false;
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        private void opt_Subgroups_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {

            try
            {
                int KeyCode = (int)eventArgs.KeyCode;
                if (KeyCode == (int)System.Windows.Forms.Keys.F1)
                {
                    cmdHelp_Click(cmdHelp, new EventArgs());
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        private void opt_Summary_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {

            try
            {
                if (((RadioButton)eventSender).Checked)
                {
                    chk_Combine.Enabled = false;
                    txt_Name.Enabled = true;
                    chk_ZeroAccounts.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    chk_ZeroAccounts.Enabled = false;
                    chk_ShowWPRef.Enabled = false;
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        private void opt_Summary_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {

            try
            {
                int KeyCode = (int)eventArgs.KeyCode;
                if (KeyCode == (int)System.Windows.Forms.Keys.F1)
                {
                    cmdHelp_Click(cmdHelp, new EventArgs());
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        /// <summary>
        /// iOldPVCGroupingListIndex stores the last row loaded. Selecting the same row again skips
        /// the reload. With no selected row, nothing is loaded, but the select buttons below are
        /// still enabled.
        /// </summary>
        private void PVC_Grouping_Change(Object eventSender, RowSelectedEventArgs eventArgs)
        {

            try
            {

                if (PVC_Grouping.SelectedRow != null)
                {
                    if (iOldPVCGroupingListIndex != PVC_Grouping.SelectedRow.Index)
                    {
                        iOldPVCGroupingListIndex = PVC_Grouping.SelectedRow.Index;
                        if (PVC_Grouping.Text != null)
                            SetDataTable(Convert.ToInt32(PVC_Grouping.SelectedRow.Cells["UID"].Value));
                    }
                }
                cmdSelectAll.Enabled = true;
                cmdUnselectAll.Enabled = true;

            }
            catch (Exception ex)
            {     
                 throw;
            }

        }

        private void PVC_Grouping_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {

            try
            {
                if (eventArgs.KeyCode == System.Windows.Forms.Keys.F1)
                {
                    cmdHelp_Click(cmdHelp, new EventArgs());
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        /// <summary>
        /// The order matters. The selected trial balance id is stored first. The DBF name global is
        /// then cleared before SetGlobalVariables runs. Configure then fills gTrialBalanceIntID and
        /// gConnectionObject through ref, and SetPVC_Grouping reads both.
        /// </summary>
        private void PVCmbTB_Change(Object eventSender, EventArgs eventArgs)
        {         

            try
            {
                // The cast throws if the selected item is not a ListItem. A null selection fails
                // when .ID is read. In both cases the exception is rethrown.
                cur_TB_GUID = ((ListItem) PVCmbTB.SelectedItem).ID;
                var TBResultSet = string.Empty;
                LegacyReportsGlobalVariables.TrialBalanceDbfFullName = null;
                LegacyReportsStaticFunctions.SetGlobalVariables((Microsoft.Office.Interop.Excel._Application)LegacyReportsGlobalVariables.oxlAPP, (BinderGuid)_binderGuid, (WorkpaperGuid)cur_TB_GUID);
                BL.AoDB.Configure((BinderGuid)_binderGuid, (WorkpaperGuid)cur_TB_GUID, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
                // If Configure leaves the connection null, PVC_Grouping is not refilled and keeps
                // the groupings of the previous trial balance.
                if (LegacyReportsGlobalVariables.gConnectionObject != null)
                {
                    SetPVC_Grouping(LegacyReportsGlobalVariables.gConnectionObject, LegacyReportsGlobalVariables.gTrialBalanceIntID);
                }

            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        private void PVCmbTB_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {

            try
            {
                if (eventArgs.KeyCode == System.Windows.Forms.Keys.F1)
                {
                    cmdHelp_Click(cmdHelp, new EventArgs());
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        private void txt_Name_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {

            try
            {
                int KeyCode = (int)eventArgs.KeyCode;
                if (KeyCode == (int)System.Windows.Forms.Keys.F1)
                {
                    cmdHelp_Click(cmdHelp, new EventArgs());
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        /// <summary>
        /// A key whose character code is 0 is marked handled and so dropped. Every other key is written
        /// back unchanged.
        /// </summary>
        private void txt_Name_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {

            try
            {
                // Strings.AscW returns the Unicode value, so any character, such as a currency
                // sign or a Cyrillic or Asian letter, is written back as typed.
                int KeyAscii = Strings.AscW(eventArgs.KeyChar);
                // For example, 'A' gives 65, is not 0, and is written back as 'A'. Only character
                // code 0 sets Handled.
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                // KeyChar is reassigned even for a handled key; this does not undo Handled.
                eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        /// <summary>
        /// Each caption is read from the form text table using _formId and its own text id. The ids
        /// rise in steps of five in control order. Tooltips come from a separate table read by
        /// GetTooltipText.
        /// </summary>
        private void LoadLocale()
        {

            try
            {

                this.Text = Localizer.GetFormText(_formId, 2860);
                frm_tb.Text = Localizer.GetFormText(_formId, 2865);
                frame_GrpList.Text = Localizer.GetFormText(_formId, 2870);
                frm_Lead.Text = Localizer.GetFormText(_formId, 2875);
                opt_Specify.Text = Localizer.GetFormText(_formId, 2880);
                opt_All.Text = Localizer.GetFormText(_formId, 2885);
                chk_ClassifiedReport.Text = Localizer.GetFormText(_formId, 2890);
                cmdSelectAll.Text = Localizer.GetFormText(_formId, 2895);
                cmdUnselectAll.Text = Localizer.GetFormText(_formId, 2900);
                cmd_OK.Text = Localizer.GetFormText(_formId, 2905);
                cmd_Cancel.Text = Localizer.GetFormText(_formId, 2910);
                cmd_Format.Text = Localizer.GetFormText(_formId, 2915);
                cmdHelp.Text = Localizer.GetFormText(_formId, 2920);
                lbl_Name.Text = Localizer.GetFormText(_formId, 2925);
                frm_LeadsheetType.Text = Localizer.GetFormText(_formId, 2930);
                opt_Summary.Text = Localizer.GetFormText(_formId, 2935);
                opt_Subgroups.Text = Localizer.GetFormText(_formId, 2940);
                opt_Detail.Text = Localizer.GetFormText(_formId, 2945);
                chk_Combine.Text = Localizer.GetFormText(_formId, 2950);
                frm_Settings.Text = Localizer.GetFormText(_formId, 2955);
                chk_HideEmptyGroup.Text = Localizer.GetFormText(_formId, 2960);
                chk_ZeroAccounts.Text = Localizer.GetFormText(_formId, 2965);
                chk_PrintBlackWhite.Text = Localizer.GetFormText(_formId, 2970);
                chk_ShowWPRef.Text = Localizer.GetFormText(_formId, 2975);
                chk_IncludeSumAcc.Text = Localizer.GetFormText(_formId, 2980);
                chk_IncludeNI.Text = Localizer.GetFormText(_formId, 2985);

                ToolTipMain.SetToolTip(cmdSelectAll, Localizer.GetTooltipText(6));
                ToolTipMain.SetToolTip(cmdUnselectAll, Localizer.GetTooltipText(7));
                ToolTipMain.SetToolTip(cmd_OK, Localizer.GetTooltipText(8));
                ToolTipMain.SetToolTip(cmd_Cancel, Localizer.GetTooltipText(9));
                ToolTipMain.SetToolTip(cmd_Format, Localizer.GetTooltipText(con_RowHeader));
                ToolTipMain.SetToolTip(cmdHelp, Localizer.GetTooltipText(72));
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        /// <summary>
        /// Every column of the grouping picker is hidden first, so only UID and GrpName can end up
        /// visible. Either one is simply left out if the data source does not provide it.
        /// </summary>
        private void PVC_Grouping_InitializeLayout(Object eventSender, InitializeLayoutEventArgs args)
        {

            try
            {
                foreach (UltraGridColumn column in args.Layout.Bands[0].Columns)
                {
                    column.Hidden = true;
                }

                if (args.Layout.Bands[0].Columns.Exists("UID"))
                {
                    args.Layout.Bands[0].Columns["UID"].Hidden = false;
                    // UID stays visible but with a blank header. Its value is what
                    // PVC_Grouping_Change passes to SetDataTable.
                    args.Layout.Bands[0].Columns["UID"].Header.Caption = string.Empty;
                }

                if (args.Layout.Bands[0].Columns.Exists("GrpName"))
                {
                    // This caption is a fixed literal and is not read from Localizer like the
                    // captions in LoadLocale.
                    args.Layout.Bands[0].Columns["GrpName"].Header.Caption = "Grouping";
                    args.Layout.Bands[0].Columns["GrpName"].Hidden = false;
                }
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        /// <summary>
        /// Every column is first shown and made read-only. Later steps hide UID and make Check the
        /// only editable column, drawn as a 30-pixel check box.
        /// </summary>
        private void DTGroups_InitializeLayout(Object eventSender, InitializeLayoutEventArgs args)
        {

            try
            {
                // With NextControl, Tab moves out of the grid to the next control instead of
                // stepping through its cells.
                args.Layout.TabNavigation = TabNavigation.NextControl;
                foreach (UltraGridColumn column in args.Layout.Bands[0].Columns)
                {
                    column.Hidden = false;
                    column.CellActivation = Activation.NoEdit;
                }

                if (args.Layout.Bands[0].Columns.Exists("UID"))
                {
                    args.Layout.Bands[0].Columns["UID"].Hidden = true;
                    args.Layout.Bands[0].Columns["UID"].Header.Caption = string.Empty;
                }
                if (args.Layout.Bands[0].Columns.Exists("Check"))
                {
                    args.Layout.Bands[0].Columns["Check"].Header.Caption = string.Empty;
                    args.Layout.Bands[0].Columns["Check"].Width = 30;
                    var gridColumn = args.Layout.Bands[0].Columns["Check"];
                    gridColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                    gridColumn.CellActivation = Activation.AllowEdit;
                }
                if (args.Layout.Bands[0].Columns.Exists("Group"))
                {
                    args.Layout.Bands[0].Columns["Group"].Width = 50;
                }
                args.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                args.Layout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
                // Row selectors and row selection are turned off, so the active-row colour set
                // below is the only highlight shown.
                args.Layout.Bands[0].Override.SelectTypeRow = SelectType.None;
                args.Layout.Bands[0].Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
                args.Layout.Bands[0].Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
                args.Layout.ScrollStyle = ScrollStyle.Immediate;

                args.Layout.Bands[0].Override.ActiveRowAppearance.BackColor = SystemColors.MenuHighlight;

                args.Layout.MaxRowScrollRegions = 1;
                args.Layout.MaxColScrollRegions = 1;
                // One row and one column scroll region only; ScrollToLastItem stops scrolling once
                // the last row comes into view.
                args.Layout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }

        /// <summary>
        /// Handler for the form's Shown event; its try block holds no statements.
        /// </summary>
        private void frm_LeadsheetProperty_Shown(System.Object sender, System.EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {     
                 throw;
            }
        }
    }
}
