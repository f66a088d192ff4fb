/*
 * Validates and commits the groupings page of the import wizard before conversion starts, and sets
 * up that page's tab stops and US-English labels. ValidatePage_GroupingsPage runs a fixed sequence
 * of duplicate renaming, user confirmations and a quick-link status check. Only when all of them
 * pass does it call SaveMappingsBeforeLeaving_GroupingsPage, which writes the mapping file and may
 * offer to save a copy. GroupingsPageState.HasUnsavedChanges is the shared flag that decides
 * whether that offer is made.
 */
using Galdalin.TrialBalance.BL.Misc;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Import.ThirdParty;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    internal partial class FormImportWizard
    {
        private bool ValidatePage_GroupingsPage(IThirdPartyImportProxy importObject)
        {
            try
            {
                // Duplicate grouping list names are only handled when the map-to-one option is not
                // chosen.
                if (!_groupingsPage_MapToOneRadioButton.Checked)
                {
                    // The rename runs before the user is asked, so declining leaves the page but
                    // does not undo anything the call changed.
                    string s = importObject.RenameDuplicateGroupingLists();
                    // Length > 1 means a string of zero or one character counts as "nothing to
                    // report", and the user is not asked.
                    if (s.Length > 1)
                    {
                        if (!UserConfirmation.ConfirmRenameDuplicateGroupings(s))
                        {
                            return false;
                        }
                    }
                }

                if (!UserConfirmation.ConfirmBeginConversion())
                {
                    return false;
                }

                // A false quick-link status blocks leaving the page, just as a declined
                // confirmation does.
                if (!QuickLinkHelper.CheckQuickLinkUpdateStatus(_binderGuid, _workpaperGuid))
                {
                    return false;
                }

                // Mappings are saved last, so nothing is written when the user backs out at any
                // earlier step.
                SaveMappingsBeforeLeaving_GroupingsPage();
                return true;
            }
            catch
            {
                throw;
            }
        }

        private void SaveMappingsBeforeLeaving_GroupingsPage()
        {
            // With the convert-all option alone there is nothing mapped, so no file is written.
            if (_groupingsPage_ConvertAllAndMapRadioButton.Checked || _groupingsPage_MapToOneRadioButton.Checked)
            {
                List<MappingItemModel> mappingItemModels = _groupingsPage_externalGroupingsListView.GetMappings(_listViewHelper);

                // The default mapping file is always rewritten, whether or not the user later
                // saves a named copy.
                GroupingInfoMappingMdbFile.SaveMappingItemsToFile(Paths.DefaultImportMappingFilePath, mappingItemModels);
                if (GroupingsPageState.HasUnsavedChanges)
                {
                    if (UserConfirmation.ConfirmYes(MessageId.PromptToSaveQuickMappings))
                    {
                        string fileName = GroupingInfoMappingMdbFile.PromptToSave(_groupingsPage_ExternalGroupingListComboBox.Text);
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            using (new ScopeWaitCursor(this))
                            {
                                // The default file is written again and then copied, so the chosen
                                // file receives exactly the current mappings.
                                GroupingInfoMappingMdbFile.SaveMappingItemsToFile(Paths.DefaultImportMappingFilePath, mappingItemModels);
                                FileUtils.CopyFileSafely(Paths.DefaultImportMappingFilePath, fileName);
                            }
                            GroupingsPageState.HasUnsavedChanges = false;
                        }
                    }
                    // The flag is cleared whatever the user answers, so the save prompt appears
                    // only once per change set.
                    GroupingsPageState.HasUnsavedChanges = false;
                }
            }
        }

        private void SetTabStops_GroupingsPage()
        {
            try
            {
                // Only one radio button in the group box keeps a tab stop, following the usual
                // radio-group keyboard behaviour.
                SetOneRadioButtonTabStop(_groupingsPage_AccountGroupingsGroupBox.Controls);

                _groupingsPage_ExternalGroupingListComboBox.TabStop = true;
                _groupingsPage_EngagementGroupingListComboBox.TabStop = true;
                _groupingsPage_LoadMapFileButton.TabStop = true;
                _groupingsPage_SaveMapFileButton.TabStop = true;

                _groupingsPage_ExternalGroupingsListViewControl.TabStop = true;
                _groupingsPage_EngagementGroupingsUltraTree.TabStop = true;
                _groupingsPage_RightButton.TabStop = true;
                _groupingsPage_LeftButton.TabStop = true;
                _groupingsPage_ExpandButton.TabStop = true;
                _groupingsPage_CollapseButton.TabStop = true;
            }
            catch
            {
                throw;
            }
        }

        private void LoadLocale_GroupingsPage()
        {
            try
            {
                // Labels are overwritten only for US English. Other locales keep whatever text the
                // form already has.
                if (Galdalin.TrialBalance.Infrastructure.Localizer.IsEnglishUS)
                {
                    // Only text-file and Excel sources get source-specific wording. For other
                    // sources the radio buttons and external labels are left unchanged, while the
                    // engagement labels below are set for every source.
                    switch (ImportSource)
                    {
                        case ImportSourceType.TextFile:
                            // The text-file case uses the same form text id for both external
                            // grouping labels.
                            _groupingsPage_ConvertAllRadioButton.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3530);
                            _groupingsPage_ConvertAllAndMapRadioButton.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3535);
                            _groupingsPage_MapToOneRadioButton.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3540);
                            _groupingsPage_SelectExternalGroupingLabel.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3545);
                            _groupingsPage_ExternalGroupingLabel.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3545);
                            break;
                        case ImportSourceType.Excel:
                            _groupingsPage_ConvertAllRadioButton.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3550);
                            _groupingsPage_ConvertAllAndMapRadioButton.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3510);
                            _groupingsPage_MapToOneRadioButton.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3515);
                            _groupingsPage_SelectExternalGroupingLabel.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3555);
                            _groupingsPage_ExternalGroupingLabel.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3560);
                            break;
                    }

                    _groupingsPage_EngagementSelectGroupingLabel.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3520);
                    _groupingsPage_EngagementGroupingLabel.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(FormId, 3525);
                }
            }
            catch
            {
                throw;
            }
        }

    }
}
