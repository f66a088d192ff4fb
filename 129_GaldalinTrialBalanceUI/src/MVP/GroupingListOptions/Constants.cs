/*
 * Holds the file dialog filter for grouping-list import and export, and the column positions of
 * the grouping-list grid.
 */
namespace Galdalin.TrialBalance.UI.MVP.GroupingListOptions
{
    public static class Constants
    {        
        /// <summary>
        /// Filter in the description|pattern form used by Windows Forms file dialogs, limited to
        /// .azg files.
        /// </summary>
        public const string ImportExportFilerFilter = "azg (*.azg)|*.azg";

        public static class Grid
        {
            /// <summary>
            /// Positions run from 0 to 9 without gaps. Code that reads cells by these indexes
            /// depends on the grid keeping this column order.
            /// </summary>
            public static class CellIndexes
            {
                public const int Name = 0;
                public const int Id = 1;
                public const int TaxEntityNumber = 2;
                public const int DoNotDelete = 3;
                public const int VendorTypeId = 4;
                public const int SelectedGroupingListFlag = 5;
                public const int Sequence = 6;
                public const int M3Status = 7;
                public const int CreationYear = 8;
                public const int M3IsSelected = 9;
            }
        }
    }
}
