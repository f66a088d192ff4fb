/*
 * Maps accounts to groupings in bulk from one request object.
 */
using Galdalin.TrialBalance.Data.Requests.MapAccountGrouping;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IBulkMapAccountGroupingDataQueries
    {
        void MapAccountGroupings(BulkMapAccountGroupingDataRequest request);
    }
}
