/*
 * Helpers for the grouping lists of a trial balance entity: picking an unused list name, finding a
 * list by name, and reusing or inserting a tax grouping list. FindOrAddTaxGroupingList inserts a
 * new list only when no existing list has the requested name.
 */
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Import.Common;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class GroupingListHelper
    {
        /// <summary>
        /// Tries the name itself first, then appends _1, _2 and so on. With "Tax" and "Tax_1"
        /// already taken, "Tax" gives "Tax_2".
        /// </summary>
        internal static string GetNextValidGroupingListName(string groupingListName, ITrialBalanceEntity trialBalanceEntity)
        {
            var index = 1;
            var result = groupingListName;

            while (trialBalanceEntity.GroupingLists.Any(gl => gl.Name == result))
            {
                result = groupingListName + "_" + index++;
            }

            return result;
        }

        internal static int FindOrAddTaxGroupingList(IImportContext context, ITaxGroupingImportRequest request)
        {
            var groupingList = GetGroupingListByName(context.TrialBalanceEntity, request.TaxGroupingListName);

            return groupingList == null
                ? AddTaxGroupingList(context, request)
                : groupingList.Id;
        }


        [Log(AttributeExclude = true)]
        private static int AddTaxGroupingList(IImportContext context, ITaxGroupingImportRequest request)
        {
            // The new id is one above the largest existing id, so lists 1, 2 and 5 give 6. Max
            // throws on an entity with no grouping lists.
            var groupingListId = context.TrialBalanceEntity.GroupingLists.Max(gl => gl.Id) + 1;

            var result = ImportConversionWizardDataCommands.InsertTaxGroupingList(
                request.TaxEntityType,
                request.TaxVendorType,
                request.TaxYear,
                request.TaxGroupingListName,
                groupingListId,
                (int) context.TrialBalanceEntity.DataModel.TrialBalanceIntId,
                context.TrialBalanceConnection.Connection);

            return result;
        }

        internal static IGroupingListEntity GetGroupingListByName(ITrialBalanceEntity trialBalanceEntity, string name)
        {
            // SingleOrDefault returns null when no list has the name and throws when more than one
            // does.
            return trialBalanceEntity.GroupingLists.SingleOrDefault(gl => gl.Name == name);
        }
    }
}
