/*
 * Wraps another grouping-list loader and remembers each result by id, so an id reaches the inner
 * loader only once until Reset empties the cache.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class CachingGroupingListLoader : ILoadGroupingLists
    {
        private readonly IDictionary<int, GroupingListDataModel> _cache = new Dictionary<int, GroupingListDataModel>();
        private readonly ILoadGroupingLists _inner;

        public CachingGroupingListLoader( ILoadGroupingLists inner)
        {
            _inner = inner;
        }

        public GroupingListDataModel Load( int groupingListId )
        {
            // A null result from the inner loader is cached like any other, so later calls for
            // that id return null without asking again.
            if ( _cache.ContainsKey( groupingListId ) )
            {
                return _cache[ groupingListId ];
            }

            var groupingList = _inner.Load( groupingListId );
            _cache.Add( groupingListId, groupingList );
            return groupingList;
        }

        public void Reset()
        {
            _cache.Clear();
        }
    }
}
