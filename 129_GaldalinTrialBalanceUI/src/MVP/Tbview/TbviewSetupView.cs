namespace Galdalin.TrialBalance.UI.MVP.Tbview
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	using DevExpress.Data;
	using DevExpress.Utils;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.DXErrorProvider;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using Galdalin.TrialBalance.BL.Models;
	using Galdalin.TrialBalance.Infrastructure;

	using Galdalin.CommonLibrary.CommonUI;
	using GlobalResources = Galdalin.TrialBalance.Infrastructure.GlobalResources;

	/// <summary>The Trial Balance view setup form.</summary>
	/// <seealso cref="TbviewSetupView_Base" />
	public class TbviewSetupView : TbviewSetupView_Base, ITbviewSetupView
	{
		/// <summary>The Form ID (1 - 4000) for the header file for localization 0-3999.</summary>
		private const int FormId = 2600;

		#region Private Members

		/// <summary>The is changed</summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isChanged;

		/// <summary>The view model</summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TbviewSetupViewModel viewModel;

		/// <summary>The visual controls</summary>
		private string[] visualControls;

		#endregion Private Members

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="TbviewSetupView"/> class.</summary>
		public TbviewSetupView()
		{
			// These names of designer fields are kept in a list; nothing else in this class reads
			// it.
			this.visualControls = new[]
									  {
										  "components",
										  "_toolTip",
										  "_viewGroupBox",
										  "_deleteButton",
										  "_copyButton",
										  "_createButton",
										  "_closeButton"
									  };
			// The designer sets English text here; LoadLocale replaces it at Load time.
			this.InitializeComponent();
		}
		#endregion Constructors

		#region Public Properties

		/// <summary>Gets or sets a value indicating whether this instance is changed.</summary>
		/// <value><c>true</c> if this instance is changed; otherwise, <c>false</c>.</value>
		public bool IsChanged
		{
			get { return this.isChanged; }
			set { this.isChanged = value; }
		}

		/// <summary>Gets or sets the view model.</summary>
		/// <value>The view model.</value>
		public TbviewSetupViewModel ViewModel
		{
			get { return this.viewModel; }
			set { this.viewModel = value; }
		}

		/// <summary>Sets the Trial Balance views.</summary>
		/// <value>The Trial Balance views.</value>
		public BindingList<TbviewViewModel> Tbviews { set { this._grid.DataSource = value; } }

		/// <summary>Gets the selected Trial Balance view.</summary>
		/// <value>The selected Trial Balance view.</value>
		public TbviewViewModel SelectedTbview { get { return this._gridView.GetFocusedRow() as TbviewViewModel; } }

		#endregion

		#region Event Handling

		/// <summary>Handles the Load event of the Form control.</summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void Form_Load(object sender, EventArgs e)
		{
			this.Icon = GlobalResources.MainIcon;
			// The localized text is applied on Load rather than in the constructor, and it
			// overrides the designer text and tooltips.
			this.LoadLocale();
			// Load resets the flag, so any change made while building the form does not count as a
			// user edit.
			this.IsChanged = false;
		}

		/// <summary>Loads the locale, which will impact layout.</summary>
		private void LoadLocale()
		{
			// The first argument is this form's localization ID; the second picks the string.
			this.Text = Localizer.GetFormText(FormId, 1920);
			this._gridLabel.Text = Localizer.GetFormText(FormId, 1925);
			this._closeButton.Text = Localizer.GetFormText(FormId, 1930);
			this._newButton.Text = Localizer.GetFormText(FormId, 1935);
			this._copyButton.Text = Localizer.GetFormText(FormId, 1945);
			this._deleteButton.Text = Localizer.GetFormText(FormId, 1950);

			// Tooltip text comes from a shared table keyed only by ID, not by FormId.
			this._toolTip.SetToolTip(this._closeButton, Localizer.GetTooltipText(82));
			this._toolTip.SetToolTip(this._newButton, Localizer.GetTooltipText(42));
			this._toolTip.SetToolTip(this._copyButton, Localizer.GetTooltipText(44));
			this._toolTip.SetToolTip(this._deleteButton, Localizer.GetTooltipText(45));
		}

		#region Control event handling

		/// <summary>Enables or disables the add button.</summary>
		/// <param name="enable">if set to <c>true</c> the control is enabled.</param>
		public void EnableAdd(bool enable)
		{
			this._newButton.Enabled = enable;
		}

		/// <summary>Enables or disables the copy button.</summary>
		/// <param name="enable">if set to <c>true</c> the control is enabled.</param>
		public void EnableCopy(bool enable)
		{
			this._copyButton.Enabled = enable;
		}

		/// <summary>Enables or disables the delete button.</summary>
		/// <param name="enable">if set to <c>true</c> the control is enabled.</param>
		public void EnableDelete(bool enable)
		{
			this._deleteButton.Enabled = enable;
		}

		/// <summary>Selects the TB view by name.</summary>
		/// <param name="name">The name.</param>
		public void SelectTbviewByName(string name)
		{
			// LocateByValue returns int.MinValue when no row matches; focus is left as it was in
			// that case.
			int locateByValue = this._gridView.LocateByValue(this._nameGridColumn.FieldName, name);
			if (locateByValue != int.MinValue)
			{
				this._gridView.FocusedRowHandle = locateByValue;
			}
		}

		/// <summary>Sets the grid editable.</summary>
		/// <param name="editable">if set to <c>true</c> sets the grid to be editable.</param>
		public void SetGridEditable(bool editable)
		{
			this._gridView.OptionsBehavior.Editable = editable;
		}

		/// <summary>Handles the Click event of the _newButton control.</summary>
		/// <param name="eventSender">The source of the event.</param>
		/// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void NewButton_Click(object eventSender, EventArgs eventArgs)
		{
			this.HandleNewOrCopy();

			// After the new row is added, SelectedTbview is that row, so the presenter sees the
			// new view.
			this._presenter.HandleTbviewSelected(this.SelectedTbview);
		}

		/// <summary>Handles the Click event of the _deleteButton control.</summary>
		/// <param name="eventSender">The source of the event.</param>
		/// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void DeleteButton_Click(object eventSender, EventArgs eventArgs)
		{
			this._presenter.HandleDelete(this.SelectedTbview);
			// This runs after the delete, so the presenter sees whichever row the grid focuses
			// next, which may be null.
			this._presenter.HandleTbviewSelected(this.SelectedTbview);
		}

		/// <summary>Handles the Click event of the _copyButton control.</summary>
		/// <param name="eventSender">The source of the event.</param>
		/// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CopyButton_Click(object eventSender, EventArgs eventArgs)
		{
			// The copy source is read before AddNewRow moves focus to the new row.
			this.HandleNewOrCopy(this.SelectedTbview);

			this._presenter.HandleTbviewSelected(this.SelectedTbview);
		}

		/// <summary>Handles the new or copy button action.</summary>
		/// <param name="copyFromExisting">The existing TB view to copy from.</param>
		private void HandleNewOrCopy(TbviewViewModel copyFromExisting = null)
		{
			// AddNewRow focuses the new row, so the handle read next belongs to that row and not
			// to the row that was focused before.
			this._gridView.AddNewRow();
			int focusedRowHandle = this._gridView.FocusedRowHandle;

			TbviewViewModel tbview = this._gridView.GetRow(focusedRowHandle) as TbviewViewModel;
			// A null copy source means a plain new view; the presenter picks the initial name from
			// this same argument.
			tbview.CopyFromExisting = copyFromExisting;
			tbview.Name = this._presenter.GetInitialName(copyFromExisting);
			// The name is also pushed through SetRowCellValue so the grid shows it at once, since
			// only setting the property on the row object may not refresh the cell.
			this._gridView.SetRowCellValue(focusedRowHandle, this._nameGridColumn, tbview.Name);
			this._gridView.SelectCell(focusedRowHandle, this._nameGridColumn);

			// This opens the name editor right away, so the user's first keystrokes replace the
			// suggested name.
			this._gridView.ShowEditor();
		}

		/// <summary>Handles the close button click event.</summary>
		/// <param name="eventSender">The source of the event.</param>
		/// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CloseButton_Click(object eventSender, EventArgs eventArgs)
		{
			// Any name that differs from "<new>" under an invariant, case-insensitive comparison
			// passes; a null or empty name is refused. If
			// the focused row is null, SelectedTbview throws here before any check runs.
			if (string.Compare(this.SelectedTbview.Name, "<new>", StringComparison.InvariantCultureIgnoreCase) != 0 && !string.IsNullOrEmpty(this.SelectedTbview.Name))
			{
				this._presenter.HandleClose(this.SelectedTbview);
				this._presenter.HandleTbviewSelected(this.SelectedTbview);
			}
		}

		/// <summary>Enables or disables the close button.</summary>
		/// <param name="enable">if set to <c>true</c> the control is enabled.</param>
		public void EnableClose(bool enable)
		{
			this._closeButton.Enabled = enable;
		}

		#endregion Control event handling

		#region Grid event handling

		/// <summary>Handles the FocusedRowChanged event of the GridView control.</summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="FocusedRowChangedEventArgs" /> instance containing the event data.</param>
		private void GridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// The editor is closed before the presenter reacts, so a half-typed name is not
			// carried over to the new row.
			this._gridView.CloseEditor();

			this._presenter.HandleTbviewSelected(this.SelectedTbview);
		}

		/// <summary>Handles the ValidatingEditor event of the GridView control.</summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="BaseContainerValidateEditorEventArgs" /> instance containing the event data.</param>
		private void GridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			// e.Value holds the text typed into the editor, not yet written to the row, so the row
			// argument is still the saved one.
			ValidationResult validationResult = this._presenter.ValidateName(this.SelectedTbview, e.Value);
			if (!validationResult.IsValid)
			{
				e.Valid = false;
				// Setting Valid to false keeps the editor open with this text until the name is
				// fixed or the edit is cancelled.
				e.ErrorText = validationResult.AccumulateMessages();
			}
		}

		/// <summary>Handles the RowUpdated event of the GridView control.</summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RowObjectEventArgs" /> instance containing the event data.</param>
		private void GridView_RowUpdated(object sender, RowObjectEventArgs e)
		{
			// The editor is closed first so that the presenter reads the committed row state.
			this._gridView.CloseEditor();

			this._presenter.HandleTbviewSelected(this.SelectedTbview);
		}

		/// <summary>Handles the ValidateRow event of the GridView control.</summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ValidateRowEventArgs" /> instance containing the event data.</param>
		private void GridView_ValidateRow(object sender, ValidateRowEventArgs e)
		{
			TbviewViewModel tbviewViewModel = e.Row as TbviewViewModel;
			// This checks the row object's stored name, which lets it catch rows committed without
			// passing through the editor, such as a suggested name that was never edited.
			ValidationResult validationResult = this._presenter.ValidateName(tbviewViewModel, tbviewViewModel.Name);
			if (!validationResult.IsValid)
			{
				// The error is set on the name column so the icon shows beside the bad name; the
				// InvalidateRowCell call after it makes the cell repaint with that icon.
				this._gridView.SetColumnError(this._nameGridColumn, validationResult.AccumulateMessages(), ErrorType.Critical);
				this._gridView.InvalidateRowCell(e.RowHandle, this._nameGridColumn);
				e.Valid = false;
			}
			else
			{
				// Only a row whose name has passed validation is passed on as a pending add.
				this._presenter.HandlePendingAdd(tbviewViewModel);
			}
		}

		/// <summary>Handles the InvalidRowException event of the GridView control.</summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="InvalidRowExceptionEventArgs" /> instance containing the event data.</param>
		private void GridView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
		{
			// With NoAction the grid shows no message box of its own for an invalid row; the
			// column error set in ValidateRow is the only feedback, and focus stays on the row.
			e.ExceptionMode = ExceptionMode.NoAction;
		}

		#endregion Grid event handling

		#endregion Event Handling

		#region Form Instantiation

		/// <summary>Instantiates a new instance of the <see cref="TbviewSetupView"/> class.</summary>
		/// <returns>The new instance.</returns>
		public static TbviewSetupView CreateInstance()
		{
			TbviewSetupView theInstance;
			theInstance = new TbviewSetupView();
			return theInstance;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._toolTip = new System.Windows.Forms.ToolTip(this.components);
			this._deleteButton = new System.Windows.Forms.Button();
			this._copyButton = new System.Windows.Forms.Button();
			this._newButton = new System.Windows.Forms.Button();
			this._closeButton = new System.Windows.Forms.Button();
			this._grid = new DevExpress.XtraGrid.GridControl();
			this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._nameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this._nameTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this._gridLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nameTextEdit)).BeginInit();
			this.SuspendLayout();
			// 
			// _deleteButton
			// 
			this._deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._deleteButton.BackColor = System.Drawing.SystemColors.Control;
			this._deleteButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._deleteButton.Enabled = false;
			this._deleteButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._deleteButton.Image = global::App.Resources.Resources.delete_red_16;
			this._deleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._deleteButton.Location = new System.Drawing.Point(250, 19);
			this._deleteButton.Name = "_deleteButton";
			this._deleteButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._deleteButton.Size = new System.Drawing.Size(66, 23);
			this._deleteButton.TabIndex = 3;
			this._deleteButton.Text = "&Delete";
			this._deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._toolTip.SetToolTip(this._deleteButton, "Delete View");
			this._deleteButton.UseVisualStyleBackColor = true;
			this._deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// _copyButton
			// 
			this._copyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._copyButton.BackColor = System.Drawing.SystemColors.Control;
			this._copyButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._copyButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._copyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._copyButton.Image = global::App.Resources.Resources.new_16;
			this._copyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._copyButton.Location = new System.Drawing.Point(185, 19);
			this._copyButton.Name = "_copyButton";
			this._copyButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._copyButton.Size = new System.Drawing.Size(61, 23);
			this._copyButton.TabIndex = 2;
			this._copyButton.Text = "&Copy";
			this._copyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._toolTip.SetToolTip(this._copyButton, "Create a Copy of a View");
			this._copyButton.UseVisualStyleBackColor = true;
			this._copyButton.Click += new System.EventHandler(this.CopyButton_Click);
			// 
			// _newButton
			// 
			this._newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._newButton.BackColor = System.Drawing.SystemColors.Control;
			this._newButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._newButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._newButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._newButton.Image = global::App.Resources.Resources.new_16;
			this._newButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._newButton.Location = new System.Drawing.Point(130, 19);
			this._newButton.Name = "_newButton";
			this._newButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._newButton.Size = new System.Drawing.Size(56, 23);
			this._newButton.TabIndex = 1;
			this._newButton.Text = "&New";
			this._newButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._toolTip.SetToolTip(this._newButton, "Create New View");
			this._newButton.UseVisualStyleBackColor = true;
			this._newButton.Click += new System.EventHandler(this.NewButton_Click);
			// 
			// _closeButton
			// 
			this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this._closeButton.BackColor = System.Drawing.SystemColors.Control;
			this._closeButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._closeButton.Location = new System.Drawing.Point(244, 253);
			this._closeButton.Name = "_closeButton";
			this._closeButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._closeButton.Size = new System.Drawing.Size(86, 25);
			this._closeButton.TabIndex = 0;
			this._closeButton.Text = "Cl&ose";
			this._closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._toolTip.SetToolTip(this._closeButton, "Close Window");
			this._closeButton.UseVisualStyleBackColor = false;
			this._closeButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// _grid
			// 
			this._grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._grid.Location = new System.Drawing.Point(18, 44);
			this._grid.MainView = this._gridView;
			this._grid.Name = "_grid";
			this._grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._nameTextEdit});
			this._grid.Size = new System.Drawing.Size(301, 192);
			this._grid.TabIndex = 5;
			this._grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridView});
			// 
			// _gridView
			// 
			this._gridView.ActiveFilterEnabled = false;
			this._gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._nameGridColumn});
			this._gridView.GridControl = this._grid;
			this._gridView.Name = "_gridView";
			this._gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this._gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this._gridView.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
			this._gridView.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
			this._gridView.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
			this._gridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
			this._gridView.OptionsCustomization.AllowColumnMoving = false;
			this._gridView.OptionsCustomization.AllowFilter = false;
			this._gridView.OptionsCustomization.AllowGroup = false;
			this._gridView.OptionsCustomization.AllowQuickHideColumns = false;
			this._gridView.OptionsCustomization.AllowSort = false;
			this._gridView.OptionsDetail.AllowZoomDetail = false;
			this._gridView.OptionsDetail.EnableMasterViewMode = false;
			this._gridView.OptionsDetail.ShowDetailTabs = false;
			this._gridView.OptionsDetail.SmartDetailExpand = false;
			this._gridView.OptionsFind.AllowFindPanel = false;
			this._gridView.OptionsLayout.Columns.AddNewColumns = false;
			this._gridView.OptionsLayout.Columns.RemoveOldColumns = false;
			this._gridView.OptionsLayout.StoreAllOptions = true;
			this._gridView.OptionsMenu.EnableColumnMenu = false;
			this._gridView.OptionsMenu.EnableFooterMenu = false;
			this._gridView.OptionsMenu.EnableGroupPanelMenu = false;
			this._gridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
			this._gridView.OptionsMenu.ShowAutoFilterRowItem = false;
			this._gridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this._gridView.OptionsMenu.ShowGroupSortSummaryItems = false;
			this._gridView.OptionsMenu.ShowSplitItem = false;
			this._gridView.OptionsNavigation.EnterMoveNextColumn = true;
			this._gridView.OptionsView.ShowColumnHeaders = false;
			this._gridView.OptionsView.ShowDetailButtons = false;
			this._gridView.OptionsView.ShowGroupPanel = false;
			this._gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this._gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
			this._gridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.GridView_InvalidRowException);
			this._gridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.GridView_ValidateRow);
			this._gridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.GridView_RowUpdated);
			this._gridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.GridView_ValidatingEditor);
			// 
			// _nameGridColumn
			// 
			this._nameGridColumn.Caption = "Name";
			this._nameGridColumn.ColumnEdit = this._nameTextEdit;
			this._nameGridColumn.FieldName = "Name";
			this._nameGridColumn.MinWidth = 75;
			this._nameGridColumn.Name = "_nameGridColumn";
			this._nameGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this._nameGridColumn.OptionsColumn.AllowIncrementalSearch = false;
			this._nameGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._nameGridColumn.OptionsColumn.AllowMove = false;
			this._nameGridColumn.OptionsColumn.AllowShowHide = false;
			this._nameGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this._nameGridColumn.OptionsColumn.ShowCaption = false;
			this._nameGridColumn.Visible = true;
			this._nameGridColumn.VisibleIndex = 0;
			this._nameGridColumn.Width = 131;
			// 
			// _nameTextEdit
			// 
			this._nameTextEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this._nameTextEdit.AutoHeight = false;
			this._nameTextEdit.MaxLength = 49;
			this._nameTextEdit.Name = "_nameTextEdit";
			// 
			// _gridLabel
			// 
			this._gridLabel.AutoSize = true;
			this._gridLabel.Location = new System.Drawing.Point(18, 27);
			this._gridLabel.Name = "_gridLabel";
			this._gridLabel.Size = new System.Drawing.Size(33, 13);
			this._gridLabel.TabIndex = 4;
			this._gridLabel.Text = "&View:";
			// 
			// TbviewSetupView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this._closeButton;
			this.ClientSize = new System.Drawing.Size(346, 292);
			this.Controls.Add(this._gridLabel);
			this.Controls.Add(this._copyButton);
			this.Controls.Add(this._deleteButton);
			this.Controls.Add(this._newButton);
			this.Controls.Add(this._grid);
			this.Controls.Add(this._closeButton);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Location = new System.Drawing.Point(353, 458);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TbviewSetupView";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Trial Balance View Options";
			this.Load += new System.EventHandler(this.Form_Load);
			((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nameTextEdit)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components;
		/// <summary>Tool Tip</summary>
		public System.Windows.Forms.ToolTip _toolTip;
		/// <summary>Close button</summary>
		public System.Windows.Forms.Button _closeButton;
		private DevExpress.XtraGrid.GridControl _grid;
		private DevExpress.XtraGrid.Views.Grid.GridView _gridView;
		private DevExpress.XtraGrid.Columns.GridColumn _nameGridColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _nameTextEdit;
		private System.Windows.Forms.Button _deleteButton;
		private System.Windows.Forms.Button _newButton;
		private System.Windows.Forms.Button _copyButton;
		private Label _gridLabel;
		#endregion
		#endregion

		/// <summary>Shows the dialog.</summary>
		/// <returns>The dialog result.</returns>
		DialogResult ITbviewSetupView.ShowDialog()
		{
			// Explicit implementation so the presenter can show the form modally through the
			// interface alone.
			return this.ShowDialog();
		}
	}
}
