/*
 * Runs the CSA client-file page of the import wizard, plus two handlers for the text-file page.
 * LoadPage_CsaPage points the shared _inUse_ control fields at this page's controls and fills its
 * lists. Picking a trial balance enables Browse. Choosing a file makes a new _csaImportProxy,
 * opens the file and unlocks the rest of the page. ValidatePage_CsaPage then reads that proxy, so
 * a file must have been opened before the page can pass. It checks rounding, confirms overwrite or
 * append, opens the engagement databases, compares periods per year and loads the live editor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Interfaces;
using VBRuntimeUpgraded = Microsoft.VisualBasic;
using Galdalin.TrialBalance.Import.ThirdParty;
using Galdalin.TrialBalance.Import.Csa;
using System.IO;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure.Enums;
using UpgradeHelpers.VB6.Gui;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
	partial class FormImportWizard : Form, IFormImportWizard
	{
		/// <summary>
		/// A cleared selection (index -1) skips every step, so the page controls keep whatever
		/// state they had before.
		/// </summary>
		private void TextFilePage_EngagementTrialBalanceComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			// The catch only rethrows with throw;, which keeps the original stack trace, so the
			// caller sees the exception unchanged; every method here follows this pattern.
			try
			{
				using (new Galdalin.CommonLibrary.CommonUI.ScopeWaitCursor(this))
				{
					GaldalinTrace.WriteLineWithContext(_textFilePage_EngagementTrialBalanceComboBox.SelectedIndex.ToString(), 0);
					if (_textFilePage_EngagementTrialBalanceComboBox.SelectedIndex != -1)
					{
						SelectTrialBalanceEntity();
						// The index is read again after SelectTrialBalanceEntity, and the path
						// box, Browse button and prior-periods control are enabled to match it.
						bool hasSelection = _textFilePage_EngagementTrialBalanceComboBox.SelectedIndex != -1;
						_textFilePage_ClientFilePathTextBox.Enabled = hasSelection;
						_textFilePage_ClientFileBrowseButton.Enabled = hasSelection;
						_textFilePage_PriorPeriodsNumericUpDown.Enabled = hasSelection;
						// A TrialBalance source enables Next at once, while TextFile waits for a
						// path; any other source leaves Next as it was.
						switch (ImportSource)
						{
							case ImportSourceType.TrialBalance:
								_bottomPane_NextButton.Enabled = true;
								break;
							case ImportSourceType.TextFile:
								// The Next button is enabled when the text file path contains content.
								if (_textFilePage_ClientFilePathTextBox.Text != string.Empty)
									_bottomPane_NextButton.Enabled = true;
								break;
						}
					}
				}
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}

		/// <summary>
		/// Convert.ToInt32 rounds a decimal to the nearest even integer, so 2.5 becomes 2 and 3.5
		/// becomes 4.
		/// </summary>
		private void TextFilePage_PriorPeriodsNumericUpDown_ValueChanged(System.Object sender, System.EventArgs e)
		{
			try
			{
				// This is an Up-Down control.  Upon selecting Next button, we save the int.
				_textFilePageData_NumberOfPriorPeriods = Convert.ToInt32(_textFilePage_PriorPeriodsNumericUpDown.Value);
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}

		private void LoadPage_CsaPage()
		{
			try
			{
				_bottomPane_BackButton.Enabled = true;
				// Shared helpers such as HandleTaxEntityComboBox and
				// HandleRoundByComboBoxSelectedIndexChanged work on the _inUse_ fields, so these
				// must point at the CSA controls before any of those handlers run.
				_inUse_EngagementTrialBalanceComboBox = _csaPage_EngagementTrialBalanceComboBox;
				_inUse_TaxEntityComboBox = _csaPage_TaxEntityComboBox;
				_inUse_TaxVendorComboBox = _csaPage_TaxVendorComboBox;
				_inUse_ConvertTaxCodeCheckBox = _csaPage_ConvertTaxCodeCheckBox;
				_inUse_TaxYearComboBox = _csaPage_TaxYearComboBox;
				_inUse_RoundByComboBox = _csaPage_RoundByComboBox;
				_inUse_RoundingAccountComboBox = _csaPage_RoundingAccountComboBox;

				_csaPage_EngagementTrialBalanceComboBox.Enabled = true;

				// Populate the combo box only if it hasn't been done so already.
				if (_csaPage_EngagementTrialBalanceComboBox.Items.Count == 0)
					PopulateTrialBalanceComboBox(_csaPage_EngagementTrialBalanceComboBox, _binderGuid, _initialWorkpaperGuid);

				// When the page is loaded again with a file already chosen, Next starts enabled;
				// with an empty path it starts disabled.
				_bottomPane_NextButton.Enabled = _csaPage_ClientFilePathTextBox.Text != string.Empty;
				Import.Helpers.RoundingHelper.PopulateRoundByComboBox(_csaPage_RoundByComboBox);
				// Clearing first keeps repeated page loads from adding the four balance types more
				// than once.
				_csaPage_BalanceTypeComboBox.Items.Clear();
				_csaPage_BalanceTypeComboBox.AddItem("Unadjusted");
				_csaPage_BalanceTypeComboBox.AddItem("Adjusted");
				_csaPage_BalanceTypeComboBox.AddItem("Report");
				_csaPage_BalanceTypeComboBox.AddItem("Tax");
				// The same rule is applied in
				// CsaPage_AllActivePeriodsClosedCheckBox_CheckStateChanged, so the combo is only
				// usable while the checkbox is unchecked.
				_csaPage_BalanceTypeComboBox.Enabled = (_csaPage_AllActivePeriodsClosedCheckBox.CheckState == CheckState.Unchecked);
				// Index 0 selects "Unadjusted", the first item added above.
				_csaPage_BalanceTypeComboBox.SelectedIndex = 0;
				if (_bottomPane_NextButton.Enabled)
					_bottomPane_NextButton.Select();
				else
					_bottomPane_CancelButton.Select();
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}

		/// <summary>
		/// Returns false at the first failing step and true only after all five pass. Steps run in
		/// order: rounding account, overwrite or append confirmation, database open, period-count
		/// match, live editor.
		/// </summary>
		private bool ValidatePage_CsaPage()
		{
			try
			{
				// Any Round By choice past the first needs a rounding account; for example, Round
				// By index 2 with account index -1 stops here.
				if (_csaPage_RoundByComboBox.SelectedIndex > 0 && _csaPage_RoundingAccountComboBox.SelectedIndex == -1)
				{
					UserConfirmation.AcknowledgeRoundingAccountRequiredForImport();
					return false;
				}
				// The overwrite radio button picks the overwrite prompt, otherwise the append
				// prompt is shown; declining either one cancels.
				var importOverwriteAcknowledged = _csaPage_OverwriteRadioButton.Checked ? UserConfirmation.ConfirmImportOverwrite() : UserConfirmation.ConfirmImportAppend();
				if (!importOverwriteAcknowledged)
					return false;
				// The databases are opened before PriorPeriods is set and NumPeriodsPerYear is
				// read, since both go through the proxy afterwards.
				if (!_csaImportProxy.OpenEngagementDatabases(CurrentUserEntity.LogonSqlComputerName, _trialBalanceEntity.DataModel.BinDatabaseName, _trialBalanceEntity.DataModel.TrialBalanceIntId))
					return false;
				// An explicit (int) cast of a decimal truncates toward zero, so 2.7 gives 2.
				_csaImportProxy.PriorPeriods = (int)_csaPage_PriorPeriodsNumericUpDown.Value;
				int csaEngagementPeriodsPerYear = _csaImportProxy.NumPeriodsPerYear;
				// A mismatch, such as 13 periods in the engagement against 12 in the binder, shows
				// a critical message and blocks the page.
				if (!csaEngagementPeriodsPerYear.Equals(_binderPeriodTypeInfo.PeriodsPerYear))
				{
					ErrorHandler.DisplayMessageBox(MessageId.AUPeriodTypeDiscrepency, VBRuntimeUpgraded.MsgBoxStyle.Critical, _binderPeriodTypeInfo.AutoAppText, string.Empty);
					return false;
				}
				if (!LoadLiveEditor())
					return false;
				return true;
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}


		private void CsaPage_ClientBrowseFileButton_Click(object eventSender, EventArgs eventArgs)
		{
			try
			{
				// A null or empty path, as returned when no file is chosen, leaves the page
				// unchanged.
				string filePath = ClientFileBrowser.SelectClientFile(ImportSourceType.Engagement);
				if (!string.IsNullOrEmpty(filePath))
				{
					using (new Galdalin.CommonLibrary.CommonUI.ScopeWaitCursor(this))
					{
						HandleClientSelectedFile_CsaPage(filePath);
					}
				}
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}

		private void HandleClientSelectedFile_CsaPage(string clientFilePath)
		{
			try
			{
				// The previous proxy is released before a new one replaces it, each time a file is
				// chosen.
				ReleaseCsaImportObject();
				// create a new _csaImportProxy object:
				_csaImportProxy = CsaImportProxy.Create(ThirdPartyImportProxy.GetRuntimeProxyType());
				// Code that is shared across sources reaches the current proxy through
				// _inUse_thirdPartyImportProxy.
				_inUse_thirdPartyImportProxy = _csaImportProxy;
				// The extension is upper-cased so ".wsw" also matches; a null or empty path gives
				// an empty extension, which fails the check below.
				string extension = !string.IsNullOrEmpty(clientFilePath) ? Path.GetExtension(clientFilePath).ToUpperInvariant() : string.Empty;
				if (extension != ".WSW" && extension != ".WSZ")
				{
					UserConfirmation.Acknowledge(MessageId.ClientFileImportRequiresWsw_mb);
				}
				else if (_csaImportProxy.IsLocked(clientFilePath))
				{
					// Placeholder {0} is the path and {1} a line break, so the path and the two
					// sentences appear on separate lines.
					string message = string.Format("{0}{1}This file is in use.{1}Enter a new name or close the file that's open in another program.", clientFilePath, Environment.NewLine);
					MessageBox.Show(message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else if (_csaImportProxy.OpenCsaDatabase(clientFilePath))
				{
					if (_csaImportProxy.IsPasswordProtected())
					{
						var passwordResult = PromptForPassword();
						// A cancelled password returns before the path box is filled or any
						// control is enabled.
						if (passwordResult == Enums.PasswordResult.Cancel)
							return;
					}
					ClearRadioButtons_GroupingsPage();
					_csaPage_ClientFilePathTextBox.Text = clientFilePath;
					_csaPage_RoundByComboBox.Enabled = true;
					// A newly opened file resets rounding to the first Round By item, clears the
					// rounding account and turns off new-account creation.
					_csaPage_RoundByComboBox.SelectedIndex = 0;
					_csaPage_RoundingAccountComboBox.SelectedIndex = -1;
					_createRoundingAccount = false;
					_csaImportProxy.IsNewRounding = false;
					PopulateRoundingAccountComboBox(_csaImportProxy.ChartAccount());
					_csaPage_AppendRadioButton.Enabled = true;
					_csaPage_OverwriteRadioButton.Enabled = true;
					_csaPage_TaxEntityComboBox.Enabled = true;
					_csaPage_TaxVendorComboBox.Visible = true;
					_csaPage_TaxVendorComboBox.Enabled = true;
					_csaPage_AllActivePeriodsClosedCheckBox.Enabled = true;
					_csaPage_PriorPeriodsNumericUpDown.Enabled = true;
					_csaPage_PriorPeriodsLabel.Enabled = true;
					_csaPage_ConvertTaxCodeCheckBox.Enabled = true;
					_bottomPane_NextButton.Enabled = true;
				}
				else
				{
					// Error: Failed to open CSA Client File.
					_syvofenPage_FileNameTextBox.Text = string.Empty;
					// On failure the path is cleared and Next plus the option controls are
					// disabled, so the page can't pass until a file opens.
					_csaPage_ClientFilePathTextBox.Text = string.Empty;
					_bottomPane_NextButton.Enabled = false;
					_csaPage_RoundByComboBox.Enabled = false;
					_csaPage_ConvertTaxCodeCheckBox.Enabled = false;
					_csaPage_ConvertTaxCodeCheckBox.CheckState = CheckState.Unchecked;
					_csaPage_AppendRadioButton.Enabled = false;
					_csaPage_OverwriteRadioButton.Enabled = false;
					_csaPage_TaxEntityComboBox.Enabled = false;
					_csaPage_TaxVendorComboBox.Enabled = false;
					_csaPage_PriorPeriodsNumericUpDown.Enabled = false;
					_csaPage_PriorPeriodsLabel.Enabled = false;
					_csaPage_ConvertTaxCodeCheckBox.Enabled = false;
				}
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}

		/// <summary>
		/// Repeats the proxy's password prompt while it reports Fails, showing a mismatch message
		/// after each failed try. Any other result ends the loop, so only Cancel or a non-failing
		/// result is returned.
		/// </summary>
		private Enums.PasswordResult PromptForPassword()
		{
			try
			{
				var passwordResult = Enums.PasswordResult.Fails;
				while (passwordResult == Enums.PasswordResult.Fails)
				{
					passwordResult = (Enums.PasswordResult)_csaImportProxy.PromptForPassword();
					if (passwordResult == Enums.PasswordResult.Fails)
					{
						string message = "The password does not match." + Environment.NewLine;
						string caption = "Password";
						MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else if (passwordResult == Enums.PasswordResult.Cancel)
					{
						break;
					}
				}
				return passwordResult;
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}

		private void CsaPage_AllActivePeriodsClosedCheckBox_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				// The balance type can be chosen only while the all-periods-closed box is
				// unchecked.
				_csaPage_BalanceTypeComboBox.Enabled = _csaPage_AllActivePeriodsClosedCheckBox.CheckState == CheckState.Unchecked;
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}

		private void CsaPage_EngagementTrialBalanceComboBox_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				// Browse is enabled only after a trial balance is picked, and focus moves to it as
				// the next step.
				SelectTrialBalanceEntity();
				_csaPage_ClientFileBrowseButton.Enabled = true;
				_csaPage_ClientFileBrowseButton.Select();
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}
		private void SetTabStops_CsaPage()
		{
			try
			{
				// Explicitly set the tab stops for all available controls on this page (Don't assume anything by design default):
				SetOneRadioButtonTabStop(_csaPage_AppendOverwriteGroupBox.Controls);
				_csaPage_EngagementTrialBalanceComboBox.TabStop = true;
				_csaPage_ClientFileBrowseButton.TabStop = true;
				_csaPage_AllActivePeriodsClosedCheckBox.TabStop = true;
				_csaPage_BalanceTypeComboBox.TabStop = true;
				_csaPage_PriorPeriodsNumericUpDown.TabStop = true;
				_csaPage_ConvertTaxCodeCheckBox.TabStop = true;
				_csaPage_TaxVendorComboBox.TabStop = true;
				_csaPage_TaxEntityComboBox.TabStop = true;
				_csaPage_TaxYearComboBox.TabStop = true;
				_csaPage_RoundByComboBox.TabStop = true;
				_csaPage_RoundingAccountComboBox.TabStop = true;
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}

		private void CsaPage_ConvertTaxCodeCheckBox_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
			    var aoConverter = new Import.AoConvert.AoConvert();
				// Tax years come from the conversion tables for the Engagement source.
				var taxYears = aoConverter.GetSupportedTaxYears(aoConverter.GetConversionTables(ImportSourceType.Engagement));
				// The tax year combo is filled through a lambda, so HandleTaxCodeCheckBoxChanged
				// decides whether to fill it.
				HandleTaxCodeCheckBoxChanged(_inUse_ConvertTaxCodeCheckBox.CheckState == CheckState.Checked, () => PopulateTaxYearComboBox(_csaPage_TaxYearComboBox, taxYears));
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}
		private void CsaPage_TaxVendorComboBox_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				// Tax entity stays disabled until a tax vendor is selected.
				_inUse_TaxEntityComboBox.Enabled = _inUse_TaxVendorComboBox.SelectedIndex != -1;
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}

		private void CsaPage_TaxEntityComboBox_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				HandleTaxEntityComboBox();
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}
		private void CsaPage_RoundingAccountComboBox_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				// The result decides whether the chosen rounding account is created as new. The
				// predicate looks for the text among the combo items or the trial balance, and
				// passes whether Append is checked.
				_csaImportProxy.IsNewRounding = HandleRoundingAccountComboBoxSelectionChanged(
					(string selectedItemText) => Helpers.AccountHelper.IsAccountInListOrTrialBalance(selectedItemText, _csaPage_AppendRadioButton.Checked, _inUse_RoundingAccountComboBox.Items.Cast<object>().Select(i => i.ToString()), _trialBalanceEntity));
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}
		private void CsaPage_RoundByComboBox_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				HandleRoundByComboBoxSelectedIndexChanged();
			}
			catch (System.Exception excep)
			{
				throw;
			}
		}

		/// <summary>
		/// Gives read-only access to _groupingsPageState; there is no setter.
		/// </summary>
		internal GroupingsPageStateInfo GroupingsPageState
		{
			get
			{
				try
				{
					return _groupingsPageState;
				}
				catch (Exception excep)
				{
					throw;
				}
			}
		}
	}
}
