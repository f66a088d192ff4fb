/*
 * Loads one grouping list's settings for a fixed trial balance and maps them into a
 * GroupingListDataModel. The data-access object and trial balance id are set once at construction,
 * so each Load call only chooses the grouping list. Load reads the first table of the returned set
 * and treats an empty table as an unknown id.
 */
using System;
using System.Data;
using PostSharp;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.GroupingListOptions;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupingListLoader : ILoadGroupingLists
    {
        private readonly IGroupingListOptionsDal _dal;
        private readonly int _trialBalanceId;

        public GroupingListLoader(IGroupingListOptionsDal dal, int trialBalanceId)
        {
            _dal = dal;
            _trialBalanceId = trialBalanceId;
        }

        public GroupingListDataModel Load(int groupingListId)
        {
            // The lookup is scoped by both the requested id and the stored trial balance id, and
            // only Tables[0] of the result is read.
            var query = _dal.DAL_GetGroupingListBySql(groupingListId, _trialBalanceId);
            var data = query.Tables[0];
            if (data.Rows.Count == 0)
            {
                // Having no row means the id was not found for this trial balance; the exception
                // reports the parameter name, not the value.
                throw new ArgumentOutOfRangeException("groupingListId");
            }
            var row = data.Rows[0];
            // Only the first row is mapped. VendorTypeIntID is read as a nullable short so DBNull
            // becomes null, while the non-nullable Field reads throw if their column holds DBNull.
            return new GroupingListDataModel
            {
                Id = groupingListId,
                Name = row.Field<string>("Name").Trim(),
                VendorTypeId = row.Field<short?>("VendorTypeIntID"),
                DoNotDeleteFlag = row.Field<string>("DoNotDeleteFlg"),
                TaxEntityNumber = row.Field<short>("TaxEntityNumber"),
                SelectedGroupingListFlag = row.Field<string>("SelectedGroupingListFlg"),
                Sequence = row.Field<int>("Sequence"),
                M3Status = row.Field<short>("M3IntStatus"),
                CreationYear = row.Field<short>("CreationIntYear"),
                LastUpdated = row.Field<DateTime>("LastUpdatedDtTm")
            };
        }
    }
}
