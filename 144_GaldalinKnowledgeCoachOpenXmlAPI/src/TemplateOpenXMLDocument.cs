/*
 * Loads a Word template from bytes or from a file path, reads its main document part into an
 * XDocument and collects detached copies of the markup marked by certain bookmarks. Each
 * constructor calls ProcessDocument, which opens the package, loads the main part and then calls
 * FillElementOpenXmlCollection while the package is still open. FillElementOpenXmlCollection walks
 * each bookmark start in the body and chooses what to copy by the bookmark name's prefix. TT_
 * copies the enclosing table, PT_ the enclosing paragraph and PS_ a span of paragraphs, each
 * stored in ElementOpenXMLCollection under the bookmark name. Bookmarks with any other name are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.OpenXmlAPI
{
    public class TemplateOpenXMLDocument
    {
        private byte[] m_docx;
        private XDocument m_mainDoc;
        private string m_filePath = string.Empty;

        /// <summary>
        /// m_docx must be set before ProcessDocument runs, because the byte overload reads the
        /// field rather than its parameter.
        /// </summary>
        public TemplateOpenXMLDocument(byte[] bytes)
        {
            m_docx = bytes;
            ProcessDocument(m_docx);
        }

        /// <summary>
        /// The path overload opens the file for editing, so the file must be writable.
        /// </summary>
        public TemplateOpenXMLDocument(string filepath)
        {
            m_filePath = filepath;
            ProcessDocument(m_filePath);
        }
        /// <summary>
        /// Gets or sets the element open XML collection.
        /// </summary>
        /// <value>The element open XML collection.</value>
        public ElementOpenXmlCollection ElementOpenXMLCollection { get; set; }

        public System.Xml.Linq.XDocument StylesPart { get; set; }
        public System.Xml.Linq.XDocument NumberingPart { get; set; }

        private void ProcessDocument(byte[] bytes)
        {
            try
            {                
                // Copying into a growable MemoryStream, instead of wrapping the array, leaves the
                // caller's bytes untouched and lets the package be opened for editing.
                MemoryStream ms = new MemoryStream();
                ms.Write(m_docx, 0, m_docx.Length);
                // The package is disposed at the end of the block, so everything needed from it is
                // read inside the block. m_mainDoc is loaded first because
                // FillElementOpenXmlCollection reads it.
                using (DocumentFormat.OpenXml.Packaging.WordprocessingDocument document  = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(ms, true))
                    {
                        m_mainDoc = OpenXMLLibrary.LoadXDocument(document.MainDocumentPart);                                                
                        FillElementOpenXmlCollection();
                    }                
            }
            catch (Exception ex)
            {
                // A failure is traced and rethrown, so the constructor throws rather than
                // returning an object without a collection.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void ProcessDocument(string filePath)
        {
            try
            {                
                using (DocumentFormat.OpenXml.Packaging.WordprocessingDocument document = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(filePath, true))
                    {
                        m_mainDoc = OpenXMLLibrary.LoadXDocument(document.MainDocumentPart);                        
                        FillElementOpenXmlCollection();
                    }
                
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void FillElementOpenXmlCollection()
        {
            try
            {
                // The collection is replaced on every call, so it holds only the entries from this
                // load.
                ElementOpenXMLCollection = new ElementOpenXmlCollection();
                ElementOpenXml elementOpenXml = null;
                foreach (var bookmark in m_mainDoc.Root.Element(CommonTag.Body).Descendants(BookmarkStart.bookmarkStart))
                {
                    // Reads w:name. A bookmark start without a name throws here, which the catch
                    // below reports and rethrows.
                    string val = bookmark.Attribute(Name.name).Value;
                    if (val.StartsWith("TT_"))
                    {
                        // The entry is added before it is filled. When the bookmark has no
                        // enclosing table, the entry stays with a null OpenXml.
                        elementOpenXml = new ElementOpenXml();
                        ElementOpenXMLCollection.Add(elementOpenXml);
                         
                        elementOpenXml.UniqueElementReferenceId = val;
                        elementOpenXml.ElementType = ElementOpenXMLType.Table;
                        // Ancestors runs from the nearest ancestor outward, so for a bookmark
                        // inside nested tables this is the innermost table.
                        XElement rowElement = bookmark.Ancestors(Table.tbl).FirstOrDefault();
                        if (rowElement != null)
                        {
                            // The ToString and Parse round trip makes a detached deep copy.
                            // Removing borders and calling CleanUp below therefore change only the
                            // copy, not m_mainDoc.
                            XElement cloneElement = new XElement(XElement.Parse(bookmark.Ancestors(Table.tbl).FirstOrDefault().ToString()));
                            
                            //remove borders
                            cloneElement.Descendants(Table.tcBorders).Remove();
                            OpenXMLLibrary.CleanUp(cloneElement, false);
                            elementOpenXml.OpenXml = cloneElement;
                        }
                    }                                                                    
                    else if (val.StartsWith("PT_"))//Paragraph
                    {
                        // The entry is kept with a null OpenXml when the bookmark is not inside a
                        // paragraph.
                        elementOpenXml = new ElementOpenXml();
                        ElementOpenXMLCollection.Add(elementOpenXml);
                       
                        

                        elementOpenXml.UniqueElementReferenceId = val;
                        XElement para = bookmark.Ancestors(Paragraph.p).FirstOrDefault();

                        // Strips numbering properties from the paragraph in m_mainDoc itself,
                        // before the copy is made, so the copy carries no list numbering.
                        para?.Descendants(CommonTag.w + "numPr").Remove();

                        if (para != null)
                        {
                            // Pairs the end with the start by w:id. Every bookmark end in the
                            // paragraph needs a w:id, or the Value access throws.
                            XElement bmrkEnd = para.Descendants(BookmarkEnd.bookmarkEnd).Where(p => p.Attribute(ID.id).Value == bookmark.Attribute(ID.id).Value).FirstOrDefault();
                            if (bmrkEnd == null)
                            {
                                // When the end lies outside this paragraph, an end with the same
                                // id is appended to the live paragraph so that the copy holds a
                                // complete bookmark. Convert.ToInt32 throws on a non-numeric id.
                                bmrkEnd = OpenXMLLibrary.GenerateBookmarkEnd(Convert.ToInt32(bookmark.Attribute(ID.id).Value));
                                para.Add(bmrkEnd);
                            }                                                            

                            elementOpenXml.ElementType = ElementOpenXMLType.Paragraph;
                            elementOpenXml.OpenXml = new XElement(XElement.Parse(para.ToString()));

                        }
                    }

                    else if (val.StartsWith("PS_"))
                    {
                        // Captures the paragraphs from the bookmark start to its end inside an
                        // unqualified MultiPara wrapper. When both start and end share one
                        // paragraph, only that paragraph is captured.
                        elementOpenXml = new ElementOpenXml();
                        ElementOpenXMLCollection.Add(elementOpenXml);
                        

                        elementOpenXml.UniqueElementReferenceId = val;
                        elementOpenXml.ElementType = ElementOpenXMLType.Paragraph;

                        XElement multiParaEl = new XElement("MultiPara");
                        XElement cell = bookmark.Ancestors(Paragraph.p).FirstOrDefault();
                       
                        if (cell != null)
                        {
                            // Get all the paras until the last paragraph

                             XElement bmrkEnd = cell.Descendants(BookmarkEnd.bookmarkEnd).Where(p => p.Attribute(ID.id).Value == bookmark.Attribute(ID.id).Value).FirstOrDefault();
                             if (bmrkEnd == null)
                             {
                                 // The end marker lies in a later paragraph of the document.
                                 bmrkEnd = m_mainDoc.Root.Element(CommonTag.Body).Descendants(BookmarkEnd.bookmarkEnd).Where(p => (string)p.Attribute(ID.id) == bookmark.Attribute(ID.id).Value).FirstOrDefault();
                                 // When no end exists anywhere, one is appended to the start
                                 // paragraph. lastPara then becomes that paragraph, so only it is
                                 // captured.
                                 if (bmrkEnd == null)
                                 {
                                     bmrkEnd = OpenXMLLibrary.GenerateBookmarkEnd(Convert.ToInt32(bookmark.Attribute(ID.id).Value));
                                     cell.Add(bmrkEnd);
                                 }
                                 // Falls back to the start paragraph when the end sits outside any
                                 // paragraph, for example directly under the body.
                                 XElement lastPara = bmrkEnd.Ancestors(Paragraph.p).FirstOrDefault() ?? cell;
                                 // Takes the start paragraph and the following elements up to and
                                 // including the one that holds the end marker.
                                 var elements = new[] { cell }.Concat(cell.ElementsAfterSelf().Where(element => !lastPara.IsBefore(element)));
                                 // XContainer.Add clones nodes that already have a parent, so the
                                 // document keeps its paragraphs. Unlike the other branches, the
                                 // numPr removal below changes only these copies. Example: a start
                                 // paragraph P1 followed by P2, P3 (holding the end) and P4 yields
                                 // P1, P2 and P3. IsBefore is false for P3 itself and true for P4,
                                 // so P4 is left out. A sibling table that contains the end
                                 // paragraph is kept, because an ancestor precedes its
                                 // descendants.
                                 multiParaEl.Add(elements);

                                 multiParaEl.Descendants(CommonTag.w + "numPr").Remove();

                                 // Copies the wrapper, so the stored element is detached from
                                 // multiParaEl.
                                 elementOpenXml.OpenXml = new XElement(XElement.Parse(multiParaEl.ToString()));
                             }
                             else
                             {
                                 // As in the PT_ branch, numbering is removed from the live
                                 // paragraph before it is copied.
                                 cell.Descendants(CommonTag.w + "numPr").Remove();
                                 elementOpenXml.OpenXml = new XElement(XElement.Parse(cell.ToString()));
                             }                            
                        }                        
                    }                    
                }                
            }
            catch (Exception ex)
            {                               
                // Only the message is traced here. ProcessDocument then catches the rethrown
                // exception and traces it in full.
                System.Diagnostics.Trace.Write(ex.Message);
                throw;
            }
        }

    }
}
