// Stands in for Microsoft.Office.Interop.Excel.dll (Excel's primary interop assembly): the workbook, worksheet,
// range, pivot table and OLE object members that 058 (Galdalin.CommonLibrary.Office) calls to protect, share, save
// and relink workbooks. Variant results are dynamic, as an add-in that embeds the interop types sees them. Excel
// does not run here, so nothing implements them.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Workbook
    {
        string Name { get; }
        string Path { get; }
        Application Application { get; }
        Sheets Sheets { get; }
        bool MultiUserEditing { get; }
        bool ReadOnly { get; }
        bool HasPassword { get; }
        bool ProtectStructure { get; }
        bool CheckCompatibility { get; set; }
        bool DoNotPromptForConvert { get; set; }
        bool ExclusiveAccess();
        void Save();
        void Protect([Optional] object Password, [Optional] object Structure, [Optional] object Windows);
        void Unprotect([Optional] object Password);
    }

    public partial interface _Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        bool ProtectContents { get; }
        bool EnableOutlining { get; set; }
        bool DisplayPageBreaks { get; set; }
        void Activate();
        dynamic PivotTables([Optional] object Index);
        dynamic OLEObjects([Optional] object Index);
        void Protect([Optional] object Password, [Optional] object DrawingObjects, [Optional] object Contents,
            [Optional] object Scenarios, [Optional] object UserInterfaceOnly, [Optional] object AllowFormattingCells,
            [Optional] object AllowFormattingColumns, [Optional] object AllowFormattingRows,
            [Optional] object AllowInsertingColumns, [Optional] object AllowInsertingRows,
            [Optional] object AllowInsertingHyperlinks, [Optional] object AllowDeletingColumns,
            [Optional] object AllowDeletingRows, [Optional] object AllowSorting, [Optional] object AllowFiltering,
            [Optional] object AllowUsingPivotTables);
        void Unprotect([Optional] object Password);
    }

    public partial interface Worksheet : _Worksheet
    {
    }

    public partial interface Range : IEnumerable
    {
        dynamic Locked { get; set; }
        dynamic Value2 { get; set; }
        dynamic Formula { get; set; }
        dynamic Select();
        Range SpecialCells(XlCellType Type, [Optional] object Value);
    }

    public partial interface Font
    {
        object ColorIndex { get; set; }
    }

    /// <summary>
    /// Unlike Excel's PivotTables, this declares no Count or Item, so only enumeration is
    /// available.
    /// </summary>
    public interface PivotTables : IEnumerable
    {
    }

    public partial interface PivotTable
    {
        string Name { get; set; }
    }

    public interface OLEObject
    {
        dynamic OLEType { get; }
        string SourceName { get; set; }
    }

    public enum XlOLEType
    {
        xlOLELink = 0,
        xlOLEEmbed = 1,
        xlOLEControl = 2
    }

    public enum XlCellType
    {
        xlCellTypeConstants = 2,
        xlCellTypeLastCell = 11,
        xlCellTypeVisible = 12,
        xlCellTypeFormulas = -4123
    }
}
