/*
 * Reads row and column tag labels from an Excel worksheet through COM interop and exposes them as
 * the RowTags and ColumnTags overrides. Row tags come from column A, rows 1 to the last used row;
 * column tags come from the row just below the one tagged with the metadata marker, located with
 * FindRow. Each list is read once and cached, so later sheet edits are not picked up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data
{
    public class ExcelReportPresentation : BlandeTiartPresentation, IExcelReportPresentation
    {
        private const int RowTagColumn = 1;
        private const string ColumnTagRowTag = "Col_Metadata_row_2";
        private const string AccountTagColumnTag = "NameCol";
        private readonly _Worksheet _sheet;
        private List<string> _rowTags;
        private List<string> _columnTags;

        public ExcelReportPresentation(_Worksheet sheet)
        {
            _sheet = sheet;
        }

        public _Worksheet Sheet => _sheet;

        private List<string> GetRowTags()
        {
            if (_rowTags != null)
                return _rowTags;

            var maxRow = _sheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell).Row;
            // A one-row sheet returns an empty list before the range read, since Value2 on a
            // single cell gives a scalar rather than an object[,] and the cast would fail.
            if (maxRow == 1)
            {
                _rowTags = new List<string>();
                return _rowTags;
            }
            
            var rows = _sheet.Range[_sheet.Cells[1, RowTagColumn], _sheet.Cells[maxRow, RowTagColumn]];
            
            // To get values back as an array, unfortunately we have to cast as object[,]
            var tags = (object[,]) rows.Value2;
            // Value2 arrays are 1-based, so with maxRow 5 indices run 1 to 5 and list position 0
            // holds row 1's tag.
            var indices = Enumerable.Range(1, tags.GetUpperBound(0));
            _rowTags = indices.Select(index => tags[index, 1])
                .Select(tag => tag?.ToString()).ToList();
            return _rowTags;
        }

        private List<string> GetColumnTags()
        {
            if (_columnTags != null)
                return _columnTags;

            // Column tags are relative to cell A1 not the sheet
            var row = FindRow(ColumnTagRowTag) + 1;
            var maxCol = _sheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell).Column;
            // A FindRow result of -1 makes row 0, which selects the default tags instead of
            // reading the sheet.
            if (maxCol == 1 || row == 0)
            {
                // The five defaults put AccountTagColumnTag at position 4, matching column E.
                _columnTags = new List<string>(new string[] {ColumnTagRowTag, null, null, null, AccountTagColumnTag});
                return _columnTags;
            }
            
            var rows = _sheet.Range[_sheet.Cells[row, 1], _sheet.Cells[row, maxCol]];
            
            // To get values back as an array, unfortunately we have to cast as object[,]
            var tags = (object[,]) rows.Value;
            // Dimension 1 is the column count of the single-row range.
            var indices = Enumerable.Range(1, tags.GetUpperBound(1));
            _columnTags = indices.Select(index => tags[1, index])
                .Select(tag => tag?.ToString()).ToList();

            return _columnTags;
        }

        public override List<string> RowTags => GetRowTags();
        public override List<string> ColumnTags => GetColumnTags();
    }
}
