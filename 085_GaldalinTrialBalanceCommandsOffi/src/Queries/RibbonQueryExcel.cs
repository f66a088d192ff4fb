using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

using PostSharp.Aspects;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.Commands.Aspects;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.Commands.Office.Queries
{
    /// <summary>
    /// This class provides Methods for getting data used to populate some Ribbon(Excel 2007 extensible UI menu) dropdown Lists
    /// </summary>
    public static class RibbonQueryExcel
    {
        /// <summary>
        /// Provides a list of names for trial balance views for the current trial balance workpaper.
        /// </summary>
	/// <param name="commandContext"></param>
        /// <returns>collection of trial balance view names, the selected view first</returns>
        public static string[] GetRibbonViewList(ICommandContextExcel commandContext)
        {
            if (commandContext.IsWorkpaper && commandContext.Workpaper.IsTrialBalance)
            {
                // The selected view id is read from the workbook's "ColumnName" property, with -1
                // used when it is missing.
                int selectedViewId = commandContext.Workbook.GetCdpAsInt("ColumnName", -1);

                ITrialBalanceEntity tb = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);
                // The name of the selected view goes first and is then listed again in id order,
                // so a workpaper with views 1, 2 and 3 and view 2 selected yields four entries:
                // the name of view 2, then the names of views 1, 2 and 3.
                var views = new List<ITbviewEntity> { tb.Tbviews.FirstOrDefault(v => v.Id == selectedViewId) };
                views.AddRange(tb.Tbviews.OrderBy(v => v.Id));
                // An empty first entry stands for a missing selection, whether the property was
                // absent (-1) or matched no view; the rest of the list is unchanged.
                return views.Select(v => v == null ? string.Empty : v.Name).ToArray();
            }

            // Workbooks that are not trial-balance workpapers get null rather than an empty list.
            return null;
        }

        /// <summary>
        /// Provides a list of names for grouping lists for the current trial balance workpaper.
        /// </summary>
	/// <param name="commandContext"></param>
        /// <returns>collection of grouping list names</returns>
        public static string[] GetRibbonGroupList(ICommandContextExcel commandContext)
        {
            if (commandContext.IsWorkpaper && commandContext.Workpaper.IsTrialBalance)
            {               
                int selectedGroupingListId = commandContext.Workbook.GetCdpAsInt("GroupingName", -1);
                ITrialBalanceEntity tb = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);

                //Moving the GroupingList applied on WP to First Index of the Dropdown
                var groupingLists = new List<IGroupingListEntity> { tb.GroupingLists.FirstOrDefault(gl => gl.Id == selectedGroupingListId) };
                // Grouping lists are ordered by Sequence, not by Id as views are, so the order the
                // dropdown shows is kept.
                groupingLists.AddRange(tb.GroupingLists.OrderBy(gl => gl.Sequence));
                // As with views, the first entry is empty when no grouping list matches the stored
                // "GroupingName" id.
                return groupingLists.Select(gl => gl == null ? string.Empty : gl.Name).ToArray();
            }
            // Null marks a workbook that is not a trial-balance workpaper.
            return null;
        }
    }
}
