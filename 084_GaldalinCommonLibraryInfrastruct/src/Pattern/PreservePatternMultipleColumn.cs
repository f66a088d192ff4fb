/*
 * Combines several preserve patterns into one and tries them in list order, stopping at the first
 * that claims the column. With an empty list, both methods return false.
 */
using System.Collections.Generic;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    //
    // PreservePatternMultipleColumn
    //

    public class PreservePatternMultipleColumn : IPreservePattern
    {
        private readonly List<IPreservePattern> _preservePatterns;

        public PreservePatternMultipleColumn(List<IPreservePattern> preservePatterns)
        {
            _preservePatterns = preservePatterns;
        }

        public bool PreserveColumn(DataRow row, string columnName)
        {
            // The loop stops at the first true, so only that pattern's PreserveColumn writes to
            // the row. Later patterns for the same column are not called, which means list order
            // decides whose default is applied.
            foreach (var preservePattern in _preservePatterns)
            {
                if (preservePattern.PreserveColumn(row, columnName))
                    return true;
            }
            return false;
        }

        public bool IsColumnPreserved(string columnName)
        {
            foreach (var preservePattern in _preservePatterns)
            {
                if (preservePattern.IsColumnPreserved(columnName))
                    return true;
            }
            return false;
        }
    }
}
