/*
 * Forwards every style radio button, combo, formula text box and rounding-precision change on the
 * link-insert form straight to the presenter, which does all the handling. The views themselves
 * carry no state beyond the presenter reference. The one handler with its own logic sets up the
 * account index combo's drop-down grid so that it shows only a chosen set of columns.
 */
using Infragistics.Win.UltraWinGrid;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
	public partial class TBLinkInsertView : TBLinkInsertView_Base, ITBLinkInsertView, IGenericBaseView<TBLinkInsertPresenter>
	{
		private void PercentNumericStyle_CheckedChanged(object eventSender, EventArgs eventArgs)
		{
			// CheckedChanged fires on both the button losing the check and the one gaining it, so
			// forwarding only when Checked calls the presenter once per switch, for the newly
			// chosen style.
			if (((RadioButton)eventSender).Checked)
			{
				_presenter.HandleChange_PercentNumericStyle();
			}
		}

		private void HyphenZeroStyle_CheckedChanged(object eventSender, EventArgs eventArgs)
		{
			if (((RadioButton)eventSender).Checked)
			{
				_presenter.HandleChange_HyphenZeroStyle();
			}
		}

		private void CommaZeroStyle_CheckedChanged(object eventSender, EventArgs eventArgs)
		{
			if (((RadioButton)eventSender).Checked)
			{
				_presenter.HandleChange_CommaZeroStyle();
			}
		}

		private void BlankZeroStyle_CheckedChanged(object eventSender, EventArgs eventArgs)
		{
			if (((RadioButton)eventSender).Checked)
			{
				_presenter.HandleChange_BlankZeroStyle();
			}
		}

		private void TrialBalanceCombo_Change(object eventSender, EventArgs eventArgs)
		{
			_presenter.HandleChange_TrialBalance();
		}

		private void AccountGroupingsCombo_Change(object eventSender, EventArgs eventArgs)
		{
			_presenter.HandleChange_AccountGroupings();
		}

		private void TypeCombo_Change(object eventSender, EventArgs eventArgs)
		{
			_presenter.HandleChange_Type();
		}

		/// <summary>
		/// The row-selection arguments are not read; only the notification is passed on, as with
		/// the other combos.
		/// </summary>
		private void AccountIndexNumberCombo_Change(object sender, RowSelectedEventArgs e)
		{
			_presenter.HandleChange_AccountIndexNumber();
		}

		private void PriorPeriodCombo_Change(object eventSender, EventArgs eventArgs)
		{
			_presenter.HandleChange_PriorPeriod();
		}

		private void FundLevelCombo_Change(object sender, RowSelectedEventArgs e)
		{
			_presenter.HandleChange_FundLevel();
		}

		private void FundIndexCombo_Changed(object sender, RowSelectedEventArgs e)
		{
			_presenter.HandleChange_FundIndex();
		}

		private void TBLinkFormulaTextBox_TextChanged(object eventSender, EventArgs eventArgs)
		{
			_presenter.HandleChange_TBLinkFormula();
		}

		private void RoundingPrecision_ValueChanged(object sender, EventArgs e)
		{
			_presenter.HandleChange_RoundingPrecision();
		}

		private void AccountIndexNumberCombo_InitializeLayout(object eventSender, InitializeLayoutEventArgs args)
		{
			// Every column is hidden first, so that only the columns re-shown below appear,
			// whatever else the bound data supplies.
			foreach (UltraGridColumn ultraGridColumn in args.Layout.Bands[0].Columns)
			{
				ultraGridColumn.Hidden = true;
			}
			// Each column is tested with Exists before it is indexed, so data lacking one of these
			// columns just skips that step.
			if (args.Layout.Bands[0].Columns.Exists("Name"))
			{
				args.Layout.Bands[0].Columns["Name"].Width = 180;
				args.Layout.Bands[0].Columns["Name"].Hidden = false;
			}
			if (args.Layout.Bands[0].Columns.Exists("Abbrev"))
			{
				args.Layout.Bands[0].Columns["Abbrev"].Hidden = false;
			}
			if (args.Layout.Bands[0].Columns.Exists("Description"))
			{
				args.Layout.Bands[0].Columns["Description"].Hidden = false;
			}
			if (args.Layout.Bands[0].Columns.Exists("Account"))
			{
				args.Layout.Bands[0].Columns["Account"].Hidden = false;
			}
			if (args.Layout.Bands[0].Columns.Exists("RootID1"))
			{
				args.Layout.Bands[0].Columns["RootID1"].Hidden = false;
				// The raw RootID1 and RootID2 names are shown to the user as Group and SubGroup.
				args.Layout.Bands[0].Columns["RootID1"].Header.Caption = "Group";
			}
			if (args.Layout.Bands[0].Columns.Exists("RootID2"))
			{
				args.Layout.Bands[0].Columns["RootID2"].Hidden = false;
				args.Layout.Bands[0].Columns["RootID2"].Header.Caption = "SubGroup";
			}
		}
	}
}
