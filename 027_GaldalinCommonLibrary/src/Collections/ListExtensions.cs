// list.ReverseFind(item, startIndex), the backward search that 140's report presentations run over a report's row
// and column tags (namespace Galdalin.CommonLibrary.Collections, which 140 imports); declared nowhere in the tree.
using System.Collections.Generic;

namespace Galdalin.CommonLibrary.Collections
{
    public static class ListExtensions
    {
        /// <summary>
        /// The index of the last item equal to item, searching backward from startIndex (from the end when null);
        /// -1 when there is none.
        /// </summary>
        public static int ReverseFind<T>(this List<T> list, T item, int? startIndex = null)
        {
            if (list.Count == 0)
                return -1;
            return list.FindLastIndex(startIndex ?? list.Count - 1, x => EqualityComparer<T>.Default.Equals(x, item));
        }
    }
}
