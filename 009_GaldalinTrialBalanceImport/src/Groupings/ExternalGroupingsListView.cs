/*
 * Wraps a ListView of external groupings and tracks which of them are mapped to engagement
 * groupings. Populate has the import proxy build the mapping for the chosen pair of lists and adds
 * one row per grouping, each named by its formatted group/subgroup tag.
 * ConfigureExternalGroupingsListView defines the three columns those rows fill. A row's Tag holds
 * the engagement tag it maps to, and null or empty means unmapped. The row's text colour follows
 * that state. GetMappings reads the Tags back, while the reset and set-to-mapped methods move rows
 * between the two states.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using UpgradeHelpers.VB6.Gui;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Import.ThirdParty;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class ExternalGroupingsListView
    {
        #region member variables

        /// <summary>
        /// Both colours are assigned in the static constructor from system colours.
        /// </summary>
        private static readonly Color UnmappedItemColor;
        private static readonly Color MappedItemColor;
        private ListView _listView;

        #endregion

        #region Construction

        internal ExternalGroupingsListView(ListView listView)
        {
            ListView = listView;
        }

        #endregion

        #region Properties

        internal ListView ListView
        {
            get { return _listView; }
            private set { _listView = value; }
        }

        #endregion

        #region Methods

        internal void Populate(IThirdPartyImportProxy thirdPartyImportProxy, int engagementGroupingListComboBoxIndex, int externalGroupingListComboBoxIndex, ListViewHelper listViewHelper)
        {
            // Sorting is turned off while the rows are rebuilt, then turned back on, ascending,
            // once all rows are in.
            listViewHelper.SetSorted(ListView, false);
            ListView.Items.Clear();

            // This is called before the groupings are read, so the rows come from the list pair
            // picked by the two combo indexes.
            thirdPartyImportProxy.BuildMappingForGroupingList(engagementGroupingListComboBoxIndex, externalGroupingListComboBoxIndex);
            foreach (ExternalGroupingModel grouping in thirdPartyImportProxy.GetGroupingsForActiveGroupingLists())
            {
                // The cell order here (group, subgroup, description) is what GetSubgroupSubItem
                // and GetDescriptionSubItem rely on when they index 1 and 2.
                var item = ListView.Items.Add(new ListViewItem(new[] {grouping.GroupIndex, grouping.SubgroupIndex, grouping.Description}));

                // Description is not part of the GroupingTag because it doesn't always exactly match the description of the engagement grouping
                item.Name = GroupingTag.FormatExternalGroupingTag(GroupingIdentity.Create(grouping.GroupIndex, grouping.SubgroupIndex));
            }

            ListView.View = View.Details;
            listViewHelper.SetSorted(ListView, true);
            listViewHelper.SetSortOrder(ListView, SortOrder.Ascending);
            // The first row is selected only when the list has rows, which avoids an out-of-range
            // index.
            if(ListView.Items.Count > 0)
            {
                ListView.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Colours all three cells of a row, because each sub-item has its own ForeColor.
        /// </summary>
        private void SetExternalGroupingsListViewItemColor(ListViewItem item, Color color)
        {
            item.ForeColor = color;
            GetSubgroupSubItem(item).ForeColor = color;
            GetDescriptionSubItem(item).ForeColor = color;
        }

        internal static ListViewItem.ListViewSubItem GetSubgroupSubItem(ListViewItem itemGrouping)
        {
            // Sub-item 0 is the group text, which callers read through item.Text.
            return itemGrouping.SubItems[1];
        }

        internal static ListViewItem.ListViewSubItem GetDescriptionSubItem(ListViewItem itemGrouping)
        {
            return itemGrouping.SubItems[2];
        }

        internal void ConfigureExternalGroupingsListView()
        {
            ListView.Columns.Clear();
            ListView.Columns.Add("Group", 50, HorizontalAlignment.Left);
            ListView.Columns.Add("Sub-Group", 70, HorizontalAlignment.Left);
            ListView.Columns.Add("Description", 180, HorizontalAlignment.Left);
        }

        internal List<ListViewItem> GetUnmappedSelectedExternalGroupings()
        {
            // A row counts only if it is both selected and unmapped; selected rows that are
            // already mapped are left out.
            return ListView.Items.Cast<ListViewItem>().Where(item => item.Selected).Where(IsItemUnmapped).ToList();
        }

        internal List<MappingItemModel> GetMappings(ListViewHelper listViewHelper)
        {
            // The sort key is set to the group column, ascending, before the rows are read.
            listViewHelper.SetSortKey(ListView, 0);
            listViewHelper.SetSortOrder(ListView, SortOrder.Ascending);

            // Only rows whose Tag is a non-empty engagement tag become mappings. The external tag
            // is rebuilt from the group and subgroup cells in the same way Populate builds each
            // row's Name.
            return ListView.Items.Cast<ListViewItem>().Where(item => item.Tag != null && !string.IsNullOrEmpty(item.Tag.ToString()))
                .Select(item => new MappingItemModel
                {
                    EngagementTag = item.Tag.ToString(),
                    ExternalTag = GroupingTag.FormatExternalGroupingTag(GroupingIdentity.Create(item.Text.ToString(), GetSubgroupSubItem(item).Text.ToString()))
                })
                .ToList();
        }

        internal void ResetToUnmapped()
        {
            ResetToUnmapped(ListView.Items.Cast<ListViewItem>());
        }

        internal void ResetToUnmapped(IEnumerable<string> unmappedKeys)
        {
            // Each key is matched against row Names. A key with no single match yields null, and
            // the private overload drops it.
            ResetToUnmapped(unmappedKeys.Select(GetListViewItem));
        }

        private void ResetToUnmapped(IEnumerable<ListViewItem> items)
        {
            // The sequence is materialised once, so the key lookups run a single time and the Any
            // check sees the same rows.
            var itemslist = items.Where(item => item != null).ToList();
            foreach (ListViewItem item in itemslist)
            {
                SetExternalGroupingsListViewItemColor(item, UnmappedItemColor);
                // An empty string is what IsItemUnmapped treats as unmapped.
                item.Tag = string.Empty;
            }
            // The view is refreshed only when at least one row changed.
            if (itemslist.Any())
            {
                ListView.Refresh();
            }
        }

        private ListViewItem GetListViewItem(string key)
        {
            try
            {
                // Single throws when no row or several rows share the key, and the catch turns
                // both cases into null.
                return ListView.Items.Cast<ListViewItem>().Single(i => i.Name == key);

            }
            catch
            {  
            }

            return null;
        }

        internal static bool IsItemUnmapped(ListViewItem item)
        {
            return item.Tag == null || item.Tag.ToString() == string.Empty;
        }

        internal void SetToMapped(ListViewItem item, string engagementGroupingTag)
        {
            // The Tag holds the engagement tag that GetMappings later reads back.
            item.Tag = engagementGroupingTag;
            SetExternalGroupingsListViewItemColor(item, MappedItemColor);
        }

        internal IGroupingInfo GetExternalGroupingInfo(ListViewItem item)
        {
            return GroupingInfo.Create(GroupingIdentity.Create(item.Text, GetSubgroupSubItem(item).Text), GetDescriptionSubItem(item).Text);
        }

        internal List<IGroupingInfo> SetUnmappedSelectedToMapped(string mappedKey)
        {
            // The list is taken before any row changes, because mapping and deselecting would
            // alter what the query returns.
            var unmappedSelectedExternalGroupings = GetUnmappedSelectedExternalGroupings();
            var selectedExternalGroupings = new List<IGroupingInfo>();

            foreach (var item in unmappedSelectedExternalGroupings)
            {
                var mappedExternalGrouping = GetExternalGroupingInfo(item);
                selectedExternalGroupings.Add(mappedExternalGrouping);

                this.SetToMapped(item, mappedKey);
                // Deselecting keeps the row out of the next selection-based query.
                item.Selected = false;
            }

            // The view is refreshed even when no row was mapped.
            ListView.Refresh();

            return selectedExternalGroupings;
        }
        #endregion

        static ExternalGroupingsListView()
        {
            // Unmapped rows use normal window text and mapped rows use greyed text.
            UnmappedItemColor = SystemColors.WindowText;
            MappedItemColor = SystemColors.GrayText;
        }
    }
}
