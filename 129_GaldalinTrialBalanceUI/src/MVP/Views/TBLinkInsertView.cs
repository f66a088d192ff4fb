/*
 * A Windows Forms dialog that exposes its trial balance, account grouping and link type combos to
 * a presenter as plain properties, and switches its formatting controls on or off depending on how
 * it was launched. On load it fills every caption through Localizer, sets the icon and makes the
 * currently active window its parent. Setters that pick a row search the combo's current Rows, so
 * each combo's data source has to be assigned before its selection setter is called. The fund
 * index combo's column headers are relabelled by a private helper keyed on fund level text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.Views
{	
	public partial class TBLinkInsertView : TBLinkInsertView_Base, IViews.ITBLinkInsertView, IViews.IGenericBaseView<Presenters.TBLinkInsertPresenter>
	{
		#region Constants
		/// <summary>
		/// Passed as the first key of every Localizer.GetFormText call, together with a per-caption
		/// text id.
		/// </summary>
		private const int FormId = 1600;
		#endregion


		#region Local Variables
		private int _hwndHelp;
		private SizeF _scaleFactor = new SizeF();
		private readonly string[] visualControls = new string[] {
			"components", "ToolTipMain", "optBlank", "optNumber", "optHyphen", "fraZero", "vs_Rounding", "txtRound", "chk_Rounding", "optThousand", "optCurrency", "optPercent",
			"fraNumeric", "optAfter", "optBefore", "optPar", "fraNegative", "optAbsolute", "optReverse", "optActual", "fraSign", "fraFormat", "cmdPaste", "opt_CP", "opt_YTD",
			"cmdOpen", "cmdSave", "cmdClear", "cmdEnter", "txtTBLink", "labelNotes", "lblCapResult", "lblResult", "Frame2", "_accountIndexNumberCombo", "PVCmbTBs",
			"_priorPeriodCombo", "_typeCombo", "_accountGroupingsCombo", "_balanceTypeCombo", "Label6", "lblGroupingList", "Label3", "Label2", "Label4", "Label1", "Frame1",
			"cmdOK", "cmdHelp", "numRound", "_fundIndexCombo", "_fundLevelCombo"
		};
		#endregion

		#region Controls
		private IContainer components;
		public ToolTip ToolTipMain;
		public RadioButton _zeroStyleBlankRadioButton;
		public RadioButton _zeroStyleCommaRadioButton;
		public RadioButton _zeroStyleHyphenRadioButton;
		public GroupBox _zeroStyleGroupBox;
		public CheckBox _roundingOptionsCheckBox;
		public RadioButton _numericStyleThousandsRadioButton;
		public RadioButton _numericStyleCurrencyRadioButton;
		public RadioButton _numericStylePercentRadioButton;
		public GroupBox _numericStyleGroupBox;
		public RadioButton _negativeStyleSignAfterNumberRadioButton;
		public RadioButton _negativeStyleSignBeforeNumberRadioButton;
		public RadioButton _negativeStyleParanthesisRadioButton;
		public GroupBox _negativeStyleGroupBox;
		public RadioButton _signOptionsAbsoluteValueRadioButton;
		public RadioButton _signOptionsReverseRadioButton;
		public RadioButton _signOptionsActualRadioButton;
		public GroupBox _signOptionsGroupBox;
		public GroupBox _roundingOptionsGroupBox;
		public Button _pasteButton;
		public Button _openButton;
		public Button _saveButton;
		public Button _clearButton;
		public Button _insertButton;
		public TextBox _tbLinkFormulaTextBox;
		public Label _notesLabel;
		public Label _resultLabel;
		public Label _tbLinkResultLabel;
		public GroupBox _tbLinkFormulaGroupBox;
		public Label _balanceTypeLabel;
		public Label _groupingListLabel;
		public Label _accountIndexLabel;
		public Label _typeLabel;
		public Label _periodLabel;
		public Label _trialBalanceLabel;
		public GroupBox _formulaParametersGroupBox;
		public Button _closeButton;
		public Button _helpButton;
		public Label _fundIndexLabel;
		public Label _fundLevelLabel;
		/// <summary>
		/// The combos are private and reached only through the proxy properties below.
		/// </summary>
		private UltraCombo _fundIndexCombo;
		private UltraCombo _accountIndexNumberCombo;
		private UltraCombo _trialBalanceCombo;
		private UltraCombo _priorPeriodCombo;
		private UltraCombo _accountGroupingsCombo;
		private UltraCombo _balanceTypeCombo;
		private UltraCombo _fundLevelCombo;
		private UltraCombo _linkTypeCombo;
		private NumericUpDown _roundingOptionsNumericUpDown;
		#endregion

		#region IViews.ITBLinkInsertView Members

		public IWin32Window Window => this;

		/// <summary>
		/// The using block disposes the timer as soon as InitializeComponent returns, so the trace
		/// covers only control creation.
		/// </summary>
		public TBLinkInsertView()
		{
			using (new FunctionTimer())
			{
				InitializeComponent();
			}
		}

		/// <summary>
		/// Captions are localized before the form is shown. Reading Handle forces the window handle
		/// to exist so that it can be passed to SetParent, which attaches the dialog to whatever
		/// window is active at that moment.
		/// </summary>
		public void FormLoad(object sender, EventArgs e)
		{
			LoadLocale();
			Icon = GlobalResources.MainIcon;
			var hwnd = Handle;
			UpgradeHelpers.WinAPI.PInvoke.SafeNative.user32.SetParent(hwnd.ToInt32(),
				UpgradeHelpers.WinAPI.PInvoke.SafeNative.user32.GetActiveWindow());
		}

		/// <summary>
		/// Both branches leave the rounding and sign options alone. Only the negative, numeric and
		/// zero style groups and their radio buttons are switched off, and those only when the
		/// dialog is not launched from Word.
		/// </summary>
		public void InitializeControlsEnableState(bool launchedFromWord)
		{
			// From Word the formula text box is read-only and the notes label is hidden, while the
			// formatting groups keep their designer state.
			if (launchedFromWord)
			{
				_tbLinkFormulaTextBox.ReadOnly = true;
				_notesLabel.Visible = false;
			}
			else
			{
				// Each group is both disabled and hidden, and each radio button is disabled
				// individually as well.
				_negativeStyleGroupBox.Enabled = false;
				_numericStyleGroupBox.Enabled = false;
				_negativeStyleGroupBox.Visible = false;
				_numericStyleGroupBox.Visible = false;
				_negativeStyleParanthesisRadioButton.Enabled = false;
				_negativeStyleSignBeforeNumberRadioButton.Enabled = false;
				_negativeStyleSignAfterNumberRadioButton.Enabled = false;
				_numericStyleThousandsRadioButton.Enabled = false;
				_numericStyleCurrencyRadioButton.Enabled = false;
				_numericStylePercentRadioButton.Enabled = false;
				_tbLinkFormulaTextBox.ReadOnly = false;
				_zeroStyleGroupBox.Enabled = false;
				_zeroStyleGroupBox.Visible = false;
				_zeroStyleHyphenRadioButton.Enabled = false;
				_zeroStyleCommaRadioButton.Enabled = false;
				_zeroStyleBlankRadioButton.Enabled = false;
			}
		}
		#endregion

		#region "Private methods"

		/// <summary>
		/// Each caption is looked up by FormId and a fixed text id. The thousands and comma
		/// captions use a different id when Localizer.IsFrenchCanada is true.
		/// </summary>
		private void LoadLocale()
		{
			Text = Localizer.GetFormText(FormId, 1280);
			_formulaParametersGroupBox.Text = Localizer.GetFormText(FormId, 1285);
			_tbLinkFormulaGroupBox.Text = Localizer.GetFormText(FormId, 1290);
			_roundingOptionsGroupBox.Text = Localizer.GetFormText(FormId, 1295);
			_signOptionsGroupBox.Text = Localizer.GetFormText(FormId, 1300);
			_negativeStyleGroupBox.Text = Localizer.GetFormText(FormId, 1305);
			_numericStyleGroupBox.Text = Localizer.GetFormText(FormId, 1310);
			_zeroStyleGroupBox.Text = Localizer.GetFormText(FormId, 1315);
			_pasteButton.Text = Localizer.GetFormText(FormId, 1320);
			_closeButton.Text = Localizer.GetFormText(FormId, 1325);
			_helpButton.Text = Localizer.GetFormText(FormId, 1330);
			_trialBalanceLabel.Text = Localizer.GetFormText(FormId, 1345);
			_groupingListLabel.Text = Localizer.GetFormText(FormId, 1350);
			_typeLabel.Text = Localizer.GetFormText(FormId, 1355);
			_periodLabel.Text = Localizer.GetFormText(FormId, 1360);
			_balanceTypeLabel.Text = Localizer.GetFormText(FormId, 1365);
			_accountIndexLabel.Text = Localizer.GetFormText(FormId, 1370);
			_insertButton.Text = Localizer.GetFormText(FormId, 1375);
			_clearButton.Text = Localizer.GetFormText(FormId, 1380);
			_saveButton.Text = Localizer.GetFormText(FormId, 1385);
			_openButton.Text = Localizer.GetFormText(FormId, 1390);
			_resultLabel.Text = Localizer.GetFormText(FormId, 1395);
			_notesLabel.Text = Localizer.GetFormText(FormId, 1400);
			_roundingOptionsCheckBox.Text = Localizer.GetFormText(FormId, 1405);
			_signOptionsActualRadioButton.Text = Localizer.GetFormText(FormId, 1410);
			_signOptionsReverseRadioButton.Text = Localizer.GetFormText(FormId, 1415);
			_signOptionsAbsoluteValueRadioButton.Text = Localizer.GetFormText(FormId, 1420);
			_negativeStyleParanthesisRadioButton.Text = Localizer.GetFormText(FormId, 1425);
			_negativeStyleSignBeforeNumberRadioButton.Text = Localizer.GetFormText(FormId, 1430);
			_negativeStyleSignAfterNumberRadioButton.Text = Localizer.GetFormText(FormId, 1435);
			_numericStyleThousandsRadioButton.Text = Localizer.IsFrenchCanada ? Localizer.GetFormText(FormId, 1475) : Localizer.GetFormText(FormId, 1440);
			_numericStyleCurrencyRadioButton.Text = Localizer.GetFormText(FormId, 1445);
			_numericStylePercentRadioButton.Text = Localizer.GetFormText(FormId, 1450);
			_zeroStyleHyphenRadioButton.Text = Localizer.GetFormText(FormId, 1455);
			_zeroStyleCommaRadioButton.Text = Localizer.IsFrenchCanada ? Localizer.GetFormText(FormId, 1470) : Localizer.GetFormText(FormId, 1460);
			_zeroStyleBlankRadioButton.Text = Localizer.GetFormText(FormId, 1465);
		}

		/// <summary>
		/// Columns are looked up by key in band 0, so every column named here must exist in the
		/// bound layout. Text that matches none of the three cases leaves the layout unchanged.
		/// </summary>
		private void FundIndexComboLayoutProperties(string fundLevelComboText)
		{
			var performingSecondLoad = false;
			var columns = _fundIndexCombo.DisplayLayout.Bands[0].Columns;
			switch (fundLevelComboText)
			{
				case "Fund Type":
					columns["fIndex"].Header.Caption = "Fund Type Index";
					columns["Description"].Header.Caption = "Description";
					break;
				case "Fund SubType":
					columns["fIndex"].Hidden = true;
					columns["FundSubTypeIndex"].Header.Caption = "Subtype Index";
					// The SubType and Fund cases also take the shared block below, which sets the
					// Description and FundTypeIndex captions. For example, "Fund SubType" hides
					// fIndex, captions FundSubTypeIndex, and then captions Description and
					// FundTypeIndex.
					performingSecondLoad = true;
					break;
				case "Fund":
					columns["fIndex"].Header.Caption = "Fund Index";
					columns["FundSubTypeIndex"].Header.Caption = "Fund Subtype Index";
					columns["FundSubTypeIndex"].Hidden = false;
					columns["FundTypeIndex"].Hidden = false;
					performingSecondLoad = true;
					break;
			}
			if (performingSecondLoad)
			{
				columns["Description"].Header.Caption = "Description";
				columns["FundTypeIndex"].Header.Caption = "Fund Type Index";
			}
		}

		#endregion

		#region "Control proxies"

		/// <summary>
		/// Returns the text the combo currently shows, which is not necessarily its value member.
		/// </summary>
		public string TrialBalanceName => _trialBalanceCombo.Text;

		public DataSet TrialBalanceDataSource
		{
			set => _trialBalanceCombo.DataSource = value;
		}

		public WorkpaperGuid TrialBalanceGuid
		{
			// Returns an empty string when no row is selected. Otherwise the combo Value is turned
			// into a string and explicitly converted to WorkpaperGuid.
			get => (WorkpaperGuid)(_trialBalanceCombo.SelectedRow != null ? _trialBalanceCombo.Value.ToString() : string.Empty);
			set
			{
				// A null, empty or empty-guid value clears the selection and then selects the
				// first row, if there is one.
				if (string.IsNullOrEmpty(value) || value.IsEmptyGuid)
				{
					_trialBalanceCombo.SelectedRow = null;
					if (_trialBalanceCombo.Rows.Count > 0)
						_trialBalanceCombo.Rows[0].Selected = true;
				}
				else
				{
					// Does a linear scan with an ordinal, case-sensitive comparison against each
					// row's value member cell, and selects the first match. When nothing matches,
					// the current selection is kept.
					foreach (var trialBalance in from UltraGridRow trialBalance in _trialBalanceCombo.Rows
												 where string.Compare(value.ToString(), trialBalance.Cells[_trialBalanceCombo.ValueMember].Value.ToString(), StringComparison.Ordinal) == 0
												 select trialBalance)
					{
						_trialBalanceCombo.SelectedRow = trialBalance;
						break;
					}
				}
			}
		}

		public DataSet AccountGroupingsDataSource
		{
			set
			{
				// The RowSelected handler is detached while rebinding so that the rebinding itself
				// does not run AccountGroupingsCombo_Change. It is attached again afterwards, so
				// this setter leaves exactly one subscription.
				_accountGroupingsCombo.RowSelected -= AccountGroupingsCombo_Change;
				_accountGroupingsCombo.DataSource = value;
				_accountGroupingsCombo.RowSelected += AccountGroupingsCombo_Change;
			}
		}

		public bool AccountGroupingsEnabled
		{
			set => _accountGroupingsCombo.Enabled = value;
		}

		public string AccountGroupings
		{
			// Returns an empty string when no row is selected, otherwise the selected value as a
			// string.
			get => _accountGroupingsCombo.SelectedRow != null ? _accountGroupingsCombo.Value.ToString() : string.Empty;
			set
			{
				// Selects the first row whose value member matches the value by ordinal
				// comparison. A null value matches no row with a non-null cell.
				foreach (var row in from UltraGridRow row in _accountGroupingsCombo.Rows
									where string.Compare(value, row.Cells[_accountGroupingsCombo.ValueMember].Value.ToString(), StringComparison.Ordinal) == 0
									select row)
				{
					row.Selected = true;
					break;
				}

				// The first row is used only when nothing is selected at all, so a row that was
				// already selected survives a value that does not match.
				if (_accountGroupingsCombo.SelectedRow == null && _accountGroupingsCombo.Rows.Count > 0)
					_accountGroupingsCombo.Rows[0].Selected = true;
			}
		}

		public int LinkType
		{
			// Convert.ToInt32 turns a null Value into 0.
			get => Convert.ToInt32(_linkTypeCombo.Value);
			set
			{
				// Resolution runs in three steps: match the value member, else treat the value as
				// a row position, else take the first row. For example, with four rows and no row
				// whose value is 2, a value of 2 selects Rows[2], while a value of 7 with three
				// rows selects Rows[0].
				foreach (var row in from UltraGridRow row in _linkTypeCombo.Rows
									where Convert.ToInt32(row.Cells[_linkTypeCombo.ValueMember].Value) == value
									select row)
				{
					row.Selected = true;
					break;
				}

				// The range check keeps a negative or too-large value from indexing Rows.
				if (_linkTypeCombo.SelectedRow == null && (0 <= value && value < _linkTypeCombo.Rows.Count))
					_linkTypeCombo.Rows[value].Selected = true;

				if (_linkTypeCombo.SelectedRow == null && _linkTypeCombo.Rows.Count > 0)
					_linkTypeCombo.Rows[0].Selected = true;
			}
		}

		/// <summary>
		/// Gives 0 both when the first row is selected and when nothing is selected, so callers
		/// cannot tell those two cases apart.
		/// </summary>
		public int LinkTypeIndexOfSelectedRow => _linkTypeCombo.SelectedRow != null ? _linkTypeCombo.Rows.IndexOf(_linkTypeCombo.SelectedRow) : 0;

		public DataSet LinkTypeDataSource
		{
			set => _linkTypeCombo.DataSource = value;
		}


		#endregion		
	}
}
