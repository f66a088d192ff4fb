// ExcelStringHelper of Galdalin.TrialBalance.Reports.CommonLibrary: spreadsheet column names for the report renderers
// (092's Open XML renderer, 140's interop one). Declared nowhere in the tree; written with the members they call.
// The renderers drop the first four names the list gives (sheet columns A-D come before the report's columns) and
// index the rest by report column, so the list holds the four leading names and one more per report column.
using System.Collections.Generic;
using System.Text;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    public static class ExcelStringHelper
    {
        private const int LeadingColumns = 4;

        /// <summary>Names of the sheet columns A, B, ... for the four leading columns and <paramref name="columnCount"/> report columns.</summary>
        public static List<string> ExcelColumnNames(int columnCount)
        {
            var names = new List<string>();
            for (int i = 1; i <= columnCount + LeadingColumns; i++)
            {
                names.Add(GetColumnName(i));
            }
            return names;
        }

        /// <summary>Name of the 1-based sheet column: 1 is A, 26 is Z, 27 is AA.</summary>
        public static string GetColumnName(int columnNumber)
        {
            var name = new StringBuilder();
            while (columnNumber > 0)
            {
                int rest = (columnNumber - 1) % 26;
                name.Insert(0, (char)('A' + rest));
                columnNumber = (columnNumber - 1) / 26;
            }
            return name.ToString();
        }
    }
}
