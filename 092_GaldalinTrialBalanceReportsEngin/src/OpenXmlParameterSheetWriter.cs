/*
 * Streams a worksheet through OpenXmlWriter. Each report's parameter XML becomes a list of string
 * cells, and each list is written as one hidden row of inline-string cells. Rows and columns are
 * numbered from 1. The start and end element calls must pair up so that SheetData and Worksheet
 * close in the right order.
 */
using System.Collections.Generic;
using System.Xml.Linq;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

using Galdalin.TrialBalance.Reports.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel
{
    /// <summary>
    /// Writes all report parameter XML as hidden rows of a worksheet.
    /// </summary>
    public class OpenXmlParameterSheetWriter : ParameterSheetWriter
    {
        private readonly WorksheetPart _worksheetPart;

        public OpenXmlParameterSheetWriter(WorksheetPart worksheetPart)
        {
            _worksheetPart = worksheetPart;
        }

        public void WriteParameterSheet(List<XElement> allReportsParameterXml)
        {
            using (OpenXmlWriter openXmlWriter = OpenXmlWriter.Create(_worksheetPart))
            {
                // create sheet
                openXmlWriter.WriteStartElement(new Worksheet());

                // create data container
                openXmlWriter.WriteStartElement(new SheetData());

                List<List<string>> allReportsCells = MakeCellsForAllReports(allReportsParameterXml);

                // Row numbers are 1-based, so the first report's cells go in row 1 and the nth
                // report's cells go in row n.
                uint rowIndex = 1;
                foreach (var reportCells in allReportsCells)
                {
                    BeginRow(rowIndex, openXmlWriter);

                    // Columns restart at 1 for each report, so the k-th cell of a report lands in
                    // column k. For example, the third cell of the second report is C2.
                    uint colIndex = 1;
                    foreach (var reportCell in reportCells)
                    {
                        SetCellValue(rowIndex, colIndex++, reportCell, openXmlWriter);
                    }

                    EndRow(openXmlWriter);

                    rowIndex++;
                }

                // close " <SheetData>" from earlier
                openXmlWriter.WriteEndElement();

                // closing " <Worksheet>" from earlier
                openXmlWriter.WriteEndElement();

                openXmlWriter.Close();
            }
        }

        private void BeginRow(uint rowIndex, OpenXmlWriter writer)
        {
            // Hidden keeps the parameter rows out of view while they stay stored in the sheet.
            // RowIndex uses the same counter as the row part of each cell reference.
            writer.WriteStartElement(new Row
            {
                RowIndex = rowIndex,
                Hidden = true
            });
        }

        private void EndRow(OpenXmlWriter writer)
        {
            writer.WriteEndElement();
        }

        private void SetCellValue(uint rowIndex, uint colIndex, string value, OpenXmlWriter writer)
        {
            string location = FormatOpenXmlCellLocation(rowIndex, colIndex);

            Cell cell = CreateStringCell(value, location);

            writer.WriteElement(cell);
        }

        /// <summary>
        /// Create a string cell.
        /// </summary>
        private static Cell CreateStringCell(string value, string location)
        {
            Cell cell = new Cell();

            // The inlineStr type stores the text inside the cell itself rather than in a shared
            // string table.
            cell.SetAttribute(new OpenXmlAttribute("", "t", "", "inlineStr"));

            cell.InlineString = new InlineString
            {
                Text = new Text(value)
            };

            // The r attribute holds the cell's A1-style reference, which is built from the row and
            // column counters of the calling loop.
            cell.SetAttribute(new OpenXmlAttribute("", "r", "", location));
            return cell;
        }

        /// <summary>
        /// Format a location.
        /// E.g (x, y) = (1,1) => A1, (x, y) = (10, 2) => J2.
        /// </summary>
        private static string FormatOpenXmlCellLocation(uint rowIndex, uint colIndex)
        {
            // Column letters come first and the row number is appended after them, which follows
            // the A1 reference order.
            return ExcelStringHelper.GetColumnName((int)colIndex) + rowIndex;
        }
    }
}
