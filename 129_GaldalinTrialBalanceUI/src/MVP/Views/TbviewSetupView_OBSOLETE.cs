/*
 * Shows the views of the current trial balance in an UltraGrid dialog and lets the user add,
 * rename, copy and remove them. Form_Load localizes the captions, resets the status flags and
 * fills the grid through LoadGrid, which also sets ViewId to the first row. Grid edits reach the
 * database through DataTable1_AfterRowUpdate, which the grid raises and which the click and key
 * handlers also call directly. A row whose hidden UID cell holds "0" exists only in the grid until
 * that handler stores the id returned by InsertViewList. On close, a changed list sets
 * InternalGlobals.NeedsRefresh and ViewId holds the chosen view.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Data.Common;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using System.Drawing;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class TbviewSetupView_OBSOLETE : TbviewSetupView_OBSOLETE_Base
    {
        public TbviewSetupView_OBSOLETE()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read by Form_Load and the double-click handler. It must be set before Form_Load runs to
        /// disable the New, Rename, Copy and Delete buttons.
        /// </summary>
        private bool _isCarbon;
        public bool IsCarbon
        {
            get
            {
                return this._isCarbon;
            }
            set
            {
                this._isCarbon = value;
            }
        }

        /// <summary>
        /// Status flag indicating user selected an option
        /// </summary>
        private bool _isClosed;
        /// <summary>
        /// Set to true only by cmd_Ok_Click. When it is true, frm_ViewList_Closed does not read
        /// ViewId from the grid again, so the value chosen on the OK path stands.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                return this._isClosed;
            }
            set
            {
                this._isClosed = value;
            }
        }

        /// <summary>
        /// Set whenever a view is inserted, renamed, copied or reloaded after a delete. The Closed
        /// handler turns it into InternalGlobals.NeedsRefresh.
        /// </summary>
        private bool _isViewListChanged;
        /// <summary>
        /// Identifies if the view list has changed for the selected client
        /// </summary>
        public bool IsViewListChanged
        {
            get
            {
                return this._isViewListChanged;
            }
            set
            {
                this._isViewListChanged = value;
            }
        }

        /// <summary>
        /// Holds the UID of the chosen view. LoadGrid sets it to the first row's UID, and it is
        /// replaced on OK or on any other close.
        /// </summary>
        private int _viewId;
        /// <summary>
        /// ViewIntID
        /// </summary>
        public int ViewId
        {
            get
            {
                return this._viewId;
            }
            set
            {
                this._viewId = value;
            }
        }

        /// <summary>
        /// Rebuilds the grid from GetViewList for InternalGlobals.TrialBalanceIntId, reading the
        /// recordset forward until EOF into a new UltraDataSource. It then hides the UID and flag
        /// columns, activates and selects the first row and takes ViewId from it. Each call rebinds
        /// the grid, so cb_Change uses it to discard grid-only rows and reread the database.
        /// </summary>
        public void LoadGrid()
        {
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs = InternalGlobals.AccessDataLayer.GetViewList(InternalGlobals.TrialBalanceIntId);
            UltraDataSource dataSource = new UltraDataSource();
            dataSource.Band.Columns.Add("UID");
            dataSource.Band.Columns.Add("Name");
            dataSource.Band.Columns.Add("bNoDelete");
            while (!rs.EOF)
            {
                UltraDataRow row = dataSource.Rows.Add();
                row["UID"] = Convert.ToInt32(rs["UID"]);
                row["Name"] = rs["Name"];
                // The flag cell holds the text of a bool, so it reads "True" or "False" for loaded
                // rows.
                row["bNoDelete"] = GlobalFunctions.IsT(Convert.ToString(rs["bNoDelete"])).ToString();
                rs.MoveNext();
            }
            DataTable1.SetDataBinding(dataSource, string.Empty);
            DataTable1.DisplayLayout.Bands[0].Columns["UID"].Hidden = true;
            DataTable1.DisplayLayout.Bands[0].Columns["bNoDelete"].Hidden = true;
            DataTable1.DisplayLayout.Bands[0].ColHeadersVisible = false;
            // The UID and flag columns are hidden. The Name width of 315 fits the grid's width of
            // 317, and MaxLength 50 limits typed names.
            DataTable1.DisplayLayout.Bands[0].Columns["UID"].Width = 5;
            DataTable1.DisplayLayout.Bands[0].Columns["Name"].Width = 315;
            DataTable1.DisplayLayout.Bands[0].Columns["Name"].MaxLength = 50;
            DataTable1.DisplayLayout.Bands[0].Columns["bNoDelete"].Width = 5;
            DataTable1.DisplayLayout.Bands[0].Override.ActiveRowAppearance.BackColor = SystemColors.MenuHighlight;
            DataTable1.DisplayLayout.Bands[0].Override.ActiveRowAppearance.ForeColor = Color.White;
            DataTable1.DisplayLayout.Bands[0].Override.EditCellAppearance.ForeColor = Color.Black;
            DataTable1.DisplayLayout.Bands[0].Override.EditCellAppearance.BackColor = Color.White;
            DataTable1.DisplayLayout.AutoFitStyle = AutoFitStyle.None;
            DataTable1.DisplayLayout.Bands[0].Override.SelectTypeCol = SelectType.None;
            DataTable1.DisplayLayout.Bands[0].Override.SelectTypeRow = SelectType.None;
            // This line and the ones after it index Rows[0], so they expect GetViewList to return
            // at least one view.
            DataTable1.ActiveCell = DataTable1.Rows[0].Cells[1];
            DataTable1.ActiveRow = DataTable1.Rows[0];
            DataTable1.Rows[0].Selected = true;
            // initialize the ViewId
            ViewId = int.Parse(DataTable1.Rows[0].Cells[0].Value.ToString());
            DataTable1.DisplayLayout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            DataTable1.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            rs = null;
        }

        private void cb_Change()
        {
            LoadGrid();
        }

        /// <summary>
        /// Adds a grid-only row with UID "0", the name "New View" and flag "1", then makes it the
        /// only selected and active row and opens it for editing. The database insert happens
        /// later, in DataTable1_AfterRowUpdate, when the edited row is committed.
        /// </summary>
        private void cmbCreateNew_Click(object eventSender, EventArgs eventArgs)
        {
            UltraGridRow NewRow = DataTable1.DisplayLayout.Bands[0].AddNew();
            NewRow.Cells[0].Value = "0";
            NewRow.Cells[1].Value = "New View";
            NewRow.Cells[2].Value = "1";
            for (var i = 0; i < DataTable1.Rows.Count; i++)
                DataTable1.Rows[i].Selected = false;
            // AddNew places the row at the end, so Rows.Count - 1 addresses it.
            DataTable1.ActiveRow = DataTable1.Rows[DataTable1.DisplayLayout.Rows.Count - 1];
            DataTable1.ActiveCell = DataTable1.Rows[DataTable1.DisplayLayout.Rows.Count - 1].Cells[1];
            DataTable1.Rows[DataTable1.DisplayLayout.Rows.Count - 1].Selected = true;
            cmd_Rename_Click(eventSender, eventArgs);
        }

        /// <summary>
        /// Resets the active cell colour, then shows messages for a row whose flag cell reads "0",
        /// for a last remaining row, and for the delete confirmation. After that, it handles the
        /// active row according to whether it has been saved yet.
        /// </summary>
        private void cmd_Delete_Click(object eventSender, EventArgs eventArgs)
        {
            if ((DataTable1.ActiveCell != null))
                DataTable1.ActiveCell.Appearance.BackColor = Color.White;
            if (DataTable1.ActiveRow != null && Convert.ToString(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[2].Value).ToLower() == "0")
            {
                //User can not change the standard view
                ErrorHandler.DisplayMessageBox(MessageId.CannotDeleteStandardView, MsgBoxStyle.Critical);
            }
            if (DataTable1.Rows.Count == 1)
            {
                //User can not delete the last trial balance view
                ErrorHandler.DisplayMessageBox(MessageId.CannotDeleteLastView, MsgBoxStyle.Critical);
            }
            // ask, if user wants to remove selected trial balance view
            ErrorHandler.DisplayMessageBox(MessageId.ViewListDeleteConfirm, MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question);
            // A row with UID "0" was never inserted, so it is only removed from the grid. Passing
            // false suppresses the grid's own delete prompt.
            if (DataTable1.ActiveRow != null && Convert.ToString(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[0].Value).Trim() == "0")
                DataTable1.Rows[DataTable1.ActiveRow.Index].Delete(false);
            else if (DataTable1.ActiveRow != null)
            {
                int viewId = GaldalinConvert.ToInt32(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[0].Value);
                using (new FunctionTimer(null))
                {
                }
                // For a saved row, the refresh flag is raised and the grid is reloaded from the
                // database through cb_Change, so it shows only what the database holds.
                InternalGlobals.NeedsRefresh = true;
                //Populate the grid again after deletion
                cb_Change();
                IsViewListChanged = true;
                cmd_Delete.Focus();
            }
        }

        /// <summary>
        /// Sets IsClosed before anything else so frm_ViewList_Closed leaves ViewId alone. Next it
        /// compares the active row's name with the row just above it, then takes ViewId from a
        /// saved active row and closes the form.
        /// </summary>
        private void cmd_Ok_Click(object eventSender, EventArgs eventArgs)
        {
            IsClosed = true;
            if ((DataTable1.ActiveCell != null))
                DataTable1.ActiveCell.Appearance.BackColor = Color.White;
            if (DataTable1.ActiveRow != null)
            {
                string selectedViewName = Convert.ToString(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[1].Value).Trim();
                // Only the directly preceding row is checked, case-sensitively after trimming. For
                // example, with the active row at index 2 and rows 1 and 2 both named "Sales", the
                // message is shown, row 1 is removed from the grid and the dialog stays open.
                if (DataTable1.Rows.Count > 1 && DataTable1.ActiveRow.Index != 0)
                {
                    string oldViewName = Convert.ToString(DataTable1.Rows[DataTable1.ActiveRow.Index - 1].Cells[1].Value).Trim();
                    if (selectedViewName == oldViewName)
                    {
                        //Error 258 - Can't add a view name that is already in use. Please select another view name.
                        ErrorHandler.DisplayMessageBox(MessageId.ViewNameAlreadyExists, MsgBoxStyle.Critical);
                        DataTable1.Rows[DataTable1.ActiveRow.Index - 1].Delete(false);
                        DataTable1.ActiveRow = DataTable1.Rows[DataTable1.ActiveRow.Index];
                        return;
                    }
                }
            }
            if (DataTable1.ActiveRow != null && Convert.ToString(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[0].Value).Trim().Length > 0)
            {
                // A grid-only row (UID "0") leaves ViewId at its previous value.
                if (Convert.ToString(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[0].Value) != "0")
                    ViewId = GaldalinConvert.ToInt32(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[0].Value);
            }
            Close();
        }

        /// <summary>
        /// Unlocks the Name column, activates the active row's Name cell and enters edit mode with
        /// all of its text selected, so typing replaces the name. Committing the edit raises
        /// DataTable1_AfterRowUpdate, which saves it. Both cmbCreateNew_Click and cmdCopy_Click
        /// reuse this method to open the edit.
        /// </summary>
        private void cmd_Rename_Click(object eventSender, EventArgs eventArgs)
        {
            DataTable1.Focus();
            if (DataTable1.ActiveRow != null)
            {
                int index = DataTable1.ActiveRow.Index;
                if (index >= 0)
                {
                    DataTable1.DisplayLayout.Bands[0].Columns[1].CellActivation = Activation.AllowEdit;
                    DataTable1.Rows[index].Cells[1].Activate();
                    DataTable1.PerformAction(UltraGridAction.EnterEditMode);
                    DataTable1.ActiveRow.Cells[1].SelectAll();
                }
                else
                    ErrorHandler.DisplayMessageBox(MessageId.NoViewSelected, MsgBoxStyle.Critical);
            }
        }

        /// <summary>
        /// Copies the active view under a name not yet used in the database. It inserts a new view
        /// list entry, adds it to the grid with flag "-1", and copies each column row of the source
        /// view with its ColumnID and Sequence. It then opens the active row for renaming.
        /// Exceptions are logged through GaldalinTrace and no message is shown.
        /// </summary>
        private void cmdCopy_Click(object eventSender, EventArgs eventArgs)
        {
            DbCommand objDBCommand = UpgradeHelpers.VB6.DB.AdoFactoryManager.GetFactory().CreateCommand();
            if (DataTable1.ActiveCell != null)
                DataTable1.ActiveCell.Appearance.BackColor = Color.White;

            try
            {
                if (DataTable1.ActiveRow != null)
                {
                    string selectedView = Convert.ToString(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[1].Text).Trim();
                    // A blank UID cell means no real view is selected, so nothing is copied.
                    if (Convert.ToString(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[0].Value).Trim().Length == 0)
                    {
                        ErrorHandler.DisplayMessageBox(MessageId.NoViewSelected, MsgBoxStyle.Critical);
                        return;
                    }
                    if (DataTable1.ActiveCell != null)
                        DataTable1.ActiveCell.Appearance.BackColor = Color.White;
                    int counter = 1;
                    UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rstemp = InternalGlobals.AccessDataLayer.GetConnDataSetCI("exec USP_TB_Bin_GetMaxFieldValue @i_sTableName='ViewList',@i_sFieldName='ViewIntID',@i_iTrialBalanceIntID= " + InternalGlobals.TrialBalanceIntId);
                    int newViewId = Convert.ToInt32(Convert.ToDouble(rstemp[0]) + 1);
                    string newViewName = Convert.ToString(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[1].Text).Trim();
                    var copyName = "Copy of " + newViewName;
                    var viewIdToBeCopied = GaldalinConvert.ToInt32(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[0].Value);
                    // Tries candidate names until GetViewListByName returns no row. For example,
                    // if "Copy of Budget" exists, the next try is "Copy 2 of Budget", then "Copy 3
                    // of Budget", because counter starts at 1 and is raised before each retry.
                    while (true)
                    {
                        // Checked on every pass because a growing counter lengthens the name. With
                        // "Copy of " being 8 characters, a 41-character source name passes (49)
                        // while a 42-character one is refused.
                        if (copyName.Length > 49)
                        {
                            ErrorHandler.DisplayMessageBox(MessageId.ViewNameTooLong, MsgBoxStyle.Critical);
                            return;
                        }
                        rstemp = InternalGlobals.AccessDataLayer.GetViewListByName(InternalGlobals.TrialBalanceIntId, GlobalFunctions.EscapeForSql(copyName));
                        if (rstemp.EOF)
                            break;
                        counter += 1;
                        copyName = string.Format("Copy {0} of {1}", counter, newViewName);
                    }
                    // The id returned by InsertViewList is the one put in the grid and used for
                    // the column copies.
                    newViewId = InternalGlobals.AccessDataLayer.InsertViewList(InternalGlobals.TrialBalanceIntId, GlobalFunctions.EscapeForSql(copyName), "F");
                    InternalGlobals.NeedsRefresh = true;
                    UltraGridRow row = DataTable1.DisplayLayout.Bands[0].AddNew();
                    row.Cells[0].Value = newViewId;
                    row.Cells[1].Value = copyName;
                    row.Cells[2].Value = "-1";
                    rstemp = InternalGlobals.AccessDataLayer.GetViewColumnByViewID(InternalGlobals.TrialBalanceIntId, viewIdToBeCopied);

                    // Each column row of the source view is inserted for the new view, keeping its
                    // ColumnID and Sequence.
                    while (!rstemp.EOF)
                    {
                        InternalGlobals.AccessDataLayer.InsertViewColumns(InternalGlobals.TrialBalanceIntId, newViewId, Convert.ToInt32(rstemp["ColumnID"]), Convert.ToInt32(rstemp["Sequence"]));
                        rstemp.MoveNext();
                    }
                    IsViewListChanged = true;
                    cmd_Rename_Click(this.cmd_Rename, new EventArgs());
                }
            }
            catch (Exception badKey)
            {
                GaldalinTrace.WriteException(badKey);
            }
        }

        //'''<summary> 
        //''' Set the active row in the grid.
        //'''</summary>
        //'''<param name="rowIndex">-1 to unselect</param>
        private void SetActiveRow(int rowIndex)
        {
            // A negative index does nothing here, and the current active row stays as it is.
            if (rowIndex >= 0)
            {
                this.DataTable1.ActiveRow = DataTable1.Rows[rowIndex];
                DataTable1.ActiveRow.Activate();
            }
        }

        //''' <summary>
        //''' Display the view setup when the form load
        //''' </summary>
        public void Form_Load()
        {
            // Captions are localized first and both flags are reset, then the grid is filled.
            // After that, IsCarbon switches off every editing button.
            LoadLocale();
            IsClosed = false;
            Icon = GlobalResources.MainIcon;
            IsViewListChanged = false;
            cb_Change();
            if (IsCarbon)
            {
                cmbCreateNew.Enabled = false;
                cmd_Rename.Enabled = false;
                cmdCopy.Enabled = false;
                cmd_Delete.Enabled = false;
            }
        }

        /// <summary>
        /// Handles closing without OK. In that case the active row's UID becomes ViewId when it is
        /// non-blank, so a grid-only row yields 0. A changed list raises
        /// InternalGlobals.NeedsRefresh in every case.
        /// </summary>
        private void frm_ViewList_Closed(object eventSender, EventArgs eventArgs)
        {
            if (!IsClosed)
            {
                if ((DataTable1.ActiveCell != null))
                    DataTable1.ActiveCell.Appearance.BackColor = Color.White;
                if (DataTable1.ActiveRow != null)
                {
                    if (Convert.ToString(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[0].Value).Trim().Length > 0)
                        ViewId = GaldalinConvert.ToInt32(DataTable1.Rows[DataTable1.ActiveRow.Index].Cells[0].Value);
                }
            }
            if (IsViewListChanged)
                InternalGlobals.NeedsRefresh = true;
        }

        /// <summary>
        /// Replaces the designer captions and tooltips with Localizer texts for _formId. If one
        /// call throws, the exception is logged, and captions set before it keep their localized
        /// text while the rest keep the designer text.
        /// </summary>
        private void LoadLocale()
        {
            try
            {
                Text = Localizer.GetFormText(_formId, 1920);
                frm_GPListName.Text = Localizer.GetFormText(_formId, 1925);
                cmd_Ok.Text = Localizer.GetFormText(_formId, 1930);
                cmbCreateNew.Text = Localizer.GetFormText(_formId, 1935);
                cmd_Rename.Text = Localizer.GetFormText(_formId, 1940);
                cmdCopy.Text = Localizer.GetFormText(_formId, 1945);
                cmd_Delete.Text = Localizer.GetFormText(_formId, 1950);
                //'Tool tip
                ToolTipMain.SetToolTip(cmd_Ok, Localizer.GetTooltipText(82));
                ToolTipMain.SetToolTip(cmbCreateNew, Localizer.GetTooltipText(42));
                ToolTipMain.SetToolTip(cmd_Rename, Localizer.GetTooltipText(43));
                ToolTipMain.SetToolTip(cmdCopy, Localizer.GetTooltipText(44));
                ToolTipMain.SetToolTip(cmd_Delete, Localizer.GetTooltipText(45));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void DataTable1_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            if (IsCarbon == false)
            {
                cmd_Rename_Click(sender, e);
            }
        }

        /// <summary>
        /// Commits the active row by calling DataTable1_AfterRowUpdate directly. That handler
        /// always activates the last row, so the clicked row is reactivated afterwards. For
        /// example, with 5 rows and row 2 clicked, row 4 becomes active and then row 2 again. If
        /// the commit removed rows and the old index lies past the end, it is not restored.
        /// </summary>
        private void DataTable1_Click(object sender, EventArgs e)
        {
            int currentRowIndex;
            if (DataTable1.ActiveRow != null)
            {
                currentRowIndex = DataTable1.ActiveRow.Index;
                DataTable1_AfterRowUpdate(this.DataTable1, new RowEventArgs(this.DataTable1.ActiveRow));
                int lastRowIndex = DataTable1.Rows.Count - 1;
                if (currentRowIndex != lastRowIndex && currentRowIndex <= lastRowIndex)
                    SetActiveRow(currentRowIndex);
            }
        }

        private void DataTable1_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // ScrollToLastItem lets the grid scroll until its last row is visible. One row and one
            // column scroll region stop the user from splitting the grid.
            e.Layout.Bands[0].Override.ActiveRowAppearance.BackColor = SystemColors.MenuHighlight;
            e.Layout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            this.DataTable1.DisplayLayout.MaxRowScrollRegions = 1;
            this.DataTable1.DisplayLayout.MaxColScrollRegions = 1;
        }

        /// <summary>
        /// The single place where grid edits are saved. A blank name either removes a grid-only row
        /// or restores the stored name of a saved row. A non-blank name is checked for duplicates,
        /// then inserted (UID "0") or renamed (any other UID). Whatever the outcome, the last row
        /// is activated at the end.
        /// </summary>
        private void DataTable1_AfterRowUpdate(object sender, RowEventArgs eventArgs)
        {
            int newViewId = 0;
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs = null;
            DbCommand objDBCommand = UpgradeHelpers.VB6.DB.AdoFactoryManager.GetFactory().CreateCommand();
            string strSQLViewName = Convert.ToString(DataTable1.Rows[eventArgs.Row.Index].Cells[1].Text).Trim();
            string query = string.Empty;
            if (strSQLViewName.Length == 0)
            {
                //Blank Data cannot be entered. Please enter a valid data. 
                if (Convert.ToString(DataTable1.Rows[eventArgs.Row.Index].Cells[0].Value).Trim() == "0")
                {
                    DataTable1.Rows[eventArgs.Row.Index].Delete(false);
                    ErrorHandler.DisplayMessageBox(MessageId.ZeroLengthNameNotAllowed, MsgBoxStyle.Critical);
                }
                else
                {
                    // Restores the name currently stored in the database for this UID, undoing the
                    // blank edit.
                    rs = InternalGlobals.AccessDataLayer.GetViewListByUID(InternalGlobals.TrialBalanceIntId, GaldalinConvert.ToInt32(DataTable1.Rows[eventArgs.Row.Index].Cells[0].Value));
                    DataTable1.Rows[eventArgs.Row.Index].Cells[1].Value = Convert.ToString(rs["Name"]);
                    ErrorHandler.DisplayMessageBox(MessageId.BlankDataNotAllowed, MsgBoxStyle.Critical);
                }
            }
            else
            {
                bool isHandled = false;
                // Counts views of this trial balance whose name equals the trimmed text in SQL. A
                // saved row committed unchanged matches itself, so the grid scan below decides
                // whether the name really clashes.
                if (DAL_CountViewListsByName(strSQLViewName) > 0) //this has changed with the new TT specs; duplicate view names are not allowed but the old user may still have the views with duplicate names
                {
                    //'Duplicate views are not allowed
                    if (Convert.ToString(DataTable1.Rows[eventArgs.Row.Index].Cells[0].Value).Trim() == "0")
                    {
                        // When the first row is active, a duplicate grid-only row is neither
                        // deleted nor saved; it is only marked handled.
                        if (DataTable1.ActiveRow.Index != DataTable1.Rows[0].Index)
                        {
                            DataTable1.Rows[eventArgs.Row.Index].Delete(false);
                            ErrorHandler.DisplayMessageBox(MessageId.ViewNameAlreadyExists, MsgBoxStyle.Critical);
                        }
                        isHandled = true;
                    }
                    else
                    {
                        // Scans the other grid rows for the same name, ignoring case. For example,
                        // if row 3 is committed unchanged as "Sales" and no other row reads
                        // "SALES", nothing matches and the row falls through to
                        // DAL_UpdateViewList, which rewrites the same name.
                        for (int i = 0; i <= DataTable1.Rows.Count - 1; i++)
                        {
                            if (i != eventArgs.Row.Index)
                            {
                                if (strSQLViewName.ToUpper() == Convert.ToString(DataTable1.Rows[i].Cells[1].Value).Trim().ToUpper())
                                {
                                    rs = InternalGlobals.AccessDataLayer.GetViewListByUID(InternalGlobals.TrialBalanceIntId, GaldalinConvert.ToInt32(DataTable1.Rows[eventArgs.Row.Index].Cells[0].Value));
                                    // Restores the stored name from the second field of the
                                    // GetViewListByUID recordset.
                                    DataTable1.Rows[eventArgs.Row.Index].Cells[1].Value = Convert.ToString(rs[1]);
                                    ErrorHandler.DisplayMessageBox(MessageId.DuplicateViewName, MsgBoxStyle.Critical);
                                    isHandled = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!isHandled)
                {
                    if (Convert.ToString(DataTable1.Rows[eventArgs.Row.Index].Cells[0].Value).Trim() == "0")
                    {
                        // The literal "<new>" is never inserted, and the row keeps UID "0".
                        if (Convert.ToString(DataTable1.Rows[eventArgs.Row.Index].Cells[1].Value).Trim() != "<new>")
                        {
                            query = "exec USP_TB_Bin_GetMaxFieldValue @i_sTableName='ViewList',@i_sFieldName='ViewIntID',@i_iTrialBalanceIntID= " + InternalGlobals.TrialBalanceIntId;
                            rs = InternalGlobals.AccessDataLayer.GetConnDataSetCI(query);
                            newViewId = Convert.ToInt32(Convert.ToDouble(rs[0]) + 1);
                            // Create a new ViewList 
                            newViewId = InternalGlobals.AccessDataLayer.InsertViewList(InternalGlobals.TrialBalanceIntId, strSQLViewName, "F");
                            IsViewListChanged = true;
                            DataTable1.Rows[eventArgs.Row.Index].Cells[0].Value = newViewId;
                        }
                    }
                    else
                    {
                        DAL_UpdateViewList(strSQLViewName, Convert.ToString(DataTable1.Rows[eventArgs.Row.Index].Cells[0].Value));
                        IsViewListChanged = true;
                    }
                }
            }
            // Leaves the last row active after every commit. DataTable1_Click and
            // DataTable1_KeyDown then move activation back to the row they started from.
            if (DataTable1.Rows.Count > 0)
                SetActiveRow(DataTable1.Rows.Count - 1);
            objDBCommand = null;
            rs = null;
        }

        //Checks if a viewlist with the same name already exists.  Returns the
        //count of the number of rows with the same group name.
        private static double DAL_CountViewListsByName(string name)
        {
            string strWhereClause = "SELECT     COUNT(*) AS Count FROM ViewList WHERE     TrialBalanceIntID = " + InternalGlobals.TrialBalanceIntId + " AND Name = '" + GlobalFunctions.EscapeForSql(name) + "'";
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs = InternalGlobals.AccessDataLayer.GetConnDataSetCI(strWhereClause);
            return Convert.ToDouble(rs[0]);
        }

        // ''' <summary>
        // ''' Given a view id, update the view name
        // ''' </summary>
        // ''' <param name="name"></param>
        // ''' <param name="viewIntId"></param>
        private void DAL_UpdateViewList(string name, string viewIntId)
        {
            int parsedViewIntId;
            if (!int.TryParse(viewIntId, out parsedViewIntId))
                return;
            string query = "EXEC USP_TB_Bin_ViewListUpd @i_iTrialBalanceIntID = " + InternalGlobals.TrialBalanceIntId + ", @i_iViewIntID = "
                                + parsedViewIntId + ", @i_sName = '" + GlobalFunctions.EscapeForSql(name) + "', @i_cName_ChgFlg = 'T'";
            InternalGlobals.AccessDataLayer.GetConnDataSetCI(query);
        }

        private void DataTable1_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppressing Left and Right keeps those keys from acting in the grid.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                e.SuppressKeyPress = true;

            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                int currentRowIndex;
                // With more than one row, Tab moves focus to the Close button. Otherwise Up, Down
                // and single-row Tab commit the active row and restore its index, as
                // DataTable1_Click does.
                if (DataTable1.Rows.Count > 1 && e.KeyCode == Keys.Tab)
                {
                    this.cmd_Ok.Focus();
                    e.SuppressKeyPress = true;
                }
                else if (DataTable1.ActiveRow != null)
                {
                    currentRowIndex = DataTable1.ActiveRow.Index;
                    DataTable1_AfterRowUpdate(this.DataTable1, new RowEventArgs(this.DataTable1.ActiveRow));
                    int lastRowIndex = DataTable1.Rows.Count - 1;
                    if (currentRowIndex != lastRowIndex && currentRowIndex <= lastRowIndex)
                        SetActiveRow(currentRowIndex);
                }
            }
        }

        /// <summary>
        /// Factory that returns a new, unloaded dialog, so Form_Load still has to be called.
        /// </summary>
        public static TbviewSetupView_OBSOLETE CreateInstance()
        {
            return new TbviewSetupView_OBSOLETE();
        }

        /// <summary>
        /// Form id passed with each text id to Localizer.GetFormText in LoadLocale.
        /// </summary>
        private const int _formId = 2600;
        public ToolTip ToolTipMain;
        public Button cmd_Rename;
        public Infragistics.Win.UltraWinGrid.UltraGrid DataTable1;
        public GroupBox frm_GPListName;
        public Button cmd_Delete;
        public Button cmdCopy;
        public Button cmbCreateNew;
        public OpenFileDialog CommonDialog1Open;
        public SaveFileDialog CommonDialog1Save;
        public FontDialog CommonDialog1Font;
        public ColorDialog CommonDialog1Color;
        public PrintDialog CommonDialog1Print;
        public Button cmd_Ok;
        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        private string[] visualControls = new string[]
        {
      "components","ToolTipMain", "cmd_Rename", "DataTable1", "frm_GPListName", "cmd_Delete", "cmdCopy", "cmbCreateNew", "cmd_Ok"
        };

        /// <summary>
        /// Builds the controls, positions them and wires the events. The grid's InitializeLayout,
        /// AfterRowUpdate, DoubleClickCell, Click and KeyDown handlers and the form's Closed
        /// handler are attached here, so they run only after this call. The Text values set here
        /// are the fallbacks that LoadLocale replaces.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ToolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this.cmd_Rename = new System.Windows.Forms.Button();
            this.cmd_Delete = new System.Windows.Forms.Button();
            this.cmdCopy = new System.Windows.Forms.Button();
            this.cmbCreateNew = new System.Windows.Forms.Button();
            this.cmd_Ok = new System.Windows.Forms.Button();
            this.frm_GPListName = new System.Windows.Forms.GroupBox();
            this.DataTable1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.CommonDialog1Open = new System.Windows.Forms.OpenFileDialog();
            this.CommonDialog1Save = new System.Windows.Forms.SaveFileDialog();
            this.CommonDialog1Font = new System.Windows.Forms.FontDialog();
            this.CommonDialog1Color = new System.Windows.Forms.ColorDialog();
            this.CommonDialog1Print = new System.Windows.Forms.PrintDialog();
            this.frm_GPListName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataTable1)).BeginInit();
            this.SuspendLayout();
            // 
            // cmd_Rename
            // 
            this.cmd_Rename.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Rename.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Rename.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Rename.Location = new System.Drawing.Point(355, 106);
            this.cmd_Rename.Name = "cmd_Rename";
            this.cmd_Rename.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Rename.Size = new System.Drawing.Size(85, 25);
            this.cmd_Rename.TabIndex = 2;
            this.cmd_Rename.Text = "&Rename";
            this.cmd_Rename.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTipMain.SetToolTip(this.cmd_Rename, "Rename a View");
            this.cmd_Rename.UseVisualStyleBackColor = false;
            this.cmd_Rename.Click += new System.EventHandler(this.cmd_Rename_Click);
            // 
            // cmd_Delete
            // 
            this.cmd_Delete.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Delete.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Delete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Delete.Location = new System.Drawing.Point(355, 160);
            this.cmd_Delete.Name = "cmd_Delete";
            this.cmd_Delete.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Delete.Size = new System.Drawing.Size(85, 25);
            this.cmd_Delete.TabIndex = 4;
            this.cmd_Delete.Text = "&Delete";
            this.cmd_Delete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTipMain.SetToolTip(this.cmd_Delete, "Delete View");
            this.cmd_Delete.UseVisualStyleBackColor = false;
            this.cmd_Delete.Click += new System.EventHandler(this.cmd_Delete_Click);
            // 
            // cmdCopy
            // 
            this.cmdCopy.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCopy.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCopy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCopy.Location = new System.Drawing.Point(355, 133);
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCopy.Size = new System.Drawing.Size(85, 25);
            this.cmdCopy.TabIndex = 3;
            this.cmdCopy.Text = "&Create Copy";
            this.cmdCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTipMain.SetToolTip(this.cmdCopy, "Create a Copy of a View");
            this.cmdCopy.UseVisualStyleBackColor = false;
            this.cmdCopy.Click += new System.EventHandler(this.cmdCopy_Click);
            // 
            // cmbCreateNew
            // 
            this.cmbCreateNew.BackColor = System.Drawing.SystemColors.Control;
            this.cmbCreateNew.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbCreateNew.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbCreateNew.Location = new System.Drawing.Point(355, 81);
            this.cmbCreateNew.Name = "cmbCreateNew";
            this.cmbCreateNew.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCreateNew.Size = new System.Drawing.Size(85, 23);
            this.cmbCreateNew.TabIndex = 1;
            this.cmbCreateNew.Text = "&New";
            this.cmbCreateNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTipMain.SetToolTip(this.cmbCreateNew, "Create New View");
            this.cmbCreateNew.UseVisualStyleBackColor = false;
            this.cmbCreateNew.Click += new System.EventHandler(this.cmbCreateNew_Click);
            // 
            // cmd_Ok
            // 
            this.cmd_Ok.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Ok.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Ok.Location = new System.Drawing.Point(355, 13);
            this.cmd_Ok.Name = "cmd_Ok";
            this.cmd_Ok.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Ok.Size = new System.Drawing.Size(86, 25);
            this.cmd_Ok.TabIndex = 0;
            this.cmd_Ok.Text = "Cl&ose";
            this.cmd_Ok.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTipMain.SetToolTip(this.cmd_Ok, "Close Window");
            this.cmd_Ok.UseVisualStyleBackColor = false;
            this.cmd_Ok.Click += new System.EventHandler(this.cmd_Ok_Click);
            // 
            // frm_GPListName
            // 
            this.frm_GPListName.BackColor = System.Drawing.SystemColors.Control;
            this.frm_GPListName.Controls.Add(this.DataTable1);
            this.frm_GPListName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.frm_GPListName.Location = new System.Drawing.Point(7, 5);
            this.frm_GPListName.Name = "frm_GPListName";
            this.frm_GPListName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.frm_GPListName.Size = new System.Drawing.Size(332, 232);
            this.frm_GPListName.TabIndex = 5;
            this.frm_GPListName.TabStop = false;
            this.frm_GPListName.Text = "View";
            // 
            // DataTable1
            // 
            this.DataTable1.DataMember = "ViewList";
            appearance1.BackColor = System.Drawing.Color.White;
            this.DataTable1.DisplayLayout.Appearance = appearance1;
            this.DataTable1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.DataTable1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.DataTable1.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.DataTable1.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.DataTable1.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
            this.DataTable1.Location = new System.Drawing.Point(6, 19);
            this.DataTable1.Name = "DataTable1";
            this.DataTable1.Size = new System.Drawing.Size(317, 207);
            this.DataTable1.TabIndex = 0;
            this.DataTable1.InitializeLayout += new InitializeLayoutEventHandler(this.DataTable1_InitializeLayout);
            this.DataTable1.AfterRowUpdate += new RowEventHandler(this.DataTable1_AfterRowUpdate);
            this.DataTable1.DoubleClickCell += new DoubleClickCellEventHandler(this.DataTable1_DoubleClickCell);
            this.DataTable1.Click += new System.EventHandler(this.DataTable1_Click);
            this.DataTable1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataTable1_KeyDown);
            // 
            // frm_ViewList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(451, 245);
            this.Controls.Add(this.cmd_Rename);
            this.Controls.Add(this.frm_GPListName);
            this.Controls.Add(this.cmd_Delete);
            this.Controls.Add(this.cmdCopy);
            this.Controls.Add(this.cmbCreateNew);
            this.Controls.Add(this.cmd_Ok);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Location = new System.Drawing.Point(353, 458);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_ViewList";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Trial Balance View Options";
            this.Closed += new System.EventHandler(this.frm_ViewList_Closed);
            this.frm_GPListName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataTable1)).EndInit();
            this.ResumeLayout(false);
        }
    }

}
