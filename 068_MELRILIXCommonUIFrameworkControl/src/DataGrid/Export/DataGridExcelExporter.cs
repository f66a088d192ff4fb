/*
 * Writes the rows of an Infragistics data grid into a single Excel worksheet and saves it to a
 * file or a stream. Either Export overload walks the grid's record tree depth-first through
 * ExportXamDataGridRecords. That method calls MakeWorkSheetHeaderRow before the first data record
 * of each sibling set, and MakeWorkSheetRow for every record it visits. All three share
 * excelWorksheetCounter as the next free row, so rows land in visiting order, and each row's
 * outline level and hidden flag follow its depth and its parent's expanded state. After saving,
 * ResetForNextExport replaces the workbook so the same instance can export again.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using Infragistics.Excel;
using Infragistics.Windows.DataPresenter;
using Melrilix.Galdalin.ResourceLibrary;


namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
    public class DataGridExcelExporter
    {
        // The Excel workbook the grid is exported to.
        private Workbook excelWorkbook;
        // The first worksheet we'll add to the workbook.
        private Infragistics.Excel.Worksheet excelWorksheet;
        // A counter to keep track of what row we should write the Excel data to.
        private int excelWorksheetCounter;

        /// <summary>
        /// Header labels containing "guid" in any letter case are left out when this flag or
        /// IsActualPositionExist is true. Data cells holding non-null Guid values are skipped
        /// whatever either flag says.
        /// </summary>
        public bool IsGuidFieldHidden { get; set; }
        /// <summary>
        /// When true, header and data cells go to the field's ActualPosition column shifted right
        /// by the record's depth. When false, they go to the field's index in its layout.
        /// </summary>
        public bool IsActualPositionExist { get; set; }

        public DataGridExcelExporter()
        {
            excelWorksheetCounter = 0;

            // Create a new Excel workbook.
            excelWorkbook = new Workbook();

            // Add a worksheet to the workbook.
            excelWorksheet = excelWorkbook.Worksheets.Add("XamDataGridWorkSheet1");
            // Both flags start true, so by default cells follow the grid's on-screen column order
            // and guid labels are dropped.
            IsGuidFieldHidden = true;
            IsActualPositionExist = true;
        }

        public void Export(DataPresenterBase xamDataGrid, string FileName)
        {
            // Only the part after the last backslash is examined, and the extension is taken from
            // its first dot. For C:\out\my.report.xlsx the name is my.report.xlsx and newFileName
            // is .report.xlsx.
            string[] strArr = FileName.Split('\\');
            int iLen = strArr.Length;
            string fileName = strArr[iLen - 1];

            int pos = fileName.IndexOf('.');

            string newFileName = pos >= 0 ? fileName.Substring(pos) : string.Empty;

            // With no dot in the name the format is left unchanged. After an earlier export that
            // is the earlier export's format, because ResetForNextExport carries CurrentFormat
            // over.
            if (!string.IsNullOrEmpty(newFileName))
            {
                // Any suffix containing .xlsx selects the 2007 format; every other suffix, such as
                // .xls or .csv, gets the 97-2003 format.
                if (newFileName.Contains(".xlsx"))
                {
                    excelWorkbook.SetCurrentFormat(WorkbookFormat.Excel2007);
                }
                else
                {
                    excelWorkbook.SetCurrentFormat(WorkbookFormat.Excel97To2003);
                }
            }

            // Start an iterative process of converting datarecords into excel rows
            // add all datarecords into that exceldata
            // Use recursion to process grouped rows
            ExportXamDataGridRecords(xamDataGrid.Records);

            // Save the file to disk.
            excelWorkbook.Save(FileName);
            // The reset runs only after Save returns; if Save throws, the filled workbook and the
            // row counter stay as they are.
            ResetForNextExport();
        }

        /// <summary>
        /// Uses the same traversal as the file overload, but the format is never changed here, so
        /// the stream receives whatever format the workbook already has.
        /// </summary>
        public void Export(DataPresenterBase xamDataGrid, Stream FileStreamLocation)
        {
            // Start an iterative process of converting datarecords into excel rows
            // add all datarecords into that exceldata
            // Use recursion to process grouped rows
            ExportXamDataGridRecords(xamDataGrid.Records);

            // Save the file to disk.
            excelWorkbook.Save(FileStreamLocation);
            ResetForNextExport();
        }

        /// <summary>
        /// Resetting the counter and starting a fresh sheet in the same format lets a second
        /// export start writing at the top row of an empty worksheet.
        /// </summary>
        private void ResetForNextExport()
        {
            excelWorksheetCounter = 0;
            excelWorkbook = new Workbook(excelWorkbook.CurrentFormat);
            excelWorksheet = excelWorkbook.Worksheets.Add("XamDataGridWorkSheet1");
        }

        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private void ExportXamDataGridRecords(RecordCollectionBase records)
        {
            // A null collection ends that branch of the recursion without writing anything.
            if (records == null)
            {
                return;
            }
            else if (records.GetType() == typeof(GroupByRecordCollection))
            {
                // This branch needs an exact type match on GroupByRecordCollection. Each group row
                // is written and its children are visited before the next group, so groups and
                // their contents interleave in the sheet.
                foreach (GroupByRecord record in records)
                {
                    MakeWorkSheetRow(record);
                    if (record.HasChildren)
                    {
                        ExportXamDataGridRecords(record.ChildRecords);
                    }
                }

            }
            else
            {
                // Data records and group-by records can both appear here, and each record is told
                // apart by its own type.
                foreach (Record record in records)
                {
                    DataRecord dataRecord = record as DataRecord;
                    // Index 0 marks the first record of its sibling set, so every nested band gets
                    // its own header row directly above its first data row.
                    if (dataRecord != null && record.Index == 0)
                    {
                        MakeWorkSheetHeaderRow(record);
                    }
                    MakeWorkSheetRow(record);
                    if (record.HasChildren)
                    {
                        if (dataRecord != null)
                        {
                            // Only the last entry of the data record's ChildRecords is followed,
                            // and its own ChildRecords are exported. Records under the other
                            // entries are not visited.
                            ExportXamDataGridRecords(dataRecord.ChildRecords[(dataRecord.ChildRecords.Count - 1)].ChildRecords);
                        }
                        else
                        {
                            // A non-data record with children is treated as a group row, and its
                            // ChildRecords are exported directly.
                            GroupByRecord groupingDataRecord = record as GroupByRecord;
                            ExportXamDataGridRecords(groupingDataRecord.ChildRecords);
                        }
                    }
                }
            }
        }

        private WorksheetRow MakeWorkSheetHeaderRow(Record record)
        {
            // The depth sets the Excel outline level, so Excel can collapse this row under its
            // parent. It also sets how far every label is shifted right.
            int level = GetHierarchichalLevel(record);
            WorksheetRow excelWorkSheetRow = excelWorksheet.Rows[excelWorksheetCounter];
            excelWorkSheetRow.OutlineLevel = level;

            // Top-level headers are always shown. Nested ones are hidden when the parent group or
            // data record is collapsed in the grid, so the sheet opens in the same state the user
            // saw.
            if (level == 0)
            {
                excelWorkSheetRow.Hidden = false;
            }
            else if (record.ParentRecord.GetType() == typeof(GroupByRecord))
            {
                excelWorkSheetRow.Hidden = !record.ParentRecord.IsExpanded;
            }
            else
            {
                excelWorkSheetRow.Hidden = !record.ParentDataRecord.IsExpanded;
            }

            for (int x = 0; x < record.FieldLayout.Fields.Count; x++)
            {
                // Expandable fields and non-visible fields get no header cell, so the header
                // columns line up with the data cells written by MakeWorkSheetRow.
                if ((!record.FieldLayout.Fields[x].IsExpandableResolved) && (record.FieldLayout.Fields[x].Visibility == Visibility.Visible))
                {
                    // Example: a field at on-screen column 3 in a band at depth 1 goes to Excel
                    // column 4; with IsActualPositionExist false, the field's index x is used
                    // instead.
                    int column = IsActualPositionExist ? record.FieldLayout.Fields[x].ActualPosition.Column + level : x;
                    excelWorkSheetRow = FormatHeaderCells(excelWorkSheetRow, column);
                    // Only when both flags are false are labels placed by field index with none
                    // left out; otherwise labels containing "guid" in any case are left out and
                    // the rest are placed the same way as the data cells.
                    if (IsActualPositionExist == false && this.IsGuidFieldHidden == false)
                    {
                        excelWorkSheetRow.Cells[x].Value = record.FieldLayout.Fields[x].Label.ToString();
                    }
                    else
                        if (record.FieldLayout.Fields[x].Label.ToString().ToUpperInvariant().Contains("guid".ToUpperInvariant()) == false)
                        {
                            excelWorkSheetRow.Cells[column].Value = record.FieldLayout.Fields[x].Label.ToString();
                        }
                }
            }
            // The header takes up a row even when no field qualified, which leaves a blank row.
            ++excelWorksheetCounter;
            return excelWorkSheetRow;
        }

        private WorksheetRow FormatHeaderCells(WorksheetRow excelWorkSheetRow, int column)
        {
            // The caller passes the column it uses for the label, so the grey fill lands under
            // the header text.
            excelWorkSheetRow.Cells[column].CellFormat.FillPatternForegroundColor = System.Drawing.Color.LightGray;
            excelWorkSheetRow.Cells[column].CellFormat.FillPattern = FillPatternStyle.Solid;
            return excelWorkSheetRow;
        }

        private WorksheetRow MakeWorkSheetRow(Record record)
        {
            // The depth sets the outline level and the column shift, just as it does for header
            // rows.
            int level = GetHierarchichalLevel(record);
            DataRecord dataRecord = record as DataRecord;
            GroupByRecord groupingRecord = record as GroupByRecord;
            WorksheetRow excelWorkSheetRow = excelWorksheet.Rows[excelWorksheetCounter];
            if (record != null)
            {
                // Top-level rows keep the worksheet's default outline level and visibility; only
                // nested rows are grouped and possibly hidden.
                if (level > 0)
                {
                    if (record.ParentRecord.GetType() == typeof(GroupByRecord))
                    {
                        excelWorkSheetRow.Hidden = !record.ParentRecord.IsExpanded;
                    }
                    else
                    {
                        excelWorkSheetRow.Hidden = !record.ParentDataRecord.IsExpanded;
                    }

                    excelWorkSheetRow.OutlineLevel = level;
                }
            }

            // Only records whose runtime type is exactly DataRecord are written cell by cell; any
            // other record is written as a group row.
            if (record.GetType() == typeof(DataRecord) && dataRecord != null)
            {
                for (int x = 0; x < dataRecord.Cells.Count; x++)
                {
                    // Null values get their own branch so GetType is never called on them. They
                    // are written and wrapped the same way as other values.
                    if ((dataRecord.Cells[x].Value == null) && (!dataRecord.Cells[x].Field.IsExpandableResolved) && (dataRecord.Cells[x].Field.Visibility == Visibility.Visible))
                    {
                        if (IsActualPositionExist == true)
                        {
                            // ActualPosition.Column plus depth matches the header rule, so each
                            // value sits under its label; wrap text keeps long values readable in
                            // the fixed column width.
                            excelWorkSheetRow.Cells[dataRecord.Cells[x].Field.ActualPosition.Column + level].Value = dataRecord.Cells[x].Value;
                            excelWorkSheetRow.Cells[dataRecord.Cells[x].Field.ActualPosition.Column + level].CellFormat.WrapText = ExcelDefaultableBoolean.True;
                        }
                        else
                        {
                            excelWorkSheetRow.Cells[x].Value = dataRecord.Cells[x].Value;
                            excelWorkSheetRow.Cells[x].CellFormat.WrapText = ExcelDefaultableBoolean.True;
                        }
                    }
                    else if ((!dataRecord.Cells[x].Field.IsExpandableResolved) && (dataRecord.Cells[x].Field.Visibility == Visibility.Visible) && dataRecord.Cells[x].Value.GetType() != typeof(Guid))
                    {
                        // Non-null Guid values never reach this point, so identifier columns stay
                        // empty in data rows.
                        if (IsActualPositionExist == true)
                        {
                            excelWorkSheetRow.Cells[dataRecord.Cells[x].Field.ActualPosition.Column + level].Value = dataRecord.Cells[x].Value;
                            excelWorkSheetRow.Cells[dataRecord.Cells[x].Field.ActualPosition.Column + level].CellFormat.WrapText = ExcelDefaultableBoolean.True;
                        }
                        else
                        {
                            excelWorkSheetRow.Cells[x].Value = dataRecord.Cells[x].Value;
                            excelWorkSheetRow.Cells[x].CellFormat.WrapText = ExcelDefaultableBoolean.True;
                        }
                    }
                }
            }
            else
            {
                // A group row shows its description in the column matching its depth, for example
                // column 1 for a group nested one level down.
                excelWorkSheetRow.Cells[level].Value = groupingRecord.Description;

                // The fill starts at the depth column and spans as many columns as the first
                // child's field layout has fields. With level 1 and 5 fields, columns 1 to 5 are
                // styled.
                for (int i = 0; i < groupingRecord.ChildRecords[0].FieldLayout.Fields.Count; i++)
                {
                    excelWorkSheetRow = FormatGroupByRecordCells(excelWorkSheetRow, level, i);
                }
            }
            ++excelWorksheetCounter;
            return excelWorkSheetRow;
        }

        private WorksheetRow FormatGroupByRecordCells(WorksheetRow excelWorkSheetRow, int level, int i)
        {
            // Styles one cell of a group row, at offset i plus the depth, with a thin black bottom
            // border and a solid light-blue fill.
            excelWorkSheetRow.Cells[i + level].CellFormat.BottomBorderColor = System.Drawing.Color.Black;
            excelWorkSheetRow.Cells[i + level].CellFormat.LeftBorderColor = System.Drawing.Color.LightBlue;
            excelWorkSheetRow.Cells[i + level].CellFormat.BottomBorderStyle = CellBorderLineStyle.Thin;
            excelWorkSheetRow.Cells[i + level].CellFormat.FillPatternForegroundColor = System.Drawing.Color.LightBlue;
            excelWorkSheetRow.Cells[i + level].CellFormat.FillPattern = FillPatternStyle.Solid;

            return excelWorkSheetRow;
        }

        private int GetHierarchichalLevel(Record record)
        {
            int i = 0;
            // Counts ancestors, climbing one parent link per step until neither parent link is
            // set.
            while (record.ParentDataRecord != null || record.ParentRecord != null)
            {
                // Group parents are stepped through one at a time; for any other parent the walk
                // jumps to ParentDataRecord, so only group rows and data records add to the depth.
                // Example: a data row inside a group that sits inside another group returns 2.
                if (record.ParentRecord.GetType() == typeof(GroupByRecord))
                {
                    ++i;
                    record = record.ParentRecord;
                }
                else
                {
                    ++i;
                    record = record.ParentDataRecord;
                }
            }
            return i;
        }
    }
}
