/*
 * Carries a user's hand edits from an existing report worksheet onto a newly generated one whose
 * rows and columns may have moved. A CustomizationLocations built from both sheets and both
 * ReportCounts maps each old block or index to its new position, and every copy step reads source
 * cells at ExcelIndex and writes target cells at TranslatedExcelIndex. Steps run in a fixed order:
 * column widths, shapes, row detail state, editable values, formats, outside rows and columns,
 * then page setup. Most steps go through the clipboard with Copy and PasteSpecial, and each clears
 * it first through a shared, throttled helper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations
{
    /// <summary>
    /// This class is responsible for copying user modifications from one worksheet to another.
    /// </summary>
    public class UserCustomizationCopier
    {
        /// <summary>
        /// Call counter shared by every instance and thread of this class; ClearClipboard only
        /// clears when it is a multiple of 10 and wraps it back to 0 at int.MaxValue.
        /// </summary>
        private static int _clipboardClearCount = 0;

        /// <summary>
        /// Copy all usercustomization
        /// </summary>
        /// <param name="sourceWorksheet">source worksheet that has the settings</param>
        /// <param name="targetWorksheet">target worksheet that we are copying to</param>
        /// <param name="oldCounts">Copies of the ReportCounts</param>
        /// <param name="newCounts">Copies of the ReportCounts</param>
        public void CopyUserCustomizations(Worksheet sourceWorksheet, Worksheet targetWorksheet, ReportCounts oldCounts,
                                           ReportCounts newCounts)
        {
            // create a CustomizationLocations to help us translate the old coordinates to new ones for our new report

            CustomizationLocations locations = new CustomizationLocations();
            // Setup must run before any step below, since each one reads the block and index lists
            // it fills.
            locations.Setup(sourceWorksheet, targetWorksheet, oldCounts, newCounts);
            // Running tally that mixes ranges, shapes and page settings, so it is only a rough
            // measure of work for the trace line.
            int rectanglesCopied = 0;

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Detail state is read from the source before CopyShapes calls ShowLevels on the
            // source outline, which would change what ShowDetail reports.
            List<RowSetting> oldShowDetails = GetRowSettingsInsideReport(sourceWorksheet, locations);


            // Column widths are copied before shapes because CopyShapes clamps each shape to the
            // target range's width.
            rectanglesCopied += CopyColumnSettingsInsideReport(sourceWorksheet, targetWorksheet, locations);

            rectanglesCopied += CopyShapes(sourceWorksheet, targetWorksheet, locations);

            // Runs after CopyShapes has collapsed the target outline to level 1, so the saved
            // detail rows are reopened last.
            rectanglesCopied += CopyRowSettingsInsideReport(targetWorksheet, locations, oldShowDetails);
            rectanglesCopied += CopyAllFromEditableColumnsInsideReport(sourceWorksheet, targetWorksheet, locations);

            // Pastes formats only over every inside block, including cells already pasted in full
            // by the step above.
            rectanglesCopied += CopyCellStylesInsideReport(sourceWorksheet, targetWorksheet, locations);
            rectanglesCopied += CopyOutsideRows(sourceWorksheet, targetWorksheet, locations);
            rectanglesCopied += CopyOutsideColumns(sourceWorksheet, targetWorksheet, locations);

            // Page setup needs no locations because it copies sheet-wide properties, not cells.
            rectanglesCopied += CopyPageSetup(sourceWorksheet, targetWorksheet);

            stopwatch.Stop();

            GaldalinTrace.WriteLine(string.Format("{0} rectangles in {1} total milliseconds", rectanglesCopied,
                                             stopwatch.ElapsedMilliseconds));
        }

        /// <summary>
        /// Runs one page-setup assignment so a failing property is traced and skipped, and the
        /// remaining properties in CopyPageSetup are still copied.
        /// </summary>
        private static void CopyPageSetupAndRecordFailures(Action action, string propertyName)
        {
            // A null action is ignored silently rather than treated as an error.
            if (action == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(propertyName))
            {
                // Thrown before the action runs and outside the try, so a blank name reaches the
                // caller instead of being traced.
                throw new ArgumentOutOfRangeException("propertyName");
            }

            try
            {
                // Each lambda reads the source property and then writes the target, so a failure
                // on either side lands in the catch.
                action();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine(string.Concat("Problems setting ", propertyName));
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Copies 34 PageSetup properties, each in its own guarded call; the returned 34 equals the
        /// number of calls below.
        /// </summary>
        private static int CopyPageSetup(Worksheet sourceWorksheet, Worksheet targetWorksheet)
        {
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.Orientation = sourceWorksheet.PageSetup.Orientation, "Orientation");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.Zoom = sourceWorksheet.PageSetup.Zoom, "Zoom");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.FitToPagesTall = sourceWorksheet.PageSetup.FitToPagesTall, "FitToPagesTall");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.FitToPagesWide = sourceWorksheet.PageSetup.FitToPagesWide, "FitToPagesWide");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.PaperSize = sourceWorksheet.PageSetup.PaperSize, "PaperSize");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.PrintQuality = sourceWorksheet.PageSetup.PrintQuality, "PrintQuality");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.FirstPageNumber = sourceWorksheet.PageSetup.FirstPageNumber, "FirstPageNumber");

            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.TopMargin = sourceWorksheet.PageSetup.TopMargin, "TopMargin");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.LeftMargin = sourceWorksheet.PageSetup.LeftMargin, "LeftMargin");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.BottomMargin = sourceWorksheet.PageSetup.BottomMargin, "BottomMargin");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.RightMargin = sourceWorksheet.PageSetup.RightMargin, "RightMargin");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.HeaderMargin = sourceWorksheet.PageSetup.HeaderMargin, "HeaderMargin");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.FooterMargin = sourceWorksheet.PageSetup.FooterMargin, "FooterMargin");

            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.CenterHorizontally = sourceWorksheet.PageSetup.CenterHorizontally, "CenterHorizontally");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.CenterVertically = sourceWorksheet.PageSetup.CenterVertically, "CenterVertically");

            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.LeftHeader = sourceWorksheet.PageSetup.LeftHeader, "LeftHeader");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.CenterHeader = sourceWorksheet.PageSetup.CenterHeader, "CenterHeader");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.RightHeader = sourceWorksheet.PageSetup.RightHeader, "RightHeader");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.OddAndEvenPagesHeaderFooter = sourceWorksheet.PageSetup.OddAndEvenPagesHeaderFooter, "OddAndEvenPagesHeaderFooter");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.DifferentFirstPageHeaderFooter = sourceWorksheet.PageSetup.DifferentFirstPageHeaderFooter, "DifferentFirstPageHeaderFooter");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.LeftFooter = sourceWorksheet.PageSetup.LeftFooter, "LeftFooter");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.CenterFooter = sourceWorksheet.PageSetup.CenterFooter, "CenterFooter");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.RightFooter = sourceWorksheet.PageSetup.RightFooter, "RightFooter");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.ScaleWithDocHeaderFooter = sourceWorksheet.PageSetup.ScaleWithDocHeaderFooter, "ScaleWithDocHeaderFooter");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.AlignMarginsHeaderFooter = sourceWorksheet.PageSetup.AlignMarginsHeaderFooter, "AlignMarginsHeaderFooter");

            // PrintArea and the print titles are copied as the source's strings, not translated
            // through the locations.
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.PrintArea = sourceWorksheet.PageSetup.PrintArea, "PrintArea");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.PrintTitleRows = sourceWorksheet.PageSetup.PrintTitleRows, "PrintTitleRows");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.PrintTitleColumns = sourceWorksheet.PageSetup.PrintTitleColumns, "PrintTitleColumns");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.PrintGridlines = sourceWorksheet.PageSetup.PrintGridlines, "PrintGridlines");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.Draft = sourceWorksheet.PageSetup.Draft, "Draft");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.PrintComments = sourceWorksheet.PageSetup.PrintComments, "PrintComments");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.PrintErrors = sourceWorksheet.PageSetup.PrintErrors, "PrintErrors");
            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.PrintHeadings = sourceWorksheet.PageSetup.PrintHeadings, "PrintHeadings");

            CopyPageSetupAndRecordFailures(() => targetWorksheet.PageSetup.Order = sourceWorksheet.PageSetup.Order, "Order");


            return 34;
        }

        /// <summary>
        /// Builds a Rectangle from the cell rows and columns under the shape's corners, in the
        /// order top row, left column, bottom row, right column, matching how Top, Left, Bottom and
        /// Right are read back in CopyShapes.
        /// </summary>
        private static Rectangle DestraddleIndex(Shape shape)
        {
            return new Rectangle(shape.TopLeftCell.Row, shape.TopLeftCell.Column,
                                 shape.BottomRightCell.Row, shape.BottomRightCell.Column);
        }

        /// <summary>
        /// Unhides the row just above the range (when there is one) and then each row of the range,
        /// recording each row's previous Hidden value in that order. Example: rows 5 to 7 give four
        /// entries, for rows 4, 5, 6 and 7; a range starting at row 1 gives only its own rows.
        /// </summary>
        private static Queue<bool> UnHideRowsInRange(Range range, Worksheet sheet)
        {
            Queue<bool> wasHidden = new Queue<bool>();
            // ReHideRowsInRange dequeues with the same test, so both must see the same range for
            // the queue to line up.
            if (range.Row > 1)
            {
                //we have to check this because of logic in ReHideRowsInRange
                Range top = sheet.Cells[range.Row - 1, 1].EntireRow;

                bool topHidden = top.Hidden;

                wasHidden.Enqueue(topHidden);
                if (topHidden)
                    top.Hidden = false;
            }


            foreach (Range row in range.Rows)
            {

                bool rowHidden = row.Hidden;
                wasHidden.Enqueue(rowHidden);
                if (rowHidden)
                    row.Hidden = false;
            }
            return wasHidden;
        }

       
        /// <summary>
        /// Restores the Hidden flags saved by UnHideRowsInRange, dequeuing in the same order; it
        /// must get the same range and sheet, or rows are re-hidden in the wrong places or Dequeue
        /// throws on an empty queue.
        /// </summary>
        private static void ReHideRowsInRange(Range range, Worksheet sheet, Queue<bool> rowsHidden)
        {
            if (range.Row > 1)
            {
                //we have to check this because of logic in UnHideRowsInRange
                Range top = sheet.Cells[range.Row - 1, 1].EntireRow;

                if (rowsHidden.Dequeue())
                    top.Hidden = true;
            }

            foreach (Range row in range.Rows)
            {
                if (rowsHidden.Dequeue())
                    row.Hidden = true;

            }
        }

        /// <summary>
        /// Shapes is 1-based, so Item(Count) is the last shape, which after Paste is the one just
        /// pasted.
        /// </summary>
        private static Shape GetLastShape(Worksheet worksheet)
        {
            return worksheet.Shapes.Item(worksheet.Shapes.Count);
        }

        /// <summary>
        /// Recreates each source shape on the target at its translated cell rectangle, keeping its
        /// offset within the top-left cell and shrinking it to fit the new range. Shapes whose
        /// rectangle does not translate (null) are skipped. The source outline is left at level 2,
        /// and the return value counts all source shapes, including skipped ones.
        /// </summary>
        private static int CopyShapes(Worksheet sourceWorksheet, Worksheet targetWorksheet, CustomizationLocations locations)
        {
            //set the show level so all the shapes are visible
            sourceWorksheet.Outline.ShowLevels(2); //row-level
            // Expanding both outlines keeps grouped rows open so shapes and cell positions can be
            // measured.
            targetWorksheet.Outline.ShowLevels(2);

            foreach (Shape shape in sourceWorksheet.Shapes)
            {
                // A null result means there is no place in the new report for this shape, so it is
                // not copied.
                Rectangle containingCoordinate = CoordinateHelper.TranslateRectangle(DestraddleIndex(shape), locations);
                if (containingCoordinate != null)
                {
                    Range sourceRange = sourceWorksheet.Range[shape.TopLeftCell, shape.BottomRightCell];
                    Range start = targetWorksheet.Cells[containingCoordinate.Top,
                                                        containingCoordinate.Left];
                    Range destinationRange = targetWorksheet.Cells[containingCoordinate.Bottom,
                                                                 containingCoordinate.Right];
                    Range targetRange = targetWorksheet.Range[start, destinationRange];

                    // Hidden rows have zero height in Excel, so both ranges are unhidden while
                    // offsets and sizes are measured, then restored below.
                    Queue<bool> oldShowDetails = UnHideRowsInRange(sourceRange, sourceWorksheet);
                    Queue<bool> newShowDetails = UnHideRowsInRange(targetRange, targetWorksheet);

                    // if we don't clear the clipboard, we may get an error like the following:
                    // System.Runtime.InteropServices.COMException: Copy method failed
                    ClearClipboard();

                    //start with the same shape
                    shape.Copy();
                    targetWorksheet.Paste();

                    // Unlocking and dropping the aspect-ratio lock lets height and width be set
                    // independently below; Locked is then copied back from the source.
                    Shape copy = GetLastShape(targetWorksheet);
                    copy.Locked = false;
                    copy.LockAspectRatio = MsoTriState.msoFalse;

                    // Offset of the shape inside its top-left cell. Example: shape Top 105 in a
                    // cell whose Top is 100 gives 5, placed 5 points below the target range's top.
                    double topOffset = shape.Top - (float)shape.TopLeftCell.Top;
                    double leftOffset = shape.Left - (float)shape.TopLeftCell.Left;

                    //if the height doesn't fit, shrink it to the space left below the offset
                    double desiredHeight = shape.Height + topOffset > targetRange.Height
                                               ? targetRange.Height - topOffset
                                               : shape.Height;

                    // Same clamp for width. Example for height: shape Height 50, offset 5, target
                    // range Height 40 gives 50 + 5 > 40, so the height becomes 40 − 5 = 35.
                    double desiredWidth = shape.Width + leftOffset > targetRange.Width
                                              ? targetRange.Width - leftOffset
                                              : shape.Width;

                    copy.Top = (float)(targetRange.Top + topOffset);
                    copy.Left = (float)(targetRange.Left + leftOffset);
                    copy.Height = (float)desiredHeight;
                    copy.Width = (float)desiredWidth;

                    //these values all just clone from the source
                    copy.Placement = shape.Placement;
                    copy.Locked = shape.Locked;
                    
                    // Restoring after the shape is placed keeps row visibility as it was on both
                    // sheets.
                    ReHideRowsInRange(sourceRange, sourceWorksheet, oldShowDetails);
                    ReHideRowsInRange(targetRange, targetWorksheet, newShowDetails);
                }
            }

            // Only the target outline is collapsed back; the source stays at the level set at the
            // start.
            targetWorksheet.Outline.ShowLevels(1); //back to all 1s
            int shapeCount = sourceWorksheet.Shapes.Count;

            return shapeCount;
        }

        /// <summary>
        /// Copies the old outside row block (rows beyond the report) crossed with every inside
        /// column block plus the outside column block, pasting values and formats. Returns the
        /// number of column blocks, inside ones plus one.
        /// </summary>
        private static int CopyOutsideRows(Worksheet sourceWorksheet, Worksheet targetWorksheet,
                                           CustomizationLocations locations)
        {
            List<CoordinateBlock> AllColumns = new List<CoordinateBlock>();
            AllColumns.AddRange(locations.OldInsideAllColumnBlocks);
            AllColumns.Add(locations.OldOutsideColumnBlock);
            foreach (CoordinateBlock column in AllColumns)
            {
                TransferRange transferRange = GetTransferRanges(sourceWorksheet, targetWorksheet,
                                                                locations.OldOutsideRowBlock, column);

                // if we don't clear the clipboard, we may get an error like the following:
                // System.Runtime.InteropServices.COMException: Copy method failed
                ClearClipboard();

                //copy values as well
                transferRange.From.Copy();
                transferRange.To.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
            }
            int copiedRanges = AllColumns.Count;
            return copiedRanges;
        }

        /// <summary>
        /// Copies the outside column block for the header row block and every inside row block,
        /// pasting values and formats. The count returned is the inside row blocks only and leaves
        /// out the header row.
        /// </summary>
        private static int CopyOutsideColumns(Worksheet sourceWorksheet, Worksheet targetWorksheet,
                                              CustomizationLocations locations)
        {
            // we need to do the header row AND all the rows inside the report range

            List<CoordinateBlock> rows = new List<CoordinateBlock> { locations.OldHeaderRowBlock };
            rows.AddRange(locations.OldInsideRowBlocks);
            foreach (CoordinateBlock row in rows)
            {
                TransferRange transferRange = GetTransferRanges(sourceWorksheet, targetWorksheet, row,
                                                                locations.OldOutsideColumnBlock);

                // if we don't clear the clipboard, we may get an error like the following:
                // System.Runtime.InteropServices.COMException: Copy method failed
                ClearClipboard();

                //copy values as well
                transferRange.From.Copy();
                transferRange.To.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
            }

            int copiedRows = locations.OldInsideRowBlocks.Count;
            return copiedRows;
        }

        /// <summary>
        /// Pastes formats for every inside row block crossed with every inside column block, so
        /// values in the target are left alone; the count is rows times columns.
        /// </summary>
        private static int CopyCellStylesInsideReport(Worksheet sourceWorksheet, Worksheet targetWorksheet,
                                                      CustomizationLocations locations)
        {
            foreach (CoordinateBlock row in locations.OldInsideRowBlocks)
            {
                foreach (CoordinateBlock column in locations.OldInsideAllColumnBlocks)
                {
                    TransferRange transferRange = GetTransferRanges(sourceWorksheet, targetWorksheet, row, column);

                    // if we don't clear the clipboard, we may get an error like the following:
                    // System.Runtime.InteropServices.COMException: Copy method failed
                    ClearClipboard();

                    //copy styles only (e.g. no values)
                    transferRange.From.Copy();
                    transferRange.To.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                }
            }

            int copiedRanges = locations.OldInsideRowBlocks.Count * locations.OldInsideAllColumnBlocks.Count;
            return copiedRanges;
        }

        /// <summary>
        /// Pairs the source rectangle at the old indexes with the target rectangle at the
        /// translated indexes for the same row and column blocks. Example: rows 10 to 12 translated
        /// to 14 to 16 and columns 3 to 5 unchanged give C10:E12 copied to C14:E16.
        /// </summary>
        private static TransferRange GetTransferRanges(Worksheet sourceWorksheet, Worksheet targetWorksheet,
                                                       CoordinateBlock rowBlock, CoordinateBlock columnBlock)
        {
            Range copyFrom = sourceWorksheet.Cells[rowBlock.Start.ExcelIndex, columnBlock.Start.ExcelIndex];

            Range copyFromEnd = sourceWorksheet.Cells[rowBlock.End.ExcelIndex, columnBlock.End.ExcelIndex];
            Range transferFrom = sourceWorksheet.Range[copyFrom, copyFromEnd];

            Range copyTo = targetWorksheet.Cells[rowBlock.Start.TranslatedExcelIndex, columnBlock.Start.TranslatedExcelIndex];

            Range copyToEnd = targetWorksheet.Cells[rowBlock.End.TranslatedExcelIndex, columnBlock.End.TranslatedExcelIndex];
            Range transferTo = targetWorksheet.Range[copyTo, copyToEnd];
            TransferRange transferRange = new TransferRange() { From = transferFrom, To = transferTo };
            return transferRange;
        }

        /// <summary>
        /// Copies values and formats for each editable value column, treated as its own one-column
        /// block, across every inside row block; the count is row blocks times editable columns.
        /// </summary>
        private static int CopyAllFromEditableColumnsInsideReport(Worksheet sourceWorksheet, Worksheet targetWorksheet,
                                                                  CustomizationLocations locations)
        {
            //singleton coordinate block (and range) we use in the middle of a loop

            foreach (CoordinateBlock row in locations.OldInsideRowBlocks)
            {
                foreach (Coordinate column in locations.OldInsideEditableValueColumns)
                {
                    // Start and End are the same coordinate, so the block spans exactly one
                    // column.
                    CoordinateBlock columnBlock = new CoordinateBlock() { Start = column, End = column };
                    TransferRange transferRange = GetTransferRanges(sourceWorksheet, targetWorksheet, row, columnBlock);

                    // if we don't clear the clipboard, we may get an error like the following:
                    // System.Runtime.InteropServices.COMException: Copy method failed
                    ClearClipboard();

                    //copy values as well
                    transferRange.From.Copy();
                    transferRange.To.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                }
            }

            int copiedRanges = locations.OldInsideRowBlocks.Count * locations.OldInsideEditableValueColumns.Count;
            return copiedRanges;
        }

        /// <summary>
        /// Clears the clipboard on the 1st, 11th, 21st and later calls rather than every call; any
        /// exception from the clipboard is swallowed, so a clear that fails never stops a copy.
        /// </summary>
        private static void ClearClipboard()
        {
            // MESA-886: Getting exceptions when the user is using remote desktop to connect to their machine and there are incompatible security levels.
            // e.g. This Windows terminal server is configured for compatibility with an earlier Windows version. ...
            // Eating the exception.
            try
            {
                // MESA-886: We limit the number of clips in the clipboard by periodically clearing the clipboard.
                if (_clipboardClearCount % 10 == 0)
                {
                    Clipboard.Clear();
                }

                // Wrapping at int.MaxValue avoids overflow and restarts the cycle at 0, so the
                // next call clears.
                _clipboardClearCount = (_clipboardClearCount == int.MaxValue) ? 0 : (_clipboardClearCount + 1);
            }
            catch (Exception)
            {
                /* Eating possible exceptions involving clipboard being unavailable for access possibly because user using remote desktop */
            }
        }

        /// <summary>
        /// One source row that was a summary row with its details shown. Index is the source
        /// worksheet row number; ShowDetail is always true as created here, and only Index is read
        /// when applying.
        /// </summary>
        public class RowSetting
        {
            public int Index;
            public bool ShowDetail;
        }

        /// <summary>
        /// For each saved row, finds its translated position in the target and shows detail there
        /// if that row is a summary row. Rows that do not translate are skipped. The return value
        /// is the count of all old inside rows, not the number of rows changed.
        /// </summary>
        private static int CopyRowSettingsInsideReport(Worksheet targetWorksheet, CustomizationLocations locations,
                                                       List<RowSetting> rowSettings)
        {
            foreach (RowSetting oldRow in rowSettings)
            {
                //translated range
                int? index = CoordinateHelper.TranslateIndex(oldRow.Index, locations, isColumn: false, bottomRight: false);
                if (index != null)
                {
                    Range range = (Range)targetWorksheet.Rows[index.Value];
                    // Summary and ShowDetail come back as objects from COM, hence
                    // Convert.ToBoolean; ShowDetail is only set on summary rows.
                    if (Convert.ToBoolean(range.Summary))
                    {
                        range.ShowDetail = true;
                    }
                }
            }

            int copiedRows = locations.OldInsideAllRows.Count;
            return copiedRows;
        }

        /// <summary>
        /// Walks every old inside row and records those that are summary rows with details shown.
        /// Rows that are collapsed or not summary rows are left out, so the target keeps its
        /// default for them.
        /// </summary>
        private static List<RowSetting> GetRowSettingsInsideReport(Worksheet sourceWorksheet,
                                                                   CustomizationLocations locations)
        {
            List<RowSetting> oldSettings = new List<RowSetting>();
            foreach (Coordinate row in locations.OldInsideAllRows)
            {
                // old range
                Range range = (Range)sourceWorksheet.Rows[row.ExcelIndex];

                //evaluate this to see if the row is a summary row AND show detail is set to true
                //e.g. EARecs need show details 
                if (Convert.ToBoolean(range.Summary) && Convert.ToBoolean(range.ShowDetail))
                {
                    oldSettings.Add(new RowSetting() { Index = range.Row, ShowDetail = true });
                }
            }
            return oldSettings;
        }


        /// <summary>
        /// Pastes column widths for every inside column block, using a one-row block at row 1 on
        /// both sheets since width belongs to the whole column; the count is the number of column
        /// blocks.
        /// </summary>
        private static int CopyColumnSettingsInsideReport(Worksheet sourceWorksheet, Worksheet targetWorksheet,
                                                          CustomizationLocations locations)
        {
            // we must first copy the column width of the source columns

            //any single row will do
            Coordinate column = new Coordinate() { ExcelIndex = 1, TranslatedExcelIndex = 1 };
            // Index 1 is used for both ExcelIndex and TranslatedExcelIndex, so the row is not
            // moved by the locations.
            CoordinateBlock columnBlock = new CoordinateBlock() { Start = column, End = column };
            foreach (CoordinateBlock sourceColumn in locations.OldInsideAllColumnBlocks)
            {
                TransferRange transferRange = GetTransferRanges(sourceWorksheet, targetWorksheet, columnBlock,
                                                                sourceColumn);

                // if we don't clear the clipboard, we may get an error like the following:
                // System.Runtime.InteropServices.COMException: Copy method failed
                ClearClipboard();

                //copy Column Width to Column Width Only
                transferRange.From.Copy();
                transferRange.To.PasteSpecial(XlPasteType.xlPasteColumnWidths, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
            }

            int copiedColumns = locations.OldInsideAllColumnBlocks.Count;
            return copiedColumns;
        }
    }
}
