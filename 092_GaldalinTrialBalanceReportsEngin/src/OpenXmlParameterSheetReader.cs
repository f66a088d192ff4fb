using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel
{
    /// <summary>
    /// Streams the parameter sheet with a forward-only reader, turning each row into the list of
    /// cell texts for one report.
    /// </summary>
    public class OpenXmlParameterSheetReader : ParameterSheetReader
    {
        private readonly SpreadsheetDocument _document;
        private readonly SharedStringTable _sharedStringTable;

        public OpenXmlParameterSheetReader(SpreadsheetDocument document, SharedStringTable sharedStringTable)
        {
            _document = document;
            _sharedStringTable = sharedStringTable;
        }

        [Log(AttributeExclude = true)]
        [Trace(AttributeExclude = true)]
        protected override List<List<String>> ReadCellsForAllReports()
        {
            var result = new List<List<String>>();

            using (var reader = OpenXmlReader.Create(OpenXmlParameterSheetHelper.GetParameterSheet(_document)))
            {
                while (reader.Read())
                {
                    // Each Row element yields one list, so row order in the sheet gives the report
                    // order.
                    if (reader.ElementType == typeof(Row))
                    {
                        result.Add(ReadCellsForSingleReport(reader));
                    }
                }
            }

            return result;
        }

        [Log(AttributeExclude = true)]
        [Trace(AttributeExclude = true)]
        private List<string> ReadCellsForSingleReport(OpenXmlReader reader)
        {
            var result = new List<string>();

            // Headers are optional and since we're starting at the B column some reports will have a null header so we need Cell
            // elements rather than just the header names
            if (!reader.ReadFirstChild())
            {
                return result;
            }

            do
            {
                // Only Cell elements add entries; a row with no cells yields an empty list.
                if (reader.ElementType == typeof(Cell))
                {
                    var cell = (Cell)reader.LoadCurrentElement();
                    // A shared string cell's text is looked up as a shared string index, e.g. text
                    // "3" returns the fourth shared string; other text is kept as is.
                    var text = cell.DataType != null && cell.DataType.Value == CellValues.SharedString && Int32.TryParse(cell.InnerText, out var id) ? _sharedStringTable.ElementAt(id).InnerText : cell.InnerText;
                    result.Add(text);
                }
            } 
            while (reader.ReadNextSibling());

            return result;
        }
    }
}
