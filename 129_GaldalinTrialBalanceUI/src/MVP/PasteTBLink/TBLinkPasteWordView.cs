/*
 * A modal options dialog for pasting TB links: four radio-button groups (numeric style, sign,
 * negative style, zero style), a truncate combo box, a decimal-places spinner and Paste Sum / Use
 * Range check boxes. The constructor tags every radio button with its enum value, so each typed
 * property reads or selects a group by comparing tags. Each control's change event is forwarded to
 * the presenter, which reads the current choices back through these properties. OK calls the
 * presenter before disposing the form; Cancel only disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;

using TBLinkInsert = Galdalin.TrialBalance.BL.Enums.TBLinkInsert;

namespace Galdalin.TrialBalance.UI.MVP.PasteTBLink
{
	/// <summary>
	/// Each enum property reads and writes the controls directly rather than holding its own copy,
	/// so the controls are the only store of the user's choices.
	/// </summary>
	public class TBLinkPasteWordView : TBLinkPasteWordView_Base, IViews.ITBLinkPasteWordView, IViews.IGenericBaseView<TBLinkPasteWordPresenter>
	{
		/// <summary>
		/// Passed as the first argument of every Localizer.GetFormText call, so all captions come
		/// from one form's string set.
		/// </summary>
		private const int FormId = 4300;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTipMain;
		public System.Windows.Forms.CheckBox _useRangeCheckBox;
		public System.Windows.Forms.CheckBox _pasteSumCheckBox;
		public System.Windows.Forms.Button _helpBtn;
		public System.Windows.Forms.Button _cancelBtn;
		public System.Windows.Forms.Button _okBtn;
		public System.Windows.Forms.RadioButton _zeroStyleHyphenRadioBtn;
		public System.Windows.Forms.RadioButton _zeroStyleBlankRadioBtn;
		public System.Windows.Forms.RadioButton _zeroStyleDefaultRadioBtn;
		public System.Windows.Forms.GroupBox _zeroStyleGroupBox;
		public System.Windows.Forms.RadioButton _actualRadioBtn;
		public System.Windows.Forms.RadioButton _absoluteValueRadioBtn;
		public System.Windows.Forms.RadioButton _reverseSignRadioBtn;
		public System.Windows.Forms.GroupBox _signOptionsGroupBox;
		public System.Windows.Forms.RadioButton _negativeStyleInfixRadioBtn;
		public System.Windows.Forms.RadioButton _negativeStylePostfixRadioBtn;
		public System.Windows.Forms.RadioButton _negativeStylePrefixRadioBtn;
		public System.Windows.Forms.GroupBox _negativeStyleGroupBox;
		public System.Windows.Forms.RadioButton _currencyRadioBtn;
		public System.Windows.Forms.RadioButton _percentRadioBtn;
		public System.Windows.Forms.RadioButton _thousandsRadioBtn;
		public System.Windows.Forms.GroupBox _numericStyleGroupBox;
		public System.Windows.Forms.Label _decimalPlacesLabel;
		public System.Windows.Forms.Label _truncateLabel;
		public System.Windows.Forms.GroupBox _pasteOptionsGroupBox;
		/// <summary>
		/// These two controls are private; other code reaches them only through the DecimalPlaces,
		/// Truncate, TruncateDataSource and TruncateOptionReset properties.
		/// </summary>
		private System.Windows.Forms.NumericUpDown _decimalPlacesNumericUpDown;
		private UserControls.ComboBoxEx _truncateComboBox;
		
		/// <summary>
		/// Tags are assigned after InitializeComponent because the buttons only exist after that
		/// call. Every radio button inside the four groups must carry a tag of its group's enum
		/// type: the getters cast the tag of the checked button and the setters cast each button's
		/// tag.
		/// </summary>
		public TBLinkPasteWordView()
		{
			InitializeComponent();
			_thousandsRadioBtn.Tag = TBLinkInsert.NumericStyle.ThousandsComma;
			_currencyRadioBtn.Tag = TBLinkInsert.NumericStyle.CurrencyDollars;
			_percentRadioBtn.Tag = TBLinkInsert.NumericStyle.PercentSigns;
			_actualRadioBtn.Tag = TBLinkInsert.SignOptions.ActualSign;
			_reverseSignRadioBtn.Tag = TBLinkInsert.SignOptions.ReverseSign;
			_absoluteValueRadioBtn.Tag = TBLinkInsert.SignOptions.AbsoluteValue;
			_negativeStyleInfixRadioBtn.Tag = TBLinkInsert.NegativeStyle.Infix;
			_negativeStylePrefixRadioBtn.Tag = TBLinkInsert.NegativeStyle.Prefix;
			_negativeStylePostfixRadioBtn.Tag = TBLinkInsert.NegativeStyle.Postfix;
			_zeroStyleHyphenRadioBtn.Tag = TBLinkInsert.ZeroStyle.Hyphen;
			_zeroStyleDefaultRadioBtn.Tag = TBLinkInsert.ZeroStyle.Default;
			_zeroStyleBlankRadioBtn.Tag = TBLinkInsert.ZeroStyle.Blank;
		}

		#region Events

		/// <summary>
		/// The presenter is called first because it reads the choices from the controls, which are
		/// gone after Dispose.
		/// </summary>
		void OkButton_Click(Object sender, EventArgs e)
		{
			// pass event to presenter
			_presenter.HandleOk();
			Dispose();
		}

		/// <summary>
		/// Also reached by Escape, since the designer makes this button the form's CancelButton.
		/// </summary>
		void CancelButton_Click(Object eventSender, EventArgs eventArgs)
		{
			Dispose();
		}

		/// <summary>
		/// The Help button and F1 (HelpRequested below) open the same topic.
		/// </summary>
		void HelpButton_Click(Object eventSender, EventArgs eventArgs)
		{
			Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 219);
		}

		private void TBLinkPasteWordView_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 219);
		}

		/// <summary>
		/// All three numeric-style buttons share this handler. Switching from one to another raises
		/// CheckedChanged on both, so the presenter is called twice per switch.
		/// </summary>
		void NumericStyle_CheckedChanged(Object sender, EventArgs e)
		{
			// pass event to presenter
			_presenter.HandleChange_NumericStyle();
		}

		void SignOption_CheckedChanged(Object sender, EventArgs e)
		{
			// pass event to presenter
			_presenter.HandleChange_SignOption();
		}

		void NegativeStyle_CheckedChanged(Object sender, EventArgs e)
		{
			// pass event to presenter
			_presenter.HandleChange_NegativeStyle();
		}

		void ZeroStyle_CheckedChanged(Object sender, EventArgs e)
		{
			// pass event to presenter
			_presenter.HandleChange_ZeroStyle();
		}

		void Truncate_SelectedIndexChanged(Object sender, EventArgs e)
		{
			// pass event to presenter
			_presenter.HandleChange_Truncate();
		}

		/// <summary>
		/// Acts only when the text no longer matches a list item (SelectedIndex is -1), for example
		/// after typing; the presenter then restores the truncate display.
		/// </summary>
		void Truncate_TextChanged(Object sender, EventArgs e)
		{
			if (sender is UserControls.ComboBoxEx comboBox && comboBox.SelectedIndex < 0)
				_presenter.RefreshView_Truncate();
		}

		void DecimalPlaces_ValueChanged(Object sender, EventArgs e)
		{
			// pass event to presenter
			_presenter.HandleChange_DecimalPlaces();
		}

		/// <summary>
		/// Use Range is usable only while Paste Sum is checked. Its enabled state is set before the
		/// presenter is notified.
		/// </summary>
		void PasteSum_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			// pass event to presenter
			_useRangeCheckBox.Enabled = _pasteSumCheckBox.CheckState == CheckState.Checked;
			_presenter.HandleChange_PasteSum();
		}

		/// <summary>
		/// Also raised when the presenter or user checks the box while Paste Sum is on; a disabled
		/// box keeps its Checked value.
		/// </summary>
		void UseRange_CheckedChanged(object sender, EventArgs e)
		{
			// pass event to presenter
			_presenter.HandleChange_UseRange();
		}


		#endregion //EVENTS

		#region Properties

		/// <summary>
		/// Gets or sets the selected numeric style.
		/// </summary>
		public TBLinkInsert.NumericStyle NumericStyle
		{
			get
			{
				// Returns the tag of the first checked button. First throws if no button in the
				// group is checked. Each group starts with one checked in the designer: Thousands,
				// Actual, Infix and Hyphen.
				return _numericStyleGroupBox.Controls.Cast<RadioButton>().Where(radioButton => radioButton.Checked).Select(radioButton => (TBLinkInsert.NumericStyle)radioButton.Tag).First();
			}
			set
			{
				// Finds the button whose tag equals value and checks it. Auto-check clears its
				// siblings, and the resulting CheckedChanged events notify the presenter just as a
				// user click would. First throws if no button carries that tag.
				var radioButton = _numericStyleGroupBox.Controls.Cast<RadioButton>().Where(rb => (TBLinkInsert.NumericStyle)rb.Tag == value).First();
				if (radioButton != null) radioButton.Checked = true;
			}
		}

		/// <summary>
		/// Gets or sets the selected sign option.
		/// </summary>
		public TBLinkInsert.SignOptions SignOption
		{
			get
			{
				// Same checked-button lookup as NumericStyle, over the sign group.
				return _signOptionsGroupBox.Controls.Cast<RadioButton>().Where(radioButton => radioButton.Checked).Select(radioButton => (TBLinkInsert.SignOptions)radioButton.Tag).First();
			}
			set
			{
				var radioButton = _signOptionsGroupBox.Controls.Cast<RadioButton>().Where(rb => (TBLinkInsert.SignOptions)rb.Tag == value).First();
				if (radioButton != null) radioButton.Checked = true;
			}
		}

		/// <summary>
		/// Gets or sets the selected negative style.
		/// </summary>
		public TBLinkInsert.NegativeStyle NegativeStyle
		{
			get
			{
				// Same lookup, over the negative-style group.
				return _negativeStyleGroupBox.Controls.Cast<RadioButton>().Where(radioButton => radioButton.Checked).Select(radioButton => (TBLinkInsert.NegativeStyle)radioButton.Tag).First();
			}
			set
			{
				var radioButton = _negativeStyleGroupBox.Controls.Cast<RadioButton>().Where(rb => (TBLinkInsert.NegativeStyle)rb.Tag == value).First();
				if (radioButton != null) radioButton.Checked = true;
			}
		}

		/// <summary>
		/// Gets or sets the selected zero style.
		/// </summary>
		public TBLinkInsert.ZeroStyle ZeroStyle
		{
			get
			{
				// Same lookup, over the zero-style group.
				return _zeroStyleGroupBox.Controls.Cast<RadioButton>().Where(radioButton => radioButton.Checked).Select(radioButton => (TBLinkInsert.ZeroStyle)radioButton.Tag).First();
			}
			set
			{
				var radioButton = _zeroStyleGroupBox.Controls.Cast<RadioButton>().Where(rb => (TBLinkInsert.ZeroStyle)rb.Tag == value).First();
				if (radioButton != null) radioButton.Checked = true;
			}
		}

		public IList<TBLinkTruncateOptionsViewModel> TruncateDataSource
		{
			set
			{
				// The designer binds the list items' "Display" member as text and "Value" as
				// value.
				_truncateComboBox.DataSource = value;
			}
		}

		/// <summary>
		/// Gets or sets the selected truncate option.
		/// </summary>
		public TBLinkTruncateOptionsViewModel Truncate
		{
			get
			{
				// Null when nothing is selected or the selected item is not a
				// TBLinkTruncateOptionsViewModel.
				return _truncateComboBox.SelectedItem as TBLinkTruncateOptionsViewModel;
			}
			set
			{
				_truncateComboBox.SelectedItem = value;
			}
		}

		/// <summary>
		/// Resets the selected truncate option.
		/// </summary>
		public TBLinkInsert.TruncateOptions TruncateOptionReset
		{
			set
			{
				// Selects the item whose Value equals the given option. The selection becomes null
				// when the data source is not an enumerable of these view models, for example
				// before TruncateDataSource is set. First throws if no item has that value.
				_truncateComboBox.SelectedItem = _truncateComboBox.DataSource is IEnumerable<TBLinkTruncateOptionsViewModel> enumerable
					? enumerable.First(tovm => tovm.Value == value)
					: null;
			}
		}


		/// <summary>
		/// Gets/sets the "Decimal places" value.
		/// </summary>
		public Int32 DecimalPlaces
		{
			get
			{
				// The spinner is read-only, so only its arrows change it. The designer limits it
				// to -9..9: the minimum's flags word has the sign bit set.
				return GaldalinConvert.ToInt32(_decimalPlacesNumericUpDown.Value);
			}
			set
			{
				// A value outside -9..9 makes NumericUpDown throw ArgumentOutOfRangeException. A
				// valid change raises ValueChanged, which notifies the presenter.
				_decimalPlacesNumericUpDown.Value = (Decimal)value;
			}
		}

		/// <summary>
		/// Determines whether we paste the links as a SUM function, or as a normal TBLink format.
		/// </summary>
		public TBLinkInsert.PasteOptions PasteOption
		{
			get
			{
				// Checked gives SumFunction; unchecked gives TBLinkFormat.
				return (_pasteSumCheckBox.Checked) ? TBLinkInsert.PasteOptions.SumFunction : TBLinkInsert.PasteOptions.TBLinkFormat;
			}
		}

		public bool UseRange
		{
			get
			{
				// Reports Checked even while the box is disabled. It starts checked, so this
				// returns true while Paste Sum is off unless it has been unchecked.
				return _useRangeCheckBox.Checked;
			}
		}

		#endregion // Properties

		#region Help Text

		/// <summary>
		/// load all strings from the applications .RC file
		/// </summary>
		private void LoadLocale()
		{
			// Every caption is looked up by FormId and a string id, replacing the designer's
			// English defaults.
			this.Text = Localizer.GetFormText(FormId, 2455);
			_pasteOptionsGroupBox.Text = Localizer.GetFormText(FormId, 2460);
			_numericStyleGroupBox.Text = Localizer.GetFormText(FormId, 2465);
			_negativeStyleGroupBox.Text = Localizer.GetFormText(FormId, 2470);
			_signOptionsGroupBox.Text = Localizer.GetFormText(FormId, 2475);
			_zeroStyleGroupBox.Text = Localizer.GetFormText(FormId, 2480);
			_truncateLabel.Text = Localizer.GetFormText(FormId, 2485);
			_decimalPlacesLabel.Text = Localizer.GetFormText(FormId, 2490);
			_pasteSumCheckBox.Text = Localizer.GetFormText(FormId, 2495);
			_useRangeCheckBox.Text = Localizer.GetFormText(FormId, 2500);
			_thousandsRadioBtn.Text = Localizer.GetFormText(FormId, 2505);
			_zeroStyleDefaultRadioBtn.Text = Localizer.GetFormText(FormId, 2555);
			// French Canada
			if (Localizer.IsFrenchCanada)
			{
				_thousandsRadioBtn.Text = Localizer.GetFormText(FormId, 2580);
				_zeroStyleDefaultRadioBtn.Text = Localizer.GetFormText(FormId, 2585);
			}
			_currencyRadioBtn.Text = Localizer.GetFormText(FormId, 2510);
			_percentRadioBtn.Text = Localizer.GetFormText(FormId, 2515);
			_actualRadioBtn.Text = Localizer.GetFormText(FormId, 2520);
			_reverseSignRadioBtn.Text = Localizer.GetFormText(FormId, 2525);
			_absoluteValueRadioBtn.Text = Localizer.GetFormText(FormId, 2530);
			_negativeStyleInfixRadioBtn.Text = Localizer.GetFormText(FormId, 2535);
			_negativeStylePrefixRadioBtn.Text = Localizer.GetFormText(FormId, 2540);
			_negativeStylePostfixRadioBtn.Text = Localizer.GetFormText(FormId, 2545);
			_zeroStyleHyphenRadioBtn.Text = Localizer.GetFormText(FormId, 2550);
			_zeroStyleBlankRadioBtn.Text = Localizer.GetFormText(FormId, 2560);
			_okBtn.Text = Localizer.GetFormText(FormId, 2565);
			_cancelBtn.Text = Localizer.GetFormText(FormId, 2570);
			_helpBtn.Text = Localizer.GetFormText(FormId, 2575);
		}

		#endregion

		/// <summary>
		/// Runs when the form is loading, so the captions and icon are in place before the dialog
		/// is shown.
		/// </summary>
		private void Form_Load(object sender, EventArgs e)
		{
			LoadLocale();

			// icon
			this.Icon = CommonLibrary.CommonUI.GlobalResources.MainIcon;
			// Gives focus to the Thousands button, the first option of the first group.
			_thousandsRadioBtn.Select();
		}

		/// <remarks>
		/// NOTE: 1. The following procedure is required by the Windows Form Designer.
		///       2. Do not use multi-statement lines for designer code as it could
		///          cause the designer to fail and force you to fix the code manually.
		/// </remarks>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TBLinkPasteWordView));
			this.ToolTipMain = new System.Windows.Forms.ToolTip(this.components);
			_useRangeCheckBox = new System.Windows.Forms.CheckBox();
			_pasteSumCheckBox = new System.Windows.Forms.CheckBox();
			_helpBtn = new System.Windows.Forms.Button();
			_cancelBtn = new System.Windows.Forms.Button();
			_okBtn = new System.Windows.Forms.Button();
			_pasteOptionsGroupBox = new System.Windows.Forms.GroupBox();
			_truncateComboBox = new UserControls.ComboBoxEx();
			_decimalPlacesNumericUpDown = new System.Windows.Forms.NumericUpDown();
			_zeroStyleGroupBox = new System.Windows.Forms.GroupBox();
			_zeroStyleHyphenRadioBtn = new System.Windows.Forms.RadioButton();
			_zeroStyleBlankRadioBtn = new System.Windows.Forms.RadioButton();
			_zeroStyleDefaultRadioBtn = new System.Windows.Forms.RadioButton();
			_signOptionsGroupBox = new System.Windows.Forms.GroupBox();
			_actualRadioBtn = new System.Windows.Forms.RadioButton();
			_absoluteValueRadioBtn = new System.Windows.Forms.RadioButton();
			_reverseSignRadioBtn = new System.Windows.Forms.RadioButton();
			_negativeStyleGroupBox = new System.Windows.Forms.GroupBox();
			_negativeStyleInfixRadioBtn = new System.Windows.Forms.RadioButton();
			_negativeStylePostfixRadioBtn = new System.Windows.Forms.RadioButton();
			_negativeStylePrefixRadioBtn = new System.Windows.Forms.RadioButton();
			_numericStyleGroupBox = new System.Windows.Forms.GroupBox();
			_currencyRadioBtn = new System.Windows.Forms.RadioButton();
			_percentRadioBtn = new System.Windows.Forms.RadioButton();
			_thousandsRadioBtn = new System.Windows.Forms.RadioButton();
			_decimalPlacesLabel = new System.Windows.Forms.Label();
			_truncateLabel = new System.Windows.Forms.Label();
			_pasteOptionsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)_decimalPlacesNumericUpDown).BeginInit();
			_zeroStyleGroupBox.SuspendLayout();
			_signOptionsGroupBox.SuspendLayout();
			_negativeStyleGroupBox.SuspendLayout();
			_numericStyleGroupBox.SuspendLayout();
			SuspendLayout();
			//
			//_useRangeCheckBox
			//
			_useRangeCheckBox.BackColor = System.Drawing.SystemColors.Control;
			_useRangeCheckBox.Checked = true;
			_useRangeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			_useRangeCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
			_useRangeCheckBox.Enabled = false;
			_useRangeCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
			_useRangeCheckBox.Location = new System.Drawing.Point(160, 320);
			_useRangeCheckBox.Name = "_useRangeCheckBox";
			_useRangeCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_useRangeCheckBox.Size = new System.Drawing.Size(89, 17);
			_useRangeCheckBox.TabIndex = 22;
			_useRangeCheckBox.Text = "Use &Range";
			_useRangeCheckBox.UseVisualStyleBackColor = false;
			_useRangeCheckBox.CheckedChanged += UseRange_CheckedChanged;
			//
			//_pasteSumCheckBox
			//
			_pasteSumCheckBox.BackColor = System.Drawing.SystemColors.Control;
			_pasteSumCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
			_pasteSumCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
			_pasteSumCheckBox.Location = new System.Drawing.Point(32, 320);
			_pasteSumCheckBox.Name = "_pasteSumCheckBox";
			_pasteSumCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_pasteSumCheckBox.Size = new System.Drawing.Size(89, 17);
			_pasteSumCheckBox.TabIndex = 21;
			_pasteSumCheckBox.Text = "Paste &Sum";
			_pasteSumCheckBox.UseVisualStyleBackColor = false;
			_pasteSumCheckBox.CheckStateChanged += PasteSum_CheckStateChanged;
			//
			//_helpBtn
			//
			_helpBtn.BackColor = System.Drawing.SystemColors.Control;
			_helpBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_helpBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_helpBtn.Location = new System.Drawing.Point(304, 104);
			_helpBtn.Name = "_helpBtn";
			_helpBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_helpBtn.Size = new System.Drawing.Size(49, 25);
			_helpBtn.TabIndex = 25;
			_helpBtn.Text = "&Help";
			_helpBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			_helpBtn.UseVisualStyleBackColor = false;
			_helpBtn.Click += HelpButton_Click;
			//
			//_cancelBtn
			//
			_cancelBtn.BackColor = System.Drawing.SystemColors.Control;
			_cancelBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_cancelBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_cancelBtn.Location = new System.Drawing.Point(304, 64);
			_cancelBtn.Name = "_cancelBtn";
			_cancelBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_cancelBtn.Size = new System.Drawing.Size(49, 25);
			_cancelBtn.TabIndex = 24;
			_cancelBtn.Text = "Cancel";
			_cancelBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			_cancelBtn.UseVisualStyleBackColor = false;
			_cancelBtn.Click += CancelButton_Click;
			//
			//_okBtn
			//
			_okBtn.BackColor = System.Drawing.SystemColors.Control;
			_okBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_okBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_okBtn.Location = new System.Drawing.Point(304, 24);
			_okBtn.Name = "_okBtn";
			_okBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_okBtn.Size = new System.Drawing.Size(49, 25);
			_okBtn.TabIndex = 23;
			_okBtn.Text = "OK";
			_okBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			_okBtn.UseVisualStyleBackColor = false;
			_okBtn.Click += OkButton_Click;
			//
			//_pasteOptionsGroupBox
			//
			_pasteOptionsGroupBox.BackColor = System.Drawing.SystemColors.Control;
			_pasteOptionsGroupBox.Controls.Add(_truncateComboBox);
			_pasteOptionsGroupBox.Controls.Add(_decimalPlacesNumericUpDown);
			_pasteOptionsGroupBox.Controls.Add(_zeroStyleGroupBox);
			_pasteOptionsGroupBox.Controls.Add(_signOptionsGroupBox);
			_pasteOptionsGroupBox.Controls.Add(_negativeStyleGroupBox);
			_pasteOptionsGroupBox.Controls.Add(_numericStyleGroupBox);
			_pasteOptionsGroupBox.Controls.Add(_decimalPlacesLabel);
			_pasteOptionsGroupBox.Controls.Add(_truncateLabel);
			_pasteOptionsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
			_pasteOptionsGroupBox.Location = new System.Drawing.Point(8, 16);
			_pasteOptionsGroupBox.Name = "_pasteOptionsGroupBox";
			_pasteOptionsGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_pasteOptionsGroupBox.Size = new System.Drawing.Size(281, 289);
			_pasteOptionsGroupBox.TabIndex = 0;
			_pasteOptionsGroupBox.TabStop = false;
			_pasteOptionsGroupBox.Text = "Paste Options";
			//
			//_truncateComboBox
			//
			_truncateComboBox.DisplayMember = "Display";
			_truncateComboBox.Location = new System.Drawing.Point(27, 264);
			_truncateComboBox.Name = "_truncateComboBox";
			_truncateComboBox.ShowToolTip = false;
			_truncateComboBox.Size = new System.Drawing.Size(118, 21);
			_truncateComboBox.TabIndex = 18;
			_truncateComboBox.ValueMember = "Value";
			_truncateComboBox.SelectedIndexChanged += Truncate_SelectedIndexChanged;
			_truncateComboBox.TextChanged += Truncate_TextChanged;
			//
			//_decimalPlacesNumericUpDown
			//
			_decimalPlacesNumericUpDown.Location = new System.Drawing.Point(155, 264);
			_decimalPlacesNumericUpDown.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
			_decimalPlacesNumericUpDown.Minimum = new decimal(new int[] { 9, 0, 0, int.MinValue });
			_decimalPlacesNumericUpDown.Name = "_decimalPlacesNumericUpDown";
			_decimalPlacesNumericUpDown.ReadOnly = true;
			_decimalPlacesNumericUpDown.Size = new System.Drawing.Size(120, 20);
			_decimalPlacesNumericUpDown.TabIndex = 20;
			_decimalPlacesNumericUpDown.ValueChanged += DecimalPlaces_ValueChanged;
			//
			//_zeroStyleGroupBox
			//
			_zeroStyleGroupBox.BackColor = System.Drawing.SystemColors.Control;
			_zeroStyleGroupBox.Controls.Add(_zeroStyleHyphenRadioBtn);
			_zeroStyleGroupBox.Controls.Add(_zeroStyleBlankRadioBtn);
			_zeroStyleGroupBox.Controls.Add(_zeroStyleDefaultRadioBtn);
			_zeroStyleGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
			_zeroStyleGroupBox.Location = new System.Drawing.Point(152, 136);
			_zeroStyleGroupBox.Name = "_zeroStyleGroupBox";
			_zeroStyleGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_zeroStyleGroupBox.Size = new System.Drawing.Size(121, 105);
			_zeroStyleGroupBox.TabIndex = 13;
			_zeroStyleGroupBox.TabStop = false;
			_zeroStyleGroupBox.Text = "Zero Style";
			//
			//_zeroStyleHyphenRadioBtn
			//
			_zeroStyleHyphenRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_zeroStyleHyphenRadioBtn.Checked = true;
			_zeroStyleHyphenRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_zeroStyleHyphenRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_zeroStyleHyphenRadioBtn.Location = new System.Drawing.Point(8, 24);
			_zeroStyleHyphenRadioBtn.Name = "_zeroStyleHyphenRadioBtn";
			_zeroStyleHyphenRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_zeroStyleHyphenRadioBtn.Size = new System.Drawing.Size(105, 17);
			_zeroStyleHyphenRadioBtn.TabIndex = 14;
			_zeroStyleHyphenRadioBtn.TabStop = true;
			_zeroStyleHyphenRadioBtn.Text = "&- [Hyphen]";
			_zeroStyleHyphenRadioBtn.UseVisualStyleBackColor = false;
			_zeroStyleHyphenRadioBtn.CheckedChanged += ZeroStyle_CheckedChanged;
			//
			//_zeroStyleBlankRadioBtn
			//
			_zeroStyleBlankRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_zeroStyleBlankRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_zeroStyleBlankRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_zeroStyleBlankRadioBtn.Location = new System.Drawing.Point(8, 80);
			_zeroStyleBlankRadioBtn.Name = "_zeroStyleBlankRadioBtn";
			_zeroStyleBlankRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_zeroStyleBlankRadioBtn.Size = new System.Drawing.Size(105, 17);
			_zeroStyleBlankRadioBtn.TabIndex = 16;
			_zeroStyleBlankRadioBtn.Text = "[Blan&k]";
			_zeroStyleBlankRadioBtn.UseVisualStyleBackColor = false;
			_zeroStyleBlankRadioBtn.CheckedChanged += ZeroStyle_CheckedChanged;
			//
			//_zeroStyleDefaultRadioBtn
			//
			_zeroStyleDefaultRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_zeroStyleDefaultRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_zeroStyleDefaultRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_zeroStyleDefaultRadioBtn.Location = new System.Drawing.Point(8, 52);
			_zeroStyleDefaultRadioBtn.Name = "_zeroStyleDefaultRadioBtn";
			_zeroStyleDefaultRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_zeroStyleDefaultRadioBtn.Size = new System.Drawing.Size(105, 17);
			_zeroStyleDefaultRadioBtn.TabIndex = 15;
			_zeroStyleDefaultRadioBtn.Text = "&0, 0.00, etc.";
			_zeroStyleDefaultRadioBtn.UseVisualStyleBackColor = false;
			_zeroStyleDefaultRadioBtn.CheckedChanged += ZeroStyle_CheckedChanged;
			//
			//_signOptionsGroupBox
			//
			_signOptionsGroupBox.BackColor = System.Drawing.SystemColors.Control;
			_signOptionsGroupBox.Controls.Add(_actualRadioBtn);
			_signOptionsGroupBox.Controls.Add(_absoluteValueRadioBtn);
			_signOptionsGroupBox.Controls.Add(_reverseSignRadioBtn);
			_signOptionsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
			_signOptionsGroupBox.Location = new System.Drawing.Point(152, 24);
			_signOptionsGroupBox.Name = "_signOptionsGroupBox";
			_signOptionsGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_signOptionsGroupBox.Size = new System.Drawing.Size(121, 105);
			_signOptionsGroupBox.TabIndex = 5;
			_signOptionsGroupBox.TabStop = false;
			_signOptionsGroupBox.Text = "Sign Options";
			//
			//_actualRadioBtn
			//
			_actualRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_actualRadioBtn.Checked = true;
			_actualRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_actualRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_actualRadioBtn.Location = new System.Drawing.Point(8, 24);
			_actualRadioBtn.Name = "_actualRadioBtn";
			_actualRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_actualRadioBtn.Size = new System.Drawing.Size(105, 17);
			_actualRadioBtn.TabIndex = 6;
			_actualRadioBtn.TabStop = true;
			_actualRadioBtn.Text = "Act&ual";
			_actualRadioBtn.UseVisualStyleBackColor = false;
			_actualRadioBtn.CheckedChanged += SignOption_CheckedChanged;
			//
			//_absoluteValueRadioBtn
			//
			_absoluteValueRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_absoluteValueRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_absoluteValueRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_absoluteValueRadioBtn.Location = new System.Drawing.Point(8, 80);
			_absoluteValueRadioBtn.Name = "_absoluteValueRadioBtn";
			_absoluteValueRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_absoluteValueRadioBtn.Size = new System.Drawing.Size(105, 17);
			_absoluteValueRadioBtn.TabIndex = 8;
			_absoluteValueRadioBtn.Text = "Absolute &value";
			_absoluteValueRadioBtn.UseVisualStyleBackColor = false;
			_absoluteValueRadioBtn.CheckedChanged += SignOption_CheckedChanged;
			//
			//_reverseSignRadioBtn
			//
			_reverseSignRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_reverseSignRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_reverseSignRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_reverseSignRadioBtn.Location = new System.Drawing.Point(8, 52);
			_reverseSignRadioBtn.Name = "_reverseSignRadioBtn";
			_reverseSignRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_reverseSignRadioBtn.Size = new System.Drawing.Size(105, 17);
			_reverseSignRadioBtn.TabIndex = 7;
			_reverseSignRadioBtn.Text = "R&everse sign";
			_reverseSignRadioBtn.UseVisualStyleBackColor = false;
			_reverseSignRadioBtn.CheckedChanged += SignOption_CheckedChanged;
			//
			//_negativeStyleGroupBox
			//
			_negativeStyleGroupBox.BackColor = System.Drawing.SystemColors.Control;
			_negativeStyleGroupBox.Controls.Add(_negativeStyleInfixRadioBtn);
			_negativeStyleGroupBox.Controls.Add(_negativeStylePostfixRadioBtn);
			_negativeStyleGroupBox.Controls.Add(_negativeStylePrefixRadioBtn);
			_negativeStyleGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
			_negativeStyleGroupBox.Location = new System.Drawing.Point(24, 136);
			_negativeStyleGroupBox.Name = "_negativeStyleGroupBox";
			_negativeStyleGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_negativeStyleGroupBox.Size = new System.Drawing.Size(121, 105);
			_negativeStyleGroupBox.TabIndex = 9;
			_negativeStyleGroupBox.TabStop = false;
			_negativeStyleGroupBox.Text = "Negative Style";
			//
			//_negativeStyleInfixRadioBtn
			//
			_negativeStyleInfixRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_negativeStyleInfixRadioBtn.Checked = true;
			_negativeStyleInfixRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_negativeStyleInfixRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_negativeStyleInfixRadioBtn.Location = new System.Drawing.Point(8, 24);
			_negativeStyleInfixRadioBtn.Name = "_negativeStyleInfixRadioBtn";
			_negativeStyleInfixRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_negativeStyleInfixRadioBtn.Size = new System.Drawing.Size(105, 17);
			_negativeStyleInfixRadioBtn.TabIndex = 10;
			_negativeStyleInfixRadioBtn.TabStop = true;
			_negativeStyleInfixRadioBtn.Text = "&(123)";
			_negativeStyleInfixRadioBtn.UseVisualStyleBackColor = false;
			_negativeStyleInfixRadioBtn.CheckedChanged += NegativeStyle_CheckedChanged;
			//
			//_negativeStylePostfixRadioBtn
			//
			_negativeStylePostfixRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_negativeStylePostfixRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_negativeStylePostfixRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_negativeStylePostfixRadioBtn.Location = new System.Drawing.Point(8, 80);
			_negativeStylePostfixRadioBtn.Name = "_negativeStylePostfixRadioBtn";
			_negativeStylePostfixRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_negativeStylePostfixRadioBtn.Size = new System.Drawing.Size(105, 17);
			_negativeStylePostfixRadioBtn.TabIndex = 12;
			_negativeStylePostfixRadioBtn.Text = "12&3-";
			_negativeStylePostfixRadioBtn.UseVisualStyleBackColor = false;
			_negativeStylePostfixRadioBtn.CheckedChanged += NegativeStyle_CheckedChanged;
			//
			//_negativeStylePrefixRadioBtn
			//
			_negativeStylePrefixRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_negativeStylePrefixRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_negativeStylePrefixRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_negativeStylePrefixRadioBtn.Location = new System.Drawing.Point(8, 52);
			_negativeStylePrefixRadioBtn.Name = "_negativeStylePrefixRadioBtn";
			_negativeStylePrefixRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_negativeStylePrefixRadioBtn.Size = new System.Drawing.Size(105, 17);
			_negativeStylePrefixRadioBtn.TabIndex = 11;
			_negativeStylePrefixRadioBtn.Text = "-&123";
			_negativeStylePrefixRadioBtn.UseVisualStyleBackColor = false;
			_negativeStylePrefixRadioBtn.CheckedChanged += NegativeStyle_CheckedChanged;
			//
			//_numericStyleGroupBox
			//
			_numericStyleGroupBox.BackColor = System.Drawing.SystemColors.Control;
			_numericStyleGroupBox.Controls.Add(_currencyRadioBtn);
			_numericStyleGroupBox.Controls.Add(_percentRadioBtn);
			_numericStyleGroupBox.Controls.Add(_thousandsRadioBtn);
			_numericStyleGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
			_numericStyleGroupBox.Location = new System.Drawing.Point(24, 24);
			_numericStyleGroupBox.Name = "_numericStyleGroupBox";
			_numericStyleGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_numericStyleGroupBox.Size = new System.Drawing.Size(121, 105);
			_numericStyleGroupBox.TabIndex = 1;
			_numericStyleGroupBox.TabStop = false;
			_numericStyleGroupBox.Text = "Numeric Style";
			//
			//_currencyRadioBtn
			//
			_currencyRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_currencyRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_currencyRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_currencyRadioBtn.Location = new System.Drawing.Point(8, 52);
			_currencyRadioBtn.Name = "_currencyRadioBtn";
			_currencyRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_currencyRadioBtn.Size = new System.Drawing.Size(105, 17);
			_currencyRadioBtn.TabIndex = 3;
			_currencyRadioBtn.TabStop = true;
			_currencyRadioBtn.Text = "Currency [&$]";
			_currencyRadioBtn.UseVisualStyleBackColor = false;
			_currencyRadioBtn.CheckedChanged += NumericStyle_CheckedChanged;
			//
			//_percentRadioBtn
			//
			_percentRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_percentRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_percentRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_percentRadioBtn.Location = new System.Drawing.Point(8, 80);
			_percentRadioBtn.Name = "_percentRadioBtn";
			_percentRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_percentRadioBtn.Size = new System.Drawing.Size(105, 17);
			_percentRadioBtn.TabIndex = 4;
			_percentRadioBtn.TabStop = true;
			_percentRadioBtn.Text = "Percent [&%]";
			_percentRadioBtn.UseVisualStyleBackColor = false;
			_percentRadioBtn.CheckedChanged += NumericStyle_CheckedChanged;
			//
			//_thousandsRadioBtn
			//
			_thousandsRadioBtn.BackColor = System.Drawing.SystemColors.Control;
			_thousandsRadioBtn.Checked = true;
			_thousandsRadioBtn.Cursor = System.Windows.Forms.Cursors.Default;
			_thousandsRadioBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			_thousandsRadioBtn.Location = new System.Drawing.Point(8, 24);
			_thousandsRadioBtn.Name = "_thousandsRadioBtn";
			_thousandsRadioBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_thousandsRadioBtn.Size = new System.Drawing.Size(105, 17);
			_thousandsRadioBtn.TabIndex = 2;
			_thousandsRadioBtn.TabStop = true;
			_thousandsRadioBtn.Text = "Thousands [&,]";
			_thousandsRadioBtn.UseVisualStyleBackColor = false;
			_thousandsRadioBtn.CheckedChanged += NumericStyle_CheckedChanged;
			//
			//_decimalPlacesLabel
			//
			_decimalPlacesLabel.BackColor = System.Drawing.SystemColors.Control;
			_decimalPlacesLabel.Cursor = System.Windows.Forms.Cursors.Default;
			_decimalPlacesLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			_decimalPlacesLabel.Location = new System.Drawing.Point(152, 248);
			_decimalPlacesLabel.Name = "_decimalPlacesLabel";
			_decimalPlacesLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_decimalPlacesLabel.Size = new System.Drawing.Size(105, 17);
			_decimalPlacesLabel.TabIndex = 19;
			_decimalPlacesLabel.Text = "&Decimal places:";
			//
			//_truncateLabel
			//
			_truncateLabel.BackColor = System.Drawing.SystemColors.Control;
			_truncateLabel.Cursor = System.Windows.Forms.Cursors.Default;
			_truncateLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			_truncateLabel.Location = new System.Drawing.Point(24, 248);
			_truncateLabel.Name = "_truncateLabel";
			_truncateLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_truncateLabel.Size = new System.Drawing.Size(105, 17);
			_truncateLabel.TabIndex = 17;
			_truncateLabel.Text = "&Truncate:";
			//
			//TBLinkPasteWordView
			//
			AcceptButton = _okBtn;
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.Control;
			CancelButton = _cancelBtn;
			ClientSize = new System.Drawing.Size(360, 349);
			Controls.Add(_useRangeCheckBox);
			Controls.Add(_pasteSumCheckBox);
			Controls.Add(_helpBtn);
			Controls.Add(_cancelBtn);
			Controls.Add(_okBtn);
			Controls.Add(_pasteOptionsGroupBox);
			Cursor = System.Windows.Forms.Cursors.Default;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			Icon = ((System.Drawing.Icon)resources.GetObject("$this.Icon"));
			KeyPreview = true;
			Location = new System.Drawing.Point(3, 22);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(366, 377);
			Name = "TBLinkPasteWordView";
			RightToLeft = System.Windows.Forms.RightToLeft.No;
			Text = "Paste TB Link Format";
			Load += Form_Load;
			HelpRequested += TBLinkPasteWordView_HelpRequested;
			_pasteOptionsGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)_decimalPlacesNumericUpDown).EndInit();
			_zeroStyleGroupBox.ResumeLayout(false);
			_signOptionsGroupBox.ResumeLayout(false);
			_negativeStyleGroupBox.ResumeLayout(false);
			_numericStyleGroupBox.ResumeLayout(false);
			ResumeLayout(false);
		}

	}
}
