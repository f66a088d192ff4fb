/*
 * Fills the PVCmbTB combo with workpapers from a binder and runs the report dialog's start-up and
 * help handling. Form_Load first sets up the legacy database through shared global variables. It
 * then calls one of two combo loaders, chosen by _bConsolidateTBReport: the consolidate loader
 * keeps only TrialBalance workpapers, and the other keeps every type except TrialBalance and
 * GroupTrialBalance. Each loader selects the row whose ID equals the global TrialBalanceKeyGuid,
 * or falls back to the first row. If the combo ends up empty, Form_Load stores the key guid and
 * skips the rest of setup; otherwise it sets grouping, column and option defaults.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Helpers;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportCreateView
        : LegacyReportCreateView_Base, IViews.ILegacyReportCreateView, IViews.IGenericBaseView<LegacyReportCreatePresenter>
    {
        #region 5.1 Extensions to Consolidate Trial Balance Functionality - modify Profile Value Criteria Combo

        /// <summary>
        /// Builds an UltraDataSource with ID and Name columns from the binder's workpapers,
        /// skipping TrialBalance and GroupTrialBalance types, binds it to PVCmbTB and selects a
        /// row. The returned value is always null.
        /// </summary>
        public object Load_my_DataCbo(string binderGuid, string my_Guid)
        {
            object functionReturnValue = null;

            // iRows counts only the rows actually added, so it is the combo index of the next row,
            // not the collection position. Example: types [TrialBalance, other, other] with
            // my_Guid second gives no row for the first item, and the second becomes row 0, so
            // gotIndex is 0.
            int iRows = 0;
            string workpaperName = string.Empty;

            WorkpaperGuidCollection collection = WorkpaperGuidCollection.GetAllTBs(binderGuid);

            PVCmbTB.DataSource = null;
            int gotIndex = -1;
            
            var ultraDataSource = new UltraDataSource();
            ultraDataSource.Band.Columns.Add("ID");
            ultraDataSource.Band.Columns.Add("Name");
            
            // The loop counter is 1-based, so every collection access subtracts one.
            for (int i1 = 1; i1 <= collection.Count; i1++)
            {
                var curGUID = collection[i1 - 1].ToString();
                var bi = (BinderGuid)binderGuid;
                var wpi = (WorkpaperGuid)curGUID; 
                var wpType = BL.Helpers.WorkpaperTypeHelper.GetWorkpaperTypeWithoutStateCache(bi, wpi);

                if (wpType != WorkpaperType.TrialBalance &&
                    wpType != WorkpaperType.GroupTrialBalance)
                {
                    var newRow = ultraDataSource.Rows.Add();
                    
                    workpaperName = WorkpaperEntityQueries.GetName((BinderGuid)binderGuid, (WorkpaperGuid)(string)collection[i1 - 1]);
                    newRow["ID"] = collection[i1 - 1];
                    newRow["Name"] = workpaperName;

                    // Plain string equality on the item's ToString, so a guid differing only in
                    // letter case does not match and the fallback selection below is used.
                    if (curGUID == my_Guid)
                    {
                        gotIndex = iRows;
                    }

                    iRows += 1;
                }
            }

            // The display and value members are set after the source is attached, so the combo
            // shows Name and yields ID.
            PVCmbTB.DataSource = ultraDataSource;
            PVCmbTB.DisplayMember = "Name";
            PVCmbTB.ValueMember = "ID";

            
            // Lets set the item chosen...
            if (gotIndex != -1) {
                PVCmbTB.SelectedRow = PVCmbTB.Rows[gotIndex];
            } 
            else 
            {
                // With no matching row, the first row is selected only when nothing is selected or
                // the selected row has a negative index. An existing valid selection is left
                // alone, and an empty combo gets no selection.
                if ((PVCmbTB.SelectedRow == null))
                {
                    if (PVCmbTB.Rows.Count > 0)
                    {
                        PVCmbTB.SelectedRow = PVCmbTB.Rows[0];
                    }
                }
                else if (PVCmbTB.SelectedRow.Index < 0 )
                {
                    if (PVCmbTB.Rows.Count > 0)
                    {
                        PVCmbTB.SelectedRow = PVCmbTB.Rows[0];
                    }
                }
            }
            return functionReturnValue;
        }
        
        /// <summary>
        /// Works like Load_my_DataCbo but keeps only TrialBalance workpapers, stores the guid
        /// string rather than the raw collection item as ID, and does not clear PVCmbTB.DataSource
        /// before rebinding.
        /// </summary>
        public object Load_my_ConsolidateDataCbo(string binderGuid, string my_Guid)
        {
            object functionReturnValue = null;

            int iRows = 0;
            string workpaperName = string.Empty;

            WorkpaperGuidCollection collection = WorkpaperGuidCollection.GetAllTBs(binderGuid);

            int gotIndex = -1;
            
            var ultraDataSource = new UltraDataSource();
            ultraDataSource.Band.Columns.Add("ID");
            ultraDataSource.Band.Columns.Add("Name");
            
            for (int i1 = 1; i1 <= collection.Count; i1++)
            {
                var curGUID = collection[i1 - 1].ToString();

                // Only the exact TrialBalance type passes, so GroupTrialBalance workpapers are
                // left out here.
                if (BL.Helpers.WorkpaperTypeHelper.GetWorkpaperTypeWithoutStateCache((BinderGuid)binderGuid, (WorkpaperGuid)curGUID) == WorkpaperType.TrialBalance)
                {
                    var newRow = ultraDataSource.Rows.Add();

                    workpaperName = WorkpaperEntityQueries.GetName((BinderGuid)binderGuid, (WorkpaperGuid)curGUID);
                    newRow["ID"] = curGUID;
                    newRow["Name"] = workpaperName;

                    if (curGUID == my_Guid)
                    {
                        gotIndex = iRows;
                    }

                    iRows += 1;


                }
            }
            PVCmbTB.DataSource = ultraDataSource;
            PVCmbTB.DisplayMember = "Name";
            PVCmbTB.ValueMember = "ID";

            // Lets set the item chosen...
            if (gotIndex != -1) 
            {
                PVCmbTB.SelectedRow = PVCmbTB.Rows[gotIndex];
            } 
            else 
            {
                if ((PVCmbTB.SelectedRow == null))
                {
                    if (PVCmbTB.Rows.Count > 0)
                    {
                        PVCmbTB.SelectedRow = PVCmbTB.Rows[0];
                    }
                }
                else if (PVCmbTB.SelectedRow.Index < 0 )
                {
                    if (PVCmbTB.Rows.Count > 0)
                    {
                        PVCmbTB.SelectedRow = PVCmbTB.Rows[0];
                    }
                }
            }

            return functionReturnValue;

        }

        #endregion

        #region Event code

        /// <summary>
        /// F1 on this button opens the same help as the Help button, passing Command1 as the
        /// sender.
        /// </summary>
        private void cmdUnselectAll_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            if (KeyCode == (int)Keys.F1)
            {
                cmdHelp_Click(Command1, new EventArgs());
            }
        }
        /// <summary>
        /// Help context 265 is shown in consolidate mode and 267 otherwise.
        /// </summary>
        private void cmdHelp_Click(object eventSender, EventArgs eventArgs)
        {
            if (_bConsolidateTBReport)
            {
                ChmHelper.DisplayAndSaveEEMainHelpContext(this.Handle, 265);
            }
            else
            {
                ChmHelper.DisplayAndSaveEEMainHelpContext(this.Handle, 267);
            }
        }
        private void cmdHelp_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            if (KeyCode == (int)Keys.F1)
            {
                cmdHelp_Click(Command1, new EventArgs());
            }
        }

        /// <summary>
        /// Editing a group cell switches to the specify option. The handler is called directly
        /// because setting Checked to a value it already has raises no CheckedChanged event, and
        /// the handler's logic must still run.
        /// </summary>
        private void DTGroups_Change(object eventSender, CellEventArgs eventArgs)
        {
            opt_Specify.Checked = true;
            opt_Specify_CheckedChanged(opt_Specify, new EventArgs());

            SetTextNameState();

            // Reactivates the edited cell's row so the grid keeps focus on the row just changed.
            eventArgs.Cell.Row.Activate();
        }
        private void DTGroups_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
        {
            KeyEventArgs KeyCode = eventArgs;
            if (KeyCode.KeyCode == System.Windows.Forms.Keys.F1)
            {
                cmdHelp_Click(Command1, new EventArgs());
            }
        }
        /// <summary>
        /// Any committed cell update refreshes the name box state.
        /// </summary>
        private void DTGroups_UpdateCell(object eventSender, CellEventArgs eventArgs)
        {
            SetTextNameState();
        }
        private void frm_LeadsheetCreate_Click(object eventSender, EventArgs eventArgs)
        {
            DTGroups.Focus();
        }

        public void Form_Load()
        {
            // The scopes are disposed in reverse order when loading ends, restoring the cursor
            // even if a step throws.
            using (new FunctionTimer())
            using (new ScopeWaitCursor(this))
            using (new ScopeWaitCursor(this))
            {
                LoadLocale();
                
                // The report mode is applied before any data is loaded, since the steps below
                // depend on it.
                SetConsolidateTBReport(_bConsolidateTBReport);
                
                _iOldPVCGroupingListIndex = -1;
                _bTxtNameKeyPress = false;

                this.Icon = GlobalResources.MainIcon;

                // Fills the global ID and connection by ref. Both are passed to SetPVC_Grouping
                // below, so this call must come first.
                BL.AoDB.Configure(_binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID2, ref LegacyReportsGlobalVariables.gConnectionObject2);

                // Both loaders use the global key guid as the row to preselect.
                if (_bConsolidateTBReport)
                {
                    Load_my_ConsolidateDataCbo(_binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid);
                }
                else
                {
                    Load_my_DataCbo(_binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid);
                }

                // With no workpapers to list, the key guid becomes the current one and all further
                // defaults are skipped.
                if (PVCmbTB.Rows.Count == 0)
                {
                    _tbGuidCurrent = LegacyReportsGlobalVariables.TrialBalanceKeyGuid;
                    // Nothing to do...
                }
                else
                {
                    SetDataTableListProperty();
                            

                    SetPVC_Grouping(LegacyReportsGlobalVariables.gConnectionObject2,LegacyReportsGlobalVariables.gTrialBalanceIntID2);
                    
                    // Initial defaults

                    opt_Summary.Checked = true;
                    opt_Specify.Checked = true;

                    SetoColumnCollection();

                    // Because opt_Summary is checked just above, the zero-account and
                    // workpaper-reference options normally start disabled.
                    if (opt_Summary.Checked || opt_Subgroups.Checked)
                    {
                        chk_ZeroAccounts.Enabled = false;
                        chk_ShowWPRef.Enabled = false;
                    }

                    // Consolidate mode also selects opt_All and shows the format button.
                    if (_bConsolidateTBReport)
                    {
                        opt_All.Checked = true;
                        cmd_Format.Visible = true;
                    }

                    chk_IncludeNI.CheckState = System.Windows.Forms.CheckState.Checked;
                }

            }
        }
        #endregion




    }
}
