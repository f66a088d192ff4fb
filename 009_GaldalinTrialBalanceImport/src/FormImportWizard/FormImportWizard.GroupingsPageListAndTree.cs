/*
 * Runs the import wizard's groupings page, where grouping lists from the third-party import proxy
 * are assigned to the engagement's grouping tree. On first entry, when none of the three option
 * buttons is checked, it clears the unsaved flag, fills both combo boxes and selects the
 * convert-all option. Saving writes the list view's mappings to the default import mapping path
 * and copies that file to the user's chosen file, and loading copies the chosen file back over the
 * default path before applying it to the list and tree. The list sorts by the clicked column, and
 * items dragged from it onto the tree, or moved with the left button, change the assignments that
 * GroupingsPageState.HasUnsavedChanges tracks.
 */
using Infragistics.Win.UltraWinTree;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Excel;
using Galdalin.TrialBalance.BL.Misc;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Data.Const;
using Galdalin.TrialBalance.Import.Alerts;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Data;
using Galdalin.TrialBalance.Import.Common.FormImportWizard;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.Groupings.DragAndDrop;
using Galdalin.TrialBalance.Import.Mapping;
using Galdalin.TrialBalance.Import.Preview;
using Galdalin.TrialBalance.Import.SourceSelection;
using Galdalin.TrialBalance.Import.ThirdParty;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.TrialBalance.Import.Properties;
namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    partial class FormImportWizard
    {
        #region Page Group: GroupingsPage

        private void LoadPage_GroupingsPage()
        {
            using (var wc = new ScopeWaitCursor(this))
            {
                // This block runs only while no option is checked, and it checks convert-all at
                // its end, so coming back to the page keeps the user's option, combo contents and
                // unsaved flag.
                if (!(_groupingsPage_ConvertAllRadioButton.Checked || _groupingsPage_ConvertAllAndMapRadioButton.Checked || _groupingsPage_MapToOneRadioButton.Checked))
                {
                    GroupingsPageState.HasUnsavedChanges = false;

                    GroupingsPageState.ExternalGroupingListNames = GetExternalGroupingLists_GroupingsPage();
                    EngagementGroupingListComboBoxHelper.PopulateEngagementGroupingListComboBox(_groupingsPage_EngagementGroupingListComboBox, _trialBalanceEntity);
                    ExternalGroupingListComboBoxHelper.PopulateExternalGroupingListComboBox(_groupingsPage_ExternalGroupingListComboBox, GroupingsPageState.ExternalGroupingListNames);
                    _groupingsPage_ConvertAllRadioButton.Checked = true;
                    _groupingsPage_ConvertAllRadioButton.Select();
                }

                // The Next button caption and the locale text are reapplied on every visit, not
                // only on the first.
                _bottomPane_NextButton.Text = Localizer.GetFormText(FormId, 3435);

                LoadLocale_GroupingsPage();
            }
        }

        private void ClearRadioButtons_GroupingsPage()
        {
            _groupingsPage_ConvertAllRadioButton.Checked = false;
            _groupingsPage_ConvertAllAndMapRadioButton.Checked = false;
            _groupingsPage_MapToOneRadioButton.Checked = false;
        }

        private List<string> GetExternalGroupingLists_GroupingsPage()
        {
            return _inUse_thirdPartyImportProxy.GetGroupingLists();
        }

        private void GroupingsPage_SaveMapFileButton_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {

                // A null or empty path from the prompt means nothing is written and the unsaved
                // flag stays as it was.
                string mdbFilePath = GroupingInfoMappingMdbFile.PromptToSave(_groupingsPage_ExternalGroupingListComboBox.Text);

                if (!string.IsNullOrEmpty(mdbFilePath))
                {
                    using (var wc = new ScopeWaitCursor(this))
                    {
                        // The mappings are written to the default mapping path first and then
                        // copied, so the default file also holds what was saved.
                        GroupingInfoMappingMdbFile.SaveMappingItemsToFile(Paths.DefaultImportMappingFilePath, _groupingsPage_externalGroupingsListView.GetMappings(_listViewHelper));
                        FileUtils.CopyFileSafely(Paths.DefaultImportMappingFilePath, mdbFilePath);
                    }
                    // This is reached only after both the write and the copy succeed, because an
                    // exception jumps to the catch and leaves the flag set.
                    GroupingsPageState.HasUnsavedChanges = false;
                }
            }
            catch (Exception exc)
            {
                UserConfirmation.AcknowledgeException(exc);
            }
        }

        private void GroupingsPage_LoadMapFileButton_Click(object eventSender, EventArgs eventArgs)
        {

            // A cancelled prompt gives a null or empty path, and nothing changes; failures while
            // applying the file are caught inside LoadMappingsFromCustomMapFile_GroupingsPage.
            string mdbFilePath = GroupingInfoMappingMdbFile.PromptToLoad();

            if (!string.IsNullOrEmpty(mdbFilePath))
            {
                using (var wc = new ScopeWaitCursor(this))
                {
                    LoadMappingsFromCustomMapFile_GroupingsPage(mdbFilePath);

                    // SelectedIndex is -1 when no engagement grouping list is chosen, which
                    // disables save, load and Next and drops them from the tab order.
                    bool isIndexValid = _groupingsPage_EngagementGroupingListComboBox.SelectedIndex >= 0;


                    _groupingsPage_SaveMapFileButton.Enabled = isIndexValid;
                    _groupingsPage_SaveMapFileButton.TabStop = isIndexValid;

                    _groupingsPage_LoadMapFileButton.Enabled = isIndexValid;
                    _groupingsPage_LoadMapFileButton.TabStop = isIndexValid;

                    _bottomPane_NextButton.Enabled = isIndexValid;

                    // The option button's change handler is called directly so that the page
                    // refreshes as if that option had just been changed.
                    GroupingsPage_MapToOneRadioButton_CheckChanged(_groupingsPage_MapToOneRadioButton, new EventArgs());
                }
            }
        }

        private void LoadMappingsFromCustomMapFile_GroupingsPage(string mdbFilePath)
        {
            try
            {
                // ApplyMappingFile is given only the two controls, so the chosen file has to be
                // copied over the default mapping path before it runs.
                FileUtils.CopyFileSafely(mdbFilePath, Paths.DefaultImportMappingFilePath);

                GroupingsPageAssigner.ApplyMappingFile(_groupingsPage_externalGroupingsListView, _groupingsPage_engagementGroupingsTree);
                
                GroupingsPageState.HasUnsavedChanges = false;
            }
            catch (Exception exc)
            {
                // On any failure the exception is traced, the user sees the missing-mapping-file
                // message, and the unsaved flag is left untouched.
                GaldalinTrace.WriteException(exc);
                UserConfirmation.AcknowledgeCritical(MessageId.TrialBalanceImport_MissingMappingFile);
            }
        }

        #region ExternalGroupingListView

        /// <summary>
        /// Sorts the external grouping list view.
        /// </summary>
        private void GroupingsPage_ExternalGroupingsListView_ColumnClick(object eventSender, ColumnClickEventArgs eventArgs)
        {
            try
            {
                using (var wc = new ScopeWaitCursor(this))
                {
                    HandleExternalGroupingsListViewColumnClick_GroupingsPage(eventArgs, _groupingsPage_externalGroupingsListView.ListView);
                }
            }
            catch (Exception exc)
            {
                UserConfirmation.AcknowledgeException(exc);
            }
        }

        /// <summary>
        /// Only the width part of the factor is used, and each width is rounded; for example, a
        /// width of 90 with a factor of 1.5 becomes 135.
        /// </summary>
        private void ScaleListViewColumns(ListView listview, SizeF factor)
        {
            foreach (ColumnHeader column in listview.Columns)
            {
                column.Width = (int)(Math.Round(((column.Width) * factor.Width)));
            }
        }

        private void HandleExternalGroupingsListViewColumnClick_GroupingsPage(ColumnClickEventArgs eventArgs, ListView externalGroupingsListViewControl)
        {
            var externalGroupingsListViewColumnHeader = externalGroupingsListViewControl.Columns[eventArgs.Column];

            _listViewHelper.SetSortKey(externalGroupingsListViewControl, externalGroupingsListViewColumnHeader.Index);

            // Each column's Tag holds its Index + 1 once it has been clicked. For column 2 with
            // Tag 0, 3 - 0 > 0, so the sort is ascending and Tag becomes 3, and the next click
            // gives 3 - 3 = 0, which toggles to descending. Tags are never reset, so returning to
            // a column toggles its direction instead of starting at ascending again.
            if (externalGroupingsListViewColumnHeader.Index + 1 - GaldalinConvert.ToInt32(externalGroupingsListViewColumnHeader.Tag) > 0)
            {
                externalGroupingsListViewColumnHeader.Tag = externalGroupingsListViewColumnHeader.Index + 1;
                _listViewHelper.SetSortOrder(externalGroupingsListViewControl, SortOrder.Ascending);
            }
            else
            {
                _listViewHelper.SetSortOrder(externalGroupingsListViewControl, _listViewHelper.GetSortOrder(externalGroupingsListViewControl) == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
            }
        }

        private void GroupingsPage_ExternalGroupingsListView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        private void GroupingsPage_ExternalGroupingsListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The item is wrapped under this literal format name, so any consumer that reads the
            // drag data must ask for the same string.
            DoDragDrop(new DataObject("System.Windows.Forms.ListViewItem()", e.Item), DragDropEffects.All);
        }

        #endregion ExternalGroupingListView

        #region EngagementGroupingsTreeView

        /// <summary>
        /// Sets the Folder bitmap when the node is collapsed.
        /// </summary>
        private void GroupingsPage_EngagementGroupingTreeAfterCollapse(object eventSender, NodeEventArgs eventArgs)
        {
            UltraTreeNode node = eventArgs.TreeNode;

            // Only nodes that have children get the folder image, so leaf nodes keep their own
            // image; the expand handler below follows the same rule.
            if (!(node is null) && node.Nodes.Count > 0)
            {
                node.Override.NodeAppearance.Image = Resources.bmpFolder_bmp;
            }
        }

        /// <summary>
        /// Sets the Open Folder bitmap when the node is expanded.
        /// </summary>
        private void GroupingsPage_EngagementGroupingTreeAfterExpand(object sender, NodeEventArgs e)
        {
            UltraTreeNode node = e.TreeNode;

            if (!(node is null) && node.Nodes.Count > 0)
            {
                node.Override.NodeAppearance.Image = Resources.bmpFolderOpen_bmp;
            }
        }

        private void GroupingsPage_EngagementGroupingTreeDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        private void GroupingsPage_LeftButton_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                using (var wc = new ScopeWaitCursor(this))
                {
                    // Using |= means a move that reports no change never clears a flag that
                    // earlier edits set.
                    GroupingsPageState.HasUnsavedChanges |= GroupingsPageAssigner.MoveLeft(_groupingsPage_externalGroupingsListView, _groupingsPage_engagementGroupingsTree);
                }
            }
            catch (Exception exc)
            {
                UserConfirmation.AcknowledgeException(exc);
            }
        }

        private void GroupingsPage_CollapseButton_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                using (var wc = new ScopeWaitCursor(this))
                {
                    _groupingsPage_engagementGroupingsTree.CollapseTree();
                }
            }
            catch (Exception exc)
            {
                UserConfirmation.AcknowledgeException(exc);
            }
        }

        private void GroupingsPage_ExpandButton_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                using (var wc = new ScopeWaitCursor(this))
                {
                    _groupingsPage_engagementGroupingsTree.ExpandTree();
                }
            }
            catch (Exception exc)
            {
                UserConfirmation.AcknowledgeException(exc);
            }
        }

        private void GroupingsPage_EngagementGroupingTreeDragOver(object sender, DragEventArgs e)
        {
            // The drag event gives screen coordinates, which are converted to tree client
            // coordinates before finding the node under the pointer.
            var mousePoint = _groupingsPage_engagementGroupingsTree.UltraTree.PointToClient(new Point(e.X, e.Y));
            var node = _groupingsPage_engagementGroupingsTree.UltraTree.GetNodeFromPoint(mousePoint);

            // Clearing the selection and turning off HideSelection leaves only the hovered node
            // highlighted even without focus, so it marks the drop target; over empty space
            // nothing stays selected.
            _groupingsPage_engagementGroupingsTree.UltraTree.SelectedNodes.Clear();
            _groupingsPage_engagementGroupingsTree.UltraTree.HideSelection = false;

            if (!(node is null))
            {
                node.Selected = true;
            }

            // Move is offered whether or not a node lies under the pointer.
            e.Effect = DragDropEffects.Move;
        }

        private void GroupingsPage_EngagementGroupingTreeDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // The drop ignores the dragged data and calls MoveRight, which works from the
                // current control state; unlike the left button, no wait cursor is shown and
                // HasUnsavedChanges is not updated here.
                MoveRight();
            }
            catch (Exception exc)
            {
                UserConfirmation.AcknowledgeException(exc);
            }
        }

        #endregion EngagementGroupingsTreeView

        #endregion Page Group: GroupingsPage
    }
}
