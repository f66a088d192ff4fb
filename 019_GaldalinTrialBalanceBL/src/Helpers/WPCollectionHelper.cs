using System;
using System.Linq;
using PostSharp.Patterns.Contracts;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Helpers
{
    /// <summary>
    /// Helper class to extract information from Workpapers collection
    /// </summary>
    [Log(AttributePriority = 5, AttributeExclude=true)]
    public static class WPCollectionHelper
    {
        /// <summary>
        /// Gets the Workpaper count found in the specified binder for the matching wpIndex and wpName, excluding workpapers in trash or in conflict.
        /// </summary>
        /// <param name="binderGuid">Binder Id</param>
        /// <param name="wpIndex">Workpaper index. If null or empty lookup is ignored</param>
        /// <param name="wpName">Workpaper name. If null or empty lookup is ignored</param>
        /// <param name="wpGuid">Returns the Workpaper Id if a single match was found otherwise string.Empty</param>
        /// <returns>Workpaper count found in the specified binder for the matching wpIndex and wpName</returns>
        public static int CountWorkpapersByWPIndexAndName(BinderGuid binderGuid, string wpIndex, string wpName, out string wpGuid)
        {
            wpGuid = string.Empty;
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(binderGuid);
                // When the binder is unknown, the result is 0 and wpGuid stays empty.
                if (binder == null)
                {
                    return 0;
                }
                // Find the matching workpapers
                var foundWpList =
                    binder.Workpapers.Where(w =>
                            (string.IsNullOrEmpty(wpIndex) || string.Compare(w.Index, wpIndex, StringComparison.OrdinalIgnoreCase) == 0) &&
                            (string.IsNullOrEmpty(wpName) || string.Compare(w.Name, wpName, StringComparison.OrdinalIgnoreCase) == 0)
                            && !w.IsInTrashOrConflict).ToList();

                // The following is only valid if a single workpaper is found
                if (foundWpList.Count == 1)
                {
                    // With zero matches or more than one, wpGuid stays empty, so callers must
                    // check that the count is 1 before using it.
                    wpGuid = (string)foundWpList.First().WorkpaperGuid;
                }
                return foundWpList.Count;
            }
        }
    }
}
