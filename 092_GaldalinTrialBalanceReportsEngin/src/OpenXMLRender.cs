/*
 * Renders report XML layouts into Excel workbooks through the OpenXML SDK, streaming rows and
 * cells with an OpenXmlWriter. It also stores the compressed, base64-encoded report XML as a
 * custom XML part that can be copied to a side file and restored later. A render copies a template
 * workbook to the target path, copies cell formats, loads the style-key map into StyleIndexes,
 * then opens the package and writes each sheet. Every written row is registered by tag in
 * WorkpaperRows so later rows can build SUM formulas and MoveRows can reorder rows. Document,
 * style, row and customization state lives on the instance, so a document must be opened or
 * rendered before rows are written, and CloseDocument releases the per-document maps.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Text;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomXmlDataProperties;
using Drawing = DocumentFormat.OpenXml.Drawing.Spreadsheet;
using System.Text.RegularExpressions;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.Engine;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using PropertyTypes = Galdalin.KnowledgeCoach.OpenXmlAPI.PropertyTypes;
using Galdalin.TrialBalance.Reports.Resources;

namespace Galdalin.TrialBalance.Reports.Engine.Excel
{
    public partial class OpenXMLRender
    {
        /// <summary>
        /// Root element written around the base64 payload of the custom XML part. The delete and
        /// read helpers pick a part by checking whether its text contains this name.
        /// </summary>
        public const string RootElementName = "instanceXML";
        /// <summary>
        /// Element that groups several reports. ConstructCustomXmlPart splits it into its child
        /// reports, and MergeXElements rebuilds one element of this name before compression.
        /// </summary>
        public const string WorkbookElementName = "WorkBook";


        /// <summary>
        /// m_TotalRenderedRow starts at 1 to match 1-based Excel row numbers. RenderRowSAXNEW adds
        /// one for each row it finishes, so after N rows the field points at the first free row
        /// below them.
        /// </summary>
        public OpenXMLRender()
        {
            StyleIndexes = new Dictionary<string, uint>();
            SharedStringIndexes = new Dictionary<string, string>();
            ValueBySharedStringIndex = new Dictionary<string, string>();
            WorkpaperRows = new Dictionary<string, Row>();
            m_TotalRenderedRow = 1;
        }

        /// <summary>
        /// Maps a style key (a row style name joined to a column or cell style name) to a
        /// cell-format index in the stylesheet. It is replaced wholesale by GetStyleIndexes
        /// whenever a document is opened or rendered, and GetStyleIndex falls back to its first
        /// entry when a key is unknown.
        /// </summary>
        private Dictionary<string, uint> StyleIndexes;
        /// <summary>
        /// Text of each shared string mapped to its zero-based position in the table, stored as a
        /// string. The next field holds the reverse mapping, and BuildSharedStringIndexes fills
        /// both in table order. A text that occurs twice in the table makes Dictionary.Add throw
        /// there.
        /// </summary>
        private Dictionary<string, string> SharedStringIndexes;
        private Dictionary<string, string> ValueBySharedStringIndex;
        /// <summary>
        /// Rows written so far for the current sheet, keyed by the row's tag attribute, with an
        /// empty key for untagged rows. Only the first row with a given tag is kept.
        /// GenerateFormulaRowIndexes and GetOpenXMLRow read it, and RenderMultipleSheet and
        /// CloseDocument clear it.
        /// </summary>
        private Dictionary<string, Row> WorkpaperRows;
        /// <summary>
        /// Number of column elements in the section being rendered. It is overwritten when the
        /// header section is rendered and again for the body section.
        /// </summary>
        private int reportHeaderColsCount;
        /// <summary>
        /// Next position handed out by BuildSharedStringIndexes. CloseDocument does not reset it.
        /// </summary>
        private int SharedStringsCount;
        /// <summary>
        /// Package opened by OpenDocument or CreateTempWorkpaper. CloseDocument saves it when
        /// asked, disposes it and sets it back to null, so every method that reads this field needs
        /// an open document first.
        /// </summary>
        private SpreadsheetDocument m_WorpaperDocument;
        /// <summary>
        /// Set by BuildSharedStringIndexes and passed to the parameter reader in GetParameterXML,
        /// so OpenDocument has to run before parameters can be read.
        /// </summary>
        private SharedStringTable sharedStringTable;
        private CalculationChainPart calcChainPart;
        /// <summary>
        /// Column elements of the current section keyed by their pos attribute, rebuilt for each
        /// section. RenderRowSAXNEW looks up every cell's col value and every zv/ev column number
        /// here. A number with no matching column makes the dictionary throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, XElement> columnPositionList;
        /// <summary>
        /// Maps a report column index (the cell's col value minus 2) to the column tag used as the
        /// inner key of the customization maps.
        /// </summary>
        private Dictionary<int, string> m_CurrentUserCustomColMapping;
        /// <summary>
        /// Base column number for customization cells placed to the right of the report columns.
        /// </summary>
        private int m_TotalReportColumn;
        /// <summary>
        /// One more than the number of rows written so far. Extra customization rows are numbered
        /// from this value so they follow the last report row.
        /// </summary>
        private int m_TotalRenderedRow;

        /// <summary>
        /// Two-level map from row tag to column tag to Cell. SetUpColumn must run first to define
        /// the column set. AddRow then gives each new row a copy of that set with every cell null,
        /// so each row carries every column key. AddCell caches the last row it touched so
        /// consecutive cells of one row skip the lookup.
        /// </summary>
        private class UserCustomizationOpenXMLList : Dictionary<string, Dictionary<string, Cell>>
        {
            /// <summary>
            /// Template column set copied into every new row.
            /// </summary>
            private Dictionary<string, Cell> m_ColSetup;
            /// <summary>
            /// Cached dictionary and tag of the row that AddCell last wrote to.
            /// </summary>
            private Dictionary<string, Cell> m_LastRowDict;
            private string m_LastrowTag;

            /// <summary>
            /// Replaces the template column set. A repeated column name makes Add throw, and the
            /// exception is traced and rethrown. Rows added earlier keep the column set they were
            /// created with.
            /// </summary>
            public void SetUpColumn(List<string> columns)
            {
                try
                {
                    m_ColSetup = new Dictionary<string, Cell>();

                    foreach (string col in columns)
                    {
                        m_ColSetup.Add(col, null);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
            /// <summary>
            /// Copies the template into a new row entry. It throws NullReferenceException if
            /// SetUpColumn never ran, and ArgumentException if the row tag already exists.
            /// </summary>
            public void AddRow(string rowTag)
            {
                try
                {
                    Dictionary<string, Cell> rowColumnList = new Dictionary<string, Cell>();

                    foreach (KeyValuePair<string, Cell> column in m_ColSetup)
                    {
                        rowColumnList.Add(column.Key, column.Value);
                    }
                    this.Add(rowTag, rowColumnList);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
            /// <summary>
            /// Consecutive calls with the same rowTag reuse the cached row. A different tag creates
            /// the row first. For example, AddCell("R1","C1",a) then AddCell("R1","C2",b) creates
            /// R1 once, and AddCell("R2",…) then creates R2. Calling with "R1" again after "R2"
            /// goes through AddRow("R1"), which throws because R1 is already a key.
            /// </summary>
            public void AddCell(string rowTag, string cellTag, Cell cell)
            {
                try
                {
                    Dictionary<string, Cell> colDict = null;

                    if (rowTag.IsStringEqual(m_LastrowTag))
                    {
                        colDict = m_LastRowDict;
                    }
                    else
                    {
                        AddRow(rowTag);
                        colDict = m_LastRowDict = this[rowTag];
                        m_LastrowTag = rowTag;
                    }
                    // The indexer assigns even when cellTag was not in the template, adding a new
                    // key to this row only.
                    colDict[cellTag] = cell;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Prebuilt cells looked up by row tag and then column tag in RenderRowSAXNEW when
        /// m_OpenXMLRefresh is set. A match replaces the cell the report would otherwise produce.
        /// </summary>
        private UserCustomizationOpenXMLList m_UserCustomizations;
        /// <summary>
        /// Whole extra rows appended after the report body. Each inner dictionary maps a column
        /// letter to a Cell, and the letter is combined with the row number to form the cell
        /// reference.
        /// </summary>
        private Dictionary<int, Dictionary<string, Cell>> m_OutsideRowCustomization;
        /// <summary>
        /// Extra cells keyed by row number, looked up with the rendered row index plus one and
        /// placed after m_TotalReportColumn.
        /// </summary>
        private Dictionary<int, List<Cell>> m_OutsideCellCustomization;
        /// <summary>
        /// Enables the prebuilt-cell customizations above during body rendering.
        /// </summary>
        private bool m_OpenXMLRefresh;
        /// <summary>
        /// Interop customizations keyed by column tag and then by row tag. Rendering does not write
        /// them; it only stamps TranferRowIndex and TranferCellIndex with the position the matching
        /// cell received.
        /// </summary>
        private Dictionary<string, UserCustomizationInterop> m_InsideInteropUserCustomizations;
        /// <summary>
        /// Interop row records per extra row. RenderOpenXMLSAXNew assigns them rows starting at
        /// m_TotalRenderedRow.
        /// </summary>
        private Dictionary<int, List<UserCustomizationInterop>> m_OutsideInteropRowCustomization;
        /// <summary>
        /// Interop cell records keyed by the rendered row index. They receive a column after
        /// m_TotalReportColumn.
        /// </summary>
        private Dictionary<int, List<UserCustomizationInterop>> m_OutsideInteropCellCustomization;
        /// <summary>
        /// Set to true by CreateTempWorkpaper. It enables the position stamping for the interop
        /// maps.
        /// </summary>
        private bool m_ExcelInteropTempReresh;

        #region OpenXML Common

        /// <summary>
        /// Returns null instead of throwing when the file does not exist or
        /// SpreadsheetDocument.Open fails; a failure's message is shown in a message box. Callers
        /// must therefore check for null. A returned package is owned by the caller, who must
        /// dispose it.
        /// </summary>
        public static SpreadsheetDocument OpenSpreadsheetDocument(string excelfilePath, bool isEditable)
        {
            try
            {
                using (new FunctionTimer(excelfilePath))
                {
                    try
                    {
                        if (File.Exists(excelfilePath))
                        {
                            return SpreadsheetDocument.Open(excelfilePath, isEditable);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Compresses the report XML and writes it base64 encoded, wrapped in the instanceXML root element.
        /// </summary>
        /// <param name="reportXML"></param>
        /// <param name="outputStreamWriter"></param>
        public static void ConstructCustomXmlPart(XElement reportXML, StreamWriter outputStreamWriter)
        {
            try
            {
                List<XElement> reportXMLList = new List<XElement>();

                // A WorkBook element is unwrapped into its child reports so the list overload can
                // merge them back under a single WorkBook element. Any other element is treated as
                // one report.
                if (reportXML.Name == WorkbookElementName)
                {
                    foreach (XElement _report in reportXML.Elements())
                    {
                        reportXMLList.Add(_report);
                    }
                }
                else
                {
                    reportXMLList.Add(reportXML);
                }
                ConstructCustomXmlPart(reportXMLList, outputStreamWriter);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Writes "&lt;instanceXML&gt;", then the base64 text of the compressed, merged XML, then
        /// "&lt;/instanceXML&gt;" to the writer's stream. The payload is built in a temporary
        /// stream from LargeStreamFactory, then base64-encoded into a second temporary stream
        /// before being copied out.
        /// </summary>
        public static void ConstructCustomXmlPart(List<XElement> reportXMLList, StreamWriter outputStreamWriter)
        {
            try
            {
                using (Stream output = LargeStreamFactory.CreateStream())
                {
                    XmlLinqHelper.CompressXElement(XmlLinqHelper.MergeXElements(reportXMLList, WorkbookElementName), output);
                    output.Flush();
                    // Rewinds the compressed data so the base64 encoder reads it from the start.
                    output.Seek(0, SeekOrigin.Begin);

                    outputStreamWriter.Write(String.Format("<{0}>", RootElementName));
                    // The opening tag is still buffered inside the StreamWriter. Flushing here
                    // puts its bytes on the base stream before the base64 bytes that are copied
                    // straight into that stream. Without the flush the tag would end up after the
                    // payload.
                    outputStreamWriter.Flush();

                    using (Stream outputStream = LargeStreamFactory.CreateStream())
                    {
                        Base64Helper.EncodeLargeStream(output, outputStream);
                        outputStream.Flush();
                        // Rewinds the encoded data so CopyTo copies it from the start.
                        outputStream.Position = 0;
                        outputStream.CopyTo(outputStreamWriter.BaseStream);
                        outputStreamWriter.BaseStream.Flush();
                    }
                    // The closing tag goes back through the writer and is flushed, so the base
                    // stream is complete when this method returns.
                    outputStreamWriter.Write(String.Format("</{0}>", RootElementName));
                    outputStreamWriter.Flush();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds the wrapped payload into a temporary stream, rewinds it and hands it to the
        /// stream overload, which replaces the workbook's instanceXML part. Any error is shown in a
        /// message box, traced and rethrown.
        /// </summary>
        public static void AddCustomXmlPart(WorkbookPart wbPart, XElement reportXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (Stream customXmlPartInputStream = LargeStreamFactory.CreateStream())
                    {
                        using (StreamWriter outputStreamWriter = new StreamWriter(customXmlPartInputStream))
                        {
                            OpenXMLRender.ConstructCustomXmlPart(reportXML, outputStreamWriter);
                            customXmlPartInputStream.Flush();
                            // ConstructCustomXmlPart has already flushed the writer. The rewind is
                            // needed because the stream overload copies from the current position.
                            customXmlPartInputStream.Seek(0, SeekOrigin.Begin);
                            AddCustomXmlPart(wbPart, customXmlPartInputStream);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same as the single-element overload, but the report list is merged directly under one
        /// WorkBook element.
        /// </summary>
        public static void AddCustomXmlPart(WorkbookPart wbPart, List<XElement> reportXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (Stream customXmlPartInputStream = LargeStreamFactory.CreateStream())
                    {
                        using (StreamWriter outputStreamWriter = new StreamWriter(customXmlPartInputStream))
                        {
                            OpenXMLRender.ConstructCustomXmlPart(reportXML, outputStreamWriter);
                            customXmlPartInputStream.Flush();
                            customXmlPartInputStream.Seek(0, SeekOrigin.Begin);
                            AddCustomXmlPart(wbPart, customXmlPartInputStream);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Removes the existing part whose root is instanceXML, then adds a new custom XML part.
        /// The new part gets a properties part under relationship id rId1, holding a DataStoreItem
        /// with a fixed ItemId and an empty SchemaReferences list. The input is then copied from
        /// its current position, so callers must pass it rewound.
        /// </summary>
        public static void AddCustomXmlPart(WorkbookPart wbPart, Stream customXmlPartInputStream)
        {
            using (new FunctionTimer())
            {
                try
                {
                    CustomXmlPartHelper.DeleteCustomXmlPart(wbPart, RootElementName);
                    CustomXmlPart customXmlPart = wbPart.AddCustomXmlPart(CustomXmlPartType.CustomXml);
                    CustomXmlPropertiesPart customXmlPropertiesPart = customXmlPart.AddNewPart<CustomXmlPropertiesPart>("rId1");
                    DataStoreItem dataStoreItem1 = new DataStoreItem() { ItemId = "{B0E51AFB-26F8-4723-8C10-EA5D06383F37}" };
                    dataStoreItem1.AddNamespaceDeclaration("ds", "http://schemas.openxmlformats.org/officeDocument/2006/customXml");
                    SchemaReferences schemaReferences1 = new SchemaReferences();

                    dataStoreItem1.Append(schemaReferences1);

                    customXmlPropertiesPart.DataStoreItem = dataStoreItem1;

                    // FileMode.Create truncates the new part's stream before the payload is copied
                    // in.
                    using (Stream outputStreamWriter = customXmlPart.GetStream(FileMode.Create))
                    {
                        customXmlPartInputStream.CopyTo(outputStreamWriter);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// With the large-stream setting on, the raw bytes of the instanceXML part are copied to
        /// the side file named by GetCustomXMLFileName. The package is opened read-only, and an
        /// older side file is deleted first. With the setting off, the string-based method is used
        /// instead.
        /// </summary>
        public static void SaveCustomXMLPartInFile(string excelFilePath)
        {
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    if (Configuration.UseLargeStreamFactory)
                    {
                        string customXmlFilePath = CommonFunctions.GetCustomXMLFileName(excelFilePath);
                        if (File.Exists(customXmlFilePath))
                            File.Delete(customXmlFilePath);

                        using (SpreadsheetDocument spDoc = OpenSpreadsheetDocument(excelFilePath, false))
                        {
                            using (Stream customXmlPartStream = CustomXmlPartHelper.GetCustomXmlPart(spDoc, RootElementName).GetStream(FileMode.Open, FileAccess.Read))
                            {
                                using(FileStream customXmlFileStream = new FileStream(customXmlFilePath, FileMode.Create, FileAccess.Write))
                                {
                                    customXmlPartStream.CopyTo(customXmlFileStream);
                                }
                            }
                        }
                    }
                    else
                    {
                        SaveCustomXMLPartInFile_Old(excelFilePath);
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
        /// Reverse of SaveCustomXMLPartFromFile: when the side file exists, its bytes replace the
        /// instanceXML part and the workbook is saved. A missing side file leaves the workbook
        /// untouched.
        /// </summary>
        public static void SetCustomXMLPartFromFile(string excelFilePath)
        {
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    if (Configuration.UseLargeStreamFactory)
                    {
                        string customXmlFilePath = CommonFunctions.GetCustomXMLFileName(excelFilePath);
                        if (File.Exists(customXmlFilePath))
                        {
                            using(SpreadsheetDocument spDoc = SpreadsheetDocument.Open(excelFilePath, true))
                            {
                                using(FileStream customXmlFileStream = new FileStream(customXmlFilePath, FileMode.Open, FileAccess.Read))
                                {
                                    AddCustomXmlPart(spDoc.WorkbookPart, customXmlFileStream);
                                    spDoc.WorkbookPart.Workbook.Save();
                                }
                            }
                        }
                    }
                    else
                    {
                        SetCustomXMLPartFromFile_Old(excelFilePath);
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
        /// Repairs the styles part only when reading it fails with an XML parse error. Any
        /// exception from the check or the repair is traced and swallowed, so the caller goes on
        /// with the file as it is.
        /// </summary>
        public void PreProcessingForCorruption(string filePath)
        {
            using (new FunctionTimer(filePath))
            {
                try
                {
                    if (IsCellStylesCorrupt(filePath))
                    {
                        FixCellStylesCorruption(filePath);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Reading the Stylesheet loads and parses the styles part, so a malformed part surfaces
        /// here as an XmlException. Only that exception type counts as corruption; other exceptions
        /// are traced and reported as not corrupt.
        /// </summary>
        private static bool IsCellStylesCorrupt(string filePath)
        {
            WorkbookStylesPart stylesPart;
            bool retVal = false;
            using (var spDoc = SpreadsheetDocument.Open(filePath, false))
            {
                stylesPart = spDoc.WorkbookPart.WorkbookStylesPart;

                try
                {
                    CellStyles cellStyles = stylesPart.Stylesheet.CellStyles;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    if (ex is System.Xml.XmlException)
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Runs the repair in a separate AppDomain, passing the path as the domain data item
        /// "filePath". The ScopedFileInfo scope wraps the file for the whole call. Inside that
        /// domain the package is opened editable, repaired by the shared helper and saved.
        /// </summary>
        private static void FixCellStylesCorruption(string filePath)
        {
            using (new FunctionTimer())
            {
                using (new Galdalin.CommonLibrary.ScopedFileInfo(filePath, true, true))
                {
                    Galdalin.CommonLibrary.AppDomainExtensions.ExecuteInSeperateAppDomain
                            (new Tuple<string, object>[] { new Tuple<string, object>("filePath", filePath) },
                                new CrossAppDomainDelegate(() =>
                                {
                                    string _filePath = (string)AppDomain.CurrentDomain.GetData("filePath");
                                    using (var spDoc = SpreadsheetDocument.Open(filePath, true))
                                    {
                                        ExcelCommonFunctions.FixOpenXMLError(spDoc);
                                        // Save the changes to the Styles Part.
                                        spDoc.WorkbookPart.Workbook.Save();
                                        GaldalinTrace.WriteLine("OpenXML error FIXED!");
                                    }
                                })
                            );
                }
            }
        }

        /// <summary>
        /// Opens the file editable and keeps it in m_WorpaperDocument. It then copies cell formats,
        /// reloads StyleIndexes, removes the calculation chain and indexes the shared strings. The
        /// returned package is also held by the instance, so release it with CloseDocument rather
        /// than by disposing it, which also clears the row and string maps.
        /// </summary>
        public SpreadsheetDocument OpenDocument(string filePath)
        {
            using (new FunctionTimer(filePath))
            {
                try
                {
                    m_WorpaperDocument = SpreadsheetDocument.Open(filePath, true);
                    ExcelCommonFunctions.CopyCellFormats(m_WorpaperDocument);
                    StyleIndexes = ExcelCommonFunctions.GetStyleIndexes(m_WorpaperDocument);
                    // The calculation chain part is optional and Excel rebuilds it when it is
                    // missing, so deleting it keeps a stale chain from pointing at formula cells
                    // that rendering rewrites.
                    calcChainPart = m_WorpaperDocument.WorkbookPart.GetPartsOfType<CalculationChainPart>().FirstOrDefault();
                    if (calcChainPart != null)
                    {
                        m_WorpaperDocument.WorkbookPart.DeletePart(calcChainPart);
                    }
                    BuildSharedStringIndexes(m_WorpaperDocument);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                return m_WorpaperDocument;
            }
        }

        #endregion OpenXML Common

        #region OpenXML Render

        /// <summary>
        /// Does nothing when no document is open. The workbook part is saved only when isDirty is
        /// true. Afterwards the package is closed and released, and the value-by-index and row maps
        /// are emptied, while StyleIndexes stays until the next open replaces it.
        /// </summary>
        public void CloseDocument(bool isDirty)
        {
            using (new FunctionTimer(isDirty.ToString()))
            {
                try
                {
                    if (m_WorpaperDocument != null)
                    {
                        if (isDirty)
                        {
                            m_WorpaperDocument.WorkbookPart.Workbook.Save();
                        }
                        m_WorpaperDocument.Close();
                        m_WorpaperDocument.Dispose();
                        m_WorpaperDocument = null;

                        ValueBySharedStringIndex.Clear();
                        WorkpaperRows.Clear();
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
        /// Rewrites the parameter sheet of the open document. A null list, or a workbook without a
        /// parameter sheet, leaves the document unchanged.
        /// </summary>
        public void RefreshParameter(List<XElement> parameterXmlForAllReports)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (parameterXmlForAllReports != null)
                    {
                        WorksheetPart parameterSheet = OpenXmlParameterSheetHelper.GetParameterSheet(m_WorpaperDocument);
                        if (parameterSheet != null)
                        {
                            OpenXmlParameterSheetWriter parameterSheetWriter = new OpenXmlParameterSheetWriter(parameterSheet);
                            parameterSheetWriter.WriteParameterSheet(parameterXmlForAllReports);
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
        /// Reads the parameter sheet of the open document, resolving text through
        /// sharedStringTable. That field is only set by OpenDocument, so it must be called first.
        /// </summary>
        public List<XElement> GetParameterXML()
        {
            OpenXmlParameterSheetReader _parameterReader =
                new OpenXmlParameterSheetReader(m_WorpaperDocument, sharedStringTable);
            return _parameterReader.ReadParametersForAllReports();
        }

        /// <summary>
        /// Writes the layout/reportHeader rows, then the layout/reportBody rows, with numbering
        /// running on from the header. Extra customization rows can follow. Starting from a Row
        /// with index 0 makes the first written row 1: a three-row header takes rows 1 to 3 and the
        /// body starts at 4. Errors are shown in a message box and not rethrown.
        /// </summary>
        private void RenderOpenXMLSAXNew(OpenXmlWriter writer, XElement xInputDoc, MergeCells mergeCells)
        {
            try
            {
                Row lastRow = new Row() { RowIndex = 0 };
                lastRow = RenderOpenXMLSAXNew(writer, mergeCells, xInputDoc.Element("layout").Element("reportHeader"), lastRow, false);
                // Only the body pass sets renderBody, which is what enables the customization
                // lookups in RenderRowSAXNEW.
                RenderOpenXMLSAXNew(writer, mergeCells, xInputDoc.Element("layout").Element("reportBody"), lastRow, true);

                // After N rendered rows m_TotalRenderedRow is N + 1, so the i-th extra row gets
                // index N + 1 + i and lands directly below the report. For example, after 10 rows
                // the extra rows become 11, 12 and so on. Rows follow the dictionary's enumeration
                // order.
                if (m_OpenXMLRefresh && m_OutsideRowCustomization != null && m_OutsideRowCustomization.Count > 0)
                {
                    int i = 0;
                    foreach (Dictionary<string, Cell> currentRow in m_OutsideRowCustomization.Values)
                    {
                        int lRowIndex = m_TotalRenderedRow + i;
                        lastRow = new Row() { RowIndex = (uint)lRowIndex };
                        writer.WriteStartElement(lastRow);
                        foreach (KeyValuePair<string, Cell> cell in currentRow)
                        {
                            // The reference is rebuilt from the column letter key and the new row
                            // number, overwriting any reference the cell already carried.
                            cell.Value.CellReference = cell.Key + lRowIndex.ToString();
                            writer.WriteElement(cell.Value);
                        }
                        writer.WriteEndElement();
                        i++;
                    }
                }

                // No XML is written for interop rows. Every record in the i-th list is stamped
                // with row m_TotalRenderedRow + i and keeps its own column index.
                if (m_ExcelInteropTempReresh && m_OutsideInteropRowCustomization != null && m_OutsideInteropRowCustomization.Count > 0)
                {
                    int i = 0;
                    foreach (List<UserCustomizationInterop> userCustomizationInteropList in m_OutsideInteropRowCustomization.Values)
                    {
                        foreach (UserCustomizationInterop userCustomizationInterop in userCustomizationInteropList)
                        {
                            userCustomizationInterop.TranferRowIndex = m_TotalRenderedRow + i;
                            userCustomizationInterop.TranferCellIndex = userCustomizationInterop.ColumnIndex;
                        }
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Renders one section's rows and returns the last Row written, or the lastRow passed in
        /// when the section has no rows or fails. The column name list drops the first four names
        /// from ExcelColumnNames, so a cell with col value N is placed in cellNames[N - 1].
        /// </summary>
        private Row RenderOpenXMLSAXNew(OpenXmlWriter writer, MergeCells mergeCells, XElement currentProcesspart, Row lastRow, bool renderBody)
        {
            using (new FunctionTimer())
            {
                try
                {
                    var dataRows = currentProcesspart.Element("rows").Elements("row");
                    var colElements = currentProcesspart.Element("columns").Elements("column");
                    reportHeaderColsCount = colElements.Count();
                    var cellNames = ExcelStringHelper.ExcelColumnNames(reportHeaderColsCount).Where((cellName, index) => index > 3).ToList();

                    columnPositionList = new Dictionary<string, XElement>();
                    foreach (XElement col in colElements)
                    {
                        // A missing pos attribute or a repeated pos value throws here. The catch
                        // below shows the error and returns the lastRow it was given.
                        columnPositionList.Add(col.Attribute("pos").Value, col);
                    }

                    // Aggregate passes each returned Row into the next step, so every row's index
                    // is one more than the row before it. A null from a failed row makes the next
                    // step throw, which ends up in the catch below.
                    return dataRows.Aggregate(lastRow, (current, rowElement) =>
                    {
                        return RenderRowSAXNEW(writer, mergeCells, (uint)current.RowIndex + 1, colElements, cellNames, rowElement, renderBody);
                    });
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return lastRow;
            }
        }

        /// <summary>
        /// Builds one Row in several steps: the tag cell in column A, then one planned cell per
        /// report column keyed by zero-based column (col − 1), then zero and empty fill cells and
        /// customization cells. The plans are then written in key order, hide and group flags are
        /// applied, and the row is registered and counted. On any exception the error is traced and
        /// null is returned, so nothing for that row is written or registered.
        /// </summary>
        private Row RenderRowSAXNEW(OpenXmlWriter writer, MergeCells mergeCells, uint rowIndex, IEnumerable<XElement> colElements, List<string> cellNames, XElement rowElement, bool renderdBody)
        {
            try
            {
                Row lastRow = new Row() { RowIndex = (uint)rowIndex };
                var cellsParameter = rowElement.Elements("cell");

                string rowTag = string.Empty;
                List<Cell> cells = new List<Cell>();
                // The row's tag text becomes an inline string in column A with style 0. Untagged
                // rows keep an empty rowTag, which is also their registry key.
                if (rowElement.Attribute("tag") != null)
                {
                    rowTag = rowElement.Attribute("tag").Value;
                    string cellValue = rowTag;
                    // Constructing header cell.
                    cells.Add(RenderCellSAX(CellRenderType.InlineString, (uint)0, "A" + rowIndex.ToString(), cellValue, string.Empty));
                }

                // Resolved before the cells, from rows already registered, so sumFormulaTags can
                // only refer to rows rendered earlier.
                string formulaRowIndexes = GenerateFormulaRowIndexes(rowElement);
                // Declared outside the cell loop, so the ev fill below reuses the last type
                // assigned here, or IgnoreRender when the row has no cell elements.
                CellRenderType type = CellRenderType.IgnoreRender;

                Dictionary<int, OpenXMLCellHelper> cellDictionary = new Dictionary<int, OpenXMLCellHelper>();

                foreach (XElement cellElement in cellsParameter)
                {
                    XAttribute value = cellElement.Attribute("v");
                    XAttribute formula = cellElement.Attribute("f");
                    type = CellRenderType.InlineString;
                    string cellValue = string.Empty;
                    int colIndex = Convert.ToInt32(cellElement.Attribute("col").Value);

                    // Choosing the type when the cell has a v value, col above 2 and a column
                    // without a formula attribute: a numeric v becomes Number, except in
                    // FundHeaderRow rows where it stays an inline string; a non-numeric v becomes
                    // a formula when f is present, otherwise text. In all other cases f wins, else
                    // v is text. For example, v="1250.5" in col 4 is a Number in a normal row and
                    // text in a FundHeaderRow.
                    if (value != null || formula != null)
                    {
                        XElement currentCell = columnPositionList[cellElement.Attribute("col").Value];
                        if (cellElement.Attribute("col") != null && colIndex > 2 && currentCell != null && currentCell.Attribute("formula") == null && value != null)
                        {
                            double d;
                            if (rowElement.Attribute("style") != null && rowElement.Attribute("style").Value == "FundHeaderRow" && double.TryParse(value.Value, out d))
                            {
                                if (formula != null)
                                {
                                    type = CellRenderType.InlineCellFormula;
                                }
                                else
                                {
                                    cellValue = value.Value;
                                }
                            }
                            else if (double.TryParse(value.Value, out d))
                            {
                                type = CellRenderType.Number;
                                cellValue = cellElement.Attribute("v").Value;
                            }
                            else
                            {
                                if (formula != null)
                                {
                                    type = CellRenderType.InlineCellFormula;
                                }
                                else
                                {
                                    cellValue = value.Value;
                                }
                            }
                        }
                        else if (formula != null)
                        {
                            type = CellRenderType.InlineCellFormula;
                        }
                        else
                        {
                            cellValue = value.Value;
                        }
                    }

                    // When f is present its text replaces the value, whichever type was chosen
                    // above.
                    cellValue = (formula != null) ? formula.Value : cellValue;
                    uint cellStyleIndex = 0;
                    // The style key joins the row style and the column's style attribute: row
                    // style "X" and column style "Y" give key "XY". Rows without a style attribute
                    // get index 0 unless a cell override follows.
                    if (rowElement.Attribute("style") != null)
                    {
                        string styleOverride = columnPositionList[cellElement.Attribute("col").Value].Attribute("style").Value;
                        string stylekey = rowElement.Attribute("style").Value + styleOverride;
                        cellStyleIndex = GetStyleIndex(stylekey);
                    }

                    //code for cell style override
                    if (cellElement.Attribute("styleoverride") != null)
                    {
                        // A cell-level style override replaces the column part of the key. A row
                        // without a style attribute gives the override alone.
                        string stylekey = (rowElement.Attribute("style") != null ? rowElement.Attribute("style").Value : string.Empty) + cellElement.Attribute("styleoverride").Value;
                        cellStyleIndex = GetStyleIndex(stylekey);
                    }

                    // cellNames starts at the fifth name produced, so col 1 maps to cellNames[0];
                    // the row number is appended to form the reference.
                    string currentCellReference = cellNames[colIndex - 1] + rowIndex.ToString();

                    // Merges from this cell across span columns in the same row. A cell in col 3
                    // with span 2 covers cellNames[2] to cellNames[3], and span 1 gives a one-cell
                    // range.
                    if (cellElement.Attribute("span") != null)
                    {
                        int spanAttributeValue = Convert.ToInt32(cellElement.Attribute("span").Value);
                        string mergeCellAddr = currentCellReference + ":" + cellNames[colIndex - 1 + spanAttributeValue - 1] + rowIndex.ToString();

                        var mergeCell = new MergeCell() { Reference = mergeCellAddr };
                        mergeCells.Append(mergeCell);
                    }

                    // A formula whose "<>" separator lacks an operand on either side is blanked.
                    // This runs before the separator is turned into a comma below, because
                    // checkValidFunction splits on "<>".
                    if (type == CellRenderType.InlineCellFormula)
                    {
                        if (!checkValidFunction(cellValue))
                        {
                            cellValue = string.Empty;
                        }
                    }

                    OpenXMLCellHelper helper = new OpenXMLCellHelper();

                    // A body cell with an interop customization for its column tag and row tag
                    // gets only a type, style and reference, with no value. The record is stamped
                    // with this row and column. Column mapping keys are col − 2, so col 5 looks up
                    // key 3.
                    if (renderdBody && m_ExcelInteropTempReresh && m_InsideInteropUserCustomizations != null && m_CurrentUserCustomColMapping.TryGetValue(colIndex - 2, out string colTag) &&
                         m_InsideInteropUserCustomizations.TryGetValue(colTag, out UserCustomizationInterop interops) && interops != null &&
                         interops.Values.TryGetValue(rowTag, out UserCustomizationInterop reportCells) && reportCells != null)
                    {
                        helper.CellType = type;
                        helper.StyleIndex = cellStyleIndex;
                        helper.CellReference = currentCellReference;
                        reportCells.TranferRowIndex = (int)rowIndex;
                        reportCells.TranferCellIndex = colIndex;
                    }
                    else if (renderdBody && m_OpenXMLRefresh && m_CurrentUserCustomColMapping != null &&
                        m_CurrentUserCustomColMapping.TryGetValue(colIndex - 2, out colTag) &&
                        m_UserCustomizations.TryGetValue(rowTag, out Dictionary<string, Cell> columnCells) &&
                        columnCells.TryGetValue(colTag, out Cell customCell) && customCell != null)
                    {
                        customCell.CellReference = currentCellReference;
                        helper.CustomizeCell = customCell;
                    }
                    else
                    {

                        if (type == CellRenderType.Number || type == CellRenderType.InlineCellFormula)
                        {
                            // Under the French locale the report uses a comma as the decimal mark,
                            // while SpreadsheetML stores numbers and formulas with a point, so
                            // "1250,50" becomes "1250.50".
                            if (RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.France)
                            {
                                cellValue = cellValue.Replace(",", ".");
                            }
                        }
                        // The report writes formula arguments separated by "<>", so
                        // "PDIFF(11<>15)" becomes "PDIFF(11,15)". This runs after the French
                        // replacement; in the other order the new commas would themselves be
                        // turned into points.
                        if (type == CellRenderType.InlineCellFormula)
                        {
                            cellValue = cellValue.Replace("<>", ",");
                        }
                        helper.CellType = type;
                        helper.StyleIndex = cellStyleIndex;
                        helper.CellReference = currentCellReference;
                        helper.CellValue = cellValue;
                    }
                    // A second cell element with the same col value makes Add throw, so the whole
                    // row fails and returns null.
                    cellDictionary.Add(colIndex - 1, helper);
                }

                // zv lists column numbers that get a numeric "0.00" cell styled like that column.
                // For example, zv="5,6" fills cellNames[4] and cellNames[5]. A column that already
                // has a cell element makes Add throw.
                if (rowElement.Attribute("zv") != null && !string.IsNullOrEmpty(rowElement.Attribute("zv").Value))
                {
                    string[] zeroValueInsertion = rowElement.Attribute("zv").Value.Split(',');

                    string cellValue = "0.00";
                    foreach (string col in zeroValueInsertion)
                    {
                        uint cellStyleIndex = 0;
                        int colIndex = Convert.ToInt32(col);
                        if (rowElement.Attribute("style") != null)
                        {
                            string columnStyle = columnPositionList[col].Attribute("style").Value;
                            string stylekey = rowElement.Attribute("style").Value + columnStyle;
                            cellStyleIndex = GetStyleIndex(stylekey);
                        }

                        string currentCellReference = cellNames[colIndex - 1] + rowIndex.ToString();

                        OpenXMLCellHelper helper = new OpenXMLCellHelper();
                        helper.CellType = CellRenderType.Number;
                        helper.StyleIndex = cellStyleIndex;
                        helper.CellReference = currentCellReference;
                        helper.CellValue = cellValue;
                        cellDictionary.Add(colIndex - 1, helper);
                    }
                }

                // ev lists column numbers that get a styled cell with no value. These cells still
                // go through the same customization checks as the report cells.
                if (rowElement.Attribute("ev") != null && !string.IsNullOrEmpty(rowElement.Attribute("ev").Value))
                {
                    string[] emptyValueInsertion = rowElement.Attribute("ev").Value.Split(',');

                    string cellValue = string.Empty;
                    foreach (string col in emptyValueInsertion)
                    {
                        uint cellStyleIndex = 0;
                        int colIndex = Convert.ToInt32(col);
                        if (rowElement.Attribute("style") != null)
                        {
                            string columnStyle = columnPositionList[col].Attribute("style").Value;
                            string stylekey = rowElement.Attribute("style").Value + columnStyle;
                            cellStyleIndex = GetStyleIndex(stylekey);
                        }

                        string currentCellReference = cellNames[colIndex - 1] + rowIndex.ToString();

                        OpenXMLCellHelper helper = new OpenXMLCellHelper();

                        if (renderdBody && m_ExcelInteropTempReresh && m_InsideInteropUserCustomizations != null && m_CurrentUserCustomColMapping.TryGetValue(colIndex - 2, out string colTag) &&
                             m_InsideInteropUserCustomizations.TryGetValue(colTag, out UserCustomizationInterop interops) && interops != null &&
                             interops.Values.TryGetValue(rowTag, out UserCustomizationInterop reportCells) && reportCells != null)
                        {
                            helper.CellType = type;
                            helper.StyleIndex = cellStyleIndex;
                            helper.CellReference = currentCellReference;
                            reportCells.TranferRowIndex = (int)rowIndex;
                            reportCells.TranferCellIndex = colIndex;
                        }
                        else if (renderdBody && m_OpenXMLRefresh && m_CurrentUserCustomColMapping != null &&
                            m_CurrentUserCustomColMapping.TryGetValue(colIndex - 2, out colTag) &&
                            m_UserCustomizations.TryGetValue(rowTag, out Dictionary<string, Cell> columnCells) &&
                            columnCells.TryGetValue(colTag, out Cell customCell) && customCell != null)
                        {
                            customCell.CellReference = currentCellReference;
                            helper.CustomizeCell = customCell;
                        }
                        else
                        {
                            helper.CellType = CellRenderType.InlineString;
                            helper.StyleIndex = cellStyleIndex;
                            helper.CellReference = currentCellReference;
                            helper.CellValue = cellValue;
                        }
                        cellDictionary.Add(colIndex - 1, helper);
                    }
                }

                // Extra cells for this row are looked up with rowIndex + 1 and placed past
                // m_TotalReportColumn. With m_TotalReportColumn at 12, two cells get the column
                // names GetColumnName gives for 13 and 14, and the dictionary keys 11 and 12.
                if (renderdBody && m_OpenXMLRefresh && m_OutsideCellCustomization != null &&
                    m_OutsideCellCustomization.Count > 0)
                {
                    if (m_OutsideCellCustomization.TryGetValue((int)rowIndex + 1,
                        out List<Cell> customizedCells) && customizedCells != null)
                    {
                        int j = 0;
                        foreach (Cell customCell in customizedCells)
                        {
                            OpenXMLCellHelper helper = new OpenXMLCellHelper();
                            int lcolIndex = m_TotalReportColumn + j;
                            customCell.CellReference = ExcelStringHelper.GetColumnName(lcolIndex + 1) + rowIndex.ToString();
                            helper.CustomizeCell = customCell;
                            cellDictionary.Add(lcolIndex - 1, helper);
                            j++;
                        }
                    }
                }

                // Interop cell records are looked up with rowIndex itself. Each gets this row and
                // column m_TotalReportColumn plus its own ColumnIndex; nothing is written for
                // them.
                if (m_ExcelInteropTempReresh && m_OutsideInteropCellCustomization != null &&
                    m_OutsideInteropCellCustomization.Count > 0)
                {
                    if (m_OutsideInteropCellCustomization.TryGetValue((int)rowIndex,
                        out List<UserCustomizationInterop> customizedCells) && customizedCells != null)
                    {
                        foreach (UserCustomizationInterop customCell in customizedCells)
                        {
                            int lcolIndex = m_TotalReportColumn + customCell.ColumnIndex;
                            customCell.TranferRowIndex = (int)rowIndex;
                            customCell.TranferCellIndex = lcolIndex;
                        }
                    }
                }

                if (cellDictionary.Count > 0)
                {
                    // SpreadsheetML requires the cells of a row in column order, so the plans are
                    // written sorted by key after the column A tag cell. Only Number cells get a
                    // SUM formula, built over this row's formula row indexes in the cell's own
                    // column.
                    foreach (KeyValuePair<int, OpenXMLCellHelper> param in cellDictionary.OrderBy(param => param.Key))
                    {
                        string sumFormulaRowIndexes = string.Empty;
                        if (param.Value.CellType == CellRenderType.Number)
                        {
                            sumFormulaRowIndexes = GenerateSumFormula(cellNames, param.Key, formulaRowIndexes, string.Empty);
                        }
                        // Customized cells are written exactly as given; all other cells are built
                        // from their plan by RenderCellSAXNEW.
                        Cell openXmlCell = (param.Value.CustomizeCell == null) ? RenderCellSAXNEW(param.Value.CellType, param.Value.StyleIndex, param.Value.CellReference,
                                                                param.Value.CellValue, sumFormulaRowIndexes, rowTag) : param.Value.CustomizeCell;
                        if (openXmlCell != null)
                        {
                            cells.Add(openXmlCell);
                        }
                    }
                }


                if (rowElement.Attribute("hideRow") != null)
                {
                    // A hideRow value matching "True" hides the row without grouping it.
                    if (rowElement.Attribute("hideRow").Value.IsStringEqual("True"))
                    {
                        lastRow.Hidden = true;
                    }
                }

                if (rowElement.Attribute("grouprows") != null)
                {
                    // Grouped rows get outline level 1 and start hidden, so they collapse under
                    // their group.
                    if (rowElement.Attribute("grouprows").Value.IsStringEqual("True"))
                    {
                        lastRow.OutlineLevel = 1;
                        lastRow.Hidden = true;
                    }
                }

                // Construct row
                if (writer != null)
                {
                    // The Row element wraps the cells written here. With a null writer nothing is
                    // written, but the row is still registered and counted below, so later row
                    // indexes stay consistent.
                    writer.WriteStartElement(lastRow);
                    foreach (Cell c in cells)
                    {
                        writer.WriteElement(c);
                    }
                    writer.WriteEndElement();
                }
                try
                {
                    // A repeated tag, including the empty tag of untagged rows, throws here and is
                    // ignored, so the first row with each tag stays registered.
                    WorkpaperRows.Add(rowTag, lastRow);
                }
                catch (Exception)
                {

                }

                m_TotalRenderedRow++;

                return lastRow;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// A cell with no value and no SUM formula gets only its style and reference. The text
        /// "cellHeaderEmpty" produces a cell with style and reference but no content. Otherwise the
        /// type picks one of four forms: inline text, a formula without a cached value, a SUM
        /// formula with the report value cached, or a plain number.
        /// </summary>
        private Cell RenderCellSAXNEW(CellRenderType cellType, uint styleIndex, string cellReference, string cellValue, string formulaValue, string rowTag)
        {
            try
            {
                Cell newCell = new Cell();
                if (String.IsNullOrEmpty(cellValue) && String.IsNullOrEmpty(formulaValue))
                {
                    newCell = new Cell();
                    newCell.SetAttribute(new OpenXmlAttribute("", "s", "", styleIndex.ToString()));
                    newCell.SetAttribute(new OpenXmlAttribute("", "r", "", cellReference));
                }
                else
                {
                    if (!cellValue.IsStringEqual("cellHeaderEmpty"))
                    {
                        if (cellType == CellRenderType.InlineString && cellType != CellRenderType.InlineCellFormula &&
                            String.IsNullOrEmpty(formulaValue))
                        {
                            newCell.SetAttribute(new OpenXmlAttribute("", "t", "", "inlineStr"));
                            newCell.InlineString = new InlineString
                            {
                                Text = new Text
                                {
                                    Text = cellValue
                                }
                            };
                        }
                        else if (cellType == CellRenderType.InlineCellFormula)
                        {
                            // t="str" with no cached value leaves the formula result to be
                            // calculated when the workbook is opened.
                            newCell.SetAttribute(
                                new OpenXmlAttribute("", "t", "", "str"));
                            newCell.Append(new CellFormula(cellValue));
                        }
                        else if (!string.IsNullOrEmpty(formulaValue))
                        {
                            // Reached for Number cells that got a SUM formula; the report value is
                            // stored as the cached result until recalculation.
                            newCell.Append(new CellFormula(formulaValue));
                            newCell.CellValue = new CellValue(cellValue);
                        }
                        else if (cellType == CellRenderType.Number)
                        {
                            newCell.SetAttribute(
                                new OpenXmlAttribute("", "t", "", "n"));
                            newCell.CellValue = new CellValue(cellValue);
                        }
                    }

                    newCell.SetAttribute(
                        new OpenXmlAttribute("", "s", "", styleIndex.ToString()));
                    newCell.SetAttribute(new OpenXmlAttribute("", "r", "", cellReference));
                }

                return newCell;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #region Experimental

        /// <summary>
        /// Copies the existing children of the columns element until its end tag, then appends new
        /// width definitions. For firm templates and reports, copied columns starting at 6 or 7,
        /// and elements that are not columns, are skipped. Column 6 is then written at 75 or 32
        /// plus 0.71, followed by one column per user column from column 7 on. A type value that is
        /// not a WorkpaperTypeInFund name makes Enum.Parse throw.
        /// </summary>
        public void UpdateColumnWidth(OpenXmlReader reader, OpenXmlWriter writer,
           XElement reportXML, XElement parameterXmlForSingleReport)
        {
            using (new FunctionTimer())
            {
                try
                {
                    while (reader.Read())
                    {
                        // The first end element is the parent's closing tag, so reading stops
                        // without consuming elements that follow the column list.
                        if (reader.IsEndElement)
                            break;

                        OpenXmlElement element = reader.LoadCurrentElement();

                        Column formula = element as Column;
                        if (parameterXmlForSingleReport.Attribute("type") != null)
                        {
                            if ((WorkpaperTypeInFund)Enum.Parse(typeof(WorkpaperTypeInFund), parameterXmlForSingleReport.Attribute("type").Value) == WorkpaperTypeInFund.FirmTemplate
                                || CommonFunctions.IsReport(parameterXmlForSingleReport.Attribute("type").Value))
                            {
                                if (formula == null || (uint)formula.Min == 6 || (uint)formula.Min == 7)
                                {
                                    continue;
                                }
                                writer.WriteElement(element);
                            }
                            else if ((WorkpaperTypeInFund)Enum.Parse(typeof(WorkpaperTypeInFund), parameterXmlForSingleReport.Attribute("type").Value) != WorkpaperTypeInFund.FirmTemplate)
                            {
                                writer.WriteElement(element);
                            }
                        }
                        else
                        {
                            writer.WriteElement(element);
                        }

                    }

                    double excelCol25Width = 0.71;

                    // User columns come from the usercolumns parameter, or, when that is empty,
                    // from the body columns other than those tagged NameCol and DescCol.
                    var columngroup = ParameterXmlHelper.GetParameterElementsByName(parameterXmlForSingleReport, "usercolumns").Elements();
                    if (columngroup.Count() == 0)
                    {
                        columngroup = (reportXML.Element("layout").Element("reportBody").Element("columns").Elements("column").Where(p => p.Attribute("tag") != null && !p.Attribute("tag").Value.IsStringEqual("NameCol") && !p.Attribute("tag").Value.IsStringEqual("DescCol")));

                    }

                    if (parameterXmlForSingleReport.Attribute("type") != null
                        && (WorkpaperTypeInFund)Enum.Parse(typeof(WorkpaperTypeInFund), parameterXmlForSingleReport.Attribute("type").Value) == WorkpaperTypeInFund.FirmTemplate)
                    {
                        Column col25 = new Column()
                        {
                            Min = (UInt32Value)6U,
                            Max = (UInt32Value)6U,
                            CustomWidth = (BooleanValue)true,
                            Width = (DoubleValue)75 + excelCol25Width
                        };
                        writer.WriteElement(col25);
                    }
                    else if (parameterXmlForSingleReport.Attribute("type") != null && CommonFunctions.IsReport(parameterXmlForSingleReport.Attribute("type").Value))
                    {
                        Column col25 = new Column()
                        {
                            Min = (UInt32Value)6U,
                            Max = (UInt32Value)6U,
                            CustomWidth = (BooleanValue)true,
                            Width = (DoubleValue)32 + excelCol25Width
                        };
                        writer.WriteElement(col25);
                    }

                    // Width columns start at 7 and take one number each. Widths of 12 and 15 in
                    // colWidth become columns 7 and 8 at 12.71 and 15.71, and a column without
                    // colWidth gets width 0.
                    uint j = 7;
                    foreach (XElement curCell in columngroup)
                    {
                        double excelWidth = 0;
                        if (curCell.Attribute("colWidth") != null)
                        {
                            excelWidth = Convert.ToDouble(curCell.Attribute("colWidth").Value) + excelCol25Width;
                        }
                        Column col = new Column()
                        {
                            Min = (UInt32Value)j,
                            Max = (UInt32Value)j,
                            Width = excelWidth,
                            CustomWidth = (BooleanValue)true
                        };

                        j++;

                        writer.WriteElement(col);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Error in update column widths : " + ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes a new PageSetup carrying only BlackAndWhite, FitToHeight and Orientation from the
        /// given setup; all other settings of renderPageSetup are not written. The reader is not
        /// advanced here.
        /// </summary>
        public void UpdatePageSetup(OpenXmlReader reader, OpenXmlWriter writer,
          PageSetup renderPageSetup)
        {
            try
            {

                PageSetup pageSetup = new PageSetup
                {
                    BlackAndWhite = renderPageSetup.BlackAndWhite,
                    FitToHeight = renderPageSetup.FitToHeight,
                    Orientation = renderPageSetup.Orientation
                };
                writer.WriteElement(pageSetup);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }
        #endregion

        /// <summary>
        /// Ensures the workbook has a shared string part and table, creating empty ones when
        /// missing. Each existing item is then recorded by position in both maps, counting on from
        /// SharedStringsCount.
        /// </summary>
        private void BuildSharedStringIndexes(SpreadsheetDocument spDoc)
        {
            using (new FunctionTimer())
            {
                try
                {
                    WorkbookPart wbPart = spDoc.WorkbookPart;

                    SharedStringTablePart stringTablePart = wbPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
                    if (stringTablePart == null)
                        stringTablePart = wbPart.AddNewPart<SharedStringTablePart>();

                    sharedStringTable = stringTablePart.SharedStringTable;
                    if (sharedStringTable == null)
                    {
                        sharedStringTable = new SharedStringTable();
                        stringTablePart.SharedStringTable = sharedStringTable;
                    }

                    foreach (var item in sharedStringTable.Elements<SharedStringItem>())
                    {
                        SharedStringIndexes.Add(item.Text.Text, SharedStringsCount.ToString());
                        ValueBySharedStringIndex.Add(SharedStringsCount.ToString(), item.Text.Text);
                        SharedStringsCount++;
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
        /// An unknown key falls back to the value of the first entry in StyleIndexes; an empty map
        /// makes First throw InvalidOperationException.
        /// </summary>
        private uint GetStyleIndex(string styleKey)
        {
            uint styleIndex = 0;

            if (StyleIndexes.TryGetValue(styleKey, out styleIndex))
            {
                return styleIndex;
            }

            var defaultStyle = StyleIndexes.First();
            return defaultStyle.Value;
        }

        /// <summary>
        /// Moves each rendered row below the row named by its ptag attribute, child rows included.
        /// </summary>
        /// <param name="sheetData">Sheet data holding the rendered rows</param>
        /// <param name="MovedRows">Row elements to be moved</param>
        private void MoveRows(SheetData sheetData, IEnumerable<XElement> MovedRows)
        {
            try
            {
                // Each row element needs tag and ptag attributes, or reading Value throws.
                foreach (XElement row in MovedRows)
                {


                    string tag = row.Attribute("tag").Value;

                    Row rowNode = GetOpenXMLRow(tag);
                    tag = row.Attribute("ptag").Value;
                    Row prevNode = GetOpenXMLRow(tag);

                    // The row moves only when both tags were registered and it is not already the
                    // next row after its parent. For example, a row registered with index 9 whose
                    // ptag row has index 5 is placed right after that row. Its RowIndex attribute
                    // stays 9.
                    if (rowNode != null && prevNode != null)
                    {
                        Row next = prevNode.NextSibling<Row>();

                        if (rowNode != next)
                        {
                            // The OpenXML SDK refuses to insert an element that still has a
                            // parent, so the row is detached before InsertAfter.
                            sheetData.RemoveChild<Row>(rowNode);

                            sheetData.InsertAfter(rowNode, prevNode);
                        }
                    }

                    // Elements returns an empty sequence rather than null, so only the presence of
                    // a childrows element matters. Child rows are moved after their parent, each
                    // relative to its own ptag.
                    if (row.Element("childrows") != null && row.Element("childrows").Elements("row") != null)
                    {
                        IEnumerable<XElement> lstForChildRows = row.Element("childrows").Elements("row");
                        MoveRows(sheetData, lstForChildRows);

                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// Returns null for a tag that no rendered row of the current sheet carries.
        /// </summary>
        private Row GetOpenXMLRow(string tagToMatch)
        {
            try
            {
                Row row = null;
                if (WorkpaperRows.TryGetValue(tagToMatch, out row))
                {
                    return row;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Overwrites the target with the "Report" template, copies cell formats and sets
        /// EmptyReport to true. It then writes the given parameter XML to the parameter sheet and
        /// saves; no report rows are rendered.
        /// </summary>
        public void RenderEmptyWorkpaper(string excelFilePath, XElement allReportsParameterXml, byte[] arrReportStyles)
        {
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    byte[] arrWorkpaperTemplate = ResourceHelper.GetStream("Report");
                    if (File.Exists(excelFilePath))
                    {
                        File.Delete(excelFilePath);
                    }

                    File.WriteAllBytes(excelFilePath, arrWorkpaperTemplate);
                    ExcelCommonFunctions.CopyCellFormats(excelFilePath);
                    using (SpreadsheetDocument document = SpreadsheetDocument.Open(excelFilePath, true))
                    {
                        CommonFunctions.SetCustomProperty("EmptyReport", true, PropertyTypes.YesNo, document);



                        OpenXmlParameterSheetWriter parameterSheetWriter = new OpenXmlParameterSheetWriter(OpenXmlParameterSheetHelper.GetParameterSheet(document));
                        parameterSheetWriter.WriteParameterSheet(new List<XElement>() { allReportsParameterXml });

                        document.WorkbookPart.Workbook.Save();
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
        /// Renders into the existing file at the path without copying a template, and without
        /// writing the default document properties.
        /// </summary>
        public void InsertSheetInWorkpaper(string excelFilePath, byte[] arrReportStyles, List<XElement> instanceXMLList, List<XElement> parameterXMLList)
        {
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    ExcelCommonFunctions.CopyCellFormats(excelFilePath);
                    StyleIndexes = ExcelCommonFunctions.GetStyleIndexes(excelFilePath);
                    RenderMultipleSheet(excelFilePath, instanceXMLList, parameterXMLList, false);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Starts from the "TBViewWorkPaper" template, replacing any existing file, and renders
        /// every instance into its named sheet with the default document properties.
        /// </summary>
        public void RenderWorkpaper(string excelFilePath, byte[] arrReportStyles, List<XElement> instanceXMLList, List<XElement> parameterXMLList)
        {
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    byte[] arrWorkpaperTemplate = ResourceHelper.GetStream("TBViewWorkPaper");
                    if (File.Exists(excelFilePath))
                    {
                        File.Delete(excelFilePath);
                    }

                    File.WriteAllBytes(excelFilePath, arrWorkpaperTemplate);
                    ExcelCommonFunctions.CopyCellFormats(excelFilePath);
                    StyleIndexes = ExcelCommonFunctions.GetStyleIndexes(excelFilePath);
                    RenderMultipleSheet(excelFilePath, instanceXMLList, parameterXMLList, true);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Starts from the "Report" template, replacing any existing file, and renders one report
        /// into the output sheet.
        /// </summary>
        public void RenderReport(string excelFilePath, byte[] arrReportStyles, XElement reportXML, XElement parameterXML)
        {
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    byte[] arrWorkpaperTemplate = ResourceHelper.GetStream("Report");
                    if (File.Exists(excelFilePath))
                    {
                        File.Delete(excelFilePath);
                    }

                    File.WriteAllBytes(excelFilePath, arrWorkpaperTemplate);
                    ExcelCommonFunctions.CopyCellFormats(excelFilePath);
                    StyleIndexes = ExcelCommonFunctions.GetStyleIndexes(excelFilePath);
                    RenderOpenXMLSAX(excelFilePath, reportXML, parameterXML);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the document properties that identify the workpaper. Workpaper Type is "AOTB"
        /// only for AccountOnlyTrialBalance and empty otherwise. The tbglobalguid and wpguid
        /// parameter values are wrapped in braces, so a value abc becomes "{abc}", and a missing
        /// parameter gives an empty property. A missing type attribute or parameters element
        /// throws, which is shown, traced and rethrown.
        /// </summary>
        private static void SetDefaultCDP(SpreadsheetDocument document, XElement parameterXML)
        {
            try
            {
                string currentDBName = string.Empty;

                string type = string.Empty;
                string version = "40";
                if (((WorkpaperTypeInFund)Enum.Parse(typeof(WorkpaperTypeInFund), parameterXML.Attribute("type").Value)) ==
                    WorkpaperTypeInFund.AccountOnlyTrialBalance)
                {
                    type = "AOTB";
                }

                XElement tbGlobalGuidParameterNode = parameterXML.Element("parameters").Elements("parameter").FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("tbglobalguid"));
                if (tbGlobalGuidParameterNode != null)
                {
                    currentDBName = "{" + tbGlobalGuidParameterNode.Attribute("value").Value + "}";
                }

                XElement wpguidParameterNode = parameterXML.Element("parameters").Elements("parameter").FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("wpguid"));
                string wpguid = string.Empty;
                if (wpguidParameterNode != null)
                {
                    wpguid = "{" + wpguidParameterNode.Attribute("value").Value + "}";
                }

                CommonFunctions.SetCustomProperty("TBGUID", currentDBName, PropertyTypes.Text, document);
                CommonFunctions.SetCustomProperty("Workpaper GUID", wpguid, PropertyTypes.Text, document);
                CommonFunctions.SetCustomProperty("Workpaper Type", type, PropertyTypes.Text, document);
                CommonFunctions.SetCustomProperty("Version", version, PropertyTypes.Text, document);
                CommonFunctions.SetCustomProperty("EmptyReport", false, PropertyTypes.YesNo, document);
                CommonFunctions.SetCustomProperty("EnhancedReport", true, PropertyTypes.YesNo, document);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// Checks whether the input is a valid SUMIF/PDIFF function.
        /// e.g. 11<>15 is valid, 11<> is invalid, <>15 is invalid, <> is invalid.
        /// </summary>
        /// <param name="cellValue"></param>
        /// <returns></returns>
        public bool checkValidFunction(string cellValue)
        {
            try
            {
                // One known prefix is stripped, then all leading "(" and trailing ")".
                // "PDIFF(11<>15)" becomes "11<>15", which splits into "11" and "15" and is valid;
                // "PDIFF(11<>)" leaves an empty second part and is not. Text without "<>", such as
                // "SUM(A1)", is always accepted, and text that is empty after stripping is
                // rejected. Only the first two parts of the split are checked.
                if (cellValue.Trim().ToUpper().StartsWith("PDIFF"))
                    cellValue = cellValue.Replace("PDIFF", "");
                else if (cellValue.Trim().ToUpper().StartsWith("APDIFF"))
                    cellValue = cellValue.Replace("APDIFF", "");
                else if (cellValue.Trim().ToUpper().StartsWith("DDIFF"))
                    cellValue = cellValue.Replace("DDIFF", "");
                else if (cellValue.Trim().ToUpper().StartsWith("ADDIFF"))
                    cellValue = cellValue.Replace("ADDIFF", "");

                cellValue = cellValue.TrimEnd(')').TrimStart('(');

                if (!string.IsNullOrEmpty(cellValue))
                {
                    if (cellValue.Contains("<>"))
                    {
                        string[] arrayRanges = Regex.Split(cellValue, "<>");

                        if (!string.IsNullOrEmpty(arrayRanges[0]) && !string.IsNullOrEmpty(arrayRanges[1]))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Generates SUM formula for each column.
        /// </summary>
        /// <param name="cellNames"></param>
        /// <param name="cIndex"></param>
        /// <param name="formulaRowIndexes"></param>
        /// <param name="formulaValue"></param>
        /// <returns></returns>
        private static string GenerateSumFormula(List<string> cellNames, int cIndex, string formulaRowIndexes, string formulaValue)
        {
            // Applies the row indexes to the column named cellNames[cIndex]. With name F: "12:15"
            // gives "SUM(F12:F15)", "3,7" gives "SUM(F3,F7)", and "5:7,10" gives "SUM(F5:F7,F10)".
            // Empty indexes return formulaValue unchanged. An error is shown in a message box and
            // the string built so far is returned.
            try
            {
                if (!string.IsNullOrEmpty(formulaRowIndexes))
                {
                    if (formulaRowIndexes.Contains(':'))
                    {
                        foreach (string s in formulaRowIndexes.Split(':'))
                        {
                            if (s.Contains(","))
                            {
                                foreach (string t in s.Split(','))
                                    formulaValue += cellNames[cIndex] + t + ",";

                                formulaValue = formulaValue.TrimEnd(',');
                                formulaValue += ":";
                            }
                            else
                                formulaValue += cellNames[cIndex] + s + ":";
                        }
                        formulaValue = formulaValue.TrimEnd(':');
                    }
                    else if (formulaRowIndexes.Contains(","))
                    {
                        foreach (string s in formulaRowIndexes.Split(','))
                            formulaValue += cellNames[cIndex] + s + ",";
                        formulaValue = formulaValue.TrimEnd(',');
                    }
                    else
                        formulaValue += cellNames[cIndex] + formulaRowIndexes;
                }

                if (!string.IsNullOrEmpty(formulaValue))
                    formulaValue = "SUM(" + formulaValue + ")";
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return formulaValue;
        }

        /// <summary>
        /// Generates "," & ":" separated string of row indexes based on the label tags - given in the sumFormulaTags attribute.
        /// </summary>
        /// <param name="rowElement">XElement which contains row related information.</param>
        /// <returns></returns>
        private string GenerateFormulaRowIndexes(XElement rowElement)
        {
            // Resolves each tag in sumFormulaTags to its registered row index, skipping unknown
            // tags, and joins consecutive indexes into ranges. For rows 5, 6, 7 and 10 the text
            // grows as "5,", then "5:", then "5:", then "5:7,10," and finally "5:7,10". Rows 5 and
            // 6 alone give "5:6". Ranges form only when the tags are listed in ascending row
            // order.
            string formulaRowIndexes = string.Empty;
            try
            {
                if (rowElement.Attribute("sumFormulaTags") != null && !string.IsNullOrEmpty(rowElement.Attribute("sumFormulaTags").Value))
                {
                    string[] sumFormulaTags = rowElement.Attribute("sumFormulaTags").Value.Split(',');
                    uint prevIndex = 0;
                    bool isColon = false;
                    foreach (string tag in sumFormulaTags)
                    {
                        Row currentOpenXMLRow = null;
                        if (WorkpaperRows.TryGetValue(tag, out currentOpenXMLRow))
                        {

                            if (prevIndex != 0 && prevIndex == currentOpenXMLRow.RowIndex - 1)
                            {
                                formulaRowIndexes = formulaRowIndexes.TrimEnd(',').TrimEnd(':') + ":";
                                isColon = true;
                            }
                            else
                            {
                                if (prevIndex != 0 && isColon)
                                {
                                    formulaRowIndexes += prevIndex + ",";
                                    isColon = false;
                                }
                                formulaRowIndexes += currentOpenXMLRow.RowIndex + ",";
                            }
                            prevIndex = currentOpenXMLRow.RowIndex;
                        }
                    }
                    if (formulaRowIndexes.ToString().EndsWith(':'.ToString()))
                        formulaRowIndexes += prevIndex;
                    else
                        formulaRowIndexes = formulaRowIndexes.TrimEnd(',');


                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return formulaRowIndexes;
        }

        #endregion OpenXML Render

        #region OpenXML Custom Parts

        /// <summary>
        /// Reads the whole instanceXML part as text through GetCustomXmlPart and writes it to the
        /// side file. A null result leaves an empty file, because StreamWriter.Write ignores a null
        /// string.
        /// </summary>
        [Obsolete("Replaced by new version of OpenXmlRender.SaveCustomXMLPartInFile()")]
        public static void SaveCustomXMLPartInFile_Old(string excelFilePath)
        {
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    string customXMLFileName = CommonFunctions.GetCustomXMLFileName(excelFilePath);
                    if (File.Exists(customXMLFileName))
                        File.Delete(customXMLFileName);

                    string customXML = GetCustomXmlPart(excelFilePath);

                    using (StreamWriter writer = new StreamWriter(CommonFunctions.GetCustomXMLFileName(excelFilePath)))
                    {
                        using (new FunctionTimer("writer.Write(customXML"))
                        {
                            writer.Write(customXML);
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
        /// Reads the side file as text and writes it into a new instanceXML part through the string
        /// overload, then saves the workbook. A missing side file leaves the workbook unchanged.
        /// </summary>
        [Obsolete("Replaced by new version of OpenXMLRender.SetCustomXMLPartFromFile(string)")]
        public static void SetCustomXMLPartFromFile_Old(string excelFilePath)
        {
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    string customXMLFileName = CommonFunctions.GetCustomXMLFileName(excelFilePath);
                    if (File.Exists(customXMLFileName))
                    {
                        string customXML = null;
                        using (StreamReader reader = new StreamReader(customXMLFileName))
                        {
                            customXML = reader.ReadToEnd();
                            using (SpreadsheetDocument spDoc = SpreadsheetDocument.Open(excelFilePath, true))
                            {

                                GaldalinTrace.WriteLine("Inserting Custom Xml Part Start");
                                OpenXMLRender.AddCustomXmlPart(spDoc.WorkbookPart, customXML);
                                GaldalinTrace.WriteLine("Inserting Custom Xml Part End");
                                spDoc.WorkbookPart.Workbook.Save();
                            }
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
        /// The large-stream setting chooses between the streamed payload built by
        /// ConstructCustomXmlPart and a compressed string from the shared helper. Either way the
        /// part is replaced and the workbook part saved.
        /// </summary>
        public void AddCustomXML(string excelFilePath, List<XElement> reportXML)
        {
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    using (SpreadsheetDocument spDoc = SpreadsheetDocument.Open(excelFilePath, true))
                    {
                        if (Configuration.UseLargeStreamFactory)
                        {
                            OpenXMLRender.AddCustomXmlPart(spDoc.WorkbookPart, reportXML);
                        }
                        else
                        {
                            OpenXMLRender.AddCustomXmlPart(spDoc.WorkbookPart, ExcelCommonFunctions.GetCompressedStringFromXML(reportXML));
                        }

                        using (new ScopeTimer("WorkbookPart.Workbook.Save()"))
                        {
                            spDoc.WorkbookPart.Workbook.Save();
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
        /// The streamed path unwraps a WorkBook element itself, inside ConstructCustomXmlPart, so
        /// only the string path unwraps it here before compressing the report list.
        /// </summary>
        public static void AddCustomXML(string excelFilePath, XElement reportXML)
        {
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    using (SpreadsheetDocument spDoc = SpreadsheetDocument.Open(excelFilePath, true))
                    {
                        if (Configuration.UseLargeStreamFactory)
                        {
                            OpenXMLRender.AddCustomXmlPart(spDoc.WorkbookPart, reportXML);
                        }
                        else
                        {
                            List<XElement> reportXMLList = new List<XElement>();

                            if (reportXML.Name == WorkbookElementName)
                            {
                                foreach (XElement _report in reportXML.Elements())
                                {
                                    reportXMLList.Add(_report);
                                }
                            }
                            else
                            {
                                reportXMLList.Add(reportXML);
                            }

                            OpenXMLRender.AddCustomXmlPart(spDoc.WorkbookPart, ExcelCommonFunctions.GetCompressedStringFromXML(reportXMLList));
                        }

                        spDoc.WorkbookPart.Workbook.Save();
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
        /// Uses the same part and properties layout as the stream overload, but writes the given
        /// text raw, without escaping, as UTF-8 after removing the old part with the older delete
        /// method.
        /// </summary>
        [Obsolete("Replaced by OpenXMLRender.AddCustomXmlPart(WorkbookPart,XElement)")]
        public static void AddCustomXmlPart(WorkbookPart wbPart, string customXmlPartXML)
        {
            try
            {
                DeleteCustomXmlPart(wbPart);
                CustomXmlPart customXmlPart = wbPart.AddCustomXmlPart(CustomXmlPartType.CustomXml);
                CustomXmlPropertiesPart customXmlPropertiesPart = customXmlPart.AddNewPart<CustomXmlPropertiesPart>("rId1");
                DataStoreItem dataStoreItem1 = new DataStoreItem() { ItemId = "{B0E51AFB-26F8-4723-8C10-EA5D06383F37}" };
                dataStoreItem1.AddNamespaceDeclaration("ds", "http://schemas.openxmlformats.org/officeDocument/2006/customXml");
                SchemaReferences schemaReferences1 = new SchemaReferences();

                dataStoreItem1.Append(schemaReferences1);

                customXmlPropertiesPart.DataStoreItem = dataStoreItem1;

                using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(customXmlPart.GetStream(FileMode.Create), System.Text.Encoding.UTF8))
                {
                    writer.WriteRaw(customXmlPartXML);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads the full text of each custom part and deletes only the first one containing
        /// "instanceXML" anywhere in its text.
        /// </summary>
        [Obsolete("Replaced by CustomXmlPartHelper.DeleteCustomXmlPart(WorkbookPart,string)")]
        private static void DeleteCustomXmlPart(WorkbookPart wbPart)
        {
            try
            {
                string customXmlContent = null;
                List<CustomXmlPart> xmlParts = wbPart.CustomXmlParts.ToList();
                if (xmlParts != null && xmlParts.Count > 0)
                {
                    foreach (CustomXmlPart cxPart in xmlParts)
                    {
                        using (System.IO.TextReader tr = new System.IO.StreamReader(cxPart.GetStream()))
                        {
                            customXmlContent = tr.ReadToEnd();
                        }

                        if (!string.IsNullOrEmpty(customXmlContent) && customXmlContent.Contains(RootElementName))
                        {
                            wbPart.DeletePart(cxPart);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Opens the file editable and returns the text of the first custom part containing
        /// "instanceXML". It returns null when the file is missing or the workbook has no custom
        /// parts.
        /// </summary>
        [Obsolete("Replaced by CustomXmlPartHelper.GetCustomXmlPart(SpreadsheetDocument) which returns OpenXml.Packaging.CustomXmlPart rather than string")]
        public static String GetCustomXmlPart(String excelfilePath)
        {
            using (new FunctionTimer(excelfilePath))
            {
                try
                {
                    String customXmlContent = null;
                    if (File.Exists(excelfilePath))
                    {
                        using (SpreadsheetDocument spDoc = SpreadsheetDocument.Open(excelfilePath, true))
                        {
                            WorkbookPart wbPart = spDoc.WorkbookPart;

                            if (wbPart != null)
                            {
                                List<CustomXmlPart> xmlParts = wbPart.CustomXmlParts.ToList();
                                if (xmlParts != null && xmlParts.Count > 0)
                                {
                                    foreach (CustomXmlPart cxPart in xmlParts)
                                    {
                                        customXmlContent = null;
                                        using (System.IO.TextReader tr = new System.IO.StreamReader(cxPart.GetStream()))
                                        {
                                            customXmlContent = tr.ReadToEnd();
                                        }

                                        if (!string.IsNullOrEmpty(customXmlContent) &&
                                            customXmlContent.Contains(RootElementName))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return customXmlContent;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same search as the path overload, on a package the caller already has open and keeps
        /// owning.
        /// </summary>
        [Obsolete("Replaced by CustomXmlPartHelper.GetCustomXmlPart(SpreadsheetDocument) which returns OpenXml.Packaging.CustomXmlPart rather than string")]
        public static String GetCustomXmlPart(SpreadsheetDocument spDoc)
        {
            using (new FunctionTimer("GetCustomXmlPart"))
            {
                String customXmlContent = null;
                try
                {
                    WorkbookPart wbPart = spDoc.WorkbookPart;

                    if (wbPart != null)
                    {
                        List<CustomXmlPart> xmlParts = wbPart.CustomXmlParts.ToList();
                        if (xmlParts != null && xmlParts.Count > 0)
                        {
                            foreach (CustomXmlPart cxPart in xmlParts)
                            {
                                customXmlContent = null;
                                using (System.IO.TextReader tr = new System.IO.StreamReader(cxPart.GetStream()))
                                {
                                    customXmlContent = tr.ReadToEnd();
                                }

                                if (!string.IsNullOrEmpty(customXmlContent) &&
                                    customXmlContent.Contains(RootElementName))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                return customXmlContent;
            }
        }

        #endregion

        #region OpenXML Worksheet Rendering

        /// <summary>
        /// This method is used to render out te multi sheets (FGSV, FSGSV) workpapers
        /// </summary>
        /// <param name="excelFilePath">The path where the report needs to be stored</param>
        /// <param name="instanceXMLList">An array of elements containing the report XML </param>
        /// <param name="allReportsParameterXml">An array of elements containing the parameter XML</param>
        /// <param name="insertDefaultCDP">Whether the default document properties are written</param>
        private void RenderMultipleSheet(string excelFilePath, List<XElement> instanceXMLList, List<XElement> allReportsParameterXml, bool insertDefaultCDP)
        {
            // Instance and parameter lists are paired by position. The first parameter element
            // supplies the default document properties, and the full list goes to the parameter
            // sheet.
            using (new FunctionTimer(excelFilePath))
            {
                try
                {
                    string sheetName = null;
                    WorksheetPart worksheetPart = null;
                    int index = 0;

                    using (SpreadsheetDocument spDoc = SpreadsheetDocument.Open(excelFilePath, true))
                    {
                        // Rendering happens only when the EnhancedReport property is absent, and
                        // the property is set before rendering. A package that already carries it
                        // is left unchanged and is not saved.
                        if (CommonFunctions.GetCustomProperty("EnhancedReport", PropertyTypes.YesNo, spDoc) == null)
                        {
                            //Apply number formats
                            ExcelCommonFunctions.SetNumberFormatStyle(spDoc);

                            CommonFunctions.SetCustomProperty("EnhancedReport", true, PropertyTypes.YesNo, spDoc);

                            if (insertDefaultCDP)
                            {
                                SetDefaultCDP(spDoc, allReportsParameterXml[0]);
                            }

                            foreach (XElement instanceXML in instanceXMLList)
                            {
                                // Clearing the registry per sheet keeps sumFormulaTags and row
                                // moves within the sheet being rendered.
                                WorkpaperRows.Clear();
                                sheetName = instanceXML.Attribute("name").Value;
                                worksheetPart = OpenXMLExtensionFunctions.GetWorkSheetpart(spDoc, sheetName);
                                if (worksheetPart != null)
                                {
                                    RenderOpenXMLSAX(spDoc.WorkbookPart, worksheetPart, instanceXML, allReportsParameterXml[index]);
                                }
                                // The index advances even when no sheet matches the name, so later
                                // instances stay paired with their own parameter element.
                                index += 1;
                            }
                            // Create another worksheetPart to write parameter xml's
                            OpenXmlParameterSheetWriter parameterSheetWriter =
                                new OpenXmlParameterSheetWriter(OpenXmlParameterSheetHelper.GetParameterSheet(spDoc));
                            parameterSheetWriter.WriteParameterSheet(allReportsParameterXml);

                            spDoc.WorkbookPart.Workbook.Save();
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
        /// Opens the file editable, renders into it and disposes the package when the using block
        /// ends. Errors are shown in a message box, traced and rethrown.
        /// </summary>
        private void RenderOpenXMLSAX(String excelfilePath, XElement instanceXML, XElement allReportsParameterXml)
        {
            try
            {
                using (SpreadsheetDocument spDoc = SpreadsheetDocument.Open(excelfilePath, true))
                {
                    try
                    {

                        RenderOpenXMLSAX(spDoc, instanceXML, allReportsParameterXml);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {

                throw;
            }

        }

        /// <summary>
        /// Applies number formats and the default document properties, then renders into the output
        /// sheet. The sheet is renamed to the parameter XML's name attribute when the instance has
        /// a name attribute. Finally it writes this report's parameters to the parameter sheet and
        /// saves.
        /// </summary>
        private void RenderOpenXMLSAX(SpreadsheetDocument spDoc, XElement instanceXML, XElement allReportsParameterXml)
        {
            using (new FunctionTimer())
            {
                try
                {
                    //Apply number formats
                    ExcelCommonFunctions.SetNumberFormatStyle(spDoc);

                    SetDefaultCDP(spDoc, allReportsParameterXml);

                    WorksheetPart worksheetPart = OpenXMLExtensionFunctions.GetWorkSheetpart(spDoc, ResourceHelper.GetString("ExcelReportOutputSheetName"));

                    if (instanceXML.Attribute("name") != null)
                    {
                        String workSheetName = String.Empty;
                        workSheetName = allReportsParameterXml.Attribute("name").Value;
                        // Only the first sheet whose name matches the output sheet name is
                        // renamed.
                        foreach (Sheet s in spDoc.WorkbookPart.Workbook.Sheets)
                        {
                            if (s.Name.Value.IsStringEqual(ResourceHelper.GetString("ExcelReportOutputSheetName")))
                            {
                                s.Name.Value = workSheetName;
                                break;
                            }
                        }
                    }

                    RenderOpenXMLSAX(spDoc.WorkbookPart, worksheetPart, instanceXML, allReportsParameterXml);

                    // Create another worksheetPart to write parameter xml's
                    OpenXmlParameterSheetWriter parameterSheetWriter =
                        new OpenXmlParameterSheetWriter(OpenXmlParameterSheetHelper.GetParameterSheet(spDoc));
                    parameterSheetWriter.WriteParameterSheet(new List<XElement>() { allReportsParameterXml });

                    spDoc.WorkbookPart.Workbook.Save();

                }

                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds the column A tag cell. Unlike RenderCellSAXNEW, an empty value still goes through
        /// the type branches, so an InlineString cell gets an empty inline string.
        /// "cellHeaderEmpty" produces a cell with only a style and a reference.
        /// </summary>
        private Cell RenderCellSAX(CellRenderType cellType, uint styleIndex, string cellReference, string cellValue, string formulaValue)
        {
            try
            {
                Cell newCell = new Cell();
                if (!cellValue.IsStringEqual("cellHeaderEmpty"))
                {
                    if (cellType == CellRenderType.InlineString && cellType != CellRenderType.InlineCellFormula &&
                            String.IsNullOrEmpty(formulaValue))
                    {
                        newCell.SetAttribute(new OpenXmlAttribute("", "t", "", "inlineStr"));
                        newCell.InlineString = new InlineString
                        {
                            Text = new Text
                            {
                                Text = cellValue
                            }
                        };
                    }
                    else if (cellType == CellRenderType.InlineCellFormula)
                    {
                        newCell.SetAttribute(
                            new OpenXmlAttribute("", "t", "", "str"));
                        newCell.Append(new CellFormula(cellValue));
                    }
                    else if (!string.IsNullOrEmpty(formulaValue))
                    {
                        newCell.Append(new CellFormula(formulaValue));
                        newCell.CellValue = new CellValue
                        {
                            Text = cellValue
                        };
                    }
                    else if (cellType == CellRenderType.Number)
                    {
                        newCell.SetAttribute(
                            new OpenXmlAttribute("", "t", "", "n"));
                        newCell.CellValue = new CellValue
                        {
                            Text = cellValue
                        };
                    }
                }

                newCell.SetAttribute(
                    new OpenXmlAttribute("", "s", "", styleIndex.ToString()));
                newCell
                    .SetAttribute(new OpenXmlAttribute("", "r", "", cellReference));


                return newCell;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Picks the "TempFundTB" template for the two fund summary views and "TempReport"
        /// otherwise, writes it over the path and opens it editable. It then enables interop
        /// position stamping with the outside-row map and renders. The finally block always closes
        /// the document with a save, even when rendering failed.
        /// </summary>
        public void CreateTempWorkpaper(string filePath, string defName,
            XElement parameterXML, XElement instanceXML,
            Dictionary<string, UserCustomizationInterop> insideInteropUserCustomizations,
            Dictionary<int, List<UserCustomizationInterop>> outsideInteropCellCustomization,
            Dictionary<int, List<UserCustomizationInterop>> outsideInteropRowCustomization)
        {
            using (new FunctionTimer(filePath))
            {
                try
                {
                    byte[] arrWorkpaperTemplate = null;
                    if (defName.IsStringEqual("FUND GROUP SUMMARY VIEW") ||
                        defName.IsStringEqual("FUND SUB GROUP SUMMARY VIEW"))
                    {
                        arrWorkpaperTemplate = ResourceHelper.GetStream("TempFundTB");
                    }
                    else
                    {
                        arrWorkpaperTemplate = ResourceHelper.GetStream("TempReport");
                    }

                    File.WriteAllBytes(filePath, arrWorkpaperTemplate);
                    ExcelCommonFunctions.CopyCellFormats(filePath);
                    StyleIndexes = ExcelCommonFunctions.GetStyleIndexes(filePath);

                    m_WorpaperDocument = SpreadsheetDocument.Open(filePath, true);
                    m_ExcelInteropTempReresh = true;
                    m_OutsideInteropRowCustomization = outsideInteropRowCustomization;
                    // The inside and outside-cell customizations are not kept: the inside lookup
                    // needs m_CurrentUserCustomColMapping and the outside-cell column needs
                    // m_TotalReportColumn, which nothing fills.
                    RenderTempOpenXMLSAX(parameterXML, instanceXML);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                finally
                {
                    CloseDocument(true);
                }
            }
        }

        /// <summary>
        /// Renders into the output sheet of the document CreateTempWorkpaper opened. No document
        /// properties or parameter sheet are written, and the save is left to CloseDocument.
        /// </summary>
        private void RenderTempOpenXMLSAX(XElement parameterXML, XElement instanceXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    //Apply number formats
                    ExcelCommonFunctions.SetNumberFormatStyle(m_WorpaperDocument);

                    WorksheetPart worksheetPart =
                        OpenXMLExtensionFunctions.GetWorkSheetpart(m_WorpaperDocument, ResourceHelper.GetString("ExcelReportOutputSheetName"));

                    RenderOpenXMLSAX(m_WorpaperDocument.WorkbookPart, worksheetPart, instanceXML, parameterXML);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "Audit Workpaper Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #endregion

        /// <summary>
        /// Plan for one cell before it is written. When CustomizeCell is set, the other fields are
        /// ignored and that cell is written as given.
        /// </summary>
        public class OpenXMLCellHelper
        {
            private CellRenderType cellType;
            private UInt32 styleIndex;
            private String cellReference;
            private String cellValue;
            private Cell customizeCell;
            public OpenXMLCellHelper()
            {
                CustomizeCell = null;
            }
            public CellRenderType CellType
            {
                get { return cellType; }
                set { cellType = value; }
            }
            public UInt32 StyleIndex
            {
                get { return styleIndex; }
                set { styleIndex = value; }
            }
            public string CellReference
            {
                get { return cellReference; }
                set { cellReference = value; }
            }
            public string CellValue
            {
                get { return cellValue; }
                set { cellValue = value; }
            }
            public Cell CustomizeCell
            {
                get { return customizeCell; }
                set { customizeCell = value; }
            }

        }
    }
}
