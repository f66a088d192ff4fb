/*
 * Extension helpers that look up, create and copy worksheets in Open XML spreadsheet documents,
 * each timed in a FunctionTimer scope labelled with the sheet name. A lookup goes from the
 * workbook's Sheet entries to a relationship id and from there to the worksheet part. Creating and
 * copying both add a part to the workbook and then register it with a new Sheet entry, numbered
 * one above the highest existing SheetId. Copying uses the lookup on the source document and turns
 * shared-string cells into inline strings, so the copied sheet no longer refers to the source's
 * string table.
 */
using System;
using System.Linq;

//openXML stuff
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.Engine.Excel
{
    public static class OpenXMLExtensionFunctions
    {
        public static WorksheetPart GetWorkSheetpart(this SpreadsheetDocument spDoc, String sheetName)
        {
            using (new FunctionTimer(sheetName, null))
            {
                //create a reference to the worksheetpart
                WorksheetPart wsPart = null;

                //get relationShip Id based on sheetName
                WorkbookPart wb = spDoc.WorkbookPart;
                // The first Sheet whose Name matches exactly is used. Its Id is the relationship
                // id of the worksheet part within the workbook part.
                Sheet theSheet = wb.Workbook.Descendants<Sheet>().Where(s => s.Name == sheetName).FirstOrDefault();
                if (theSheet != null)
                {
                    //get the worksheetpart
                    wsPart = (WorksheetPart)(wb.GetPartById(theSheet.Id));
                }

                // Null when no sheet has that name.
                return wsPart;
            }
        }

        public static WorksheetPart InsertBlankWorksheet(this SpreadsheetDocument spDoc, String sheetName)
        {
            using (new FunctionTimer(sheetName, null))
            {
                // Adding the part gives it a relationship id, which is read back below to link the
                // new Sheet entry to it.
                WorksheetPart newWorksheetPart = spDoc.WorkbookPart.AddNewPart<WorksheetPart>();

                // Builds a minimal worksheet: one view, a default row height, empty cell data,
                // margins and a portrait page setup. The children are appended in the order the
                // worksheet schema requires.
                Worksheet blankWorksheet = new Worksheet();
                blankWorksheet.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                SheetDimension sheetDimension1 = new SheetDimension() { Reference = "A1" };

                SheetViews sheetViews1 = new SheetViews();

                // Marks this sheet's tab as selected in workbook view 0.
                SheetView sheetView1 = new SheetView() { TabSelected = true, WorkbookViewId = (UInt32Value)0U };
                sheetViews1.Append(sheetView1);
                SheetFormatProperties sheetFormatProperties1 = new SheetFormatProperties() { DefaultRowHeight = 15D };
                SheetData sheetData1 = new SheetData();
                PageMargins pageMargins1 = new PageMargins() { Left = 0.7D, Right = 0.7D, Top = 0.75D, Bottom = 0.75D, Header = 0.3D, Footer = 0.3D };
                // The page setup refers to no relationship, as no printer settings part is added
                // here.
                PageSetup pageSetup1 = new PageSetup() { Orientation = OrientationValues.Portrait };

                blankWorksheet.Append(sheetDimension1);
                blankWorksheet.Append(sheetViews1);
                blankWorksheet.Append(sheetFormatProperties1);
                blankWorksheet.Append(sheetData1);
                blankWorksheet.Append(pageMargins1);
                blankWorksheet.Append(pageSetup1);

                newWorksheetPart.Worksheet = blankWorksheet;

                Sheets sheets = spDoc.WorkbookPart.Workbook.GetFirstChild<Sheets>();
                string relationshipId = spDoc.WorkbookPart.GetIdOfPart(newWorksheetPart);

                // Example: existing SheetIds 1, 2 and 5 give 6, and an empty Sheets list gives 1.
                // Gaps in the numbering are never reused.
                uint sheetId = 1;
                if (sheets.Elements<Sheet>().Count() > 0)
                {
                    sheetId = sheets.Elements<Sheet>().Select(s => s.SheetId.Value).Max() + 1;
                }

                Sheet sheet = new Sheet() { Id = relationshipId, SheetId = sheetId, Name = sheetName };
                sheets.Append(sheet);


                return newWorksheetPart;
            }
        }


        /// <summary>
        /// Not an extension method: it is called with both documents. The sheet is found by name in
        /// the source and added under the same name in the target.
        /// </summary>
        public static WorksheetPart CopyWorksheet(SpreadsheetDocument spDocSource, SpreadsheetDocument spDocTarget, String sheetNameToCopy)
        {
            using (new FunctionTimer(sheetNameToCopy, null))
            {
                WorksheetPart target = null;

                WorksheetPart sourceSheetPart = GetWorkSheetpart(spDocSource, sheetNameToCopy);
                if (sourceSheetPart != null)
                {
                    // Adds the source worksheet part to the target workbook and returns the part
                    // as held by the target.
                    target = spDocTarget.WorkbookPart.AddPart(sourceSheetPart);
                    SharedStringTablePart sourceStrings = spDocSource.WorkbookPart.SharedStringTablePart;
                    if (sourceStrings != null)
                    {
                        // A shared-string cell stores an index into this array; for example, a
                        // cell holding "2" takes the third item.
                        SharedStringItem[] items = sourceStrings.SharedStringTable.Elements<SharedStringItem>().ToArray();
                        // The cells are gathered into a list first, because each cell is changed
                        // inside the loop.
                        foreach (Cell cell in target.Worksheet.Descendants<Cell>().Where(c => c.DataType != null && c.DataType.Value == CellValues.SharedString && c.CellValue != null).ToList())
                        {
                            SharedStringItem item = items[int.Parse(cell.CellValue.Text)];
                            // Clearing CellValue and setting the type to InlineString puts the
                            // text in the cell itself. The item's children, plain text or
                            // rich-text runs, are deep-cloned, since elements already in the
                            // source tree can't be attached to another.
                            cell.CellValue = null;
                            cell.DataType = CellValues.InlineString;
                            cell.InlineString = new InlineString(item.ChildElements.Select(e => e.CloneNode(true)));
                        }
                    }
                    // Writes the rewritten cells into the target part before the Sheet entry is
                    // added.
                    target.Worksheet.Save();

                    Sheets sheets = spDocTarget.WorkbookPart.Workbook.GetFirstChild<Sheets>();
                    string relationshipId = spDocTarget.WorkbookPart.GetIdOfPart(target);

                    // Same SheetId rule as in InsertBlankWorksheet.
                    uint sheetId = 1;
                    if (sheets.Elements<Sheet>().Count() > 0)
                    {
                        sheetId = sheets.Elements<Sheet>().Select(s => s.SheetId.Value).Max() + 1;
                    }

                    Sheet sheet = new Sheet() { Id = relationshipId, SheetId = sheetId, Name = sheetNameToCopy };
                    sheets.Append(sheet);
                }

                // Null when the source has no sheet by that name; in that case the target is left
                // unchanged.
                return target;
            }
        }
    }


}
