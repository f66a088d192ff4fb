using System.Windows.Forms;


using Galdalin.CommonLibrary.Cryptography;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.CCW;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.UserInterface;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
	using Word = Microsoft.Office.Interop.Word;
  /// <summary>
  /// Describes how much of one or more tables the current selection covers.
  /// </summary>
  public enum TableSelectionType
  {
    NoTable,
    SingleTablePartial,
    SingleTableEntire,
    MultiTablesPartialOrEntire,
    // Selections DeleteHandler tells apart that the tree never numbers: each takes a number that collides with no
    // other.
    SingleTableLeftColumn = 4,
    SingleTableRightColumn = 5,
    SingleTableHeadingRow = 6
  };

  public enum RowSelectionType
  {
    NoRow,
    SingleRowPartial,
    SingleRowEntire,
    MultiRowsPartial,
    MultiRowsEntire    
  };

  public enum ColumnSelectionType
  {
    NoColumn,
    SingleColumnPartial,
    SingleColumnEntire,
    MultiColumnsPartial,
    MultiColumnsEntire
  };

  public enum CellSelectionType
  {
    NoCell,
    SingleCellPartial,
    SingleCellEntire,
    MultiCells,
    // Cell selections DeleteHandler tells apart that the tree never numbers: each takes a number that collides with
    // no other.
    SingleColumnPartial = 4,
    SingleColumnEntire = 5,
    SingleRowPartial = 6,
    SingleRowEntire = 7,
    MultiColumnsPartial = 8,
    MultiColumnsEntire = 9,
    MultiRowsPartial = 10,
    MultiRowsEntire = 11,
    MultiableEntireCells = 12,
  };

  /// <summary>
  /// Records whether an inconsistency was found in the data layer or in the document, and whether
  /// it concerns a row or a column.
  /// </summary>
  public enum ConsistencyErrorSpecifier
  {
    None,
    DalRow,
    DocumentRow,
    DalColumn,
    DocumentColumn,
    // The name ConsistencyError and ConsistencyResolver give "no column error" (ConsistencyErrorList sets None).
    Default = None
  }

  public enum OverviewSelectionType
  {
    NoSelection,
    OutsideTable,
    InsideTable,
    InsideAndOutsideTable,
    MultipleTables
  }

  /// <summary>
  /// Customisation progress, written to and read from XML by name.
  /// </summary>
  public enum CustomizationStatus
  {
    NotApplied,
    Applied,
    Done
  };

  internal enum ListType
  {
    list_WorkpaperTypes,
    list_Industries,
    list_EngagementTypes,
    list_WorkpaperSources,
    list_HelpHTMLPages
  }

  internal enum TipSelection
  {
    Invalid,
    Partial,
    Valid
  }
}
