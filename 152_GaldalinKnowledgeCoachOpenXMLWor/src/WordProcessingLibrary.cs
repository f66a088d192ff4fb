using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Galdalin.KnowledgeCoach.Interface;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.DataObjects;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Galdalin.KnowledgeCoach.ContentLibrary;

using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.Services;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using Galdalin.CommonLibrary.Tracing;
using System.Diagnostics;

namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    public static class WordProcessingLibrary
    {
        /// <summary>
        /// Matches the 8-4-4-4-12 hexadecimal layout, allowing an optional opening and an optional
        /// closing brace. The anchors force the whole string to match, not just a substring.
        /// RegexOptions.Compiled trades a one-time build cost for faster repeated matching, which
        /// suits a static shared instance.
        /// </summary>
        private static Regex isGuid = new Regex(@"^(\{){0,1}[0-9a-fA-F]{8}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{12}(\}){0,1}$",
											  RegexOptions.Compiled);

        /// <summary>
        /// Builds the run-property elements that mark customized content. Tagged and added statuses
        /// get the elements OpenXMLLibrary.CreateStyleElements returns for FF0000 with its fifth
        /// flag set. The removed status gets them with its fourth flag set instead. Any other
        /// status returns an empty list, so callers can append the result to an rPr without a
        /// separate check.
        /// </summary>
        public static List<XElement> GetRunElementsPropertiesForCustomizationStatus
            (CustomizeStatus customizeStatus)
        {
            try
            {
                List<XElement> RunProperties = new List<XElement>();
                var strikeElement = new XElement(OpenXmlAPI.CommonTag.w + "strike");
                var colorElement = new XElement(OpenXmlAPI.CommonTag.w + "color");

                if (customizeStatus == CustomizeStatus.taggedByUser ||
                          customizeStatus == CustomizeStatus.addedByUser)
                {
                    foreach (var customizationStyleElement in OpenXMLLibrary.CreateStyleElements("FF0000", false, false, false, true))
                    {
                        RunProperties.Add(customizationStyleElement);
                    }
                }
                else if (customizeStatus == CustomizeStatus.removedByUser)
                {
                    foreach (var customizationStyleElement in OpenXMLLibrary.CreateStyleElements("FF0000", false, false, true, false))
                    {
                        RunProperties.Add(customizationStyleElement);
                    }
                }
                return RunProperties;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Maps a customization status to a colour string. Tagged gives the named colour "pink" and
        /// removed gives the hex value BFDFFF. Every other status, added-by-user included, gives an
        /// empty string, so an empty result means no colour was chosen.
        /// </summary>
        public static string GetCustomizationColor(CustomizeStatus customizeStatus)
        {
            try
            {
                var customizationColor = string.Empty;
                if (customizeStatus == CustomizeStatus.taggedByUser)
                {
                    customizationColor = "pink";
                }
                else if (customizeStatus == CustomizeStatus.removedByUser)
                {
                    customizationColor = "BFDFFF";
                }

                return customizationColor;

            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Returns the column ID of the cell template whose ID equals cellID, looked up in the row
        /// template that rd was built from (matched through rd.RowTemplateID). The incoming
        /// columnID is the fallback and is returned unchanged when no row template or cell matches.
        /// Row groups that are null or have an empty RowList are skipped. Example: rd.RowTemplateID
        /// R2 and cellID C5, where R2 holds C5 with ColumnID K1, returns K1 even if columnID came
        /// in as K9.
        /// </summary>
        public static string FindColumnIdFromTableTemplate(RowData rd, WorkpaperTable workpaperTable, string cellID, string columnID)
        {
            try
            {
                var ColumnFound = false;

                foreach (var item in workpaperTable.TableTemplate.Rows)
                {
                    if (item != null
                    && item.RowList != null
                    && item.RowList.Count > 0)
                    {
                        foreach (var rt in item.RowList)
                        {
                            if (rt.ID == rd.RowTemplateID)
                            {
                                var cellTemplates = rt.Cells;
                                if (cellTemplates != null
                                && cellTemplates.Count > 0)
                                {
                                    foreach (var cell in cellTemplates)
                                    {
                                        if (cell.ID == cellID)
                                        {
                                            columnID = cell.ColumnID;
                                            ColumnFound = true;
                                            break;
                                        }
                                    }

                                    // Leaves the row-template loop once the cell is found; the
                                    // matching check below leaves the group loop, so later groups
                                    // that reuse the same row template ID are never searched and
                                    // the first match wins.
                                    if (ColumnFound) break;
                                }
                            }
                        }

                        if (ColumnFound) break;
                    }
                }
                return columnID;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Builds the tag value that tip content controls carry: the element ID, a comma, then the
        /// enum name TIP; for example 7f3a gives "7f3a,TIP". RemoveElementTips compares sdt tags
        /// against this exact string, so both sides depend on this format.
        /// </summary>
        public static string GetTipTagValue(string elementID)
        {
            return elementID + "," + ActionType.TIP.ToString();
        }

        /// <summary>
        /// Libray function to Buckle the book marks based on the row index
        /// </summary>
        /// <param name="rowID"></param>
        /// <param name="deletRow"></param>
        /// <param name="table"></param>
        public static void BuckleBookmarks(string rowID, XElement deletRow, XElement table)
        {
            // Reconciles the table's bookmark ends with the bookmark starts found in deletRow. For
            // each start in the row, the end with the same w:id is looked up across the whole
            // table. If the start's name equals rowID and the row also holds a bookmarkEnd, that
            // table-level end takes the row end's id. Otherwise, whether the row has no end or the
            // start belongs to another bookmark, the matching end is removed from the table.
            var bkStarts = deletRow.Descendants(BookmarkStart.bookmarkStart);
            if (bkStarts.Count() > 0)
            {
                foreach (var bkS in bkStarts)
                {
                    // Only the row's first bookmarkEnd is used as the source of the replacement
                    // id, whichever start is being processed.
                    var rowBkE = deletRow.Descendants(BookmarkEnd.bookmarkEnd).FirstOrDefault();

                    var currentRowBKStartID = bkS.Attribute(ID.id).Value;
                    var BKE = table.Descendants(BookmarkEnd.bookmarkEnd).Where(bkE => bkE.Attribute(ID.id).Value == currentRowBKStartID).FirstOrDefault();

                    // The name comparison trims and lower-cases both sides, so a start named "
                    // TH_Ab " matches a rowID of "th_ab".
                    if (bkS.Attribute(OpenXmlAPI.Name.name).Value.Trim().ToLower() == rowID.Trim().ToLower())
                    {
                        if (rowBkE != null)
                            BKE.Attribute(ID.id).Value = rowBkE.Attribute(ID.id).Value;
                        else
                            BKE.Remove();
                    }
                    else
                        BKE.Remove();
                }
            }
        }



        public static void EnableDebugForElement(BaseWorkpaperElementData workPaperElement, string source)
        {
        }

        /// <summary>
        /// Converts ItemIndexNumber to a TemplateTableType only when that value is a defined member
        /// of the enum. Undefined values give TemplateTableType.Unknown, and so does any exception,
        /// such as a null template or a value of a type Enum.IsDefined rejects. Example:
        /// ItemIndexNumber 3 returns the member with value 3 if the enum defines one, while 99 with
        /// no such member returns Unknown.
        /// </summary>
        public static TemplateTableType GetTabletemplateType(BaseTableTemplate tabletemplate)
        {
            try
            {
                if (Enum.IsDefined(typeof(TemplateTableType), tabletemplate.ItemIndexNumber))
                    return (TemplateTableType)Enum.Parse(typeof(TemplateTableType), tabletemplate.ItemIndexNumber.ToString());
                else
                    return TemplateTableType.Unknown;
            }
            catch
            {
                return TemplateTableType.Unknown;
            }
        }

        /// <summary>
        /// Function to get the List of rows that are between the current bookmark.
        /// </summary>
        /// <param name="bookmarkStart"></param>
        public static List<XElement> GetAllRowsBetweenThisBookmark(XElement bookmarkStart)
        {
            try
            {
                var listOfRowsByTag = new List<XElement>();
                // The row is the nearest w:tr ancestor of the start, so a start inside a nested
                // table resolves to the inner table's row. A start outside any row gives an empty
                // list.
                var currentRow = bookmarkStart.Ancestors(Table.tr).FirstOrDefault();
                if (currentRow != null)
                {
                    listOfRowsByTag.Add(currentRow);
                    // Only rows after the start row are checked for the matching end, and the row
                    // that holds it is excluded from the result. Example: rows R1 (start), R2, R3
                    // (end) and R4 give [R1, R2]. When no later row holds the end, every remaining
                    // sibling row is collected.
                    var allRows = currentRow.ElementsAfterSelf(Table.tr).ToList();
                    foreach (var row in allRows)
                    {
                        // The ids are compared as exact strings, with no trimming or case folding.
                        var be = row.Descendants(BookmarkEnd.bookmarkEnd).FirstOrDefault(ee => ee.Attribute(ID.id).Value == bookmarkStart.Attribute(ID.id).Value);
                        if (be != null)
                            break;
                        listOfRowsByTag.Add(row);
                    }
                }
                return listOfRowsByTag;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to Merge the open xml with the data that was sent by K-Server Manager.
        /// The overall open xml would contain the data/skeleton along with all the drilldown data.
        /// The function would extract the Tables from this and then go repalce it with the ones that are available on the client.
        /// </summary>
        /// <param name="rowElements"></param>
        /// <param name="xDoc"></param>
        public static XDocument ProcessInsertXMLWithCurrentData(IEnumerable<XElement> rowElements, Dictionary<string, string> ImageDictionary, string rowRangeString)
        {
            try
            {

                // rowRangeString is parsed as a flat package (pkg:part elements with names and
                // content). The method returns null without parsing when no rows are given or the
                // string is empty.
                if (rowElements != null && rowElements.Count() > 0 && !string.IsNullOrEmpty(rowRangeString))
                {
                    var rootDocument = XDocument.Parse(rowRangeString);
                    // If the /word/document.xml part or its body is missing, no rows are spliced,
                    // but images are still processed and the parsed document is still returned.
                    var mainPart = rootDocument.Descendants(OXNameSpaces.pckg + "part").Where
                                                                    (
                                                                    bkE => bkE.Attribute(OXNameSpaces.pckg + "name").Value ==
                                                                    "/word/document.xml"
                                                                    ).FirstOrDefault();

                    if (mainPart != null)
                    {
                        var docBody = mainPart.Descendants(CommonTag.w + "body").FirstOrDefault();

                        if (docBody != null)
                        {
                            var tbl = docBody.Descendants(Table.tbl).FirstOrDefault();

                            // The first row of the first table in the body is dropped and the
                            // supplied rows are appended after the remaining rows, so they end up
                            // at the table's end. A body with no table, or a table with no rows,
                            // throws here; the error is logged and rethrown.
                            tbl.Descendants(Table.tr).First().Remove();

                            foreach (var row in rowElements)
                            {
                                tbl.Add(row);
                            }
                        }
                    }


                    //Processing the Image Dictionary for each of the Images to get converted
                    var RelsPckgPart = rootDocument.Descendants(OXNameSpaces.pckg + "part").Where
                                                                    (
                                                                    bkE => bkE.Attribute(OXNameSpaces.pckg + "name").Value ==
                                                                    "/word/_rels/document.xml.rels"
                                                                    ).FirstOrDefault();

                    // Image relationships and media parts are added to the same rootDocument, so
                    // the returned package carries both the new rows and the images they
                    // reference.
                    ProcessPackageRelationshipsForImages(ImageDictionary, rootDocument, RelsPckgPart);

                    return rootDocument;
                }
                return null;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// This function will process all the images that are contained within the rows in the workpaper.
        /// It will get the image from the ResourceHelper class and package it into the part list.
        /// </summary>
        /// <param name="ImageDictionary"></param>
        /// <param name="rowTotalDocument"></param>
        /// <param name="RelsPckgPart"></param>
        public static void ProcessPackageRelationshipsForImages(Dictionary<string, string> ImageDictionary, XDocument rowTotalDocument, XElement RelsPckgPart)
        {
            try
            {
                // Nothing is added unless the relationships part, a non-empty image dictionary and
                // the part's pkg:xmlData all exist. Each dictionary value serves both as the
                // relationship Id and as the media file name; the keys only index the dictionary.
                if (RelsPckgPart != null && ImageDictionary != null && ImageDictionary.Count > 0)
                {
                    var xmlData = RelsPckgPart.Descendants(OXNameSpaces.pckg + "xmlData").FirstOrDefault();
                    XElement LastRelatioShipID = null;
                    if (xmlData != null)
                    {
                        foreach (var keys in ImageDictionary.Keys)
                        {
                            //Check if the Package is already there.
                            XName name = XName.Get("Relationship",
                                         "http://schemas.openxmlformats.org/package/2006/relationships");
                            // An image whose Id already appears on a Relationship is skipped, so
                            // repeated calls add no duplicate relationships or media parts.
                            // Example: value img1 with an existing Id="img1" is left alone, while
                            // img2 gets Target media/img2.png and a part named
                            // /word/media/img2.png.
                            if (xmlData.Descendants(name).Where(ac => ac.Attribute("Id").Value == ImageDictionary[keys]).FirstOrDefault() == null)
                            {
                                //Create a Relationshipe
                                LastRelatioShipID = CreateImageRelationShipNode(ImageDictionary, xmlData, LastRelatioShipID, keys);

                                //Create an Image part and stick it at the end.
                                #region Processing the Image Stream for the Workpapers

                                var Stream = GetImage(ImageDictionary[keys]);
                                if (Stream != null && Stream.Length > 0)
                                {
                                    // A flat package stores binary parts as base64 text inside
                                    // pkg:binaryData. The part below is marked image/png, matching
                                    // the PNG format GetImage writes.
                                    var chars = Convert.ToBase64String(Stream.ToArray());
                                    if (!string.IsNullOrEmpty(chars))
                                    {
                                        // The part name /word/media/{name}.png is the relationship
                                        // Target media/{name}.png resolved against /word/, so the
                                        // relationship and the part refer to the same file.
                                        XElement pckgPart = new XElement(OXNameSpaces.pckg + "part",
                                                                                               new XAttribute(OXNameSpaces.pckg + "name", ("/word/media/" + ImageDictionary[keys] + ".png")),
                                                                                               new XAttribute(OXNameSpaces.pckg + "contentType", "image/png"),
                                                                                               new XAttribute(OXNameSpaces.pckg + "compression", "store"));

                                        XElement binaryData = new XElement(OXNameSpaces.pckg + "binaryData");
                                        binaryData.Value = chars;

                                        if (binaryData != null)
                                            pckgPart.Add(binaryData);

                                        if (pckgPart != null)
                                            rowTotalDocument.Root.Add(pckgPart);
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }

        }

        /// <summary>
        /// Adds a relationship by deep-copying the last descendant of xmlData, which is expected to
        /// be an existing Relationship element. The copy is inserted right after that element and
        /// its Id, Type and Target are overwritten; any other attributes are kept. The incoming
        /// LastRelatioShipID is overwritten before use, and the method returns the element that was
        /// copied, not the new one. A copied node lacking Id, Type or Target throws, and the error
        /// is logged and rethrown.
        /// </summary>
        public static XElement CreateImageRelationShipNode(Dictionary<string, string> ImageDictionary, XElement xmlData, XElement LastRelatioShipID, string key)
        {
            try
            {
                LastRelatioShipID = xmlData.Descendants().LastOrDefault();
                XElement relationShip = new XElement(LastRelatioShipID);
                LastRelatioShipID.AddAfterSelf(relationShip);
                relationShip.Attribute("Id").Value = ImageDictionary[key];
                relationShip.Attribute("Type").Value = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
                relationShip.Attribute("Target").Value = @"media/" + ImageDictionary[key] + ".png";
                return LastRelatioShipID;

            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Loads a bitmap by name from the resource helper and saves it as PNG into a new
        /// MemoryStream. Any failure is logged and turned into a null return, which
        /// ProcessPackageRelationshipsForImages checks before reading. The stream is left
        /// positioned at its end; ToArray ignores the position, so the caller still gets every
        /// byte.
        /// </summary>
        public static MemoryStream GetImage(string ImageName)
        {
            try
            {
                // get the image
                Bitmap Image = Galdalin.KnowledgeCoach.Interface.Factory.GetResourceHelper().GetImage(ImageName);

                //Save the Image to the Data Stream.
                MemoryStream str = new MemoryStream();
                Image.Save(str, System.Drawing.Imaging.ImageFormat.Png);
                return str;

            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
            }
            return null;
        }

        /// <summary>
        /// Function to Create Templates for Tables based on its name 
        /// </summary>
        /// <param name="tableTemplate"></param>
        /// <returns></returns>
        public static Dictionary<string, string> FillOpenXmlRowsByRowtemplateIds(BaseTableTemplate tableTemplate, ref string errorText)
        {
            try
            {
                // Maps each row template ID to the OuterXml of the w:tr at the same position in
                // TableTemplateOpenXML, walking row groups and their RowList in order. An empty
                // OpenXML string, a document without rows, or a template with no row groups gives
                // an empty dictionary.
                Dictionary<string, string> openXmlRowsByRowtemplateIds = new Dictionary<string, string>();
                // errorText is reset first, so a caller reusing the variable only sees a
                // duplicate-ID message produced by this call.
                errorText = string.Empty;

                if (tableTemplate == null)
                    throw new ArgumentNullException("tableTemplate");

                // Load open xml and select rows
                var xmlDoc = new XmlDocument();
                if (!string.IsNullOrEmpty(tableTemplate.TableTemplateOpenXML))
                {
                    xmlDoc.LoadXml(tableTemplate.TableTemplateOpenXML);
                    var root = xmlDoc.DocumentElement;
                    var xnm = new XmlNamespaceManager(xmlDoc.NameTable);
                    xnm.AddNamespace("w", @"http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                    XmlNodeList rows = null;
                    // The //w:tr query returns every row in document order, rows of nested tables
                    // included, so inner rows take positions in the sequence that row templates
                    // are matched against.
                    if (root != null)
                        rows = root.SelectNodes(@"//w:tr", xnm);
                    if (rows != null && rows.Count > 0)
                    {
                        // match the rows in the skeleton with the rows in the tabletemplate
                        int index = 0;
                        // The mismatch report is built up front because it is used twice: as a
                        // trace warning when the counts differ and as a blocking message box when
                        // there are too few XML rows.
                        if (tableTemplate.Rows != null && tableTemplate.Rows.Count > 0)
                        {
                            var sbError = new StringBuilder();
                            sbError.Append("The row count for the table in table template structure document doesn't match the row count in the dataabase\n");
                            sbError.Append("The following table is in error:\n");
                            sbError.Append("Table Template Type = " + tableTemplate.ItemIndexNumber + "\n");
                            sbError.Append("Table Template Element ID = " + tableTemplate.ElementId.ToString() + "\n");
                            sbError.Append("Table Template Definition ID = " + tableTemplate.DefinitionID.ToString() + "\n");
                            sbError.Append("Table Template Name = " + tableTemplate.Name + "\n");
                            sbError.Append("Table Template Rows Count = " + tableTemplate.Rows.Count + "\n");
                            sbError.Append("Database Table Structure Rows Count = " + rows.Count + "\n");

                            // Counts leaf row templates across all groups; this total, not
                            // Rows.Count, is what has to fit in the XML row count. Each group
                            // needs a non-null RowList here.
                            var tempateRowsTotalCount = 0;
                            foreach (var row in tableTemplate.Rows)
                            {
                                tempateRowsTotalCount = tempateRowsTotalCount + row.RowList.Count;
                            }

                            if (tempateRowsTotalCount != rows.Count)
                            {
                                GaldalinTrace.WriteLine("Warning ! " + sbError.ToString());
                            }

                            // Fewer XML rows than row templates would run rows[index] past the
                            // list. That case only reports the mismatch and returns the empty map,
                            // while extra XML rows are tolerated and ignored. Example: 5 row
                            // templates and 6 w:tr nodes maps the first 5 rows after a warning; 6
                            // templates and 5 rows maps nothing.
                            if (tempateRowsTotalCount <= rows.Count)
                            {
                                BaseTableTemplateRow saveRow = null;

                                foreach (var item in tableTemplate.Rows)
                                {
                                    if (item != null && item.RowList != null && item.RowList.Count > 0)
                                    {
                                        foreach (var rt in item.RowList)
                                        {
                                            if (!openXmlRowsByRowtemplateIds.ContainsKey(rt.ID))
                                            {
                                                //Apply for Tables that do not have Rows that belong to type (TemplateRowType.HeaderRow)
                                                if ((rt.Type == TemplateRowType.HeaderRow) && (index < 2))
                                                {
                                                    // Header rows at positions 0 and 1 are paired
                                                    // through saveRow. The first is stored unchanged;
                                                    // the next gets MakeRowHeader before being stored,
                                                    // and saveRow is then reset. Example: header
                                                    // templates at index 0 and 1 store row 0 as is and
                                                    // row 1 with trPr and tblHeader added. A lone header
                                                    // at index 0 is stored unchanged.
                                                    if (saveRow == null)
                                                    {
                                                        saveRow = rt;
                                                        openXmlRowsByRowtemplateIds.Add(rt.ID, rows[index].OuterXml);
                                                    }
                                                    else
                                                    {
                                                        // MakeRowHeader edits the node inside xmlDoc itself,
                                                        // so the OuterXml read on the next line already
                                                        // includes the added row properties.
                                                        MakeRowHeader(rows[index], xmlDoc, xnm);

                                                        openXmlRowsByRowtemplateIds.Add(rt.ID, rows[index].OuterXml);
                                                        saveRow = null;
                                                    }
                                                }
                                                else
                                                {
                                                    openXmlRowsByRowtemplateIds.Add(rt.ID, rows[index].OuterXml);
                                                }
                                            }
                                            else
                                            {
                                                // A duplicate ID keeps the first mapping and shows a
                                                // message box. The message is also left in
                                                // errorText, and a later duplicate overwrites it.
                                                errorText = " Error Processing This table : Duplicate Row TemplateID found! Element ID : " + tableTemplate.ElementId + " Row TemplateID : " + rt.ID;
                                                GaldalinTrace.WriteLine(errorText);
                                                System.Windows.Forms.MessageBox.Show(errorText);
                                            }
                                            // index also advances for a duplicate, so every row
                                            // template, skipped ones included, uses up one XML row
                                            // and the following templates stay on their positions.
                                            index = index + 1;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                GaldalinTrace.WriteLine(sbError.ToString());
                                System.Windows.Forms.MessageBox.Show(sbError.ToString());
                            }
                        }
                    }
                }
                return openXmlRowsByRowtemplateIds;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to add te Row Header Rse
        /// </summary>
        /// <param name="rowNode"></param>
        /// <param name="tableTemplateOpenXml"></param>
        /// <param name="xnmTableTemplateXml"></param>
        static void MakeRowHeader(XmlNode rowNode, XmlDocument tableTemplateOpenXml, XmlNamespaceManager xnmTableTemplateXml)
        {
            // Adds a w:trPr holding w:cnfStyle and w:tblHeader val "on" to a row that has no trPr.
            // In WordprocessingML, tblHeader marks the row as a header row repeated at the top of
            // each page. A row that already has trPr is left untouched, even if it lacks
            // tblHeader. Any exception is swallowed, so the row keeps whatever was added before
            // the failure.
            if (rowNode == null)
                return;

            try
            {
                if (rowNode.SelectSingleNode("w:trPr", xnmTableTemplateXml) == null)
                {
                    var xmlElement = tableTemplateOpenXml.CreateNode(XmlNodeType.Element, "w", "trPr", tableTemplateOpenXml.DocumentElement.NamespaceURI);
                    // InsertAfter puts trPr after the row's w:tblPrEx. When the row has none, the
                    // reference node is null and XmlNode.InsertAfter then inserts at the
                    // beginning. Either way trPr comes before the cells, as the row's element
                    // order requires.
                    rowNode.InsertAfter(xmlElement, rowNode.SelectSingleNode("w:tblPrEx", xnmTableTemplateXml));

                    var cnfStyleElement = tableTemplateOpenXml.CreateNode(XmlNodeType.Element, "w", "cnfStyle", tableTemplateOpenXml.DocumentElement.NamespaceURI);
                    var attribute = (XmlAttribute)tableTemplateOpenXml.CreateNode(XmlNodeType.Attribute, "val", tableTemplateOpenXml.DocumentElement.NamespaceURI);
                    attribute.InnerText = "100000000000";
                    cnfStyleElement.Attributes.Append(attribute);
                    xmlElement.AppendChild(cnfStyleElement);

                    var tblHeaderElement = tableTemplateOpenXml.CreateNode(XmlNodeType.Element, "w", "tblHeader", tableTemplateOpenXml.DocumentElement.NamespaceURI);
                    attribute = (XmlAttribute)tableTemplateOpenXml.CreateNode(XmlNodeType.Attribute, "val", tableTemplateOpenXml.DocumentElement.NamespaceURI);
                    attribute.InnerText = "on";
                    tblHeaderElement.Attributes.Append(attribute);
                    xmlElement.AppendChild(tblHeaderElement);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Function to create an Element to return that contains the row data.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="bkEnd"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static XElement CreateErrorParagraph(XElement start, XElement bkEnd, string errorMessage)
        {
            try
            {
                // Builds a bold FF0000 paragraph that shows errorMessage in a single run. The same
                // bold and colour properties are set on the paragraph mark's rPr and on the run's
                // rPr, so the paragraph mark is formatted like the text.
                XElement element = new XElement(Paragraph.p,
                                               new XElement(Paragraph.pPr,
                                                   new XElement(Run.rPr,
                                                       new XElement(Bold.B),
                                                       new XElement(OpenXmlAPI.Color.color,
                                                           new XAttribute(CommonTag.val, "FF0000")))),

                                                           new XElement(Run.r,
                                                               new XElement(Run.rPr,
                                                                   new XElement(Bold.B),
                                                                   new XElement(OpenXmlAPI.Color.color,
                                                                       new XAttribute(CommonTag.val, "FF0000"))),
                                                                 new XElement(Text.t,
                                                                   errorMessage)));

                // The given start is inserted as the first child and bkEnd as the last, so the
                // bookmark spans the whole error paragraph.
                element.AddFirst(start);
                element.Add(bkEnd);
                return element;


            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }

        }


        /// <summary>
        /// Function to place the bookmark End at the right place
        /// </summary>
        /// <param name="xlmTable"></param>
        public static void PlaceBookmarkEndCorrectly(XElement xlmTable)
        {
            try
            {
                string bookmarkId = string.Empty;
                XElement bookmarkEnd = null;
                bool found = false;

                // Takes the first bookmark start whose name begins with the table prefix TD_.
                // First throws when there is none; the outer handler logs that and leaves the
                // table as it is.
                XElement firstBookmarkStart = xlmTable.Descendants(OpenXmlAPI.BookmarkStart.bookmarkStart).First
                                                        (fp => fp.Attribute(Name.name).Value.StartsWith("TD_"));
                

                if (firstBookmarkStart != null)
                {
                    bookmarkId = firstBookmarkStart.Attribute(ID.id).Value;

                    try
                    {
                        // First throws when no end has that id; the empty catch turns that into
                        // bookmarkEnd staying null with found false, which leads to a new end
                        // being created below. The ids are compared trimmed and upper-cased.
                        bookmarkEnd = xlmTable.Descendants(OpenXmlAPI.BookmarkEnd.bookmarkEnd).Where
                                                        (fp => fp.Attribute(ID.id).Value.Trim().ToUpper() == bookmarkId.Trim().ToUpper()).First();
                        found = true;
                    }
                    catch
                    {
                    }

                    if (bookmarkEnd == null)
                    {
                        // The generated end reuses the start's id, which has to parse as an
                        // integer; a non-numeric id throws and is logged by the outer handler.
                        bookmarkEnd = OpenXMLLibrary.GenerateBookmarkEnd(int.Parse(bookmarkId));
                    }

                    // Makes the end the table's last node. An existing end is detached first,
                    // because adding an element that still has a parent would copy it and leave
                    // the old end in place. Example: an end found inside the second row is removed
                    // there and re-added after the final row.
                    if (xlmTable.LastNode != bookmarkEnd)
                    {
                        if (found)
                        {
                            bookmarkEnd.Remove();
                        }
                        xlmTable.Add(bookmarkEnd);
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                
            }
        }

        /// <summary>
        /// Function to get the TableDefinitionID from the bookmarkname
        /// </summary>
        /// <param name="bookmarkName"></param>
        /// <returns></returns>
        public static string GetTableDefinitionIdFromBookmarkName(string bookmarkName)
        {
            // Reverses the Table form of GenerateBookmarkName: every TD_ is removed and every
            // remaining underscore becomes a dash, so TD_1a2b_3c4d gives 1a2b-3c4d. A null or
            // empty name gives an empty string, and a name without TD_ only gets the underscore
            // swap.
            string tableTemplateID = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(bookmarkName))
                {
                    tableTemplateID = bookmarkName.Replace("TD_", "");
                    tableTemplateID = tableTemplateID.Replace("_", "-");
                }
                return tableTemplateID;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to find the row that exists in the document for the bookmark
        /// </summary>
        /// <returns></returns>
        public static XElement FindExistingRowForTheBookmarkStart(RowContainer row, XElement tblElement, ref XElement currentRowBookmarkStart, int tabletypeIndex)
        {
            try
            {
                XElement currentRow = null;
                // RowDataList[0].Index is treated as 1-based, so Index 1 picks the first w:tr.
                // Descendants also counts rows of nested tables, and an index outside the rows
                // gives null, which skips the walk below.
                currentRow = tblElement.Descendants(Table.tr).ElementAtOrDefault(row.RowDataList[0].Index - 1);

                //We need to ensure that we start from the row of the table, instead of walking up into inner tables if they exist.
                var xmlRow = currentRow;

                bool foundBookmark = false;

                // Walks backwards through sibling rows until one holds a bookmark start named TH_,
                // T{tabletypeIndex}_ or TD_. The walk also ends on the first preceding sibling
                // that is not a w:tr, and that element is the one searched afterwards. Example:
                // with tabletypeIndex 3, rows 5 and 4 have no bookmarks and row 3 holds a T3_
                // start, so the walk stops at row 3.
                while (currentRow != null && currentRow.Name.LocalName == "tr")
                {
                    if (currentRow.Descendants(BookmarkStart.bookmarkStart).Count() > 0)
                    {
                        foreach (XElement bk in currentRow.Descendants(BookmarkStart.bookmarkStart))
                        {
                            if (bk.Attribute(Name.name).Value.StartsWith("TH_") || bk.Attribute(Name.name).Value.StartsWith("T" + tabletypeIndex.ToString() + "_") || bk.Attribute(Name.name).Value.StartsWith("TD_"))
                            {
                                foundBookmark = true;
                                break;
                            }
                        }
                    }

                    if (foundBookmark)
                    {
                        break;
                    }

                    currentRow = (XElement)currentRow.PreviousNode;
                }

                // Only TH_ or T{n}_ starts from the row where the walk stopped are handed back
                // through currentRowBookmarkStart. A TD_ start ends the walk but is never
                // returned, so in that case the ref keeps its incoming value.
                var boomarkStarts = currentRow.Descendants(BookmarkStart.bookmarkStart);
                if (boomarkStarts != null && boomarkStarts.Count() > 0)
                {
                    foreach (var bookmarkStart in boomarkStarts)
                    {
                        if (bookmarkStart != null)
                        {
                            if (bookmarkStart.Attribute(Name.name).Value.StartsWith("TH_") || bookmarkStart.Attribute(Name.name).Value.StartsWith("T" + tabletypeIndex.ToString() + "_"))
                            {
                                currentRowBookmarkStart = bookmarkStart;
                                break;
                            }
                        }
                    }
                }
                // The row at the requested index is returned, not the row where the bookmark was
                // found; the bookmark comes back only through the ref parameter.
                return xmlRow;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to exrtact the freindly workpaper name from the name in the open XML
        /// </summary>
        /// <param name="wpname"></param>
        /// <returns></returns>
        public static string ExtractFreindlyWPName(string wpname)
        {
            string wpname1 = wpname;
            long retVal = 0;

            try
            {
                // Joins every digit in the name into one number and returns it as text, ignoring
                // all other characters: WP-12.3 gives 123, and a name with no digits gives 0. A
                // digit that does not make the running value grow throws inside the loop, and the
                // method then returns null; a zero while the value is still zero, as in W0-1, is
                // such a case. A null name also returns null.
                for (int i = 0; i < wpname1.Length; i++)
                {
                    if (char.IsDigit(wpname1[i]))
                    {
                        long next = retVal * 10 + (wpname1[i] - '0');
                        if (retVal < next)
                            retVal = next;

                        else
                            throw new Exception();
                    }
                }
            }
            catch (Exception exception)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exception);
                return null;
            }
            return retVal.ToString();
        }

        /// <summary>
        /// The shape is checked with the compiled isGuid pattern before the Guid is constructed, so
        /// ordinary non-GUID strings return false without an exception. output is Guid.Empty
        /// whenever false is returned.
        /// </summary>
        public static bool IsGuid(string candidate, out Guid output)
        {
            bool isValid = false;
            output = Guid.Empty;

            if (candidate != null)
            {
                if (isGuid.IsMatch(candidate))
                {
                    output = new Guid(candidate);
                    isValid = true;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Function to extract the ElementId from the tag/Name given inside the Key.
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns></returns>
        public static string GetElementIdFromPlaceHolderIDAndType(string elementId, ElementType elementType)
        {
            // Strips the prefix that belongs to the element type (TD_ for tables, PR_ for
            // paragraphs, TP_ for pictures) and turns underscores into dashes; PR_ab_cd with
            // PARAGRAPH gives ab-cd. Any other ElementType returns an empty string. Null or empty
            // input throws ArgumentNullException before the try block is entered.
            if (String.IsNullOrEmpty(elementId))
                throw new ArgumentNullException("elementId");

            string tableTemplateID = string.Empty;
            try
            {
                switch (elementType)
                {
                    case ElementType.TABLE:
                        tableTemplateID = elementId.Replace("TD_", "");
                        tableTemplateID = tableTemplateID.Replace("_", "-");
                        break;

                    case ElementType.PARAGRAPH:
                        tableTemplateID = elementId.Replace("PR_", "");
                        tableTemplateID = tableTemplateID.Replace("_", "-");
                        break;

                    case ElementType.PICTURE:
                        tableTemplateID = elementId.Replace("TP_", "");
                        tableTemplateID = tableTemplateID.Replace("_", "-");
                        break;
                }

            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
            return tableTemplateID;
        }

        /// <summary>
        /// Function to get the Bookmark Start inside the workpaper that matches the key
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns></returns>
        public static ElementProcessingData GetOpenXmlProcessingDataForElementId(string elementId, XDocument mainPartDoc, List<XElement> bookmarkList, ElementType elementType)
        {
            // Scans bookmarkList in order and returns data for the first start whose decoded name
            // equals elementId, compared trimmed and case-insensitively. Returns null when nothing
            // matches.
            ElementProcessingData elementProcessingData = null;

            foreach (XElement bookMarkStart in bookmarkList)
            {
                string BkId = string.Empty;
                bool foundBkId = false;

                // A start without a usable w:name, whether the attribute is missing or its value
                // is empty, throws inside this try. The error is logged and that bookmark is
                // skipped, so the search goes on.
                try
                {
                    BkId = GetElementIdFromPlaceHolderIDAndType(bookMarkStart.Attribute(OpenXmlAPI.CommonTag.w + "name").Value, elementType);
                    foundBkId = true;
                }
                catch (Exception errcon)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(errcon);
                    continue;
                }


                if (foundBkId)
                {
                    if (elementId.Trim().ToUpper() == BkId.Trim().ToUpper())
                    {
                        elementProcessingData = new ElementProcessingData();
                        XElement parentElement = bookMarkStart.Parent;
                        elementProcessingData.BookmarkStart = bookMarkStart;
                        // The end is looked up across the whole main part by the start's w:id.
                        // ParentParagraph is just the start's parent element, which is a paragraph
                        // only when the start sits directly inside one.
                        XElement bookMarkEnd = OpenXMLLibrary.FindBookmarkEnd(mainPartDoc, bookMarkStart.Attribute(ID.id).Value);
                        elementProcessingData.BookmarkEnd = bookMarkEnd;
                        elementProcessingData.ParentParagraph = parentElement;
                        break;
                    }
                }
            }
            return elementProcessingData;
        }

        /// <summary>
        /// Function to get Tip associated with the element and to remove from the workpaper to let it be refreshed.
        /// </summary>
        /// <param name="wpTable"></param>
        /// <param name="xlmTable"></param>
        private static void RemoveElementTips(WorkpaperTable wpTable, XElement xlmTable)
        {
            try
            {
                // Tips are searched only when the table sits directly in the body. The search
                // covers every content control in the body whose tag value equals the element's
                // tip tag built by GetTipTagValue.
                XElement combinedCellRegionsbody = xlmTable.Parent;
                if (combinedCellRegionsbody.Name == CommonTag.Body)
                {
                    var elementTipID = WordProcessingLibrary.GetTipTagValue(wpTable.ElementId);
                    var tips = combinedCellRegionsbody.Descendants(ContentControl.sdt).Where(p => p.Element(ContentControl.sdtPr).Element(ContentControl.tag).Attribute(CommonTag.val).Value.IsStringEqual(elementTipID));
                    if (tips != null && tips.Count() > 0)
                    {
                        var tip = tips.FirstOrDefault();
                        // When the first matching tip sits in a paragraph, only that tip's
                        // paragraph is removed; otherwise every matching sdt is removed
                        // individually.
                        if (tip.Parent.Name == Paragraph.p)
                        {
                            tip.Parent.Remove();
                        }
                        else
                        {
                            tips.Remove();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Errors, such as a content control without sdtPr or tag, are logged but not
                // rethrown, so RestoreBookmarkForTable still goes on to remove the table.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Function to restore and update the bookmark
        /// </summary>
        /// <param name="tblBookMark"></param>
        /// <param name="tableInDocument"></param>
        /// <param name="workpapertable"></param>
        public static void RestoreBookmarkForTable(XElement tblBookMark, XElement tableInDocument, WorkpaperTable workpapertable)
        {
            try
            {
                if (tableInDocument != null)
                {
                    // The table's previous sibling is captured before Remove, because a detached
                    // node no longer has siblings. The placeholder paragraph is anchored after
                    // this sibling.
                    var parentParagraphPlaceHolderBookMarkStart = tableInDocument.PreviousNode as XElement;

                    // Tips are cleared first because RemoveElementTips reaches the body through
                    // the table's parent, which is gone once the table has been removed.
                    RemoveElementTips(workpapertable, tableInDocument);
                    tableInDocument.Remove();

                    // If the table had no preceding sibling element, for example because it was
                    // first in its container, no placeholder is created and the table's bookmark
                    // is not restored.
                    if (parentParagraphPlaceHolderBookMarkStart != null)
                    {
                        // The new start and end reuse the name and integer id of tblBookMark, so a
                        // later lookup by the table's bookmark name lands on this placeholder. The
                        // id has to parse as an int.
                        var dummyTextBMS = OpenXMLLibrary.GenerateBookmarkStart(tblBookMark.Attribute(OpenXmlAPI.Name.name).Value, int.Parse(tblBookMark.Attribute(OpenXmlAPI.ID.id).Value));
                        var childParagraph = new XElement(OpenXmlAPI.Paragraph.p);
                        parentParagraphPlaceHolderBookMarkStart.AddAfterSelf(childParagraph);
                        childParagraph.Add(dummyTextBMS);

                        XElement dummyTextBME = OpenXMLLibrary.GenerateBookmarkEnd(int.Parse(tblBookMark.Attribute(OpenXmlAPI.ID.id).Value));
                        if (dummyTextBME != null)
                        {
                            // The placeholder run shows TableTemplate.TextWhenHidden in italic,
                            // colour 000000, with thinReverseDiagStripe shading in C0C0C0.
                            // DeleteParagraph builds hidden paragraphs with the same run style.
                            childParagraph.Add(new XElement(OpenXmlAPI.Run.r, new XElement(OpenXmlAPI.Run.rPr,
                                                                                                 new XElement(OpenXmlAPI.Italics.I),
                                                                                                 new XElement(CommonTag.w + "color", new XAttribute(CommonTag.w + "val", "000000")),
                                                                                                 new XElement(CommonTag.w + "shd", new XAttribute(CommonTag.w + "val", "thinReverseDiagStripe"),
                                                                                                                              new XAttribute(CommonTag.w + "color", "C0C0C0"),
                                                                                                                              new XAttribute(CommonTag.w + "fill", "auto"))),
                                                                                                              new XElement(OpenXmlAPI.Text.t, workpapertable.TableTemplate.TextWhenHidden)));

                            childParagraph.Add(dummyTextBME);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to fill templates for the paragraph, tables and pictures and add it to the overall binder - only when this hasn't occured before.
        /// </summary>
        /// <param name="wpDataFromService"></param>
        /// <param name="wpData"></param>
        public static void FillTemplateInfo(BinderWorkpaperDataStore wpDataFromService, BinderWorkpaperDataStore wpData)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // The element list from the service replaces the local one before any template
                    // is attached, so the templates end up on the service's element objects.
                    wpData.WorkpaperElementList = wpDataFromService.WorkpaperElementList;

                    if (wpDataFromService != null && wpData != null)
                    {
                        // ToList takes a snapshot of the templates before looping. Each template
                        // is paired with its element data through ElementId, and entries that are
                        // not BaseWorkpaperElementData are skipped.
                        foreach (var item in wpData.ElementTemplates.ToList())
                        {
                            // Table and picture templates are attached as they are. A paragraph
                            // template with empty ParagraphTemplateOpenXML first takes the XML of
                            // the paragraph data's own template. If the result is still 50
                            // characters or fewer, it is replaced by what ContentLibrary returns
                            // for the binder's TitleID and that short XML; only then is the
                            // template attached. Example: empty template XML and 40 characters in
                            // the paragraph data end with the library's formatting.
                            var workpaperElementData = wpData.WorkpaperElementList[item.ElementId] as BaseWorkpaperElementData;
                            if (workpaperElementData != null)
                            {
                                //If this is a table - then set the Element  Template
                                if (item is BaseTableTemplate)
                                {
                                    workpaperElementData.ElementTemplate = item;
                                }

                                //If this is a paragraph - then set the Element  Tmeplate
                                if (item is BaseParagraphTemplate)
                                {
                                    //Checking to see if the Template XML is Empty - If it is Empty then we need to get the Information From 
                                    //the Work Paper Data.
                                    if (string.IsNullOrEmpty((item as BaseParagraphTemplate).ParagraphTemplateOpenXML))
                                    {
                                        //Get Information regarding the Paragraph Format.
                                        var paragraphData = workpaperElementData as WorkpaperParagraph;
                                        (item as BaseParagraphTemplate).ParagraphTemplateOpenXML = paragraphData.ParagraphTemplate.ParagraphTemplateOpenXML;
                                    }

                                    // if you still don't have xml, get it from the database
                                    if ((item as BaseParagraphTemplate).ParagraphTemplateOpenXML.Length <= 50)
                                    {
                                        (item as BaseParagraphTemplate).ParagraphTemplateOpenXML = ContentLibrary.ContentLibrary.GetOpenXMLFormattingFromStyleTemplate(wpData.TitleID, (item as BaseParagraphTemplate).ParagraphTemplateOpenXML);
                                    }

                                    //set the element's template 
                                    workpaperElementData.ElementTemplate = item;
                                }

                                //if this is a picture then set the Element Template
                                if (item is BasePictureTemplate)
                                {
                                    workpaperElementData.ElementTemplate = item;
                                }
                            }
                        }
                    }
                    return;
                }
                catch (Exception err)
                {
                    // Exceptions are logged and swallowed, so templates after the failing one stay
                    // unattached and the caller still gets its data store back.
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                }
            }
        }

        /// <summary>
        /// Function to check and validate if the required images exist inside the DocumentFormat.Open XML, and if not, goes about adding it into the
        /// package part and the relationship part.
        /// </summary>
        /// <param name="doc"></param>
        public static void CheckAndAddRequiredImages(WordprocessingDocument doc)
        {
            // Makes sure four named images (RDrillDown, RTip, KeepCustomization,
            // ResetCustomization) exist in the package, adding each missing one from the resource
            // helper. Images already present are not replaced, so repeated calls add nothing.
            try
            {
                //Checking to see if the Drill down is present in the workpaper.
                if (!OpenXMLLibrary.CheckImages(doc, "RDrillDown"))
                {
                    // The using block disposes the bitmap as soon as AddImagePart returns, so the
                    // image must be fully written into the part by then.
                    using (Image image = Galdalin.KnowledgeCoach.Interface.Factory.GetResourceHelper().GetImage("RDrillDown"))
                    {
                        OpenXMLLibrary.AddImagePart(doc, "RDrillDown", image);
                    }
                }

                //Checking to see if the Tip is present in the workpaper.
                if (!OpenXMLLibrary.CheckImages(doc, "RTip"))
                {
                    using (Image image = Galdalin.KnowledgeCoach.Interface.Factory.GetResourceHelper().GetImage("RTip"))
                    {
                        OpenXMLLibrary.AddImagePart(doc, "RTip", image);
                    }
                }

                //Checking to see if Keep Customization Button is present in the workpaper.

                if (!OpenXMLLibrary.CheckImages(doc, "KeepCustomization"))
                {
                    using (Image image = Galdalin.KnowledgeCoach.Interface.Factory.GetResourceHelper().GetImage("KeepCustomization"))
                    {
                        OpenXMLLibrary.AddImagePart(doc, "KeepCustomization", image);
                    }
                }

                //Checking to see if Reset Customization button is present in the workpaper.

                if (!OpenXMLLibrary.CheckImages(doc, "ResetCustomization"))
                {
                    using (Image image = Galdalin.KnowledgeCoach.Interface.Factory.GetResourceHelper().GetImage("ResetCustomization"))
                    {
                        OpenXMLLibrary.AddImagePart(doc, "ResetCustomization", image);
                    }
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to generate the BookMark.
        /// </summary>
        /// <param name="bookmarkName"></param>
        /// <param name="type"></param>
        public static string GenerateBookmarkName(this string bookmarkName, string type)
        {
            try
            {
                // Extension on string that prefixes the ID according to type and swaps dashes for
                // underscores, because Word bookmark names allow underscores but not dashes; the
                // reverse helpers turn underscores back into dashes. A null or empty name or type
                // returns the input unchanged, and an unrecognised type returns an empty string.
                if (!string.IsNullOrEmpty(bookmarkName)
                && !string.IsNullOrEmpty(type))
                {
                    switch (type)
                    {
                        case "Table":
                            // Example: 1a2b-3c4d as Table gives TD_1a2b_3c4d, which
                            // GetTableDefinitionIdFromBookmarkName turns back into 1a2b-3c4d.
                            bookmarkName = "TD_" + bookmarkName;
                            bookmarkName = bookmarkName.Replace("-", "_");
                            break;
                        case "HeaderRow":
                            bookmarkName = "TH_" + bookmarkName;
                            bookmarkName = bookmarkName.Replace("-", "_");
                            break;
                        case "DataRow":
                            // DataRow adds only a T, so the caller's text supplies the rest:
                            // 3-1a2b becomes T3_1a2b, which is the T{n}_ form that
                            // FindExistingRowForTheBookmarkStart looks for.
                            bookmarkName = "T" + bookmarkName;
                            bookmarkName = bookmarkName.Replace("-", "_");
                            break;
                        case "EmptyRow":
                            bookmarkName = "ER_" + bookmarkName;
                            bookmarkName = bookmarkName.Replace("-", "_");
                            break;
                        case "Paragraph":
                            bookmarkName = "PR_" + bookmarkName;
                            bookmarkName = bookmarkName.Replace("-", "_");
                            break;
                        case "TIP":
                            bookmarkName = "TP_" + bookmarkName;
                            bookmarkName = bookmarkName.Replace("-", "_");
                            break;
                        case "WorkPapaerReference":
                            bookmarkName = "WPR_" + bookmarkName;
                            bookmarkName = bookmarkName.Replace("-", "_");
                            break;
                        default:
                            bookmarkName = string.Empty;
                            break;
                    }
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
            return bookmarkName;
        }

        /// <summary>
        /// Function to hide a paragraph.
        /// </summary>
        /// <param name="bkStart"></param>
        /// <param name="textWhenHidden"></param>
        public static void DeleteParagraph(XElement bkStart, string textWhenHidden)
        {
            try
            {
                // The paragraph holding the bookmark is found as the start's nearest w:p ancestor.
                // When there is none, nothing is changed.
                var pr = bkStart.Ancestors(Paragraph.p).FirstOrDefault();

                // Template paragraph with dummy bookmarks (id 0) around a striped placeholder run.
                // Depending on what else shares the paragraph, either the whole template replaces
                // the paragraph or only its run is reused. textWhenHidden goes through
                // SecurityElement.Escape, so characters such as < or & become entities and cannot
                // break the parse.
                var dummyTextBMS = XElement.Parse("<w:p xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"> \r\n                                                    <w:pPr>\r\n                                                      <w:rPr>\r\n                                                      \r\n                                                      </w:rPr>\r\n                                                    </w:pPr>\r\n                                                    <w:bookmarkStart w:id=\"0\" w:name=\"dummy\" /> \r\n                                                 <w:r>\r\n" +
                                                            "                                                    <w:rPr>\r\n" +
                                                            "                                                      <w:i/>\r\n" +
                                                            "                                                      <w:color w:val=\"000000\"/>\r\n" +
                                                            "                                                      <w:shd w:val=\"thinReverseDiagStripe\" w:color=\"C0C0C0\" w:fill=\"auto\"/>\r\n" +
                                                            "                                                         </w:rPr>\r\n" +
                                                            "                                                            <w:t>" + System.Security.SecurityElement.Escape(textWhenHidden) + "</w:t>\r\n" +
                                                            "                                                 </w:r>\r\n" +
                                                            "                                                    <w:bookmarkEnd w:id=\"0\" />\r\n" +
                                                            "                                                  </w:p>");

                var dummyBKStart = dummyTextBMS.Descendants(OpenXmlAPI.BookmarkStart.bookmarkStart).FirstOrDefault();
                var dummyBKEnd = dummyTextBMS.Descendants(OpenXmlAPI.BookmarkEnd.bookmarkEnd).FirstOrDefault();

                // The range end is the first bookmarkEnd among the start's following siblings, so
                // start and end have to share a parent. Without such an end the counting below
                // throws, and the error is logged and rethrown.
                var paragraphBKEnd = bkStart.ElementsAfterSelf(OpenXmlAPI.BookmarkEnd.bookmarkEnd).FirstOrDefault();

                if (pr != null)
                {
                    // Only direct w:r siblings with non-blank w:t, before the start or after the
                    // end, are counted. Runs nested in hyperlinks or other wrappers are not seen.
                    var numberOfTextsAfterBKEnd = paragraphBKEnd.ElementsAfterSelf(OpenXmlAPI.Run.r).Count(pred => pred.Element(OpenXmlAPI.Text.t) != null && !string.IsNullOrEmpty(pred.Element(OpenXmlAPI.Text.t).Value.Trim()));
                    var numberOfTextsBeforeBKStart = bkStart.ElementsBeforeSelf(OpenXmlAPI.Run.r).Count(pred => pred.Element(OpenXmlAPI.Text.t) != null && !string.IsNullOrEmpty(pred.Element(OpenXmlAPI.Text.t).Value.Trim()));
                    // Both filters take the paragraph's direct bookmark starts or ends that lie
                    // before bkStart or after the range end, that is, bookmarks sharing the
                    // paragraph outside the range being hidden.
                    var bookmarksAfterBKEnd = pr.Elements(BookmarkStart.bookmarkStart).Where(element => element.IsBefore(bkStart) || element.IsAfter(paragraphBKEnd));
                    var bookmarksEndAfterBKEnd = pr.Elements(BookmarkEnd.bookmarkEnd).Where(element => element.IsBefore(bkStart) || element.IsAfter(paragraphBKEnd));
                    // When nothing else shares the paragraph, it is replaced whole by the
                    // template, with the real start and end put in place of the dummies so the
                    // bookmark keeps its name and id. Example: a paragraph holding only a PR_
                    // bookmark and its text becomes the striped placeholder paragraph.
                    if (numberOfTextsAfterBKEnd <= 0 && numberOfTextsBeforeBKStart <= 0 && bookmarksAfterBKEnd.Count() <= 0 && bookmarksEndAfterBKEnd.Count() <= 0)
                    {
                        dummyBKStart.ReplaceWith(bkStart);
                        dummyBKEnd.ReplaceWith(paragraphBKEnd);
                        pr.ReplaceWith(dummyTextBMS);
                    }
                    else if (bookmarksAfterBKEnd.Count() > 0)
                    {
                        var firstBookmark = bookmarksAfterBKEnd.First();
                        // The first bookmark outside the range decides. If it is a TP_ one and no
                        // text follows the range, the paragraph is still replaced whole.
                        if (numberOfTextsAfterBKEnd <= 0 && firstBookmark.Attribute(Name.name).Value.StartsWith("TP_"))
                        {
                            // we have a empty paragraph can be converted to dummy bookmark string for tips
                            dummyBKStart.ReplaceWith(bkStart);

                            // Everything after the range end, tip included, is first placed after
                            // the dummy end and so carries over into the new paragraph.
                            var afterBkElements = paragraphBKEnd.ElementsAfterSelf();
                            if (afterBkElements != null && afterBkElements.Count() > 0)
                            {
                                dummyBKEnd.AddAfterSelf(afterBkElements);
                            }
                            dummyBKEnd.ReplaceWith(paragraphBKEnd);

                            pr.ReplaceWith(dummyTextBMS);
                        }
                        else
                        {
                            // Otherwise the paragraph itself is kept. ClearParagraphElements gets
                            // the start and end, and the template's placeholder run is inserted
                            // right after the start, leaving the paragraph's other text and
                            // bookmarks in place.
                            OpenXMLLibrary.ClearParagraphElements(bkStart, paragraphBKEnd);
                            bkStart.AddAfterSelf(dummyTextBMS.Descendants(OpenXmlAPI.Run.r).FirstOrDefault());
                        }
                    }
                    else
                    {
                        // The same in-place handling applies when text shares the paragraph but no
                        // other bookmark does.
                        OpenXMLLibrary.ClearParagraphElements(bkStart, paragraphBKEnd);
                        bkStart.AddAfterSelf(dummyTextBMS.Descendants(OpenXmlAPI.Run.r).FirstOrDefault());
                    }
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to render Error
        /// </summary>
        /// <param name="messageText"></param>
        public static void ShowRenderingError(string messageText)
        {
            try
            {
                // Shows a modal error box titled "Rendering Error"; the call blocks until the user
                // dismisses it.
                MessageBox.Show(messageText, "Rendering Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Function to create Work Paper Refrence Regions - WPR
        /// </summary>
        /// <param name="elementText"></param>
        public static CellDataTokenList CreateWorkPaperRefrenceRegions(string elementText)
        {
            try
            {
                // Any parsing failure comes back from CreateTokenList as null and is reported to
                // the user with a hint about the brackets. The null is still returned to the
                // caller.
                var listOfTokens = CreateTokenList(elementText, null);
                if (listOfTokens == null)
                {
                    StringBuilder sb1 = new StringBuilder();
                    sb1.AppendLine("Error Processing Work paper Reference in : " + elementText + "Due to Syntax Error");
                    sb1.AppendLine("Hint: Please verify the starting and closing brackets.");
                    ShowRenderingError(sb1.ToString());
                }
                return listOfTokens;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                return null;
            }
        }

        /// <summary>
        /// Function to create Token List that contains Work paper Reference.
        /// </summary>
        /// <param name="elementText"></param>
        /// <param name="dataTokenList"></param>
        /// <returns></returns>
        public static CellDataTokenList CreateTokenList(string elementText, CellDataTokenList dataTokenList)
        {
            try
            {
                // Splits the text around its first [[KC.…]] reference into tokens and recurses on
                // the remainder, so one list collects every reference. Example: "Total [[KC.WP1]]
                // due" gives initial "Total ", reference "WP1" and rest " due".
                if (dataTokenList == null)
                {
                    dataTokenList = new CellDataTokenList();
                }
                CellDataToken dataToken = new CellDataToken();
                // Both markers are cut out of elementText before any substring is taken. In the
                // example, the opening index is 6; once "[[KC." is removed, "]]" is found at 9, so
                // the reference length is 9 − 6 = 3.
                var indexOfWPR = elementText.IndexOf("[[KC.");
                elementText = elementText.Remove(indexOfWPR, "[[KC.".Length);
                var indexOfClosing = elementText.IndexOf("]]");
                // Text with no "]]" returns null. Text without "[[KC." makes IndexOf return -1 and
                // Remove throw, which the handler also turns into null.
                if (indexOfClosing < 0)
                    return null;
                elementText = elementText.Remove(indexOfClosing, "]]".Length);
                // A "]]" placed before the "[[KC." gives a negative length, so Substring throws
                // and the result is null as well.
                var lengthOfWpr = indexOfClosing - indexOfWPR;
                var strOne = elementText.Substring(0, indexOfWPR);
                var wpReference = elementText.Substring(indexOfWPR, lengthOfWpr);
                var strTwo = elementText.Substring(indexOfClosing, elementText.Length - indexOfClosing);

                dataToken = new CellDataToken();
                dataToken.Id = "initial";
                dataToken.CellRegionAction.Type = "NONE";
                dataToken.Text = strOne;
                dataTokenList.Add(dataToken);

                // The reference token gets a new RegionActionInfo carrying
                // WorkPaperReferenceActionData; the surrounding text tokens get the type NONE
                // instead.
                dataToken = new CellDataToken();
                dataToken.Text = wpReference;
                dataToken.CellRegionAction = new RegionActionInfo();
                dataToken.CellRegionAction.ActionData = new WorkPaperReferenceActionData();
                dataToken.Id = "reference";
                dataTokenList.Add(dataToken);

                // Each recursive call adds its own initial token, so the text between two
                // references arrives as another initial token: "a [[KC.X]] b [[KC.Y]] c" gives
                // initial "a ", reference X, initial " b ", reference Y and rest " c".
                if (strTwo.Contains("[[KC."))
                {
                    CreateTokenList(strTwo, dataTokenList);
                }
                else
                {
                    dataToken = new CellDataToken();
                    dataToken.CellRegionAction.Type = "NONE";
                    dataToken.Text = strTwo;
                    dataToken.Id = "rest";
                    dataTokenList.Add(dataToken);
                }
                return dataTokenList;
            }
            catch (Exception err)
            {
                // On failure the whole list is dropped as null, even if earlier references were
                // already tokenized, and the offending text is written to the trace.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                GaldalinTrace.WriteLine("~~~~~~ Error Processing Workpaper Reference Text~~~~~~");
                GaldalinTrace.WriteLine(elementText);
                return null;
            }
        }

        /// <summary>
        /// Function to see if the element text has a work paper reference
        /// </summary>
        /// <param name="Text"></param>
        /// <returns></returns>
        public static bool HasWpReferenceInText(string Text)
        {
            try
            {
                // Text starting with OPENXML# is searched only in the part before ACTUALTEXT#, and
                // without that marker it never counts as having a reference; any other text is
                // searched whole. Example: OPENXML#x[[KC.A]]ACTUALTEXT#y is true, while
                // OPENXML#xACTUALTEXT#[[KC.A]] is false. Null text throws and is rethrown.
                if (Text.StartsWith("OPENXML#"))
                {
                    if (Text.Contains("ACTUALTEXT#"))
                    {
                        if (Text.Remove(Text.IndexOf("ACTUALTEXT#"), Text.Length - Text.IndexOf("ACTUALTEXT#")).Contains("[[KC."))
                        {
                            return true;
                        }
                    }
                }
                else if (Text.Contains("[[KC."))
                {
                    return true;
                }
                return false;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Only the Hidden and Visible states act: hidden deletes the picture, visible inserts it,
        /// and any other state leaves it as it is.
        /// </summary>
        public static void RefreshPicture(WorkpaperPicture workpaperPicture, IRefreshableWorkpaper refreshWorkPaper)
        {
            try
            {
                EnableDebugForElement(workpaperPicture, "Galdalin.KnowledgeCoach.OpenXMLWordRenderer.WordProcessingLibrary.RefreshPicture()");
                if (workpaperPicture.VisibleState == ElementVisibleState.Hidden)
                {
                    refreshWorkPaper.DeletePicture(workpaperPicture);
                }
                else if (workpaperPicture.VisibleState == ElementVisibleState.Visible)
                {
                    refreshWorkPaper.InsertPicture(workpaperPicture);
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// States are checked in priority order: Hidden deletes, Visible inserts, and only when
        /// neither applies does changed data trigger an in-place refresh.
        /// </summary>
        public static void RefreshParagraph(WorkpaperParagraph workpaperParagraph, IRefreshableWorkpaper refreshWorkPaper)
        {
            try
            {
                EnableDebugForElement(workpaperParagraph, "Galdalin.KnowledgeCoach.OpenXMLWordRenderer.WordProcessingLibrary.RefreshParagraph()");
                if (workpaperParagraph == null)
                    throw new ArgumentNullException("workpaperParagraph");

                if (workpaperParagraph.VisibleState == ElementVisibleState.Hidden)
                {
                    refreshWorkPaper.DeleteParagraph(workpaperParagraph);
                }
                else if (workpaperParagraph.VisibleState == ElementVisibleState.Visible)
                {
                    refreshWorkPaper.InsertParagraph(workpaperParagraph);
                }
                else if (workpaperParagraph.Data.IsChanged)
                {
                    refreshWorkPaper.RefreshParagraph(workpaperParagraph);
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Chooses how much of a table to rebuild, from the most drastic case to the least. The
        /// first refresh after opening deletes and reinserts the table, a changed visual state
        /// recreates it, and the Hidden or Visible states delete or insert it. Only a table
        /// matching none of these gets per-column and per-row work.
        /// </summary>
        public static void RefreshTable(WorkpaperTable table, IRefreshableWorkpaper refreshWorkPaper)
        {
            try
            {
                EnableDebugForElement(table, "Galdalin.KnowledgeCoach.OpenXMLWordRenderer.WordProcessingLibrary.RefreshTable()");

                if (table == null)
                    throw new ArgumentNullException("table");

                // The keep and reset view flags are copied from the saved view state, keyed by the
                // ElementId string, before any rendering, so the rebuilt table keeps the same
                // view. A null entry leaves the flags unchanged.
                if (refreshWorkPaper.TableRFSettingViewStateList != null)
                {
                    var tvs = refreshWorkPaper.TableRFSettingViewStateList[table.ElementId.ToString()];
                    if (tvs != null)
                    {
                        table.ViewKeepResponse = tvs.IsShowingKeepSettings;
                        table.ViewResetResponse = tvs.IsShowingResetSettings;
                    }
                }

                if (table.RefreshingFirstTimeAfterOpen)
                {
                    refreshWorkPaper.DeleteTable(table);
                    refreshWorkPaper.InsertTable(table);
                }
                else if (table.IsVisualStateChanged)
                {
                    refreshWorkPaper.RecreateTable(table);
                }
                else if (table.VisibleState == ElementVisibleState.Hidden)
                {
                    refreshWorkPaper.DeleteTable(table);
                }
                else if (table.VisibleState == ElementVisibleState.Visible)
                {
                    refreshWorkPaper.InsertTable(table);
                }
                else
                {
                    //Process the Columns to see if they have any columns that have been added or removed. In this case, 
                    //you would need to recreate the complete table.
                    if (table.Columns != null && table.Columns.Count > 0)
                    {
                        // Columns are handled in order. A Visible column triggers a full delete
                        // and reinsert and returns, skipping the row refresh; hidden columns met
                        // before it have already had their cells deleted by then.
                        foreach (var item in table.Columns)
                        {
                            //If there is an column that has been marked as Visible/New - then the table will have to be recreated.
                            if (item.VisibleState == ElementVisibleState.Visible)
                            {
                                refreshWorkPaper.DeleteTable(table);
                                refreshWorkPaper.InsertTable(table);
                                return;
                            }
                            //Else if there is an column marked as hidden, then the cells of that column are deleted.
                            else if (item.VisibleState == ElementVisibleState.Hidden)
                            {
                                //So based on the Column ID, we would need to get all the Cell Ids that belong to the same
                                //Column Id from the workpaper template.
                                var listOfCellIdsInColumn = GetCellIdFromColumnId(item.ID, table.TableTemplate);
                                // A hidden column is removed cell by cell, using the cell IDs the
                                // template holds for that column.
                                refreshWorkPaper.DeleteColumn(table, listOfCellIdsInColumn);
                            }
                        }
                    }

                    // Row changes are applied only after all column changes, and only when the
                    // table has rows.
                    if (table.Rows != null && table.Rows.Count > 0)
                    {
                        refreshWorkPaper.RefreshTable(table);
                    }
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Fetches the workpaper's data through ClientServices and returns the workpaper's local
        /// definition with templates attached. When the server returns nothing, the current
        /// definition is returned unchanged, even if it is null.
        /// </summary>
        public static BinderWorkpaperDataStore GetDataForWorkpaperRefresh(IWorkpaper workpaper)
        {
            try
            {

                BinderWorkpaperDataStore wpDataFromServer = ClientServices.GetWorkPaperData(workpaper.BinderId, workpaper.WorkpaperInstanceId, true);
                if (wpDataFromServer != null)
                {
                    // The local definition is built only when the workpaper has none.
                    // ContentLibrary loads it by reference tag and title, then identity, binding
                    // and display fields are copied from the server data before it is stored on
                    // the workpaper.
                    if (workpaper.WorkpaperDefinitionWithData == null)
                    {
                        WorkpaperDefination localWpDefination = new BinderWorkpaperDataStore(null);
                        ContentLibrary.ContentLibrary.GetWorkpaperDefination(wpDataFromServer.ReferenceTag, wpDataFromServer.TitleID, ref localWpDefination, false, true);
                        localWpDefination.TitleID = wpDataFromServer.TitleID;
                        localWpDefination.WorkpaperName = wpDataFromServer.WorkpaperName;
                        localWpDefination.InstanceID = wpDataFromServer.InstanceID;
                        localWpDefination.ReferenceTag = wpDataFromServer.ReferenceTag;
                        localWpDefination.DataBindingInfo.DataBindingKey = wpDataFromServer.DataBindingInfo.DataBindingKey;
                        localWpDefination.DataBindingInfo.DataBindingTypeID = wpDataFromServer.DataBindingInfo.DataBindingTypeID;
                        localWpDefination.WorkpaperRenderType = wpDataFromServer.WorkpaperRenderType;
                        localWpDefination.ShowPSPane = wpDataFromServer.ShowPSPane;
                        workpaper.WorkpaperDefinitionWithData = localWpDefination as WorkpaperDataStore;
                    }
                    // fill templates for the paragraph, tables and pictures
                    // and add it to the overall binder
                    FillTemplateInfo(wpDataFromServer, workpaper.WorkpaperDefinitionWithData as BinderWorkpaperDataStore);
                }

                return workpaper.WorkpaperDefinitionWithData as BinderWorkpaperDataStore;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }


        /// <summary>
        /// Function to Get the Cell Ids from the workpaper template based on the Column ID
        /// </summary>
        /// <param name="columnId"></param>
        /// <param name="baseTableTemplate"></param>
        /// <returns></returns>
        public static List<string> GetCellIdFromColumnId(string columnId, BaseTableTemplate baseTableTemplate)
        {
            try
            {
                // Collects at most one cell ID per row group, taken from the group's first row
                // template, so the list has one entry for each group whose first row has a cell in
                // that column. Example: groups whose first rows hold C3 and C8 in column K give
                // [C3, C8]. A group with an empty RowList throws, and the error is rethrown.
                if (string.IsNullOrEmpty(columnId))
                    throw new ArgumentNullException("columnId");

                if (baseTableTemplate == null)
                    throw new ArgumentNullException("baseTableTemplate");

                List<string> listOfCellIds = new List<string>();
                foreach (var rt in baseTableTemplate.Rows)
                {
                    //We are simply grabbing the cell Ids from the first row in the template - for those where the columns have been added,
                    //we need to ensure that the Cell As well as the New Row Template IDs have been added properly to the BTT.
                    foreach (var cell in rt.RowList[0].Cells)
                    {
                        if (cell.ColumnID == columnId)
                        {
                            listOfCellIds.Add(cell.ID);
                            break;
                        }
                    }
                }
                return listOfCellIds;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to remove the numbering markers from the first paragraph of a row while rendering the table.
        /// </summary>
        /// <param name="workpaperDataRow"></param>
        /// <param name="Table"></param>
        /// <param name="Row"></param>
        /// <param name="styleDoc"></param>
        public static void ProcessNumberingWhileRenderingTable(XElement workpaperDataRow, XElement Table, RowData Row, XElement styleDoc, XElement numPart, ref bool IsTableRestartedNumbering)
        {
            try
            {
                // Removes every w:numId under the row's first paragraph, so that paragraph no
                // longer refers to a numbering instance. Later paragraphs in the row keep their
                // numbering. Nothing happens unless the row, its data, the numbering part and the
                // style part are all supplied.
                if (workpaperDataRow != null && Row != null && numPart != null && styleDoc != null)
                {
                    XElement para = null;
                    para = workpaperDataRow.Descendants(Paragraph.p).FirstOrDefault();
                    if (para != null && para.Descendants(CommonTag.w + "numId").Count() > 0)
                    {
                        para.Descendants(CommonTag.w + "numId").Remove();
                    }
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Performs the same numId removal as ProcessNumberingWhileRenderingTable but without its
        /// null guards, so a null workpaperDataRow throws and the error is rethrown.
        /// </summary>
        public static void ProcessNumberingOnRefresh
           (XElement workpaperDataRow,
                    XElement Table,
                    RowData Row,
                    XElement styleDoc,
                    XElement numPart,
                    ref bool IsTableRestartedNumbering)
        {
            try
            {
                XElement para = null;
                para = workpaperDataRow.Descendants(Paragraph.p).FirstOrDefault();
                if (para != null && para.Descendants(CommonTag.w + "numId").Count() > 0)
                {
                    para.Descendants(CommonTag.w + "numId").Remove();
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to get the NumID fromt the style id given
        /// </summary>
        /// <param name="styleId"></param>
        /// <param name="styleDoc"></param>
        /// <returns></returns>
        public static int GetNumIdFromStyleID(string styleId, XElement styleDoc)
        {
            try
            {
                if (styleDoc == null)
                    throw new ArgumentNullException("styleDoc");

                int numberId = -1;
                XElement numId = null;
                XElement id = null;
                // Finds the style whose w:styleId equals styleId exactly and returns the first
                // w:numId value inside it. -1 means there is no such style or the style has no
                // numbering; a non-numeric value throws.
                id = styleDoc.Descendants(CommonTag.w + "style").Where(o => o.Attribute(CommonTag.w + "styleId").Value == styleId).FirstOrDefault();
                if (id != null)
                {
                    numId = id.Descendants(CommonTag.w + "numId").FirstOrDefault();
                    if (numId != null)
                    {
                        numberId = int.Parse(numId.Attribute(CommonTag.val).Value);
                    }
                }
                return numberId;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to get the NumberID from the paragraph
        /// </summary>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        public static int GetNumberIdForParagraph(XElement paragraph)
        {
            try
            {
                if (paragraph == null)
                    throw new ArgumentNullException("paragraph");

                int numId = -1;
                // Uses the first w:numId found anywhere under the paragraph and returns -1 when
                // there is none.
                var paraNumber = paragraph.Descendants(CommonTag.w + "numId").FirstOrDefault();
                if (paraNumber != null)
                {
                    numId = int.Parse(paraNumber.Attribute(CommonTag.val).Value);
                }
                return numId;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to create an entry in the numbering.xml markers that would allow it to restart 
        /// </summary>
        /// <param name="numberId"></param>
        /// <param name="paragraph"></param>
        public static void RestartNumberingForParagraph(int numberId, XElement paragraph, XElement newNumPart, int ilevel)
        {
            try
            {
                // Restarts the paragraph's list at 1. A new w:num reuses the abstract definition
                // behind numberId, overrides the start value of every level, and the paragraph is
                // pointed at it. Nothing happens without a paragraph or a numbering part.
                if (paragraph != null && newNumPart != null)
                {
                    var absID = GetAbstractIdFromNumId(numberId, newNumPart);
                    // The new numId is one above the largest existing one, so existing ids 1, 2
                    // and 5 give 6. The part needs at least one w:num, because both Max and the
                    // insertion below depend on one.
                    var maxNumId = newNumPart.Descendants
                        (CommonTag.w + "num").Max(f => (int)f.Attribute(CommonTag.w + "numId")) + 1;
                    var xComplexElement = new XElement(CommonTag.w + "num",
                                                       new XAttribute(CommonTag.w + "numId", maxNumId.ToString()));

                    var absElement = new XElement(CommonTag.w + "abstractNumId", new XAttribute(CommonTag.val, absID.ToString()));
                    xComplexElement.Add(absElement);

                    // Levels 0 to 8 cover the nine list levels WordprocessingML defines, and each
                    // one restarts at 1.
                    for (int i = 0; i < 9; i++)
                    {
                        var levelElement = new XElement(CommonTag.w + "lvlOverride",
                                                        new XAttribute(CommonTag.w + "ilvl", i.ToString()),
                                                        new XElement(CommonTag.w + "startOverride",
                                                                     new XAttribute(CommonTag.val, "1")));

                        xComplexElement.Add(levelElement);
                    }

                    // The new w:num goes after the last existing one, which keeps every w:num
                    // after the w:abstractNum definitions, as the numbering part's element order
                    // requires.
                    newNumPart.Descendants(CommonTag.w + "num").LastOrDefault().AddAfterSelf(xComplexElement);
                    //Replace the Existing Numbering Ids with  new ID

                    XElement numPr = null;
                    numPr = paragraph.Descendants(CommonTag.w + "numPr").FirstOrDefault();
                    if (numPr != null)
                    {
                        // An existing numPr keeps its level and only switches numId. Otherwise a
                        // new level-0 numPr is created after the paragraph's w:pStyle, which then
                        // has to exist.
                        numPr.Descendants(CommonTag.w + "numId").FirstOrDefault().Attribute(CommonTag.val).Value = maxNumId.ToString();
                    }
                    else
                    {
                        numPr = new XElement(CommonTag.w + "numPr",
                                             new XElement(CommonTag.w + "ilvl", new XAttribute(CommonTag.val, "0")),
                                             new XElement(CommonTag.w + "numId", new XAttribute(CommonTag.val, maxNumId.ToString())));
                        paragraph.Descendants(CommonTag.w + "pStyle").FirstOrDefault().AddAfterSelf(numPr);
                    }
                }
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }


        /// <summary>
        /// Function to get the abstract ID from the NumID
        /// </summary>
        /// <param name="numberId"></param>
        /// <param name="numPart"></param>
        /// <returns></returns>
        public static int GetAbstractIdFromNumId(int numberId, XElement numPart)
        {
            try
            {

                int absId = -1;
                // w:numId is compared as text with numberId.ToString(), so a stored value such as
                // 07 does not match 7. -1 is returned when the w:num or its abstractNumId is
                // missing.
                var num = numPart.Descendants(CommonTag.w + "num").FirstOrDefault(n => n.Attribute(CommonTag.w + "numId").Value == numberId.ToString());
                if (num != null)
                {
                    var abstractNumId = num.Descendants(CommonTag.w + "abstractNumId").FirstOrDefault();
                    if (abstractNumId != null)
                    {
                        absId = int.Parse(abstractNumId.Attribute(CommonTag.val).Value);
                    }
                }
                return absId;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Function to get the Style ID from the Paragraph
        /// </summary>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        public static string GetStyleIdForParagraph(XElement paragraph)
        {

            try
            {
                //Variable to return the Styleid use for the paragraph
                string styleID = string.Empty;
                // Returns the first w:pStyle value found under the paragraph, or an empty string
                // for a null paragraph or one with no style.
                if (paragraph != null)
                {
                    var styleId = paragraph.Descendants(CommonTag.w + "pStyle").FirstOrDefault();
                    if (styleId != null)
                    {
                        styleID = styleId.Attribute(CommonTag.val).Value;
                    }
                }
                return styleID;
            }
            catch (Exception err)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Runs the file-based overload on a byte array by writing the bytes to a uniquely named
        /// .docx in the temp folder and reading them back. Every failing step (clearing a stale
        /// file, writing, checking, processing or reading) is logged and returns the original bytes
        /// instead of throwing. A failed cleanup afterwards still returns the processed bytes.
        /// </summary>
        public static byte[] DeleteUnwantedShapes(byte[] workpaperSkeleton)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Guid.ToString() without its dashes gives 32 hex digits, so the temp name is
                    // unique per call and concurrent calls do not share a file.
                    string fileName = System.Guid.NewGuid().ToString().Replace("-", string.Empty) + ".docx";
                    fileName = Path.Combine(System.IO.Path.GetTempPath(), fileName);
                    GaldalinTrace.WriteLine("File name : " + fileName);
                    GaldalinTrace.WriteLine("Skeleton Length : " + workpaperSkeleton.Length);
                    if (File.Exists(fileName))
                    {
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch (Exception exp)
                        {
                            GaldalinTrace.WriteLine("Unable to delete the temp file : " + fileName);
                            GaldalinTrace.WriteException(exp);
                            return workpaperSkeleton;
                        }
                    }
                    try
                    {
                        File.WriteAllBytes(fileName, workpaperSkeleton);
                    }
                    catch (Exception exp)
                    {
                        GaldalinTrace.WriteLine("Unable to write the bytes to file : " + fileName);
                        GaldalinTrace.WriteException(exp);
                        return workpaperSkeleton;
                    }
                    if (!File.Exists(fileName))
                    {
                        GaldalinTrace.WriteLine("File doesn't exists : " + fileName);
                        return workpaperSkeleton;
                    }
                    try
                    {
                        // The string argument selects the file-based overload, so this is not
                        // recursion; that overload edits the temp file in place.
                        DeleteUnwantedShapes(fileName);
                    }
                    catch (Exception exp)
                    {
                        GaldalinTrace.WriteLine("Unable to delete unwanted shapes : " + fileName);
                        GaldalinTrace.WriteException(exp);
                        return workpaperSkeleton;
                    }
                    byte[] fileContentBytes;
                    try
                    {
                        fileContentBytes = File.ReadAllBytes(fileName);
                    }
                    catch (Exception exp)
                    {
                        GaldalinTrace.WriteLine("Unable to read file into bytes : " + fileName);
                        GaldalinTrace.WriteException(exp);
                        return workpaperSkeleton;
                    }
                    // A failed delete here is only logged, because the processed bytes are already
                    // in memory.
                    if (File.Exists(fileName))
                    {
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch (Exception exp)
                        {
                            GaldalinTrace.WriteLine("Unable to delete the temp file after being processed :" + fileName);
                            GaldalinTrace.WriteException(exp);
                        }
                    }
                    return fileContentBytes;
                }
                catch (Exception err)
                {
                    GaldalinTrace.WriteException(err);
                    return workpaperSkeleton;
                }
            }
        }


        /// <summary>
        /// Function to remove unwanted shapes from the workpaper to reduce the size and to get rid of the placeholder.
        /// </summary>
        /// <param name="fileName"></param>
        public static void DeleteUnwantedShapes(string fileName)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                // Opens the package for editing and removes every w:control element found under
                // the body's top-level children. Errors are logged and rethrown, which lets the
                // byte-array overload fall back to the original bytes.
                try
                {
                    // Open the doc as read/write
                    using (WordprocessingDocument document = WordprocessingDocument.Open(fileName, true))
                    {
                        // Remove all the controls found in the body elements.
                        foreach (var element in document.MainDocumentPart.Document.Body.Elements())
                        {
                            // The controls are collected first, so removing one does not
                            // disturb the walk.
                            foreach (var control in element.Descendants<DocumentFormat.OpenXml.Wordprocessing.Control>().ToList())
                            {
                                control.GetAttributes().FirstOrDefault(pred => pred.LocalName.Trim().ToUpper() == "NAME");
                                control.Remove();
                            }
                        }
                        // Because the document was opened as editable, Close writes the changes
                        // back to the file before the using block disposes it.
                        document.Close();
                    }
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }

    }
}
