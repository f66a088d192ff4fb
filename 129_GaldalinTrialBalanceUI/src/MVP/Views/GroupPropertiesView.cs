/*
 * A modal dialog for editing a group's index, description, account and ratio classifications,
 * option code and send-to-tax flag, with its decisions delegated to a presenter. The presenter
 * reads and writes the controls through the interface properties and Enable/Show methods, and this
 * form forwards selection, key and button events back to it. Three grid-style combo boxes carry
 * the selectable lists, and their integer IDs are read from each selected row's first cell.
 * Optional rows are hidden by shifting later controls up and shrinking the form by one row pitch
 * per hidden row, measured from the design-time label spacing. Load captures the starting height,
 * localizes captions and only then asks the presenter to prepare the view.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.CommonLibrary.HTML5Help;
using System.Drawing;
using System.Linq;
using Galdalin.CommonLibrary;
using System.ComponentModel;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class GroupPropertiesView : GroupPropertiesView_Base, IGroupPropertiesView, IGenericBaseView<GroupPropertiesPresenter>
    {
        #region Fields

        /// <summary>
        /// Key passed to the localizer with every caption number in LoadLocale.
        /// </summary>
        private const int FormId = 1800;
        /// <summary>
        /// Set when the presenter rejects OK; the next FormClosing consumes it to keep the dialog
        /// open.
        /// </summary>
        private bool _cancelClose;
        /// <summary>
        /// Full form height with every optional row shown, captured on Load; AdjustLayoutHeight
        /// subtracts from it.
        /// </summary>
        private int _baseHeight;

        /// <summary>
        /// Static, so it holds whatever factor the most recently scaled instance received; the
        /// column width helpers multiply design widths by it.
        /// </summary>
        private static SizeF _scaleFactor;

        private IContainer components;
        private ToolTip _mainToolTip;
        private ComboBox _sendToTaxCombo;
        private TextBox _indexText;
        private TextBox _descriptionText;
        private Button _helpButton;
        private Button _cancelButton;
        private Button _okButton;
        private Label _optionCodeLabel;
        private Label _sendToTaxLabel;
        private Label _ratioLabel;
        private Label _accountClassLabel;
        private Label _descriptionLabel;
        private Label _indexLabel;
        private Label _warningLabel;
        private UltraCombo _ratioClassCombo;
        private UltraCombo _accClassCombo;
        private UltraCombo _optionCodeCombo;

        #endregion

        #region IGroupPropertiesView implementation

        public string IndexText
        {
            // Trimmed and upper-cased on read, so "  ab1 " comes back as "AB1"; the setter stores
            // the value as given.
            get { return _indexText.Text.Trim().ToUpper(); }
            set { _indexText.Text = value; }
        }

        public string DescriptionText
        {
            get { return _descriptionText.Text.Trim(); }
            set { _descriptionText.Text = value; }
        }

        public int AccountClassID
        {
            get { return GetSelectedRow(_accClassCombo); }
            set
            {
                // Zero or negative means no class, which falls back to the first list row.
                if (value <= 0)
                    SelectFirstRow(_accClassCombo);
                else
                    SetSelectedRow(Convert.ToString(value), _accClassCombo);
            }
        }

        public int RatioClassID
        {
            get { return GetSelectedRow(_ratioClassCombo); }
            // Unlike AccountClassID there is no fallback, so an ID with no matching row leaves the
            // current selection unchanged.
            set { SetSelectedRow(Convert.ToString(value), _ratioClassCombo); }
        }

        public int RatioClass_AccountClassID
        {
            // Reads the AccClass cell of the selected ratio row. The RatioClassID check makes this
            // 0 when there is no selection or the row's first cell is blank.
            get
            {
                return RatioClassID != 0 
                    ? Convert.ToInt32(_ratioClassCombo.SelectedRow.Cells["AccClass"].Value) 
                    : 0;
            }
        }
        
        public bool SendToTax
        {
            // Index 0 is "Yes" and index 1 is "No", in the order the designer adds the items.
            get { return _sendToTaxCombo.SelectedIndex == 0; }
            set { _sendToTaxCombo.SelectedIndex = value ? 0 : 1; }
        }

        public string OptionCodeText
        {
            // Value comes from the ValueMember column ("OptionCode"), not the displayed
            // description.
            get { return _optionCodeCombo.Value == null ? string.Empty : _optionCodeCombo.Value.ToString(); }
            set
            {
                if (string.IsNullOrEmpty(value))
                    SelectFirstRow(_optionCodeCombo);
                else
                    SetSelectedRow(value, _optionCodeCombo);
            }
        }

        public DataSet OptionCodeDataSource
        {
            set
            {
                // The layout is applied after binding because it addresses bound columns by name
                // and index, which exist only once the data source is set.
                _optionCodeCombo.DataSource = value;
                SetOptionCodeLayoutProperties();
            }
        }

        public DataSet AccountClassDataSource
        {
            set
            {
                _accClassCombo.DataSource = value;
                SetComboLayoutProperties(_accClassCombo, true);
            }
        }

        public DataSet RatioClassDataSource
        {
            set
            {
                _ratioClassCombo.DataSource = value;
                SetComboLayoutProperties(_ratioClassCombo, false);
            }
        }

        public void EnableTextControls(bool enable)
        {
            _indexText.Enabled = enable;
            _descriptionText.Enabled = enable;
        }

        public void EnableRatioClass(bool enable)
        {
            _ratioClassCombo.Enabled = enable;
        }

        public void EnableSendToTax(bool enable)
        {
            _sendToTaxCombo.Enabled = enable;
        }

        public void EnableOptionCode(bool enable)
        {
            _optionCodeCombo.Enabled = enable;
        }

        /// <summary>
        /// Layout must be recomputed after the visibility change because the helpers read the
        /// Visible flags they just set.
        /// </summary>
        public void ShowOptionCode(bool visible)
        {
            _optionCodeLabel.Visible = visible;
            _optionCodeCombo.Visible = visible;

            AdjustLayoutHeight();
            AdjustLayoutSendToTax();
            AdjustLayoutWarning();
        }

        public void ShowSendToTax(bool visible)
        {
            _sendToTaxLabel.Visible = visible;
            _sendToTaxCombo.Visible = visible;

            AdjustLayoutHeight();
            AdjustLayoutWarning();
        }

        public void ShowWarning(bool visible)
        {
            _warningLabel.Visible = visible;
            AdjustLayoutHeight();
        }

        #region Aligning controls

        private void AdjustLayoutSendToTax()
        {
            if (_optionCodeCombo.Visible)
            {
                // Option code sits in the row below ratio, so send-to-tax moves two rows down;
                // with the design spacing of 28 the label lands at 95 + 56 = 151. When option code
                // is hidden, it takes that slot at 95 + 28 = 123.
                _sendToTaxLabel.Top = _ratioLabel.Top + (GetLabelDeltaHeight * 2);
                _sendToTaxCombo.Top = _ratioClassCombo.Top + (GetComboDeltaHeight * 2);
            }
            else
            {
                _sendToTaxLabel.Top = _ratioLabel.Top + GetLabelDeltaHeight;
                _sendToTaxCombo.Top = _ratioClassCombo.Top + GetComboDeltaHeight;
            }
        }

        private void AdjustLayoutWarning()
        {
            // One row below ratio for each visible optional row above the warning. With both rows
            // visible it lands at 95 + 84 = 179, its design position.
            if (_sendToTaxCombo.Visible && _optionCodeCombo.Visible)
                _warningLabel.Top = _ratioLabel.Top + (GetLabelDeltaHeight * 3);
            else if (_sendToTaxCombo.Visible || _optionCodeCombo.Visible)
                _warningLabel.Top = _ratioLabel.Top + (GetLabelDeltaHeight * 2);
            else
                _warningLabel.Top = _ratioLabel.Top + GetLabelDeltaHeight;
        }

        private void AdjustLayoutHeight()
        {
            // Example: option code hidden, send-to-tax shown and warning hidden gives 2 hidden
            // rows, so Height = _baseHeight - 56 with the design spacing.
            int hiddenRows = (_optionCodeCombo.Visible ? 0 : 1) + (_sendToTaxCombo.Visible ? 0 : 1) + (_warningLabel.Visible ? 0 : 1);
            Height = _baseHeight - (GetLabelDeltaHeight * hiddenRows);
        }

        private int GetLabelDeltaHeight
        {
            // Vertical pitch of one label row, taken from two adjacent labels (95 - 67 = 28 at
            // design size), so it follows any DPI scaling already applied.
            get { return _ratioLabel.Top - _accountClassLabel.Top; }
        }

        public int GetComboDeltaHeight
        {
            // The combo row pitch, 92 - 64 = 28 at design size, used to move combos in step with
            // their labels.
            get { return _ratioClassCombo.Top - _accClassCombo.Top; }
        }

        #endregion

        #endregion

        public GroupPropertiesView()
            : base()
        {
            InitializeComponent();
        }

        #region Overridden methods

        protected override void Dispose(bool disposing)
        {
            // The presenter is released and nulled only on explicit disposal, not during
            // finalization.
            if (disposing)
                if (_presenter != null)
                {
                    _presenter.Dispose();
                    _presenter = null;
                }

            base.Dispose(disposing);
        }

        private string[] visualControls = new string[] { "components", "_mainToolTip", "_optionCodeCombo", "_sendToTaxCombo", "_indexText", "_descriptionText", "_helpButton", 
            "_cancelButton", "_okButton", "_accClassCombo", "_ratioClassCombo", "_optionCodeLabel", "_warningLabel", "_sendToTaxLabel", "_ratioLabel", 
            "_indexLabel", "_descriptionLabel", "_sendToTaxListControlHelper"};

        #endregion

        #region Utils

        /// <summary>
        /// The dropdown shows the description, while the value and lookups use the code. Widths
        /// scale with DPI, for example 210 × 1.25 = 262.5, which Math.Round turns into 262.
        /// </summary>
        private void SetOptionCodeLayoutProperties()
        {
            _optionCodeCombo.DisplayMember = "OptionDescription";
            _optionCodeCombo.ValueMember = "OptionCode";
            
            _optionCodeCombo.DisplayLayout.Bands[0].Columns["OptionCodeID"].Hidden = true;
            _optionCodeCombo.DisplayLayout.Bands[0].Override.CellClickAction = CellClickAction.RowSelect;
            _optionCodeCombo.DisplayLayout.Bands[0].Columns["OptionDescription"].Width = (int)Math.Round(210 * _scaleFactor.Width);
            _optionCodeCombo.DisplayLayout.Bands[0].Columns[0].Header.Caption = "Option Code";
            _optionCodeCombo.DisplayLayout.Bands[0].Columns[2].Header.Caption = "Option Description";
            _optionCodeCombo.DisplayLayout.Bands[0].Override.AllowColSizing = AllowColSizing.Synchronized;
        }

        /// <summary>
        /// Both class lists display Name and use Abbrev as their value. The account list hides its
        /// UID column, while the ratio list hides the columns at positions 0 and 3.
        /// </summary>
        private static void SetComboLayoutProperties(UltraCombo combo, bool isAccountClass)
        {
            combo.DisplayMember = "Name";
            combo.ValueMember = "Abbrev";
            combo.DisplayLayout.Bands[0].Override.AllowColSizing = AllowColSizing.Synchronized;

            if (isAccountClass)
            {
                SetComboColumnWidth(combo, 50, 130);
                combo.DisplayLayout.Bands[0].Columns["UID"].Hidden = true;
            }
            else
            {
                SetComboColumnWidth(combo, 50, 160);
                combo.DisplayLayout.Bands[0].Columns[0].Hidden = true;
                combo.DisplayLayout.Bands[0].Columns[3].Hidden = true;
            }
        }
                
        /// <summary>
        /// Called during automatic DPI scaling. The base call runs first, and the factor is then
        /// kept for later column sizing.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            _scaleFactor = factor;
        }

        private static void SetComboColumnWidth(UltraCombo combo, int abbrevWidth, int nameWidth)
        {
            // Skips sizing when the bound data exposes no columns, since the name lookups below
            // would fail.
            if (combo.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                combo.DisplayLayout.Bands[0].Columns["Abbrev"].Width = (int)Math.Round(abbrevWidth * _scaleFactor.Width);
                combo.DisplayLayout.Bands[0].Columns["Name"].Width = (int)Math.Round(nameWidth * _scaleFactor.Height);
            }
        }
                        
        #region Events

        /// <summary>
        /// Restores the normal highlight colours each time a list opens, undoing any colours left
        /// by hover handling.
        /// </summary>
        private void Combo_BeforeDropDown(object sender, CancelEventArgs e)
        {
            // Selected row styles			
            ((UltraCombo)sender).DisplayLayout.DefaultSelectedBackColor = SystemColors.MenuHighlight;
            ((UltraCombo)sender).DisplayLayout.DefaultSelectedForeColor = Color.White;
        }

        private void Combo_MouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            // Null when the pointer is over something other than a row, such as a header or
            // scrollbar.
            UltraGridRow gridRow = (UltraGridRow)e.Element.GetContext(typeof(UltraGridRow));

            if (gridRow != null)
            {
                // Make any of the other rows blank when we mouse over except the currently selected
                ((UltraCombo)sender).DisplayLayout.DefaultSelectedBackColor = Color.White;
                ((UltraCombo)sender).DisplayLayout.DefaultSelectedForeColor = Color.Black;

                // Only the selected row keeps highlight colours, so the selected and hovered rows
                // are the only ones that stand out.
                if (((UltraCombo)sender).SelectedRow != null)
                    if (gridRow.Index == ((UltraCombo)sender).SelectedRow.Index)
                    {
                        ((UltraCombo)sender).DisplayLayout.DefaultSelectedBackColor = SystemColors.MenuHighlight;
                        ((UltraCombo)sender).DisplayLayout.DefaultSelectedForeColor = Color.White;
                    }

                //Make the row being hovered over highlighted
                gridRow.CellAppearance.BackColor = SystemColors.MenuHighlight;
                // Per-row colours override the defaults until MouseLeaveElement resets them to
                // white on black.
                gridRow.CellAppearance.ForeColor = Color.White;
            }
        }

        private void Combo_MouseLeaveElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            UltraGridRow gridRow = (UltraGridRow)e.Element.GetContext(typeof(UltraGridRow));

            if (gridRow != null)
            {
                gridRow.CellAppearance.BackColor = Color.White;
                gridRow.CellAppearance.ForeColor = Color.Black;
            }
        }

        #endregion

        #region Utils

        private static void SetSelectedRow(string item, UltraCombo combo)
        {
            // Compares the first column's text to the given value. If several rows match, the last
            // one stays selected, and with no match the selection is untouched.
            foreach (UltraGridRow gridRow in combo.Rows.Where(gridRow => gridRow.Cells[0].Text == item))
                combo.SelectedRow = gridRow;

            // Closes an open list so a programmatic selection isn't left with the dropdown
            // showing.
            if (combo.IsDroppedDown)
                combo.ToggleDropdown();
        }

        private static int GetSelectedRow(UltraCombo combo)
        {
            // An absent selection or a blank first cell yields 0, the same value callers use for
            // "none".
            if ((combo.SelectedRow != null) && (((UltraGridCell)combo.SelectedRow.Cells.All[0]).Text != string.Empty))
                return GaldalinConvert.ToInt32(((UltraGridCell)combo.SelectedRow.Cells.All[0]).Text);
            else
                return 0;
        }

        private static void SelectFirstRow(UltraCombo combo)
        {
            // Requires the list to have at least one row.
            combo.SelectedRow = combo.Rows[0];
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Captions and tooltips set in the designer are replaced here by localized text. The
        /// option code label is set, but the warning label keeps its design text.
        /// </summary>
        private void LoadLocale()
        {
            // Set the form icon.
            Icon = GlobalResources.MainIcon;

            // Set the form title.
            Text = Localizer.GetFormText(FormId, 1495);

            // Set the label and button captions.
            _indexLabel.Text = Localizer.GetFormText(FormId, 1500);
            _descriptionLabel.Text = Localizer.GetFormText(FormId, 1505);
            _accountClassLabel.Text = Localizer.GetFormText(FormId, 1510);
            _ratioLabel.Text = Localizer.GetFormText(FormId, 1515);
            _sendToTaxLabel.Text = Localizer.GetFormText(FormId, 1520);

            _okButton.Text = Localizer.GetFormText(FormId, 1525);
            _cancelButton.Text = Localizer.GetFormText(FormId, 1530);
            _helpButton.Text = Localizer.GetFormText(FormId, 1535);

            _optionCodeLabel.Text = Localizer.GetFormText(FormId, 1560);
            
            // Set the tooltip text.
            _mainToolTip.SetToolTip(_okButton, Localizer.GetTooltipText(71));
            _mainToolTip.SetToolTip(_cancelButton, Localizer.GetTooltipText(86));
        }

        private void LaunchHelp()
        {
            // The topic comes from the presenter, so the Help button and F1 (HelpRequested) open
            // the same page.
            Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, _presenter.HelpContextId);
        }

        #endregion

        #region Event Call-backs

        private void Form_Load(object sender, EventArgs e)
        {
            // Must be read before PrepareView and before any Show* call, because height adjustment
            // subtracts from this value.
            _baseHeight = Height;
            // Load all display locale.
            LoadLocale();
            _presenter.PrepareView();
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_cancelClose)
            {
                // The flag is reset so that a later close, for example Cancel, is not blocked too.
                e.Cancel = true;
                _cancelClose = false;
            }
        }

        private void IndexText_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Enter moves focus to the next control in tab order instead of being handled by the
            // field.
            if (eventArgs.KeyChar == '\r')
                SendKeys.Send("{TAB}");
        }

        private void DescriptionText_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            if (eventArgs.KeyChar == '\r')
                SendKeys.Send("{TAB}");
        }

        private void AccountClass_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Return)
                SendKeys.Send("{TAB}");
        }

        private void AccountClass_RowSelected(object sender, RowSelectedEventArgs e)
        {
            _presenter.HandleAccountClassChanged();
        }

        private void RatioClassCombo_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                SendKeys.Send("{TAB}");
        }

        private void RatioClassCombo_RowSelected(object sender, RowSelectedEventArgs e)
        {
            _presenter.HandleRatioClassChanged();
        }

        private void SendToTaxCombo_DropDown(Object eventSender, EventArgs eventArgs)
        {
            _presenter.HandleSendToTaxChanging();
        }

        private void SendToTaxCombo_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Any other key can change the selection in a drop-down list, so the presenter is told
            // a change may be coming, just as when the list opens.
            if (eventArgs.KeyChar == '\r')
                SendKeys.Send("{TAB}");
            else
                _presenter.HandleSendToTaxChanging();
        }

        private void SendToTaxCombo_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            _presenter.HandleSendToTaxChanged();
        }

        private void OkButton_Click(Object eventSender, EventArgs eventArgs)
        {
            // The OK button's DialogResult closes the dialog after this handler returns, so a
            // false HandleOk result vetoes that close through FormClosing.
            _cancelClose = !_presenter.HandleOk();
        }

        private void HelpButton_Click(Object eventSender, EventArgs eventArgs)
        {
            LaunchHelp();
        }

        private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            LaunchHelp();
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Builds the controls and wires their events. CancelButton makes Esc close the dialog, the
        /// warning row starts hidden, and DPI autoscaling is what triggers ScaleControl. The list
        /// helper pairs item data 1 and 0 with "Yes" and "No", but SendToTax relies only on the
        /// selected index.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            UpgradeHelpers.VB6.Gui.ListControlHelper sendToTaxListControlHelper;
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this._sendToTaxCombo = new System.Windows.Forms.ComboBox();
            this._mainToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._indexText = new System.Windows.Forms.TextBox();
            this._descriptionText = new System.Windows.Forms.TextBox();
            this._helpButton = new System.Windows.Forms.Button();
            this._optionCodeLabel = new System.Windows.Forms.Label();
            this._warningLabel = new System.Windows.Forms.Label();
            this._sendToTaxLabel = new System.Windows.Forms.Label();
            this._ratioLabel = new System.Windows.Forms.Label();
            this._accountClassLabel = new System.Windows.Forms.Label();
            this._descriptionLabel = new System.Windows.Forms.Label();
            this._indexLabel = new System.Windows.Forms.Label();
            this._accClassCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this._ratioClassCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this._optionCodeCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
            sendToTaxListControlHelper = new UpgradeHelpers.VB6.Gui.ListControlHelper(this.components);
            ((System.ComponentModel.ISupportInitialize)(sendToTaxListControlHelper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._accClassCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ratioClassCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._optionCodeCombo)).BeginInit();
            this.SuspendLayout();
            // 
            // _sendToTaxCombo
            // 
            this._sendToTaxCombo.BackColor = System.Drawing.SystemColors.Window;
            this._sendToTaxCombo.Cursor = System.Windows.Forms.Cursors.Default;
            this._sendToTaxCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._sendToTaxCombo.ForeColor = System.Drawing.SystemColors.WindowText;
            sendToTaxListControlHelper.SetItemData(this._sendToTaxCombo, new int[] { 1, 0 });
            this._sendToTaxCombo.Items.AddRange(new object[] { "Yes", "No" });
            this._sendToTaxCombo.Location = new System.Drawing.Point(127, 148);
            this._sendToTaxCombo.Name = "_sendToTaxCombo";
            this._sendToTaxCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._sendToTaxCombo.Size = new System.Drawing.Size(81, 21);
            this._sendToTaxCombo.TabIndex = 11;
            this._sendToTaxCombo.DropDown += new System.EventHandler(this.SendToTaxCombo_DropDown);
            this._sendToTaxCombo.SelectedIndexChanged += new System.EventHandler(this.SendToTaxCombo_SelectedIndexChanged);
            this._sendToTaxCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SendToTaxCombo_KeyPress);
            // 
            // _cancelButton
            // 
            this._cancelButton.BackColor = System.Drawing.SystemColors.Control;
            this._cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancelButton.Location = new System.Drawing.Point(326, 40);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._cancelButton.Size = new System.Drawing.Size(65, 25);
            this._cancelButton.TabIndex = 13;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._mainToolTip.SetToolTip(this._cancelButton, "Abort Changes and Close");
            this._cancelButton.UseVisualStyleBackColor = false;
            // 
            // _okButton
            // 
            this._okButton.BackColor = System.Drawing.SystemColors.Control;
            this._okButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._okButton.Location = new System.Drawing.Point(326, 9);
            this._okButton.Name = "_okButton";
            this._okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._okButton.Size = new System.Drawing.Size(65, 25);
            this._okButton.TabIndex = 12;
            this._okButton.Text = "OK";
            this._okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._mainToolTip.SetToolTip(this._okButton, "Save Changes and Close");
            this._okButton.UseVisualStyleBackColor = false;
            this._okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // _indexText
            // 
            this._indexText.AcceptsReturn = true;
            this._indexText.BackColor = System.Drawing.SystemColors.Window;
            this._indexText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._indexText.ForeColor = System.Drawing.SystemColors.WindowText;
            this._indexText.Location = new System.Drawing.Point(127, 12);
            this._indexText.MaxLength = 32;
            this._indexText.Name = "_indexText";
            this._indexText.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._indexText.Size = new System.Drawing.Size(193, 20);
            this._indexText.TabIndex = 1;
            this._indexText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IndexText_KeyPress);
            // 
            // _descriptionText
            // 
            this._descriptionText.AcceptsReturn = true;
            this._descriptionText.BackColor = System.Drawing.SystemColors.Window;
            this._descriptionText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._descriptionText.ForeColor = System.Drawing.SystemColors.WindowText;
            this._descriptionText.Location = new System.Drawing.Point(127, 38);
            this._descriptionText.MaxLength = 255;
            this._descriptionText.Name = "_descriptionText";
            this._descriptionText.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._descriptionText.Size = new System.Drawing.Size(193, 20);
            this._descriptionText.TabIndex = 3;
            this._descriptionText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DescriptionText_KeyPress);
            // 
            // _helpButton
            // 
            this._helpButton.BackColor = System.Drawing.SystemColors.Control;
            this._helpButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._helpButton.Location = new System.Drawing.Point(326, 71);
            this._helpButton.Name = "_helpButton";
            this._helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._helpButton.Size = new System.Drawing.Size(65, 25);
            this._helpButton.TabIndex = 14;
            this._helpButton.Text = "&Help";
            this._helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._helpButton.UseVisualStyleBackColor = false;
            this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // _optionCodeLabel
            // 
            this._optionCodeLabel.BackColor = System.Drawing.SystemColors.Control;
            this._optionCodeLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._optionCodeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._optionCodeLabel.Location = new System.Drawing.Point(8, 125);
            this._optionCodeLabel.Name = "_optionCodeLabel";
            this._optionCodeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._optionCodeLabel.Size = new System.Drawing.Size(113, 17);
            this._optionCodeLabel.TabIndex = 8;
            this._optionCodeLabel.Text = "&M-3 Option:";
            // 
            // _warningLabel
            // 
            this._warningLabel.BackColor = System.Drawing.SystemColors.Control;
            this._warningLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._warningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._warningLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._warningLabel.Location = new System.Drawing.Point(8, 179);
            this._warningLabel.Name = "_warningLabel";
            this._warningLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._warningLabel.Size = new System.Drawing.Size(383, 17);
            this._warningLabel.TabIndex = 15;
            this._warningLabel.Text = "WARNING:  Changing the Index may cause TB Links not to work.";
            this._warningLabel.Visible = false;
            // 
            // _sendToTaxLabel
            // 
            this._sendToTaxLabel.BackColor = System.Drawing.SystemColors.Control;
            this._sendToTaxLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._sendToTaxLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._sendToTaxLabel.Location = new System.Drawing.Point(8, 151);
            this._sendToTaxLabel.Name = "_sendToTaxLabel";
            this._sendToTaxLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._sendToTaxLabel.Size = new System.Drawing.Size(113, 17);
            this._sendToTaxLabel.TabIndex = 10;
            this._sendToTaxLabel.Text = "&Send to tax return:";
            // 
            // _ratioLabel
            // 
            this._ratioLabel.BackColor = System.Drawing.SystemColors.Control;
            this._ratioLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._ratioLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ratioLabel.Location = new System.Drawing.Point(8, 95);
            this._ratioLabel.Name = "_ratioLabel";
            this._ratioLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ratioLabel.Size = new System.Drawing.Size(113, 17);
            this._ratioLabel.TabIndex = 6;
            this._ratioLabel.Text = "&Ratio classification:";
            // 
            // _accountClassLabel
            // 
            this._accountClassLabel.BackColor = System.Drawing.SystemColors.Control;
            this._accountClassLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._accountClassLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._accountClassLabel.Location = new System.Drawing.Point(8, 67);
            this._accountClassLabel.Name = "_accountClassLabel";
            this._accountClassLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._accountClassLabel.Size = new System.Drawing.Size(151, 22);
            this._accountClassLabel.TabIndex = 4;
            this._accountClassLabel.Text = "&Account classification:";
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
            this._descriptionLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._descriptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._descriptionLabel.Location = new System.Drawing.Point(8, 41);
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._descriptionLabel.Size = new System.Drawing.Size(113, 17);
            this._descriptionLabel.TabIndex = 2;
            this._descriptionLabel.Text = "&Description";
            // 
            // _indexLabel
            // 
            this._indexLabel.BackColor = System.Drawing.SystemColors.Control;
            this._indexLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._indexLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._indexLabel.Location = new System.Drawing.Point(8, 15);
            this._indexLabel.Name = "_indexLabel";
            this._indexLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._indexLabel.Size = new System.Drawing.Size(113, 17);
            this._indexLabel.TabIndex = 0;
            this._indexLabel.Text = "Inde&x";
            // 
            // _accClassCombo
            // 
            appearance1.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            this._accClassCombo.DisplayLayout.Override.CellAppearance = appearance1;
            appearance2.TextHAlignAsString = "Left";
            this._accClassCombo.DisplayLayout.Override.HeaderAppearance = appearance2;
            this._accClassCombo.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance3.BorderColor = System.Drawing.Color.LightGray;
            this._accClassCombo.DisplayLayout.Override.RowAppearance = appearance3;
            this._accClassCombo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._accClassCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this._accClassCombo.Location = new System.Drawing.Point(127, 64);
            this._accClassCombo.Name = "_accClassCombo";
            this._accClassCombo.Size = new System.Drawing.Size(193, 22);
            this._accClassCombo.TabIndex = 5;
            this._accClassCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.Combo_BeforeDropDown);
            this._accClassCombo.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.AccountClass_RowSelected);
            this._accClassCombo.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseEnterElement);
            this._accClassCombo.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseLeaveElement);
            this._accClassCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AccountClass_KeyDown);
            // 
            // _ratioClassCombo
            // 
            appearance4.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            this._ratioClassCombo.DisplayLayout.Override.CellAppearance = appearance4;
            appearance5.TextHAlignAsString = "Left";
            this._ratioClassCombo.DisplayLayout.Override.HeaderAppearance = appearance5;
            this._ratioClassCombo.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance6.BorderColor = System.Drawing.Color.LightGray;
            this._ratioClassCombo.DisplayLayout.Override.RowAppearance = appearance6;
            this._ratioClassCombo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._ratioClassCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this._ratioClassCombo.Location = new System.Drawing.Point(127, 92);
            this._ratioClassCombo.Name = "_ratioClassCombo";
            this._ratioClassCombo.Size = new System.Drawing.Size(193, 22);
            this._ratioClassCombo.TabIndex = 7;
            this._ratioClassCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.Combo_BeforeDropDown);
            this._ratioClassCombo.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.RatioClassCombo_RowSelected);
            this._ratioClassCombo.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseEnterElement);
            this._ratioClassCombo.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseLeaveElement);
            this._ratioClassCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RatioClassCombo_KeyDown);
            // 
            // _optionCodeCombo
            // 
            appearance7.TextHAlignAsString = "Left";
            this._optionCodeCombo.DisplayLayout.Override.HeaderAppearance = appearance7;
            this._optionCodeCombo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._optionCodeCombo.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._optionCodeCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this._optionCodeCombo.Location = new System.Drawing.Point(127, 120);
            this._optionCodeCombo.Name = "_optionCodeCombo";
            this._optionCodeCombo.Size = new System.Drawing.Size(193, 22);
            this._optionCodeCombo.TabIndex = 9;
            this._optionCodeCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.Combo_BeforeDropDown);
            this._optionCodeCombo.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseEnterElement);
            this._optionCodeCombo.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.Combo_MouseLeaveElement);
            // 
            // GroupPropertiesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(398, 205);
            this.Controls.Add(this._optionCodeCombo);
            this.Controls.Add(this._ratioClassCombo);
            this.Controls.Add(this._accClassCombo);
            this.Controls.Add(this._sendToTaxCombo);
            this.Controls.Add(this._indexText);
            this.Controls.Add(this._descriptionText);
            this.Controls.Add(this._helpButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._optionCodeLabel);
            this.Controls.Add(this._warningLabel);
            this.Controls.Add(this._sendToTaxLabel);
            this.Controls.Add(this._ratioLabel);
            this.Controls.Add(this._accountClassLabel);
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this._indexLabel);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(353, 405);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupPropertiesView";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.Load += new System.EventHandler(this.Form_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(sendToTaxListControlHelper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._accClassCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ratioClassCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._optionCodeCombo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
