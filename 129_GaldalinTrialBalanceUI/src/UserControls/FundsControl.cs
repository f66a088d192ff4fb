/*
 * Lets a user maintain the funds of a trial balance: a left grid lists funds bound to the data
 * helper's fund table, and a right grid lists fund type/subtype pairs. RefreshControl takes the
 * data helper from the parent FundsSetupView, so it must run before RefreshDropDowns, ShowHideNew
 * and the button handlers, which all read it. New, Delete and Assign call CancelForUnsavedWork
 * before acting, so a half-entered new fund row can stop them. Assign writes the chosen type, or
 * type and subtype, for every selected fund through the data helper, then updates the bound rows
 * and accepts changes so the grid holds no pending edits. The grid's blank new-item row appears at
 * the top only when type/subtype rows exist and adding is enabled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary;
using System.Linq;
using App.Resources;

namespace Galdalin.TrialBalance.UI.UserControls
{
    public class FundsControl : UserControl
    {
        /// <summary>
        /// Shared source of every table and data call; null until RefreshControl reads it from the
        /// parent form.
        /// </summary>
        private Helpers.DataHelper _dataHelper;
        private System.ComponentModel.IContainer components = null;
        private FundGridControl _fundGrid;
        private FundTypeSubTypeGridControl _fundTypeSubTypeGrid;
        private System.Windows.Forms.Button _deleteButton;
        private System.Windows.Forms.Button _newButton;
        private System.Windows.Forms.Button _assignButton;

        public FundsControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so it replaces the designer name "_fundGrid" set
            // there.
            _fundGrid.Name = "Funds";
        }

        /// <summary>
        /// Buttons and grid editing switch together; the new-item row is shown only when enabled is
        /// true and the type/subtype table exists with at least one row, so an empty table hides it
        /// even in edit mode.
        /// </summary>
        public void EnableDisable(bool enabled)
        {
            _newButton.Enabled = enabled;
            _deleteButton.Enabled = enabled;
            _assignButton.Enabled = enabled;
            _fundGrid.GridView.OptionsBehavior.Editable = enabled;

            if (_dataHelper is object &&
                _dataHelper.FundTypeSubTypeTable is object &&
                _dataHelper.FundTypeSubTypeTable.Rows.Count > 0 &&
                enabled)
            {
                _fundGrid.GridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            }
            else
            {
                _fundGrid.GridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            }

        }

        /// <summary>
        /// Retrieve fresh data from the database.
        /// </summary>
        public void RefreshControl()
        {
            // ParentForm is the hosting form, so this works only once the control sits on a
            // FundsSetupView; the helper's tables are then bound directly to both grids.
            _dataHelper = (ParentForm as MVP.Views.FundsSetupView).DataHelper;
            _fundGrid.DataSource = _dataHelper.FundTable;
            _fundTypeSubTypeGrid.DataSource = _dataHelper.FundTypeSubTypeTable;

            // Same visibility rule as ShowHideNew, keyed on the New button's current enabled
            // state.
            if (_dataHelper is object &&
                _dataHelper.FundTypeSubTypeTable is object &&
                _dataHelper.FundTypeSubTypeTable.Rows.Count > 0 &&
                _newButton.Enabled)
            {
                _fundGrid.GridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            }
            else
            {
                _fundGrid.GridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            }
            // After rebinding, both grids start with nothing selected, so Assign and Delete wait
            // for a fresh pick.
            _fundGrid.GridView.ClearSelection();
            _fundTypeSubTypeGrid.GridView.ClearSelection();
        }

        public void RefreshDropDowns()
        {
            // Builds new editors for the type and subtype columns over the current tables' default
            // views, so rows added to those tables appear in the dropdowns; needs _dataHelper
            // already set.
            _fundGrid.GridView.Columns[Helpers.GridHelper.ColumnName.FundTypeIntID.ToString()].ColumnEdit = new FundTypeGridEditControl(_dataHelper.FundTypeTable.DefaultView);
            _fundGrid.GridView.Columns[Helpers.GridHelper.ColumnName.FundSubTypeIntID.ToString()].ColumnEdit = new FundSubTypeGridEditControl(_dataHelper.FundSubTypeTable.DefaultView);

        }

        /// <summary>
        /// Recomputes only the new-item row visibility, leaving buttons and editing untouched.
        /// </summary>
        public void ShowHideNew()
        {
            if (_dataHelper is object &&
                _dataHelper.FundTypeSubTypeTable is object &&
                _dataHelper.FundTypeSubTypeTable.Rows.Count > 0 &&
                _newButton.Enabled)
            {
                _fundGrid.GridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            }
            else
            {
                _fundGrid.GridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            }

        }

        # region "functions to update all funds of either type or subtype"
        private void AssignButton_Click(System.Object sender, System.EventArgs e)
        {
            int fundSubTypeIntID;
            int fundTypeIntID;
            // Goes on only when both grids have rows and each has at least one selected row; e.g.
            // two funds selected but no type/subtype row selected shows the SelectFundTypeSubType
            // message instead.
            if (!(_fundTypeSubTypeGrid.GridView.SelectedRowsCount == 0 || _fundGrid.GridView.SelectedRowsCount == 0 || _fundTypeSubTypeGrid.GridView.RowCount == 0) && _fundGrid.GridView.RowCount > 0)
            {
                var _DataRow = _fundTypeSubTypeGrid.SelectedRows[0];
                if (_DataRow is object)
                {
                    // If the user keeps an unfinished new row, the assignment stops before
                    // anything is written.
                    if (CancelForUnsavedWork())
                    {
                        return;
                    }

                    // Whether the selected row's cell at position 2 is DBNull picks the path: a
                    // value assigns both type and subtype, DBNull assigns the type alone, which
                    // also clears each fund's subtype.
                    using (var Wait = new CommonLibrary.CommonUI.ScopeWaitCursor(ParentForm))
                    {
                        // if we need to assign a fundsubtype to funds, send the subtype id
                        if (!(_DataRow[2] is System.DBNull))
                        {
                            // IDs are parsed from the cells' text, so a non-numeric value throws
                            // FormatException.
                            fundSubTypeIntID = int.Parse(_DataRow[Helpers.GridHelper.ColumnName.FundSubTypeIntID.ToString()].ToString());
                            // get the type id now
                            fundTypeIntID = int.Parse(_DataRow[Helpers.GridHelper.ColumnName.FundTypeIntID.ToString()].ToString());
                            UpdateFundsForSubType(fundSubTypeIntID, fundTypeIntID);
                        }
                        else
                        {
                            int fundTypeIntID1 = int.Parse(_DataRow[Helpers.GridHelper.ColumnName.FundTypeIntID.ToString()].ToString());
                            UpdateFundsForType(fundTypeIntID1);
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Localizer.GetMessage(MessageId.SelectFundTypeSubType), Localizer.GetMessage(MessageId.TrialBalance), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Localizer.GetMessage(MessageId.SelectFundTypeSubType), Localizer.GetMessage(MessageId.TrialBalance), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #endregion

        # region "New fund processing..."

        private void NewButton_Click(System.Object sender, System.EventArgs e)
        {

            if (_dataHelper.TrialBalanceIntId == 0L)
            {
                // view is in the middle of getting set up, and it's probably not safe to add yet
                return;
            }
            else
            {
                if (CancelForUnsavedWork())
                {
                    return;
                }

                // With no fund types the user is told to add one first; otherwise the new-item row
                // is focused at the FundCharID column and selected alone, so typing starts a new
                // fund there.
                if (_dataHelper.FundTypeTable.Rows.Count > 0)
                {
                    // focus grid and new row
                    _fundGrid.GridView.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
                    _fundGrid.GridView.FocusedColumn = _fundGrid.GridView.Columns[Helpers.GridHelper.ColumnName.FundCharID.ToString()];
                    _fundGrid.GridView.ClearSelection();
                    _fundGrid.GridView.SelectRow(DevExpress.XtraGrid.GridControl.NewItemRowHandle);
                    _fundGrid.Focus();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Localizer.GetMessage(MessageId.AddFundTypeFirst), Localizer.GetMessage(MessageId.TrialBalance), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        #endregion

        #region "Delete fund processing..."

        private void DeleteButton_Click(System.Object sender, System.EventArgs e)
        {
            // if busy, cancel
            if (_dataHelper.TrialBalanceIntId == 0L || CancelForUnsavedWork() || _fundGrid.SelectedRows.Length == 0)
            {
                return;
            }

            // confirm the deletion
            DialogResult answer = System.Windows.Forms.MessageBox.Show(Localizer.GetMessage(MessageId.QDeleteFundsSelected), Localizer.GetMessage(MessageId.TrialBalance), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            // Button2 is the default, so pressing Enter answers No and nothing is deleted.
            if (answer == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

            var accountTable = _dataHelper.AccountTable;
            foreach (var _DataRow in _fundGrid.SelectedRows)
            {
                // A result of 1 counts as success: every account row whose FundIntID matches, e.g.
                // filter "FundIntID=7", gets DBNull there before the fund row is marked deleted;
                // otherwise the row stays and the loop continues.
                if (_dataHelper.Delete(_DataRow, "Funds") == 1)
                {
                    accountTable.Select("FundIntID=" + _DataRow["FundIntID"]?.ToString()).ToList().ForEach(a => a["FundIntID"] = DBNull.Value);
                    _DataRow.Delete();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Could not delete");
                }
            }

            // Display new row
            _fundGrid.GridView.BeginSort();
            // AcceptChanges turns the marked deletions into removals; BeginSort/EndSort around it
            // defers the grid's re-sort until all are gone.
            _dataHelper.FundTable.AcceptChanges();
            _fundGrid.GridView.EndSort();
        }

        #endregion

        #region "Update Funds For the Type..."
        /// <summary>
        /// Exits without change when no trial balance is loaded or no fund row is focused.
        /// </summary>
        public void UpdateFundsForType(int fundTypeId)
        {
            // since we're updating the funds for the type, there is guaranteed to be a fund selected
            if (_dataHelper.TrialBalanceIntId == 0L || _fundGrid.FocusedRow == null)
            {
                return;
            }

            // Per fund: persist through the data helper, write the new type into the bound row,
            // then set the subtype cell to null through the row handle found from the row's index
            // in the data source, so the fund keeps no subtype.
            foreach (var _DataRow in _fundGrid.SelectedRows)
            {
                // The cast needs FundIntID to hold a boxed int; a DBNull cell throws
                // InvalidCastException.
                var fundIntId = (int)_DataRow[Helpers.GridHelper.ColumnName.FundIntID.ToString()];

                // Send these update proc calls in the DataAccess layer
                _dataHelper.UpdateFundsForType(_dataHelper.TrialBalanceIntId, fundIntId, fundTypeId);
                // Force update to the grid, this is not necessary for ID's, but is for storing latest state
                _DataRow[Helpers.GridHelper.ColumnName.FundTypeIntID.ToString()] = fundTypeId;
                // Get the row handle to pass
                int rowhandle = _fundGrid.GridView.GetRowHandle(_fundGrid.DataSource.Rows.IndexOf(_DataRow));
                // Clear out the subtype
                _fundGrid.GridView.SetRowCellValue(rowhandle, _fundGrid.GridView.Columns[Helpers.GridHelper.ColumnName.FundSubTypeIntID.ToString()], null);
            }

            // Don't need to reload entire dataset, just need to accet changes
            _dataHelper.FundTable.AcceptChanges();
        }

        #endregion

        #region "updatefundsforsubtype..."
        /// <summary>
        /// Same flow as UpdateFundsForType, but writes both IDs into each selected row and keeps
        /// the subtype rather than clearing it.
        /// </summary>
        public void UpdateFundsForSubType(int fundSubTypeId, int fundTypeId)
        {
            // since we're updating the funds for the subtype, there is guaranteed to be a fund selected
            if (_dataHelper.TrialBalanceIntId == 0L || _fundGrid.FocusedRow == null)
            {
                return;
            }

            foreach (var _DataRow in _fundGrid.SelectedRows)
            {
                var fundIntId = (int)_DataRow[Helpers.GridHelper.ColumnName.FundIntID.ToString()];

                // Send these update proc calls in the DataAccess layer
                _dataHelper.UpdateFundsForSubType(_dataHelper.TrialBalanceIntId, fundIntId, fundSubTypeId, fundTypeId);
                // Force update to the grid, this is not necessary for ID's, but is for storing latest state
                _DataRow[Helpers.GridHelper.ColumnName.FundTypeIntID.ToString()] = fundTypeId;
                _DataRow[Helpers.GridHelper.ColumnName.FundSubTypeIntID.ToString()] = fundSubTypeId;
            }

            // Don't need to reload entire dataset, just need to accet changes
            _dataHelper.FundTable.AcceptChanges();
        }

        #endregion

        #region "CanceForUnsavedWork Method..."

        /// <summary>
        /// Returns true when the caller should abort because the user chose to keep pending new-row
        /// input; false means any pending edit was discarded.
        /// </summary>
        public bool CancelForUnsavedWork()
        {
            bool cancel = false;
            bool isNewRow = false;

            // hide any existing tool tips
            DevExpress.Utils.ToolTipController.DefaultController.HideHint();

            // TestValidation stays on only while validation and cell reads run, and the finally
            // resets it; any exception here leads to the same discard question.
            try
            {
                _fundGrid.TestValidation = true;
                _fundGrid.ValidateChildren();
                if (_fundGrid.GridView.IsNewItemRow(_fundGrid.GridView.FocusedRowHandle))
                {
                    {
                        isNewRow = true;

                        // if new row is not empty, ask the user if they want to discard the entry
                        // get any existing values from the grid for the new row in progress
                        DevExpress.XtraGrid.Columns.GridColumn index = _fundGrid.GridView.Columns[Helpers.GridHelper.ColumnName.FundCharID.ToString()];
                        DevExpress.XtraGrid.Columns.GridColumn description = _fundGrid.GridView.Columns[Helpers.GridHelper.ColumnName.Description.ToString()];
                        DevExpress.XtraGrid.Columns.GridColumn type = _fundGrid.GridView.Columns[Helpers.GridHelper.ColumnName.FundTypeIntID.ToString()];

                        string sIndex = _fundGrid.GridView.GetRowCellValue(_fundGrid.GridView.FocusedRowHandle, index) as string;
                        string sDescription = _fundGrid.GridView.GetRowCellValue(_fundGrid.GridView.FocusedRowHandle, description) as string;
                        var tmp = _fundGrid.GridView.GetRowCellValue(_fundGrid.GridView.FocusedRowHandle, type);
                        // DBNull and null both become null so an unset type counts as blank.
                        string sType = tmp is object && !(tmp == DBNull.Value) ? tmp.ToString() : null;

                        // if everything is empty... go ahead
                        if ((string.IsNullOrWhiteSpace(sIndex) || string.IsNullOrWhiteSpace(sDescription) || string.IsNullOrWhiteSpace(sType)) && (!(string.IsNullOrWhiteSpace(sIndex) && string.IsNullOrWhiteSpace(sDescription)) || !string.IsNullOrWhiteSpace(sType)))
                        {
                            // The question appears only for a partly filled row: some but not all
                            // of index, description and type are blank; e.g. index "100" with
                            // blank description asks, while three blanks or three values do not.
                            // Answering No keeps the row.
                            cancel = CommonLibrary.AppMessageBox.ShowYesNo(Localizer.GetMessage(MessageId.QDiscardItem), Localizer.GetMessage(MessageId.TrialBalance), MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No;
                        }
                    }
                }
            }
            catch (Exception)
            {
                cancel = CommonLibrary.AppMessageBox.ShowYesNo(Localizer.GetMessage(MessageId.QDiscardItem), Localizer.GetMessage(MessageId.TrialBalance), MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No;
            }
            finally
            {
                _fundGrid.TestValidation = false;
            }

            // Kept: focus returns to the grid to finish the row. Otherwise the open editor closes,
            // CancelUpdateCurrentRow drops the focused row's edits, and a new row being entered is
            // refocused.
            if (cancel)
            {
                _fundGrid.Focus();
            }
            else
            {
                // hide any editors
                if (_fundGrid.GridView.IsEditing)
                    _fundGrid.GridView.HideEditor();

                // get rid of any changes made
                _fundGrid.GridView.CancelUpdateCurrentRow();

                // display the new row for proper sorting
                if (isNewRow)
                    _fundGrid.GridView.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
            }
            return cancel;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a roughly 60/40 two-column table: left holds New, Delete and the fund grid,
        /// right the label and type/subtype grid; instructions sit above, the warning and Assign
        /// below, and each button is wired to its handler.
        /// </summary>
        private void InitializeComponent()
        {
            _deleteButton = new System.Windows.Forms.Button();
            _newButton = new System.Windows.Forms.Button();
            _assignButton = new System.Windows.Forms.Button();
            _fundGrid = new FundGridControl();
            _fundTypeSubTypeGrid = new FundTypeSubTypeGridControl();
            System.Windows.Forms.TableLayoutPanel gridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Panel gridTableLayoutPanelLeft = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel gridTableLayoutPanelRight = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label assignFundsToLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label warningTextLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label warningLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label instructionsLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panelFunds = new System.Windows.Forms.Panel();
            gridTableLayoutPanel.SuspendLayout();
            gridTableLayoutPanelLeft.SuspendLayout();
            gridTableLayoutPanelRight.SuspendLayout();
            panelFunds.SuspendLayout();
            this.SuspendLayout();
            //
            // _gridTableLayoutPanel
            //
            gridTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gridTableLayoutPanel.ColumnCount = 2;
            gridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60.42111F));
            gridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 39.57888F));
            gridTableLayoutPanel.Controls.Add(gridTableLayoutPanelLeft, 0, 0);
            gridTableLayoutPanel.Controls.Add(gridTableLayoutPanelRight, 1, 0);
            gridTableLayoutPanel.Location = new System.Drawing.Point(8, 24);
            gridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            gridTableLayoutPanel.Name = "_gridTableLayoutPanel";
            gridTableLayoutPanel.RowCount = 1;
            gridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            gridTableLayoutPanel.Size = new System.Drawing.Size(718, 358);
            gridTableLayoutPanel.TabIndex = 7;
            //
            // _gridTableLayoutPanel_Left
            //
            gridTableLayoutPanelLeft.Controls.Add(_deleteButton);
            gridTableLayoutPanelLeft.Controls.Add(_newButton);
            gridTableLayoutPanelLeft.Controls.Add(_fundGrid);
            gridTableLayoutPanelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            gridTableLayoutPanelLeft.Location = new System.Drawing.Point(0, 0);
            gridTableLayoutPanelLeft.Margin = new System.Windows.Forms.Padding(0);
            gridTableLayoutPanelLeft.Name = "_gridTableLayoutPanel_Left";
            gridTableLayoutPanelLeft.Size = new System.Drawing.Size(433, 358);
            gridTableLayoutPanelLeft.TabIndex = 0;
            //
            // _deleteButton
            //
            _deleteButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _deleteButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveBorder;
            _deleteButton.FlatAppearance.BorderSize = 0;
            _deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _deleteButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _deleteButton.Image = App.Resources.Resources.delete_red_16;
            _deleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _deleteButton.Location = new System.Drawing.Point(348, 3);
            _deleteButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            _deleteButton.Name = "_deleteButton";
            _deleteButton.Size = new System.Drawing.Size(80, 23);
            _deleteButton.TabIndex = 1;
            _deleteButton.Text = "&Delete";
            _deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _deleteButton.UseVisualStyleBackColor = true;
            _deleteButton.Click += new System.EventHandler(DeleteButton_Click);
            //
            // _newButton
            //
            _newButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _newButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveBorder;
            _newButton.FlatAppearance.BorderSize = 0;
            _newButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _newButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _newButton.Image = App.Resources.Resources.new_16;
            _newButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _newButton.Location = new System.Drawing.Point(270, 3);
            _newButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            _newButton.Name = "_newButton";
            _newButton.Size = new System.Drawing.Size(72, 23);
            _newButton.TabIndex = 0;
            _newButton.Text = "&New";
            _newButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _newButton.UseVisualStyleBackColor = true;
            _newButton.Click += new System.EventHandler(NewButton_Click);
            //
            // _gridTableLayoutPanel_Right
            //
            gridTableLayoutPanelRight.Controls.Add(assignFundsToLabel);
            gridTableLayoutPanelRight.Controls.Add(_fundTypeSubTypeGrid);
            gridTableLayoutPanelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            gridTableLayoutPanelRight.Location = new System.Drawing.Point(433, 0);
            gridTableLayoutPanelRight.Margin = new System.Windows.Forms.Padding(0);
            gridTableLayoutPanelRight.Name = "_gridTableLayoutPanel_Right";
            gridTableLayoutPanelRight.Size = new System.Drawing.Size(285, 358);
            gridTableLayoutPanelRight.TabIndex = 1;
            //
            // _assignFundsToLabel
            //
            assignFundsToLabel.AutoSize = true;
            assignFundsToLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            assignFundsToLabel.Location = new System.Drawing.Point(0, 6);
            assignFundsToLabel.Margin = new System.Windows.Forms.Padding(0, 1, 3, 0);
            assignFundsToLabel.Name = "_assignFundsToLabel";
            assignFundsToLabel.Size = new System.Drawing.Size(92, 15);
            assignFundsToLabel.TabIndex = 0;
            assignFundsToLabel.Text = "Assign funds to:";
            assignFundsToLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // _warningTextLabel
            //
            warningTextLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            warningTextLabel.AutoSize = true;
            warningTextLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            warningTextLabel.Location = new System.Drawing.Point(59, 383);
            warningTextLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            warningTextLabel.Name = "_warningTextLabel";
            warningTextLabel.Size = new System.Drawing.Size(440, 15);
            warningTextLabel.TabIndex = 2;
            warningTextLabel.Text = "If you edit the Index or Description, any associated TB Links will no longer be valid.";
            //
            // _warningLabel
            //
            warningLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            warningLabel.AutoSize = true;
            warningLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            warningLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            warningLabel.Location = new System.Drawing.Point(2, 383);
            warningLabel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            warningLabel.Name = "_warningLabel";
            warningLabel.Size = new System.Drawing.Size(57, 15);
            warningLabel.TabIndex = 1;
            warningLabel.Text = "Warning:";
            //
            // _instructionsLabel
            //
            instructionsLabel.AutoSize = true;
            instructionsLabel.Location = new System.Drawing.Point(3, 3);
            instructionsLabel.Margin = new System.Windows.Forms.Padding(3);
            instructionsLabel.Name = "_instructionsLabel";
            instructionsLabel.Size = new System.Drawing.Size(696, 15);
            instructionsLabel.TabIndex = 0;
            instructionsLabel.Text = "To assign funds to a type and subtype, select the fund(s) in the left grid, and then choose one row in the right grid and click Assign.";
            //
            // _panelFunds
            //
            panelFunds.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panelFunds.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            panelFunds.Controls.Add(instructionsLabel);
            panelFunds.Controls.Add(gridTableLayoutPanel);
            panelFunds.Location = new System.Drawing.Point(0, 0);
            panelFunds.Name = "_panelFunds";
            panelFunds.Size = new System.Drawing.Size(729, 383);
            panelFunds.TabIndex = 0;
            //
            // _assignButton
            //
            _assignButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _assignButton.Location = new System.Drawing.Point(651, 384);
            _assignButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            _assignButton.Name = "_assignButton";
            _assignButton.Size = new System.Drawing.Size(75, 24);
            _assignButton.TabIndex = 4;
            _assignButton.Text = "&Assign";
            _assignButton.UseVisualStyleBackColor = true;
            _assignButton.Click += new System.EventHandler(AssignButton_Click);
            //
            // _fundGrid
            //
            _fundGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _fundGrid.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            _fundGrid.DataSource = null;
            _fundGrid.Location = new System.Drawing.Point(3, 28);
            _fundGrid.Margin = new System.Windows.Forms.Padding(3, 1, 5, 3);
            _fundGrid.Name = "_fundGrid";
            _fundGrid.Size = new System.Drawing.Size(425, 327);
            _fundGrid.TabIndex = 2;
            //
            // _fundTypeSubTypeGrid
            //
            _fundTypeSubTypeGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _fundTypeSubTypeGrid.DataSource = null;
            _fundTypeSubTypeGrid.Location = new System.Drawing.Point(3, 28);
            _fundTypeSubTypeGrid.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            _fundTypeSubTypeGrid.Name = "_fundTypeSubTypeGrid";
            _fundTypeSubTypeGrid.Size = new System.Drawing.Size(279, 327);
            _fundTypeSubTypeGrid.TabIndex = 1;
            //
            // FundsControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(panelFunds);
            this.Controls.Add(warningLabel);
            this.Controls.Add(warningTextLabel);
            this.Controls.Add(_assignButton);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FundsControl";
            this.Size = new System.Drawing.Size(729, 411);
            gridTableLayoutPanel.ResumeLayout(false);
            gridTableLayoutPanelLeft.ResumeLayout(false);
            gridTableLayoutPanelRight.ResumeLayout(false);
            gridTableLayoutPanelRight.PerformLayout();
            panelFunds.ResumeLayout(false);
            panelFunds.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
