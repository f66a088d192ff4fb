using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.BL.Import
{
    /// <summary>
    /// Validates the input text to ensure it is in the correct format to be imported as an account page.
    /// </summary>
    public static class AccountsPageInputValidator
    {
        /// <summary>
        /// Gets the number of columns from the first row
        /// </summary>
        /// <param name="input">The text to inspect</param>
        /// <returns>The number of columns</returns>
        private static int CountColumnsInFirstRow(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return 0;
            }
            //count delimiters (every delimiter indicates a column)

            var index = 1;
            var columns = 0;

            while (true)
            {
                if (input.Length == 0)
                {
                    break;
                }
                // Strings.Mid is 1-based, which is why index starts at 1. A carriage return ends
                // the first row and adds one column for the last field. For example,
                // "100\tCash\r\n" gives 1 tab plus 1, so 2 columns. If there is no carriage
                // return, only the tabs are counted.
                if ((int)Strings.Asc(Strings.Mid(input, index, 1)[0]) == 13)
                {
                    columns++;
                    break;
                }

                // Each tab separates two fields, so it adds one column.
                if ((int)Strings.Asc(Strings.Mid(input, index, 1)[0]) == 9)
                {
                    // only count tabs
                    columns++;
                }

                // This stops after the last character, so a single-line input never reads past the
                // end.
                if (index >= input.Length)
                {
                    break;
                }
                index++;
            }
            return columns;
        }

        /// <summary>
        /// Count Rows of data that contain tabs.
        /// </summary>
        /// <param name="input">The text to inspect</param>
        /// <returns>The number of tabs found</returns>
        private static int CountRows(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return 0;
            }
            //count delimiters
            var index = 1;
            var lines = 0;

            while (true)
            {
                // Every tab in the whole text is counted, across all lines, not just the first.
                if ((int)Strings.Asc(Strings.Mid(input, index, 1)[0]) == 9)
                {
                    // only count tabs
                    lines++;
                }
                if (index >= input.Length)
                {
                    break;
                }

                index++;
            }

            return lines;
        }

        /// <summary>
        /// Validate input text to see if this can it be imported as an account page.
        /// </summary>
        /// <param name="input">The text to validate</param>
        /// <param name="columnCount">The number of columns in the first row</param>
        /// <param name="rowCount">The counted rows</param>
        /// <returns>True when the text can be imported</returns>
        public static bool ValidateInputText(string input, out int columnCount, out int rowCount)
        {
            //has to have at least the number and name columns
            columnCount = CountColumnsInFirstRow(input);
            // Tabs are only counted when the first row has at least two columns. Otherwise
            // rowCount stays 0 and the text is rejected.
            rowCount = columnCount >= 2 ? CountRows(input) : 0;

            if (columnCount >= 2)
            {
                // Reaching this point means the first row has at least one tab, so this check only
                // fails for text the column count has already passed.
                return rowCount > 0;
            }
            return false;
        }
    }
}
