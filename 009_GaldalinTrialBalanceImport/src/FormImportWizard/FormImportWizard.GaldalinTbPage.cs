/*
 * Drives part of the import wizard's page flow: it moves between the third-party pages (Syvofen,
 * groupings, summary) by switching pages on two tab controls, and it runs the Galdalin trial
 * balance source page and its closing summary. Each navigation method selects the visible page on
 * one tab, parks the other tab on the matching hidden page, then loads the next page's data. On
 * the source page the user picks an engagement trial balance, browses for a client file, and then
 * chooses a current period and tax options. The browse handler stores the loaded file in
 * _galdalinTbXml and fills the period combo from it. The selection handlers recompute whether Next
 * is enabled. Every method traces any exception and rethrows it.
 */
namespace Galdalin.TrialBalance.Import.FormImportWizard
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using System.Xml;

	using Infragistics.Win;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinTree;

	using Microsoft.VisualBasic;

	using UpgradeHelpers.DB;
	using UpgradeHelpers.Interfaces;
	using UpgradeHelpers.VB6;
	using UpgradeHelpers.VB6.Extenders;
	using UpgradeHelpers.VB6.Gui;

	using Galdalin.Common.UpgradeHelpers.VB6.DB;
	using Galdalin.Common.UpgradeHelpers.VB6.Extenders;
	using Galdalin.Common.UpgradeHelpers.VB6.Interfaces;

	using Galdalin.CommonLibrary.CommonUI;
	using Galdalin.CommonLibrary.Tracing;

	using Galdalin.TrialBalance.BL;
	using Galdalin.TrialBalance.BL.Office;
	using Galdalin.TrialBalance.DAL;
	using Galdalin.TrialBalance.Data;
	using Galdalin.TrialBalance.Import.AmbixLib;
	using Galdalin.TrialBalance.Import.Common;
	using Galdalin.TrialBalance.Import.CsvWrapper;
	using Galdalin.TrialBalance.Import.Extensions;
	using Galdalin.TrialBalance.Import.LeadSheetGrouping;
	using Galdalin.TrialBalance.Import.GaldalinTb;
	using Galdalin.TrialBalance.Import.GaldalinTbXml;
	using Galdalin.TrialBalance.Import.TxtWrapper;
	using Galdalin.TrialBalance.Infrastructure;
	using Galdalin.TrialBalance.Infrastructure.Enums;

	internal partial class FormImportWizard
		: System.Windows.Forms.Form, IFormImportWizard
	{
		private void NavigateNext_SyvofenPage_To_GroupingsPage()
		{
			try
			{
				#region Page Navigation

				// The groupings page lives on ThirdPartyTab, so that tab shows it while MainTab is
				// moved to its hidden counterpart, keeping both tabs in step.
				this.ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.GroupingsPage_2, true, false);
				this.MainTab.SelectPage(PageIndex_MainTab.GroupingsPage_2_Hidden, false, false);

				#endregion

				#region Load Data For Next Page

				// Data is loaded only after both tabs have switched, so the groupings page is
				// filled once it is the selected page.
				this.LoadPage_GroupingsPage();

				#endregion
			}
			catch (System.Exception eventException)
			{
				// The plain throw rethrows the exception with its stack trace kept, so callers
				// still see the failure after it is traced.
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		private void NavigateNext_GroupingsPage_To_SyvofenSummaryPage()
		{
			try
			{
				#region Page Navigation

				// This is the reverse of the groupings step: the summary page is on MainTab, so
				// ThirdPartyTab is the one parked on a hidden page.
				this.ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.SummaryPage_5_Hidden, false, false);
				this.MainTab.SelectPage(PageIndex_MainTab.SummaryPage_5, true, false);

				#endregion

				#region Load Data For Next Page

				this.LoadPage_SummaryPage();

				#endregion
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		private void HandleBackButton_Syvofen()
		{
			try
			{
				// Only the Syvofen and groupings pages have a back target here; on any other
				// ThirdPartyTab page the switch does nothing, but the Next caption below is still
				// reset.
				switch (this.ThirdPartyTab.SelectedPageIndex)
				{
					case PageIndex_ThirdPartyTab.SyvofenPage_1:
						this.NavigateBack_SyvofenPage_To_ImportSourcePage();
						break;
					case PageIndex_ThirdPartyTab.GroupingsPage_2:
						this.NavigateBack_GroupingsPage_To_SyvofenPage();
						break;
				}
				// Restores the standard Next caption, since other pages replace it, for example
				// with Finish on the summary page or the Galdalin page's own text.
				_bottomPane_NextButton.Text = Localizer.GetFormText(FormId, (int) FormTextId.Next);
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		// go back to the SyvoFen page
		private void NavigateBack_GroupingsPage_To_SyvofenPage()
		{
			try
			{
				#region Page Navigation

				this.ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.SyvofenPage_1, true, false);
				this.MainTab.SelectPage(PageIndex_MainTab.SyvofenPage_1_Hidden, false, false);
				// Next is re-enabled so the user can move forward from the Syvofen page again,
				// whatever state the groupings page left it in.
				_bottomPane_NextButton.Enabled = true;

				#endregion
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		private void NavigateBack_SyvofenPage_To_ImportSourcePage()
		{
			try
			{
				#region Page Navigation

				this.ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.ImportSourcePage_0_Hidden, false, false);
				this.MainTab.SelectPage(PageIndex_MainTab.ImportSourcePage_0, true, false);
				// Back is disabled because the back path in HandleBackButton_Syvofen ends at the
				// import source page.
				_bottomPane_BackButton.Enabled = false;
				_bottomPane_NextButton.Enabled = true;

				#endregion
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		#region Galdalin Trial Balance / Save Changes Summary

		private void LoadPage_GaldalinTbSummaryPage()
		{
			try
			{
				#region Page Formatting

				#region Bottom Buttons

				// Cancel, Back and Help are both disabled and hidden, which leaves Finish as the
				// only action on this last page.
				_bottomPane_CancelButton.Enabled = false;
				_bottomPane_CancelButton.Visible = false;

				_bottomPane_BackButton.Enabled = false;
				_bottomPane_BackButton.Visible = false;

				_bottomPane_NextButton.Text = Localizer.GetFormText(FormId, (int) FormTextId.Finish);
				// With DialogResult set to OK, clicking the button closes a form shown modally and
				// returns OK to the caller.
				_bottomPane_NextButton.DialogResult = DialogResult.OK;

				_bottomPane_HelpButton.Enabled = false;
				_bottomPane_HelpButton.Visible = false;

				#endregion

				#endregion

				#region Page Initialization
				{
					// _galdalinTbImportResult must be set before this page loads; if it is null,
					// the summary builder throws when it reads it, and the error is traced and
					// rethrown.
					_galdalinTbSummaryPage_SummaryTextBox.Text = this.GetSummaryTextForGaldalinTb(_galdalinTbImportResult);
				}
				#endregion
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		/// <summary>
		/// Builds the summary text in a fixed order: a completion line, the engagement and client
		/// file, the target grouping, an optional tax block, the account counts, the current period
		/// and an optional closing note. Result must not be null.
		/// </summary>
		internal string GetSummaryTextForGaldalinTb(IGaldalinTbImportResult result)
		{
			string returnValue = null;

			try
			{
				string summaryText;
				summaryText = $"{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextImportComplete)}{Environment.NewLine}";

				summaryText = summaryText + $"{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextEngagementName)}{result.EngagementTbName}{Environment.NewLine}";
				summaryText = summaryText + $"{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextClientFile)}{result.ClientFilePath}{Environment.NewLine}";

				// A blank line separates the source details from the target section.
				summaryText = $"{summaryText}{Environment.NewLine}{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextTarget)}{Environment.NewLine}";
				summaryText = $"{summaryText}{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextGLGroupingList)} to { result.LeadSubLeadGroupName}{Environment.NewLine}";

				// The tax block is added only when tax codes were converted, under a rule of 25
				// hyphens.
				if (result.ConvertTaxCodes)
				{
					summaryText = $"{summaryText}{Environment.NewLine}{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextTaxCodeConversion)}{Environment.NewLine}";
					summaryText = $"{summaryText}{"-------------------------"}{Environment.NewLine}";

					summaryText = $"{summaryText}{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextVendor)}{result.TaxVendorName}{Environment.NewLine}";
					summaryText = $"{summaryText}{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextEntityType)}{result.TaxEntityType}{Environment.NewLine}{Environment.NewLine}";
					summaryText = $"{summaryText}{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextGroupingList)}{result.TaxGroupingListName}{Environment.NewLine}";
				}

				summaryText += Environment.NewLine;

				summaryText = $"{summaryText}{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextAccountsImported)}{result.NumberOfAccountsImported}{Environment.NewLine}";
				// The invalid-account lines appear only when the count is above zero. For example,
				// a count of 3 adds the ignored count, the apostrophe note and a blank line.
				if (result.InvalidAccountsCount > 0)
				{
					summaryText = $"{summaryText}{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextInvalidAccountsIgnored)}{result.InvalidAccountsCount}{Environment.NewLine}";
					summaryText = $"{summaryText}{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextInvalidAccountsApostrophe)}{Environment.NewLine}{Environment.NewLine}";
				}

				// The unmapped lead sheet count is reported only when leads and classifications
				// were converted.
				if (result.ConvertLeadsAndClassifications)
				{
					summaryText = $"{summaryText}{Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextLeadSheetReferencesIgnored)}{result.UnMappedClassCount}{Environment.NewLine}";
				}

				// The label is appended without a newline, so LastPeriod follows it on the same
				// line.
				summaryText += Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextCurrentPeriod);
				summaryText = $"{summaryText}{result.LastPeriod}{Environment.NewLine}{Environment.NewLine}";

				// The closing note is added only when IsUnderScoreApplied is set, and no newline
				// follows it.
				if (result.IsUnderScoreApplied)
				{
					summaryText += Localizer.GetMessage(MessageId.GaldalinTbImportPageSummaryTextRemoveCurrentPeriodUsers);
				}

				returnValue = summaryText;
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}

			return returnValue;
		}

		#endregion

		#region Galdalin Trial Balance / Select Source File

		private void LoadPage_GaldalinTbPage()
		{
			try
			{
				#region Page Navigation
				{
					using (var cursor = new ScopeWaitCursor(this))
					{
						// The engagement tax year is the year of the binder's CpbDate, so
						// 2023-06-30 gives 2023. It falls back to 2000 when the binder has no
						// date.
						_galdalinTbPageData_engagementTaxYear =_binderEntity.CpbDate.HasValue ? _binderEntity.CpbDate.Value.Year : 2000;
						// The _inUse_ fields point the shared wizard fields at this page's
						// controls. The two rounding fields are set to null, so no rounding
						// controls are in use for this page.
						_inUse_EngagementTrialBalanceComboBox = _galdalinTbPage_EngagementTrialBalanceComboBox;

						_inUse_TaxEntityComboBox = _galdalinTbPage_TaxEntityComboBox;
						_inUse_TaxVendorComboBox = _galdalinTbPage_TaxVendorComboBox;
						_inUse_ConvertTaxCodeCheckBox = _galdalinTbPage_ConvertTaxCodeCheckBox;
						_inUse_RoundByComboBox = null;
						_inUse_RoundingAccountComboBox = null;

						_galdalinTbPage_TaxInfoGroupBox.Visible = true;
						_galdalinTbPage_ConvertTaxCodeCheckBox.Visible = true;
						// The check box is restored from _galdalinTbPageData_convertTax, so
						// returning to the page keeps the earlier choice.
						_galdalinTbPage_ConvertTaxCodeCheckBox.CheckState = _galdalinTbPageData_convertTax ? CheckState.Checked : CheckState.Unchecked;
						_galdalinTbPage_TaxEntityTypeLabel.Visible = true;
						_galdalinTbPage_TaxEntityComboBox.Visible = true;
						_galdalinTbPage_TaxVendorLabel.Visible = true;
						_galdalinTbPage_TaxVendorComboBox.Visible = true;
						_galdalinTbPage_ConvertLeadClassificationsCheckBox.Visible = true;
						// This places the chart of accounts group below the tax info group that
						// was just made visible.
						_galdalinTbPage_ChartOfAccountsGroupBox.Top = 340;

						_galdalinTbPage_SelectExportFileLabel.Text = Localizer.GetMessage(MessageId.GaldalinTbImportPageSelectExportFileLabelText);

						// The Galdalin tab control replaces the main tab control for as long as
						// this page is shown.
						_galdalinTbTabControl.Visible = true;
						_bottomPane_BackButton.Enabled = true;
						_mainTabControl.Visible = false;
						_bottomPane_NextButton.Text = Localizer.GetMessage(MessageId.GaldalinTbImportPageBottomPaneNextButtonText);

						// Both combos are populated before the checks below read their
						// SelectedIndex, so the checks see the state after population.
						PopulateTaxVendorComboBox();
						PopulateTrialBalanceComboBox(_galdalinTbPage_EngagementTrialBalanceComboBox, _binderGuid, _initialWorkpaperGuid);

						// With no trial balance selected, browsing is blocked. The TextChanged and
						// SelectedIndexChanged handlers re-enable it once a trial balance is
						// chosen.
						if (_galdalinTbPage_EngagementTrialBalanceComboBox.SelectedIndex == -1)
						{
							_galdalinTbPage_ClientFileBrowseButton.Enabled = false;
							_galdalinTbPage_ClientFileNameTextBox.Enabled = false;
						}

						// No period is chosen yet, so Next is disabled and focus moves to the
						// trial balance combo, the first field to fill.
						if (_galdalinTbPage_CurrentPeriodComboBox.SelectedIndex == -1)
						{
							_bottomPane_NextButton.Enabled = false;
							_galdalinTbPage_EngagementTrialBalanceComboBox.Select();
						}

						// When tax conversion is checked, both a tax entity and a vendor are
						// required; if either one is missing, Next stays disabled.
						if (_galdalinTbPage_ConvertTaxCodeCheckBox.CheckState == CheckState.Checked)
						{
							if (_galdalinTbPage_TaxEntityComboBox.SelectedIndex == -1
							    || _galdalinTbPage_TaxVendorComboBox.SelectedIndex == -1)
							{
								_bottomPane_NextButton.Enabled = false;
								_galdalinTbPage_EngagementTrialBalanceComboBox.Select();
							}
						}
					}
				}
				#endregion
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		private void SetTabStops_GaldalinTbPage()
		{
			try
			{
				_galdalinTbPage_EngagementTrialBalanceComboBox.TabStop = true;
				_galdalinTbPage_ClientFileBrowseButton.TabStop = true;
				_galdalinTbPage_CurrentPeriodComboBox.TabStop = true;
				_galdalinTbPage_ConvertTaxCodeCheckBox.TabStop = true;
				_galdalinTbPage_TaxEntityComboBox.TabStop = true;
				_galdalinTbPage_TaxVendorComboBox.TabStop = true;
				_galdalinTbPage_ConvertLeadClassificationsCheckBox.TabStop = true;
				SetOneRadioButtonTabStop(_galdalinTbPage_AppendOrOverwriteGroupBox.Controls);
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		// Browse for the client trial balance file
		private void GaldalinTbPage_ClientFileBrowseButton_Click(object sender, System.EventArgs eventArgs)
		{
			try
			{
				// A null result means the user cancelled the dialog, so the page is left
				// unchanged.
				GaldalinTbXmlDocument result = this.DisplayGaldalinTbFileOpenForm();

				// galdalin file chosen
				if (result != null && result.FilePath != null && !string.IsNullOrEmpty(result.FilePath))
				{
					// show hourglass cursor
					using (var cursor = new ScopeWaitCursor(this))
					{
						// force the form to update itself
						Update();

						// set the result type and path
						_galdalinTbXml = result;

						// populate the textbox control with the path
						_galdalinTbPage_ClientFileNameTextBox.Text = _galdalinTbXml.FilePath;

						// populate the combo control with the filtered periods
						this.PopulateCurrentPeriodComboBox_GaldalinTbPage(_galdalinTbPage_CurrentPeriodComboBox);
						// Focus moves to the freshly filled period combo, which has no selection
						// yet, so the user picks the period next.
						_galdalinTbPage_CurrentPeriodComboBox.Select();
					}
				}
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		// populates the combo box with the most recent periods of the galdalinTb file
		internal void PopulateCurrentPeriodComboBox_GaldalinTbPage(ComboBox comboCurrentPeriod)
		{
			try
			{
				// clear all entries
				comboCurrentPeriod.Items.Clear();
				
				// Keeps only periods of the binder's period type, newest start date first, capped
				// at 36. For example, 48 monthly periods leave the 36 most recent. The array is in
				// the same order as the combo items, so combo index i maps to element i.
				_galdalinTbPageData_periods = _galdalinTbXml.GetPeriods(_binderPeriodTypeInfo.PeriodType).OrderByDescending(p => p.StartDate).Take(36).ToArray();

				foreach (PeriodElement p in _galdalinTbPageData_periods)
				{
					comboCurrentPeriod.AddItem(p.PeriodDescription);
				}

				// set the control states
				comboCurrentPeriod.Enabled = comboCurrentPeriod.Items.Count > 0;
				// No period is preselected, so the user must choose one before Next can be
				// enabled.
				comboCurrentPeriod.SelectedIndex = -1;
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		// opens the File dialog and loads an galdalinTb file. Checks the file for compatibility and null data
		// showing a message box and trying again.
		// Returns the file object if successful, nothing otherwise
		private GaldalinTbXmlDocument DisplayGaldalinTbFileOpenForm()
		{
			GaldalinTbXmlDocument returnValue = default;

			try
			{
				GaldalinTbXmlDocument file = null;
				// The dialog repeats until a file both loads and passes the compatibility check,
				// or the user cancels.
				while (file == null)
				{
					// Select client the file
					string path = ClientFileBrowser.SelectClientFile(ImportSourceType.GaldalinTb);
					// An empty path means the user cancelled. Returning null here leaves the
					// method without assigning returnValue.
					if (path == string.Empty)
					{
						return null;
					}

					// show hourglass cursor
					using (new ScopeWaitCursor(this))
					{
						// try to open the file
						file = new GaldalinTbXmlDocument(path);
						// A file that fails to load shows an error and sends the loop back to the
						// file dialog.
						if (!file.LoadFile())
						{
							MessageBox.Show(Localizer.GetMessage(MessageId.GaldalinTbErrorAccessingFile),
								Localizer.GetMessage(MessageId.GaldalinTbOpenTrialBalance));

							file = null;    // try again
							continue;
						}

						// validate the file
						if (!PeriodElement.IsPeriodTypeCompatible(_binderPeriodTypeInfo, file.GetPeriods(_binderPeriodTypeInfo.PeriodType), file.JournalEntries))
						{
							// The file's periods and journal entries must match the binder's
							// period type. Otherwise a message that includes AutoAppText is shown
							// and the dialog reopens.
							ErrorHandler.DisplayMessageBox(MessageId.GaldalinTbNotCompatible, MsgBoxStyle.OkOnly, _binderPeriodTypeInfo.AutoAppText);

							file = null;  // try again
							continue;
						}
					}
				}

				returnValue = file;
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}

			return returnValue;
		}

		// Event fires when a String is Inserted, Pasted, Deleted, or Undone.  Adding text enables
		// the Browse... button and the file name box when a trial balance is selected.
		private void GaldalinTbPage_EngagementTrialBalanceComboBox_TextChanged(object eventSender, EventArgs eventArgs)
		{
			try
			{
				// until the components are initialized we *don't* enable the Browse... button
				if (!_componentsInitialized)
				{
					return;
				}
				else if (this._galdalinTbPage_EngagementTrialBalanceComboBox.SelectedIndex != -1)
				{
					_galdalinTbPage_ClientFileBrowseButton.Enabled = true;
					_galdalinTbPage_ClientFileNameTextBox.Enabled = true;
				}
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		/// <summary>
		/// Fires when the selected trial balance changes.  When a trial balance is selected, it is loaded
		/// and the Browse... button (_galdalinTbPage_ClientFileBrowseButton) is enabled.
		/// </summary>
		private void GaldalinTbPage_EngagementTrialBalanceComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			try
			{
				if (this._galdalinTbPage_EngagementTrialBalanceComboBox.SelectedIndex != -1)
				{
					GaldalinTrace.WriteLineWithContext(this._galdalinTbPage_EngagementTrialBalanceComboBox.SelectedIndex.ToString(), 0);
					// The selected trial balance is loaded before the browse controls are enabled,
					// so a file can only be chosen against a loaded entity.
					SelectTrialBalanceEntity();
					_galdalinTbPage_ClientFileBrowseButton.Enabled = true;
					_galdalinTbPage_ClientFileNameTextBox.Enabled = true;
				}
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		private void GaldalinTbPage_CurrentPeriodComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			try
			{
				// The period, tax entity and tax vendor handlers all call
				// EnableNext_GaldalinTbPage, so the Next state is recomputed whenever any of the
				// three selections changes.
				this.EnableNext_GaldalinTbPage();
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		private void GaldalinTbPage_TaxEntityComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			try
			{
				this.EnableNext_GaldalinTbPage();
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		private void GaldalinTbPage_TaxVendorComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			try
			{
				this.EnableNext_GaldalinTbPage();
			}
			catch (System.Exception eventException)
			{
				System.Diagnostics.Trace.WriteLine(eventException.TraceString());
				throw;
			}
		}

		#endregion
	}
}
