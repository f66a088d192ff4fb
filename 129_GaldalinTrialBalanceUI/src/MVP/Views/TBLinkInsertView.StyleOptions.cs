/*
 * Binds the trial-balance link insert form's controls to the values its view interface exposes.
 * Three groups of radio buttons are turned into the NegativeStyle, NumericStyle and ZeroStyle
 * enums and back again. The formula text box is read as a cleaned single-line string, and the
 * result label is read and written as text. Write-only properties switch the action buttons on and
 * off. Two ItemNotInList handlers keep an unlisted entry from being accepted in the account and
 * fund combos.
 */
namespace Galdalin.TrialBalance.UI.MVP.Views
{
	using Infragistics.Win;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinGrid;
	using Microsoft.VisualBasic;
	using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
	using Galdalin.TrialBalance.Infrastructure;
	using Galdalin.TrialBalance.UI.MVP.IViews;
	using Galdalin.TrialBalance.UI.MVP.Presenters;

	using System;
	using System.Windows.Forms;

	public partial class TBLinkInsertView : TBLinkInsertView_Base, ITBLinkInsertView, IGenericBaseView<TBLinkInsertPresenter>
	{
		#region Properties (20) 

		/// <summary>
		/// Checked state of the absolute-value sign option, exposed as a bool for the rest of the
		/// class.
		/// </summary>
		private bool SignOptionsAbsolute { get { return _signOptionsAbsoluteValueRadioButton.Checked; } set { _signOptionsAbsoluteValueRadioButton.Checked = value; } }

		public NegativeStyle NegativeStyle
		{
			// Buttons are tested in order: parenthesis, then sign-after. Any other state,
			// including no button checked, reads as SignBeforeNumber.
			get { return NegativeStyleParanthesis ? NegativeStyle.Paranthesis : NegativeStyleSignAfterNumber ? NegativeStyle.SignAfterNumber : NegativeStyle.SignBeforeNumber;}
			set
			{
                // All three buttons are assigned, so only the one matching the value ends up
                // checked.
                NegativeStyleParanthesis = value == NegativeStyle.Paranthesis;
                NegativeStyleSignAfterNumber = value == NegativeStyle.SignAfterNumber;
                NegativeStyleSignBeforeNumber = value == NegativeStyle.SignBeforeNumber;
            }
		}

		private bool NegativeStyleParanthesis { get { return _negativeStyleParanthesisRadioButton.Checked; }
			set 
			{
				_negativeStyleParanthesisRadioButton.Checked = value;
			}
		}

		private bool NegativeStyleSignBeforeNumber { get { return _negativeStyleSignBeforeNumberRadioButton.Checked; } set { _negativeStyleSignBeforeNumberRadioButton.Checked = value; } }
		private bool NegativeStyleSignAfterNumber { get { return _negativeStyleSignAfterNumberRadioButton.Checked; } set { _negativeStyleSignAfterNumberRadioButton.Checked = value; } }

		public NumericStyle NumericStyle
		{
			// Currency is tested first, then Percent. Every other state, including none checked,
			// reads as Thousands.
			get { return NumericStyleCurrency ? NumericStyle.Currency : NumericStylePercent ? NumericStyle.Percent : NumericStyle.Thousands; }
			set
			{
                // Each button is set to whether it matches the value, so the other two are
                // cleared.
                NumericStyleCurrency = value == NumericStyle.Currency;
                NumericStylePercent = value == NumericStyle.Percent;
                NumericStyleThousands = value == NumericStyle.Thousands;
            }
		}

		private bool NumericStyleThousands { get { return _numericStyleThousandsRadioButton.Checked; } set { _numericStyleThousandsRadioButton.Checked = value; } }
		private bool NumericStyleCurrency { get { return _numericStyleCurrencyRadioButton.Checked; } set { _numericStyleCurrencyRadioButton.Checked = value; } }
		private bool NumericStylePercent { get { return _numericStylePercentRadioButton.Checked; } set { _numericStylePercentRadioButton.Checked = value; } }

		public ZeroStyle ZeroStyle
		{
			// Blank is tested first, then Comma. Every other state reads as Hyphen.
			get { return ZeroStyleBlank ? ZeroStyle.Blank : ZeroStyleComma ? ZeroStyle.Comma : ZeroStyle.Hyphen; }
			set
			{
			  // Only the button matching the value is left checked.
			  ZeroStyleBlank = value == ZeroStyle.Blank;
              ZeroStyleComma = value == ZeroStyle.Comma;
              ZeroStyleHyphen = value == ZeroStyle.Hyphen;
			}
		}

		private bool ZeroStyleHyphen { get { return _zeroStyleHyphenRadioButton.Checked; } set { _zeroStyleHyphenRadioButton.Checked = value; } }
		private bool ZeroStyleComma { get { return _zeroStyleCommaRadioButton.Checked; } set { _zeroStyleCommaRadioButton.Checked = value; } }
		private bool ZeroStyleBlank { get { return _zeroStyleBlankRadioButton.Checked; } set { _zeroStyleBlankRadioButton.Checked = value; } }

		/// <summary>
		/// Read trims the label text; write stores the value as given.
		/// </summary>
		public string TbLinkResultValueText { get { return _tbLinkResultLabel.Text.Trim(); } set { _tbLinkResultLabel.Text = value; } }

		public string TbLinkFormula
		{
			get
			{
			    // Removes CR and LF so a wrapped formula reads as one line. For example,
			    // "A+\r\nB+" becomes "A+B+".
			    string tbLinkFormula = GlobalFunctions.RemoveChar(_tbLinkFormulaTextBox.Text, "\r");
                tbLinkFormula = GlobalFunctions.RemoveChar(tbLinkFormula, "\n").Trim();

			    // A single trailing "+" is dropped, so "A+B+" becomes "A+B". Only one is removed,
			    // so "A++" becomes "A+". An empty formula is returned unchanged.
			    if (Strings.Right(tbLinkFormula, 1) == "+")
			    {
			        // Mid is 1-based, so taking Length - 1 characters from position 1 keeps all
			        // but the last.
			        tbLinkFormula = Strings.Mid(tbLinkFormula, 1, tbLinkFormula.Length - 1);
			    }

                return tbLinkFormula;
			}
			set { _tbLinkFormulaTextBox.Text = value; }
		}

		/// <summary>
		/// Write-only properties that enable or disable the matching buttons.
		/// </summary>
		public bool InsertButtonEnabled { set { _insertButton.Enabled = value; } }
		public bool ClearButtonEnabled { set { _clearButton.Enabled = value; } }
		public bool SaveButtonEnabled { set { _saveButton.Enabled = value; } }
		public bool OpenButtonEnabled { set { _openButton.Enabled = value; } }
		public bool PasteButtonEnabled { set { _pasteButton.Enabled = value; } }

		#endregion Properties

		#region Event Handling (2)

		private void AccountIndexNumberCombo_ItemNotInList(object sender, ValidationErrorEventArgs e)
		{
			// Keeps focus in the combo so an entry that is not in the list cannot be left in
			// place.
			e.RetainFocus = true;

			// With no earlier valid value, the first row is selected instead. This expects the
			// combo to hold at least one row.
			if (e.LastValidValue == null)
			{
			  _accountIndexNumberCombo.SelectedRow = _accountIndexNumberCombo.Rows[0];
			}
			else
			{
			  _accountIndexNumberCombo.Value = e.LastValidValue;
			}
		}

		private void FundIndexCombo_ItemNotInList(object sender, ValidationErrorEventArgs e)
		{
			// Same recovery as the account combo: restore the last valid value, or fall back to
			// the first row.
			e.RetainFocus = true;

			if (e.LastValidValue == null)
			{
			  _fundIndexCombo.SelectedRow = _fundIndexCombo.Rows[0];
			}
			else
			{
			  _fundIndexCombo.Value = e.LastValidValue;
			}
		    
		}
		#endregion Event Handling
	}
}
