/*
 * Runs the SyvoFen page of the import wizard and builds the final summary text for SyvoFen and CSA
 * imports. Loading the page points the shared _inUse_ control references at this page and chooses
 * between the GIFI and tax-code controls. Browsing for a file creates a new import proxy, opens
 * the database and fills the entity list. Selection handlers then cascade: an entity fills the
 * period sequences and rounding accounts, a period sequence fills the current periods and balance
 * types, and a current period enables Next and the conversion checkbox. Both summary builders read
 * grouping-page controls and the import result, and share one rounding-section helper.
 */
using Galdalin.CommonLibrary.CommonUI;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DataRepository;
using Galdalin.TrialBalance.DomainObjects;
using Galdalin.TrialBalance.DomainObjects.Import.Groupings;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Import.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using UpgradeHelpers.DB;
using UpgradeHelpers.Helpers;
using UpgradeHelpers.VB6.Gui;
using System.Linq;
using Galdalin.TrialBalance.Import.Passwords;
using Galdalin.TrialBalance.Import.Syvofen;
using Galdalin.TrialBalance.Import.Csa;
using Galdalin.TrialBalance.Import.ThirdParty;
using Galdalin.TrialBalance.Common;
using Galdalin.TrialBalance.Import.Common;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
	internal partial class FormImportWizard
		: Form
		, IFormImportWizard
	{
		/// <summary>
		/// Writes the SyvoFen summary in a fixed order: source and trial balance, grouping renames,
		/// single-folder conversion, tax codes, rounding, then the account count. It reads the live
		/// control texts, so it reflects whatever the pages show when it is called.
		/// </summary>
		string BuildSummaryTextForSyvofen(ISyvofenImportResult result)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(Localizer.GetMessage(MessageId.TrialBalanceImportedFrom) + Environment.NewLine + Environment.NewLine);
			sb.Append(Localizer.GetMessage(MessageId.HeaderTrialBalance) + _syvofenPage_EngagementTrialBalanceComboBox.Text + Environment.NewLine + Environment.NewLine);
			sb.Append(Localizer.GetMessage(MessageId.FileToImport) + _syvofenPage_FileNameTextBox.Text + Environment.NewLine);
			sb.Append(Localizer.GetMessage(MessageId.EntityToImport) + "[" + _syvofenPage_EntityComboBox.Text + "]" + Environment.NewLine + Environment.NewLine);
			 
			// The rename section, header included, is skipped when map-to-one is chosen or when
			// the result carries no pairs list.
			if (!_groupingsPage_MapToOneRadioButton.Checked && result.GroupingListNamePairs != null)
			{
				sb.Append(Localizer.GetMessage(MessageId.RenameGroupingFolders) + Environment.NewLine);
				// Pairs whose external name is exactly "GIFI" (a case-sensitive comparison) are
				// left out. The header is still written even if every pair is filtered away.
				foreach (GroupingListNamePair renamedGroup in result.GroupingListNamePairs
					.Where(renamedGroup => renamedGroup.ExternalGroupingListName != "GIFI")
					)
				{
					sb.AppendFormat(" from {0} to {1}{2}",
						renamedGroup.ExternalGroupingListName,
						renamedGroup.EngagementGroupingListName,
						Environment.NewLine);
				}
			}
			// This section is shown whenever convert-all is not chosen, using the two grouping
			// combo box texts as they stand.
			if (!_groupingsPage_ConvertAllRadioButton.Checked)
			{
				sb.Append(Environment.NewLine + Localizer.GetMessage(MessageId.ConvertAGroupingFolder) + Environment.NewLine);
				sb.Append(" " + _groupingsPage_ExternalGroupingListComboBox.Text + " " + Localizer.GetMessage(MessageId.To) + " " + _groupingsPage_EngagementGroupingListComboBox.Text + Environment.NewLine);
			}

			// This reads the shared reference that LoadPage_SyvofenPage points at the SyvoFen
			// checkbox.
			if (_inUse_ConvertTaxCodeCheckBox.CheckState == CheckState.Checked)
			{ 
				sb.Append(Environment.NewLine + Localizer.GetMessage(MessageId.TaxCodeInformation) + Environment.NewLine + Environment.NewLine);
				// In GIFI mode the vendor, entity and year combo boxes are hidden, so only the tax
				// grouping folder is reported.
				if (!_syvofenPageData_ShowGifi)
				{
					sb.Append(Localizer.GetMessage(MessageId.VendorToConvert) + _syvofenPage_TaxVendorComboBox.Text + Environment.NewLine);
					sb.Append(Localizer.GetMessage(MessageId.EntityToConvert) + _syvofenPage_TaxEntityComboBox.Text + Environment.NewLine);
					sb.Append(Localizer.GetMessage(MessageId.TaxYear) + _syvofenPage_TaxYearComboBox.Text + Environment.NewLine);
				}
				sb.Append(Localizer.GetMessage(MessageId.TaxGroupingFolder) + result.TaxGroupingListName + Environment.NewLine);
			}

			// The rounding block is shared with the CSA summary and is added only when a rounding
			// account exists.
			BuildRoundingSummaryText(sb, result);

			sb.Append(Environment.NewLine + Localizer.GetMessage(MessageId.NumberOfAccounts) + Convert.ToString(result.NumberOfAccountsImported) + Environment.NewLine);

			return sb.ToString();
		}

		/// <summary>
		/// Adds the rounding block only when the result names a rounding account. A null or empty
		/// number skips the whole block, so the description and amount never appear alone. The
		/// amount is appended with its default string conversion.
		/// </summary>
		private void BuildRoundingSummaryText(StringBuilder sb, IRoundingImportResult result)
		{
			if (!String.IsNullOrEmpty(result.RoundingAccountNumber))
			{
				sb.Append(Environment.NewLine + Localizer.GetMessage(MessageId.RoundingAccountInformation) + Environment.NewLine);
				sb.Append(Localizer.GetMessage(MessageId.RoundingAccountNumber) + result.RoundingAccountNumber + Environment.NewLine);
				sb.Append(Localizer.GetMessage(MessageId.RoundingAccountDescription) + result.RoundingAccountDescription + Environment.NewLine);
				sb.Append(Localizer.GetMessage(MessageId.RoundingAccountAmount) + result.RoundingAmount + Environment.NewLine);
			}
		}

		/// <summary>
		/// Writes the CSA summary in the same section order as the SyvoFen one. Unlike the SyvoFen
		/// summary, it lists every rename pair, including any named GIFI, adds a CSA account-groups
		/// line, and always shows the vendor, entity and year.
		/// </summary>
		string BuildSummaryTextForCsa(ICsaImportResult result)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(Localizer.GetMessage(MessageId.TrialBalanceSachFile) + Environment.NewLine + Environment.NewLine);
			sb.Append(Localizer.GetMessage(MessageId.SettingsHeader) + Environment.NewLine + Environment.NewLine);
			sb.Append(Localizer.GetMessage(MessageId.HeaderTrialBalance) + _csaPage_EngagementTrialBalanceComboBox.Text + Environment.NewLine + Environment.NewLine);
			sb.Append(Localizer.GetMessage(MessageId.CsaFileToImport) + _csaPage_ClientFilePathTextBox.Text + Environment.NewLine);

			if (!_groupingsPage_MapToOneRadioButton.Checked)
			{
				sb.Append(Localizer.GetMessage(MessageId.RenameGroupingFolders) + Environment.NewLine);
				foreach (Import.Groupings.GroupingListNamePair renamedGroup in result.GroupingListNamePairs)
				{
					sb.AppendFormat(" from {0} to {1}{2}", renamedGroup.ExternalGroupingListName, renamedGroup.EngagementGroupingListName, Environment.NewLine);
				}

				// This adds the CSA account-groups rename as an extra line under the same header.
				string accountGrp = result.AccGrpName;
				// The line is written only when AccGrpName is not the empty string.
				if (accountGrp != string.Empty)
				{
					sb.AppendFormat(" from  CSA Account Groups to {0}{1}", accountGrp, Environment.NewLine);
				}
			}

			if (!_groupingsPage_ConvertAllRadioButton.Checked)
			{
				sb.Append(Environment.NewLine + Localizer.GetMessage(MessageId.CsaConvertAGroupingFolder) + Environment.NewLine);
				sb.Append(" " + _groupingsPage_ExternalGroupingListComboBox.Text + " " + Localizer.GetMessage(MessageId.To) + " " + _groupingsPage_EngagementGroupingListComboBox.Text + Environment.NewLine);
			}

			// There is no GIFI branch here, so all three tax combo boxes on the CSA page are
			// always reported.
			if (_inUse_ConvertTaxCodeCheckBox.CheckState == CheckState.Checked)
			{ 
				sb.Append(Environment.NewLine + Localizer.GetMessage(MessageId.TaxCodeInformation) + Environment.NewLine + Environment.NewLine);
				sb.Append(Localizer.GetMessage(MessageId.VendorToConvert) + _csaPage_TaxVendorComboBox.Text + Environment.NewLine);
				sb.Append(Localizer.GetMessage(MessageId.EntityToConvert) + _csaPage_TaxEntityComboBox.Text + Environment.NewLine);
				sb.Append(Localizer.GetMessage(MessageId.TaxYear) + _csaPage_TaxYearComboBox.Text + Environment.NewLine);
				sb.Append(Localizer.GetMessage(MessageId.TaxGroupingFolder) + result.TaxGroupingListName + Environment.NewLine);
			}

			BuildRoundingSummaryText(sb, result);

			sb.Append(Environment.NewLine + Localizer.GetMessage(MessageId.NumberOfAccounts) + result.NumberOfAccountsImported.ToString() + Environment.NewLine);

			return sb.ToString();
		}

		/// <summary>
		/// Sets up the page each time it is shown. Next starts enabled only if a file name is
		/// present and a current period is selected. This keeps Next usable when the user returns
		/// to a page that is already filled in.
		/// </summary>
		void LoadPage_SyvofenPage()
		{
			_bottomPane_BackButton.Enabled = true;
			_bottomPane_NextButton.Enabled = _syvofenPage_FileNameTextBox.Text != string.Empty && _syvofenPage_CurrentPeriodComboBox.SelectedIndex > -1;

			// The shared _inUse_ references are pointed at this page's controls so later pages and
			// the summary read the SyvoFen values. This must run before anything reads
			// _inUse_ConvertTaxCodeCheckBox.
			_inUse_EngagementTrialBalanceComboBox = _syvofenPage_EngagementTrialBalanceComboBox;
			_inUse_TaxEntityComboBox = _syvofenPage_TaxEntityComboBox;
			_inUse_TaxVendorComboBox = _syvofenPage_TaxVendorComboBox;
			_inUse_ConvertTaxCodeCheckBox = _syvofenPage_ConvertTaxCodeCheckBox;
			_inUse_GifiCodeComboBox = _syvofenPage_GifiCodeComboBox;
			_inUse_TaxYearComboBox = _syvofenPage_TaxYearComboBox;
			_inUse_RoundByComboBox = _syvofenPage_RoundByComboBox;
			_inUse_RoundingAccountComboBox = _syvofenPage_RoundingAccountComboBox;

			_syvofenPage_EngagementTrialBalanceComboBox.Enabled = true;
			// The list is filled from the binder and initial workpaper, so it can change between
			// visits.
			PopulateTrialBalanceComboBox(_syvofenPage_EngagementTrialBalanceComboBox, _binderGuid, _initialWorkpaperGuid);

			// With no trial balance to import into, browsing is disabled and no file can be
			// chosen.
			if (_syvofenPage_EngagementTrialBalanceComboBox.Items.Count == 0)
			{
				_syvofenPage_ClientFileBrowseButton.Enabled = false;
			}
			else
			{
				_syvofenPage_ClientFileBrowseButton.Enabled = true;
				_syvofenPage_ClientFileBrowseButton.Select();
			}

			Galdalin.TrialBalance.Import.Helpers.RoundingHelper.PopulateRoundByComboBox(_syvofenPage_RoundByComboBox);
			// This resets rounding to the first option on every load, discarding any earlier
			// choice.
			_syvofenPage_RoundByComboBox.SelectedIndex = 0;

			// If we are in Canada, display the Gifi-specific combobox and turn off the tax-specific comboboxes.  Otherwise,
			// use the tax-specific comboboxes.
			_syvofenPageData_ShowGifi = Localizer.IsCanada;
			// This flag is also read by BuildSummaryTextForSyvofen to decide which tax lines to
			// write.
			_syvofenPage_GifiCodeLabel.Visible = _syvofenPageData_ShowGifi;
			_syvofenPage_GifiCodeComboBox.Visible = _syvofenPageData_ShowGifi;
			_syvofenPage_TaxEntityLabel.Visible = !_syvofenPageData_ShowGifi;
			_syvofenPage_TaxEntityComboBox.Visible = !_syvofenPageData_ShowGifi;
			_syvofenPage_TaxVendorLabel.Visible = !_syvofenPageData_ShowGifi;
			_syvofenPage_TaxVendorComboBox.Visible = !_syvofenPageData_ShowGifi;
			_syvofenPage_TaxYearLabel.Visible = !_syvofenPageData_ShowGifi;
			_syvofenPage_TaxYearComboBox.Visible = !_syvofenPageData_ShowGifi;
			// The checkbox caption changes with the mode because the same checkbox drives either
			// GIFI or tax-code conversion.
			_syvofenPage_ConvertTaxCodeCheckBox.Text = _syvofenPageData_ShowGifi
				? "Convert SyvoFen GIFI code assignments"
				: "Convert tax codes";
		}

		/// <summary>
		/// A null or empty path does nothing. Any exception from loading the file is shown in an
		/// error box rather than passed on, so the wizard stays open.
		/// </summary>
		private void SyvofenPage_ClientFileBrowseButton_Click(object eventSender, EventArgs eventArgs)
		{
			try
			{
				string clientFilePath = ClientFileBrowser.SelectClientFile(ImportSourceType.SyvoFen);
				if (!string.IsNullOrEmpty(clientFilePath))
				{
					// The wait cursor is disposed and restored even if loading throws.
					using (new ScopeWaitCursor(this))
					{
						HandleClientSelectedFile_SyvofenPage(clientFilePath);
					}
				}
			}
			catch (Exception exc)
			{
				MessageBoxHelper.ShowErrorMessage(exc, Localizer.GetString("Error while opening a SyvoFen file"));
			}
		}

		/// <summary>
		/// Replaces the current proxy with one for the chosen file and refills the entity list. If
		/// anything fails, the page is reset so that Next stays disabled.
		/// </summary>
		private void HandleClientSelectedFile_SyvofenPage(string clientFilePath)
		{
			try
			{
				// The old proxy is released first because the field is overwritten on the next
				// line.
				ReleaseSyvofenImportObject();
				_syvofenImportProxy = SyvofenImportProxy.Create(ThirdPartyImportProxy.GetRuntimeProxyType() );
				// Later pages work through the shared third-party proxy, so it has to point at the
				// SyvoFen proxy.
				_inUse_thirdPartyImportProxy = _syvofenImportProxy;

				// The window handle is passed as a 32-bit integer.
				_syvofenImportProxy.SetParentWindow(this.Handle.ToInt32());
				_syvofenPage_EntityComboBox.Items.Clear();

				// Grouping choices are cleared because they depend on the newly opened source.
				ClearRadioButtons_GroupingsPage();

				List<string> Entities = null;

				// If the database fails to open, Entities stays null and the no-data branch below
				// resets the page.
				if (_syvofenImportProxy.OpenSyvofenDatabase(clientFilePath))
				{
					Entities = _syvofenImportProxy.Entities();
				}

				if (Entities != null && Entities.Any())
				{
					foreach (string entityName in Entities)
					{
						_syvofenPage_EntityComboBox.AddItem(entityName);
					}

					_syvofenPage_FileNameTextBox.Text = clientFilePath;

					// Selecting the first entity lets the entity handler fill the period sequence
					// and rounding lists when it fires.
					_syvofenPage_EntityComboBox.SelectedIndex = 0;
					_syvofenPage_EntityComboBox.Enabled = true;
					_syvofenPage_EntityComboBox.Select();
					// Tax conversion stays off and disabled until a current period is chosen,
					// which re-enables it.
					_syvofenPage_ConvertTaxCodeCheckBox.CheckState = CheckState.Unchecked;
					_syvofenPage_ConvertTaxCodeCheckBox.Enabled = false;

					// Next stays disabled until a current period is selected.
					_bottomPane_NextButton.Enabled = false;
				}
				else
				{
					//--------------------------------------- no data -------------------------------------
						_syvofenPage_EntityComboBox.Items.Clear();
					// Every list that depends on the file is cleared and disabled, so no leftovers
					// from an earlier file remain.
					_syvofenPage_EntityComboBox.Enabled = false;

					_syvofenPage_PeriodSequenceComboBox.Items.Clear();
					_syvofenPage_PeriodSequenceComboBox.Enabled = false;

					_syvofenPage_RoundingAccountComboBox.Items.Clear();
					_syvofenPage_RoundingAccountComboBox.Enabled = false;

					_syvofenPage_CurrentPeriodComboBox.Items.Clear();
					_syvofenPage_CurrentPeriodComboBox.Enabled = false;

					_syvofenPage_CurrentPeriodBalanceTypeComboBox.Items.Clear();
					_syvofenPage_CurrentPeriodBalanceTypeComboBox.Enabled = false;

					_syvofenPage_RoundByComboBox.SelectedIndex = 0;

					_syvofenPage_ConvertTaxCodeCheckBox.Enabled = false;
					_syvofenPage_ConvertTaxCodeCheckBox.CheckState = CheckState.Unchecked;

					// Clearing the file name keeps the Next condition in LoadPage_SyvofenPage
					// false when the page is shown again.
					_syvofenPage_FileNameTextBox.Text = string.Empty;

					_bottomPane_NextButton.Enabled = false;
				}
			}
			catch (Exception)
			{
				// The rethrow keeps the original stack, and the browse handler's catch reports it
				// to the user.
				throw;
			}
		}

  
		/// <summary>
		/// Any current-period selection, including one made in code, enables Next and resets tax
		/// conversion to unchecked. The conversion choice must then be made again for each period.
		/// </summary>
		private void SyvofenPage_CurrentPeriodComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			_bottomPane_NextButton.Enabled = true;
			_syvofenPage_ConvertTaxCodeCheckBox.CheckState = CheckState.Unchecked;
			_syvofenPage_ConvertTaxCodeCheckBox.Enabled = true;
		}



		/// <summary>
		/// The choice is written straight to the proxy, which exists once a file has been opened.
		/// </summary>
		private void SyvofenPage_CurrentPeriodBalanceTypeComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			switch (_syvofenPage_CurrentPeriodBalanceTypeComboBox.SelectedIndex)
			{
				// Maps balance-type index to the proxy's option code; positions must match the
				// item order added in PopulateSyvofenCurrentPeriodBalanceTypeComboBox
				// (Unadjusted, Adjusted, Final, Tax). Reordering those items silently changes
				// which code is sent. An index outside 0-3 leaves the previous option in place.
				case 0: _syvofenImportProxy.ImportTypeOption = ""; break;
				case 1: _syvofenImportProxy.ImportTypeOption = "N"; break;
				case 2: _syvofenImportProxy.ImportTypeOption = "R"; break;
				case 3: _syvofenImportProxy.ImportTypeOption = "T"; break;
			}
		}

		/// <summary>
		/// Empty entity text does nothing. The period sequences are refilled first. The entity name
		/// is sent to the proxy, and ChartAccount is read for rounding accounts, only if that
		/// refill left a sequence shown.
		/// </summary>
		private void SyvofenPage_EntityComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			if (_syvofenPage_EntityComboBox.Text != string.Empty)
			{
				_syvofenPage_PeriodSequenceComboBox.Enabled = true;
				PopulateSyvofenPeriodSequenceComboBox();
				if (_syvofenPage_PeriodSequenceComboBox.Text != string.Empty)
				{
					_syvofenImportProxy.EntityName = _syvofenPage_EntityComboBox.Text;
					PopulateRoundingAccountComboBox(_syvofenImportProxy.ChartAccount());
				}
			}
		}

		/// <summary>
		/// The selected sequence index is passed on to pick the periods. The balance types are
		/// refilled each time, which resets them to their default.
		/// </summary>
		private void SyvofenPage_PeriodSequenceComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			_syvofenPage_CurrentPeriodComboBox.Enabled = true;
			_syvofenPage_CurrentPeriodBalanceTypeComboBox.Enabled = true;

			PopulateSyvofenCurrentPeriodComboBox(_syvofenPage_PeriodSequenceComboBox.SelectedIndex);
			PopulateSyvofenCurrentPeriodBalanceTypeComboBox();
		}

		/// <summary>
		/// Rebuilds the four balance types in the order that the balance-type handler's index
		/// mapping depends on.
		/// </summary>
		[Log()]
		internal void PopulateSyvofenCurrentPeriodBalanceTypeComboBox()
		{
			try
			{
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.Items.Clear();
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.AddItem("Unadjusted");
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.AddItem("Adjusted");
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.AddItem("Final");
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.AddItem("Tax");
				// The default is Final (index 2), which the balance-type handler maps to option
				// "R".
				_syvofenPage_CurrentPeriodBalanceTypeComboBox.SelectedIndex = 2;
			}
			catch (Exception exc)
			{
				// Errors are shown to the user and not rethrown, so the caller continues with
				// whatever items were added.
				MessageBoxHelper.ShowErrorMessage(exc, Localizer.GetString("Error while loading the balance types"));
			}
		}

	}

}
