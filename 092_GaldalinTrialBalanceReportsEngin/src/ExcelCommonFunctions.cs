/*
 * Unpacks report instance XML stored as base64 text of a compressed document, and adjusts styles,
 * column formats and number formats in Open XML spreadsheets. The instance path runs from a
 * CustomXmlPart or XmlReader through DecompressAndLoadInstanceXMLintoXElement into
 * DecodeDecompressAndLoadIntoXElement, which base64-decodes, decompresses and parses. The obsolete
 * string helpers write and read the same encoding through temporary files. On the style side,
 * CopyCellFormats gives a named cell style a cell format entry when it lacks one, and a style
 * without such an entry is left out of GetStyleIndexes's result; FixOpenXMLError rewrites the
 * styles part when reading it raises an XML error. Error handling differs by method: some trace
 * and rethrow, while others show a message box and return null or carry on, so callers must check
 * results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.Resources;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.Engine.Excel
{
    /// <summary>
    /// Holds no fields and every member is static, so each call works only on the document, reader
    /// or stream passed in or opened inside it.
    /// </summary>
    public class ExcelCommonFunctions
    {
        /// <summary>
        /// This method gets report instance xml from CustomXmlPart and return the XElement Document
        /// </summary>
        /// <param name="customXmlPart"></param>
        /// <returns>XElement</returns>
        public static XElement DecompressAndLoadInstanceXMLintoXElement(CustomXmlPart customXmlPart, string rootElementName)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The reader is disposed as soon as the overload returns, because the XElement
                    // it gives back is built from separate streams and no longer needs this one.
                    using (XmlReader customXmlPartReader = XmlReader.Create(customXmlPart.GetStream()))
                    {
                        return DecompressAndLoadInstanceXMLintoXElement(customXmlPartReader, rootElementName);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Looks forward from the reader's current position for the first element named
        /// rootElementName and returns null when there is none; otherwise it copies that element's
        /// text, the base64 form of the compressed instance, into a scratch stream and decodes it.
        /// </summary>
        public static XElement DecompressAndLoadInstanceXMLintoXElement(XmlReader customXmlPartReader, string rootElementName)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (customXmlPartReader.ReadToFollowing(rootElementName))
                    {
                        // Read to the first value/data node
                        customXmlPartReader.Read();

                        // ReadToFollowing leaves the reader on the start tag and the Read call
                        // moves it onto the text node, so ReadValueChunk can pull the base64 text
                        // in pieces instead of loading it as one string.
                        using (Stream encodedStream = LargeStreamFactory.CreateStream())
                        {
                            // The writer is flushed rather than disposed, because disposing a
                            // StreamWriter would also close encodedStream, which still has to be
                            // decoded.
                            StreamWriter sw = new StreamWriter(encodedStream);
                            char[] chunk = new char[4096];
                            int readFromSchema = 0, totalFromSchema = 0;
                            // ReadValueChunk returns how many characters it copied into chunk and
                            // 0 once the text is used up, and only that many are written; a
                            // 10,000-character value arrives as 4096, 4096 and 1808, then 0 ends
                            // the loop. totalFromSchema sums these character counts.
                            while ((readFromSchema = customXmlPartReader.ReadValueChunk(chunk, 0, chunk.Length)) > 0)
                            {
                                sw.Write(chunk, 0, readFromSchema);
                                totalFromSchema += readFromSchema;
                            }
                            GaldalinTrace.WriteLine(rootElementName + " node contains " + totalFromSchema.ToString() + " bytes");

                            // Without the flush, characters still buffered in the writer would
                            // never reach encodedStream and the base64 text would be cut short.
                            sw.Flush();
                            // Reset the stream back to the beginning so that it can be decompressed
                            encodedStream.Position = 0;

                            return DecodeDecompressAndLoadIntoXElement(encodedStream);
                        }
                    }
                    else
                    {
                        // A missing element is reported as null rather than an exception, so
                        // callers must check the result.
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reverses the encoding in three stages, each writing into a fresh stream from
        /// LargeStreamFactory: base64 text to bytes, compressed bytes to XML bytes, XML bytes to an
        /// XElement. The input must already be positioned at the start of the text.
        /// </summary>
        public static XElement DecodeDecompressAndLoadIntoXElement(Stream encodedStream)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (Stream base64Decoded = LargeStreamFactory.CreateStream())
                    using (Stream decompressed = LargeStreamFactory.CreateStream())
                    {
                        Base64Helper.DecodeStream(encodedStream, base64Decoded);
                        // Each Seek puts the read position back at the start of what was just
                        // written, so the next stage reads from the first byte whatever position
                        // the previous helper left behind; both scratch streams are disposed when
                        // this using block ends.
                        base64Decoded.Seek(0, SeekOrigin.Begin);

                        CompressionHelper.Decompress(base64Decoded, decompressed);
                        decompressed.Seek(0, SeekOrigin.Begin);

                        return ReportInstanceXML.LoadReportInstanceXmlIntoElement(decompressed);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to Copy Styles from one spreadsheet to another.
        /// </summary>
        /// <param name="sourceFilePath">Source file path</param>
        /// <param name="targetFilePath">Target File Path</param>
        public static void CopyStyles(string sourceFilePath, string targetFilePath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Replaces the target workbook's whole styles part with the source's. Cells in
                    // the target keep their StyleIndex numbers, so they display as intended only
                    // if the source lists its cell formats at the positions those numbers expect.
                    using (SpreadsheetDocument excelDoc = SpreadsheetDocument.Open(targetFilePath, true))
                    {
                        using (SpreadsheetDocument excelDocOld = SpreadsheetDocument.Open(sourceFilePath, true))
                        {
                            WorkbookStylesPart sourceStylesPart = excelDocOld.WorkbookPart.WorkbookStylesPart;
                            WorkbookStylesPart targetStyleesPart = excelDoc.WorkbookPart.WorkbookStylesPart;
                            // The old part is deleted before the new one is added so the workbook
                            // does not hold two styles parts.
                            excelDoc.WorkbookPart.DeletePart(targetStyleesPart);
                            excelDoc.WorkbookPart.AddPart(sourceStylesPart);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to copy column formats from one spreadsheet to another
        /// </summary>
        /// <param name="sourceFilePath">Source file path</param>
        /// <param name="targetFilePath">Target File Path</param>
        public static void CopyColumnFormats(string sourceFilePath, string targetFilePath)
        {
            // Any failure, including a missing file or sheet, is shown in a message box and not
            // passed on to the caller; the inner overload also catches its own errors.
            try
            {
                using (SpreadsheetDocument targetExcelDoc = SpreadsheetDocument.Open(targetFilePath, true))
                {
                    using (SpreadsheetDocument sourceExcelDoc = SpreadsheetDocument.Open(sourceFilePath, true))
                    {
                        // The target sheet is whichever sheet the resource string
                        // ExcelReportOutputSheetName names.
                        string sheetName = ResourceHelper.GetString("ExcelReportOutputSheetName");

                        CopyColumnFormats(sourceExcelDoc, targetExcelDoc, sheetName);
                        sourceExcelDoc.Close();
                    }

                    targetExcelDoc.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Ledger Workpapers Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Method copies Column formats from a hidden spreadsheet named "ColumnStyleSheet" to a target sheet.
        /// </summary>
        /// <param name="spSourceDoc">Excel Generated Spreadsheet Document</param>
        /// <param name="spTargetDoc">Excel Template Spreadsheet Document</param>
        /// <param name="targetSheetName">Target sheet where column formats need to copy</param>
        public static void CopyColumnFormats(SpreadsheetDocument spSourceDoc, SpreadsheetDocument spTargetDoc, string targetSheetName)
        {
            // Column definitions come from the sheet named by resource ColumnStyleSheetName in the
            // source and go to targetSheetName in the target; afterwards the source sheet view
            // replaces the target's first sheet view. If the target lacks SheetViews the failure
            // comes after columns were appended, so those columns stay in the target when the
            // message box appears.
            try
            {
                // Get the worksheet part object for the column style sheet
                WorksheetPart sourceWorksheetPart = OpenXMLExtensionFunctions.GetWorkSheetpart(spSourceDoc, ResourceHelper.GetString("ColumnStyleSheetName"));

                // Main Columns element for the Columns sheet
                Columns sourceColumns = sourceWorksheetPart.Worksheet.GetFirstChild<Columns>();
                SheetView sourceView = sourceWorksheetPart.Worksheet.SheetViews.GetFirstChild<SheetView>();

                WorksheetPart targetWorksheetPart = OpenXMLExtensionFunctions.GetWorkSheetpart(spTargetDoc, targetSheetName);

                Columns targetColumns = targetWorksheetPart.Worksheet.GetFirstChild<Columns>();
                SheetView targetView = targetWorksheetPart.Worksheet.SheetViews.GetFirstChild<SheetView>();
                SheetData sheetData = targetWorksheetPart.Worksheet.GetFirstChild<SheetData>();

                // The spreadsheet schema requires the cols element to come before sheetData in a
                // worksheet, so a new Columns element is inserted directly ahead of the SheetData
                // instead of appended at the end.
                if (targetColumns == null)
                {
                    targetColumns = new Columns();
                    targetWorksheetPart.Worksheet.InsertBefore(targetColumns, sheetData);
                }

                // Iterate through all the columns. Column indexes from "A" to "F" will be copied to the target sheet.

                IEnumerable<Column> columnCollection = from pre in sourceColumns.Elements<Column>()
                                                       where pre.Min <= 6
                                                       select pre;

                // Only Min is tested, so a source range that starts at or before column 6 (F) is
                // copied whole even when it runs further; Min 5, Max 10 covers E to J and is
                // copied. New entries are appended after any Column entries the target already
                // holds.
                foreach (Column column in columnCollection)
                {
                    // Only the attributes listed here carry over; other column attributes, such as
                    // outline level, are not copied.
                    Column targetColumn = new Column()
                    {
                        Min = column.Min,
                        Max = column.Max,
                        Hidden = column.Hidden,
                        Width = column.Width,
                        CustomWidth = column.CustomWidth,
                        Style = column.Style
                    };

                    targetColumns.AppendChild(targetColumn);
                }

                // Remove and append Sheetview properties for Excel 2010 and 2013
                targetView.Remove();
                // Building the SheetView from the source's OuterXml gives the target its own
                // element, and removing the old view first keeps the target from holding both; the
                // new view is appended at the end of SheetViews.
                targetView = new SheetView(sourceView.OuterXml);
                targetWorksheetPart.Worksheet.SheetViews.Append(targetView);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Ledger Workpapers Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Method gets style indexes from CellStyles
        /// </summary>
        /// <param name="styleTemplatePath">excel template path</param>
        /// <returns>dictionary of style indexes</returns>
        public static Dictionary<string, uint> GetStyleIndexes(string styleTemplatePath)
        {
            // Opening the file is traced and rethrown on failure, while errors while building the
            // mapping show a message box and return null.
            try
            {
                using (SpreadsheetDocument excelDoc = SpreadsheetDocument.Open(styleTemplatePath, true))
                {
                    try
                    {
                        Dictionary<string, uint> styleIndexes = new Dictionary<string, uint>();

                        WorkbookStylesPart stylePart = excelDoc.WorkbookPart.WorkbookStylesPart;
                        // Each named cell style is paired with the first cell format whose
                        // FormatId equals the style's FormatId, and that format's zero-based
                        // position is the style index cells use. Example: style Total with
                        // FormatId 3 against cell formats with FormatIds 0, 0, 3, 3 maps to 2. A
                        // style with no match is left out, and two styles with the same name make
                        // Add throw.
                        foreach (OpenXmlElement element in stylePart.Stylesheet.CellStyles)
                        {
                            CellStyle cellStyle = (CellStyle)element;
                            string name = cellStyle.Name;
                            uint currentIndex = 0;

                            //Get Style index from CellFormatStyle
                            foreach (OpenXmlElement styleFormat in stylePart.Stylesheet.CellFormats)
                            {
                                CellFormat format = (CellFormat)styleFormat;
                                if (format.FormatId.InnerText.IsStringEqual(cellStyle.FormatId.InnerText))
                                {
                                    //Add the name and Index to the dictionary
                                    styleIndexes.Add(name, currentIndex);
                                    break;
                                }

                                currentIndex++;
                            }
                        }

                        return styleIndexes;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "Ledger Workpapers Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Method gets style indexes from CellStyles
        /// </summary>
        /// <param name="spdocument">Spreadsheet document</param>
        /// <returns>dictionary of style indexes</returns>
        public static Dictionary<string, uint> GetStyleIndexes(SpreadsheetDocument spdocument)
        {
            // Same mapping as the file-path overload but on a document the caller keeps open; any
            // error, including a duplicate style name, is shown in a message box and yields null
            // instead of a partial dictionary.
            try
            {
                Dictionary<string, uint> styleIndexes = new Dictionary<string, uint>();
                WorkbookStylesPart stylePart = spdocument.WorkbookPart.WorkbookStylesPart;
                foreach (OpenXmlElement element in stylePart.Stylesheet.CellStyles)
                {
                    CellStyle cellStyle = (CellStyle)element;
                    string name = cellStyle.Name;
                    uint currentIndex = 0;

                    //Get Style index from CellFormatStyle
                    foreach (OpenXmlElement styleFormat in stylePart.Stylesheet.CellFormats)
                    {
                        CellFormat format = (CellFormat)styleFormat;
                        if (format.FormatId.InnerText.IsStringEqual(cellStyle.FormatId.InnerText))
                        {
                            //Add the name and Index to the dictionary
                            styleIndexes.Add(name, currentIndex);
                            break;
                        }

                        currentIndex++;
                    }
                }

                return styleIndexes;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Ledger Workpapers Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        /// <summary>
        /// Get entries of shared string tables
        /// </summary>
        /// <param name="wpPath">Excel file path</param>
        public static void GetSharedStringIndexes(string wpPath)
        {
            // Opens the workbook for editing, adds an empty shared string part and table when
            // either is absent, then indexes the strings already present.
            using (new FunctionTimer())
            {
                using (SpreadsheetDocument excelDoc = SpreadsheetDocument.Open(wpPath, true))
                {
                    try
                    {
                        WorkbookPart workbookPart = excelDoc.WorkbookPart;

                        // FirstOrDefault takes the first shared string part if several exist and
                        // null when there are none, which triggers the add below.
                        SharedStringTablePart shareStringPart = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();

                        // create new dictionary object for styles
                        Dictionary<string, string> stringLookup = new Dictionary<string, string>();

                        if (shareStringPart == null)
                        {
                            shareStringPart = workbookPart.AddNewPart<SharedStringTablePart>();
                        }

                        SharedStringTable shareStringTable = shareStringPart.SharedStringTable;
                        if (shareStringTable == null)
                        {
                            shareStringTable = new SharedStringTable();
                            shareStringPart.SharedStringTable = shareStringTable;
                        }

                        // Get SST for Primary Key query
                        IEnumerable<SharedStringItem> sharedStringItems = shareStringTable.Elements<SharedStringItem>();

                        int currentShareStringIndex = 0;
                        // Each item's plain text is keyed to its zero-based position as a string,
                        // so the third item maps to "2"; an item with no plain Text element or
                        // text already seen raises an exception, which is shown in a message box.
                        foreach (SharedStringItem item in sharedStringItems)
                        {
                            stringLookup.Add(item.Text.Text, currentShareStringIndex.ToString());
                            currentShareStringIndex++;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "Ledger Workpapers Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Maps each row's tag, the text of its first cell, to that row, reading either inline
        /// strings or shared string indexes looked up through ValueBySharedStringIndex, which must
        /// map index text to the string. The first row seen for a tag wins; later rows with that
        /// tag, rows without cells and rows with an empty tag are not mapped.
        /// </summary>
        public static Dictionary<string, Row> BuildTagRowMapping(SheetData sheetData, Dictionary<string, string> ValueBySharedStringIndex)
        {
            using (new FunctionTimer())
            {
                try
                {
                    IEnumerable<Row> rows = sheetData.Elements<Row>();

                    // Create the tag Row Mapping
                    Dictionary<string, Row> tagRowMapping = new Dictionary<string, Row>();

                    Cell c = null;
                    string tag = string.Empty;
                    bool isSharedString = false;
                    bool firstRow = true;

                    foreach (Row row in rows)
                    {
                        c = row.Elements<Cell>().FirstOrDefault();
                        if (c != null)
                        {
                            // firstRow is not set to false in this branch, so the test runs on
                            // every row: the mode switches to shared strings at the first row
                            // whose first cell has no inline string and stays there. For first
                            // cells inline, inline, shared, inline, the first two rows read inline
                            // text and the last two go through the lookup.
                            if (firstRow)
                            {
                                if (!isSharedString && c.InlineString == null)
                                {
                                    isSharedString = true;
                                }
                            }
                            else
                            {
                                firstRow = false;
                            }

                            if (isSharedString)
                            {
                                // A first cell without a value gives an empty tag so the row is
                                // skipped; a value that is not a key in ValueBySharedStringIndex
                                // throws, ending the whole mapping with a message box and a null
                                // result.
                                if (c != null && c.CellValue != null)
                                {
                                    tag = ValueBySharedStringIndex[c.CellValue.InnerText];
                                }
                                else
                                {
                                    tag = string.Empty;
                                }
                            }
                            else
                            {
                                // Reaching here means this row's first cell has an inline string,
                                // since the check above would otherwise have switched modes; its
                                // Text element must also exist.
                                tag = c.InlineString.Text.Text;
                            }

                            // Allow duplicate sign in account tags (a positive Row and a negative row)
                            if (tag != string.Empty && !tagRowMapping.ContainsKey(tag))
                            {
                                tagRowMapping.Add(tag, row);
                            }
                        }
                    }

                    return tagRowMapping;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Ledger Workpapers Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return null;
            }
        }

        /// <summary>
        /// Method to copy valid cell formats
        /// Problem: Error encountered when there are hundreds of columns. In this case, we need to copy valid cell formats so that we
        ///          can add number formats to those cell formats
        /// </summary>
        /// <param name="wpPath">Excel file path</param>
        public static void CopyCellFormats(string wpPath)
        {
            // Any failure, including failure to open the file, is shown as a stop message and not
            // rethrown.
            try
            {
				using (SpreadsheetDocument excelDoc = SpreadsheetDocument.Open(wpPath, true))
                {
					CopyCellFormats(excelDoc);
				}
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in copy cell formats : " + ex.ToString(), "Ledger Workpapers Suite", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// For each named cell style that no cell format refers to, appends a new cell format built
        /// from the cell style format at the style's FormatId, so GetStyleIndexes can then find
        /// that style; styles already covered are left unchanged.
        /// </summary>
        public static void CopyCellFormats(SpreadsheetDocument spDoc)
        {
			using (new FunctionTimer())
			{
				try
				{
					WorkbookStylesPart stylePart = spDoc.WorkbookPart.WorkbookStylesPart;
					CellStyles cellStyledFormats = null;

					// Reading CellStyles parses the styles part; on an XmlException
					// FixOpenXMLError rewrites the part and the read is retried once. Any other
					// exception is only traced and leaves cellStyledFormats null, so the loop
					// below ends in the outer catch with a message.
					try
					{
						cellStyledFormats = stylePart.Stylesheet.CellStyles;
					}
					catch(Exception ex)
					{
						GaldalinTrace.WriteException(ex);

						if (ex is System.Xml.XmlException)
						{
							FixOpenXMLError(spDoc);
							cellStyledFormats = stylePart.Stylesheet.CellStyles;

							GaldalinTrace.WriteLine("OpenXML error FIXED!");
						}
					}

					foreach (OpenXmlElement element in cellStyledFormats)
					{
						CellStyle cellStyle = (CellStyle)element;

						// The match compares FormatId text exactly as GetStyleIndexes does, so a
						// style counts as covered here precisely when GetStyleIndexes would find
						// it.
						CellFormat cellFormat = stylePart.Stylesheet.CellFormats.Elements<CellFormat>().Where(c => c.FormatId.InnerText.IsStringEqual(cellStyle.FormatId.InnerText)).FirstOrDefault();
						if (cellFormat == null)
						{
							// FormatId is a zero-based position in CellStyleFormats, so FormatId 2
							// takes the third entry; a position past the end makes ElementAt throw
							// and ends the pass with the outer message, and an entry that is not a
							// CellFormat skips the style.
							CellFormat baseStyleFormat =  stylePart.Stylesheet.CellStyleFormats.ElementAt(int.Parse(cellStyle.FormatId)) as CellFormat;

							if (baseStyleFormat != null)
							{
								// The new entry keeps FormatId pointing at the style and copies
								// number format, fill, border, font and the apply flags; alignment
								// and protection are child elements, so they are copied separately
								// below, and for protection only Locked carries over.
								cellFormat = new CellFormat()
								{
									FormatId = cellStyle.FormatId,
									NumberFormatId = baseStyleFormat.NumberFormatId,
									FillId = baseStyleFormat.FillId,
									BorderId = baseStyleFormat.BorderId,
									FontId = baseStyleFormat.FontId,
									ApplyAlignment = baseStyleFormat.ApplyAlignment,
									ApplyBorder = baseStyleFormat.ApplyBorder,
									ApplyFill = baseStyleFormat.ApplyFill,
									ApplyFont = baseStyleFormat.ApplyFont,
									ApplyNumberFormat = baseStyleFormat.ApplyNumberFormat,
									ApplyProtection = baseStyleFormat.ApplyProtection
								};

								if (baseStyleFormat.Alignment != null)
								{
									Alignment alignment = new Alignment()
									{
										Horizontal = baseStyleFormat.Alignment.Horizontal,
										Indent = baseStyleFormat.Alignment.Indent,
										JustifyLastLine = baseStyleFormat.Alignment.JustifyLastLine,
										MergeCell = baseStyleFormat.Alignment.MergeCell,
										ReadingOrder = baseStyleFormat.Alignment.ReadingOrder,
										RelativeIndent = baseStyleFormat.Alignment.RelativeIndent,
										ShrinkToFit = baseStyleFormat.Alignment.ShrinkToFit,
										TextRotation = baseStyleFormat.Alignment.TextRotation,
										Vertical = baseStyleFormat.Alignment.Vertical,
										WrapText = baseStyleFormat.Alignment.WrapText
									};

									cellFormat.AppendChild(alignment);
								}

								if (baseStyleFormat.Protection != null)
								{
									Protection protection = new Protection()
									{
										Locked = baseStyleFormat.Protection.Locked
									};

									cellFormat.AppendChild(protection);
								}

								// Appending puts the new format at the end of the list, so its
								// index equals the previous count and indexes of existing formats
								// used by cells stay valid.
								stylePart.Stylesheet.CellFormats.AppendChild(cellFormat);
							}
						}
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("Error in copy cell formats : " + ex.ToString(), "Ledger Workpapers Suite", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
        }

        /// <summary>
        /// Adding New Style entires to existing Stylesheet
        /// We add two new entries  for NumberFormatId for "3,458" and "34,580,000", because five digits
        /// and more do not fit in the column and Excel displays only "####" and not number
        /// </summary>
        /// <param name="spDoc">Spreadsheet document</param>
        public static void SetNumberFormatStyle(SpreadsheetDocument spDoc)
        {
            // Appends two numbering formats, ids 49 and 40, that share one format code from
            // resources: the French code when the regional setting is French, otherwise the
            // default. The stylesheet must already contain NumberingFormats, or Append fails and
            // the error is traced and rethrown.
            try
            {
                // Default format =#,##0.00; French format= # ##0,00
                // Open Xml does not support space( ) in number formats
                //So we have added this number format explicity

                WorkbookStylesPart wbsp = spDoc.WorkbookPart.WorkbookStylesPart;

                // Set the NumberingStyle
                NumberingFormat nformat = new NumberingFormat();
                nformat.NumberFormatId = 49;
                if (RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.French)
				{
                    nformat.FormatCode = ResourceHelper.GetString("FrenchTBNumberFormat");
				}
				else
				{
                    nformat.FormatCode = ResourceHelper.GetString("DefaultTBNumberFormat");
				}

                wbsp.Stylesheet.NumberingFormats.Append(nformat);

                nformat = new NumberingFormat();
                nformat.NumberFormatId = 40;
                if (RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.French)
				{
                    nformat.FormatCode = ResourceHelper.GetString("FrenchTBNumberFormat");
				}
				else
				{
                    nformat.FormatCode = ResourceHelper.GetString("DefaultTBNumberFormat");
				}

                wbsp.Stylesheet.NumberingFormats.Append(nformat);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Method to Save the Instance XML as a Temp File, compress it using GZip and return it as a string
        /// </summary>
        /// <returns></returns>
        [Obsolete]
        public static string GetCompressedStringFromXML(object instanceXML)
        {
            // Saves the instance to a fixed temporary XML file, compresses it to a fixed .gz file,
            // reads the bytes back and deletes both files, returning the base64 text wrapped in an
            // instanceXML element, the form DecompressAndLoadInstanceXMLintoTemp strips and
            // decodes. A list gets a WorkBook root through SaveInstanceXMLToTemp; a single
            // XElement is saved as it is.
            try
            {
                CompressionHelper objComp = new CompressionHelper();
                string TempFileName = Path.GetTempPath() + @"ReportInstance_Temp.xml";
                string CompressedFileName = Path.GetTempPath() + @"DEReportInstance_Temp.gz";

                // To save the instance xml to a temp file
                if (instanceXML is List<XElement>)
                {
                    SaveInstanceXMLToTemp(TempFileName, (instanceXML as List<XElement>));
                }
                else if (instanceXML is XElement)
                {
                    (instanceXML as XElement).Save(TempFileName, SaveOptions.DisableFormatting);
                }

                instanceXML = null;
                byte[] streamToArrayTemp = null;
                // The whole compressed file is read into memory before encoding, so output size is
                // bounded by available memory.
                objComp.Compress(TempFileName, CompressedFileName);

                streamToArrayTemp = File.ReadAllBytes(CompressedFileName);
                File.Delete(TempFileName);
                File.Delete(CompressedFileName);
                return "<instanceXML>" + Base64Helper.Encode(streamToArrayTemp) + "</instanceXML>";
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method gets compressed and encoded report instance xml string and returns the XElement Document
        /// </summary>
        /// <param name="oldInstanceXML"></param>
        /// <returns></returns>
        [Obsolete("Replaced by ExcelCommonFunctions.DecompressAndLoadInstanceXMLintoXElement()")]
        public static XElement DecompressAndLoadInstanceXMLintoTemp(string oldInstanceXML)
        {
            // Reverses GetCompressedStringFromXML: strips the instanceXML tags, base64-decodes the
            // rest, writes it to a temporary .gz file, decompresses it to a temporary XML file and
            // loads that. Null or empty input returns null, and any failure is shown, traced and
            // also yields null; a failure before the deletes leaves the temporary files behind.
            try
            {
                if (string.IsNullOrEmpty(oldInstanceXML))
                    return null;
                CompressionHelper objComp = new CompressionHelper();
                string CompressedFileName = Path.GetTempPath() + @"DEReportInstance_Temp.gz";
                string TempFileName = Path.GetTempPath() + @"ReportInstance_Temp.xml";

                // Replace removes every occurrence of each tag, not only the outer pair.
                oldInstanceXML = oldInstanceXML.Replace("<instanceXML>", string.Empty);
                oldInstanceXML = oldInstanceXML.Replace("</instanceXML>", string.Empty);

                byte[] instanceTemp = Base64Helper.Decode(oldInstanceXML);

                File.WriteAllBytes(CompressedFileName, instanceTemp);
                objComp.Decompress(CompressedFileName, TempFileName);

                XElement oldInstanceXMLElement = (XElement.Load(TempFileName));

                instanceTemp = null;

                File.Delete(CompressedFileName);
                File.Delete(TempFileName);

                return oldInstanceXMLElement;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error reading Custom xml from temp to byte array : " + ex.ToString());
                GaldalinTrace.WriteLine("Error reading Custom xml from temp to byte array : " + ex.ToString());
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Method to Save the List of Report Instance XMLs as a Temp File.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="instanceXMLList"></param>
        [Obsolete("Replaced by XmlLinqHelper.CompressXElementList()")]
        public static void SaveInstanceXMLToTemp(string fileName, List<XElement> instanceXMLList)
        {
            // The first element becomes the child of a new WorkBook root and each later one is
            // added as a copy, so the file holds every element in list order under one root. An
            // empty list leaves the root null, so Save throws and the message box appears with no
            // file written.
            try
            {
                XElement instanceXML = null;

                foreach (XElement instanceXMLelement in instanceXMLList)
                {
                    if (instanceXML == null)
                    {
                        instanceXML = new XElement("WorkBook", instanceXMLelement);
                    }
                    else
                    {
                        instanceXML.Add(new XElement(instanceXMLelement));
                    }
                }

                instanceXML.Save(fileName, SaveOptions.DisableFormatting);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Ledger Workpapers Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  To get SpreadSheet document, for openxml
        /// </summary>
        /// <param name="filePath">Excel file path</param>
        /// <returns>return SpreadsheetDocument object</returns>
        public static SpreadsheetDocument GetOpenXMlDocument(string filePath)
        {
            // Chooses open settings from the installed version: Excel2007 and Excel2010Over
            // process markup compatibility for loaded parts against that format version, while
            // Excel2013Over opens with defaults. Any other version returns null, and the caller
            // owns disposing the returned document.
            try
            {
                OpenSettings openSettings = new OpenSettings();
                ExcelVersion ninstalledVersion = CommonFunctions.InstalledOfficeVersion();
                if (ninstalledVersion == ExcelVersion.Excel2007)
                {
                    openSettings.MarkupCompatibilityProcessSettings = new MarkupCompatibilityProcessSettings(MarkupCompatibilityProcessMode.ProcessLoadedPartsOnly, FileFormatVersions.Office2007);
                    return SpreadsheetDocument.Open(filePath, true, openSettings);
                }
                else if (ninstalledVersion == ExcelVersion.Excel2010Over)
                {
                    openSettings.MarkupCompatibilityProcessSettings = new MarkupCompatibilityProcessSettings(MarkupCompatibilityProcessMode.ProcessLoadedPartsOnly, FileFormatVersions.Office2010);
                    return SpreadsheetDocument.Open(filePath, true, openSettings);
                }
                else if (ninstalledVersion == ExcelVersion.Excel2013Over)
                {
                    return SpreadsheetDocument.Open(filePath, true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return null;
        }


        /// <summary>
        /// This is a temporary fix that replace unwanted nodes inside CellStyles tag
        /// that will be fixed by 2013 framework SP1.
        /// </summary>
        /// <param name="wpDocument"></param>
        public static void FixOpenXMLError(SpreadsheetDocument wpDocument)
        {
            // Reads the styles part line by line, drops the x: prefix from tags that begin with
            // ext, parses the result, removes the first root child named extLst and writes the
            // document back over the part. Every error is traced and swallowed, so a caller such
            // as CopyCellFormats learns of failure only when it reads the styles again.
            try
            {
                WorkbookStylesPart stylePart = wpDocument.WorkbookPart.WorkbookStylesPart;

                if (stylePart != null)
                {
                    using (Stream resultStream = LargeStreamFactory.CreateStream())
                    using (StreamWriter resultStreamWriter = new StreamWriter(resultStream))
                    {
                        using (StreamReader stylesReader = new StreamReader(stylePart.GetStream()))
                        {
                            string line = null;
                            while (!stylesReader.EndOfStream)
                            {
                                line = stylesReader.ReadLine();

                                // The opening-tag Replace matches any tag starting with "<x:ext",
                                // so an opening x:extLst tag also becomes extLst.
                                line = line.Replace("<x:ext", "<ext");
                                line = line.Replace("</x:ext>", "</ext>");

                                resultStreamWriter.WriteLine(line);
                            }

                            resultStreamWriter.Flush();
                            // Rewinding lets XDocument.Load read the rewritten text from its
                            // start; the writer is still open here, so resultStream has not been
                            // closed.
                            resultStream.Position = 0;
                        }

                        XDocument styleXml = XDocument.Load(resultStream);

                        // Only direct children of the root are searched, and only the first extLst
                        // found is removed.
                        XNode extLst = styleXml.Root.Nodes().FirstOrDefault(pred => (pred as XElement).Name.LocalName.IsStringEqual("extLst"));
                        if (extLst != null)
                        {
                            extLst.Remove();
                        }

                        // FileMode.Create truncates the part before writing, so the saved document
                        // replaces the old styles content instead of overlaying it.
                        styleXml.Save(new StreamWriter(stylePart.GetStream(FileMode.Create, FileAccess.Write)));
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Eat the exception silently.
            }
        }
    }
}
