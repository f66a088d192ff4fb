/*
 * Builds the column-picker context menu for an accounts grid by appending items to the supplied
 * menu. Entries are added in this order: an optional fund index item, a grouping-lists submenu, a
 * Current submenu of current-period balance columns, one Comparative submenu per qualifying
 * balance column, and a final None item. Submenu headers get the submenu click handler, while leaf
 * items get the item click handler and a string tag that identifies the column. A leaf is disabled
 * when its caption already appears in the assigned captions, so a column cannot be picked twice.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Import.Enums;

namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    [Log(AttributeExclude = true)]
    internal class AccountsGridColumnMenuBuilder
    {
        private const string GroupingListsMenuText = "Grouping Lists";
        private const string CurrentMenuText = "Current";
        private const string ComparativeMenuText = "Comparative";

        private readonly string[] _assignedColumnCaptions;
        private readonly ContextMenu _columnMenu;
        private readonly EventHandler _menuItemClickHandler;
        private readonly EventHandler _subMenuClickHandler;
        private readonly bool _supportsFundColumn;
        private readonly bool _supportsGroupColumns;
        private readonly ITrialBalanceEntity _trialBalanceEntity;

        internal AccountsGridColumnMenuBuilder(
            ITrialBalanceEntity trialBalanceEntity, string[] assignedColumnCaptions, bool supportsFundColumn, bool supportsGroupColumns,
            EventHandler subMenuClickHandler, EventHandler menuItemClickHandler, ContextMenu columnMenu)
        {
            _trialBalanceEntity = trialBalanceEntity;
            _assignedColumnCaptions = assignedColumnCaptions;
            _supportsFundColumn = supportsFundColumn;
            _supportsGroupColumns = supportsGroupColumns;
            _subMenuClickHandler = subMenuClickHandler;
            _menuItemClickHandler = menuItemClickHandler;
            _columnMenu = columnMenu;
        }

        internal void Build()
        {
            if (_supportsFundColumn)
            {
                // The fund item uses the fixed id -3, which becomes the tag "-3". Its text "Fund
                // Index" is also the caption checked against the assigned captions.
                AddMenuItem(_columnMenu, -3, "Fund Index");
            }

            if (_supportsGroupColumns)
            {
                AddGroupingListSubMenus(_columnMenu);
            }

            // The query is deferred, so each of the two Where calls below runs it again over the
            // entity's columns.
            var balanceColumns = GetCurrentPeriodBalanceColumns();
            var currentMenuItem = _columnMenu.MenuItems.Add(CurrentMenuText, _subMenuClickHandler);
            // The header "Current" lists only the balance types accepted by
            // FilterCurrentPeriodBalanceTypes. The comparative submenus use the looser
            // prior-period filter.
            PopulateSubMenuWithBalanceColumns(currentMenuItem, balanceColumns.Where(c => FilterCurrentPeriodBalanceTypes(c.BalanceType.BalanceTypeIntId)));
            AddComparativeSubMenus(_columnMenu, balanceColumns.Where(c => FilterPriorPeriodBalanceTypes(c.BalanceType.BalanceTypeIntId)));

            // "None" gets tag "0" and is disabled only if an assigned caption is literally "None".
            AddMenuItem(_columnMenu, 0, "None");

        }

        /// <summary>
        /// Keeps ColumnData columns whose PriorPeriodNumber is 0 and orders them by Id, which sets
        /// the order of items in the Current and Comparative menus.
        /// </summary>
        private System.Linq.IOrderedEnumerable<IColumnEntity> GetCurrentPeriodBalanceColumns()
        {
            var balanceColumns = _trialBalanceEntity.Columns
                .Where(c => c.BalanceType.Category == Galdalin.TrialBalance.BL.Enums.BalanceTypeCategory.ColumnData
                    && c.PriorPeriodNumber == 0)
                .OrderBy(c => c.Id);
            return balanceColumns;
        }

        private void AddGroupingListSubMenus(ContextMenu columnMenu)
        {
            var groupingListsMenuItem = columnMenu.MenuItems.Add(GroupingListsMenuText, _subMenuClickHandler);

            // Only grouping lists without a TaxVendor are offered, ordered by Sequence.
            foreach (var groupingList in _trialBalanceEntity.GroupingLists.Where(gl => gl.TaxVendor == null).OrderBy(gl => gl.Sequence))
            {
                var groupingListSubMenu = groupingListsMenuItem.MenuItems.Add(groupingList.Name);

                PopulateGroupingListSubMenu(groupingList, groupingListSubMenu);
            }
        }

        private void PopulateGroupingListSubMenu(IGroupingListEntity groupingList, Menu subMenu)
        {
            AddGroupingListMenuItem(groupingList, subMenu, AccountsGridColumnType.Group, "Group Index");
            AddGroupingListMenuItem(groupingList, subMenu, AccountsGridColumnType.Subgroup, "Subgroup Index");
        }

        private void AddGroupingListMenuItem(IGroupingListEntity groupingList, Menu groupingListSubMenu, AccountsGridColumnType columnType, string menuText)
        {
            // The disabled check uses the caption built from the list name and column type, not
            // the menu text. Every list shares the texts "Group Index" and "Subgroup Index", so
            // matching on those would disable the item in all lists at once.
            var caption = AccountsGridColumnCaption.BuildForGroupingList(groupingList.Name, columnType);
            var tag = AccountsGridColumnTag.BuildForGroupingList(groupingList.Id, columnType);
            AddMenuItem(groupingListSubMenu, tag, menuText, _assignedColumnCaptions.Any(c => c == caption));
        }

        private void AddComparativeSubMenus(ContextMenu columnMenu, System.Collections.Generic.IEnumerable<IColumnEntity> balanceColumns)
        {
            foreach (var balanceColumn in balanceColumns)
            {
                // For example, a column described as "Balance" gives the header "Comparative
                // Balance".
                string caption = FormatComparativeSubMenuCaption(balanceColumn.Description);
                var comparativeMenuItem = columnMenu.MenuItems.Add(caption, _subMenuClickHandler);
                // Each comparative submenu lists the column's own PriorPeriodColumns rather than
                // the current-period set.
                PopulateSubMenuWithBalanceColumns(comparativeMenuItem, balanceColumn.PriorPeriodColumns);
            }
        }

        private static string FormatComparativeSubMenuCaption(string balanceTypeDescription)
        {
            return string.Format("{0} {1}", ComparativeMenuText, balanceTypeDescription);
        }

        private void PopulateSubMenuWithBalanceColumns(MenuItem subMenu, System.Collections.Generic.IEnumerable<IColumnEntity> columns)
        {
            foreach (var column in columns)
            {
                AddMenuItem(subMenu, column.Id, column.Description);
            }
        }

        private void AddMenuItem(Menu menu, short columnId, string columnCaption)
        {
            // Matching is on the description, so two columns with the same description are both
            // disabled once either one is assigned.
            AddMenuItem(menu, columnId.ToString(), columnCaption, _assignedColumnCaptions.Any(c => c == columnCaption));
        }

        private void AddMenuItem(Menu menu, string columnTag, string menuItemText, bool alreadyAssigned)
        {
            menu.MenuItems.Add(
                new MenuItem(menuItemText, _menuItemClickHandler) { Tag = columnTag, Enabled = !alreadyAssigned });
        }

        /// <summary>
        /// Type 1 shows only when IsWriteUp is true and type 3 only when it is false; any other id
        /// shows only if it is 18 or more. For example, id 5 is hidden and id 20 is shown.
        /// </summary>
        private bool FilterCurrentPeriodBalanceTypes(short balanceTypeIntId)
        {
            switch (balanceTypeIntId)
            {
                case 1:
                    return _trialBalanceEntity.IsWriteUp;
                case 3:
                    return !_trialBalanceEntity.IsWriteUp;
                default:
                    return balanceTypeIntId >= 18;
            }
        }

        /// <summary>
        /// Only type 1 depends on IsWriteUp; every other balance type gets a Comparative submenu.
        /// </summary>
        private bool FilterPriorPeriodBalanceTypes(short balanceTypeIntId)
        {
            switch (balanceTypeIntId)
            {
                case 1:
                    return _trialBalanceEntity.IsWriteUp;
                default:
                    return true;
            }
        }
    }
}
