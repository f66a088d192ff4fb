/*
 * Runs the legacy report properties dialog: it fills a trial balance combo and a group-selection
 * grid from the binder and the legacy database, handles the select, unselect and help buttons, and
 * locks controls for existing, frozen, carbon or shadow, and read-only reports. Form_Load drives
 * the whole flow. It configures the shared connection in LegacyReportsGlobalVariables, fills the
 * combo and grouping, restores the checked groups when the active workbook already holds a
 * grouping ID, and ends with the two editing-lock checks. Shared state lives in
 * LegacyReportsGlobalVariables (Excel application, connections, trial balance ID) and in fields
 * such as bConsolidateTBReport and _oColumnCollection.
 */
namespace Galdalin.TrialBalance.UI.MVP.Views
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Specialized;
    
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinDataSource;
    
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;
    
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Office;
    using Galdalin.CommonLibrary.CommonUI;
    using Galdalin.CommonLibrary.HTML5Help;
    using Galdalin.CommonLibrary.Infrastructure;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.BL.Helpers;
    using Galdalin.TrialBalance.BL.Office;
    using Galdalin.TrialBalance.BL.Queries;
    using Galdalin.TrialBalance.DAL;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.LegacyReports;
    using Galdalin.TrialBalance.LegacyReports.Reports;
    using Galdalin.TrialBalance.UI.MVP.IViews;
    using Galdalin.TrialBalance.UI.MVP.Presenters;

    using Microsoft.VisualBasic;

    using UpgradeHelpers.VB6.DB.ADO;
    
    using BinderGuid = Infrastructure.BinderGuid;
    using WorkpaperGuid = Infrastructure.WorkpaperGuid;
    using GlobalResources = Infrastructure.GlobalResources;
    
    #region Currently Unmaintained

    public partial class LegacyReportPropertiesView : LegacyReportPropertiesView_Base, ILegacyReportPropertiesView, IGenericBaseView<LegacyReportPropertiesPresenter>
    {
        /// <summary>
        /// Marks every row in the group grid as checked by writing true into its check cell; the
        /// row count is read once before the loop.
        /// </summary>
        private void cmdSelectAll_Click(Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                int lRowCount = DTGroups.Rows.Count;
                for (int iloop = 0; iloop < lRowCount; iloop++)
                {
                    // con_DataTableCheckCol is the check column. Select All does not change the All and Specify
                    // option buttons, unlike Unselect All.
                    DTGroups.Rows[iloop].Cells[con_DataTableCheckCol].Value = true;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// F1 on the Select All button opens the same help topic as the Help button by calling its
        /// click handler directly with a new EventArgs.
        /// </summary>
        private void cmdSelectAll_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                Keys KeyCode = (Keys)eventArgs.KeyCode;
                if ((int)KeyCode == (int)Keys.F1)
                {
                    this.cmdHelp_Click(this.cmdHelp, new EventArgs());
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Clears the check cell on every grid row, then moves the option pair from All to Specify
        /// because no group is selected anymore; Select All is re-enabled so every row can be
        /// checked again.
        /// </summary>
        private void cmdUnselectAll_Click(Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                int lRowCount = DTGroups.Rows.Count;
                for (int iloop = 0; iloop < lRowCount; iloop++)
                {
                    DTGroups.Rows[iloop].Cells[con_DataTableCheckCol].Value = false;
                }
                this.cmdSelectAll.Enabled = true;
                this.opt_All.Checked = false;
                this.opt_Specify.Checked = true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the given ordered column collection in _oColumnCollection and always returns
        /// null. Form_Load later replaces this value with headers read from the workbook when the
        /// sheet already holds a grouping.
        /// </summary>
        public object SetColumnCollection(OrderedDictionary omyColumnCollection)
        {
            object result;
            try
            {
                _oColumnCollection = omyColumnCollection;
                result = null;
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This method loads the trial balance combobox.
        /// </summary>
        public void Load_my_DataCbo(BinderGuid binderGuid, WorkpaperGuid tbWorkpaperGuid)
        {
            try
            
            {
                // The combo is cleared first so that a repeated load does not append the trial
                // balances a second time.
                this.PVCmbTB.Items.Clear();

                using (IContext context = Context.Instance)
                {
                    IBinderEntity binder = context.GetBinder(binderGuid);

                    int index = 0;
                    IEnumerable<IWorkpaperEntity> workpaperEntities = binder.GetNonConsolidatedTrialBalanceWorkpapers();
                    foreach (IWorkpaperEntity workpaperEntity in workpaperEntities)
                    {
                        this.PVCmbTB.Items.Add(new ListItem(workpaperEntity.WorkpaperGuid, workpaperEntity.Name));
                        // If several workpapers match the guid, the last one wins because
                        // SelectedIndex is reassigned on each match. index counts the items added
                        // so far, so it equals the combo position of the item just added.
                        if (tbWorkpaperGuid == workpaperEntity.WorkpaperGuid)
                        {
                            this.PVCmbTB.SelectedIndex = index;
                        }

                        index++;
                    }

                    // With no match, the first item is selected; for example, three workpapers and
                    // an unknown guid give index 0. An empty list leaves the combo empty with
                    // SelectedIndex at -1.
                    if (this.PVCmbTB.SelectedIndex < 0)
                    {
                        if (this.PVCmbTB.Items.Count > 0)
                        {
                            this.PVCmbTB.SelectedIndex = 0;
                        }
                    }
                
                }
            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed, so the dialog continues with a partly filled
                // or empty combo instead of stopping the load.
                GaldalinTrace.WriteException(ex);
            }
        }

        // The TB may be consolidated, so the combobox is loaded
        // with the consolidated trial balances.
        public void Load_my_ConsolidateDataCbo(BinderGuid binderGuid, WorkpaperGuid tbWorkpaperGuid)
        {
            try
            {
                this.PVCmbTB.Items.Clear();

                using (IContext context = Context.Instance)
                {
                    IBinderEntity binder = context.GetBinder(binderGuid);

                    int index = 0;
                    // Uses the same selection rules as Load_my_DataCbo, but over the consolidated
                    // trial balance workpapers; unlike that method, errors here propagate to
                    // Form_Load.
                    IEnumerable<IWorkpaperEntity> workpaperEntities = binder.GetConsolidatedTrialBalanceWorkpapers();
                    foreach (IWorkpaperEntity workpaperEntity in workpaperEntities)
                    {
                        this.PVCmbTB.Items.Add(new ListItem(workpaperEntity.WorkpaperGuid, workpaperEntity.Name));
                        if (tbWorkpaperGuid == workpaperEntity.WorkpaperGuid)
                        {
                            this.PVCmbTB.SelectedIndex = index;
                        }

                        index++;
                    }

                    if (this.PVCmbTB.SelectedIndex < 0)
                    {
                        if (this.PVCmbTB.Items.Count > 0)
                        {
                            this.PVCmbTB.SelectedIndex = 0;
                        }
                    }

                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// F1 on Unselect All is routed to the Help button's click handler, like the other buttons.
        /// </summary>
        private void cmdUnselectAll_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                Keys KeyCode = (Keys)eventArgs.KeyCode;
                if ((int)KeyCode == (int)Keys.F1)
                {
                    this.cmdHelp_Click(this.cmdHelp, new EventArgs());
                }
            }
            catch
            {
                throw;
            }
        }

        private void cmdHelp_Click(Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                // Picks one of two fixed help topic numbers depending on whether the dialog is for
                // a consolidated trial balance report, and passes it with the main help path to
                // the help viewer.
                int wndTitle = bConsolidateTBReport ? 310 : 505;
                Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, wndTitle);
            }
            catch
            {
                throw;
            }
        }

        private void cmdHelp_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                // F1 while the Help button has focus behaves the same as clicking it.
                Keys KeyCode = (Keys)eventArgs.KeyCode;
                if ((int)KeyCode == (int)Keys.F1)
                {
                    this.cmdHelp_Click(this.cmdHelp, new EventArgs());
                }
            }
            catch
            {
                throw;
            }
        }

        private void DTGroups_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                // F1 inside the group grid also opens the help topic, so help is reachable from
                // every focusable control these handlers cover.
                if (eventArgs.KeyCode == Keys.F1)
                {
                    this.cmdHelp_Click(this.cmdHelp, new EventArgs());
                }
            }
            catch
            {
                throw;
            }
        }

        private void frm_LeadsheetProperty_Click(Object eventSender, System.EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Load method
        /// </summary>
        public void Form_Load()
        {
            try
            {
                // A new search controller replaces the global one on each load, and localized text
                // is loaded before any control is filled.
                g_GlobalTBSearch = new TBSearchController();

                this.LoadLocale();

                // Resets the remembered grouping index to -1 and clears the format re-entry flag
                // so a reopened form starts from a clean state.
                iOldPVCGroupingListIndex = -1;

                _formatReEntry = false;

                //set up the global connection object if it hasn't already been created
                AoDB.Configure(
                    _binderGuid,
                    LegacyReportsGlobalVariables.TrialBalanceGuid,
                    ref LegacyReportsGlobalVariables.gTrialBalanceIntID,
                    ref LegacyReportsGlobalVariables.gConnectionObject);

                // Configure fills gTrialBalanceIntID and gConnectionObject through ref arguments.
                // A null connection means every later query would fail, so the user is told and
                // the load stops, leaving the rest of the form unset.
                if (LegacyReportsGlobalVariables.gConnectionObject == null)
                {
                    ErrorHandler.DisplayMessageBox(MessageId.AoDBConnectionFailed, MsgBoxStyle.OkCancel);
                    return;
                }

                this.Icon = GlobalResources.MainIcon;

                using (IContext context = Context.Instance)
                {
                    // The name box shows the name of the workpaper stored under szWPRefGUID in the
                    // current binder; it is disabled further down, so it stays display-only.
                    this.txt_Name.Text = context.GetBinder(_binderGuid).GetWorkpaper(LegacyReportsGlobalVariables.szWPRefGUID).Name;

                }


                // The combo's source depends on bConsolidateTBReport, so that flag must be set
                // before Form_Load runs.
                if (bConsolidateTBReport)
                {
                    this.Load_my_ConsolidateDataCbo(_binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid);
                }
                else
                {
                    this.Load_my_DataCbo(_binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid);
                }

                // The grid and grouping setup read the connection and trial balance ID configured
                // above, so they must run after the null check.
                SetDataTableListProperty();
                SetPVC_Grouping(LegacyReportsGlobalVariables.gConnectionObject, LegacyReportsGlobalVariables.gTrialBalanceIntID);

                // Summary is the default report level; the existing-report branch below can lock
                // it in place.
                this.opt_Summary.Checked = true;
                // Excel sheet indexes start at 1, so this activates the fourth sheet when it is
                // not already active.
                if (((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index != 4)
                    ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();

                int iGrpid;

                iGrpid = LegacyReportsStaticFunctions.GetGroupingListIDFromSheet1();
                // Any value other than -1 means the workbook already carries a report grouping. In
                // that case the grouping is reselected, the groups stored for it are checked in
                // the grid, and the document properties are applied.
                if (iGrpid != -1)
                {
                    SetPVCGroupingID(iGrpid);
                    OrderedDictionary oleadCollection = LegacyReportsStaticFunctions.GetSelectedGroups(LegacyReportsGlobalVariables.gConnectionObject, LegacyReportsGlobalVariables.gTrialBalanceIntID, iGrpid);
                    SetCheckedGroupBasedSheets1(oleadCollection);

                    Set_LSDocProperties(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties);
                    DesableOptBtms();

                    // For an existing report, the grouping, trial balance and combine choices are
                    // locked. The second global connection points to the same object, and the
                    // column headers come from the workbook instead of any collection passed to
                    // SetColumnCollection.
                    this.PVC_Grouping.Enabled = false;
                    this.PVCmbTB.Enabled = false;
                    LegacyReportsGlobalVariables.gConnectionObject2 = LegacyReportsGlobalVariables.gConnectionObject;
                    _oColumnCollection = LegacyReportProperties.SetHeaderCollectionFromSheet(LegacyReportsGlobalVariables.oxlAPP);
                    chk_Combine.CheckState = CheckState.Checked;
                    chk_Combine.Enabled = false;
                }


                //Disable the "zero balances" and reference checkboxes if it's a
                //summary or subgroup
                if (this.opt_Summary.Checked || this.opt_Subgroups.Checked)
                {
                    // This test runs after the existing-report branch, so it sees whichever level
                    // option is checked at that point; a summary or subgroup level disables the
                    // zero balance and reference options.
                    this.chk_ZeroAccounts.Enabled = false;
                    this.chk_ShowWPRef.Enabled = false;
                }

                // If this is a trial balance consolidate report,
                // enable the Show Format button
                if (this.bConsolidateTBReport)
                {
                    this.cmd_Format.Visible = true;
                }

                // The name is always read-only here, whatever the report state.
                this.txt_Name.Enabled = false;

                // The carbon or frozen lock runs first. The read-only check returns early for
                // frozen, carbon or shadow workpapers, so only one of the two ever applies.
                DisableEditingIfCarbon(_binderGuid);
                DisableEditingIfReadOnly(_binderGuid);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Checks each grid row whose third cell text equals any value in the collection; in the
        /// layout SetDataTable builds, that cell is the Group column filled from RootID1. For
        /// example, values A and C against rows A, B, C check rows A and C. Errors are traced and
        /// shown to the user instead of rethrown, and the method always returns null.
        /// </summary>
        private object SetCheckedGroupBasedSheets1(OrderedDictionary oLeadCollection)
        {
            try
            {
                int iCount;
                int iHigh;
                int i, j;
                iHigh = 0;
                iCount = oLeadCollection.Count;
                iHigh = DTGroups.Rows.Count - 1;
                // The outer index runs from 1 to Count, so the ordered collection is read at
                // position i - 1.
                for (i = 1; i <= iCount; i++)
                {
                    for (j = 0; j <= iHigh; j++)
                    {
                        if ((string)oLeadCollection[i - 1] == DTGroups.Rows[j].Cells[2].Text)
                        {
                            DTGroups.Rows[j].Cells[con_DataTableCheckCol].Value = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
            return null;
        }


        /// <summary>
        /// function to disable the opt buttons if the label has already being created
        /// </summary>
        private object DesableOptBtms()
        {
            try
            {
                if (this.opt_Summary.Checked)
                {
                    this.opt_Summary.Enabled = true;
                    this.opt_Subgroups.Enabled = false;
                    this.opt_Detail.Enabled = false;
                }
                else if (this.opt_Subgroups.Checked)
                {
                    this.opt_Summary.Enabled = false;
                    this.opt_Subgroups.Enabled = true;
                    this.opt_Detail.Enabled = false;
                }
                else
                {
                    this.opt_Summary.Enabled = false;
                    this.opt_Subgroups.Enabled = false;
                    this.opt_Detail.Enabled = true;
                }
                return null;
            }
            catch
            {
                throw;
            }
        }


        private object SetDataTable(int iGrpIndex)
        {
            try
            {
                // The old source and layout are dropped first so the new four-column set is not
                // mixed with a previous grid layout.
                DTGroups.DataSource = null;
                DTGroups.ResetDisplayLayout();
                DTGroups.Layouts.Clear();

                ADORecordSetHelper rstmyGrpReports = new ADORecordSetHelper(String.Empty);

                // Loads the leadsheet groups for this trial balance and grouping index from the
                // shared connection.
                rstmyGrpReports = LegacyReportsGlobalVariables.gConnectionObject.SelectLeadsheetGroupsList(LegacyReportsGlobalVariables.gTrialBalanceIntID, iGrpIndex);

                UltraDataSource _ultraDataSource1 = new UltraDataSource();

                _ultraDataSource1.Band.Columns.Add("UID");
                _ultraDataSource1.Band.Columns.Add("check");
                _ultraDataSource1.Band.Columns.Add("Group");
                _ultraDataSource1.Band.Columns.Add("Group Description");



                // The recordset is walked with MoveNext until EOF. Each record becomes one
                // unchecked row whose Group comes from RootID1 and whose description comes from
                // Name.
                while (!rstmyGrpReports.EOF)
                {
                    UltraDataRow r = _ultraDataSource1.Rows.Add();
                    r["UID"] = Convert.ToString(rstmyGrpReports["UID"]);
                    r["check"] = false;

                    r["Group"] = Convert.ToString(rstmyGrpReports["RootID1"]);
                    r["Group Description"] = Convert.ToString(rstmyGrpReports["Name"]);

                    rstmyGrpReports.MoveNext();
                }
                DTGroups.DataSource = _ultraDataSource1;

                // An empty result binds a grid with no rows and skips this step. Otherwise, rows
                // after the first are deselected, and row 0 becomes the active, selected and
                // highlighted row before the grid takes focus.
                if (DTGroups.Rows != null && DTGroups.Rows.Count > 0)
                {
                    var lmax = DTGroups.Rows.Count;
                    for (var lCount = 1; lCount < lmax; lCount++)
                    {
                        DTGroups.Rows[lCount].Selected = false;
                    }

                    DTGroups.ActiveRow = DTGroups.Rows[0];
                    DTGroups.Rows[0].Selected = true;
                    DTGroups.DisplayLayout.Override.ActiveRowAppearance.BackColor = SystemColors.MenuHighlight;
                    DTGroups.Focus();

                    
                }
            }
            catch
            {
                throw;
            }
            return null;
        }

        /// <summary>
        /// Determine if the radio button on the form should be
        /// Hierarchy or Detail by default.
        /// </summary>
        private bool GetDetailDefault(string workpaperType)
        {
            try
            {
                switch (workpaperType)
                {
                    case "DAOLS":
                    case "DACLS":
                        return true;

                    default:
                        return false;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Looks up the active workbook's workpaper in the binder, treating a missing binder or
        /// workpaper as not frozen. When the workpaper is frozen, or its type and full path mark it
        /// as carbon or shadow, every input control is disabled and only Cancel stays enabled.
        /// </summary>
        private void DisableEditingIfCarbon(string binderGuid)
        {
            try
            {
                Workbook oWBK = LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook;
                string workpaperGuid = ExcelGlobalFunctions.GetWorkpaperGuid(oWBK);

                bool isFrozen;

                using (IContext context = Context.Instance)
                {
                    IBinderEntity binderEntity = context.GetBinder(binderGuid);
                    IWorkpaperEntity workpaperEntity = binderEntity != null ? binderEntity.GetWorkpaper(workpaperGuid) : null;
                    isFrozen = workpaperEntity != null && workpaperEntity.IsFrozen;
                }

                if (isFrozen || WorkpaperEntityQueries.IsCarbonOrShadow(WorkpaperTypeHelper.GetWorkpaperType(oWBK.GetFullName()), oWBK.GetFullName(), binderGuid, workpaperGuid))
                {
                    this.cmd_OK.Enabled = false;
                    this.cmd_Format.Enabled = false;
                    this.cmdSelectAll.Enabled = false;
                    this.chk_Combine.Enabled = false;
                    this.chk_HideEmptyGroup.Enabled = false;
                    this.chk_ZeroAccounts.Enabled = false;
                    this.chk_PrintBlackWhite.Enabled = false;
                    this.chk_ShowWPRef.Enabled = false;
                    this.cmdSelectAll.Enabled = false;
                    this.cmdUnselectAll.Enabled = false;
                    this.opt_All.Enabled = false;
                    this.opt_Detail.Enabled = false;
                    this.opt_Specify.Enabled = false;
                    this.opt_Subgroups.Enabled = false;
                    this.opt_Summary.Enabled = false;
                    this.PVC_Grouping.Enabled = false;
                    this.PVCmbTB.Enabled = false;
                    this.txt_Name.Enabled = false;
                    this.cmd_Cancel.Enabled = true;
                    this.chk_ClassifiedReport.Enabled = false;
                    this.chk_IncludeSumAcc.Enabled = false;
                    this.chk_IncludeNI.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are traced with the exception source, the VB error number and the
                // message, and are not rethrown, so a failed lookup leaves the controls as they
                // were.
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(ex.Source + ": " + Information.Err().Number + " - " + ex.Message);
            }
        }

        /// <summary>
        /// Disables the same set of controls as DisableEditingIfCarbon, but only when the file room
        /// is shared and the active workbook is open read-only.
        /// </summary>
        private void DisableEditingIfReadOnly(string binderGuid)
        {
            try
            {
                Workbook workbook = LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook;
                string workpaperGuid = ExcelGlobalFunctions.GetWorkpaperGuid(workbook); 
                bool isFrozen;

                using (IContext context = Context.Instance)
                {
                    IBinderEntity binderEntity = context.GetBinder(binderGuid);
                    IWorkpaperEntity workpaperEntity = binderEntity != null ? binderEntity.GetWorkpaper(workpaperGuid) : null;
                    isFrozen = workpaperEntity != null && workpaperEntity.IsFrozen;
                }

                // Frozen, carbon and shadow workpapers return here because DisableEditingIfCarbon
                // has already locked them.
                if (isFrozen || WorkpaperEntityQueries.IsCarbonOrShadow(WorkpaperTypeHelper.GetWorkpaperType(workbook.GetFullName()), workbook.GetFullName(), binderGuid, workpaperGuid))
                {
                    return;
                }

                // An unshared file room skips the read-only lock even when the workbook itself is
                // read-only.
                if (TBLiveEditMgr.IsFileRoomShared())
                {
                    if (LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.ReadOnly)
                    {
                        this.cmd_OK.Enabled = false;
                        this.cmd_Format.Enabled = false;
                        this.cmdSelectAll.Enabled = false;
                        this.chk_Combine.Enabled = false;
                        this.chk_HideEmptyGroup.Enabled = false;
                        this.chk_ZeroAccounts.Enabled = false;
                        this.chk_PrintBlackWhite.Enabled = false;
                        this.chk_ShowWPRef.Enabled = false;
                        this.cmdSelectAll.Enabled = false;
                        this.cmdUnselectAll.Enabled = false;
                        this.opt_All.Enabled = false;
                        this.opt_Detail.Enabled = false;
                        this.opt_Specify.Enabled = false;
                        this.opt_Subgroups.Enabled = false;
                        this.opt_Summary.Enabled = false;
                        this.PVC_Grouping.Enabled = false;
                        this.PVCmbTB.Enabled = false;
                        this.txt_Name.Enabled = false;
                        this.cmd_Cancel.Enabled = true;
                        this.chk_ClassifiedReport.Enabled = false;
                        this.chk_IncludeSumAcc.Enabled = false;
                        this.chk_IncludeNI.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced, so the form stays editable if this check fails.
                GaldalinTrace.WriteException(ex);
            }
        }
    }
    #endregion
}
