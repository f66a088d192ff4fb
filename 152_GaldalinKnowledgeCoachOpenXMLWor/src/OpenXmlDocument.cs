/*
 * Parses a Word package held as one XML string, in which each part is a pckg "part" element named
 * by its path, and exposes its parts as live nodes of the same XDocument. The constructor finds
 * the document.xml part and wraps it in MainOpenXmlDocument, keeps the styles, numbering and
 * relationship parts, and records the highest bookmark id anywhere in the package. Table lookup by
 * bookmark name, ClearDocument, AddPackagePart and ToString all read or change that one tree. So
 * any edit made through a returned element shows up in ToString's output. MainOpenXmlDocument
 * searches its body again on each access and computes bookmark ids from the body plus the package
 * maximum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.Interface;
namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    /// <summary>
    /// Except for the empty table the indexer makes when no bookmark matches, every element this
    /// class returns is a node of m_document, not a copy.
    /// </summary>
    public class OpenXmlDocument
    {
        private XDocument m_document;

        #region Private Constants and Members

        private MainOpenXmlDocument m_mainOpenXmlDocument;
        private XElement m_StylesPart;
        private XElement m_numberingPart;

        private XElement m_packageRelationshipPart;

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wordOpenXmlString">XML of the word
        ///  document in string form</param>
        /// <returns>None</returns>
        public OpenXmlDocument(string wordOpenXmlString)
        {
            using (new FunctionTimer((Func<string>)null))
            {
                try
                {
                    // Parse throws on malformed XML; the exception is traced and rethrown by the
                    // catch below.
                    m_document = XDocument.Parse(wordOpenXmlString);
                    if (m_document != null)
                    {
                        // Every part element needs a pckg name attribute, or the Value access
                        // throws. If no part is named /word/document.xml the wrapper is built
                        // around null, and its Body access later throws.
                        m_mainOpenXmlDocument = new MainOpenXmlDocument(
                            (from bkE in m_document.Descendants(OXNameSpaces.pckg + "part")
                             where bkE.Attribute(OXNameSpaces.pckg + "name").Value == "/word/document.xml"
                             select bkE).FirstOrDefault());

                        // The search covers the whole package, so the maximum includes bookmarks
                        // in document.xml as well as in any other part.
                        List<XElement> bookMarks = (from allElement in m_document.Descendants(BookmarkStart.bookmarkStart)
                                                    select allElement).ToList();
                        // The value stays 0 when there are no bookmark starts. The (int)
                        // conversion throws if any id attribute is missing or not an integer.
                        if (bookMarks.Count > 0) m_mainOpenXmlDocument.MaxBookmarkInPackage = bookMarks.Max(f => (int)f.Attribute(ID.id));

                        m_StylesPart = (from bkE in m_document.Descendants(OXNameSpaces.pckg + "part")
                                        where bkE.Attribute(OXNameSpaces.pckg + "name").Value == "/word/styles.xml"
                                        select bkE).FirstOrDefault();

                        // FirstOrDefault leaves this null when the package has no such part. For
                        // example, a document without numbering.xml gives a null NumberingPart.
                        m_numberingPart = (from bkE in m_document.Descendants(OXNameSpaces.pckg + "part")
                                           where bkE.Attribute(OXNameSpaces.pckg + "name").Value == "/word/numbering.xml"
                                           select bkE).FirstOrDefault();

                        m_packageRelationshipPart = (from bkE in m_document.Descendants(OXNameSpaces.pckg + "part")
                                                     where bkE.Attribute(OXNameSpaces.pckg + "name").Value == "/word/_rels/document.xml.rels"
                                                     select bkE).FirstOrDefault();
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
        ///  Iterator operator
        /// </summary>
        /// <param name="tableId">Table BookMark Id</param>
        /// <returns>Table XML</returns>
        public XElement this[string tableId]
        {
            // Lowercases both names, so the match ignores case. Ancestors runs from the parent
            // upward, so FirstOrDefault gives the innermost table holding the first matching
            // bookmark start. A null tableId, or a bookmark start without a name attribute,
            // throws.
            get
            {
                try
                {
                    XElement tblStartBookmark = (from bkE in this.MainDocumentXml.Body.Descendants(BookmarkStart.bookmarkStart)
                                                 where bkE.Attribute(Name.name).Value.ToLower() == tableId.ToLower()
                                                 select bkE).FirstOrDefault();

                    XElement tableElement = null;

                    if (tblStartBookmark != null)
                    {
                        tableElement = (from bkE in tblStartBookmark.Ancestors(Table.tbl)
                                        select bkE).FirstOrDefault();

                        // When no bookmark end inside the table has the start's id, up to two
                        // bookmark end elements directly after the table are moved in as its last
                        // children. They are matched by local name only and their ids are not
                        // checked. Example: a table followed by two bookmarkEnd siblings takes
                        // both, while a table followed by a paragraph takes none.
                        if (tableElement != null && (from bkid in tableElement.Descendants(BookmarkEnd.bookmarkEnd)
                             where bkid.Attribute(ID.id).Value == tblStartBookmark.Attribute(ID.id).Value
                             select bkid).FirstOrDefault() == null)
                        {
                            List<XElement> bkEnds = new List<XElement>();
                            XElement bkEnd1 = (tableElement.NextNode as XElement);
                            if (bkEnd1 != null && bkEnd1.Name.LocalName == BookmarkEnd.bookmarkEnd.LocalName)
                            {
                                bkEnds.Add(bkEnd1);
                                XElement bkEnd2 = (bkEnd1.NextNode as XElement);
                                if (bkEnd2 != null && bkEnd2.Name.LocalName == BookmarkEnd.bookmarkEnd.LocalName)
                                {
                                    bkEnds.Add(bkEnd2);
                                }
                            }

                            // Each end is removed before being added so it moves rather than
                            // copies, because adding an element that still has a parent adds a
                            // clone and leaves the original in place.
                            foreach (XElement ele in bkEnds)
                            {
                                ele.Remove();
                                tableElement.Add(ele);
                            }
                        }
                    }
                    // Callers never get null. An unmatched name yields an empty table that is not
                    // attached to the document, so edits to it do not reach the output.
                    if (tableElement == null)
                    {
                        tableElement = new XElement(Table.tbl);
                    }

                    return tableElement;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the document level XElement
        /// </summary>
        public XElement StylesPart
        {
            get
            {
                return m_StylesPart;
            }
        }

        /// <summary>
        /// Returns the document level XElement
        /// </summary>
        public XElement NumberingPart
        {
            // Like the two part properties beside it, this returns the whole pckg part element
            // rather than its inner content, and is null when the part is absent.
            get
            {
                return m_numberingPart;
            }
        }

        /// <summary>
        /// Returns the document level XElement
        /// </summary>
        public XElement RelationshipPckgPart
        {
            get
            {
                return m_packageRelationshipPart;
            }
        }

        /// <summary>
        /// Returns the body of the document
        /// </summary>
        public MainOpenXmlDocument MainDocumentXml
        {
            get
            {
                return m_mainOpenXmlDocument;
            }
        }

        /// <summary>
        /// Function to clear the document
        /// All the body text but not the 
        /// section properties is removed
        /// </summary>
        /// <returns>None</returns>
        public void ClearDocument()
        {
            // Descendants runs in document order, so with several sections the sectPr kept is the
            // first one met, which may sit inside a paragraph's properties.
            try
            {
                XElement sectionPropertiesElement = (from sectProp in this.m_mainOpenXmlDocument.Body.Descendants(CommonTag.w + "sectPr")
                                                     select sectProp).FirstOrDefault();

                if (sectionPropertiesElement != null)
                {
                    // The deep copy survives the removal below, which detaches every element under
                    // the body, including the original sectPr.
                    sectionPropertiesElement = new XElement(sectionPropertiesElement);
                }

                this.m_mainOpenXmlDocument.Body.Descendants().Remove();

                if (sectionPropertiesElement != null)
                {
                    // The copied sectPr ends up as the body's only child element.
                    this.m_mainOpenXmlDocument.Body.Add(sectionPropertiesElement);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// pacakge part that has the table to the overall package
        /// </summary>
        /// <returns>None</returns>
        public void AddPackagePart(XElement pkgPart)
        {
            // Appends the part as the last child of the package root. A part whose name is already
            // present is added as a second part beside it, and a pkgPart that still has a parent
            // is added as a copy.
            try
            {
                this.m_document.Root.Add(pkgPart);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Full Document
        /// </summary>
        public XDocument TotalDocument
        {
            // This is the live tree, so changes made through it affect ToString and every element
            // this class exposes.
            get
            {
                return this.m_document;
            }
        }

        /// <summary>
        /// Removes the numbering id elements of the first table
        /// and returns the document XML
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // Removing the numId elements changes the document itself, so after a call they are
            // also gone from TotalDocument and from later output. XDocument.ToString writes no XML
            // declaration.
            try
            {
                XElement firstTable = m_mainOpenXmlDocument.FirstTable;
                if (firstTable != null) firstTable.Descendants(CommonTag.w + "numId").Remove();
                return m_document.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Routine to verify for unmatched bookmark names 
        /// and ends or invalid table
        /// </summary>
        /// <returns>bool</returns>        
        public static bool VerifyTableForProperBookmarking(XElement tableElement)
        {
            // Only the first bookmark start whose name passes IsStringContains with the "TD_"
            // prefix is checked. The result is true when some bookmark end inside the table has
            // the same id, and also true when no such start exists. Example: start TD_1 with id 5
            // whose end lies after the table gives false; the indexer moves such ends inside. A
            // failure here is traced and then also reported as true.
            try
            {
                var tableBKStarts = tableElement.Descendants(BookmarkStart.bookmarkStart).Where(bkstart => bkstart.Attribute(Name.name).Value.IsStringContains(RenderingConstants.TableBookmarkPrefix));
                if (tableBKStarts.Count() > 0)
                {
                    XElement bkElement = tableBKStarts.FirstOrDefault();
                    if (tableElement.Descendants(BookmarkEnd.bookmarkEnd).Where(bkEnd => bkEnd.Attribute(ID.id).Value.IsStringEqual(bkElement.Attribute(ID.id).Value)).Count() > 0)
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
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Wraps the document.xml part element. Body is searched again on each access, so every member
    /// below reflects the current tree.
    /// </summary>
    public class MainOpenXmlDocument
    {
        private XElement m_MainDocumentXml;

        public MainOpenXmlDocument(XElement mainDocumentXml)
        {
            m_MainDocumentXml = mainDocumentXml;
        }

        public XElement Body
        {
            get
            {
                try
                {
                    // Returns the first body element anywhere under the part, or null if there is
                    // none, in which case the members that query Body throw.
                    return (from bkE in m_MainDocumentXml.Descendants(CommonTag.Body)
                            select bkE).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }


        /// <summary>
        /// Unlike the indexer, this matches the name with IsStringEqual, returns null when the
        /// bookmark is not inside a table, and moves no bookmark ends.
        /// </summary>
        public XElement GetTable(string tableBookMarkName)
        {
            // A missing bookmark gives a null element, and then no table is returned.
            XElement bookMarkElement = this.GetBookMarkElement(tableBookMarkName);
            if (bookMarkElement == null) return null;
            return (from el in bookMarkElement.Ancestors(Table.tbl) select el).FirstOrDefault();
        }

        public XElement GetBookMarkElement(string bookmarkName)
        {
            // A bookmark start without the name attribute makes Value throw.
            return (from p in Body.Descendants(BookmarkStart.bookmarkStart)
                    where p.Attribute(CommonTag.name).Value.IsStringEqual(bookmarkName)
                    select p).FirstOrDefault();
        }

        /// <summary>
        /// Returns the first table in the document
        /// </summary>
        /// <returns>XElement</returns>
        public XElement FirstTable
        {
            get
            {
                try
                {
                    // Descendants is in document order, so with nested tables this is the
                    // outermost one that comes first.
                    return (from bkE in this.Body.Descendants(Table.tbl)
                            select bkE).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #region Word Package Bookmark Id

        /// <summary>
        /// OpenXmlDocument's constructor sets this to the highest bookmark id in the whole package,
        /// body included. It stays 0 if never set.
        /// </summary>
        public int MaxBookmarkInPackage { get; set; }

        public int MaxBookmarkId
        {
            // Adds the body's current highest id to MaxBookmarkInPackage, so bookmarks added to
            // the body after construction raise the result. Example: body max 12 and package max
            // 15 give 27, and with no bookmarks anywhere the result is 0.
            get
            {
                try
                {
                    int maxBookmarkId = 0;
                    List<XElement> bookMarks = (from allElement in this.Body.Descendants(BookmarkStart.bookmarkStart)
                                                select allElement).ToList();
                    if (bookMarks.Count > 0)
                        maxBookmarkId = bookMarks.Max(f => (int)f.Attribute(ID.id));

                    return maxBookmarkId + this.MaxBookmarkInPackage;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #endregion
    }
}
