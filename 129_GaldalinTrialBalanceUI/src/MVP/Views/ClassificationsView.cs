/*
 * Lets the user view and maintain the account types, account classifications and ratio
 * classifications of a chosen trial balance in a single editable grid. The presenter supplies the
 * trial balances and the three lookup data sets; choosing a classification type makes it call one
 * of the Refresh methods, which rebuilds the grid's columns for that table. Grid and button events
 * are passed back to the presenter for validation, adding, updating, deleting and reordering.
 * Before any action that would leave the current row, CancelForUnsavedWork validates pending edits
 * and asks whether to discard an unfinished new row.
 */
namespace Galdalin.TrialBalance.UI.MVP.Views
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.Data;
	using DevExpress.Utils;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using Galdalin.CommonLibrary.CommonUI;
	using Galdalin.CommonLibrary.HTML5Help;
	using Galdalin.CommonLibrary.Tracing;
	using Galdalin.TrialBalance.Infrastructure;
	using Galdalin.TrialBalance.UI.ExtensionMethods;
	using Galdalin.TrialBalance.UI.MVP.IViews;
	using Galdalin.TrialBalance.UI.MVP.Presenters;
	using Galdalin.TrialBalance.UI.UserControls;
	using global::App.Resources;
	using EntityGuid = Galdalin.CommonLibrary.Infrastructure.EntityGuid;
	using GlobalResources = Galdalin.TrialBalance.Infrastructure.GlobalResources;

	using CommonLibrary;
	using DevExpress.XtraEditors.Repository;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Diagnostics;
	using System.Diagnostics.Tracing;
	using System.ComponentModel;
	using System.Windows.Forms.Design;
	using Microsoft.VisualBasic.CompilerServices;
	using Microsoft.VisualBasic;
	using System.Collections.Generic;

    [LanteLio.Overall]
    public class ClassificationsView : ClassificationView_Base, IClassificationsView, IGenericBaseView<ClassificationsPresenter>
	{
		/// <summary>
		/// Form number passed to Localizer with each text id in LoadLocale.
		/// </summary>
		private const int FormId = 2800;
		/// <summary>
		/// Set only while CancelForUnsavedWork validates, so that invalid cell values throw to its
		/// catch block instead of showing the grid's own error.
		/// </summary>
		private bool _testValidation;
		/// <summary>
		/// Lookup data sets held until the matching Refresh method binds them. The account-type and
		/// account-class sets also feed the drop-down editors of the dependent grid layouts.
		/// </summary>
		private DataSet _accountTypes;
		private DataSet _accountClasses;
		private DataSet _ratioClasses;
		private System.ComponentModel.IContainer components;
		private string[] visualControls;
		private Button _downButton;
		private Button _upButton;
		private ComboBoxEx _classificationTypeCombo;
		private ComboBoxEx _trialbalanceCombo;
		private Button _closeButton;
		private Label _classificationsHeadingLabel;
		private Label _warningLabel;
		private Label _classificationTypeLabel;
		private Label _trialbalanceLabel;
		private Label _lblInstruction;
		private GridControl _classificationsGrid;
		private GridView _classificationsGridView;
		private Button btnHelp;
		private Button btnDelete;
		private Button btnNew;
		public ClassificationsView()
		{
			visualControls = new string[] {
				"components",
				"ToolTipMain",
				"mnuNew",
				"mnuRename",
				"mnuDelete",
				"mnuSep",
				"mnuCut",
				"mnuPaste",
				"mnuPopup",
				"MainMenu1",
				"dtClass",
				"cmdDown",
				"cmdUp",
				"cmbClass",
				"cmbTB",
				"cmdNew",
				"cmdRename",
				"cmdDelete",
				"cmdHelp",
				"_cmdClose",
				"lblClassHeading",
				"lblWarning",
				"lblClass",
				"lblTB",
				"lblInstruction",
				"listBoxComboBoxHelper1",
				"commandButtonHelper1"
			};
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the presenter before the base form and clears the reference, so a second
		/// Dispose call does not dispose the presenter again.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _presenter != null)
			{
				_presenter.Dispose();
				_presenter = null;
			}
			base.Dispose(disposing);
		}

		public WorkpaperGuid TrialBalanceGuid
		{
			get
			{
				WorkpaperGuid trialBalanceGuid;
				// With nothing selected the getter returns an empty guid rather than reading
				// SelectedValue.
				if (_trialbalanceCombo.SelectedIndex != -1)
				{
					trialBalanceGuid = (WorkpaperGuid)_trialbalanceCombo.SelectedValue.ToString();
				}
				else
				{
					trialBalanceGuid = (WorkpaperGuid)string.Empty;
				}
				return trialBalanceGuid;
			}
			set
			{
				if (string.IsNullOrEmpty((string)(EntityGuid)value))
				{
					_trialbalanceCombo.SelectedIndex = -1;
				}
				else
				{
					// The combo's ValueMember is "ID", so selection works only if the bound IDs
					// use the same braced "B" guid format produced here.
					_trialbalanceCombo.SelectedValue = ((EntityGuid)value).Guid.ToString("B");
				}
			}
		}

		public int ClassificationType
		{
			// The index follows the designer's item order: 0 account classification, 1 account
			// type, 2 ratio classification.
			get => _classificationTypeCombo.SelectedIndex;
			set => _classificationTypeCombo.SelectedIndex = value;
		}

		public DataRow PreviousClassification
		{
			get
			{
				int prevVisibleRow = _classificationsGridView.GetPrevVisibleRow(_classificationsGridView.FocusedRowHandle);
				// A handle of int.MinValue is treated as "no row", which makes the property null
				// at the first visible row or when nothing is focused.
				return (prevVisibleRow != int.MinValue) ? _classificationsGridView.GetDataRow(prevVisibleRow) : null;
			}
		}

		public DataRow Classification
		{
			get
			{
				return (_classificationsGridView.FocusedRowHandle != int.MinValue) ? _classificationsGridView.GetDataRow(_classificationsGridView.FocusedRowHandle) : null;
			}
		}

		public DataRow NextClassification
		{
			get
			{
				int nextVisibleRow = _classificationsGridView.GetNextVisibleRow(_classificationsGridView.FocusedRowHandle);
				return (nextVisibleRow != int.MinValue) ? _classificationsGridView.GetDataRow(nextVisibleRow) : null;
			}
		}

		public DataSet TrialBalanceDataSource
		{
			// Only the first table of the data set is bound. DisplayMember "Name" and ValueMember
			// "ID" must exist in it.
			set => _trialbalanceCombo.DataSource = value.Tables[0];
		}

		public DataSet AccountTypeDataSource
		{
			set => _accountTypes = value;
		}

		public DataSet AccountClassDataSource
		{
			set => _accountClasses = value;
		}

		public DataSet RatioClassDataSource
		{
			set => _ratioClasses = value;
		}

		public void RefreshAccountTypes()
		{
			// Each Refresh method clears the columns and resets DataSource to null before binding,
			// so the grid regenerates columns from the new table's schema. The column lookups that
			// follow by field name therefore need those fields to be in the table.
			_classificationsGrid.BeginUpdate();
			_classificationsGridView.Columns.Clear();
			_classificationsGrid.DataSource = null;
			_classificationsGrid.DataSource = _accountTypes.Tables[0];
			checked
			{
				// Account types are edit-only: the abbreviation is locked, and no new-item row is
				// shown, so types can be renamed but never added here.
				_classificationsGridView.Columns["AccountTypeIntId"].Visible = false;
				_classificationsGridView.Columns["Name"].Caption = "Abbrev";
				_classificationsGridView.Columns["Name"].Width = 55;
				_classificationsGridView.Columns["Name"].OptionsColumn.FixedWidth = true;
				_classificationsGridView.Columns["Name"].OptionsColumn.ReadOnly = true;
				_classificationsGridView.Columns["Name"].OptionsColumn.AllowEdit = false;
				_classificationsGridView.Columns["Description"].ColumnEdit = new RepositoryItemTextEdit
				{
					MaxLength = 64
				};
				_classificationsGridView.OptionsCustomization.AllowSort = true;
				_classificationsGridView.OptionsBehavior.Editable = !ReadOnly;
				_classificationsGridView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
				_classificationsGrid.EndUpdate();
			}
		}

		public void RefreshAccountClasses()
		{
			_classificationsGrid.BeginUpdate();
			_classificationsGridView.Columns.Clear();
			_classificationsGrid.DataSource = null;
			_classificationsGrid.DataSource = _accountClasses.Tables[0];
			checked
			{
				// Account classes are shown in Sequence order, and user sorting is switched off so
				// that order is kept; the up and down buttons change it through the presenter.
				_classificationsGridView.Columns["AccountClassIntId"].Visible = false;
				_classificationsGridView.Columns["Abbreviation"].Caption = "Abbrev";
				_classificationsGridView.Columns["Abbreviation"].Width = 55;
				_classificationsGridView.Columns["Abbreviation"].OptionsColumn.FixedWidth = false;
				_classificationsGridView.Columns["Abbreviation"].ColumnEdit = new RepositoryItemTextEdit
				{
					MaxLength = 3
				};
				_classificationsGridView.Columns["Description"].ColumnEdit = new RepositoryItemTextEdit
				{
					MaxLength = 128
				};
				_classificationsGridView.Columns["AccountTypeIntId"].Caption = "Acct Type";
				_classificationsGridView.Columns["AccountTypeIntId"].Width = 55;
				_classificationsGridView.Columns["AccountTypeIntId"].OptionsColumn.FixedWidth = false;
				// The account-type editor is built from _accountTypes, so AccountTypeDataSource
				// must be set before this layout is shown.
				_classificationsGridView.Columns["AccountTypeIntId"].ColumnEdit = new AccountTypeEditControl(new DataView(_accountTypes.Tables[0]));
				_classificationsGridView.Columns["Sequence"].Visible = false;
				_classificationsGridView.Columns["Sequence"].SortOrder = ColumnSortOrder.Ascending;
				_classificationsGridView.OptionsCustomization.AllowSort = false;
				_classificationsGridView.OptionsBehavior.Editable = !ReadOnly;
				// A read-only view turns off both editing and the new-item row used for adding
				// classifications.
				_classificationsGridView.OptionsView.NewItemRowPosition = (ReadOnly ? NewItemRowPosition.None : NewItemRowPosition.Bottom);
				_classificationsGrid.EndUpdate();
			}
		}

		public void RefreshRatioClasses()
		{
			_classificationsGrid.BeginUpdate();
			_classificationsGridView.Columns.Clear();
			_classificationsGrid.DataSource = null;
			_classificationsGrid.DataSource = _ratioClasses.Tables[0];
			checked
			{
				_classificationsGridView.Columns["RatioClassIntId"].Visible = false;
				_classificationsGridView.Columns["Abbreviation"].Caption = "Abbrev";
				_classificationsGridView.Columns["Abbreviation"].Width = 55;
				_classificationsGridView.Columns["Abbreviation"].OptionsColumn.FixedWidth = false;
				_classificationsGridView.Columns["Abbreviation"].ColumnEdit = new RepositoryItemTextEdit
				{
					MaxLength = 3
				};
				_classificationsGridView.Columns["Description"].ColumnEdit = new RepositoryItemTextEdit
				{
					MaxLength = 64
				};
				_classificationsGridView.Columns["AccountClassIntId"].Caption = "Acct Class";
				_classificationsGridView.Columns["AccountClassIntId"].Width = 60;
				_classificationsGridView.Columns["AccountClassIntId"].OptionsColumn.FixedWidth = false;
				// Ratio classes link to account classes, so AccountClassDataSource must be set
				// before this layout is shown.
				_classificationsGridView.Columns["AccountClassIntId"].ColumnEdit = new AccountClassEditControl(new DataView(_accountClasses.Tables[0]));
				_classificationsGridView.OptionsCustomization.AllowSort = true;
				_classificationsGridView.OptionsBehavior.Editable = !ReadOnly;
				_classificationsGridView.OptionsView.NewItemRowPosition = (ReadOnly ? NewItemRowPosition.None : NewItemRowPosition.Bottom);
				_classificationsGrid.EndUpdate();
			}
		}

		public bool ReadOnly { get; set; }

		public void EnableTrialBalance(bool enable)
		{
			_trialbalanceCombo.Enabled = enable;
		}

		public void EnableNew(bool enable)
		{
			btnNew.Enabled = enable;
		}

		public void EnableDelete(bool enable)
		{
			btnDelete.Enabled = enable;
		}

		public void EnableUp(bool enable)
		{
			_upButton.Enabled = enable;
		}

		public void EnableDown(bool enable)
		{
			_downButton.Enabled = enable;
		}

		private void TrialbalanceCombo_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			_presenter.HandleTrialBalanceChanged();
		}

		/// <summary>
		/// Returning true from CancelForUnsavedWork cancels the selection change, so the combo
		/// keeps its old value and SelectedIndexChanged does not reach the presenter.
		/// </summary>
		private void TrialbalanceCombo_SelectedIndexChanging(object sender, CancelEventArgs e)
		{
			e.Cancel = CancelForUnsavedWork();
		}

		private void ClassificationTypeCombo_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			_presenter.HandleClassificationTypeChanged();
		}

		private void ClassificationTypeCombo_SelectedIndexChanging(object sender, CancelEventArgs e)
		{
			e.Cancel = CancelForUnsavedWork();
		}

		private void ClassificationsGrid_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			_presenter.HandleClassificationChanged();
		}

		/// <summary>
		/// Unless the user keeps unsaved work, focus moves to the first visible cell of the
		/// new-item row and its editor opens so typing starts a new classification.
		/// </summary>
		private void NewButton_Click(object eventSenderCheckInputWhenButtonClicked, EventArgs eventArgs)
		{
			if (!CancelForUnsavedWork())
			{
				_classificationsGridView.Focus();
				_classificationsGridView.FocusedColumn = _classificationsGridView.FirstVisibleColumn();
				_classificationsGridView.FocusedRowHandle = GridControl.NewItemRowHandle;
				_classificationsGridView.ShowEditor();
			}
		}

		private void DeleteButton_Click(object eventSender, EventArgs eventArgs)
		{
			HandleDelete();
		}

		/// <summary>
		/// Shared by the Delete button and the grid's Delete key. The presenter's HandleDelete
		/// decides whether to go ahead; the view then removes the row itself.
		/// </summary>
		private void HandleDelete()
		{
			if (!CancelForUnsavedWork() && _presenter.HandleDelete())
			{
				DataRow classification = Classification;
				// Focus moves to the next row before deleting so that the focused handle does not
				// point at the removed row.
				_classificationsGridView.MoveNext();
				_classificationsGridView.BeginSort();
				// Delete followed by AcceptChanges removes the row from the table entirely instead
				// of leaving it marked Deleted. The BeginSort/EndSort pair applies the change in a
				// single re-sort.
				classification.Delete();
				((DataTable)_classificationsGrid.DataSource).AcceptChanges();
				_classificationsGridView.EndSort();
			}
		}

		private void UpButton_Click(object eventSender, EventArgs eventArgs)
		{
			if (!CancelForUnsavedWork())
			{
				// The presenter changes sequence values inside BeginSort/EndSort, so the grid
				// re-sorts once afterwards; MakeRowVisible then scrolls to the moved row if it
				// went off screen.
				_classificationsGridView.BeginSort();
				_presenter.HandleUp();
				_classificationsGridView.EndSort();
				_classificationsGridView.MakeRowVisible(_classificationsGridView.FocusedRowHandle);
			}
		}

		private void DownButton_Click(object eventSender, EventArgs eventArgs)
		{
			if (!CancelForUnsavedWork())
			{
				_classificationsGridView.BeginSort();
				_presenter.HandleDown();
				_classificationsGridView.EndSort();
				_classificationsGridView.MakeRowVisible(_classificationsGridView.FocusedRowHandle);
			}
		}

		private void HelpButton_Click(object eventSender, EventArgs eventArgs)
		{
			Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 504);
		}

		private void Form_Load(object sender, EventArgs e)
		{
			// Localized texts replace the designer defaults, and the arrow icons are converted to
			// bitmaps for the up and down buttons.
			LoadLocale();
			Icon = GlobalResources.MainIcon;
			_upButton.Image = Resources.icoUP_ARROW_ICO.ToBitmap();
			_downButton.Image = Resources.icoDOWN_ARROW_ICO.ToBitmap();
		}

		private void LoadLocale()
		{
			Text = Localizer.GetFormText(FormId, 1963);
			_lblInstruction.Text = Localizer.GetFormText(FormId, 1964);
			_trialbalanceLabel.Text = Localizer.GetFormText(FormId, 1965);
			_classificationTypeLabel.Text = Localizer.GetFormText(FormId, 1970);
			_classificationsHeadingLabel.Text = Localizer.GetFormText(FormId, 1975);
			_warningLabel.Text = Localizer.GetFormText(FormId, 1980);
			btnNew.Text = Localizer.GetFormText(FormId, 1985);
			btnDelete.Text = Localizer.GetFormText(FormId, 1995);
			_closeButton.Text = Localizer.GetFormText(FormId, 2000);
			btnHelp.Text = Localizer.GetFormText(FormId, 2005);
		}

		private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 504);
		}

		/// <summary>
		/// Closing, including by the Close button that the designer makes the CancelButton, is
		/// stopped if the user chooses to keep unsaved work.
		/// </summary>
		private void Form_Closing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = CancelForUnsavedWork();
		}

		private void ClassificationsGrid_InitNewRow(object sender, InitNewRowEventArgs e)
		{
			checked
			{
				// Only a layout with a Sequence column gets a starting value, always taken from
				// the account-class table. For example, if its highest Sequence is 7 the new row
				// gets 8; if the table is empty Max returns null, so the row gets 1.
				GridColumn gridColumn = _classificationsGridView.Columns.ColumnByFieldName("Sequence");
				if (gridColumn != null)
				{
					var maxSequence = _accountClasses.Tables[0].Rows.OfType<DataRow>().Select((DataRow row) => row["Sequence"]).Max();
					var value = maxSequence == null ? (short)0 : (short)maxSequence;
					_classificationsGridView.SetRowCellValue(e.RowHandle, gridColumn, value + 1);
				}
			}
		}

		/// <summary>
		/// Filter-row input is not validated. String values are trimmed before the presenter checks
		/// them, and the presenter is told whether the cell belongs to the new-item row.
		/// </summary>
		private void ClassificationsGrid_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			if (_classificationsGridView.IsFilterRow(_classificationsGridView.FocusedRowHandle))
			{
				return;
			}
			if (e.Value is string)
			{
				e.Value = ((string)e.Value).Trim();
			}
			if (e.Value == _classificationsGridView.ActiveEditor.OldEditValue)
			{
				return;
			}
			string errorText = string.Empty;
			if (!_presenter.ValidateCell(_classificationsGridView.FocusedColumn.FieldName, e.Value, _classificationsGridView.IsNewItemRow(_classificationsGridView.FocusedRowHandle), ref errorText))
			{
				e.ErrorText = errorText;
				e.Valid = false;
			}
		}

		/// <summary>
		/// Whole-row validation runs only for the new-item row. An untouched row is discarded
		/// quietly and focus returns to the new-item row, so leaving it blank raises no errors.
		/// </summary>
		private void ClassificationsGrid_ValidateRow(object sender, ValidateRowEventArgs e)
		{
			if (_classificationsGridView.IsFilterRow(_classificationsGridView.FocusedRowHandle) || !_classificationsGridView.IsNewItemRow(e.RowHandle))
			{
				return;
			}
			if (_presenter.IsRowEmpty(((DataRowView)e.Row).Row))
			{
				if (_classificationsGridView.IsEditing)
				{
					_classificationsGridView.HideEditor();
				}
				_classificationsGridView.CancelUpdateCurrentRow();
				_classificationsGridView.FocusedRowHandle = GridControl.NewItemRowHandle;
			}
			else
			{
				string errorText = string.Empty;
				// Each column is checked separately, so several columns can be marked in error at
				// once; a single failure makes the row invalid.
				foreach (GridColumn column in _classificationsGridView.Columns)
				{
					if (!_presenter.ValidateCell(column.FieldName, _classificationsGridView.GetRowCellValue(e.RowHandle, column), false, ref errorText))
					{
						_classificationsGridView.SetColumnError(column, errorText);
						e.Valid = false;
					}
				}
			}
		}

		private void ClassificationsGrid_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
		{
			// When CancelForUnsavedWork is validating, the value error is thrown into its catch
			// block, which then asks the user whether to discard the row.
			e.ExceptionMode = (_testValidation ? ExceptionMode.ThrowException : ExceptionMode.DisplayError);
		}

		private void ClassificationsGrid_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
		{
			// The grid shows no row-error message of its own; the column errors set in ValidateRow
			// are what the user sees.
			e.ExceptionMode = ExceptionMode.NoAction;
		}

		private void ClassificationsGrid_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (e.Value is string)
			{
				// The trimmed text is written straight into the DataRow, so stored values carry no
				// leading or trailing spaces even if the editor had them.
				_classificationsGridView.GetDataRow(e.RowHandle)[e.Column.FieldName] = e.Value.ToString().Trim();
			}
			// Existing rows are saved on every cell change. New rows wait for RowUpdated, so the
			// presenter never sees a half-filled new row.
			if (!_classificationsGridView.IsNewItemRow(e.RowHandle))
			{
				_presenter.HandleUpdate();
			}
		}

		private void ClassificationsGrid_RowUpdated(object sender, RowObjectEventArgs e)
		{
			DataRow row = ((DataRowView)e.Row).Row;
			// A new-item row that was cancelled is still Detached and is not passed to the
			// presenter for adding.
			if (_classificationsGridView.IsNewItemRow(e.RowHandle) && row.RowState != DataRowState.Detached)
			{
				_presenter.HandleAdd(row);
			}
		}

		/// <summary>
		/// Returns true when the pending action should be cancelled. The user is asked only if
		/// validation throws, or if the focused new-item row holds data; answering No keeps the
		/// work and puts focus back on the grid.
		/// </summary>
		private bool CancelForUnsavedWork()
		{
			try
			{
				var cancel = false;
				var wasNewRow = false;
				// The grid's hint is hidden first, so no validation tooltip is left showing while
				// the prompt is open.
				ToolTipController.DefaultController.HideHint();
				try
				{
					_testValidation = true;
					// ValidateChildren runs the grid's validation, which throws here because
					// _testValidation is set.
					ValidateChildren();
					if (_classificationsGridView.IsNewItemRow(_classificationsGridView.FocusedRowHandle))
					{
						wasNewRow = true;
						if (!_presenter.IsRowEmpty(_classificationsGridView.GetDataRow(_classificationsGridView.FocusedRowHandle)))
						{
							cancel = (AppMessageBox.ShowYesNo(Localizer.GetMessage(MessageId.RemoveUnsavedRow), Localizer.GetMessage(MessageId.Warning), MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No);
						}
					}
				}
				catch (Exception)
				{
					cancel = (AppMessageBox.ShowYesNo(Localizer.GetMessage(MessageId.RemoveUnsavedRow), Localizer.GetMessage(MessageId.Warning), MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No);
				}
				finally
				{
					// Cleared in finally so later invalid values go back to being shown as errors.
					_testValidation = false;
				}
				if (cancel)
				{
					_classificationsGrid.Focus();
				}
				else
				{
					// When the user discards, any open editor is closed and uncommitted row
					// changes are rolled back. Focus leaves the new-item row if that was where the
					// edit was.
					if (_classificationsGridView.IsEditing)
					{
						_classificationsGridView.HideEditor();
					}
					_classificationsGridView.CancelUpdateCurrentRow();
					if (wasNewRow)
					{
						_classificationsGridView.FocusedRowHandle = -2147483647;
					}
				}
				return cancel;
			}
			catch (Exception ex)
			{
				// An unexpected failure is traced and reported, and the method then returns false,
				// so the pending action still goes ahead.
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				return false;
			}
		}

		private void ClassificationsGrid_KeyDown(object sender, KeyEventArgs e)
		{
			// The Delete key deletes the row only when no cell editor is open, so inside an editor
			// it still deletes text.
			if (e.KeyCode == Keys.Delete && _classificationsGridView.ActiveEditor == null)
			{
				HandleDelete();
			}
		}

		/// <summary>
		/// Designer-generated layout that creates the controls, fills the classification-type combo
		/// with its three items and hooks all handlers. Edits to item order or event wiring change
		/// how ClassificationType and the presenter callbacks behave.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassificationsView));
			_downButton = new Button();
			_upButton = new Button();
			_classificationTypeCombo = new ComboBoxEx();
			_trialbalanceCombo = new ComboBoxEx();
			_closeButton = new Button();
			_classificationsHeadingLabel = new Label();
			_warningLabel = new Label();
			_classificationTypeLabel = new Label();
			_trialbalanceLabel = new Label();
			_lblInstruction = new Label();
			_classificationsGrid = new GridControl();
			_classificationsGridView = new GridView();
			btnHelp = new Button();
			btnDelete = new Button();
			btnNew = new Button();
			((System.ComponentModel.ISupportInitialize)_classificationsGrid).BeginInit();
			((System.ComponentModel.ISupportInitialize)_classificationsGridView).BeginInit();
			SuspendLayout();
			_downButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			_downButton.BackColor = SystemColors.Control;
			_downButton.Cursor = Cursors.Default;
			_downButton.ForeColor = SystemColors.ControlText;
			_downButton.Location = new Point(417, 240);
			_downButton.Name = "_downButton";
			_downButton.RightToLeft = RightToLeft.No;
			_downButton.Size = new Size(25, 44);
			_downButton.TabIndex = 10;
			_downButton.TextImageRelation = TextImageRelation.ImageAboveText;
			_downButton.UseVisualStyleBackColor = false;
			_downButton.Click += DownButton_Click;
			_upButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			_upButton.BackColor = SystemColors.Control;
			_upButton.Cursor = Cursors.Default;
			_upButton.ForeColor = SystemColors.ControlText;
			_upButton.Location = new Point(417, 190);
			_upButton.Name = "_upButton";
			_upButton.RightToLeft = RightToLeft.No;
			_upButton.Size = new Size(25, 44);
			_upButton.TabIndex = 9;
			_upButton.TextImageRelation = TextImageRelation.ImageAboveText;
			_upButton.UseVisualStyleBackColor = false;
			_upButton.Click += UpButton_Click;
			_classificationTypeCombo.BackColor = SystemColors.Window;
			_classificationTypeCombo.Cursor = Cursors.Default;
			_classificationTypeCombo.DrawMode = DrawMode.OwnerDrawFixed;
			_classificationTypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			_classificationTypeCombo.ForeColor = SystemColors.WindowText;
			_classificationTypeCombo.Items.AddRange(new object[3]
			{
				"Account Classification",
				"Account Type",
				"Ratio Classification"
			});
			_classificationTypeCombo.Location = new Point(130, 101);
			_classificationTypeCombo.Name = "_classificationTypeCombo";
			_classificationTypeCombo.RightToLeft = RightToLeft.No;
			_classificationTypeCombo.ShowToolTip = false;
			_classificationTypeCombo.Size = new Size(231, 21);
			_classificationTypeCombo.TabIndex = 4;
			_classificationTypeCombo.SelectedIndexChanging += ClassificationTypeCombo_SelectedIndexChanging;
			_classificationTypeCombo.SelectedIndexChanged += ClassificationTypeCombo_SelectedIndexChanged;
			_trialbalanceCombo.BackColor = SystemColors.Window;
			_trialbalanceCombo.Cursor = Cursors.Default;
			_trialbalanceCombo.DisplayMember = "Name";
			_trialbalanceCombo.DrawMode = DrawMode.OwnerDrawFixed;
			_trialbalanceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			_trialbalanceCombo.ForeColor = SystemColors.WindowText;
			_trialbalanceCombo.Location = new Point(130, 74);
			_trialbalanceCombo.Name = "_trialbalanceCombo";
			_trialbalanceCombo.RightToLeft = RightToLeft.No;
			_trialbalanceCombo.ShowToolTip = false;
			_trialbalanceCombo.Size = new Size(231, 21);
			_trialbalanceCombo.TabIndex = 2;
			_trialbalanceCombo.ValueMember = "ID";
			_trialbalanceCombo.SelectedIndexChanging += TrialbalanceCombo_SelectedIndexChanging;
			_trialbalanceCombo.SelectedIndexChanged += TrialbalanceCombo_SelectedIndexChanged;
			_closeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			_closeButton.BackColor = SystemColors.Control;
			_closeButton.Cursor = Cursors.Default;
			_closeButton.DialogResult = DialogResult.Cancel;
			_closeButton.ForeColor = SystemColors.ControlText;
			_closeButton.Location = new Point(366, 383);
			_closeButton.Name = "_closeButton";
			_closeButton.RightToLeft = RightToLeft.No;
			_closeButton.Size = new Size(81, 25);
			_closeButton.TabIndex = 12;
			_closeButton.Text = "&Close";
			_closeButton.TextImageRelation = TextImageRelation.ImageAboveText;
			_closeButton.UseVisualStyleBackColor = false;
			_classificationsHeadingLabel.BackColor = SystemColors.Control;
			_classificationsHeadingLabel.Cursor = Cursors.Default;
			_classificationsHeadingLabel.ForeColor = SystemColors.ControlText;
			_classificationsHeadingLabel.Location = new Point(12, 139);
			_classificationsHeadingLabel.Name = "_classificationsHeadingLabel";
			_classificationsHeadingLabel.RightToLeft = RightToLeft.No;
			_classificationsHeadingLabel.Size = new Size(98, 16);
			_classificationsHeadingLabel.TabIndex = 5;
			_classificationsHeadingLabel.Text = "Classifications:";
			_warningLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			_warningLabel.BackColor = SystemColors.Control;
			_warningLabel.Cursor = Cursors.Default;
			_warningLabel.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			_warningLabel.ForeColor = SystemColors.ControlText;
			_warningLabel.Location = new Point(12, 334);
			_warningLabel.Name = "_warningLabel";
			_warningLabel.RightToLeft = RightToLeft.No;
			_warningLabel.Size = new Size(427, 45);
			_warningLabel.TabIndex = 11;
			_warningLabel.Text = "Warning:  If you edit the abbreviation or delete account classifications or ratio classifications, any associated TB links will no longer be valid.";
			_classificationTypeLabel.BackColor = SystemColors.Control;
			_classificationTypeLabel.Cursor = Cursors.Default;
			_classificationTypeLabel.ForeColor = SystemColors.ControlText;
			_classificationTypeLabel.Location = new Point(12, 104);
			_classificationTypeLabel.Name = "_classificationTypeLabel";
			_classificationTypeLabel.RightToLeft = RightToLeft.No;
			_classificationTypeLabel.Size = new Size(126, 22);
			_classificationTypeLabel.TabIndex = 3;
			_classificationTypeLabel.Text = "Cla&ssification type:";
			_trialbalanceLabel.BackColor = SystemColors.Control;
			_trialbalanceLabel.Cursor = Cursors.Default;
			_trialbalanceLabel.ForeColor = SystemColors.ControlText;
			_trialbalanceLabel.Location = new Point(12, 77);
			_trialbalanceLabel.Name = "_trialbalanceLabel";
			_trialbalanceLabel.RightToLeft = RightToLeft.No;
			_trialbalanceLabel.Size = new Size(98, 22);
			_trialbalanceLabel.TabIndex = 1;
			_trialbalanceLabel.Text = "&Trial balance:";
			_lblInstruction.BackColor = SystemColors.Control;
			_lblInstruction.Cursor = Cursors.Default;
			_lblInstruction.ForeColor = SystemColors.ControlText;
			_lblInstruction.Location = new Point(12, 9);
			_lblInstruction.Name = "_lblInstruction";
			_lblInstruction.RightToLeft = RightToLeft.No;
			_lblInstruction.Size = new Size(399, 57);
			_lblInstruction.TabIndex = 0;
			_lblInstruction.Text = resources.GetString("_lblInstruction.Text");
			_classificationsGrid.Location = new Point(12, 158);
			_classificationsGrid.MainView = _classificationsGridView;
			_classificationsGrid.Name = "_classificationsGrid";
			_classificationsGrid.Size = new Size(399, 173);
			_classificationsGrid.TabIndex = 6;
			_classificationsGrid.ViewCollection.AddRange(new BaseView[1]
			{
				_classificationsGridView
			});
			_classificationsGridView.GridControl = _classificationsGrid;
			_classificationsGridView.Name = "_classificationsGridView";
			_classificationsGridView.OptionsCustomization.AllowColumnMoving = false;
			_classificationsGridView.OptionsCustomization.AllowFilter = false;
			_classificationsGridView.OptionsCustomization.AllowGroup = false;
			_classificationsGridView.OptionsMenu.EnableColumnMenu = false;
			_classificationsGridView.OptionsMenu.EnableGroupPanelMenu = false;
			_classificationsGridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
			_classificationsGridView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			_classificationsGridView.OptionsView.ShowGroupPanel = false;
			_classificationsGridView.InitNewRow += ClassificationsGrid_InitNewRow;
			_classificationsGridView.FocusedRowChanged += ClassificationsGrid_FocusedRowChanged;
			_classificationsGridView.CellValueChanged += ClassificationsGrid_CellValueChanged;
			_classificationsGridView.InvalidRowException += ClassificationsGrid_InvalidRowException;
			_classificationsGridView.ValidateRow += ClassificationsGrid_ValidateRow;
			_classificationsGridView.RowUpdated += ClassificationsGrid_RowUpdated;
			_classificationsGridView.KeyDown += ClassificationsGrid_KeyDown;
			_classificationsGridView.ValidatingEditor += ClassificationsGrid_ValidatingEditor;
			_classificationsGridView.InvalidValueException += ClassificationsGrid_InvalidValueException;
			btnHelp.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			btnHelp.BackgroundImage = Resources.help_button_16;
			btnHelp.BackgroundImageLayout = ImageLayout.Zoom;
			btnHelp.FlatAppearance.BorderSize = 0;
			btnHelp.FlatStyle = FlatStyle.Flat;
			btnHelp.Font = new Font("Segoe UI", 1f);
			btnHelp.ForeColor = SystemColors.Window;
			btnHelp.Location = new Point(422, 7);
			btnHelp.Name = "btnHelp";
			btnHelp.Size = new Size(16, 16);
			btnHelp.TabIndex = 13;
			btnHelp.TabStop = false;
			btnHelp.Text = "&h";
			btnHelp.TextImageRelation = TextImageRelation.ImageAboveText;
			btnHelp.UseVisualStyleBackColor = true;
			btnHelp.Click += HelpButton_Click;
			btnDelete.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			btnDelete.FlatAppearance.BorderColor = SystemColors.InactiveBorder;
			btnDelete.FlatAppearance.BorderSize = 0;
			btnDelete.FlatStyle = FlatStyle.Flat;
			btnDelete.ForeColor = SystemColors.ControlText;
			btnDelete.Image = Resources.delete_red_16;
			btnDelete.ImageAlign = ContentAlignment.MiddleLeft;
			btnDelete.Location = new Point(348, 131);
			btnDelete.Margin = new Padding(3, 3, 3, 1);
			btnDelete.Name = "btnDelete";
			btnDelete.Size = new Size(63, 23);
			btnDelete.TabIndex = 8;
			btnDelete.Text = "&Delete";
			btnDelete.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnDelete.UseVisualStyleBackColor = true;
			btnDelete.Click += DeleteButton_Click;
			btnNew.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			btnNew.FlatAppearance.BorderColor = SystemColors.InactiveBorder;
			btnNew.FlatAppearance.BorderSize = 0;
			btnNew.FlatStyle = FlatStyle.Flat;
			btnNew.ForeColor = SystemColors.ControlText;
			btnNew.Image = Resources.new_16;
			btnNew.ImageAlign = ContentAlignment.MiddleLeft;
			btnNew.Location = new Point(281, 131);
			btnNew.Margin = new Padding(3, 3, 3, 1);
			btnNew.Name = "btnNew";
			btnNew.Size = new Size(61, 23);
			btnNew.TabIndex = 7;
			btnNew.Text = "&New";
			btnNew.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnNew.UseVisualStyleBackColor = true;
			btnNew.Click += NewButton_Click;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			AutoValidate = AutoValidate.EnableAllowFocusChange;
			BackColor = SystemColors.Control;
			CancelButton = _closeButton;
			ClientSize = new Size(459, 420);
			Controls.Add(btnDelete);
			Controls.Add(btnNew);
			Controls.Add(btnHelp);
			Controls.Add(_classificationsGrid);
			Controls.Add(_downButton);
			Controls.Add(_classificationTypeCombo);
			Controls.Add(_trialbalanceCombo);
			Controls.Add(_upButton);
			Controls.Add(_closeButton);
			Controls.Add(_classificationsHeadingLabel);
			Controls.Add(_warningLabel);
			Controls.Add(_classificationTypeLabel);
			Controls.Add(_trialbalanceLabel);
			Controls.Add(_lblInstruction);
			Cursor = Cursors.Default;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = (Icon)resources.GetObject("$this.Icon");
			Location = new Point(184, 250);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(475, 397);
			Name = "ClassificationsView";
			RightToLeft = RightToLeft.No;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Classifications";
			base.FormClosing += Form_Closing;
			base.Load += Form_Load;
			HelpRequested += Form_HelpRequested;
			((System.ComponentModel.ISupportInitialize)_classificationsGrid).EndInit();
			((System.ComponentModel.ISupportInitialize)_classificationsGridView).EndInit();
			ResumeLayout(false);
		}
	}
}
