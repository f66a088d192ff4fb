// OpenXMLRender.RenderOpenXMLSAX(WorkbookPart, WorksheetPart, instance XML, parameter XML): the step every render path
// of OpenXMLRender calls (single report, multi-sheet workpaper, temp workpaper) but that is declared nowhere in the
// tree. Written from its callers and the SAX helpers beside it: the report sheet is streamed into a new part with
// the report's rows in place of the template's sheet data, its column widths (UpdateColumnWidth), the merges the
// rows ask for, and the template's page setup as UpdatePageSetup writes it.
using System;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.Engine.Excel
{
    public partial class OpenXMLRender
    {
        // Worksheet children that come after mergeCells in the sheet's schema order.
        private static readonly Type[] AfterMergeCells =
        {
            typeof(PhoneticProperties), typeof(ConditionalFormatting), typeof(DataValidations), typeof(Hyperlinks),
            typeof(PrintOptions), typeof(PageMargins), typeof(PageSetup), typeof(HeaderFooter), typeof(RowBreaks),
            typeof(ColumnBreaks), typeof(CustomProperties), typeof(CellWatches), typeof(IgnoredErrors),
            typeof(DocumentFormat.OpenXml.Spreadsheet.Drawing), typeof(LegacyDrawing), typeof(LegacyDrawingHeaderFooter),
            typeof(Picture), typeof(OleObjects), typeof(Controls), typeof(WebPublishItems), typeof(TableParts),
            typeof(WorksheetExtensionList)
        };

        private void RenderOpenXMLSAX(WorkbookPart workbookPart, WorksheetPart worksheetPart, XElement instanceXML, XElement parameterXml)
        {
            using (new FunctionTimer())
            {
                try
                {
                    WorksheetPart renderedPart = workbookPart.AddNewPart<WorksheetPart>();
                    MergeCells mergeCells = new MergeCells();
                    bool mergeCellsWritten = false;

                    using (OpenXmlReader reader = OpenXmlReader.Create(worksheetPart))
                    using (OpenXmlWriter writer = OpenXmlWriter.Create(renderedPart))
                    {
                        while (reader.Read())
                        {
                            if (reader.ElementType == typeof(SheetData))
                            {
                                if (reader.IsStartElement)
                                {
                                    // The template's rows are dropped: the report's rows take their place.
                                    reader.LoadCurrentElement();
                                    writer.WriteStartElement(new SheetData());
                                    RenderOpenXMLSAXNew(writer, instanceXML, mergeCells);
                                    writer.WriteEndElement();
                                }
                            }
                            else if (reader.ElementType == typeof(Columns))
                            {
                                if (reader.IsStartElement)
                                {
                                    writer.WriteStartElement(reader);
                                    UpdateColumnWidth(reader, writer, instanceXML, parameterXml);
                                    writer.WriteEndElement();
                                }
                            }
                            else if (reader.ElementType == typeof(MergeCells))
                            {
                                if (reader.IsStartElement)
                                {
                                    // The template's merges belong to its own rows.
                                    reader.LoadCurrentElement();
                                    WriteMergeCells(writer, mergeCells, ref mergeCellsWritten);
                                }
                            }
                            else if (reader.ElementType == typeof(Worksheet) && reader.IsEndElement)
                            {
                                WriteMergeCells(writer, mergeCells, ref mergeCellsWritten);
                                writer.WriteEndElement();
                            }
                            else if (reader.IsStartElement && AfterMergeCells.Contains(reader.ElementType))
                            {
                                WriteMergeCells(writer, mergeCells, ref mergeCellsWritten);
                                if (reader.ElementType == typeof(PageSetup))
                                {
                                    PageSetup pageSetup = (PageSetup)reader.LoadCurrentElement();
                                    UpdatePageSetup(reader, writer, pageSetup);
                                }
                                else
                                {
                                    writer.WriteElement(reader.LoadCurrentElement());
                                }
                            }
                            else if (reader.IsStartElement)
                            {
                                writer.WriteStartElement(reader);
                            }
                            else if (reader.IsEndElement)
                            {
                                writer.WriteEndElement();
                            }
                        }
                    }

                    // The rendered part takes the template sheet's relationship id, so the workbook's sheet entry
                    // points at it; the parts the old sheet referred to (drawings, printer settings) move along.
                    string sheetId = workbookPart.GetIdOfPart(worksheetPart);
                    foreach (IdPartPair child in worksheetPart.Parts.ToList())
                    {
                        renderedPart.AddPart(child.OpenXmlPart, child.RelationshipId);
                    }
                    workbookPart.DeletePart(worksheetPart);
                    workbookPart.ChangeIdOfPart(renderedPart, sheetId);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private static void WriteMergeCells(OpenXmlWriter writer, MergeCells mergeCells, ref bool written)
        {
            if (!written && mergeCells.HasChildren)
            {
                mergeCells.Count = (uint)mergeCells.ChildElements.Count;
                writer.WriteElement(mergeCells);
            }
            written = true;
        }
    }
}
