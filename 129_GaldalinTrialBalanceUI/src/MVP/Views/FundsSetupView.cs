/*
 * Edits the fund setup of one fund trial balance in a dialog with Fund Mask, Fund Types, Fund
 * Subtypes, Funds and Accounts tabs, all sharing one DataHelper. Choosing a trial balance starts a
 * cascade: the helper gets the new id, fund data is reloaded, the period combo is filled, which
 * fills balance types, which loads the chart of accounts. The five tab controls are then refreshed
 * and enabled or disabled by the read-only state. Switching trial balance or tab, and closing,
 * first ask the active tab's control whether unsaved work should cancel the move. Changed is set
 * when a trial balance's stored last-updated time is later than the time the list was loaded.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.UserControls;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class FundsSetupView : FundsSetupView_Base, IFundsSetupView, IGenericBaseView<FundsSetupPresenter>
    {
        #region Members
        /// <summary>
        /// Passed to the helper's loads and turned into a Guid for the workpaper checks.
        /// </summary>
        public BinderGuid BinderGuid;

        #region Trial balance fields
        /// <summary>
        /// Is -1 when the constructor gets no workpaper guid; the TrialBalanceIntId setter then
        /// selects the first item.
        /// </summary>
        private readonly long _initialTrialBalanceIntId;
        /// <summary>
        /// Starts at 0, so the first selection's UpdateChanged call does nothing, because
        /// UpdateChanged skips 0.
        /// </summary>
        private long _previousTrialBalanceIntId;
        /// <summary>
        /// UTC time of the last trial balance list load, compared with each trial balance's
        /// last-updated time.
        /// </summary>
        private DateTime _initialDateTime;
        /// <summary>
        /// Only ever set to true here, never cleared.
        /// </summary>
        public bool Changed;
        #endregion

        private readonly UI.Helpers.DataHelper _dataHelper = new UI.Helpers.DataHelper();

        /// <summary>
        /// Exists only while the selected workpaper is in a shared file room and not carbon; it is
        /// disposed on every trial balance change.
        /// </summary>
        private LiveEditorManager _liveEditorMgr;

        /// <summary>
        /// Passed to EnableDisable of every tab control in RefreshViewFunds.
        /// </summary>
        private bool _isTrialBalanceReadOnly;
        #endregion

        #region Designer fields
        private System.ComponentModel.IContainer components = null;
        private ComboBoxEx _trialBalanceComboBox;
        private ComboBoxEx _periodComboBox;
        private ComboBoxEx _balanceTypeComboBox;
        private System.Windows.Forms.Label lblTrialBalance;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Label periodLabel;
        private System.Windows.Forms.Label balanceTypeLabel;
        private System.Windows.Forms.Panel panel1;
        private FundsMaskControl _fundsMaskControl;
        private FundTypeControl _fundTypeControl;
        private FundSubTypeControl _fundSubTypeControl;
        private FundsControl _fundControl;
        private AccountControl _accountControl;
        private DevExpress.XtraTab.XtraTabPage _accountTabPage;
        private DevExpress.XtraTab.XtraTabPage _fundSubtypeTabPage;
        private DevExpress.XtraTab.XtraTabPage _fundTabPage;
        private DevExpress.XtraTab.XtraTabPage _fundTypeTabPage;
        private DevExpress.XtraTab.XtraTabControl _tabControl;
        #endregion

        #region Constructor, RefreshView etc
        public UI.Helpers.DataHelper DataHelper
        {
            get { return _dataHelper; }
        }

        public Guid WorkpaperGuid
        {
            // The cast assumes the list items are WorkPaperItem, as loaded by LoadAllFundTb; with
            // no selection the result is Guid.Empty.
            get { return _trialBalanceComboBox.SelectedIndex != -1 ? ((BL.Entities.WorkPaperItem)_trialBalanceComboBox.SelectedItem).WPGuid : Guid.Empty; }
        }

        public long TrialBalanceIntId
        {
            get { return _trialBalanceComboBox.SelectedIndex != -1 ? (long)_trialBalanceComboBox.SelectedValue : 0; }
            set
            {
                // A value of -1 means no preselection. If the value is -1 or not in the list, the
                // index stays -1 and the first item is chosen, which raises SelectedIndexChanged
                // and the whole cascade.
                if (value != -1)
                    _trialBalanceComboBox.SelectedValue = value;

                if (_trialBalanceComboBox.SelectedIndex == -1)
                    _trialBalanceComboBox.SelectedIndex = 0;
            }
        }

        public int PeriodNo
        {
            get { return _periodComboBox.SelectedIndex != -1 ? (int)_periodComboBox.SelectedValue : 0; }
        }

        public int BalanceTypePeriodMappingIntId
        {
            // Has no guard for an empty selection; it relies on RefreshViewBalanceType having
            // selected index 0 first.
            get { return (int)_balanceTypeComboBox.SelectedValue; }
        }

        public FundsSetupView(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            this.BinderGuid = binderGuid;

            // Turns the workpaper guid, read as a string, into a trial balance id before any
            // controls exist; an empty guid gives -1.
            _initialTrialBalanceIntId = string.IsNullOrEmpty(workpaperGuid) ? -1 : _dataHelper.GetTrialbalanceIntIdFromTbGuid(binderGuid, workpaperGuid);

            InitializeComponent();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// The helper and the live editor manager are disposed whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            _dataHelper?.Dispose();
            if (_liveEditorMgr != null)
                _liveEditorMgr.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Events

        #region Form

        private void Form_Load(object sender, EventArgs e)
        {
            this.Icon = GlobalResources.MainIcon;
            RefreshView();
        }

        /// <summary>
        /// UpdateChanged runs even when the close is cancelled, so Changed can be set by a close
        /// that does not happen.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = CancelForUnsavedWork();
            if (_trialBalanceComboBox.SelectedIndex != -1)
                UpdateChanged(TrialBalanceIntId);
        }
        #endregion

        #region Refreshing View
        public void RefreshView()
        {
            RefreshViewTrialBalance();
        }

        public void RefreshViewTrialBalance()
        {
            // The timestamp is taken before the list loads, so any update saved after this moment
            // counts as a change.
            _initialDateTime = DateTime.UtcNow;
            _trialBalanceComboBox.DataSource = _dataHelper.LoadAllFundTb(BinderGuid, false);

            TrialBalanceIntId = _initialTrialBalanceIntId;
        }

        public void RefreshViewPeriod()
        {
            // The two lambdas detach and reattach the period handler around the rebind.
            // RefreshViewBalanceType is then called explicitly, once, not through the event.
            using (new ScopeAction(() => _periodComboBox.SelectedIndexChanged -= PeriodComboBox_SelectedIndexChanged, () => _periodComboBox.SelectedIndexChanged += PeriodComboBox_SelectedIndexChanged))
            {
                _periodComboBox.DataSource = DataHelper.GetPriorPeriods(TrialBalanceIntId);
                _periodComboBox.SelectedIndex = 0;

                RefreshViewBalanceType();
            }
        }

        public void RefreshViewBalanceType()
        {
            // Same pattern for balance types, so the accounts load once, for index 0.
            using (new ScopeAction(() => _balanceTypeComboBox.SelectedIndexChanged -= BalanceTypeComboBox_SelectedIndexChanged, () => _balanceTypeComboBox.SelectedIndexChanged += BalanceTypeComboBox_SelectedIndexChanged))
            {
                _balanceTypeComboBox.DataSource = DataHelper.GetBalanceTypes(TrialBalanceIntId, PeriodNo);
                _balanceTypeComboBox.SelectedIndex = 0;

                RefreshViewAccounts();
            }
        }

        public void RefreshViewFundData()
        {
            // Fund types, subtypes and funds are set up before the mask. The type/subtype pairing
            // is only needed here when the Funds tab is showing, since entering that tab sets it
            // up anyway.
            _dataHelper.SetUpFundType();
            _dataHelper.SetUpFundSubType();
            _dataHelper.SetUpFund();
            _dataHelper.GetFundMask();
            if (_tabControl.SelectedTabPage == _fundTabPage)
                DataHelper.SetUpFundTypeSubType();
        }

        public void RefreshViewFunds()
        {
            _fundsMaskControl.RefreshControl();
            _fundsMaskControl.EnableDisable(_isTrialBalanceReadOnly);

            _fundTypeControl.RefreshControl();
            _fundTypeControl.EnableDisable(_isTrialBalanceReadOnly);

            _fundSubTypeControl.RefreshControl();
            _fundSubTypeControl.EnableDisable(_isTrialBalanceReadOnly);

            _fundControl.RefreshControl();
            _fundControl.EnableDisable(_isTrialBalanceReadOnly);

            _accountControl.RefreshControl();
            _accountControl.EnableDisable(_isTrialBalanceReadOnly);
        }

        /// <summary>
        /// Loads the chart of accounts for the selected balance-type mapping, then redraws the
        /// account balances.
        /// </summary>
        public void RefreshViewAccounts()
        {
            DataHelper.GetChartOfAccount(BalanceTypePeriodMappingIntId);
            _accountControl.RefreshBalances();
        }
        #endregion

        #region Controls

        private void TrialBalanceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The old trial balance's live editor manager is dropped before a new one may be made.
            if (_liveEditorMgr != null)
            {
                _liveEditorMgr.Dispose();
                _liveEditorMgr = null;
            }
            if (_trialBalanceComboBox.SelectedIndex != -1)
            {
                // Records Changed for the trial balance being left, then remembers the new one.
                UpdateChanged(_previousTrialBalanceIntId);
                _previousTrialBalanceIntId = TrialBalanceIntId;

                // Read-only when the workpaper is not carbon. In a shared file room the value is
                // then replaced by the live editor manager's IsLiveEditor.
                _isTrialBalanceReadOnly = !DataHelper.WmDbAccessMgr.IsWorkpaperCarbon(new Guid(BinderGuid), WorkpaperGuid);
                if (DataHelper.WmDbAccessMgr.FileRoomShared && _isTrialBalanceReadOnly)
                {
                    _liveEditorMgr = new LiveEditorManager((BinderGuid)new Guid(BinderGuid), (WorkpaperGuid)WorkpaperGuid);
                    _isTrialBalanceReadOnly = _liveEditorMgr.IsLiveEditor;
                }

                // The helper id must be set before the fund data, period and control refreshes,
                // which all read from the helper.
                _dataHelper.TrialBalanceIntId = TrialBalanceIntId;
                RefreshViewFundData();
                RefreshViewPeriod();
                RefreshViewFunds();
            }
        }

        private void TrialBalanceComboBox_SelectedIndexChanging(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = CancelForUnsavedWork();
        }

        private void PeriodComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshViewBalanceType();
        }

        private void BalanceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshViewAccounts();
        }

        private void TabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Period and balance type only apply to accounts, so they are enabled on that tab
            // alone.
            if (e.Page == _accountTabPage)
            {
                _periodComboBox.Enabled = true;
                _balanceTypeComboBox.Enabled = true;

                // Reassigns the first sorted column's SortOrder to itself on the same grid.
                if (_accountControl.FundGrid.GridView.SortedColumns != null && _accountControl.FundGrid.GridView.SortedColumns.Count > 0)
                    _accountControl.FundGrid.GridView.Columns[_accountControl.FundGrid.GridView.SortedColumns[0].FieldName].SortOrder = _accountControl.FundGrid.GridView.SortedColumns[0].SortOrder;

                _accountControl.RefreshDropDowns();
            }
            else
            {
                _periodComboBox.Enabled = false;
                _balanceTypeComboBox.Enabled = false;

                if (e.Page == _fundSubtypeTabPage)
                {
                    _fundSubTypeControl.RefreshDropDowns();
                    _fundSubTypeControl.ShowHideNew();
                }
                else if (e.Page == _fundTabPage)
                {
                    // The type/subtype pairing is rebuilt before the funds grid refreshes, so its
                    // drop-downs reflect edits made on the earlier tabs.
                    _dataHelper.SetUpFundTypeSubType();
                    _fundControl.ShowHideNew();
                    _fundControl.RefreshControl();
                    _fundControl.RefreshDropDowns();
                }
            }
        }

        private void TabControl_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            e.Cancel = CancelForUnsavedWork();
        }

        /// <summary>
        /// Opens the help page in the application's Help folder; the same call also serves F1
        /// below.
        /// </summary>
        private void HelpButton_Click(object sender, EventArgs e)
        {
            Html5Help.GetHelpTopic(new Uri(System.IO.Path.Combine(GlobalPaths.AppPath, "Help", "eemain.htm")).ToString(), 669);
        }

        private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Html5Help.GetHelpTopic(new Uri(System.IO.Path.Combine(GlobalPaths.AppPath, "Help", "eemain.htm")).ToString(), 669);
        }
        #endregion
        /// <summary>
        /// Only the Funds, Fund Types and Fund Subtypes tabs are asked; on the Fund Mask and
        /// Accounts tabs the result is always false.
        /// </summary>
        private bool CancelForUnsavedWork()
        {
            if (_tabControl.SelectedTabPage == _fundTabPage)
                return _fundControl.CancelForUnsavedWork();

            if (_tabControl.SelectedTabPage == _fundTypeTabPage)
                return _fundTypeControl.CancelForUnsavedWork();

            return _tabControl.SelectedTabPage == _fundSubtypeTabPage && _fundSubTypeControl.CancelForUnsavedWork();
        }


        /// <summary>
        /// Id 0 means nothing selected and is skipped. As a side effect, the helper is left
        /// pointing at the given id. Example: the list loads at 10:00, the stored value parses to
        /// 10:05, so Changed becomes true; an empty string leaves Changed alone.
        /// </summary>
        private void UpdateChanged(long trialBalanceIntId)
        {
            if (trialBalanceIntId != 0)
            {
                _dataHelper.TrialBalanceIntId = trialBalanceIntId;
                string tbLastUpdated = _dataHelper.GetTbLastUpdated(trialBalanceIntId);

                if (tbLastUpdated != string.Empty && DateTime.Compare(DateTime.Parse(tbLastUpdated), _initialDateTime) > 0)
                    Changed = true;
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the five tabs with Fund Mask selected, and starts the period and balance type
        /// combos disabled. Wires each combo, tab and form event to the handlers above, including
        /// the Changing events that consult CancelForUnsavedWork.
        /// </summary>
        private void InitializeComponent()
        {
            this._fundsMaskControl = new FundsMaskControl();
            this._fundTypeTabPage = new DevExpress.XtraTab.XtraTabPage();
            this._fundTypeControl = new FundTypeControl();
            this._fundSubtypeTabPage = new DevExpress.XtraTab.XtraTabPage();
            this._fundSubTypeControl = new FundSubTypeControl();
            this._fundTabPage = new DevExpress.XtraTab.XtraTabPage();
            this._fundControl = new FundsControl();
            this._accountTabPage = new DevExpress.XtraTab.XtraTabPage();
            this._accountControl = new AccountControl();
            this._trialBalanceComboBox = new ComboBoxEx();
            this.lblTrialBalance = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this._tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.periodLabel = new System.Windows.Forms.Label();
            this._periodComboBox = new ComboBoxEx();
            this.balanceTypeLabel = new System.Windows.Forms.Label();
            this._balanceTypeComboBox = new ComboBoxEx();
            this.btnHelp = new System.Windows.Forms.Button();
            DevExpress.XtraTab.XtraTabPage fundMaskTabPage = new DevExpress.XtraTab.XtraTabPage();
            fundMaskTabPage.SuspendLayout();
            this._fundTypeTabPage.SuspendLayout();
            this._fundSubtypeTabPage.SuspendLayout();
            this._fundTabPage.SuspendLayout();
            this._accountTabPage.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).BeginInit();
            this._tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _fundMaskTabPage
            // 
            fundMaskTabPage.Controls.Add(this._fundsMaskControl);
            fundMaskTabPage.Name = "_fundMaskTabPage";
            fundMaskTabPage.Size = new System.Drawing.Size(729, 411);
            fundMaskTabPage.Text = "Fund Mask";
            // 
            // _fundsMaskControl
            // 
            this._fundsMaskControl.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._fundsMaskControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._fundsMaskControl.Location = new System.Drawing.Point(0, 0);
            this._fundsMaskControl.Name = "_fundsMaskControl";
            this._fundsMaskControl.Size = new System.Drawing.Size(729, 411);
            this._fundsMaskControl.TabIndex = 0;
            // 
            // _fundTypeTabPage
            // 
            this._fundTypeTabPage.Controls.Add(this._fundTypeControl);
            this._fundTypeTabPage.Name = "_fundTypeTabPage";
            this._fundTypeTabPage.Size = new System.Drawing.Size(729, 411);
            this._fundTypeTabPage.Text = "Fund Types";
            // 
            // _fundTypeControl
            // 
            this._fundTypeControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._fundTypeControl.BackColor = System.Drawing.SystemColors.Window;
            this._fundTypeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._fundTypeControl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._fundTypeControl.ForeColor = System.Drawing.SystemColors.Window;
            this._fundTypeControl.Location = new System.Drawing.Point(0, 0);
            this._fundTypeControl.Name = "_fundTypeControl";
            this._fundTypeControl.Size = new System.Drawing.Size(729, 411);
            this._fundTypeControl.TabIndex = 0;
            this._fundTypeControl.TabStop = false;
            // 
            // _fundSubtypeTabPage
            // 
            this._fundSubtypeTabPage.Controls.Add(this._fundSubTypeControl);
            this._fundSubtypeTabPage.Name = "_fundSubtypeTabPage";
            this._fundSubtypeTabPage.Size = new System.Drawing.Size(729, 411);
            this._fundSubtypeTabPage.Text = "Fund Subtypes";
            // 
            // _fundSubTypeControl
            // 
            this._fundSubTypeControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._fundSubTypeControl.BackColor = System.Drawing.SystemColors.Window;
            this._fundSubTypeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._fundSubTypeControl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._fundSubTypeControl.Location = new System.Drawing.Point(0, 0);
            this._fundSubTypeControl.Name = "_fundSubTypeControl";
            this._fundSubTypeControl.Size = new System.Drawing.Size(729, 411);
            this._fundSubTypeControl.TabIndex = 0;
            this._fundSubTypeControl.TabStop = false;
            // 
            // _fundTabPage
            // 
            this._fundTabPage.Controls.Add(this._fundControl);
            this._fundTabPage.Name = "_fundTabPage";
            this._fundTabPage.Size = new System.Drawing.Size(729, 411);
            this._fundTabPage.Text = "Funds";
            // 
            // _fundControl
            // 
            this._fundControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fundControl.BackColor = System.Drawing.SystemColors.Window;
            this._fundControl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._fundControl.Location = new System.Drawing.Point(0, 0);
            this._fundControl.Name = "_fundControl";
            this._fundControl.Size = new System.Drawing.Size(729, 411);
            this._fundControl.TabIndex = 0;
            this._fundControl.TabStop = false;
            // 
            // _accountTabPage
            // 
            this._accountTabPage.Controls.Add(this._accountControl);
            this._accountTabPage.Name = "_accountTabPage";
            this._accountTabPage.Size = new System.Drawing.Size(729, 411);
            this._accountTabPage.Text = "Accounts";
            // 
            // _accountControl
            // 
            this._accountControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._accountControl.BackColor = System.Drawing.Color.White;
            this._accountControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._accountControl.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._accountControl.Location = new System.Drawing.Point(0, 0);
            this._accountControl.Margin = new System.Windows.Forms.Padding(2);
            this._accountControl.Name = "_accountControl";
            this._accountControl.Size = new System.Drawing.Size(729, 411);
            this._accountControl.TabIndex = 0;
            // 
            // _trialBalanceComboBox
            // 
            this._trialBalanceComboBox.DisplayMember = "WPFullName";
            this._trialBalanceComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._trialBalanceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._trialBalanceComboBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._trialBalanceComboBox.Location = new System.Drawing.Point(22, 35);
            this._trialBalanceComboBox.Name = "_trialBalanceComboBox";
            this._trialBalanceComboBox.ShowToolTip = false;
            this._trialBalanceComboBox.Size = new System.Drawing.Size(380, 24);
            this._trialBalanceComboBox.TabIndex = 1;
            this._trialBalanceComboBox.ValueMember = "IntID";
            this._trialBalanceComboBox.SelectedIndexChanging += new System.ComponentModel.CancelEventHandler(this.TrialBalanceComboBox_SelectedIndexChanging);
            this._trialBalanceComboBox.SelectedIndexChanged += new System.EventHandler(this.TrialBalanceComboBox_SelectedIndexChanged);
            // 
            // lblTrialBalance
            // 
            this.lblTrialBalance.AutoSize = true;
            this.lblTrialBalance.Location = new System.Drawing.Point(22, 16);
            this.lblTrialBalance.Name = "lblTrialBalance";
            this.lblTrialBalance.Size = new System.Drawing.Size(104, 15);
            this.lblTrialBalance.TabIndex = 0;
            this.lblTrialBalance.Text = "Fund &trial balance:";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel2.Location = new System.Drawing.Point(0, 516);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(784, 49);
            this.panel2.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(211, 211, 211);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(784, 1);
            this.panel1.TabIndex = 7;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(685, 11);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(87, 27);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // _tabControl
            // 
            this._tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tabControl.Location = new System.Drawing.Point(22, 64);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedTabPage = fundMaskTabPage;
            this._tabControl.Size = new System.Drawing.Size(735, 439);
            this._tabControl.TabIndex = 4;
            this._tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            fundMaskTabPage,
            this._fundTypeTabPage,
            this._fundSubtypeTabPage,
            this._fundTabPage,
            this._accountTabPage});
            this._tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.TabControl_SelectedPageChanged);
            this._tabControl.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.TabControl_SelectedPageChanging);
            // 
            // periodLabel
            // 
            this.periodLabel.Location = new System.Drawing.Point(408, 16);
            this.periodLabel.Name = "periodLabel";
            this.periodLabel.Size = new System.Drawing.Size(70, 15);
            this.periodLabel.TabIndex = 0;
            this.periodLabel.Text = "&Period:";
            // 
            // _periodComboBox
            // 
            this._periodComboBox.DisplayMember = "Abbreviation";
            this._periodComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._periodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._periodComboBox.Enabled = false;
            this._periodComboBox.Location = new System.Drawing.Point(408, 35);
            this._periodComboBox.Name = "_periodComboBox";
            this._periodComboBox.ShowToolTip = false;
            this._periodComboBox.Size = new System.Drawing.Size(100, 24);
            this._periodComboBox.TabIndex = 2;
            this._periodComboBox.ValueMember = "PriorPeriodNo";
            this._periodComboBox.SelectedIndexChanged += new System.EventHandler(this.PeriodComboBox_SelectedIndexChanged);
            // 
            // balanceTypeLabel
            // 
            this.balanceTypeLabel.Location = new System.Drawing.Point(514, 16);
            this.balanceTypeLabel.Name = "balanceTypeLabel";
            this.balanceTypeLabel.Size = new System.Drawing.Size(91, 15);
            this.balanceTypeLabel.TabIndex = 2;
            this.balanceTypeLabel.Text = "&Balance type:";
            // 
            // _balanceTypeComboBox
            // 
            this._balanceTypeComboBox.DisplayMember = "Abbreviation";
            this._balanceTypeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._balanceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._balanceTypeComboBox.Enabled = false;
            this._balanceTypeComboBox.Location = new System.Drawing.Point(514, 35);
            this._balanceTypeComboBox.Name = "_balanceTypeComboBox";
            this._balanceTypeComboBox.ShowToolTip = false;
            this._balanceTypeComboBox.Size = new System.Drawing.Size(100, 24);
            this._balanceTypeComboBox.TabIndex = 3;
            this._balanceTypeComboBox.ValueMember = "BalanceTypePeriodMappingIntID";
            this._balanceTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.BalanceTypeComboBox_SelectedIndexChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.BackgroundImage = global::App.Resources.Resources.help_button_16;
            this.btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Font = new System.Drawing.Font("Segoe UI", 1F);
            this.btnHelp.ForeColor = System.Drawing.SystemColors.Window;
            this.btnHelp.Location = new System.Drawing.Point(747, 1);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(16, 16);
            this.btnHelp.TabIndex = 29;
            this.btnHelp.Text = "&h";
            this.btnHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // FundsSetupView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(784, 565);
            this.Controls.Add(this._trialBalanceComboBox);
            this.Controls.Add(this._balanceTypeComboBox);
            this.Controls.Add(this._periodComboBox);
            this.Controls.Add(this.balanceTypeLabel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.periodLabel);
            this.Controls.Add(this._tabControl);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lblTrialBalance);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FundsSetupView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Funds Setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.Load += new System.EventHandler(this.Form_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form_HelpRequested);
            fundMaskTabPage.ResumeLayout(false);
            this._fundTypeTabPage.ResumeLayout(false);
            this._fundSubtypeTabPage.ResumeLayout(false);
            this._fundTabPage.ResumeLayout(false);
            this._accountTabPage.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).EndInit();
            this._tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
