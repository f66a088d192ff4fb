/*
 * Runs the groupings page of the import wizard, where external groupings are mapped onto an
 * engagement grouping tree and one of three processing radio buttons (convert all, convert all and
 * map, map to one) is chosen. Every handler reads and writes GroupingsPageState, which holds the
 * unsaved-changes flag, the last accepted combo selections and radio button, and a flag that
 * swallows one SelectedIndexChanged event. If a change would throw away unsaved mapping work, the
 * user is asked to confirm. On refusal, the code puts back the previous selection or radio button.
 * For combo boxes, it sets the swallow flag first so the restoring assignment does not run the
 * handler again.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Import.Groupings;
using Infragistics.Win.UltraWinGrid;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    partial class FormImportWizard
    {
        /// <summary>
        /// The right-arrow button and a double-click on the engagement tree both do the same move.
        /// </summary>
        private void GroupingsPage_RightButton_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            MoveRight();
        }

        private void GroupingsPage_EngagementGroupingTreeDoubleClick(System.Object sender, System.EventArgs e)
        {
            MoveRight();
        }

        private void MoveRight()
        {
            // The using declaration keeps the wait cursor up until the method returns.
            using var _ = new ScopeWaitCursor(this);
            // Uses |= so that a move reporting no change cannot clear an unsaved flag set by an
            // earlier move.
            GroupingsPageState.HasUnsavedChanges |= GroupingsPageAssigner.MoveRight(
                _groupingsPage_externalGroupingsListView,
                _groupingsPage_engagementGroupingsTree);
        }
        private void GroupingsPage_ExternalGroupingListComboBox_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The flag is set just before a selection is put back in code, so it consumes exactly
            // that one event and then re-arms normal handling.
            if (GroupingsPageState.DiscardNextSelectedIndexChangedEvent)
                GroupingsPageState.DiscardNextSelectedIndexChangedEvent = false;
            else
            {
                using var _ = new ScopeWaitCursor(this);
                HandleExternalGroupingListComboBoxSelectedIndexChanged_GroupingsPage();
            }
        }
        
        private void HandleExternalGroupingListComboBoxSelectedIndexChanged_GroupingsPage()
        {
            // Needs a selection in both combos; while convert all has both at -1, index changes
            // made in code are ignored here.
            if (_groupingsPage_EngagementGroupingListComboBox.SelectedIndex < 0 || _groupingsPage_ExternalGroupingListComboBox.SelectedIndex < 0) return;
            // On refusal, the index saved on the last accepted change is put back, and that
            // assignment's event is swallowed.
            if (GroupingsPageState.HasUnsavedChanges && !UserConfirmation.ConfirmYes(MessageId.DiscardingUnsavedChanges))
            {
                GroupingsPageState.DiscardNextSelectedIndexChangedEvent = true;
                _groupingsPage_ExternalGroupingListComboBox.SelectedIndex = GroupingsPageState.SelectedExternalGroupingIndex;
            }
            else
            {
                // On acceptance, the list view is rebuilt from the import proxy for the chosen
                // pair of lists and the tree is rebuilt empty. The index is then recorded and the
                // unsaved flag cleared, so any mapping work is dropped.
                _groupingsPage_externalGroupingsListView.Populate(
                    _inUse_thirdPartyImportProxy,
                    _groupingsPage_EngagementGroupingListComboBox.SelectedIndex,
                    _groupingsPage_ExternalGroupingListComboBox.SelectedIndex,
                    _listViewHelper);
                _groupingsPage_engagementGroupingsTree.UltraTree.Nodes.Clear();
                if (_groupingsPage_EngagementGroupingListComboBox.SelectedIndex != -1)
                    _groupingsPage_engagementGroupingsTree.PopulateTree(
                        _trialBalanceEntity,
                        _trialBalanceConnection,
                        _groupingsPage_EngagementGroupingListComboBox);
                GroupingsPageState.SelectedExternalGroupingIndex = _groupingsPage_ExternalGroupingListComboBox.SelectedIndex;
                GroupingsPageState.HasUnsavedChanges = false;
            }
        }

        private void GroupingsPage_EngagementGroupingListComboBox_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (GroupingsPageState.DiscardNextSelectedIndexChangedEvent)
                GroupingsPageState.DiscardNextSelectedIndexChangedEvent = false;
            else
            {
                using var _ = new ScopeWaitCursor(this);
                HandleEngagementGroupingListComboBoxSelectedIndexChanged_GroupingsPage();
            }
        }

        private void HandleEngagementGroupingListComboBoxSelectedIndexChanged_GroupingsPage()
        {
            // Same guard as the external handler: nothing happens until both combos have a
            // selection.
            if (_groupingsPage_EngagementGroupingListComboBox.SelectedIndex < 0
                || _groupingsPage_ExternalGroupingListComboBox.SelectedIndex < 0)
                return;
            // Without unsaved changes, the page is rebuilt straight away.
            if (GroupingsPageState.HasUnsavedChanges)
            {
                // Choosing a list with the same name as the accepted one keeps the current
                // mappings and does nothing.
                if (GroupingsPageState.MapToEngagementGroupingListName != _groupingsPage_EngagementGroupingListComboBox.Text)
                {
                    // warn user about unsaved changes
                    if (!UserConfirmation.ConfirmYes(MessageId.DiscardingUnsavedChanges))
                    {
                        // discard user selection
                        if (GroupingsPageState.MapToEngagementGroupingListName == string.Empty)
                        {
                            // When no list name has been recorded yet, the current selection is
                            // adopted as the one to restore, so the refusal leaves it in place.
                            GroupingsPageState.SelectedEngagementGroupingListIndex = _groupingsPage_EngagementGroupingListComboBox.SelectedIndex;
                            GroupingsPageState.MapToEngagementGroupingListName = _groupingsPage_EngagementGroupingListComboBox.Text;
                        }
                        // Both the text and the index are put back; the swallow flag covers the
                        // event from the index assignment.
                        GroupingsPageState.DiscardNextSelectedIndexChangedEvent = true;
                        _groupingsPage_EngagementGroupingListComboBox.Text = GroupingsPageState.MapToEngagementGroupingListName;
                        _groupingsPage_EngagementGroupingListComboBox.SelectedIndex = GroupingsPageState.SelectedEngagementGroupingListIndex;
                    }
                    else
                    {
                        // The user accepted losing the changes, so every mapping is cleared.
                        HandleEngagementGroupingListComboBoxSelectedIndexChanged_GroupingsPage(true);
                    }
                }
            }
            else
            {
                // Passes the inverse of the swallow flag, so a swallowed change would keep the
                // mappings instead of clearing them.
                HandleEngagementGroupingListComboBoxSelectedIndexChanged_GroupingsPage(!GroupingsPageState.DiscardNextSelectedIndexChangedEvent);
            }
        }
        
        /// <summary>
        /// When unmapEverything is true, the tree is rebuilt for the selected list and both views
        /// are reset to unmapped. In either case the accepted list name and index are recorded, and
        /// the name comparison in the handler above uses them.
        /// </summary>
        private void HandleEngagementGroupingListComboBoxSelectedIndexChanged_GroupingsPage(bool unmapEverything)
        {
            //
            // populate tree
            //
            if (unmapEverything)
            {
                _groupingsPage_engagementGroupingsTree.UltraTree.Nodes.Clear();
                if (_groupingsPage_EngagementGroupingListComboBox.SelectedIndex != -1)
                    _groupingsPage_engagementGroupingsTree.PopulateTree(
                        _trialBalanceEntity,
                        _trialBalanceConnection,
                        _groupingsPage_EngagementGroupingListComboBox);
                _groupingsPage_externalGroupingsListView.ResetToUnmapped();
                _groupingsPage_engagementGroupingsTree.ResetToUnmapped();
            }
            // Next is enabled because an engagement list has been accepted.
            _bottomPane_NextButton.Enabled = true;

            //
            // refresh the display
            //
            _groupingsPage_externalGroupingsListView.ListView.Refresh();

            //
            // update state
            //
            GroupingsPageState.HasUnsavedChanges = false;
            GroupingsPageState.MapToEngagementGroupingListName = _groupingsPage_EngagementGroupingListComboBox.Text;
            GroupingsPageState.SelectedEngagementGroupingListIndex = _groupingsPage_EngagementGroupingListComboBox.SelectedIndex;
        }
        
        private void GroupingsPage_ConvertAllRadioButton_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // CheckedChanged fires for the button losing the check as well as the one gaining it;
            // only the gaining button acts, and only after construction.
            bool isChecked = ((RadioButton)eventSender).Checked;
            if (isChecked)
            {
                // Don't execute event handler if this is the control that is
                // constructing
                if (_componentsInitialized) {
                    using var _ = new ScopeWaitCursor(this);
                    HandleConvertAllRadioButtonCheckedChanged_GroupingsPage();
                }
            }
        }

        /// <summary>
        /// The mapping controls are disabled before the prompt. On refusal, rechecking the previous
        /// button raises its CheckedChanged, and the mapping handlers enable these controls again.
        /// </summary>
        private void HandleConvertAllRadioButtonCheckedChanged_GroupingsPage()
        {
            //
            // Disable right portion of screen 
            // Clear list view controls
            // Prompt user if unsaved changes but processing option
            // is being selected
            //
            _groupingsPage_ExternalGroupingListComboBox.Enabled = false;
            _groupingsPage_EngagementGroupingListComboBox.Enabled = false;
            _groupingsPage_LoadMapFileButton.Enabled = false;
            _groupingsPage_SaveMapFileButton.Enabled = false;
            _groupingsPage_ExternalGroupingsListViewControl.Enabled = false;
            _groupingsPage_EngagementGroupingsUltraTree.Enabled = false;
            _groupingsPage_RightButton.Enabled = false;
            _groupingsPage_LeftButton.Enabled = false;
            _groupingsPage_ExpandButton.Enabled = false;
            _groupingsPage_CollapseButton.Enabled = false;
            // The prompt is shown only if a mapping pair was selected, that is, the user was in
            // one of the mapping modes.
            if (_groupingsPage_EngagementGroupingListComboBox.SelectedIndex >= 0
                || _groupingsPage_ExternalGroupingListComboBox.SelectedIndex >= 0)
            {
                if (GroupingsPageState.HasUnsavedChanges
                    && !UserConfirmation.ConfirmYes(MessageId.DiscardingUnsavedChanges))
                {
                    // Reverts the radio choice; GroupingsPageState.SelectedRadioButton is left
                    // unchanged, so it still names the mapping mode.
                    GroupingsPageState.SelectedRadioButton.Checked = true;
                    return;
                }
            }
            GroupingsPageState.HasUnsavedChanges = false;
            // Setting -1 raises SelectedIndexChanged, but both handlers return early on a negative
            // index, so no rebuild or prompt happens.
            _groupingsPage_EngagementGroupingListComboBox.SelectedIndex = -1;
            _groupingsPage_ExternalGroupingListComboBox.SelectedIndex = -1;
            _groupingsPage_externalGroupingsListView.ListView.Items.Clear();
            _groupingsPage_engagementGroupingsTree.UltraTree.Nodes.Clear();
            // Convert all needs no mapping, so moving on is allowed at once.
            _bottomPane_NextButton.Enabled = true;
            //
            // update state
            //
            GroupingsPageState.SelectedRadioButton = _groupingsPage_ConvertAllRadioButton;
        }
        
        /// <summary>
        /// Same guard pattern as the convert-all handler: act only on the newly checked button
        /// after construction.
        /// </summary>
        private void GroupingsPage_ConvertAllAndMapRadioButton_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool isChecked = ((RadioButton)eventSender).Checked;
            if (isChecked)
            {
                // Don't execute event handler if this is the control that is constructing
                if (_componentsInitialized) {
                    using var _ = new ScopeWaitCursor(this);
                    HandleConvertAllAndMapRadioButtonCheckedChanged_GroupingsPage();
                }
            }
        }

        /// <summary>
        /// Enables the mapping controls, then makes sure a mapping pair is selected and shown.
        /// </summary>
        private void HandleConvertAllAndMapRadioButtonCheckedChanged_GroupingsPage()
        {
            //
            // Enable the mapping portion of screen
            //
            _groupingsPage_ExternalGroupingListComboBox.Enabled = true;
            _groupingsPage_EngagementGroupingListComboBox.Enabled = true;
            _groupingsPage_LoadMapFileButton.Enabled = true;
            _groupingsPage_SaveMapFileButton.Enabled = true;
            _groupingsPage_ExternalGroupingsListViewControl.Enabled = true;
            _groupingsPage_EngagementGroupingsUltraTree.Enabled = true;
            _groupingsPage_RightButton.Enabled = true;
            _groupingsPage_LeftButton.Enabled = true;
            _groupingsPage_ExpandButton.Enabled = true;
            _groupingsPage_CollapseButton.Enabled = true;

            //
            // Select the first item in the combo boxes if needed and
            // prompt user for unsaved changes if mapping option is being selected
            //
            if (_groupingsPage_EngagementGroupingListComboBox.Items.Count > 0
                && _groupingsPage_ExternalGroupingListComboBox.Items.Count > 0)
            {
                if (_groupingsPage_EngagementGroupingListComboBox.SelectedIndex == -1
                    && _groupingsPage_ExternalGroupingListComboBox.SelectedIndex == -1)
                {
                    // The engagement index is set first: its handler returns early because the
                    // external combo is still -1. Setting the external index then runs the
                    // external handler, which fills the list view and the tree.
                    _groupingsPage_EngagementGroupingListComboBox.SelectedIndex = 0;
                    _groupingsPage_ExternalGroupingListComboBox.SelectedIndex = 0;
                }
                else if (GroupingsPageState.HasUnsavedChanges
                         && GroupingsPageState.SelectedRadioButton == _groupingsPage_MapToOneRadioButton)
                {
                    // The prompt applies only when switching from map-to-one with unsaved work;
                    // coming from convert all, both combos are at -1 and are handled above.
                    if (!UserConfirmation.ConfirmYes(MessageId.DiscardingUnsavedChanges))
                    {
                        // Rechecking the previous button runs its handler, which re-enables the
                        // controls and records it as selected again.
                        GroupingsPageState.SelectedRadioButton.Checked = true;
                        return;
                    }
                    else
                    {
                        // The flag is cleared first so the index changes below cannot prompt a
                        // second time.
                        GroupingsPageState.HasUnsavedChanges = false;
                        // Going through -1 forces a real index change, because setting 0 when
                        // already at 0 raises no event. The -1 events return early at the guards,
                        // and the final external change to 0 rebuilds the list and tree with no
                        // mappings.
                        _groupingsPage_EngagementGroupingListComboBox.SelectedIndex = -1;
                        _groupingsPage_ExternalGroupingListComboBox.SelectedIndex = -1;
                        _groupingsPage_EngagementGroupingListComboBox.SelectedIndex = 0;
                        _groupingsPage_ExternalGroupingListComboBox.SelectedIndex = 0;
                    }
                }
            }
            // The accepted list name and index are recorded for the comparison made when the
            // engagement combo changes later.
            GroupingsPageState.MapToEngagementGroupingListName = _groupingsPage_EngagementGroupingListComboBox.Text;
            GroupingsPageState.SelectedEngagementGroupingListIndex = _groupingsPage_EngagementGroupingListComboBox.SelectedIndex;
            //
            // Change the background color for the relevant controls
            // if needed
            //
            if (_groupingsPage_EngagementGroupingsUltraTree.BackColor.Equals(SystemColors.InactiveCaptionText))
            {
                // InactiveCaptionText marks the greyed look. Only when the tree still has it are
                // all four mapping controls set back to white.
                _groupingsPage_EngagementGroupingsUltraTree.BackColor = Color.White;
                _groupingsPage_ExternalGroupingsListViewControl.BackColor = Color.White;
                _groupingsPage_EngagementGroupingListComboBox.BackColor = Color.White;
                _groupingsPage_ExternalGroupingListComboBox.BackColor = Color.White;
            }
            //
            // Update state
            //
            GroupingsPageState.SelectedRadioButton = _groupingsPage_ConvertAllAndMapRadioButton;
        }

        /// <summary>
        /// Same guard pattern: act only on the newly checked button once components are
        /// initialised.
        /// </summary>
        private void GroupingsPage_MapToOneRadioButton_CheckChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool isChecked = ((RadioButton)eventSender).Checked;
            if (isChecked)
            {
                // Don't execute event handler if this is the control that is constructing
                if (_componentsInitialized) {
                    using var _ = new ScopeWaitCursor(this);
                    HandleMapToOneRadioButtonCheckChanged_GroupingsPage();
                }
            }
        }
        
        /// <summary>
        /// Mirrors the convert-all-and-map handler; here the discard prompt applies only when
        /// switching from that mode with unsaved work.
        /// </summary>
        private void HandleMapToOneRadioButtonCheckChanged_GroupingsPage()
        {
            //
            // enable right portion of screen
            //
            _groupingsPage_ExternalGroupingListComboBox.Enabled = true;
            _groupingsPage_EngagementGroupingListComboBox.Enabled = true;
            _groupingsPage_LoadMapFileButton.Enabled = true;
            _groupingsPage_SaveMapFileButton.Enabled = true;
            _groupingsPage_ExternalGroupingsListViewControl.Enabled = true;
            _groupingsPage_EngagementGroupingsUltraTree.Enabled = true;
            _groupingsPage_RightButton.Enabled = true;
            _groupingsPage_LeftButton.Enabled = true;
            _groupingsPage_ExpandButton.Enabled = true;
            _groupingsPage_CollapseButton.Enabled = true;

            if (_groupingsPage_EngagementGroupingListComboBox.Items.Count > 0
                && _groupingsPage_ExternalGroupingListComboBox.Items.Count > 0)
            {
                if (_groupingsPage_EngagementGroupingListComboBox.SelectedIndex == -1
                    && _groupingsPage_ExternalGroupingListComboBox.SelectedIndex == -1)
                {
                    // User has come from convert all scenario so we select the items
                    // in the combo boxes
                    _groupingsPage_EngagementGroupingListComboBox.SelectedIndex = 0;
                    // As above, the external assignment is the one that fills the views, because
                    // the engagement handler returns while the external index is -1.
                    _groupingsPage_ExternalGroupingListComboBox.SelectedIndex = 0;
                }
                else
                {
                    if (GroupingsPageState.HasUnsavedChanges
                        && GroupingsPageState.SelectedRadioButton == _groupingsPage_ConvertAllAndMapRadioButton)
                    {
                        // On refusal, the previous mode button is rechecked and its handler
                        // restores its own state.
                        if (!UserConfirmation.ConfirmYes(MessageId.DiscardingUnsavedChanges))
                        {
                            GroupingsPageState.SelectedRadioButton.Checked = true;
                            return;
                        }
                        else
                        {
                            // Clears the flag, then goes through -1 so that setting 0 is a real
                            // change and the external handler rebuilds the views with no mappings.
                            GroupingsPageState.HasUnsavedChanges = false;
                            _groupingsPage_EngagementGroupingListComboBox.SelectedIndex = -1;
                            _groupingsPage_ExternalGroupingListComboBox.SelectedIndex = -1;
                            _groupingsPage_EngagementGroupingListComboBox.SelectedIndex = 0;
                            _groupingsPage_ExternalGroupingListComboBox.SelectedIndex = 0;
                        }
                    }
                }
            }
            // Recorded here as well, so the engagement combo's same-name check compares against
            // the list now shown.
            GroupingsPageState.MapToEngagementGroupingListName = _groupingsPage_EngagementGroupingListComboBox.Text;
            GroupingsPageState.SelectedEngagementGroupingListIndex = _groupingsPage_EngagementGroupingListComboBox.SelectedIndex;
            //
            // Change the background color for the relevant controls
            // if needed
            //
            if (_groupingsPage_EngagementGroupingsUltraTree.BackColor.Equals(SystemColors.InactiveCaptionText))
            {
                // Restores the white background only if the controls still have the greyed colour.
                _groupingsPage_EngagementGroupingsUltraTree.BackColor = Color.White;
                _groupingsPage_ExternalGroupingsListViewControl.BackColor = Color.White;
                _groupingsPage_EngagementGroupingListComboBox.BackColor = Color.White;
                _groupingsPage_ExternalGroupingListComboBox.BackColor = Color.White;
            }
            // Recorded last, so an early return on refusal leaves the previous mode as the one to
            // restore.
            GroupingsPageState.SelectedRadioButton = _groupingsPage_MapToOneRadioButton;
        }
    }
}
