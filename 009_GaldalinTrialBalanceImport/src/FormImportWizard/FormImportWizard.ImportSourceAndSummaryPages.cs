/*
 * Holds the import wizard's page logic for the Galdalin trial balance page, the import-source page
 * and the closing summary page. Each page has a load, validate or refresh method that the wizard
 * calls as the user moves between pages. The import-source page stores the chosen source in
 * ImportSource, and the summary page later switches on it to pick a text builder. These methods
 * share the bottom-pane Next, Back, Cancel and Help buttons, so each page resets them for its own
 * needs. The summary builders cast _importResult to the interface that matches the source.
 */
using System;
using System.Data;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Guids;
using Galdalin.CommonLibrary.Business;
using Galdalin.TrialBalance.Data;

using Galdalin.TrialBalance.Data.DataSets;
using Galdalin.TrialBalance.Data.DataSets.MappingDataSetTableAdapters;
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.DataAccess.ProductBridges;

using PostSharp.Aspects;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.Common.Aspects;
using Galdalin.TrialBalance.Import.TextFileOrClipboard;
using Galdalin.TrialBalance.Import.Csa;
using Galdalin.TrialBalance.Import.Syvofen;
using Galdalin.TrialBalance.Infrastructure.Extensions.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Import.Enums.CsaEnums;
using Infragistics.Shared;
using System.Windows.Forms.Design;
using Galdalin.TrialBalance.Import.AoConvert;
using Galdalin.TrialBalance.Import.AoConvert.AoConvertEntities;
using Galdalin.TrialBalance.Import.Helpers.MappingHelpers.MappingSeans;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    partial class FormImportWizard
    {
        #region GALDALIN TB Page Methods

        /// <summary>
        /// Only ever turns Next on, once the period, tax entity and tax vendor combos all have a
        /// selection; it never turns Next off, so disabling is left to the check-state handler.
        /// </summary>
        private void EnableNext_GaldalinTbPage()
        {
            if (_galdalinTbPage_CurrentPeriodComboBox.SelectedIndex > -1 &&
                _galdalinTbPage_TaxEntityComboBox.SelectedIndex > -1 &&
                _galdalinTbPage_TaxVendorComboBox.SelectedIndex > -1)
                _bottomPane_NextButton.Enabled = true;
        }

        /// <summary>
        /// Checks run in a fixed order and only the first failing one shows its message. Later
        /// confirmation steps run only while result is still true, so a cancelled dialog stops all
        /// later prompts.
        /// </summary>
        internal bool ValidatePage_GaldalinTbPage()
        {
            var result = true;

            // The file name only has to contain ".xml" anywhere, compared case-insensitively
            // through ToLower, so "Client.XML" passes.
            if (_galdalinTbPage_EngagementTrialBalanceComboBox.SelectedIndex == -1)
            {
                MessageBox.Show(
                    Localizer.GetMessage(MessageId.NoEngagementTrialBalanceSelected),
                    Localizer.GetMessage(MessageId.CannotContinue)
                );
                result = false;
            }
            else if (!_galdalinTbPage_ClientFileNameTextBox.Text.ToLower().Contains(".xml"))
            {
                MessageBox.Show(
                    Localizer.GetMessage(MessageId.NoClientXmlFileSelected),
                    Localizer.GetMessage(MessageId.CannotContinue)
                );
                result = false;
            }
            else if (_galdalinTbPage_CurrentPeriodComboBox.SelectedIndex == -1)
            {
                MessageBox.Show(
                    Localizer.GetMessage(MessageId.NoCurrentPeriodIdSelected),
                    Localizer.GetMessage(MessageId.CannotContinue)
                );
                result = false;
            }
            else if (_galdalinTbPage_ConvertTaxCodeCheckBox.CheckState == CheckState.Checked &&
                _galdalinTbPage_TaxEntityComboBox.SelectedIndex == -1)
            {
                MessageBox.Show(
                    Localizer.GetMessage(MessageId.MustConvertTaxType),
                    Localizer.GetMessage(MessageId.CannotContinue)
                );
                result = false;
            }
            else if (_galdalinTbPage_ConvertTaxCodeCheckBox.CheckState == CheckState.Checked &&
                _galdalinTbPage_TaxVendorComboBox.SelectedIndex == -1)
            {
                MessageBox.Show(
                    Localizer.GetMessage(MessageId.MustConvertTaasVendor),
                    Localizer.GetMessage(MessageId.CannotContinue)
                );
                result = false;
            }
            else if (_galdalinTbPage_OverwriteRadioButton.Checked)
            {
                if (!UserConfirmation.ConfirmImportOverwrite())
                    result = false;
            }
            else if (_galdalinTbPage_AppendRadioButton.Checked)
            {
                var dr = MessageBox.Show(
                    Localizer.GetMessage(MessageId.AreYouSureYouWantToImportAndAppend),
                    Localizer.GetMessage(MessageId.CannotContinue),
                    MessageBoxButtons.YesNo
                );
                if (dr == DialogResult.No)
                    result = false;
            }
            else if (!UserConfirmation.ConfirmImportAppend())
                result = false;

            if (result)
            {
                // The combo positions are shifted to enum values: tax entity index 0 becomes
                // TaxType value 1, and tax vendor index 0 becomes GaldalinTbTaxVendorIndex value
                // 5. With no selection, index -1 gives TaxType value 0 and vendor index 4.
                var engagementTaxType = (TaxType)(_galdalinTbPage_TaxEntityComboBox.SelectedIndex + 1); 
                var taxVendorIndex = (GaldalinTbTaxVendorIndex)(_galdalinTbPage_TaxVendorComboBox.SelectedIndex + 5);
                var engagementTaxVendor = AoConvertLookups.GetTaxVendorType(taxVendorIndex);
                result = UserConfirmation.ConfirmRenameGroup(
                    engagementTaxType, engagementTaxVendor, 
                    _galdalinTbPageData_engagementTaxYear,
                    _trialBalanceEntity,
                    "Lead and Sub Lead"
                );
            }
            if (result)
                result = UserConfirmation.ConfirmBeginConversion();

            if (result)
            {
                // Unlike the other steps, a failed quick-link status check returns straight away
                // instead of going through result.
                if (!QuickLinkHelper.CheckQuickLinkUpdateStatus(_binderGuid, _workpaperGuid))
                    return false;
            }

            return result;
        }

        /// <summary>
        /// Reads the _inUse_ controls rather than the _galdalinTbPage_ ones, and stores the
        /// checkbox state in _galdalinTbPageData_convertTax for later use.
        /// </summary>
        private void GaldalinTbPage_ConvertTaxCodeCheckBox_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            _galdalinTbPageData_convertTax = _inUse_ConvertTaxCodeCheckBox.Checked;
            if (_galdalinTbPageData_convertTax)
            {
                _inUse_TaxEntityComboBox.Enabled = true;
                _inUse_TaxVendorComboBox.Enabled = true;

                // While tax conversion is on, Next stays off until both combos have a selection;
                // EnableNext_GaldalinTbPage turns it back on once they do.
                if (_inUse_TaxEntityComboBox.SelectedIndex == -1 ||
                    _inUse_TaxVendorComboBox.SelectedIndex == -1)
                    _bottomPane_NextButton.Enabled = false;
            }
            else
            {
                // Both combos stay enabled even when conversion is off, but their selections are
                // cleared to -1 so no stale tax choice carries over, and Next is enabled because
                // no tax choice is needed.
                _inUse_TaxEntityComboBox.Enabled = true;
                _inUse_TaxEntityComboBox.SelectedIndex = -1;

                _inUse_TaxVendorComboBox.Enabled = true;
                _inUse_TaxVendorComboBox.SelectedIndex = -1;

                _bottomPane_NextButton.Enabled = true;
            }
        }

        #endregion


        #region ImportSource Page Methods

        /// <summary>
        /// On the first visit no source has been chosen yet, so the text-file option becomes the
        /// default. Back is disabled because this page has nothing before it.
        /// </summary>
        private void LoadPage_ImportSourcePage()
        {
            _bottomPane_NextButton.Enabled = true;

            if (_importSourceTypeChange == ImportSourceType.None)
            {
                _importSourceTypeChange = ImportSourceType.TextFile;
                _importSourcePage_TextFileRadioButton.Checked = true;
            }
            InitializeImportSourceRadioButtons();

            _bottomPane_BackButton.Enabled = false;
            _bottomPane_NextButton.Select();
        }

        private void SetTabStops_ImportSourcePage()
        {
            SetOneRadioButtonTabStop(_importSourcePage_ImportSourceGroupBox.Controls);
            _bottomPane_NextButton.Select();
        }

        /// <summary>
        /// Runs its layout only once, guarded by _importSourceRadioButtonAreInitialized. The Top
        /// values are captured before any move, so a second run would read the already shifted
        /// positions and stack the buttons wrongly.
        /// </summary>
        private void InitializeImportSourceRadioButtons()
        {
            if (_importSourceRadioButtonAreInitialized) 
                return;

            // Slots in their original screen order; hidden buttons give up their slot and the
            // visible ones move up to close the gap.
            int[] topArray = {
                        _importSourcePage_GaldalinTbRadioButton.Top, _importSourcePage_CsaRadioButton.Top,
                        _importSourcePage_SyvofenRadioButton.Top, _importSourcePage_TextFileRadioButton.Top
                };

            // For Canada, two options are hidden, so Syvofen moves to slot 0 and the text-file
            // option moves to slot 1.
            if (Localizer.IsCanada)
            {
                _importSourcePage_GaldalinTbRadioButton.Visible = false;
                _importSourcePage_CsaRadioButton.Visible = false;

                _importSourcePage_SyvofenRadioButton.Top = topArray[0];
                _importSourcePage_TextFileRadioButton.Top = topArray[1];
                _importSourceRadioButtonAreInitialized = true;
            }
            else if (Localizer.IsEnglishAustralia)
            {
                _importSourcePage_GaldalinTbRadioButton.Visible = false;
                _importSourcePage_CsaRadioButton.Visible = false;
                _importSourcePage_SyvofenRadioButton.Visible = false;

                _importSourcePage_TextFileRadioButton.Top = topArray[0];
                _importSourceRadioButtonAreInitialized = true;
            }
            else
            {
                _importSourcePage_GaldalinTbRadioButton.Top = topArray[0];
                _importSourcePage_CsaRadioButton.Top = topArray[1];
                _importSourcePage_SyvofenRadioButton.Top = topArray[2];
                _importSourcePage_TextFileRadioButton.Top = topArray[3];

                // A CSA caption of "??" or an empty string is treated as having no caption. The
                // CSA button is then hidden, and Syvofen and the text-file option move up one slot
                // each.
                var setCsaCaption = _importSourcePage_CsaRadioButton.Text == "??" ||
                    _importSourcePage_CsaRadioButton.Text == string.Empty;

                if (setCsaCaption)
                {
                    _importSourcePage_SyvofenRadioButton.Top = topArray[1];
                    _importSourcePage_TextFileRadioButton.Top = topArray[2];
                    _importSourcePage_CsaRadioButton.Visible = false;
                }

                _importSourceRadioButtonAreInitialized = true;
            }
        }

        /// <summary>
        /// Every control in the collection must be a RadioButton, because Cast throws on any other
        /// type. Sorting by TabStop puts buttons with false first, so when nothing is checked the
        /// tab stop goes to the first of those. For example, A with TabStop true and B with false,
        /// both unchecked, leaves only B as a tab stop.
        /// </summary>
        private void SetOneRadioButtonTabStop(Control.ControlCollection controls)
        {
            // Must Have exactly 1 TabStop, the checked or the first, if none are checked.
            var radioGroupButtons = controls.Cast<RadioButton>()
                .OrderBy(rb => rb.TabStop).ToList();
            if (radioGroupButtons.Any())
            {
                // From tabbed group, take the checked or the first, if none are checked
                RadioButton radioButton = radioGroupButtons.FirstOrDefault(rb => rb.Checked) ??
                    radioGroupButtons.FirstOrDefault();
                foreach (var trb in radioGroupButtons)
                {
                    trb.TabStop = trb == radioButton;
                }
            }
        }

        /// <summary>
        /// Checks the buttons in a fixed order and returns the first checked one. When none of the
        /// four is checked, Clipboard is the result.
        /// </summary>
        private ImportSourceType CaptureImportSourceRadioButton()
        {
            if (_importSourcePage_GaldalinTbRadioButton.Checked)
            {
                return ImportSourceType.GaldalinTrialBalance;
            }
            else if (_importSourcePage_CsaRadioButton.Checked)
            {
                return ImportSourceType.CsaTrialBalance;
            }
            else if (_importSourcePage_SyvofenRadioButton.Checked)
            {
                return ImportSourceType.SyvofenWorkingPapers;
            }
            else if (_importSourcePage_TextFileRadioButton.Checked)
            {
                return ImportSourceType.TextFile;
            }
            return ImportSourceType.Clipboard;
        }

        /// <summary>
        /// Grouping choices from an earlier pass are cleared only when the source really changes,
        /// so going back and forward without changing it keeps them.
        /// </summary>
        private void ValidatePage_ImportSourcePage()
        {
            var previousImportSource = this.ImportSource;
            this.ImportSource = CaptureImportSourceRadioButton();
            if (this.ImportSource != previousImportSource)
                ClearRadioButtons_GroupingsPage();
        }

        #endregion


        #region Summary Page Methods


        /// <summary>
        /// The summary is the last page: Cancel, Back and Help are hidden, and Next is relabelled
        /// and given DialogResult.OK so that pressing it closes the form.
        /// </summary>
        private void LoadPage_SummaryPage()
        {
            _bottomPane_CancelButton.Enabled = false;
            _bottomPane_CancelButton.Visible = false;

            _bottomPane_BackButton.Enabled = false;
            _bottomPane_BackButton.Visible = false;

            _bottomPane_NextButton.Text = Localizer.GetFormText(FormId, 3435);
            _bottomPane_NextButton.DialogResult = DialogResult.OK;

            _bottomPane_HelpButton.Enabled = false;
            _bottomPane_HelpButton.Visible = false;

            // Sets the imported workpaper GUID before building the summary, so the caller can read
            // which trial balance was filled.
            TrialBalanceImported = _workpaperGuid;

            RefreshSummaryText();
        }

        /// <summary>
        /// Each case relies on _importResult implementing the interface that matches ImportSource;
        /// the as-cast yields null otherwise.
        /// </summary>
        private void RefreshSummaryText()
        {
            // Galdalin trial balance has no case here, so the summary text keeps whatever it held
            // before.
            switch (ImportSource)
            {
                case ImportSourceType.Clipboard:
                    _summaryPage_SummaryTextBox.Text =
                        this.BuildSummaryTextForClipboard(_importResult as ITextFileOrClipboardImportResult);
                    break;

                case ImportSourceType.TextFile:
                    _summaryPage_SummaryTextBox.Text = 
                        this.BuildSummaryTextForTextFile(_importResult as ITextFileOrClipboardImportResult);
                    break;

                case ImportSourceType.SyvofenWorkingPapers:
                    _summaryPage_SummaryTextBox.Text = 
                        this.BuildSummaryTextForSyvofen(_importResult as ISyvofenImportResult);
                    break;

                case ImportSourceType.CsaTrialBalance:
                    _summaryPage_SummaryTextBox.Text = 
                        this.BuildSummaryTextForCsa(_importResult as ICsaImportResult);
                    break;
            }
        }

        /// <summary>
        /// Clipboard text puts a blank line after each header line, while the text-file summary
        /// uses single line breaks.
        /// </summary>
        string BuildSummaryTextForClipboard(ITextFileOrClipboardImportResult result)
        {
            var sb = new StringBuilder();
            sb.Append(Localizer.GetMessage(MessageId.ClipboardHasBeenConverted) + Environment.NewLine + Environment.NewLine);
            sb.Append(Localizer.GetMessage(MessageId.OnWorkpaper) + _trialBalanceEntity.Name + Environment.NewLine + Environment.NewLine);

            // The rounding block goes between the workpaper line and the account count, and
            // appears only if a rounding account was chosen on the accounts page.
            BuildRoundingSummaryTextForAccountsGrid(sb, _accountsPage_RoundingAccountComboBox.SelectedItem as RoundingAccountComboItem, result);

            sb.Append(Localizer.GetMessage(MessageId.NumberAccountsImported));
            sb.AppendLine(result.NumberOfAccountsImported.ToString());
            return sb.ToString();
        }

        string BuildSummaryTextForTextFile(ITextFileOrClipboardImportResult result)
        {
            var sb = new StringBuilder();
            // Picks the tab or comma wording from the text-file page's radio button, not from the
            // import result.
            sb.Append(Localizer.GetMessage(_textFilePage_TabDelimitedRadioButton.Checked ?
                MessageId.UsingTabDelimitedFile : 
                MessageId.UsingCommaDelimitedFile) + Environment.NewLine);

            sb.Append(Localizer.GetMessage(MessageId.OnWorkpaper) + _trialBalanceEntity.Name + Environment.NewLine);
            sb.Append(Localizer.GetMessage(MessageId.ConvertedClientFile) + _textFilePage_ClientFilePathTextBox.Text + Environment.NewLine);

            BuildRoundingSummaryTextForAccountsGrid(sb, _accountsPage_RoundingAccountComboBox.SelectedItem as RoundingAccountComboItem, result);

            sb.Append(Localizer.GetMessage(MessageId.NumberAccountsImported));
            sb.AppendLine(result.NumberOfAccountsImported.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Writes nothing when roundingItem is null, which happens when no rounding account is
        /// selected or the selected item is not a RoundingAccountComboItem.
        /// </summary>
        void BuildRoundingSummaryTextForAccountsGrid(StringBuilder sb, RoundingAccountComboItem roundingItem, ITextFileOrClipboardImportResult result)
        {
            if (roundingItem != null)
            {
                sb.AppendLine(Localizer.GetMessage(MessageId.RoundingAccountToCopeWithOutOfBalanceWasCreated));
                sb.Append(Localizer.GetMessage(MessageId.RoundingAccountAccountNumber));
                sb.AppendLine(roundingItem.AccountNumber);
                sb.Append(Localizer.GetMessage(MessageId.RoundingAccountDescription));
                sb.AppendLine(roundingItem.Description);
                sb.Append(Localizer.GetMessage(MessageId.RoundingAccountAmount));
                // The amount comes from the item's grid row at the first balance column index that
                // the import result reports, so the row and the result must describe the same grid
                // layout.
                sb.AppendLine(roundingItem.DataRowView[result.AccountsGridResult.IndexOfFirstBalanceColumn].ToString());
                sb.AppendLine();
            }

        }



        #endregion
    }
}
