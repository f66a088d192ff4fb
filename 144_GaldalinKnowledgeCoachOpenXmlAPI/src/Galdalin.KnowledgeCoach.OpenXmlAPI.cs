/*
 * Edits WordprocessingML through LINQ to XML, and reads and writes custom properties of Word and
 * Excel packages through System.Xml. LoadXDocument loads a part's markup. Helpers for bookmarks,
 * content controls, pictures, cell shading and run formatting then reshape it, and SaveXDocument
 * writes it back, replacing the whole part. The custom-property overloads open or receive a
 * package, load or create its custom properties part, locate a property with FindPropertyNode and
 * save the part. Images are paired by relationship id across AddImagePart, CheckImages and
 * GenerateDrawingElement. Most methods log failures through GaldalinTrace and rethrow; a few log
 * and continue.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.OpenXmlAPI
{
    public static partial class OpenXMLLibrary
    {
        /// <summary>
        /// Generates XDocuemnt from OpenXmlPart
        /// </summary>
        public static XDocument LoadXDocument(OpenXmlPart part)
        {
            // A null part returns null rather than throwing. Otherwise the part's current stream
            // is wrapped in a StreamReader and parsed, so malformed part XML surfaces as an
            // exception that is logged and then rethrown.
            if (part != null)
            {
                try
                {
                    using (StreamReader streamReader = new StreamReader(part.GetStream()))
                    {
                        // The returned XDocument is a parsed copy of the part. Edits to it reach
                        // the package only through a later SaveXDocument call on the same part.
                        return XDocument.Load(XmlReader.Create(streamReader));
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
            return null;
        }

        /// Save the Modified XDocument 
        public static void SaveXDocument(OpenXmlPart part, XDocument mainDocumentXDoc)
        {
            // Does nothing when either argument is null, so the part keeps its old content.
            // FileMode.Create opens the part stream truncated, so the saved document replaces the
            // part entirely rather than merging with it. The nested usings dispose the writer
            // before the stream, which flushes the XML into the part.
            if (part != null && mainDocumentXDoc != null)
            {
                try
                {
                    using (Stream stream = part.GetStream(FileMode.Create, FileAccess.Write))
                    {
                        using (var partXmlWriter = XmlWriter.Create(stream))
                        {
                            mainDocumentXDoc.Save(partXmlWriter);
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
        /// Save the Modified XDocument 
        public static void SaveXDocument(OpenXmlPart part, XmlDocument partDocument)
        {
            // Replaces the part in the same way, but for a System.Xml XmlDocument.
            // SetCustomProperty uses this overload both to seed a newly added custom properties
            // part and to write back the edited property list.
            if (part != null && partDocument != null)
            {
                try
                {
                    using (Stream stream = part.GetStream(FileMode.Create, FileAccess.Write))
                    {
                        using (var partXmlWriter = XmlWriter.Create(stream))
                        {
                            partDocument.Save(partXmlWriter);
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
        /// Colour the Entire given Row
        /// </summary>
        public static void DecorateRow(XElement workpaperDataRow, string colorValue, List<XElement> runProperties)
        {
            // The argument check sits before the try block, so a null row throws
            // ArgumentNullException without being traced.
            if (workpaperDataRow == null)
            {
                throw new ArgumentNullException("workpaperDataRow");
            }

            try
            {
                List<XElement> tcElements = null;
                if (workpaperDataRow != null)
                {
                    // Descendants collects every w:tc below the row, including cells of tables
                    // nested inside its cells. ToList fixes that set before DecorateCell starts
                    // inserting tcPr and pPr elements into the tree. Every cell receives the same
                    // colour and run properties.
                    tcElements = workpaperDataRow.Descendants(CommonTag.w + "tc").ToList();
                }


                if (tcElements != null)
                {
                    foreach (XElement child in tcElements)
                    {
                        DecorateCell(colorValue, child, runProperties);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Assign background and font color for the table cell
        /// </summary>
        public static void DecorateCell(string colorValue, XElement cellElement, List<XElement> runProperties)
        {
            // As in DecorateRow, this check runs outside the try, so a null cell throws without a
            // trace entry.
            if (cellElement == null)
            {
                throw new ArgumentNullException("cellElement");
            }
            try
            {
                // One shd and one spacing element are built per cell and reused for the tcPr and
                // for every paragraph. SetAttributeValue skips or removes an attribute whose value
                // is null, so a null colorValue gives a shd with only val=clear and color=auto and
                // no fill.
                XElement shdEle = new XElement(CommonTag.w + "shd");
                shdEle.SetAttributeValue(CommonTag.w + "fill", colorValue);
                shdEle.SetAttributeValue(CommonTag.w + "val", "clear");
                shdEle.SetAttributeValue(CommonTag.w + "color", "auto");
                XElement spacingEle = new XElement(CommonTag.w + "spacing");
                spacingEle.SetAttributeValue(CommonTag.w + "before", "0");
                spacingEle.SetAttributeValue(CommonTag.w + "after", "0");
                // Only the cell's own tcPr is used; a new one is inserted as the first child.
                XElement tcPrEle = cellElement.Elements(CommonTag.w + "tcPr").FirstOrDefault();
                if (tcPrEle == null)
                {
                    tcPrEle = new XElement(CommonTag.w + "tcPr");
                    cellElement.AddFirst(tcPrEle);
                }

                // LINQ to XML clones any element that already has a parent when it is added again.
                // This first Add parents shdEle under tcPr, so each later Add into a paragraph
                // inserts an independent copy. spacingEle behaves the same way after its first
                // paragraph.
                tcPrEle.Add(shdEle);

                List<XElement> paragraphs = cellElement.Descendants(CommonTag.w + "p").ToList();

                if (paragraphs != null)
                {
                    foreach (XElement child in paragraphs)
                    {
                        // Descendants returns the first pPr found below the paragraph, normally
                        // its own. A paragraph without one gets an empty pPr as its first child,
                        // ahead of its runs. The shading copy and zero before/after spacing are
                        // then appended, so the paragraph background matches the cell and the
                        // space above and below the text is removed.
                        XElement pPrElement = child.Descendants(CommonTag.w + "pPr").FirstOrDefault();
                        if (pPrElement == null)
                        {
                            pPrElement = new XElement(CommonTag.w + "pPr");
                            child.AddFirst(pPrElement);
                        }
                        pPrElement.Add(shdEle);
                        pPrElement.Add(spacingEle);
                    }

                    // Run properties go only to the runs of the cell's first paragraph, found
                    // again in document order. A null or empty list skips this step, so a cell can
                    // be shaded without changing its font.
                    XElement firstParaElement = cellElement.Descendants(CommonTag.w + "p").FirstOrDefault();
                    if (firstParaElement != null && runProperties != null && runProperties.Count > 0)
                    {
                        ProcessRunPropertiesForParagraph(firstParaElement, runProperties);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// For each run below the paragraph, the first rPr found below it is reused, or an empty
        /// rPr is inserted as the run's first child. Every element of runProperties is then
        /// appended after the existing rPr children. The first run that receives the list's
        /// elements becomes their parent, and later runs get clones, so the caller's list items end
        /// up attached to that first run.
        /// </summary>
        public static void ProcessRunPropertiesForParagraph(XElement paragraphElement, List<XElement> runProperties)
        {
            try
            {
                // This null check sits inside the try, so unlike the check in DecorateCell, the
                // ArgumentNullException is traced before it propagates.
                if (paragraphElement == null)
                {
                    throw new ArgumentNullException("paragraphElement");
                }
                foreach (XElement runElement in paragraphElement.Descendants(CommonTag.w + "r"))
                {
                    XElement runPropertiesElement = runElement.Descendants(CommonTag.w + "rPr").FirstOrDefault();
                    if (runPropertiesElement == null)
                    {
                        runPropertiesElement = new XElement(CommonTag.w + "rPr");
                        runElement.AddFirst(runPropertiesElement);
                    }
                    foreach (XElement paragraph in runProperties)
                    {
                        runPropertiesElement.Add(paragraph);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gives the cell a fixed EAF3FB fill while keeping any non-clear shading pattern the cell
        /// already has. Exceptions, including the null-argument one thrown inside the try, are
        /// logged and swallowed, so the caller sees no failure.
        /// </summary>
        public static void AddDiagnosticFormattingToCell(XElement tableCell)
        {
            try
            {
                if (tableCell == null)
                {
                    throw new ArgumentNullException("tableCell");
                }
                XElement tcPropertiesElement = tableCell.Elements(CommonTag.w + "tcPr").FirstOrDefault();
                if (tcPropertiesElement == null)
                {
                    tcPropertiesElement = new XElement(CommonTag.w + "tcPr");
                    tableCell.AddFirst(tcPropertiesElement);
                }
                // Only the first shd anywhere under tcPr is examined. A shd with a val keeps that
                // pattern and gets the fill at once. A shd without val is removed and rebuilt
                // below. If there is no shd at all, one is created below.
                XElement shdElement = tcPropertiesElement.Descendants(CommonTag.w + "shd").FirstOrDefault();
                string shadingValue = "clear";
                if (shdElement != null)
                {
                    XAttribute shdValue = shdElement.Attribute(CommonTag.w + "val");
                    if (shdValue != null)
                    {
                        shadingValue = shdValue.Value;
                        shdElement.SetAttributeValue(CommonTag.w + "fill", "EAF3FB");
                    }
                    else
                    {
                        shdElement.Remove();
                    }
                }
                // If no shd existed, or it was removed, shadingValue stays "clear", so the else
                // branch assigns a new shdElement before it is used.
                if (shadingValue != "clear")
                {
                    // Reached only when the existing shd had a val other than clear, for example
                    // val=pct25. The pattern is kept, the fill was set above, and here the pattern
                    // colour is set to the same value, so pattern and background show one colour.
                    shdElement.SetAttributeValue(CommonTag.w + "color", "EAF3FB");
                }
                else
                {
                    // For clear shading an existing shd with val="clear" is reused; otherwise a
                    // new shd is appended.
                    if (shdElement == null || shdElement.Parent == null)
                    {
                        shdElement = new XElement(CommonTag.w + "shd");
                        tcPropertiesElement.Add(shdElement);
                    }
                    // At this point shadingValue is clear. Either an existing shd with val=clear
                    // is reused in place (its Parent is still set), or a fresh shd has just been
                    // appended to tcPr. Clear shading with color=auto shows only the fill.
                    shdElement.SetAttributeValue(CommonTag.w + "val", shadingValue);
                    shdElement.SetAttributeValue(CommonTag.w + "color", "auto");
                    shdElement.SetAttributeValue(CommonTag.w + "fill", "EAF3FB");

                    // Paragraph spacing and shading are applied only in the clear case; a cell
                    // with a pattern keeps its paragraphs untouched.
                    XElement spacingEle = new XElement(CommonTag.w + "spacing");
                    spacingEle.SetAttributeValue(CommonTag.w + "before", "0");
                    spacingEle.SetAttributeValue(CommonTag.w + "after", "0");
                    List<XElement> paragraphs = tableCell.Descendants(CommonTag.w + "p").ToList();
                    if (paragraphs != null)
                    {
                        foreach (XElement child in paragraphs)
                        {
                            XElement pPrElement = child.Descendants(CommonTag.w + "pPr").FirstOrDefault();
                            if (pPrElement == null)
                            {
                                pPrElement = new XElement(CommonTag.w + "pPr");
                                child.AddFirst(pPrElement);
                            }
                            // spacingEle has a parent after its first paragraph, and shdElement
                            // already sits in tcPr. Each Add into a pPr therefore inserts a clone
                            // rather than moving the element.
                            pPrElement.Add(spacingEle);
                            pPrElement.Add(shdElement);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged and the method returns normally, so changes made
                // before the failure, such as an inserted tcPr, stay in the tree.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Generates Content Control to be attached to Workpaper
        /// </summary>
        public static XElement GenerateContentControl(int id, string tagID, bool controlLock, bool isEditable)
        {
            // Builds an sdt whose sdtPr holds a tag with tagID, an id with the numeric id, and a
            // placeholder wrapping an empty docPart, plus an empty sdtContent for the caller to
            // fill. A null or empty tagID returns null instead of a control, so callers must check
            // the result.
            try
            {
                if (!String.IsNullOrEmpty(tagID))
                {
                    XElement rootElement = new XElement(ContentControl.sdt,
                              new XElement(ContentControl.sdtPr,
                                           new XElement(ContentControl.tag, new XAttribute(CommonTag.val, tagID)),
                                           new XElement(ID.id, new XAttribute(CommonTag.val, id.ToString())),
                                           new XElement(ContentControl.placeholder, new XElement(ContentControl.docPart))
                                            )
                    , new XElement(ContentControl.sdtContent));
                    // The id element is looked up after construction because the optional lock
                    // must sit directly after it in sdtPr. With controlLock set the lock gets
                    // val=sdtLocked, which LockContentControl can later change to
                    // sdtContentLocked.
                    XElement idElement = rootElement.Descendants(ID.id).FirstOrDefault();
                    if (controlLock)
                    {
                        idElement.AddAfterSelf(new XElement(ContentControl.Lock,
                                                            new XAttribute(CommonTag.val, "sdtLocked")));
                    }

                    return rootElement;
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
        /// Obtains the bookmark end for the given id
        /// </summary>
        public static XElement FindBookmarkEnd(XDocument mainPartDoc, string id)
        {
            try
            {
                // Searches only under the document's body and returns the first w:bookmarkEnd
                // whose id equals the given id, ignoring case through ToLower. A null document
                // returns null. A document without a body, a bookmarkEnd without an id, or a null
                // id when any end exists raises NullReferenceException, which is logged with a
                // marker line and rethrown.
                if (mainPartDoc != null)
                {
                    return mainPartDoc.Root.Element(CommonTag.Body).Descendants(BookmarkEnd.bookmarkEnd).Where(bkE => bkE.Attribute(ID.id).Value.ToLower() == id.ToLower()).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine("**** Error on Find bookmark end");
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Generates the bookmark start element for the given name and ID
        /// </summary>
        public static XElement GenerateBookmarkStart(string name, int bookmarkID)
        {
            // Produces a w:bookmarkStart with the name and the id written as decimal text. The
            // partner element from GenerateBookmarkEnd needs the same bookmarkID so that
            // FindBookmarkEnd and ClearBookmark can pair the two. An empty name returns null.
            try
            {
                if (!String.IsNullOrEmpty(name))
                {
                    XElement bkStart = new XElement(BookmarkStart.bookmarkStart,
                                           new XAttribute(Name.name, name),
                                           new XAttribute(ID.id, bookmarkID.ToString())
                    );
                    return bkStart;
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
        /// Generates the Run Style element for the given color, bold, italics and underline properties.
        /// The generated style element will contain the 'w' namespace defined and have 'rPr' element as the parent.
        /// </summary>
        public static XElement GenerateStyleElement(string colorName, bool bold, bool italics, bool underline, bool strikeThrough)
        {
            try
            {
                // Wraps the list from CreateStyleElements in a new rPr. With all flags false and
                // no colour the result is an empty rPr, not null.
                XElement runProperties = new XElement(Run.rPr);

                List<XElement> elements = CreateStyleElements(colorName, bold, italics, underline, strikeThrough);
                foreach (XElement element in elements)
                {
                    runProperties.Add(element);
                }
                return runProperties;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Creates style Elements
        /// </summary>
        public static List<XElement> CreateStyleElements(string colorName, bool bold, bool italics, bool underline, bool strikeThrough)
        {
            try
            {
                // Elements are produced in a fixed order: b, i, u with val=single, strike, then
                // color with the given value. Each is added only when its flag is set, or for
                // color when colorName is non-empty. For example, bold and underline true with a
                // null colour give two elements, b followed by u val=single.
                List<XElement> elements = new List<XElement>();

                if (bold)
                {
                    elements.Add(new XElement(Bold.B));
                }

                if (italics)
                {
                    elements.Add(new XElement(Italics.I));
                }

                if (underline)
                {
                    elements.Add(new XElement(FontW.UnderLine, new XAttribute(CommonTag.val, "single")));
                }
                if (strikeThrough)
                {
                    elements.Add(new XElement(FontW.Strikethrough));
                }
                if (!String.IsNullOrEmpty(colorName))
                {
                    elements.Add(new XElement(Color.color, new XAttribute(CommonTag.val, colorName)));
                }
                return elements;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Generates the bookmark end element for the specified bookmark Id
        /// </summary>
        public static XElement GenerateBookmarkEnd(int bookmarkID)
        {
            XElement allEle = null;
            try
            {
                // Only the id is emitted, as decimal text in the same way GenerateBookmarkStart
                // writes it, so bookmarkID 7 becomes id="7" on both ends.
                allEle = new XElement(BookmarkEnd.bookmarkEnd,
                                                        new XAttribute(ID.id, bookmarkID.ToString())
                                                        );
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return allEle;
        }

        /// <summary>
        /// Sets the lock element's value to "sdtContentLocked"
        /// </summary>
        public static XElement LockContentControl(XElement thisContentControl)
        {
            try
            {
                // Changes only the first lock element found anywhere under the control, which can
                // be one in a nested control when the outer one has none. A lock without a val
                // attribute raises NullReferenceException, which is logged and rethrown. A control
                // without any lock is left as it is.
                if (thisContentControl != null)
                {
                    XElement controlLock = thisContentControl.Descendants(ContentControl.Lock).FirstOrDefault();
                    if (controlLock != null)
                    {
                        controlLock.Attribute(CommonTag.val).Value = "sdtContentLocked";
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            // Returns null on every path. The change is made in place on the element passed in, so
            // callers keep using their own reference.
            return null;
        }

        /// <summary>
        /// Generates a simple para element with no content
        /// </summary>
        public static XElement CreateParaElement()
        {
            // Returns a bare w:p with no properties or runs.
            return new XElement(Paragraph.p);
        }

        /// <summary>
        /// Creates paragraph element with text
        /// </summary>
        public static XElement CreateParagraphTextElement(string text, bool preserveSpace)
        {

            try
            {
                // The result is a w:r holding one w:t, not a paragraph; callers place it inside a
                // paragraph themselves. With preserveSpace, the Text.space attribute is set to
                // preserve on the w:t.
                XElement txt = new XElement(Text.t, text);
                if (preserveSpace)
                {
                    txt.Add(new XAttribute(Text.space, "preserve"));
                }
                return new XElement(Run.r, txt);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the XElement of the given range
        /// </summary>
        public static XElement GetFirstParagraphElementForSelectedRange(string rangeXml)
        {
            try
            {
                // The input is flat package XML: one document whose pkg:part children hold the
                // package parts. The part whose pkg:name is /word/document.xml is chosen, and the
                // first w:body below it is returned, not a paragraph. Malformed XML throws from
                // Parse, and a pkg:part without a name attribute raises NullReferenceException;
                // both are logged and rethrown. If there is no such part or no body, the method
                // returns null.
                XElement packageEle = XDocument.Parse(rangeXml).Descendants(OXNameSpaces.pckg + "part").Where(bkE => bkE.Attribute(OXNameSpaces.pckg + "name").Value ==
                    "/word/document.xml").FirstOrDefault();

                if (packageEle != null)
                {
                    XElement bodyEle = packageEle.Descendants(CommonTag.w + "body").FirstOrDefault();
                    if (bodyEle != null)
                    {
                        return bodyEle;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return null;

        }

        public static void SetCustomProperty(string filePath, string propertyName, object propertyValue, PropertyTypes propertyType)
        {
            try
            {
                // Validation throws ArgumentException for an empty path, a missing file or an
                // empty property name. These throws happen inside the try, so they are traced
                // before propagating.
                if (String.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    throw new ArgumentException("File doesn't exists : " + filePath);
                }

                if (String.IsNullOrEmpty(propertyName))
                {
                    throw new ArgumentException("Argument property name specified as empty string.");
                }

                // The package type is chosen by how the path ends, compared case-sensitively: docx
                // opens as Word and xlsx as Excel. Any other file passes validation but is left
                // unchanged without an error. Both package types are opened editable and disposed
                // by using, and disposal is what persists the part written by the package
                // overload.
                if (filePath.EndsWith("docx"))
                {
                    using (WordprocessingDocument document = WordprocessingDocument.Open(filePath, true))
                    {
                        SetCustomProperty(document, propertyName, propertyValue, propertyType);
                    }
                }
                if (filePath.EndsWith("xlsx"))
                {
                    using (SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(filePath, true))
                    {
                        SetCustomProperty(spreadSheet, propertyName, propertyValue, propertyType);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the Custom Property
        /// </summary>
        public static void SetCustomProperty(OpenXmlPackage document, string propertyName, object propertyValue, PropertyTypes propertyType)
        {
            try
            {
                // A null document, an empty name or a null value returns silently without touching
                // the package. The part is read from a Word or Excel package. Any other package
                // type leaves propPart null, and a new part is then added below.
                if (document != null && !String.IsNullOrEmpty(propertyName) && propertyValue != null)
                {
                    CustomFilePropertiesPart propPart = null;
                    if (document is WordprocessingDocument)
                    {
                        propPart = (document as WordprocessingDocument).CustomFilePropertiesPart;
                    }
                    else if (document is SpreadsheetDocument)
                    {
                        propPart = (document as SpreadsheetDocument).CustomFilePropertiesPart;
                    }

                    // Type names from http://schemas.openxmlformats.org/officedocument/2006/docPropsVTypes
                    string typeName = "vt:lpwstr";
                    string valueStr = null;  // value will be stored as string
                    // Maps the requested type to a vt element name and converts the value to text.
                    // The value's runtime type must match exactly, since GetType is compared
                    // rather than converting. For NumberInteger, an int 5 becomes "5" under vt:i4,
                    // but a long 5 or the string "5" leaves valueStr null and ends in
                    // InvalidDataException.
                    switch (propertyType)
                    {
                        case PropertyTypes.DateTime:
                            typeName = "vt:filetime";
                            if (propertyValue.GetType() == typeof(DateTime))
                            {
                                // The s format gives the sortable pattern yyyy-MM-ddTHH:mm:ss, and
                                // a literal Z is appended to the value as given; this method does
                                // no time-zone conversion.
                                valueStr = String.Format("{0:s}Z", Convert.ToDateTime(propertyValue));
                            }
                            break;
                        case PropertyTypes.NumberInteger:
                            typeName = "vt:i4";
                            if (propertyValue.GetType() == typeof(System.Int32))
                            {
                                valueStr = Convert.ToInt32(propertyValue).ToString();
                            }
                            break;
                        case PropertyTypes.NumberDouble:
                            typeName = "vt:r8";
                            if (propertyValue.GetType() == typeof(Double))
                            {
                                valueStr = Convert.ToDouble(propertyValue).ToString();
                            }
                            break;
                        // default is stacked with Text, so any other PropertyTypes value is stored
                        // as vt:lpwstr through Convert.ToString. Since that accepts any object,
                        // this is the only branch that never rejects the value.
                        default:
                        case PropertyTypes.Text:
                            typeName = "vt:lpwstr";
                            valueStr = Convert.ToString(propertyValue);
                            break;
                        case PropertyTypes.YesNo:
                            typeName = "vt:bool";
                            if (propertyValue.GetType() == typeof(bool))
                            {
                                // bool.ToString gives True or False, and ToLower turns that into
                                // the true or false that vt:bool carries.
                                valueStr = Convert.ToBoolean(propertyValue).ToString().ToLower();
                            };
                            break;
                    }
                    if (valueStr == null) throw new InvalidDataException("Invalid parameter value.");

                    // One NameTable is shared by the namespace manager and the XmlDocument created
                    // below. The d prefix lets FindPropertyNode's XPath reach the
                    // custom-properties elements by namespace URI, whatever prefix the part itself
                    // uses.
                    NameTable nt = new NameTable();
                    XmlNamespaceManager nsManager = new XmlNamespaceManager(nt);
                    nsManager.AddNamespace("d", "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties"); // document namespace
                    nsManager.AddNamespace("vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");

                    XmlDocument ptDoc = null;
                    XmlNode rootNode = null;
                    // An existing part is parsed from its stream. Otherwise a new
                    // CustomFilePropertiesPart is added and seeded with an empty Properties root
                    // in the custom-properties namespace that declares the vt prefix. That root is
                    // saved at once, and the final save at the end rewrites the part with the
                    // property.
                    if (propPart != null)
                    {
                        ptDoc = new XmlDocument(nt);
                        ptDoc.Load(propPart.GetStream());
                        rootNode = ptDoc.DocumentElement;
                    }
                    else
                    {
                        propPart = document.AddNewPart<CustomFilePropertiesPart>();
                        ptDoc = new XmlDocument(nt);

                        rootNode = ptDoc.CreateElement("Properties", "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties");
                        rootNode.Attributes.Append(ptDoc.CreateAttribute("xmlns:vt"));
                        rootNode.Attributes["xmlns:vt"].Value = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";

                        ptDoc.AppendChild(rootNode);

                        SaveXDocument(propPart, ptDoc);
                    }
                    XmlNode propNode = FindPropertyNode(ptDoc, nsManager, propertyName);
                    XmlNode valueNode = null;
                    // An existing property is reused only if its first child's qualified Name
                    // equals the vt type name, such as vt:i4. If the type matches, the text is
                    // overwritten in place. If it differs, for example a stored vt:lpwstr when
                    // NumberInteger is asked for, the whole property is removed and recreated
                    // below with a new pid. A value element written under another prefix does not
                    // match by Name and is replaced in the same way.
                    if (propNode != null && propNode.HasChildNodes)
                    {
                        valueNode = propNode.ChildNodes[0];
                        if (valueNode != null)
                        {
                            string valueType = valueNode.Name;
                            if (typeName == valueType)
                            {
                                valueNode.InnerText = valueStr;
                            }
                            else
                            {
                                propNode.ParentNode.RemoveChild(propNode);
                                propNode = null;
                            }
                        }
                    }

                    if (propNode == null)
                    {
                        // New pids continue from the last child of the root: a pid of 5 there
                        // gives 6. With no properties yet, 2 is used, and a pid that does not
                        // parse as an integer is copied unchanged. After a type change removes the
                        // last property, the pid comes from the element that is now last: with
                        // pids 2 and 3 and a change to 3, the new property gets 3 again.
                        string nextPid = "2";

                        //Set the exiting max value to Property
                        XmlNode rootNodeEl = ptDoc.DocumentElement;
                        if (rootNodeEl.HasChildNodes)
                        {
                            XmlNode cNode = rootNodeEl.LastChild;
                            if (cNode != null)
                            {
                                XmlAttribute pid = cNode.Attributes["pid"];
                                if (pid != null)
                                {
                                    nextPid = pid.Value;
                                    int intId = 0;
                                    if (Int32.TryParse(nextPid, out intId))
                                    {
                                        nextPid = Convert.ToString((intId + 1));
                                    }
                                }
                            }
                        }

                        //create a new element
                        propNode = ptDoc.CreateElement("property", "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties");

                        //add name attribute
                        propNode.Attributes.Append(ptDoc.CreateAttribute("name"));
                        propNode.Attributes["name"].Value = propertyName;

                        //add Fmtid attribute
                        propNode.Attributes.Append(ptDoc.CreateAttribute("fmtid"));
                        // Every property this method creates gets the same fixed fmtid; only name
                        // and pid vary between them.
                        propNode.Attributes["fmtid"].Value = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

                        //add Pid attribute
                        propNode.Attributes.Append(ptDoc.CreateAttribute("pid"));
                        propNode.Attributes["pid"].Value = nextPid;

                        //Add Value element
                        valueNode = ptDoc.CreateElement(typeName, "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
                        // The value element was created with the qualified name in typeName, such
                        // as vt:r8, in the vt namespace. Its prefix and local name therefore both
                        // come from that string, so later Name comparisons here and in
                        // GetCustomDocumentProperty match it.
                        valueNode.InnerText = valueStr;

                        //Add value node to property node
                        propNode.AppendChild(valueNode);

                        //Add property node to root
                        rootNode.AppendChild(propNode);
                    }
                    // Both updated and newly appended properties are persisted by writing the
                    // whole XmlDocument back over the part.
                    SaveXDocument(propPart, ptDoc);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the value of the custom property of the given file
        /// </summary>
        public static object GetCustomProperty(string filePath, string propertyName, PropertyTypes propertyType)
        {
            object propValue = null;
            try
            {
                // Uses the same validation and extension dispatch as SetCustomProperty, including
                // opening the package editable even though only a read follows. A path ending in
                // neither docx nor xlsx returns null, the same result as a missing property.
                if (String.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    throw new ArgumentException("File doesn't exists : " + filePath);
                }

                if (String.IsNullOrEmpty(propertyName))
                {
                    throw new ArgumentException("Argument property name specified as empty string.");
                }

                if (filePath.EndsWith("docx"))
                {
                    using (WordprocessingDocument document = WordprocessingDocument.Open(filePath, true))
                    {
                        propValue = GetCustomDocumentProperty(propertyName, propertyType, document);
                    }
                }
                if (filePath.EndsWith("xlsx"))
                {
                    using (SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(filePath, true))
                    {
                        propValue = GetCustomDocumentProperty(propertyName, propertyType, spreadSheet);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return propValue;
        }

        /// <summary>
        /// Gets the value of the Documents custom property
        /// </summary>
        public static object GetCustomDocumentProperty(string propertyName, PropertyTypes propertyType, OpenXmlPackage doc)
        {
            object propValue = null;
            try
            {
                // Returns the stored text, not a converted value: a vt:i4 holding 42 comes back as
                // the string "42", and only when NumberInteger is requested. A null package, one
                // that is neither Word nor Excel, a package without a custom properties part, an
                // unknown name or a type mismatch all give null.
                CustomFilePropertiesPart propPart = null;
                string typeName = "vt:lpwstr";

                if (doc is WordprocessingDocument)
                {
                    propPart = (doc as WordprocessingDocument).CustomFilePropertiesPart;
                }
                else if (doc is SpreadsheetDocument)
                {
                    propPart = (doc as SpreadsheetDocument).CustomFilePropertiesPart;
                }

                // Type names from http://schemas.openxmlformats.org/officedocument/2006/docPropsVTypes
                switch (propertyType)
                {
                    case PropertyTypes.DateTime:
                        typeName = "vt:filetime";
                        break;
                    case PropertyTypes.NumberInteger:
                        typeName = "vt:i4";
                        break;
                    case PropertyTypes.NumberDouble:
                        typeName = "vt:r8";
                        break;
                    default:
                    case PropertyTypes.Text:
                        typeName = "vt:lpwstr";
                        break;
                    case PropertyTypes.YesNo:
                        typeName = "vt:bool";
                        break;
                }

                NameTable nt = new NameTable();
                XmlNamespaceManager nsManager = new XmlNamespaceManager(nt);
                nsManager.AddNamespace("d", "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties");
                nsManager.AddNamespace("vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");

                XmlDocument ptDoc = null;
                XmlNode rootNode = null;
                // Without a part, ptDoc stays null and FindPropertyNode returns null for it, so no
                // separate branch is needed for a package without custom properties.
                if (propPart != null)
                {
                    ptDoc = new XmlDocument(nt);
                    ptDoc.Load(propPart.GetStream());
                    rootNode = ptDoc.DocumentElement;
                }

                XmlNode propNode = FindPropertyNode(ptDoc, nsManager, propertyName);
                XmlNode valueNode = null;
                if (propNode != null && propNode.HasChildNodes)
                {
                    valueNode = propNode.ChildNodes[0];
                    if (valueNode != null)
                    {
                        string valueType = valueNode.Name;
                        // The first child's qualified name must equal the requested vt type. A
                        // property stored as vt:lpwstr returns its text when requested as Text,
                        // but returns null when requested as YesNo.
                        if (typeName == valueType)
                        {
                            propValue = valueNode.InnerText;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return propValue;
        }

        /// <summary>
        /// Finds the custom property node with the given name
        /// </summary>
        private static XmlNode FindPropertyNode(XmlDocument ptDoc, XmlNamespaceManager nsManager, string propertyName)
        {
            // A null document means no custom properties part was loaded, so no property can be
            // found.
            if (ptDoc == null)
            {
                return null;
            }
            // The XPath is evaluated from the document node, so it matches property elements
            // directly under the Properties root, resolved by namespace URI through the d prefix.
            // Names are compared exactly and case-sensitively, and the first match in document
            // order wins.
            XmlNodeList propNodes = ptDoc.SelectNodes("d:Properties/d:property", nsManager);
            if (propNodes != null)
            {
                foreach (XmlNode node in propNodes)
                {
                    XmlAttribute nameAttribute = node.Attributes["name"];
                    if (nameAttribute != null && nameAttribute.Value == propertyName)
                    {
                        return node;
                    }
                }
            }
            return null;
        }

        /// <summary>
        ///  Generate a content control with image and bookmark element
        /// </summary>
        public static XElement GeneratePictureContentControl(int id, string tagID, string rID, string docPrID, string pictureName,
                                                                string cxExtent, string cyExtent, string lEffectExtent, string rEffectExtent, string tEffectExtent, string bEffectExtent, string width)
        {
            XElement sdtEle = null;
            try
            {
                // Builds a locked picture content control. sdtPr holds tag, id, a lock with
                // val=sdtLocked and a picture marker. sdtContent holds one run with noProof and
                // the inline drawing from GenerateDrawingElement. Every argument after tagID is
                // passed through unchanged to that drawing.
                sdtEle = new XElement(CommonTag.w + "sdt",
                                new XElement(CommonTag.w + "sdtPr", new XElement(CommonTag.w + "tag", new XAttribute(CommonTag.w + "val", tagID)),
                                           new XElement(CommonTag.w + "id", new XAttribute(CommonTag.w + "val", id.ToString())),
                                      new XElement(ContentControl.Lock, new XAttribute(CommonTag.val, "sdtLocked")),
                                           new XElement(CommonTag.w + "picture")
                                           ),
                  new XElement(CommonTag.w + "sdtContent",
                  new XElement(CommonTag.w + "r",
                               new XElement(CommonTag.w + "rPr",
                                new XElement(CommonTag.w + "noProof")
                                ),
                    GenerateDrawingElement(rID, docPrID, pictureName, cxExtent, cyExtent, lEffectExtent, rEffectExtent, tEffectExtent, bEffectExtent, width)
                               )
                   )
                   );
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return sdtEle;
        }

        /// <summary>
        /// Builds an inline w:drawing that wraps a DrawingML picture. cxExtent and cyExtent, in
        /// EMUs as DrawingML uses, go both to wp:extent and to the shape's a:ext, so frame and
        /// picture have the same size. The effect extents, docPrID, pictureName and width are
        /// copied as given. rID becomes r:embed on the blip and must be the relationship id under
        /// which AddImagePart stored the image.
        /// </summary>
        public static XElement GenerateDrawingElement(string rID, string docPrID, string pictureName,
                                                string cxExtent, string cyExtent, string lEffectExtent, string rEffectExtent, string tEffectExtent, string bEffectExtent, string width)
        {
            try
            {
                // The xmlns attributes on graphicFrameLocks, graphic, pic and blip declare the a,
                // pic and r prefixes where those elements appear, so serialization uses these
                // prefixes rather than generated ones. Aspect-ratio locks are set on both the
                // frame and the picture. The offset is fixed at 0,0, and the geometry is a plain
                // rectangle without fill.
                return new XElement(CommonTag.w + "drawing",
                         new XElement(OXNameSpaces.wp + "inline",
                             new XAttribute("distT", "0"),
                                 new XAttribute("distB", "0"),
                                 new XAttribute("distL", "0"),
                                 new XAttribute("distR", "0"),
                                 new XElement(OXNameSpaces.wp + "extent",
                                 new XAttribute("cx", cxExtent),
                                 new XAttribute("cy", cyExtent)),
                 new XElement(OXNameSpaces.wp + "effectExtent",
                                     new XAttribute("l", lEffectExtent),
                                     new XAttribute("t", tEffectExtent),
                                     new XAttribute("r", rEffectExtent),
                                     new XAttribute("b", bEffectExtent)),

                 new XElement(OXNameSpaces.wp + "docPr",
                              new XAttribute("id", docPrID),
                              new XAttribute("name", pictureName)),
                 new XElement(OXNameSpaces.wp + "cNvGraphicFramePr",
                              new XElement(OXNameSpaces.a + "graphicFrameLocks",
                                 new XAttribute("noChangeAspect", "1"),
                                 new XAttribute(XNamespace.Xmlns + "a", OXNameSpaces.a))),
                  new XElement(OXNameSpaces.a + "graphic",
                               new XAttribute(XNamespace.Xmlns + "a", OXNameSpaces.a),
                 new XElement(OXNameSpaces.a + "graphicData",
                             new XAttribute("uri", "http://schemas.openxmlformats.org/drawingml/2006/picture"),
                             new XElement(OXNameSpaces.pic + "pic",
                                 new XAttribute(XNamespace.Xmlns + "pic", OXNameSpaces.pic),
                             new XElement(OXNameSpaces.pic + "nvPicPr",
                                 new XElement(OXNameSpaces.pic + "cNvPr",
                                     new XAttribute("id", "0"),
                                     new XAttribute("name", pictureName)),
                             new XElement(OXNameSpaces.pic + "cNvPicPr",
                              new XElement(OXNameSpaces.a + "picLocks",
                                                       new XAttribute("noChangeAspect", "1"),
                                                       new XAttribute("noChangeArrowheads", "1"))
                                         )),
                               new XElement(OXNameSpaces.pic + "blipFill",
                                   new XElement(OXNameSpaces.a + "blip",
                                       new XAttribute(OXNameSpaces.r + "embed", rID),
                                       new XAttribute(XNamespace.Xmlns + "r", OXNameSpaces.r)),
                                   new XElement(OXNameSpaces.a + "stretch", new XElement(OXNameSpaces.a + "fillRect"))),
                         new XElement(OXNameSpaces.pic + "spPr", new XAttribute("bwMode", "auto"),
                              new XElement(OXNameSpaces.a + "xfrm",
                                  new XElement(OXNameSpaces.a + "off",
                                      new XAttribute("x", "0"),
                                      new XAttribute("y", "0")),
                              new XElement(OXNameSpaces.a + "ext",
                                  new XAttribute("cx", cxExtent),
                                  new XAttribute("cy", cyExtent))),
                          new XElement(OXNameSpaces.a + "prstGeom", new XAttribute("prst", "rect"),
                                  new XElement(OXNameSpaces.a + "avLst")),
                          new XElement(OXNameSpaces.a + "noFill"),
                          new XElement(OXNameSpaces.a + "ln", new XAttribute("w", width),
                                  new XElement(OXNameSpaces.a + "noFill"),
                                  new XElement(OXNameSpaces.a + "miter", new XAttribute("lim", "800000")),
                                  new XElement(OXNameSpaces.a + "headEnd"),
                                  new XElement(OXNameSpaces.a + "tailEnd")
                                               )
                                         )
                                     )
                                 ))
                                 ));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Checks the image part exists with the given relationship ID
        /// </summary>
        public static bool CheckImages(this WordprocessingDocument doc, string relationShipID)
        {
            bool relExists = false;
            // Reports whether the main document part has an image part whose relationship id
            // exactly equals relationShipID. A null document returns false. A document without a
            // main part raises NullReferenceException, which is logged and rethrown.
            if (doc != null)
            {
                try
                {
                    IEnumerable<ImagePart> imgParts = doc.MainDocumentPart.ImageParts;
                    if (imgParts != null && imgParts.Count() > 0)
                    {
                        foreach (ImagePart part in imgParts)
                        {
                            // GetIdOfPart gives the id under which the main part refers to this
                            // image. Every image part is compared, even after a match is found.
                            if (doc.MainDocumentPart.GetIdOfPart(part) == relationShipID)
                            {
                                relExists = true;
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
            return relExists;
        }

        /// <summary>
        /// Adds the Image Part to the WP document
        /// </summary>
        public static void AddImagePart(this WordprocessingDocument doc, string relationShipID, Image img)
        {
            try
            {
                // Adds a PNG image part to the main document part under the given relationship id,
                // then writes the image into the part's stream as PNG. A null document or image
                // does nothing. CheckImages can tell beforehand whether the id is already used,
                // and on failure the id is traced after the exception.
                if (doc != null && img != null)
                {
                    ImagePart imgPart =
                        doc.MainDocumentPart.AddImagePart(ImagePartType.Png, relationShipID);
                    img.Save(imgPart.GetStream(), ImageFormat.Png);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(relationShipID);
                throw;
            }
        }

        /// <summary>
        /// Obtains the bookmark start for the given name
        /// </summary>
        public static XElement FindBookmarkStart(this XDocument mainPartDoc, string name)
        {
            try
            {
                // Works like FindBookmarkEnd, as an extension on XDocument. It searches bookmark
                // starts under the body and matches the name case-insensitively through ToLower,
                // so "Intro" finds intro. A null document returns null. A start without a name
                // attribute, or a null name when starts exist, raises an exception that is traced
                // after a marker line and rethrown.
                if (mainPartDoc != null)
                {
                    return mainPartDoc.Root.Element(CommonTag.Body).Descendants(BookmarkStart.bookmarkStart).Where(bkE => bkE.Attribute(Name.name).Value.ToLower() == name.ToLower()).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine("**** Error on Find bookmark start");
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Finds the content control with the specified tag name
        /// </summary>
        public static XElement FindContentControl(XElement container, string tagId)
        {
            try
            {
                if (container != null && !String.IsNullOrEmpty(tagId))
                {
                    // Checks every sdt under the container, nested ones included, in document
                    // order, so an outer control matches before an inner one with the same tag. A
                    // control without a tag reads as an empty string and cannot match, because
                    // tagId must be non-empty. The comparison ignores case.
                    return container.Descendants(ContentControl.sdt).Where(
                               e => (e.Elements(ContentControl.sdtPr).Elements(ContentControl.tag).Attributes(CommonTag.val).Select(a => a.Value).FirstOrDefault() ?? String.Empty).ToLower() == tagId.ToLower()).FirstOrDefault();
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
        /// Removes some attributes from the elements in the specified element
        /// </summary>
        public static void CleanUp(XElement element, bool includeBookmarks)
        {
            try
            {
                // Strips the rsid attributes named below from every descendant, and removes any
                // w:rsid elements. Descendants excludes the element itself, so its own attributes
                // stay. A null element raises NullReferenceException, which is logged and
                // rethrown.
                element.Descendants().Attributes(CommonTag.w + "rsidRPr").Remove();
                element.Descendants().Attributes(CommonTag.w + "rsidTr").Remove();
                element.Descendants().Attributes(CommonTag.w + "rsidSect").Remove();
                element.Descendants().Attributes(CommonTag.w + "rsidRDefault").Remove();
                element.Descendants().Attributes(CommonTag.w + "rsidR").Remove();
                element.Descendants().Attributes(CommonTag.w + "rsidDel").Remove();
                element.Descendants().Attributes(CommonTag.w + "rsidP").Remove();
                element.Descendants(CommonTag.w + "rsid").Remove();
                // Unless the caller keeps bookmarks, both starts and ends are removed, so no
                // unpaired half is left inside the element.
                if (!includeBookmarks)
                {
                    element.Descendants(BookmarkStart.bookmarkStart).Remove();
                    element.Descendants(BookmarkEnd.bookmarkEnd).Remove();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Create paragraphs based on the whitespaces if carriage return available.
        /// </summary>
        public static void AddCarriageReturnParagraphs(XElement refParagraph, string text)
        {
            try
            {
                // The text is split on OpenXMLConstants.chaArray, and one new paragraph per piece
                // is inserted directly after refParagraph, which itself is left unchanged. A null
                // text raises NullReferenceException. Empty pieces, such as those between two
                // adjacent separators, still produce paragraphs with an empty w:t.
                string[] texts = text.Split(OpenXMLConstants.chaArray);
                // Iterating backwards keeps the final order the same as the text, because each new
                // paragraph goes directly after refParagraph and pushes earlier inserts down.
                // Pieces A, B, C are inserted as C, then B before it, then A, giving refParagraph,
                // A, B, C.
                for (int i = texts.Length - 1; i >= 0; i--)
                {
                    // Each new paragraph is a deep copy of refParagraph, so it keeps pPr and any
                    // non-run children such as bookmark markers. All runs are then removed, and a
                    // single run without rPr holds the piece's text, so run formatting is not
                    // carried over.
                    XElement para = new XElement(refParagraph);
                    para.Descendants(Run.r).Remove();
                    para.Add(new XElement(Run.r, new XElement(Text.t, texts[i])));
                    refParagraph.AddAfterSelf(para);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Removed excess hyper links
        /// </summary>
        public static void RemoveHyperlink(XElement rangeElement)
        {
            try
            {
                // Each hyperlink reported by the ParagraphElement wrapper is replaced by its run.
                // The hyperlink's previous sibling and parent are remembered, the hyperlink is
                // detached, the run's properties element is removed, and the run is inserted where
                // the hyperlink stood.
                foreach (XElement paraEle in rangeElement.Descendants(Paragraph.p))
                {
                    ParagraphElement para = new ParagraphElement(paraEle);
                    if (para.HyperLinkElements != null && para.HyperLinkElements.Count() > 0)
                    {
                        foreach (BaseXElement baseElement in para.HyperLinkElements)
                        {
                            if (baseElement != null)
                            {
                                HyperLinkElement linkEle = baseElement as HyperLinkElement;
                                // The previous node and parent are read before Remove because a
                                // detached element has neither. The run is still a child of the
                                // detached hyperlink, so the insertion below places a copy of it,
                                // as LINQ to XML clones content that has a parent.
                                XNode node = linkEle.Element.PreviousNode;
                                XElement linkParent = linkEle.Element.Parent;
                                linkEle.Element.Remove();
                                linkEle.RunElement.RunPropertiesElement.Remove();
                                if (node != null)
                                {
                                    node.AddAfterSelf(linkEle.RunElement.RunElement);
                                }
                                else
                                {
                                    // When the hyperlink had no previous sibling, the run goes to
                                    // the start of the hyperlink's former parent.
                                    linkParent.AddFirst(linkEle.RunElement.RunElement);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so paragraphs processed before the failure
                // keep their changes and the rest stay as they were.
                GaldalinTrace.WriteException(ex);
            }
        }

        public static string GetSampleParaOpenXML(string openXML)
        {
            try
            {
                // Returns its argument unchanged.
                return openXML;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return openXML;
        }

        /// <summary>
        /// Removes all paragraph elements, except paragraph Bookmarks
        /// </summary>
        public static void ClearParagraphElements(XElement paragraphBookmarkStart, XElement paragraphBookMarkEnd)
        {
            try
            {
                // Clears the content of the paragraph that holds paragraphBookmarkStart. If the
                // start is not inside a w:p, nothing is removed. Elements are gathered first and
                // removed afterwards so the tree does not change while it is walked. Failures are
                // logged and swallowed.
                XElement curElement = paragraphBookmarkStart;
                XElement paragraphElement = paragraphBookmarkStart.Ancestors(Paragraph.p).FirstOrDefault();
                List<XElement> elements = new List<XElement>();
                if (paragraphElement != null)
                {
                    // Counts every bookmark start inside the paragraph, including the one passed
                    // in, so a value of 1 means it is the only bookmark there.
                    int bookMarks = paragraphElement.Descendants(BookmarkStart.bookmarkStart).Count();
                    // Counts runs before the bookmark that have text; a run before the bookmark
                    // without a t child counts as an empty run.
                    int currentPara = paragraphBookmarkStart.ElementsBeforeSelf(Run.r).Count(pred => !String.IsNullOrEmpty((string)pred.Element(Text.t)));
                    int prevParas = paragraphBookmarkStart.ElementsBeforeSelf(Run.r).Count(pred => String.IsNullOrEmpty((string)pred.Element(Text.t)));
                    // The whole-paragraph branch applies when the paragraph holds at most one
                    // bookmark start, no run before the start has text, and at least one run
                    // without text comes before it. For example, [r without t, bookmarkStart, r
                    // with text, bookmarkEnd] takes this branch. A paragraph with a text run
                    // before the start, or with a second bookmark, goes to the sibling walk
                    // instead.
                    if (bookMarks <= 1 && currentPara <= 0 && prevParas > 0)
                    {
                        foreach (XElement ele in paragraphElement.Descendants())
                        {
                            // && binds tighter than ||, so an element is collected if it is any
                            // run in the paragraph, or if it lies strictly between the start and
                            // end markers in document order. The markers themselves are never
                            // collected, since neither is strictly after the start and strictly
                            // before the end.
                            if (ele.Name == Run.r || ele.IsAfter(paragraphBookmarkStart) && ele.IsBefore(paragraphBookMarkEnd))
                            {
                                elements.Add(ele);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the siblings that follow the start are collected until a
                        // bookmarkEnd whose w:id equals the start's id, and that end is kept. If
                        // no matching end follows among the siblings, every later sibling in the
                        // parent is collected. A following bookmarkEnd without w:id raises an
                        // exception, which is swallowed before anything is removed.
                        while (curElement != null)
                        {
                            curElement = curElement.NextNode as XElement;
                            if (curElement != null && curElement.Name.LocalName == BookmarkEnd.bookmarkEnd.LocalName &&
                                curElement.Attribute(CommonTag.w + "id").Value == paragraphBookmarkStart.Attribute(ID.id).Value)
                            {
                                break;
                            }
                            else
                            {
                                if (curElement != null)
                                {
                                    elements.Add(curElement);
                                }
                            }
                        }
                    }
                }
                if (elements != null && elements.Count > 0)
                {
                    foreach (XElement element in elements)
                    {
                        if (element != null)
                        {
                            element.Remove();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Removes the elements between the bookmark start and its bookmark end
        /// </summary>
        public static void ClearBookmark(XElement bkStart)
        {
            try
            {
                // Walks the following siblings like the second branch of ClearParagraphElements,
                // but rethrows exceptions. Only siblings of bkStart are visited, so when the
                // matching end lies in another paragraph, everything after the start up to the end
                // of its parent is removed and the later paragraph is not touched. The start and
                // the matching end remain.
                XElement curElement = bkStart;
                List<XElement> elements = new List<XElement>();
                while (curElement != null)
                {
                    // NextNode returns any node type. A text or comment node becomes null through
                    // the as cast and ends the walk there, leaving later siblings in place.
                    curElement = curElement.NextNode as XElement;
                    if (curElement != null && curElement.Name.LocalName == BookmarkEnd.bookmarkEnd.LocalName &&
                       curElement.Attribute(CommonTag.w + "id").Value == bkStart.Attribute(ID.id).Value)
                    {
                        break;
                    }
                    else
                    {
                        if (curElement != null)
                        {
                            elements.Add(curElement);
                        }
                    }
                }

                if (elements != null && elements.Count > 0)
                {
                    foreach (XElement element in elements)
                    {
                        if (element != null)
                        {
                            element.Remove();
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

        /// <summary>
        /// Removes All Run elements except First
        /// </summary>
        public static XElement RemoveAllRunExceptFirst(IEnumerable<XElement> allElements)
        {
            try
            {
                // Runs are taken from allElements in its own order, and every run after the first
                // is removed from the tree. The runs to remove are copied into a list first,
                // because allRuns is a lazy query over allElements and would change while removals
                // happen. With no runs or only one, the tree is untouched.
                IEnumerable<XElement> allRuns = allElements.Where(element => element.Name == Run.r);
                if (allRuns.Count() > 1)
                {
                    List<XElement> elements = new List<XElement>();
                    foreach (XElement runEle in allRuns.Skip(1))
                    {
                        elements.Add(runEle);
                    }
                    foreach (XElement ele in elements)
                    {
                        ele.Remove();
                    }
                }
                // The first run is looked up again from allElements and is null when there were
                // none. Only w:r items that appear directly in allElements are considered, so runs
                // nested inside other items, such as hyperlinks, stay.
                return allElements.Where(element => element.Name == Run.r).FirstOrDefault();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Replaces the text value for Text element of Run element
        /// </summary>
        public static void AssignText(XElement firstRunElement, string text)
        {
            try
            {
                if (firstRunElement != null)
                {
                    // Only the first w:t that is a direct child of the run is changed. A run
                    // without one, or a null run, is left alone without error. Setting Value
                    // replaces the element's whole content with the text.
                    XElement textElement = firstRunElement.Elements(Text.t).FirstOrDefault();
                    if (textElement != null)
                    {
                        textElement.Value = text;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Removes unnecessary elements
        /// </summary>
        public static bool RemoveUnnecessaryRunElements(XElement bookMarkStart, XElement bookMarkEnd)
        {
            try
            {
                bool noBKContent = false;
                // ElementsBeforeSelf and ElementsAfterSelf are lazy queries; Count forces them
                // before the removals, and each foreach copies its query to a list first.
                IEnumerable<XElement> eles = bookMarkStart.ElementsBeforeSelf(Run.r);
                IEnumerable<XElement> eles1 = bookMarkEnd.ElementsAfterSelf(Run.r);
                // Removes the sibling runs before the bookmark start and after the bookmark end,
                // keeping runs between them. Returns true only when neither side had any run, and
                // then nothing is removed. For example, [r1, start, r2, end, r3] drops r1 and r3
                // and returns false, while [start, r2, end] returns true. Non-run siblings and
                // runs in other parents are not touched.
                if (eles.Count() == 0 && eles1.Count() == 0)
                {
                    noBKContent = true;
                }
                else
                {
                    foreach (XElement ele in eles.ToList())
                    {
                        ele.Remove();
                    }
                    foreach (XElement ele in eles1.ToList())
                    {
                        ele.Remove();
                    }
                }
                return noBKContent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Removes any elements inbetween Bookmark Elements
        /// </summary>
        public static void RemoveAllElementsInsideBookMark(this XElement bkStart)
        {
            try
            {
                List<XElement> elements = new List<XElement>();
                XElement curElement = bkStart;
                while (curElement != null)
                {
                    curElement = curElement.NextNode as XElement;
                    // An extension on the start element that walks siblings like ClearBookmark,
                    // but reads the end's id through ID.id, the same accessor used for the start.
                    // The start and the matching end remain, and every sibling between them is
                    // removed.
                    if (curElement != null && curElement.Name.LocalName == BookmarkEnd.bookmarkEnd.LocalName &&
                       curElement.Attribute(ID.id).Value == bkStart.Attribute(ID.id).Value)
                    {
                        break;
                    }
                    else
                    {
                        if (curElement != null)
                        {
                            elements.Add(curElement);
                        }
                    }
                }

                if (elements != null && elements.Count > 0)
                {
                    foreach (XElement element in elements)
                    {
                        if (element != null)
                        {
                            element.Remove();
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

        /// <summary>
        /// Bolds first paragraph of workpaper
        /// </summary>
        public static void BoldFirstParagraphContent(XElement workpaperDataRow)
        {
            try
            {
                // Only paragraphs inside the first sdt found under the row are changed. A row
                // without any sdt raises NullReferenceException, which is logged and rethrown.
                List<XElement> paragraphs = workpaperDataRow.Descendants(ContentControl.sdt).FirstOrDefault().Descendants(Paragraph.p).ToList();

                foreach (XElement child in paragraphs)
                {
                    // The first pPr below the paragraph is reused, or an empty one is inserted as
                    // the first child so properties stay ahead of the runs.
                    XElement paraPropEle = child.Descendants(Paragraph.pPr).FirstOrDefault();
                    if (paraPropEle == null)
                    {
                        paraPropEle = new XElement(Paragraph.pPr);
                        child.AddFirst(paraPropEle);
                    }
                    // Bold goes to the paragraph mark's run properties inside pPr, added once.
                    XElement markPropEle = paraPropEle.Element(Run.rPr);
                    if (markPropEle == null)
                    {
                        markPropEle = new XElement(Run.rPr);
                        paraPropEle.Add(markPropEle);
                    }
                    if (markPropEle.Element(Bold.B) == null)
                    {
                        markPropEle.Add(new XElement(Bold.B));
                    }
                    // Add bold to all runs

                    List<XElement> runs = child.Descendants(Run.r).ToList();

                    // Every run below the paragraph, including runs inside nested structures,
                    // reuses its first rPr or gets a new one as its first child, and then has a b
                    // appended. Unlike the paragraph mark, a run that already has b gains another,
                    // so a second call leaves two b elements in each run.
                    foreach (XElement run in runs)
                    {
                        XElement runPropEle = run.Descendants(Run.rPr).FirstOrDefault();
                        if (runPropEle == null)
                        {
                            runPropEle = new XElement(Run.rPr);
                            run.AddFirst(runPropEle);
                        }

                        runPropEle.Add(new XElement(Bold.B));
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
}
