using System.Collections;

namespace Galdalin.CommonLibrary
{
    /// <summary>Collection comparisons that the TorreZa Word document's panes (118) call; declared nowhere in the tree.</summary>
    public static class CollectionUtils
    {
        /// <summary>
        /// Whether the two lists hold the same items the same number of times, in any order (a pane's chosen values
        /// against the saved ones). Two nulls are equivalent; a null and a list are not.
        /// </summary>
        public static bool IsEquivalentArrayLists(ArrayList first, ArrayList second)
        {
            if (first == null || second == null)
                return first == second;
            if (first.Count != second.Count)
                return false;
            ArrayList rest = new ArrayList(second);
            foreach (object item in first)
            {
                int index = rest.IndexOf(item);
                if (index < 0)
                    return false;
                rest.RemoveAt(index);
            }
            return true;
        }
    }
}
