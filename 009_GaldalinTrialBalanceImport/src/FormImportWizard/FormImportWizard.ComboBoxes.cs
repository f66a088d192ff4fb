/*
 * Drives the import wizard's combo boxes for rounding, rounding account, tax vendor, entity and
 * year, GIFI code and target trial balance. Slot 0 of the rounding account combo holds the "Round
 * to New Account" item. Once a new account is imported, that slot is overwritten with "number :
 * description" and _createRoundingAccount is set. Picking an existing account afterwards asks
 * before dropping it and puts the item back. The tax check box toggles either the US vendor,
 * entity and year combos or, in other locales, the GIFI combo, and gates the Next button. The file
 * also exposes the accounts grid columns and the accounts page tab stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Diagnostics;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Import.ThirdParty;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using UpgradeHelpers.VB6.Gui;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
	internal partial class FormImportWizard : Form, IFormImportWizard
	{
		#region RoundBy SelectedIndexChanged

		/// <summary>
		/// The rounding account combo is enabled only when RoundBy has an entry past index 0
		/// selected. With index 0 it is disabled and set to -1, so no earlier account stays chosen.
		/// </summary>
		void HandleRoundByComboBoxSelectedIndexChanged(ComboBox roundingAccountComboBox)
		{
			roundingAccountComboBox.Enabled = (_inUse_RoundByComboBox.SelectedIndex > 0);

			if (!roundingAccountComboBox.Enabled)
			{
				roundingAccountComboBox.SelectedIndex = -1;
			}
		}

		#endregion

		#region RoundingAccount SelectionChanged

		/// <summary>
		/// Returns true only when the prompt imported a new account. If a pending new account sits
		/// in slot 0 and the user picks a real account, confirming restores the item and clears the
		/// flag. Declining goes back to slot 0, which now holds the account text, so the first
		/// branch does not match it.
		/// </summary>
		bool HandleRoundingAccountComboBoxSelectionChanged(Func<string, bool> isDuplicate)
		{
			if ((_inUse_RoundingAccountComboBox.SelectedIndex == 0 && _inUse_RoundingAccountComboBox.GetListItem(0) == "Round to New Account"))
			{
				return PromptUserForNewRoundingAccount(isDuplicate);
			}
			if (_inUse_RoundingAccountComboBox.SelectedIndex > 0)
			{
				if (_createRoundingAccount)
				{
					if (UserConfirmation.ConfirmRoundingAccountWillBeDeleted())
					{
						_inUse_RoundingAccountComboBox.SetListItem(0, "Round to New Account");
						_createRoundingAccount = false;
					}
					else
					{
						_inUse_RoundingAccountComboBox.SelectedIndex = 0;
					}
				}
			}
			return false;
		}

		bool PromptUserForNewRoundingAccount(Func<string, bool> isDuplicate)
		{
			// The delegate gets the duplicate check and a callback that writes the imported
			// account into slot 0. On failure the selection is cleared so the "Round to New
			// Account" item does not stay selected.
			var accountImported = _delegateImportRoundingAccount(isDuplicate, UpdateNewRoundingAccountItem_RoundingAccountComboBox);
			if (!accountImported)
			{
				_inUse_RoundingAccountComboBox.SelectedIndex = -1;
			}
			return accountImported;
		}

		bool UpdateNewRoundingAccountItem_RoundingAccountComboBox(string accountNumber, string accountDescription)
		{
			return UpdateNewRoundingAccountItem_RoundingAccountComboBox(_inUse_RoundingAccountComboBox, accountNumber, accountDescription);
		}

		/// <summary>
		/// The flag is set even when accountNumber is empty. For example, "4000" and "Rounding"
		/// make slot 0 read "4000 : Rounding", that item is selected and the method returns true.
		/// An empty number leaves the list unchanged and only reselects the current text.
		/// </summary>
		bool UpdateNewRoundingAccountItem_RoundingAccountComboBox(ComboBox comboBox, string accountNumber, string accountDescription)
		{
            _createRoundingAccount = true;

		    var currentText = string.Empty;
            
            if (comboBox.SelectedIndex != -1)
            {
                currentText = comboBox.GetListItem(comboBox.SelectedIndex);
            }

            var accountAdded = false;
		    if (accountNumber != string.Empty)
			{
				currentText = accountNumber + " : " + accountDescription;
				comboBox.SetListItem(0, currentText);
		        accountAdded = true;
			}

			// Empty text and the "Round to New Account" text are not passed on to be selected.
			if ((currentText != string.Empty) && (currentText != "Round to New Account"))
			{
			    SelectItemOnRoundingAccountComboBox(currentText);
			}
		    return accountAdded;
		}

		#endregion

		#region PopulateRoundingAccountComboBox

		/// <summary>
		/// The list is rebuilt from scratch, so the "Round to New Account" item is always at index
		/// 0 and accounts start at index 1. The index &gt; 0 checks above depend on this. A null
		/// list leaves only that item.
		/// </summary>
		internal void PopulateRoundingAccountComboBox(List<ThirdPartyAccount> accounts)
		{
			_inUse_RoundingAccountComboBox.Items.Clear();
			_inUse_RoundingAccountComboBox.AddItem("Round to New Account");
			if (accounts == null)
				return;
			foreach (var account in accounts)
			{
				// Null or empty descriptions are shown as "Blank description".
				var description = !string.IsNullOrEmpty(account.Description) ? account.Description : "Blank description";
				AddAccountToRoundingAccountComboBox(account.AccountNumber, description);
			}
		}

		void AddAccountToRoundingAccountComboBox(string accountNumber, string accountDescription)
		{
			var formattedRoundingAccount = RoundingHelper.FormatAccountForRoundingAccountComboBox(accountNumber, accountDescription);
			_inUse_RoundingAccountComboBox.AddItem(formattedRoundingAccount);
        }

		#endregion

		#region TaxCode CheckChanged

		/// <summary>
		/// Only US English uses the vendor, entity and year combos. Checking fills them and
		/// disables Next until HandleTaxEntityComboBox sees an entity chosen. Unchecking clears and
		/// disables all three and enables Next. Other locales use the GIFI combo and skip it when
		/// it is null.
		/// </summary>
		void HandleTaxCodeCheckBoxChanged(bool isChecked, Action populateTaxYearComboBox)
		{
			if (Localizer.IsEnglishUS)
		    {
				if (isChecked)
				{
					_inUse_TaxVendorComboBox.Enabled = true;
					PopulateTaxVendorComboBox();
					PopulateTaxEntityComboBox();
					populateTaxYearComboBox();
					_bottomPane_NextButton.Enabled = false;
				}
				else
				{
					_inUse_TaxVendorComboBox.Items.Clear();
					_inUse_TaxVendorComboBox.Enabled = false;
					_inUse_TaxEntityComboBox.Items.Clear();
					_inUse_TaxEntityComboBox.Enabled = false;
					_inUse_TaxYearComboBox.Items.Clear();
					_inUse_TaxYearComboBox.Enabled = false;
					_bottomPane_NextButton.Enabled = true;
				}
			}
		    else
		    {
		        if (_inUse_GifiCodeComboBox != null)
		        {
		            if (isChecked)
		            {
		                _inUse_GifiCodeComboBox.Enabled = true;
		                // Adding does not clear the list first. Unchecking clears it, so a check
		                // and uncheck cycle keeps a single item.
		                PopulateGifiCodeComboBox();
		            }
		            else
		            {
		                _inUse_GifiCodeComboBox.Items.Clear();
		                _inUse_GifiCodeComboBox.Enabled = false;
		            }
		        }
            }
		}

		void HandleTaxEntityComboBox()
		{
			// Next is enabled as soon as any entity is selected. This handler never disables it.
			if (_inUse_TaxEntityComboBox != null && (_inUse_TaxEntityComboBox.SelectedIndex != -1))
			{
				_bottomPane_NextButton.Enabled = true;
			}
		}

		#endregion

		#region PopulateTaxVendor, TaxYear ComboBoxes

		internal void PopulateTaxVendorComboBox()
		{
			// The vendor list depends on ImportSource, and the first vendor is preselected. Any
			// other source leaves the list empty.
			_inUse_TaxVendorComboBox.Items.Clear();
			
			switch (ImportSource)
			{
				case ImportSourceType.TaxProSystemfxTax:
					_inUse_TaxVendorComboBox.AddItem("ProSystem fx Tax");
					_inUse_TaxVendorComboBox.AddItem("Lacerte");
					_inUse_TaxVendorComboBox.SelectedIndex = 0;
					break;
                case ImportSourceType.BillCompleteTax:
                    _inUse_TaxVendorComboBox.Items.Clear();
					_inUse_TaxVendorComboBox.AddItem("ProSystem fx Tax");
					_inUse_TaxVendorComboBox.AddItem("GoSystem Tax");
					_inUse_TaxVendorComboBox.AddItem("Lacerte");
					_inUse_TaxVendorComboBox.SelectedIndex = 0;
					break;
                case ImportSourceType.XmlImport:
					_inUse_TaxVendorComboBox.AddItem("ProSystem fx Tax");
					_inUse_TaxVendorComboBox.AddItem("GoSystem Tax");
					_inUse_TaxVendorComboBox.AddItem("Lacerte");
					_inUse_TaxVendorComboBox.AddItem("Other");
					_inUse_TaxVendorComboBox.SelectedIndex = 0;
					break;
			}
		}

		internal void PopulateTaxYearComboBox(ComboBox taxYearComboBox, IEnumerable<int> taxYears)
		{
			taxYearComboBox.Items.Clear();
			foreach (var taxYear in taxYears)
			{
				GaldalinTrace.WriteLineWithContext(taxYear.ToString(), TraceLevel.Info);
				taxYearComboBox.AddItem(taxYear.ToString());
			}
			taxYearComboBox.Enabled = true;
			// The last year in the given order is selected. With no years, Count - 1 is -1, which
			// leaves nothing selected.
			taxYearComboBox.SelectedIndex = taxYearComboBox.Items.Count - 1;
		}

		internal void PopulateTaxYearComboBox(ComboBox taxYearComboBox, int taxYear)
		{
			PopulateTaxYearComboBox(taxYearComboBox, new[] { taxYear });
		}

		#endregion

		#region PopulateTaxEntityComboBox

		internal void PopulateTaxEntityComboBox()
		{
			// Only the two tax sources refill the list, and no entity is preselected, so Next
			// stays disabled until the user picks one. Other sources keep whatever items were
			// there.
			switch (ImportSource)
			{
				case ImportSourceType.BillCompleteTax:
				case ImportSourceType.TaxProSystemfxTax:
					_inUse_TaxEntityComboBox.Items.Clear();
					_inUse_TaxEntityComboBox.AddItem("C-Corporation");
					_inUse_TaxEntityComboBox.AddItem("S-Corporation");
					_inUse_TaxEntityComboBox.AddItem("Partnership");
					_inUse_TaxEntityComboBox.AddItem("Non-Profit");
					break;
			}
		}

		#endregion

		#region PopulateGifiCode ComboBox

		internal void PopulateGifiCodeComboBox()
		{
			_inUse_GifiCodeComboBox.AddItem("GIFI 2006+");
		}

		#endregion

		#region PopulateTrialBalanceComboBox

		/// <summary>
		/// Lists the binder's trial balances that are not in the trash, not read-only and of a type
		/// valid for ImportSource, sorted by name. The one whose guid matches workpaperToSelect is
		/// selected. If none matches, the combo is left with no selection.
		/// </summary>
		internal void PopulateTrialBalanceComboBox(ComboBox trialBalanceComboBox, BinderGuid binderGuid, WorkpaperGuid workpaperToSelect)
		{
			trialBalanceComboBox.Items.Clear();
			using (var context = Context.Instance)
			{
				var binder = context.GetBinder(binderGuid);

				foreach (var trialBalance in binder
					.GetTrialBalanceWorkpapers()
					.Where(tb => tb.IsTrash == false)
					.OrderBy(tb => tb.Name))
				{
					var isValidType = TrialBalanceTypeHelper.IsValidTargetTrialBalanceType(trialBalance.WorkpaperType, ImportSource);
					if (isValidType)
					{
                        if (!trialBalance.IsReadOnly)
					    {
					        trialBalanceComboBox.AddItem(trialBalance.Name);
					        if (trialBalance.WorkpaperGuid == workpaperToSelect)
					        {
					            trialBalanceComboBox.SelectedIndex = trialBalanceComboBox.Items.Count - 1;
					        }
					    }
					}
				}
			}
			SelectTrialBalanceEntity();
		}

		#endregion
		
		#region AccountsPage columns

		internal List<UltraGridColumn> AccountsGridColumns
		{
			// The internal "rowid" column is left out of the returned list.
			get { return _accountsPage_AccountsGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().Where(c => c.Key != "rowid").ToList(); }
		}

		internal int AccountsPage_FundColumnIndex
		{
			get { return _accountsPage_AccountsGrid.GetColumnIndexByCaption("Fund Index"); }
		}

		bool SupportsFundColumn
		{
			// Reads _trialBalanceEntity, so it must be set before this property is used.
			get { return AccountsGridHelper.SupportsFundColumn(_trialBalanceEntity.TrialBalanceType, ImportSource); }
		}

		bool SupportsGroupColumns
		{
			get { return AccountsGridHelper.SupportsGroupColumns(ImportSource); }
		}

		#endregion

		#region SetTabStops_AccountsPage

		void SetTabStops_AccountsPage()
        {
			// Within the append/overwrite group only one radio button keeps a tab stop, while the
			// three combo boxes are always tab stops.
			SetOneRadioButtonTabStop(_accountsPage_AppendOverwriteGroupBox.Controls);
			_accountsPage_RoundByComboBox.TabStop = true;
			_accountsPage_RoundingAccountComboBox.TabStop = true;
            _accountsPage_EngagementTrialBalanceComboBox.TabStop = true;
		}

		#endregion
	}
}
