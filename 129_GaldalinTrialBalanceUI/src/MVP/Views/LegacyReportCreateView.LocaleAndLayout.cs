/*
 * Gives a Windows Forms report-creation view its localized captions and tooltips, its grid layouts
 * and its mouse-wheel and key handling, and keeps one shared instance of the form. LoadLocale
 * looks up every caption and tooltip by _formId and a text number. Each grid's InitializeLayout
 * handler decides which columns are visible and how they look and behave. The three mouse-wheel
 * handlers apply the same test, which compares the pointer to this form's size. DefInstance
 * creates the form only when none is held or the held one has been disposed.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Base;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.CommonLibrary.Logging;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Extensions.System;
using Galdalin.TrialBalance.UI.MVP.Views;
using System.Drawing;
using Galdalin.TrialBalance.Data.Entities;
using Galdalin.TrialBalance.Data.Models;
using Galdalin.TrialBalance.UI.MVP.Helpers;
#endregion

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportCreateView : LegacyReportCreateView_Base, ILegacyReportCreateView, IGenericBaseView<LegacyReportCreatePresenter>
    {
        /// <summary>
        /// Sets _bTxtNameKeyPress on every key press, before any check, so the flag is raised even
        /// for a key that is then suppressed.
        /// </summary>
        private void txt_Name_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = Strings.AscW(eventArgs.KeyChar);
            _bTxtNameKeyPress = true;

            // A key whose UTF-16 code is 0 is marked handled, so the text box does not insert it.
            if (((KeyAscii == 0))) { eventArgs.Handled = true; }

            // Writing the character back from KeyAscii leaves the key unchanged, because nothing
            // above alters the code.
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        /// <summary>
        /// Fills each control's caption with Localizer.GetFormText for this form's _formId and a
        /// text number, then attaches tooltips looked up by tooltip index. It uses only _formId, so
        /// _formId must be set before this runs.
        /// </summary>
        private void LoadLocale()
        {
            // The FunctionTimer is disposed when the using block ends, so its scope covers all the
            // lookups below.
            using (new FunctionTimer(null))
            {
                Text = Localizer.GetFormText(_formId, 2425);
                frm_tb.Text = Localizer.GetFormText(_formId, 2430);
                frame_GrpList.Text = Localizer.GetFormText(_formId, 2435);
                frm_Lead.Text = Localizer.GetFormText(_formId, 2440);
                opt_Specify.Text = Localizer.GetFormText(_formId, 2445);
                opt_All.Text = Localizer.GetFormText(_formId, 2450);
                chk_ClassifiedReport.Text = Localizer.GetFormText(_formId, 2455);
                cmdSelectAll.Text = Localizer.GetFormText(_formId, 2460);
                cmdUnselectAll.Text = Localizer.GetFormText(_formId, 2465);
                lbl_Name.Text = Localizer.GetFormText(_formId, 2470);
                frm_LeadsheetType.Text = Localizer.GetFormText(_formId, 2475);
                opt_Summary.Text = Localizer.GetFormText(_formId, 2480);
                opt_Subgroups.Text = Localizer.GetFormText(_formId, 2485);
                opt_Detail.Text = Localizer.GetFormText(_formId, 2490);
                chk_Combine.Text = Localizer.GetFormText(_formId, 2495);
                chk_HideEmptyGroup.Text = Localizer.GetFormText(_formId, 2500);
                chk_ZeroAccounts.Text = Localizer.GetFormText(_formId, 2505);
                chk_PrintBlackWhite.Text = Localizer.GetFormText(_formId, 2510);
                chk_ShowWPRef.Text = Localizer.GetFormText(_formId, 2515);
                chk_IncludeSumAcc.Text = Localizer.GetFormText(_formId, 2520);
                chk_IncludeNI.Text = Localizer.GetFormText(_formId, 2525);
                cmd_OK.Text = Localizer.GetFormText(_formId, 2530);
                cmd_Cancel.Text = Localizer.GetFormText(_formId, 2535);
                cmd_Format.Text = Localizer.GetFormText(_formId, 2540);
                Command1.Text = Localizer.GetFormText(_formId, 2545);
                frm_Settings.Text = Localizer.GetFormText(_formId, 2550);
                ToolTipMain.SetToolTip(cmdSelectAll, Localizer.GetTooltipText(6));
                ToolTipMain.SetToolTip(cmdUnselectAll, Localizer.GetTooltipText(7));
                ToolTipMain.SetToolTip(cmd_OK, Localizer.GetTooltipText(8));
                ToolTipMain.SetToolTip(cmd_Cancel, Localizer.GetTooltipText(9));
                ToolTipMain.SetToolTip(cmd_Format, Localizer.GetTooltipText(10));
                ToolTipMain.SetToolTip(Command1, Localizer.GetTooltipText(72));
            }
        }
        #region Event handlers for DTGroups
        /// <summary>
        /// Makes every column visible but read-only, then hides UID and turns Check into the only
        /// editable column.
        /// </summary>
        private void DTGroups_InitializeLayout(object eventSender, InitializeLayoutEventArgs args)
        {
            // Show all columns, but disabled
            foreach (UltraGridColumn column in args.Layout.Bands[0].Columns)
            {
                // Every column is disabled here first, so only the columns that are set up again
                // below can differ.
                column.Hidden = false;
                column.CellActivation = Activation.Disabled;
            }

            // Hide the UID
            if (args.Layout.Bands[0].Columns.Exists("UID"))
            {
                args.Layout.Bands[0].Columns["UID"].Hidden = true;
                args.Layout.Bands[0].Columns["UID"].Header.Caption = string.Empty;
            }

            // Set the Check column
            if (args.Layout.Bands[0].Columns.Exists("Check"))
            {
                args.Layout.Bands[0].Columns["Check"].Header.Caption = string.Empty;
                // Check is changed after the loop has disabled it, and this order matters. Running
                // the loop afterwards would disable the checkbox again.
                args.Layout.Bands[0].Columns["Check"].CellClickAction = CellClickAction.Edit;
                UltraGridColumn COLCheckBox = args.Layout.Bands[0].Columns["Check"];
                COLCheckBox.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                // Only this column accepts input, so a click can toggle the checkbox and cannot
                // edit any other cell.
                COLCheckBox.CellActivation = Activation.AllowEdit;
            }

            // Appearance of the active row
            args.Layout.Bands[0].Override.ActiveRowAppearance.BackColor = SystemColors.MenuHighlight;
            args.Layout.Bands[0].Override.ActiveRowAppearance.ForeColor = Color.White;
            // Row selectors are hidden, and the active row is shown only by the highlight colours
            // set above.
            args.Layout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
	

            // No row selection
            args.Layout.Bands[0].Override.SelectTypeRow = SelectType.None;

            // Set the border styles
            args.Layout.Bands[0].Override.BorderStyleCell = UIElementBorderStyle.None;
            args.Layout.Bands[0].Override.BorderStyleRow = UIElementBorderStyle.None;
            // Immediate scrolling redraws rows while the thumb is dragged, and one row region and
            // one column region stop the grid from being split.
            args.Layout.ScrollStyle = ScrollStyle.Immediate;
            args.Layout.MaxRowScrollRegions = 1;
            args.Layout.MaxColScrollRegions = 1;

            // Scrolling stops once the last row comes into view, so no empty space is left below
            // it.
            args.Layout.ScrollBounds = ScrollBounds.ScrollToLastItem;
        }
        /// <summary>
        /// Hides every column except GrpName, which gets the fixed caption "Grouping". If GrpName
        /// is missing, the grid shows no columns.
        /// </summary>
        private void PVC_Grouping_InitializeLayout(object eventSender, InitializeLayoutEventArgs args)
        {
            // Set the border styles
            args.Layout.Override.BorderStyleCell = UIElementBorderStyle.None;
            args.Layout.Override.BorderStyleRow = UIElementBorderStyle.None;
            // Users cannot resize the one column that remains visible.
            args.Layout.Override.AllowColSizing = AllowColSizing.None;

            // Hide all columns
            foreach (UltraGridColumn column in args.Layout.Bands[0].Columns)
                column.Hidden = true;

            // Show the Name column
            if (args.Layout.Bands[0].Columns.Exists("GrpName"))
            {
                args.Layout.Bands[0].Columns["GrpName"].Header.Caption = "Grouping";
                args.Layout.Bands[0].Columns["GrpName"].Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                args.Layout.Bands[0].Columns["GrpName"].Hidden = false;
            }
        }
        private void DTGroups_MouseClick(object sender, MouseEventArgs e) { }
        private void DTGroups_BeforeCellActivate(object sender, CancelableCellEventArgs e) { }
        /// <summary>
        /// Shows only the Name column, without headers, and gives rows light gray borders while
        /// cell borders are transparent.
        /// </summary>
        private void PVCmbTB_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.CellAppearance.BorderAlpha = Alpha.Transparent;
            e.Layout.Override.RowAppearance.BorderColor = Color.LightGray;

            foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
                column.Hidden = true;

            e.Layout.Bands[0].ColHeadersVisible = false;

            if (e.Layout.Bands[0].Columns.Exists("Name"))
            {
                e.Layout.Bands[0].Columns["Name"].Hidden = false;
            }
        }
        #region Mouse events to prevent parent form interruption
        private void DTGroups_MouseWheel(object sender, MouseEventArgs e)
        {
            // e.X and e.Y are given relative to the grid, but they are compared with this form's
            // Width and Height. The bottom 30 pixels are excluded. For example, with Height 400, a
            // wheel event at Y = 380 exceeds 370 and is marked handled.
            if (e.X < 0 || e.Y < 0 || e.X > Width || e.Y > Height - 30)
                ((HandledMouseEventArgs)e).Handled = true;
        }
        private void PVCmbTB_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.X < 0 || e.Y < 0 || e.X > Width || e.Y > Height - 30)
                ((HandledMouseEventArgs)e).Handled = true;
        }
        private void PVC_Grouping_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.X < 0 || e.Y < 0 || e.X > Width || e.Y > Height - 30)
                ((HandledMouseEventArgs)e).Handled = true;
        }
        #endregion Mouse events to prevent parent form interruption
        #endregion Event handlers for DTGroups
        #region Default instance

        /// <summary>
        /// Returns the shared form and creates a new one when none is held or the held one has been
        /// disposed. m_InitializingDefInstance is true only while CreateInstance runs.
        /// </summary>
        public static LegacyReportCreateView DefInstance
        {
            get { if (_defInstance == null || _defInstance.IsDisposed) { m_InitializingDefInstance = true; _defInstance = CreateInstance(); m_InitializingDefInstance = false;}return _defInstance;}
            // Assigning null, or a form that is later disposed, makes the next get create a new
            // instance.
            set	{ _defInstance = value; }
        }
        public static LegacyReportCreateView CreateInstance()
        {
            // Builds a new form on every call and does not store it. Only DefInstance keeps the
            // result.
            return new LegacyReportCreateView();
        }

        #endregion
    }
}
