using System;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Helpers
{
    [Log(AttributePriority = 5, AttributeExclude=true)]
    public static class TBColumnHelper
    {
        /// <summary>
        /// Determines if a column is a computed column
        /// </summary>
        /// <param name="columnUID">The column Uid</param>
        /// <returns>True if column Uid does not contain "UQ"</returns>
        public static bool IsComputedColumn(string columnUID)
        {
            if (!string.IsNullOrEmpty(columnUID))
            {
                // The +1 == 0 test is the same as IndexOf returning -1, meaning "UQ" does not
                // occur. Any case of "uq" counts as a match.
                return columnUID.IndexOf("UQ", StringComparison.CurrentCultureIgnoreCase) + 1 == 0;
            }
            // A null or empty uid is treated as not computed.
            return false;
        }
    }
}
