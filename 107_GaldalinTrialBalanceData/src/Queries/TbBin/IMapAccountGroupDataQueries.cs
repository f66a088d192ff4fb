/*
 * Declares data access for account-to-grouping mappings. Reads and deletes are offered both per
 * grouping and per whole grouping list, while mapped accounts are added one at a time.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IMapAccountGroupDataQueries
    {
        List<MapAccountGroupingDataModel> GetAll(GroupingDataModel groupingDataModel);
        void AddMappedAccount(MapAccountGroupingDataModel model);
        void DeleteMapAccountGrouping(GroupingListDataModel model);
        List<MapAccountGroupingDataModel> GetAll(GroupingListDataModel groupingListDataModel);
        void DeleteMapAccountGrouping(GroupingDataModel model);
    }
}
