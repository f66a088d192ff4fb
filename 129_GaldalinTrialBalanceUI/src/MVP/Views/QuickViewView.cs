/*
 * Shows a fixed-size dialog where the user picks a trial balance, a grouping and a balance column
 * from three grid drop-downs, and sees five read-only summary figures. The class is a passive
 * view: `_presenter` pushes DataTables into the combos, selects rows through the string setters,
 * and pushes raw figure values that are sent back to `_presenter` for text, alignment and colour.
 * Row selections in the combos are forwarded to matching presenter handlers. On Load, captions are
 * localized, the icon is set, and the presenter refreshes the trial balance. A combo's data source
 * must be assigned before its selection setter is used, because each setter scans only the rows
 * the combo holds at that moment.
 */
#pragma warning disable 612, 618

using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    /// <summary>
    /// Every figure setter, combo change handler and Form_Load calls through `_presenter`, so it
    /// must be assigned before the form loads or any figure is set, or those calls fail with a null
    /// reference.
    /// </summary>
    public class QuickViewView : QuickViewView_Base, IQuickViewView
    {
        #region << Constructors >>
        /// <summary>
        /// Only builds the controls and wires their events; nothing is populated until the Load
        /// event runs Form_Load.
        /// </summary>
        public QuickViewView()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }
        #endregion

        #region << IQuickViewView Interface >>
        /// <summary>
        /// The getter returns the ID cell of the selected row as a string, or an empty string when
        /// no row is selected.
        /// </summary>
        public string TrialBalanceGuid
        {
            get
            {
                try
                {
                    return _trialBalanceCombo.SelectedRow != null ? Convert.ToString(_trialBalanceCombo.SelectedRow.Cells["ID"].Value) : string.Empty;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    // Both the row ID and the incoming value are parsed into Guids and compared as
                    // Guids. Text that differs only in letter case or braces therefore still
                    // matches. The first match wins, and if nothing matches the current selection
                    // is left unchanged.
                    for (int i = 0; i < _trialBalanceCombo.Rows.Count; i++)
                    {
                        String rowIdText = _trialBalanceCombo.Rows[i].Cells["ID"].Value.ToString();
                        Guid rowGuid = new Guid(rowIdText);
                        // Parsing happens inside the loop, so with zero rows a null or malformed
                        // value is never parsed and nothing is thrown. With one or more rows, null
                        // throws ArgumentNullException and malformed text throws FormatException.
                        Guid valueGuid = new Guid(value);

                        if (rowGuid == valueGuid)
                        {
                            _trialBalanceCombo.SelectedRow = _trialBalanceCombo.Rows[i];
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// After binding, TrialBalanceCombo_InitializeLayout hides every column except Name.
        /// </summary>
        public System.Data.DataTable TrialBalanceDataSource
        {
            set
            {
                try
                {
                    _trialBalanceCombo.DataSource = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the combo's displayed text, which comes from the Name column set as
        /// DisplayMember, not the ID.
        /// </summary>
        public string TrialBalanceName
        {
            get
            {
                try
                {
                    return _trialBalanceCombo.Text;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Cells are addressed by position, not by name. The getter reads column 1 and the setter
        /// compares column 0, so both depend on the column order of the table given to
        /// GroupingDataSource.
        /// </summary>
        public string GroupingName
        {
            get
            {
                try
                {
                    return _groupingCombo.SelectedRow != null ? Convert.ToString(_groupingCombo.SelectedRow.Cells[1].Value) : string.Empty;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    // The comparison is ordinal and case-sensitive. Convert.ToString turns a
                    // DBNull or null cell into an empty string, so a null value never matches any
                    // row.
                    for (int i = 0; i < _groupingCombo.Rows.Count; i++)
                    {
                        if (Convert.ToString(_groupingCombo.Rows[i].Cells[0].Value) == value)
                        {
                            _groupingCombo.SelectedRow = _groupingCombo.Rows[i];
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Both the getter and the setter use column 0, so a value read here can be written back to
        /// reselect the same row, provided column 0 values are unique.
        /// </summary>
        public string BalanceAbbreviationName
        {
            get
            {
                try
                {
                    return _balanceAbbreviationCombo.SelectedRow != null ? Convert.ToString(_balanceAbbreviationCombo.SelectedRow.Cells[0].Value) : string.Empty;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            // Same scan as the GroupingName setter: the first row whose column 0 text equals the
            // value is selected, and with no match the selection stays as it was.
            set
            {
                try
                {
                    for (int i = 0; i < _balanceAbbreviationCombo.Rows.Count; i++)
                    {
                        if (Convert.ToString(_balanceAbbreviationCombo.Rows[i].Cells[0].Value) == value)
                        {
                            _balanceAbbreviationCombo.SelectedRow = _balanceAbbreviationCombo.Rows[i];
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// After binding, GroupingCombo_InitializeLayout shows only the GrpName and UID columns.
        /// </summary>
        public System.Data.DataTable GroupingDataSource
        {
            set
            {
                try
                {
                    _groupingCombo.DataSource = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// After binding, BalanceAbbreviationCombo_InitializeLayout shows only the Abbrev column.
        /// </summary>
        public System.Data.DataTable BalanceAbbreviationDataSource
        {
            set
            {
                try
                {
                    _balanceAbbreviationCombo.DataSource = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// The getter returns the formatted label text, not the raw value that was last assigned.
        /// </summary>
        public string ExpenseText
        {
            get
            {
                try
                {
                    return _expenseText.Text;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    System.Drawing.ContentAlignment Align;
                    System.Drawing.Color Color;
                    bool TestDataType = true;
                    double celltext = 0;
                    // GetLabelText returns the display text and also outputs a number and a flag.
                    // SetLabelFormat needs those two outputs to choose alignment and colour, so
                    // the two calls must stay in this order.
                    _expenseText.Text = _presenter.GetLabelText(value, out celltext, out TestDataType);

                    _presenter.SetLabelFormat(out Align, out Color, (double)celltext, TestDataType);
                    _expenseText.TextAlign = Align;
                    _expenseText.ForeColor = Color;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same two-step presenter formatting as ExpenseText, applied to the net income label.
        /// </summary>
        public string NetincomeText
        {
            get
            {
                try
                {
                    return _netincomeText.Text;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    System.Drawing.ContentAlignment Align;
                    System.Drawing.Color color;
                    bool TestDataType = true;
                    double celltext = 0;
                    _netincomeText.Text = _presenter.GetLabelText(value, out celltext, out TestDataType);

                    _presenter.SetLabelFormat(out Align, out color, (double)celltext, TestDataType);
                    _netincomeText.TextAlign = Align;
                    _netincomeText.ForeColor = color;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same two-step presenter formatting as ExpenseText, applied to the revenue label.
        /// </summary>
        public string RevenueText
        {
            get
            {
                try
                {
                    return _revenueText.Text;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    System.Drawing.ContentAlignment Align;
                    System.Drawing.Color color;
                    bool TestDataType = true;
                    double celltext = 0;
                    _revenueText.Text = _presenter.GetLabelText(value, out celltext, out TestDataType);

                    _presenter.SetLabelFormat(out Align, out color, (double)celltext, TestDataType);
                    _revenueText.TextAlign = Align;
                    _revenueText.ForeColor = color;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same two-step presenter formatting as ExpenseText, applied to
        /// `_liabilityAndEquilityText`.
        /// </summary>
        public string LiabilityAndEquityText
        {
            get
            {
                try
                {
                    return _liabilityAndEquilityText.Text;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    System.Drawing.ContentAlignment Align;
                    System.Drawing.Color color;
                    bool TestDataType = true;
                    double celltext = 0;
                    _liabilityAndEquilityText.Text = _presenter.GetLabelText(value, out celltext, out TestDataType);

                    _presenter.SetLabelFormat(out Align, out color, (double)celltext, TestDataType);
                    _liabilityAndEquilityText.TextAlign = Align;
                    _liabilityAndEquilityText.ForeColor = color;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same two-step presenter formatting as ExpenseText, applied to the assets label.
        /// </summary>
        public string AssetsText
        {
            get
            {
                try
                {
                    return _assetsText.Text;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    System.Drawing.ContentAlignment Align;
                    System.Drawing.Color color;
                    bool TestDataType = true;
                    double celltext = 0;
                    _assetsText.Text = _presenter.GetLabelText(value, out celltext, out TestDataType);

                    _presenter.SetLabelFormat(out Align, out color, (double)celltext, TestDataType);
                    _assetsText.TextAlign = Align;
                    _assetsText.ForeColor = color;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }
        #endregion

        #region << Private Methods >>
        /// <summary>
        /// Shared by the F1 handler and the Help button, so both open the same topic from the main
        /// help path.
        /// </summary>
        private void LaunchHelp()
        {
            try
            {
                Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, (284));
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Overwrites the designer captions with localized text. Each lookup pairs `_formId` with a
        /// per-caption number, and the designer text is used only until this runs.
        /// </summary>
        private void LoadLocale()
        {
            try
            {
                Text = Localizer.GetFormText(_formId, (1040));
            
                //frames captions
                _frame.Text = Localizer.GetFormText(_formId, (1045));

                //labels and buttons captions
                _groupingLbl.Text = Localizer.GetFormText(_formId, (1050));
                _balanceLbl.Text = Localizer.GetFormText(_formId, (1055));
                _assetsLbl.Text = Localizer.GetFormText(_formId, (1060));
                _liabilityAndEquityLbl.Text = Localizer.GetFormText(_formId, (1065));
                _revenueLbl.Text = Localizer.GetFormText(_formId, (1070));
                _expenseLbl.Text = Localizer.GetFormText(_formId, (1075));
                _netIncomeLbl.Text = Localizer.GetFormText(_formId, (1080));
                _okButton.Text = Localizer.GetFormText(_formId, (1085));
                _helpButton.Text = Localizer.GetFormText(_formId, (1090));
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region << Event handlers >>
        /// <summary>
        /// It is public but wired to Load in InitializeComponent. Captions and icon are set first,
        /// and the presenter refresh runs last, after the form is fully captioned.
        /// </summary>
        public void Form_Load(Object sender, EventArgs e)
        {
            try
            {
                LoadLocale();
                base.Icon = GlobalResources.MainIcon;
 
                _presenter.RefreshView_TrialBalance();
            }
            catch (Exception ex)
            {
                throw;
            }
        }   //Form_Load

        /// <summary>
        /// Raised on F1; KeyPreview is enabled in InitializeComponent.
        /// </summary>
        private void FormQuickView_HelpRequested(Object sender, HelpEventArgs hlpevent)
        {
            try
            {
                this.LaunchHelp();
            }
            catch(Exception ex)
            {
                throw;
            }
        }

        private void HelpButton_Click(Object eventSender, EventArgs eventArgs)
        {
            try
            {
                this.LaunchHelp();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Wired to RowSelected rather than a text change, so it runs whenever the selected row
        /// changes.
        /// </summary>
        private void TrialBalanceCombo_Change(Object eventSender, EventArgs eventArgs)
        {
            try
            {
                _presenter.HandleTrialBalanceChange();
            }
            catch(Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Every column and the header row are hidden first, then only Name is shown again. If the
        /// table has no Name column, the drop-down rows show no visible column.
        /// </summary>
        private void TrialBalanceCombo_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            try
            {
                foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn col in e.Layout.Bands[0].Columns)
                {
                    col.Hidden = true;
                }

                e.Layout.Bands[0].ColHeadersVisible = false;

                if (e.Layout.Bands[0].Columns.Exists("Name"))
                {
                    e.Layout.Bands[0].Columns["Name"].Hidden = false;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void GroupingCombo_Change(Object eventSender, EventArgs eventArgs)
        {
            try
            {
                _presenter.HandleGroupingChange();
            }
            catch(Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Shows only GrpName at width 180 and UID at width 50, centred. Either one is skipped when
        /// absent from the bound table.
        /// </summary>
        private void GroupingCombo_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            try
            {
                foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn col in e.Layout.Bands[0].Columns)
                {
                    col.Hidden = true;
                }

                e.Layout.Bands[0].ColHeadersVisible = false;

                if (e.Layout.Bands[0].Columns.Exists("GrpName"))
                {
                    e.Layout.Bands[0].Columns["GrpName"].Hidden = false;
                    e.Layout.Bands[0].Columns["GrpName"].Width = 180;
                }


                if (e.Layout.Bands[0].Columns.Exists("UID"))
                {
                    e.Layout.Bands[0].Columns["UID"].Hidden = false;
                    e.Layout.Bands[0].Columns["UID"].Width = 50;
                    e.Layout.Bands[0].Columns["UID"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                }
            }
            catch(Exception ex)
            {
                throw;
            }
        }

        private void BalanceAbbreviationCombo_Change(Object eventSender, EventArgs eventArgs)
        {
            try
            {
                _presenter.HandleBalanceAbbreviationChange();
            }
            catch(Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Shows only Abbrev at width 210; with no Abbrev column, no column is visible.
        /// </summary>
        private void BalanceAbbreviationCombo_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            try
            {
                foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn col in e.Layout.Bands[0].Columns)
                {
                    col.Hidden = true;
                }

                e.Layout.Bands[0].ColHeadersVisible = false;

                if (e.Layout.Bands[0].Columns.Exists("Abbrev"))
                {
                    e.Layout.Bands[0].Columns["Abbrev"].Hidden = false;
                    e.Layout.Bands[0].Columns["Abbrev"].Width = 210;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }




        #endregion

        #region << Windows Form Designer generated code >>
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTipMain;
        /// <summary>
        /// Displays Name and uses ID as its value; TrialBalanceGuid parses the ID cells as Guids.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo _trialBalanceCombo;
        public System.Windows.Forms.Button _helpButton;
		public System.Windows.Forms.Button _okButton;
        /// <summary>
        /// Displays Abbrev and uses UID as its value.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo _balanceAbbreviationCombo;
        /// <summary>
        /// Displays GrpName and uses UID as its value.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo _groupingCombo;
        public System.Windows.Forms.Label _liabilityAndEquilityText;
		public System.Windows.Forms.Label _liabilityAndEquityLbl;
		public System.Windows.Forms.Label _groupingLbl;
        public System.Windows.Forms.Label _expenseText;
		public System.Windows.Forms.Label _expenseLbl;
        public System.Windows.Forms.Label _revenueLbl;
        public System.Windows.Forms.Label _revenueText;
        public System.Windows.Forms.Label _assetsText;
		public System.Windows.Forms.Label _assetsLbl;
		public System.Windows.Forms.Label _balanceLbl;
		public System.Windows.Forms.Label _netIncomeLbl;
        public System.Windows.Forms.Label _netincomeText;

        public System.Windows.Forms.GroupBox _frame;
        /// <summary>
        /// Builds the controls inside one unnamed panel. It attaches the same BeforeDropDown and
        /// mouse enter/leave handlers to all three combos, and a separate RowSelected and
        /// InitializeLayout handler to each. The OK button has DialogResult Cancel and is both
        /// AcceptButton and CancelButton, so Enter, Esc and the button all close the dialog with
        /// Cancel.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			System.Windows.Forms.Panel _panelQuickView;
			_panelQuickView = new System.Windows.Forms.Panel();
			this._trialBalanceCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this._helpButton = new System.Windows.Forms.Button();
			this._frame = new System.Windows.Forms.GroupBox();
			this._balanceAbbreviationCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this._groupingCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this._liabilityAndEquilityText = new System.Windows.Forms.Label();
			this._liabilityAndEquityLbl = new System.Windows.Forms.Label();
			this._groupingLbl = new System.Windows.Forms.Label();
			this._expenseText = new System.Windows.Forms.Label();
			this._expenseLbl = new System.Windows.Forms.Label();
			this._revenueLbl = new System.Windows.Forms.Label();
			this._revenueText = new System.Windows.Forms.Label();
			this._assetsText = new System.Windows.Forms.Label();
			this._assetsLbl = new System.Windows.Forms.Label();
			this._balanceLbl = new System.Windows.Forms.Label();
			this._netIncomeLbl = new System.Windows.Forms.Label();
			this._netincomeText = new System.Windows.Forms.Label();
			this._okButton = new System.Windows.Forms.Button();
			this.ToolTipMain = new System.Windows.Forms.ToolTip(this.components);
			_panelQuickView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._trialBalanceCombo)).BeginInit();
			this._frame.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._balanceAbbreviationCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._groupingCombo)).BeginInit();
			this.SuspendLayout();
			// 
			// _panelQuickView
			// 
			_panelQuickView.Controls.Add(this._trialBalanceCombo);
			_panelQuickView.Controls.Add(this._helpButton);
			_panelQuickView.Controls.Add(this._frame);
			_panelQuickView.Controls.Add(this._okButton);
			_panelQuickView.Location = new System.Drawing.Point(12, 13);
			_panelQuickView.Name = "_panelQuickView";
			_panelQuickView.Size = new System.Drawing.Size(371, 282);
			_panelQuickView.TabIndex = 4;
			// 
			// _trialBalanceCombo
			// 
			this._trialBalanceCombo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			appearance1.BorderAlpha = Infragistics.Win.Alpha.Transparent;
			this._trialBalanceCombo.DisplayLayout.Override.CellAppearance = appearance1;
			appearance2.BorderColor = System.Drawing.Color.LightGray;
			this._trialBalanceCombo.DisplayLayout.Override.RowAppearance = appearance2;
			this._trialBalanceCombo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this._trialBalanceCombo.DisplayMember = "Name";
			this._trialBalanceCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this._trialBalanceCombo.Location = new System.Drawing.Point(0, 0);
			this._trialBalanceCombo.Name = "_trialBalanceCombo";
			this._trialBalanceCombo.Size = new System.Drawing.Size(286, 22);
			this._trialBalanceCombo.TabIndex = 2;
			this._trialBalanceCombo.ValueMember = "ID";
			this._trialBalanceCombo.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.TrialBalanceCombo_InitializeLayout);
			this._trialBalanceCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.Set_BeforeDropDown);
			this._trialBalanceCombo.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.TrialBalanceCombo_Change);
			this._trialBalanceCombo.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseEnterElement);
			this._trialBalanceCombo.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseLeaveElement);
			// 
			// _helpButton
			// 
			this._helpButton.BackColor = System.Drawing.SystemColors.Control;
			this._helpButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._helpButton.Location = new System.Drawing.Point(301, 36);
			this._helpButton.Name = "_helpButton";
			this._helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._helpButton.Size = new System.Drawing.Size(67, 27);
			this._helpButton.TabIndex = 1;
			this._helpButton.Text = "&Help";
			this._helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._helpButton.UseVisualStyleBackColor = false;
			this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
			// 
			// _frame
			// 
			this._frame.BackColor = System.Drawing.SystemColors.Control;
			this._frame.Controls.Add(this._balanceAbbreviationCombo);
			this._frame.Controls.Add(this._groupingCombo);
			this._frame.Controls.Add(this._liabilityAndEquilityText);
			this._frame.Controls.Add(this._liabilityAndEquityLbl);
			this._frame.Controls.Add(this._groupingLbl);
			this._frame.Controls.Add(this._expenseText);
			this._frame.Controls.Add(this._expenseLbl);
			this._frame.Controls.Add(this._revenueLbl);
			this._frame.Controls.Add(this._revenueText);
			this._frame.Controls.Add(this._assetsText);
			this._frame.Controls.Add(this._assetsLbl);
			this._frame.Controls.Add(this._balanceLbl);
			this._frame.Controls.Add(this._netIncomeLbl);
			this._frame.Controls.Add(this._netincomeText);
			this._frame.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frame.Location = new System.Drawing.Point(0, 31);
			this._frame.Name = "_frame";
			this._frame.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._frame.Size = new System.Drawing.Size(286, 246);
			this._frame.TabIndex = 3;
			this._frame.TabStop = false;
			this._frame.Text = "Select a column balance";
			// 
			// _balanceAbbreviationCombo
			// 
			this._balanceAbbreviationCombo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			appearance3.BorderAlpha = Infragistics.Win.Alpha.Transparent;
			this._balanceAbbreviationCombo.DisplayLayout.Override.CellAppearance = appearance3;
			appearance4.BorderColor = System.Drawing.Color.LightGray;
			this._balanceAbbreviationCombo.DisplayLayout.Override.RowAppearance = appearance4;
			this._balanceAbbreviationCombo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this._balanceAbbreviationCombo.DisplayMember = "Abbrev";
			this._balanceAbbreviationCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this._balanceAbbreviationCombo.Location = new System.Drawing.Point(86, 49);
			this._balanceAbbreviationCombo.Name = "_balanceAbbreviationCombo";
			this._balanceAbbreviationCombo.Size = new System.Drawing.Size(191, 22);
			this._balanceAbbreviationCombo.TabIndex = 3;
			this._balanceAbbreviationCombo.ValueMember = "UID";
			this._balanceAbbreviationCombo.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.BalanceAbbreviationCombo_InitializeLayout);
			this._balanceAbbreviationCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.Set_BeforeDropDown);
			this._balanceAbbreviationCombo.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.BalanceAbbreviationCombo_Change);
			this._balanceAbbreviationCombo.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseEnterElement);
			this._balanceAbbreviationCombo.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseLeaveElement);
			// 
			// _groupingCombo
			// 
			this._groupingCombo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			this._groupingCombo.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this._groupingCombo.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			this._groupingCombo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this._groupingCombo.DisplayMember = "GrpName";
			this._groupingCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this._groupingCombo.Location = new System.Drawing.Point(86, 20);
			this._groupingCombo.Name = "_groupingCombo";
			this._groupingCombo.Size = new System.Drawing.Size(191, 22);
			this._groupingCombo.TabIndex = 2;
			this._groupingCombo.ValueMember = "UID";
			this._groupingCombo.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.GroupingCombo_InitializeLayout);
			this._groupingCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.Set_BeforeDropDown);
			this._groupingCombo.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.GroupingCombo_Change);
			this._groupingCombo.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseEnterElement);
			this._groupingCombo.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseLeaveElement);
			// 
			// _liabilityAndEquilityText
			// 
			this._liabilityAndEquilityText.BackColor = System.Drawing.SystemColors.Control;
			this._liabilityAndEquilityText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._liabilityAndEquilityText.Cursor = System.Windows.Forms.Cursors.Default;
			this._liabilityAndEquilityText.ForeColor = System.Drawing.SystemColors.ControlText;
			this._liabilityAndEquilityText.Location = new System.Drawing.Point(86, 112);
			this._liabilityAndEquilityText.Name = "_liabilityAndEquilityText";
			this._liabilityAndEquilityText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._liabilityAndEquilityText.Size = new System.Drawing.Size(191, 25);
			this._liabilityAndEquilityText.TabIndex = 17;
			// 
			// _liabilityAndEquityLbl
			// 
			this._liabilityAndEquityLbl.BackColor = System.Drawing.SystemColors.Control;
			this._liabilityAndEquityLbl.Cursor = System.Windows.Forms.Cursors.Default;
			this._liabilityAndEquityLbl.ForeColor = System.Drawing.SystemColors.ControlText;
			this._liabilityAndEquityLbl.Location = new System.Drawing.Point(12, 112);
			this._liabilityAndEquityLbl.Name = "_liabilityAndEquityLbl";
			this._liabilityAndEquityLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._liabilityAndEquityLbl.Size = new System.Drawing.Size(62, 29);
			this._liabilityAndEquityLbl.TabIndex = 16;
			this._liabilityAndEquityLbl.Text = "Liabilities && Equity:";
			// 
			// _groupingLbl
			// 
			this._groupingLbl.BackColor = System.Drawing.SystemColors.Control;
			this._groupingLbl.Cursor = System.Windows.Forms.Cursors.Default;
			this._groupingLbl.ForeColor = System.Drawing.SystemColors.ControlText;
			this._groupingLbl.Location = new System.Drawing.Point(12, 26);
			this._groupingLbl.Name = "_groupingLbl";
			this._groupingLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._groupingLbl.Size = new System.Drawing.Size(60, 16);
			this._groupingLbl.TabIndex = 15;
			this._groupingLbl.Text = "Grouping:";
			// 
			// _expenseText
			// 
			this._expenseText.BackColor = System.Drawing.SystemColors.Control;
			this._expenseText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._expenseText.Cursor = System.Windows.Forms.Cursors.Default;
			this._expenseText.ForeColor = System.Drawing.SystemColors.ControlText;
			this._expenseText.Location = new System.Drawing.Point(86, 172);
			this._expenseText.Name = "_expenseText";
			this._expenseText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._expenseText.Size = new System.Drawing.Size(191, 25);
			this._expenseText.TabIndex = 14;
			// 
			// _expenseLbl
			// 
			this._expenseLbl.BackColor = System.Drawing.SystemColors.Control;
			this._expenseLbl.Cursor = System.Windows.Forms.Cursors.Default;
			this._expenseLbl.ForeColor = System.Drawing.SystemColors.ControlText;
			this._expenseLbl.Location = new System.Drawing.Point(12, 176);
			this._expenseLbl.Name = "_expenseLbl";
			this._expenseLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._expenseLbl.Size = new System.Drawing.Size(52, 25);
			this._expenseLbl.TabIndex = 13;
			this._expenseLbl.Text = "Expense:";
			// 
			// _revenueLbl
			// 
			this._revenueLbl.BackColor = System.Drawing.SystemColors.Control;
			this._revenueLbl.Cursor = System.Windows.Forms.Cursors.Default;
			this._revenueLbl.ForeColor = System.Drawing.SystemColors.ControlText;
			this._revenueLbl.Location = new System.Drawing.Point(12, 146);
			this._revenueLbl.Name = "_revenueLbl";
			this._revenueLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._revenueLbl.Size = new System.Drawing.Size(58, 18);
			this._revenueLbl.TabIndex = 12;
			this._revenueLbl.Text = "Revenue:";
			// 
			// _revenueText
			// 
			this._revenueText.BackColor = System.Drawing.SystemColors.Control;
			this._revenueText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._revenueText.Cursor = System.Windows.Forms.Cursors.Default;
			this._revenueText.ForeColor = System.Drawing.SystemColors.ControlText;
			this._revenueText.Location = new System.Drawing.Point(86, 142);
			this._revenueText.Name = "_revenueText";
			this._revenueText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._revenueText.Size = new System.Drawing.Size(191, 25);
			this._revenueText.TabIndex = 11;
			// 
			// _assetsText
			// 
			this._assetsText.BackColor = System.Drawing.SystemColors.Control;
			this._assetsText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._assetsText.Cursor = System.Windows.Forms.Cursors.Default;
			this._assetsText.ForeColor = System.Drawing.SystemColors.ControlText;
			this._assetsText.Location = new System.Drawing.Point(86, 82);
			this._assetsText.Name = "_assetsText";
			this._assetsText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._assetsText.Size = new System.Drawing.Size(191, 25);
			this._assetsText.TabIndex = 10;
			// 
			// _assetsLbl
			// 
			this._assetsLbl.BackColor = System.Drawing.SystemColors.Control;
			this._assetsLbl.Cursor = System.Windows.Forms.Cursors.Default;
			this._assetsLbl.ForeColor = System.Drawing.SystemColors.ControlText;
			this._assetsLbl.Location = new System.Drawing.Point(12, 83);
			this._assetsLbl.Name = "_assetsLbl";
			this._assetsLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._assetsLbl.Size = new System.Drawing.Size(58, 18);
			this._assetsLbl.TabIndex = 9;
			this._assetsLbl.Text = "Assets:";
			// 
			// _balanceLbl
			// 
			this._balanceLbl.BackColor = System.Drawing.SystemColors.Control;
			this._balanceLbl.Cursor = System.Windows.Forms.Cursors.Default;
			this._balanceLbl.ForeColor = System.Drawing.SystemColors.ControlText;
			this._balanceLbl.Location = new System.Drawing.Point(12, 52);
			this._balanceLbl.Name = "_balanceLbl";
			this._balanceLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._balanceLbl.Size = new System.Drawing.Size(50, 16);
			this._balanceLbl.TabIndex = 8;
			this._balanceLbl.Text = "Balance:";
			// 
			// _netIncomeLbl
			// 
			this._netIncomeLbl.BackColor = System.Drawing.SystemColors.Control;
			this._netIncomeLbl.Cursor = System.Windows.Forms.Cursors.Default;
			this._netIncomeLbl.ForeColor = System.Drawing.SystemColors.ControlText;
			this._netIncomeLbl.Location = new System.Drawing.Point(12, 202);
			this._netIncomeLbl.Name = "_netIncomeLbl";
			this._netIncomeLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._netIncomeLbl.Size = new System.Drawing.Size(72, 39);
			this._netIncomeLbl.TabIndex = 7;
			this._netIncomeLbl.Text = "Net (Income) Loss:";
			// 
			// _netincomeText
			// 
			this._netincomeText.BackColor = System.Drawing.SystemColors.Control;
			this._netincomeText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._netincomeText.Cursor = System.Windows.Forms.Cursors.Default;
			this._netincomeText.ForeColor = System.Drawing.SystemColors.ControlText;
			this._netincomeText.Location = new System.Drawing.Point(86, 202);
			this._netincomeText.Name = "_netincomeText";
			this._netincomeText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._netincomeText.Size = new System.Drawing.Size(191, 25);
			this._netincomeText.TabIndex = 6;
			// 
			// _okButton
			// 
			this._okButton.BackColor = System.Drawing.SystemColors.Control;
			this._okButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._okButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._okButton.Location = new System.Drawing.Point(301, 0);
			this._okButton.Name = "_okButton";
			this._okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._okButton.Size = new System.Drawing.Size(67, 27);
			this._okButton.TabIndex = 0;
			this._okButton.Text = "OK";
			this._okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._okButton.UseVisualStyleBackColor = false;
			// 
			// QuickViewView
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this._okButton;
			this.ClientSize = new System.Drawing.Size(381, 295);
			this.Controls.Add(_panelQuickView);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(3, 22);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(397, 333);
			this.Name = "QuickViewView";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "QuickView";
			this.Load += new System.EventHandler(this.Form_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormQuickView_HelpRequested);
			_panelQuickView.ResumeLayout(false);
			_panelQuickView.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._trialBalanceCombo)).EndInit();
			this._frame.ResumeLayout(false);
			this._frame.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._balanceAbbreviationCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._groupingCombo)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion

        #region << Private Members >>
        /// <summary>
        /// Passed with every caption number to Localizer.GetFormText.
        /// </summary>
        private const int _formId = 1200;
        private int _hwndHelp = 0;
        #endregion

        #region << Private Methods >>

        /// <summary>
        /// Shared by all three combos. Before the list opens, it resets the selected-row colours to
        /// menu highlight with white text, undoing the white-and-black that Combo_MouseEnterElement
        /// may have left from the last hover.
        /// </summary>
        private void Set_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ((Infragistics.Win.UltraWinGrid.UltraCombo)sender).DisplayLayout.DefaultSelectedBackColor = System.Drawing.SystemColors.MenuHighlight;
                ((Infragistics.Win.UltraWinGrid.UltraCombo)sender).DisplayLayout.DefaultSelectedForeColor = System.Drawing.Color.White;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Shared hover handler for all three combos; the sender cast assumes it is attached only
        /// to these combos. On entering a row, the selected row's default highlight is switched to
        /// white-on-black so only the hovered row looks highlighted. The highlight is kept when the
        /// hovered row is the selected one.
        /// </summary>
        private void Combo_MouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            try
            {
                // GetContext returns null when the element is not inside a grid row, such as the
                // edit portion, and then nothing is changed.
                Infragistics.Win.UltraWinGrid.UltraGridRow row = (Infragistics.Win.UltraWinGrid.UltraGridRow)e.Element.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow));
                if (row != null)
                {
                    ((Infragistics.Win.UltraWinGrid.UltraCombo)sender).DisplayLayout.DefaultSelectedBackColor = System.Drawing.Color.White;
                    ((Infragistics.Win.UltraWinGrid.UltraCombo)sender).DisplayLayout.DefaultSelectedForeColor = System.Drawing.Color.Black;

                    if (((Infragistics.Win.UltraWinGrid.UltraCombo)sender).SelectedRow != null)
                    {
                        // Rows are compared by Index. For example, hovering row 2 while row 2 is
                        // selected keeps the menu-highlight colours.
                        if (row.Index == ((Infragistics.Win.UltraWinGrid.UltraCombo)sender).SelectedRow.Index)
                        {
                            ((Infragistics.Win.UltraWinGrid.UltraCombo)sender).DisplayLayout.DefaultSelectedBackColor = System.Drawing.SystemColors.MenuHighlight;
                            ((Infragistics.Win.UltraWinGrid.UltraCombo)sender).DisplayLayout.DefaultSelectedForeColor = System.Drawing.Color.White;
                        }
                    }

                    // This per-row appearance stays until Combo_MouseLeaveElement resets it.
                    row.CellAppearance.BackColor = System.Drawing.SystemColors.MenuHighlight;
                    row.CellAppearance.ForeColor = System.Drawing.Color.White;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Resets the row to white background and black text, not to whatever colours it had before
        /// the hover.
        /// </summary>
        private void Combo_MouseLeaveElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            try
            {
                Infragistics.Win.UltraWinGrid.UltraGridRow row = (Infragistics.Win.UltraWinGrid.UltraGridRow)e.Element.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow));
                if (row != null)
                {
                    row.CellAppearance.BackColor = System.Drawing.Color.White;
                    row.CellAppearance.ForeColor = System.Drawing.Color.Black;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion
    }
}
