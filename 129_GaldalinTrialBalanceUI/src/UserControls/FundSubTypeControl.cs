/*
 * A WinForms user control for listing, adding, deleting and reordering fund subtypes in a grid
 * bound to the fund subtype table of a DataHelper taken from the parent FundsSetupView.
 * RefreshControl must run first, because it sets _dataHelper, and most members then use it without
 * a null check. Each of the four button handlers returns early while TrialBalanceIntId is zero.
 * Past its row checks, each calls CancelForUnsavedWork to resolve a pending grid edit before
 * acting. Deletes and reorders persist through DataHelper and then call AcceptChanges on the table
 * between BeginSort and EndSort.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.UserControls
{
    public class FundSubTypeControl : UserControl
    {
        /// <summary>
        /// Passed with a text id to Localizer.GetFormText to look up this control's localized label
        /// text.
        /// </summary>
        private const int FormId = 6700;

        /// <summary>
        /// Stays null until RefreshControl copies the parent form's DataHelper, so calls made
        /// before that which dereference it will throw.
        /// </summary>
        DataHelper _dataHelper;

        public FundSubTypeControl()
        {
            InitializeComponent();
            _fundSubTypeGrid.Name = "Fund Subtype";
            // Runs after InitializeComponent because the label must already exist; it replaces the
            // designer's default description text.
            LoadLocale();
        }

        private void LoadLocale()
        {
            _descriptionLabel.Text = Localizer.GetFormText(FormId, 4031);
        }

        /// <summary>
        /// The new-item row is shown only when enabling and the fund type table has at least one
        /// row; enabled with zero fund types, or before RefreshControl, gives
        /// NewItemRowPosition.None.
        /// </summary>
        public void EnableDisable(bool enabled)
        {
            _newButton.Enabled = enabled;
            _deleteButton.Enabled = enabled;
            _moveUpButton.Enabled = enabled;
            _moveDownButton.Enabled = enabled;
            _fundSubTypeGrid.GridView.OptionsBehavior.Editable = enabled;
            if (_dataHelper != null && _dataHelper.FundTypeTable != null
                && _dataHelper.FundTypeTable.Rows.Count > 0 && enabled)
            {
                _fundSubTypeGrid.GridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            }
            else
            {
                _fundSubTypeGrid.GridView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
            }
        }

        public void RefreshControl()
        {
            // Requires the control to be hosted on a FundsSetupView: the as-cast gives null for
            // any other parent form, and reading DataHelper then throws.
            _dataHelper = (this.ParentForm as FundsSetupView).DataHelper;
            _fundSubTypeGrid.DataSource = _dataHelper.FundSubTypeTable;
        }

        public void RefreshDropDowns()
        {
            // Builds a fresh editor on every call, bound to the fund type table's DefaultView, for
            // the FundTypeIntID column; needs RefreshControl to have run.
            _fundSubTypeGrid.GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].ColumnEdit =
                new FundTypeGridEditControl(_dataHelper.FundTypeTable.DefaultView);
        }

        /// <summary>
        /// Applies the same new-item-row rule as EnableDisable but reads the enabled state from the
        /// New button instead of taking a flag.
        /// </summary>
        public void ShowHideNew()
        {
            if (_dataHelper != null && _dataHelper.FundTypeTable != null
                && _dataHelper.FundTypeTable.Rows.Count > 0 && _newButton.Enabled)
            {
                _fundSubTypeGrid.GridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            }
            else
            {
                _fundSubTypeGrid.GridView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
            }
        }

        private void NewButton_Click(object sender, EventArgs e)
        {
            // The handler stops here when the user chose to keep editing a partly filled new row.
            if (_dataHelper.TrialBalanceIntId == 0 || CancelForUnsavedWork())
            {
                return;
            }

            // A subtype needs a fund type to belong to, so with no fund types an error box is
            // shown instead of opening the new-item row.
            if (_dataHelper.FundTypeTable.Rows.Count > 0)
            {
                // Focuses the new-item row on the FundSubTypeIndex column; ClearSelection before
                // SelectRow leaves only that row selected.
                _fundSubTypeGrid.GridView.FocusedRowHandle = GridControl.NewItemRowHandle;
                _fundSubTypeGrid.GridView.FocusedColumn = _fundSubTypeGrid.GridView.Columns[GridHelper.ColumnName.FundSubTypeIndex.ToString()];
                _fundSubTypeGrid.GridView.ClearSelection();
                _fundSubTypeGrid.GridView.SelectRow(GridControl.NewItemRowHandle);
                _fundSubTypeGrid.Focus();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(
                    Localizer.GetMessage(MessageId.NeedToSetupRecordsOnFundTreeMessage),
                    Localizer.GetMessage(MessageId.InformationTitle),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (_dataHelper.TrialBalanceIntId == 0 || CancelForUnsavedWork() || _fundSubTypeGrid.FocusedRow == null)
            {
                return;
            }

            var selectedRow = _fundSubTypeGrid.FocusedRow;
            var fundSubTypeIntId = selectedRow.Field<int>(GridHelper.ColumnName.FundSubTypeIntID.ToString());

            // Builds a row filter such as "FundSubTypeIntID=12" against the fund table; if any
            // fund still uses the subtype, a warning is shown instead.
            if (!_dataHelper.DoesValueExist(_dataHelper.FundTable, "FundSubTypeIntID=" + fundSubTypeIntId))
            {
                if (System.Windows.Forms.MessageBox.Show(Localizer.GetMessage(MessageId.DeleteCurrentRecordMessage),
                    Localizer.GetMessage(MessageId.InformationTitle),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                        // The row is removed locally only when Delete returns 1; any other result
                        // leaves it in the grid.
                        if (_dataHelper.Delete(selectedRow, "Fund Subtype") == 1)
                        {
                            selectedRow.Delete();
                        }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Localizer.GetMessage(MessageId.FundSubTypeInUseMessage),
                    Localizer.GetMessage(MessageId.InformationTitle),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2);
            }
            
            // Runs on every path past the guard, including a refused or in-use delete.
            // AcceptChanges turns a row marked Deleted into a removal from the table and commits
            // any other pending changes; the grid re-sorts once, at EndSort.
            _fundSubTypeGrid.GridView.BeginSort();
            _dataHelper.FundSubTypeTable.AcceptChanges();
            _fundSubTypeGrid.GridView.EndSort();
        }

        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            if (_dataHelper.TrialBalanceIntId == 0 || _fundSubTypeGrid.FocusedRow == null || _fundSubTypeGrid.GridView.IsNewItemRow(_fundSubTypeGrid.GridView.FocusedRowHandle) 
                || CancelForUnsavedWork())
            { 
                return;
            }

            // An empty index value, DBNull included since its ToString is empty, skips the swap
            // below.
            var sequence = _fundSubTypeGrid.FocusedRow[GridHelper.ColumnName.FundSubTypeIndex.ToString()];

            // Handles follow the grid's display order, so handle 0 has no row above; from handle 3
            // the swap is with handle 2.
            if (_fundSubTypeGrid.GridView.FocusedRowHandle > 0 && !String.IsNullOrEmpty(sequence.ToString()))
            {
                var currentRow = _fundSubTypeGrid.FocusedRow;
                var upRow = _fundSubTypeGrid.GridView.GetDataRow(_fundSubTypeGrid.GridView.FocusedRowHandle - 1);
                _fundSubTypeGrid.GridView.BeginSort();
                // SwapDataSequences runs on both rows, and each row is saved separately before the
                // table's changes are accepted.
                _dataHelper.SwapDataSequences(currentRow, upRow);
                _dataHelper.Update(currentRow, "Fund Subtype");
                _dataHelper.Update(upRow, "Fund Subtype");
                _dataHelper.FundSubTypeTable.AcceptChanges();
                _fundSubTypeGrid.GridView.EndSort();
            }
            // Runs even when no swap happened, scrolling the focused row into view.
            _fundSubTypeGrid.GridView.MakeRowVisible(_fundSubTypeGrid.GridView.FocusedRowHandle, false);
        }

        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            if (_dataHelper.TrialBalanceIntId == 0 || _fundSubTypeGrid.FocusedRow == null || _fundSubTypeGrid.GridView.IsNewItemRow(_fundSubTypeGrid.GridView.FocusedRowHandle) 
                || CancelForUnsavedWork())
            {
                return;
            }

            var sequence = _fundSubTypeGrid.FocusedRow[GridHelper.ColumnName.FundSubTypeIndex.ToString()];

            // The last data row has handle DataRowCount - 1; with 5 rows, handle 4 cannot move
            // down.
            if (_fundSubTypeGrid.GridView.FocusedRowHandle < _fundSubTypeGrid.GridView.DataRowCount - 1
                && !String.IsNullOrEmpty(sequence.ToString()))
            {
                var currentRow = _fundSubTypeGrid.FocusedRow;
                var downRow = _fundSubTypeGrid.GridView.GetDataRow(_fundSubTypeGrid.GridView.FocusedRowHandle + 1);
                _fundSubTypeGrid.GridView.BeginSort();
                _dataHelper.SwapDataSequences(currentRow, downRow);
                _dataHelper.Update(currentRow, "Fund Subtype");
                _dataHelper.Update(downRow, "Fund Subtype");
                _dataHelper.FundSubTypeTable.AcceptChanges();
                _fundSubTypeGrid.GridView.EndSort();
            }
            _fundSubTypeGrid.GridView.MakeRowVisible(_fundSubTypeGrid.GridView.FocusedRowHandle, false);
        }

        /// <summary>
        /// Returns true when the caller should stop because the user wants to keep a partly filled
        /// new row. Otherwise it cancels pending edits on the focused row, without asking, and
        /// returns false.
        /// </summary>
        public bool CancelForUnsavedWork()
        {
            var cancelForNoChanges = false;
            var isNewRow = false;

            ToolTipController.DefaultController.HideHint();

            try
            {
                // TestValidation is on only for this validation pass; the finally block turns it
                // off even if an exception is thrown.
                _fundSubTypeGrid.TestValidation = true;
                _fundSubTypeGrid.ValidateChildren();
                // Only the new-item row is checked for completeness; an edited existing row never
                // prompts here.
                if (_fundSubTypeGrid.GridView.IsNewItemRow(_fundSubTypeGrid.GridView.FocusedRowHandle))
                {
                    isNewRow = true;

                    var indexIndex = _fundSubTypeGrid.GridView.Columns[GridHelper.ColumnName.FundSubTypeIndex.ToString()];
                    var descriptionIndex = _fundSubTypeGrid.GridView.Columns[GridHelper.ColumnName.Description.ToString()];
                    var fundTypeIntIdIndex = _fundSubTypeGrid.GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()];

                    var fundSubTypeIndex = _fundSubTypeGrid.GridView.GetRowCellValue(_fundSubTypeGrid.GridView.FocusedRowHandle, indexIndex) as string;
                    var fundSubTypeDescription = _fundSubTypeGrid.GridView.GetRowCellValue(_fundSubTypeGrid.GridView.FocusedRowHandle, descriptionIndex) as string;
                    var cellValue = _fundSubTypeGrid.GridView.GetRowCellValue(_fundSubTypeGrid.GridView.FocusedRowHandle, fundTypeIntIdIndex);
                    // DBNull and null both become null, so the blank checks below treat a missing
                    // fund type as empty.
                    var fundTypeIntId = cellValue != DBNull.Value ? cellValue?.ToString() : null;

                    /* If the new row is only partly filled, then ask user about their decision to lose data */
                    if ((String.IsNullOrWhiteSpace(fundSubTypeIndex) || String.IsNullOrWhiteSpace(fundSubTypeDescription) || String.IsNullOrWhiteSpace(fundTypeIntId)) &&
                        (!(String.IsNullOrWhiteSpace(fundSubTypeIndex) && String.IsNullOrWhiteSpace(fundSubTypeDescription)) || !String.IsNullOrWhiteSpace(fundTypeIntId)))
                    {
                        // The prompt appears when some but not all of the three fields are blank:
                        // Index "10" with the other two blank prompts, while all three blank does
                        // not. Answering No makes the method return true; Yes lets the edit be
                        // discarded below.
                        cancelForNoChanges = (AppMessageBox.ShowYesNo(
                                                  Localizer.GetMessage(MessageId.RequiredFundSubTypeDataMessage),
                                                  Localizer.GetMessage(MessageId.InformationTitle),
                                                  MessageBoxIcon.Warning,
                                                  MessageBoxDefaultButton.Button2) == DialogResult.No);
                    }
                }
            }
            catch (Exception)
            {
               // Any exception while validating or reading cells is handled as an incomplete row,
               // with the same prompt and meaning of the answer.
               cancelForNoChanges =
                   (AppMessageBox.ShowYesNo(Localizer.GetMessage(MessageId.RequiredFundSubTypeDataMessage),
                        Localizer.GetMessage(MessageId.InformationTitle),
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2) == DialogResult.No);
            }
            finally
            {
                _fundSubTypeGrid.TestValidation = false;
            }

            if (cancelForNoChanges)
            {
                // Leaves focus in the grid so the user can finish the row they chose to keep.
                _fundSubTypeGrid.Focus();
            }
            else
            {
                // The open cell editor is closed first, so its uncommitted value is discarded
                // along with the row's other changes.
                if (_fundSubTypeGrid.GridView.IsEditing)
                {
                    _fundSubTypeGrid.GridView.HideEditor();
                }
                _fundSubTypeGrid.GridView.CancelUpdateCurrentRow();
                if (isNewRow) 
                {
                    // Refocuses the now-cleared new-item row so entry can start again there.
                    _fundSubTypeGrid.GridView.FocusedRowHandle = GridControl.NewItemRowHandle;
                }
            }

            return (cancelForNoChanges);
        }

        /// <summary>
        /// Disposes the designer container, when one exists, before the base control's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._fundSubTypeGrid = new Galdalin.TrialBalance.UI.UserControls.FundSubTypeGridControl();
            this._moveUpButton = new System.Windows.Forms.Button();
            this._moveDownButton = new System.Windows.Forms.Button();
            this._deleteButton = new System.Windows.Forms.Button();
            this._newButton = new System.Windows.Forms.Button();
            this._descriptionLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label warningTextLabel;
            System.Windows.Forms.Label warningLabel;
            System.Windows.Forms.Panel formPanel;
            warningTextLabel = new System.Windows.Forms.Label();
            warningLabel = new System.Windows.Forms.Label();
            formPanel = new System.Windows.Forms.Panel();
            formPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.AutoSize = true;
            this._descriptionLabel.Location = new System.Drawing.Point(3, 3);
            this._descriptionLabel.Margin = new System.Windows.Forms.Padding(3);
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.Size = new System.Drawing.Size(562, 15);
            this._descriptionLabel.TabIndex = 0;
            this._descriptionLabel.Text = "Optionally, create fund subtypes and define their order within fund type to categ" +
    "orize funds for reporting.";
            // 
            // warningTextLabel
            // 
            warningTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            warningTextLabel.AutoSize = true;
            warningTextLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            warningTextLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            warningTextLabel.Location = new System.Drawing.Point(63, 379);
            warningTextLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            warningTextLabel.Name = "_warningTextLabel";
            warningTextLabel.Size = new System.Drawing.Size(440, 15);
            warningTextLabel.TabIndex = 7;
            warningTextLabel.Text = "If you edit the Index or Description, any associated TB Links will no longer be " +
    "valid.";
            // 
            // warningLabel
            // 
            warningLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            warningLabel.AutoSize = true;
            warningLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            warningLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            warningLabel.Location = new System.Drawing.Point(3, 379);
            warningLabel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            warningLabel.Name = "_warningLabel";
            warningLabel.Size = new System.Drawing.Size(57, 15);
            warningLabel.TabIndex = 6;
            warningLabel.Text = "Warning:";
            // 
            // _panelFundSubType
            // 
            formPanel.AutoSize = true;
            formPanel.Controls.Add(this._descriptionLabel);
            formPanel.Controls.Add(this._fundSubTypeGrid);
            formPanel.Controls.Add(this._moveUpButton);
            formPanel.Controls.Add(this._moveDownButton);
            formPanel.Controls.Add(this._deleteButton);
            formPanel.Controls.Add(warningLabel);
            formPanel.Controls.Add(this._newButton);
            formPanel.Controls.Add(warningTextLabel);
            formPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            formPanel.Location = new System.Drawing.Point(0, 0);
            formPanel.Name = "_panelFundSubType";
            formPanel.Size = new System.Drawing.Size(729, 411);
            formPanel.TabIndex = 8;
            // 
            // _fundSubTypeGrid
            // 
            this._fundSubTypeGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fundSubTypeGrid.AutoSize = true;
            this._fundSubTypeGrid.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this._fundSubTypeGrid.DataSource = null;
            this._fundSubTypeGrid.Location = new System.Drawing.Point(6, 54);
            this._fundSubTypeGrid.Name = "_fundSubTypeGrid";
            this._fundSubTypeGrid.Size = new System.Drawing.Size(676, 319);
            this._fundSubTypeGrid.TabIndex = 3;
            // 
            // _moveUpButton
            // 
            this._moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this._moveUpButton.BackgroundImage = global::App.Resources.Resources.move_up_button_24;
            this._moveUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._moveUpButton.FlatAppearance.BorderSize = 0;
            this._moveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moveUpButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._moveUpButton.Location = new System.Drawing.Point(688, 166);
            this._moveUpButton.Name = "_moveUpButton";
            this._moveUpButton.Size = new System.Drawing.Size(24, 24);
            this._moveUpButton.TabIndex = 4;
            this._moveUpButton.UseVisualStyleBackColor = true;
            this._moveUpButton.Click += new System.EventHandler(this.MoveUpButton_Click);
            // 
            // _moveDownButton
            // 
            this._moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this._moveDownButton.BackgroundImage = global::App.Resources.Resources.move_down_button_24;
            this._moveDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._moveDownButton.FlatAppearance.BorderSize = 0;
            this._moveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moveDownButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._moveDownButton.Location = new System.Drawing.Point(688, 201);
            this._moveDownButton.Name = "_moveDownButton";
            this._moveDownButton.Size = new System.Drawing.Size(24, 24);
            this._moveDownButton.TabIndex = 5;
            this._moveDownButton.UseVisualStyleBackColor = true;
            this._moveDownButton.Click += new System.EventHandler(this.MoveDownButton_Click);
            // 
            // _deleteButton
            // 
            this._deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._deleteButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveBorder;
            this._deleteButton.FlatAppearance.BorderSize = 0;
            this._deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._deleteButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._deleteButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._deleteButton.Image = global::App.Resources.Resources.delete_red_16;
            this._deleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._deleteButton.Location = new System.Drawing.Point(623, 27);
            this._deleteButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.Size = new System.Drawing.Size(83, 26);
            this._deleteButton.TabIndex = 2;
            this._deleteButton.Text = "&Delete";
            this._deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._deleteButton.UseVisualStyleBackColor = true;
            this._deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // _newButton
            // 
            this._newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._newButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveBorder;
            this._newButton.FlatAppearance.BorderSize = 0;
            this._newButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._newButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._newButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._newButton.Image = global::App.Resources.Resources.new_16;
            this._newButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._newButton.Location = new System.Drawing.Point(545, 27);
            this._newButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            this._newButton.Name = "_newButton";
            this._newButton.Size = new System.Drawing.Size(72, 26);
            this._newButton.TabIndex = 1;
            this._newButton.Text = "&New";
            this._newButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._newButton.UseVisualStyleBackColor = true;
            this._newButton.Click += new System.EventHandler(this.NewButton_Click);
            // 
            // FundSubTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(formPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FundSubTypeControl";
            this.Size = new System.Drawing.Size(729, 411);
            formPanel.ResumeLayout(false);
            formPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components = null;
        private Label _descriptionLabel;
        private Button _deleteButton;
        private Button _newButton;
        private Button _moveDownButton;
        private Button _moveUpButton;
        /// <summary>
        /// Grid wrapper whose GridView, FocusedRow and TestValidation members are used by every
        /// handler here.
        /// </summary>
        private FundSubTypeGridControl _fundSubTypeGrid;
        #endregion
    }
}
