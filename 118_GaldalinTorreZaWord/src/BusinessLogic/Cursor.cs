/*
 * Declares the enumerations that SelectionSnapshot uses to classify the active Word selection:
 * where it sits relative to tables, and, for tables, columns, rows and cells, whether one or
 * several items are covered, entirely or in part.
 */
namespace Galdalin.TorreZa.Word.BusinessLogic
{
   public enum TableSelectionType
   {
      NoTable = 0,
      SingleTableEntire = 1,
      SingleTablePartial = 2,
      /// <summary>
      /// Used whenever more than one table is involved, whatever each one's extent.
      /// </summary>
      MultiTablesPartialOrEntire = 3,
   }

   public enum OverviewSelectionType
   {
      NoSelection          = 0,
      OutsideTable         = 1,
      InsideTable          = 2,
      InsideAndOutsideTable= 3,
      MultipleTables       = 4,
   }

   public enum RowSelectionType
   {
      NoRow             = 0,
      SingleRowEntire    = 1,
      SingleRowPartial   = 2,
      MultiRowsEntire    = 3,
      MultiRowsPartial   = 4,
   }

   public enum ColumnSelectionType
   {
      NoColumn             = 0,
      SingleColumnEntire   = 1,
      SingleColumnPartial  = 2,
      MultiColumnsEntire   = 3,
      MultiColumnsPartial  = 4,
   }

   public enum CellSelectionType
   {
      NoCell               = 0,
      SingleCellEntire     = 1,
      SingleCellPartial    = 2,
      MultiCells           = 3,
   }
}
