/*
 * Turns a workpaper skeleton held as bytes into a rendered Word document written to disk.
 * RenderWorkpaper copies the skeleton into a memory stream and opens it as a
 * WordprocessingDocument. It collects the body's bookmark starts, fills recognised footer
 * bookmarks from title and workpaper data, then walks the data store's element list and replaces
 * each element's bookmark with paragraph, picture or table content through a
 * WordWorkpaperProcessor. The main, style and numbering XML are held as XDocuments, edited in
 * place and saved back to their parts before custom document properties are set and the bytes are
 * written out. The helper and the bookmark id counter maxCount are instance state shared by every
 * processing method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.ContentLibrary;

namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    /// <summary>
    /// Holds one workpaper's inputs from construction, and renders them to a file on each
    /// RenderWorkpaper call.
    /// </summary>
    public class RenderInitialState
    {
        /// <summary>
        /// Created fresh inside RenderWorkpaper; every Process method and
        /// SetCustomDocumentProperties rely on it having been set there first.
        /// </summary>
        private WordWorkpaperProcessor m_WorkpaperHelper;

        /// <summary>
        /// Passed unchanged to the WordWorkpaperProcessor constructor as its starting content
        /// control id.
        /// </summary>
        private int m_seedContentControlId = 1111111;

        /// <summary>
        /// Highest bookmark id seen in the body and footers, passed by ref into the helper so its
        /// rendering calls can advance it. It stays 0 when no bookmarks exist.
        /// </summary>
        private int maxCount;

        /// <summary>
        /// Stays null if the constructor's input check fails or the store passed in is not a
        /// BinderWorkpaperDataStore.
        /// </summary>
        private BinderWorkpaperDataStore m_WorkpaperDataStore;
        private string m_BinderID = string.Empty;
        private string m_TitleID = string.Empty;
        private byte[] m_WorkpaperSkeleton;
        /// <summary>
        /// Style and numbering part XML, loaded in RenderWorkpaper and handed as roots to table
        /// rendering; ProcessTableDefinition does nothing while either is null.
        /// </summary>
        private XDocument m_StyleDoc;
        private XDocument m_NumDoc;

        public RenderInitialState(string binderID, string titleID, WorkpaperDataStore workpaperDataStore, byte[] workpaperSkeleton)
        {
            try
            {
                // With a null store or an empty skeleton, no field is set and the object keeps its
                // defaults; nothing is thrown here.
                if (workpaperDataStore != null && workpaperSkeleton != null && workpaperSkeleton.Length > 0)
                {
                    m_WorkpaperDataStore = workpaperDataStore as BinderWorkpaperDataStore;                    
                    // When the reported Office version string equals the one compared here, the
                    // skeleton is first passed through DeleteUnwantedShapes; otherwise the given
                    // array is kept as is.
                    m_WorkpaperSkeleton = CommonFunctions.GetOfficeVersion().IsStringEqual("16.0") ? WordProcessingLibrary.DeleteUnwantedShapes(workpaperSkeleton) : workpaperSkeleton;

                    m_BinderID = binderID;
                    m_TitleID = titleID;
                }
            }
            catch (Exception exception)
            {
                // Logged and rethrown, so the caller still sees the failure.
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Renders the stored skeleton and data into workpaperSavePath. If the folder part of the
        /// path does not exist, nothing is written and no error is raised. Example: for
        /// "C:\out\wp.docx" the existence check is on "C:\out". A path with no backslash gives
        /// LastIndexOf -1, Substring then throws, and the exception is logged and rethrown.
        /// </summary>
        public void RenderWorkpaper(string workpaperSavePath)
        {
            try
            {
                //This extra check is made here when this object is used with WordProcessing Class
                if (!string.IsNullOrEmpty(workpaperSavePath) && Directory.Exists(workpaperSavePath.Substring(0, workpaperSavePath.LastIndexOf("\\"))))
                {
                    // The package is edited inside this stream; its bytes are read only after the
                    // using block below closes the document, because disposing the
                    // WordprocessingDocument is what flushes the edited parts into the stream.
                    MemoryStream memoryStream = new MemoryStream();
                    if (m_WorkpaperSkeleton != null && m_WorkpaperSkeleton.Length > 0)
                    {
                        memoryStream.Write(m_WorkpaperSkeleton, 0, m_WorkpaperSkeleton.Length);
                    }
                    using (WordprocessingDocument doc = WordprocessingDocument.Open(memoryStream, true))
                    {

                        // Style and numbering documents are loaded once here so that table
                        // rendering can work on the same XDocuments that are saved back below.
                        m_StyleDoc = OpenXMLLibrary.LoadXDocument(doc.MainDocumentPart.StyleDefinitionsPart);
                        m_NumDoc = OpenXMLLibrary.LoadXDocument(doc.MainDocumentPart.NumberingDefinitionsPart);
                        m_WorkpaperHelper = new WordWorkpaperProcessor(m_seedContentControlId, m_BinderID, m_WorkpaperDataStore.InstanceID.ToString(), m_TitleID);
                        List<XElement> bookmarkList = new List<XElement>();
                        WordProcessingLibrary.CheckAndAddRequiredImages(doc);
                        XDocument mainPartDoc = OpenXMLLibrary.LoadXDocument(doc.MainDocumentPart);
                        XElement XmlRoot = mainPartDoc.Root;
                        // Only bookmark starts under the body are gathered here, in document
                        // order; footer bookmark starts are appended by ProcessHeaderAndFooter.
                        bookmarkList = XmlRoot.Element(CommonTag.Body).Descendants(BookmarkStart.bookmarkStart).InDocumentOrder().ToList(); 
                        // Footer bookmarks are filled before element processing, and the returned
                        // list replaces the local one. If that method fails it logs and returns
                        // the list as built so far.
                        bookmarkList = ProcessHeaderAndFooter(doc, bookmarkList);

                        if (bookmarkList.Count > 0)
                        {
                            // The id attribute is cast to int, so a missing or non-numeric id
                            // throws and aborts the render. Example: ids 0, 3 and 7 give maxCount
                            // 7.
                            maxCount = bookmarkList.Max(f => (int)f.Attribute(ID.id));
                        }

                        if (m_WorkpaperDataStore != null && m_WorkpaperDataStore.WorkpaperElementList != null)
                        {
                            // Skipped when the store has no element list; the parts are still
                            // saved and the properties still set.
                            ProcessWorkpapaperElements(doc, bookmarkList, mainPartDoc);
                        }
                        // All three XDocuments are written back after processing so edits made
                        // through their roots reach the package.
                        OpenXMLLibrary.SaveXDocument(doc.MainDocumentPart, mainPartDoc);
                        OpenXMLLibrary.SaveXDocument(doc.MainDocumentPart.StyleDefinitionsPart, m_StyleDoc);
                        OpenXMLLibrary.SaveXDocument(doc.MainDocumentPart.NumberingDefinitionsPart, m_NumDoc);
                        // Runs after element processing because it records the helper's
                        // LastContentControlId, which rendering advances.
                        SetCustomDocumentProperties(doc);
                    }

                    using (FileStream resultStream = new FileStream(workpaperSavePath, FileMode.Create, FileAccess.Write))
                    {
                        byte[] bytes = memoryStream.ToArray();
                        resultStream.Write(bytes, 0, bytes.Length);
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
        /// Renders each element of the store into the main document. The whole loop sits inside one
        /// BeginRenderingTransaction/EndRenderingTransaction pair. An exception is logged and not
        /// rethrown, so RenderWorkpaper still saves whatever was done; EndRenderingTransaction is
        /// not reached in that case.
        /// </summary>
        private void ProcessWorkpapaperElements(WordprocessingDocument doc, List<XElement> bookmarkList, XDocument mainPartDoc)
        {
            try
            {
                m_WorkpaperHelper.BeginRenderingTransaction();
                // Workpaper references already in the skeleton are rendered first, and they may
                // move maxCount before any element uses it.
                m_WorkpaperHelper.RenderWPRefFromSkeleton(mainPartDoc, ref maxCount);
                foreach (IWorkpaperElementData element in m_WorkpaperDataStore.WorkpaperElementList)
                {
                    // A direct cast, so an element of another type throws and ends the loop
                    // through the outer catch.
                    BaseWorkpaperElementData data = (BaseWorkpaperElementData)element;                    
                    try
                    {
                        // Any failure of this debug hook is ignored so it cannot stop rendering.
                        WordProcessingLibrary.EnableDebugForElement(data, "Galdalin.KnowledgeCoach.OpenXMLWordRenderer.RenderInitialState.ProcessWorkpapaperElements()");
                    }
                    catch { }
                    if (data == null)
                        continue;

                    // Elements whose id has no bookmark in the list give null here and are skipped
                    // silently.
                    ElementProcessingData processingData = WordProcessingLibrary.GetOpenXmlProcessingDataForElementId(data.ElementId, mainPartDoc, bookmarkList, data.ElementType);
                    if (processingData == null)
                        continue;

                    // Only Paragraph, Picture and Table are handled; any other element type is
                    // passed over.
                    switch (data.ElementType)
                    {
                        case ElementType.Paragraph:
                            {
                                WorkpaperParagraph paragraphData = (WorkpaperParagraph)data;
                                ProcessParagraphDefinition(doc.MainDocumentPart, mainPartDoc, processingData.BookmarkStart, data.ElementId, paragraphData, processingData.ParentParagraph, bookmarkList);
                                break;
                            }
                        case ElementType.Picture:
                            {
                                WorkpaperPicture picture = (WorkpaperPicture)data;
                                ProcessPictureDefinition(doc.MainDocumentPart, mainPartDoc, processingData.BookmarkStart, data.ElementId, picture);
                                break;
                            }
                        case ElementType.Table:
                            {
                                WorkpaperTable tableData = (WorkpaperTable)data;
                                // Tables also need the bookmark end and the enclosing paragraph,
                                // because the table is placed after that paragraph and not inside
                                // it.
                                ProcessTableDefinition(doc.MainDocumentPart, mainPartDoc, processingData.BookmarkStart, processingData.BookmarkEnd, data.ElementId, tableData, processingData.ParentParagraph);
                                break;
                            }
                    }
                }
                m_WorkpaperHelper.EndRenderingTransaction();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Fills a footer bookmark whose range spans whole paragraphs rather than runs. Each
        /// paragraph lies before bookMarkEnd, so all its direct runs are removed before the new
        /// text run goes in next to the end marker. Matching and value lookup follow the same name
        /// rules as the run-level branch in ProcessHeaderAndFooter, and the footer XML is saved to
        /// its part after each insertion.
        /// </summary>
        private void ProcessFootersInsideParagraphs(List<XElement> lstParagraphs, XElement bookMarkEnd, XElement footerBK,FooterPart footer, XDocument footerdoc,BaseWorkpaperDefinition oWorkpaperDefinition,BaseTitleVersionData oTitleVersion)
        {
            foreach (XElement p in lstParagraphs)
            {
                foreach (XElement d in p.Elements(Run.r).Where(element => element.IsBefore(bookMarkEnd)).ToList())
                {
                    d.Remove();
                }

                // A name matches either exactly or by containing the prefix anywhere, so "WF_YEAR"
                // and "WF_YEAR_2" both take this branch.
                if (footerBK.Attribute(Name.name).Value == "WF_YEAR" || footerBK.Attribute(Name.name).Value.Contains("WF_YEAR_"))
                {
                    if (oTitleVersion != null)
                    {
                        XElement xeIndex = new XElement(Run.r, new XElement(Text.t, oTitleVersion.Year));
                        bookMarkEnd.AddBeforeSelf(xeIndex);
                        OpenXMLLibrary.SaveXDocument(footer, footerdoc);
                    }
                }
                else if (footerBK.Attribute(Name.name).Value == "WF_WPINDEX" || footerBK.Attribute(Name.name).Value.Contains("WF_WPINDEX_"))
                {
                    if (oWorkpaperDefinition != null)
                    {
                        // The definition's index is the default. The title's association map can
                        // override it below.
                        string strWpIndex = oWorkpaperDefinition.WorkPaperIndex;
                        if (oTitleVersion != null)
                        {
                            OtherInfoMap TitleMap = WrapperOtherInfoMap.GetData(oTitleVersion.ID);
                            KeyValuePair<string, string> keyValue;

                            // The lookup key is the data binding key trimmed and upper-cased, so "
                            // ab " looks up "AB"; on a hit the pair's Key replaces the index.
                            if (TitleMap != null && TitleMap.WorkpaperNamesForAssociation.TryGetValue(m_WorkpaperDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper(), out keyValue))
                            {
                                strWpIndex = keyValue.Key;
                            }
                        }

                        XElement xeIndex = new XElement(Run.r, new XElement(Text.t, strWpIndex));
                        bookMarkEnd.AddBeforeSelf(xeIndex);
                        OpenXMLLibrary.SaveXDocument(footer, footerdoc);
                    }
                }
                else if (footerBK.Attribute(Name.name).Value == "WF_TITLENAME" || footerBK.Attribute(Name.name).Value.Contains("WF_TITLENAME_"))
                {
                    if (oTitleVersion != null)
                    {
                        XElement xeIndex = new XElement(Run.r, new XElement(Text.t, oTitleVersion.Name));
                        bookMarkEnd.AddBeforeSelf(xeIndex);
                        OpenXMLLibrary.SaveXDocument(footer, footerdoc);
                    }
                }
                else if (footerBK.Attribute(Name.name).Value == "WF_COMPANYNAME" || footerBK.Attribute(Name.name).Value.Contains("WF_COMPANYNAME_"))
                {
                    if (oTitleVersion != null)
                    {
                        XElement xeIndex = new XElement(Run.r, new XElement(Text.t, oTitleVersion.FooterTextForCompanyName));
                        bookMarkEnd.AddBeforeSelf(xeIndex);
                        OpenXMLLibrary.SaveXDocument(footer, footerdoc);
                    }
                }
                else if (!string.IsNullOrEmpty(m_WorkpaperDataStore.WorkpaperName))
                {
                    XElement xeIndex = new XElement(Run.r, new XElement(Text.t, m_WorkpaperDataStore.WorkpaperName));
                    bookMarkEnd.AddAfterSelf(xeIndex);
                    OpenXMLLibrary.SaveXDocument(footer, footerdoc);

                }
            }
        }

        /// <summary>
        /// Fills footer bookmarks with title and workpaper values and returns the bookmark list
        /// with every footer bookmark start appended, named or not. Only footer parts are visited.
        /// For a recognised name, the matching bookmarkEnd is found by id; sibling runs between
        /// start and end are replaced by one new run, or, if there are none, sibling paragraphs in
        /// the range go to ProcessFootersInsideParagraphs. On an exception it logs and returns the
        /// list as built so far.
        /// </summary>
        private List<XElement> ProcessHeaderAndFooter(WordprocessingDocument doc, List<XElement> bookmarkList)
        {
            try
            {
                BaseWorkpaperDefinition oWorkpaperDefinition = null;
                BaseTitleVersionData oTitleVersion = null;
                // The definition and title version are fetched only when both reference tag and
                // title id are set; otherwise both stay null and only the workpaper-name fallback
                // can write anything.
                if (!string.IsNullOrEmpty(m_WorkpaperDataStore.ReferenceTag) && !string.IsNullOrEmpty(m_WorkpaperDataStore.TitleID))
                {
                    oWorkpaperDefinition = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(m_WorkpaperDataStore.ReferenceTag, m_WorkpaperDataStore.TitleID);
                    oTitleVersion = oWorkpaperDefinition != null ? ContentLibrary.ContentLibrary.GetTitleVersion(oWorkpaperDefinition.TitleID) : null;
                }

                // ToList takes a snapshot of the parts before any footer is edited and saved.
                foreach (FooterPart fpart in doc.MainDocumentPart.FooterParts.ToList())
                {
                    XDocument footerdoc = OpenXMLLibrary.LoadXDocument(fpart);
                    if (footerdoc != null)
                    {
                        foreach (XElement footerBK in footerdoc.Descendants(BookmarkStart.bookmarkStart).ToList())
                        {
                            // A null list from the caller is replaced so footer bookmarks can
                            // still be collected.
                            if (bookmarkList == null)
                            {
                                bookmarkList = new List<XElement>();
                            }
                            bookmarkList.Add(footerBK);

                            // WF_AUD and WF_CAP pass this filter but have no branch of their own
                            // below, so they are filled from the workpaper name.
                            if (footerBK.Attribute(Name.name).Value == "WF_AUD" || footerBK.Attribute(Name.name).Value == "WF_CAP" || footerBK.Attribute(Name.name).Value == "WF_YEAR" || footerBK.Attribute(Name.name).Value.Contains("WF_YEAR_") || footerBK.Attribute(Name.name).Value == "WF_TITLENAME" ||
                                footerBK.Attribute(Name.name).Value.Contains("WF_TITLENAME_") || footerBK.Attribute(Name.name).Value == "WF_WPINDEX" || footerBK.Attribute(Name.name).Value.Contains("WF_WPINDEX_") ||
                                footerBK.Attribute(Name.name).Value == "WF_COMPANYNAME" || footerBK.Attribute(Name.name).Value.Contains("WF_COMPANYNAME_"))
                            {
                                // The end is paired by equal id text, not by position; a start
                                // with no matching end is left untouched.
                                XElement bookMarkEnd = footerdoc.Descendants(BookmarkEnd.bookmarkEnd).FirstOrDefault(id => id.Attribute(ID.id).Value == footerBK.Attribute(ID.id).Value);
                                if (bookMarkEnd != null)
                                {
                                    // Only runs that are siblings after the start and before the
                                    // end count as the bookmark's current content.
                                    List<XElement> lstElementValues = footerBK.ElementsAfterSelf(Run.r).Where(element => element.IsBefore(bookMarkEnd)).ToList();
                                    if (lstElementValues.Count == 0)
                                    {
                                        List<XElement> lstParagraphs = footerBK.ElementsAfterSelf(Paragraph.p).Where(element => element.IsBefore(bookMarkEnd)).ToList();
                                        if (lstParagraphs.Count > 0)
                                        {
                                           ProcessFootersInsideParagraphs(lstParagraphs, bookMarkEnd, footerBK, fpart, footerdoc, oWorkpaperDefinition, oTitleVersion);
                                        }
                                    }
                                    else
                                    {
                                        foreach (XElement p in lstElementValues)
                                        {
                                            // The old value runs are removed before the new one is
                                            // inserted directly after the start, so the bookmark
                                            // ends up holding one run.
                                            p.Remove();
                                        }
                                        if (footerBK.Attribute(Name.name).Value == "WF_YEAR" || footerBK.Attribute(Name.name).Value.Contains("WF_YEAR_"))
                                        {
                                            if (oTitleVersion != null)
                                            {
                                                XElement xeIndex = new XElement(Run.r, new XElement(Text.t, oTitleVersion.Year));
                                                footerBK.AddAfterSelf(xeIndex);
                                                // The footer XML is saved to its part after each
                                                // replacement, not once per footer.
                                                OpenXMLLibrary.SaveXDocument(fpart, footerdoc);
                                            }
                                        }
                                        else if (footerBK.Attribute(Name.name).Value == "WF_WPINDEX" || footerBK.Attribute(Name.name).Value.Contains("WF_WPINDEX_"))
                                        {
                                            if (oWorkpaperDefinition != null)
                                            {
                                                string strWpIndex = oWorkpaperDefinition.WorkPaperIndex;
                                                if (oTitleVersion != null)
                                                {
                                                    OtherInfoMap TitleMap = WrapperOtherInfoMap.GetData(oTitleVersion.ID);
                                                    KeyValuePair<string, string> keyValue;

                                                    if (TitleMap != null && TitleMap.WorkpaperNamesForAssociation.TryGetValue(m_WorkpaperDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper(), out keyValue))
                                                    {
                                                        strWpIndex = keyValue.Key;
                                                    }
                                                }

                                                XElement xeIndex = new XElement(Run.r, new XElement(Text.t, strWpIndex));
                                                footerBK.AddAfterSelf(xeIndex);
                                                OpenXMLLibrary.SaveXDocument(fpart, footerdoc);
                                            }
                                        }
                                        else if (footerBK.Attribute(Name.name).Value == "WF_TITLENAME" || footerBK.Attribute(Name.name).Value.Contains("WF_TITLENAME_"))
                                        {
                                            if (oTitleVersion != null)
                                            {
                                                XElement xeIndex = new XElement(Run.r, new XElement(Text.t, oTitleVersion.Name));
                                                footerBK.AddAfterSelf(xeIndex);
                                                OpenXMLLibrary.SaveXDocument(fpart, footerdoc);
                                            }
                                        }
                                        else if (footerBK.Attribute(Name.name).Value == "WF_COMPANYNAME" || footerBK.Attribute(Name.name).Value.Contains("WF_COMPANYNAME_"))
                                        {
                                            if (oTitleVersion != null)
                                            {
                                                XElement xeIndex = new XElement(Run.r, new XElement(Text.t, oTitleVersion.FooterTextForCompanyName));
                                                footerBK.AddAfterSelf(xeIndex);
                                                OpenXMLLibrary.SaveXDocument(fpart, footerdoc);
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(m_WorkpaperDataStore.WorkpaperName))
                                        {
                                            XElement xeIndex = new XElement(Run.r, new XElement(Text.t, m_WorkpaperDataStore.WorkpaperName));
                                            footerBK.AddAfterSelf(xeIndex);
                                            OpenXMLLibrary.SaveXDocument(fpart, footerdoc);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return bookmarkList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return bookmarkList;
        }

        /// <summary>
        /// Writes the workpaper's identity and state as custom document properties. The audit-area
        /// property is always written, holding the binding key only when the program step pane is
        /// shown and an empty string otherwise. Failures are logged and not rethrown, so the file
        /// is still written without some properties.
        /// </summary>
        private void SetCustomDocumentProperties(WordprocessingDocument doc)
        {
            try
            {
                if (m_WorkpaperDataStore.ShowPSPane)
                {
                    OpenXMLLibrary.SetCustomProperty(doc, CustomDocProperties.CDP_WorkpaperAuditarea, m_WorkpaperDataStore.DataBindingInfo.DataBindingKey, PropertyTypes.LPWSTR);
                }
                else
                {
                    OpenXMLLibrary.SetCustomProperty(doc, CustomDocProperties.CDP_WorkpaperAuditarea, string.Empty, PropertyTypes.LPWSTR);
                }
                OpenXMLLibrary.SetCustomProperty(doc, CustomDocProperties.CDP_WorkpaperType, m_WorkpaperDataStore.WorkpaperFamily, PropertyTypes.LPWSTR);
                OpenXMLLibrary.SetCustomProperty(doc, CustomDocProperties.CDP_WorkpaperInstanceID, (m_WorkpaperDataStore.InstanceID).ToString(), PropertyTypes.LPWSTR);
                OpenXMLLibrary.SetCustomProperty(doc, CustomDocProperties.CDP_BinderID, m_BinderID, PropertyTypes.LPWSTR);
                OpenXMLLibrary.SetCustomProperty(doc, CustomDocProperties.CDP_TitleID, m_TitleID, PropertyTypes.LPWSTR);
                // The only property stored as I4; every other value is written as text.
                OpenXMLLibrary.SetCustomProperty(doc, CustomDocProperties.LastContentControlId, m_WorkpaperHelper.LastContentControlId, PropertyTypes.I4);
                OpenXMLLibrary.SetCustomProperty(doc, CustomDocProperties.CDP_ShowProgramStepPane, m_WorkpaperDataStore.ShowPSPane.ToString(), PropertyTypes.LPWSTR);
                OpenXMLLibrary.SetCustomProperty(doc, CustomDocProperties.CDP_IsKCDocument, "true", PropertyTypes.LPWSTR);
                OpenXMLLibrary.SetCustomProperty(doc, CustomDocProperties.CDP_HasBeenSignedOff, "false", PropertyTypes.LPWSTR);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Renders or hides one paragraph element at its bookmark start. The paragraph and template
        /// arguments are dereferenced without null checks, and any exception is logged with the
        /// bookmark name.
        /// </summary>
        private void ProcessParagraphDefinition(OpenXmlPart part, XDocument doc, XElement bkStart, string elementId, WorkpaperParagraph paragraph, XElement paragraphElement, List<XElement> bookmarkStartList)
        {
            try
            {
                if (paragraph.HideElement)
                {
                    // A hidden paragraph with no text has its content rendered and captured from
                    // the skeleton before the paragraph is deleted and replaced by its
                    // TextWhenHidden.
                    if (string.IsNullOrEmpty(paragraph.Data.Text))
                    {
                        m_WorkpaperHelper.RenderAndGrabParagraphFromSkeleton(paragraph, bkStart);
                    }

                    WordProcessingLibrary.DeleteParagraph(bkStart, paragraph.ParagraphTemplate.TextWhenHidden);
                }
                else
                {
                    // Nothing is rendered when the template has no non-blank OpenXML.
                    if (paragraph.ParagraphTemplate != null && paragraph.ParagraphTemplate.ParagraphTemplateOpenXML != null && paragraph.ParagraphTemplate.ParagraphTemplateOpenXML.Trim().Length > 0)
                    {
                        if (!paragraph.HideElement)
                        {
                            // A start that has been detached from the tree, for example by an
                            // earlier element's rendering, has no parent and is only logged.
                            if (bkStart.Parent != null)
                            {
                                // A fresh map is built for each paragraph and not kept after the
                                // call.
                                Dictionary<string, string> infobuttonMap = new Dictionary<string, string>();
                                m_WorkpaperHelper.InsertParagraph(paragraph, bkStart, false, ref infobuttonMap, ref maxCount,bookmarkStartList);                               
                            }                           
                             else
                            {
                                GaldalinTrace.WriteLine("Error processing this element " + bkStart.Attribute(Name.name).Value +" ,probably this would have occurred because of nested place holders");
                            }
                      }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine("Error processing this paragraph " + bkStart.Attribute(Name.name).Value + " ");
            }
        }

        /// <summary>
        /// Renders one picture element at its bookmark. The first run inside the range first has
        /// its first text cleared. A hidden picture then has its range content replaced by a
        /// placeholder run; a visible one with data gets a locked picture content control.
        /// </summary>
        private void ProcessPictureDefinition(OpenXmlPart part, XDocument doc, XElement bkStart, string elementId, WorkpaperPicture picture)
        {
            try
            {
                if (part != null && bkStart != null &&
                    elementId != null && picture != null && picture.Data != null)
                {
                    // This takes the first bookmarkEnd after the start among its siblings, not
                    // the end with the matching id. With none found, IsBefore gets null, no run
                    // qualifies and no text is cleared.
                    XElement bkEnd = bkStart.ElementsAfterSelf(BookmarkEnd.bookmarkEnd).FirstOrDefault();
                    IEnumerable<XElement> el = bkStart.ElementsAfterSelf(Run.r).Where(element => element.IsBefore(bkEnd));
                    XElement se = el.FirstOrDefault();
                    if (el != null)
                    {
                        if (se != null)
                        {
                            XElement xeText = se.Descendants(Text.t).FirstOrDefault();
                            if (xeText != null)
                            {
                                xeText.Value = string.Empty;
                            }
                        }
                    }
                    if (picture.HideElement)
                    {
                        List<XElement> lstElements = new List<XElement>();
                        XElement nextElement = bkStart;
                        // Collects sibling elements after the start up to the bookmarkEnd with the
                        // same id. If no such end exists, every following sibling is collected and
                        // removed.
                        while (nextElement != null)
                        {
                            nextElement = nextElement.NextNode as XElement;
                            if (nextElement != null && nextElement.Name.LocalName == BookmarkEnd.bookmarkEnd.LocalName && nextElement.Attribute(ID.id).Value == bkStart.Attribute(ID.id).Value)
                            {
                                break;
                            }
                            if (nextElement != null)
                            {
                                lstElements.Add(nextElement);
                            }
                        }

                        if (lstElements != null && lstElements.Count > 0)
                        {
                            foreach (XElement element in lstElements)
                            {
                                if (element != null)
                                {
                                    element.Remove();
                                }
                            }
                        }
                        // The placeholder run is italic black text with a grey reverse diagonal
                        // stripe shading, holding the template's TextWhenHidden.
                        // ProcessTableDefinition builds the same run.
                        bkStart.AddAfterSelf(new XElement(Run.r,
                                                          new XElement(Run.rPr,
                                                                       new XElement(Italics.I),
                                                                       new XElement(CommonTag.w + "color", new XAttribute(CommonTag.w + "val", "000000")),
                                                                       new XElement(CommonTag.w + "shd",
                                                                                    new XAttribute(CommonTag.w + "val", "thinReverseDiagStripe"),
                                                                                    new XAttribute(CommonTag.w + "color", "C0C0C0"),
                                                                                    new XAttribute(CommonTag.w + "fill", "auto"))),
                                                          new XElement(Text.t, picture.ElementTemplate.TextWhenHidden)));
                    }
                    else
                    {                           
                        // A control is added only when the first cell data token exists; with no
                        // tokens the bookmark keeps only the cleared run.
                        if (picture.Data.CellDataTokens != null && picture.Data.CellDataTokens.Count > 0 && picture.Data.CellDataTokens[0] != null)
                        {
                            // The control's tag joins the element id and the double-click action,
                            // for example "12,DoubleClick" for element id 12.
                            string strId = (picture.ElementId).ToString() + "," + ActionType.DoubleClick.ToString();
                            int shapeId = m_WorkpaperHelper.RandomNumber();
                            // The helper supplies separate random numbers for the control id and
                            // the shape id, and the shape id is reused in the picture name.
                            XElement controlStart = OpenXMLLibrary.GeneratePictureContentControl(m_WorkpaperHelper.RandomNumber(), strId, "RTip", shapeId.ToString(), "Pic " + shapeId.ToString(), "171429", "171429", "0", "0", "0", "0", "9525");
                            OpenXMLLibrary.LockContentControl(controlStart);
                            if (bkStart != null)
                            {
                                bkStart.AddAfterSelf(controlStart);
                            }
                            else
                            {
                                GaldalinTrace.WriteLine("Error processing this picture " + bkStart.Attribute(Name.name).Value + " ,probably this would have occurred because of nested place holders");
                            }
                        }
                    } 
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine("Error processing this picture " + bkStart.Attribute(Name.name).Value + " " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces a table element's bookmark with a rendered table. Nothing happens unless every
        /// argument and both style and numbering documents are present. The bookmarks and every run
        /// in the parent paragraph are removed first; the detached bookmarks are then passed to
        /// RenderTable along with the style and numbering roots, which can change them.
        /// </summary>
        private void ProcessTableDefinition(OpenXmlPart part, XDocument doc, XElement bkStart, XElement bkEnd, string elementId, WorkpaperTable table, XElement parentParagraph)
        {
            try
            {
                if (part != null && doc != null && bkStart != null && bkEnd != null && parentParagraph != null && elementId != null && elementId != string.Empty && m_StyleDoc != null && m_NumDoc != null)
                {
                    XElement tableElement = null;
                    bkStart.Remove(); 
                    bkEnd.Remove();                   
                    // Descendants is used, so runs nested deeper in the paragraph are removed too,
                    // not only direct children.
                    parentParagraph.Descendants().Where(x => x.Name == Run.r).Remove();
                    tableElement = m_WorkpaperHelper.RenderTable(bkStart,table, ref maxCount, bkEnd, m_StyleDoc.Root, m_NumDoc.Root);
                    if (tableElement != null)
                    {
                        // The table goes after the paragraph because a WordprocessingML table
                        // cannot sit inside a paragraph.
                        parentParagraph.AddAfterSelf(tableElement);
                    }
                    else
                    {
                        // When no table is produced, the bookmarks are put back into the now empty
                        // paragraph around a placeholder run carrying the template's
                        // TextWhenHidden.
                        if (bkStart != null && bkEnd != null)
                        {
                            parentParagraph.Add(bkStart);
                            parentParagraph.Add(new XElement(Run.r,
                                                            new XElement(Run.rPr,
                                                                         new XElement(Italics.I),
                                                                         new XElement(CommonTag.w + "color", new XAttribute(CommonTag.w + "val", "000000")),
                                                                         new XElement(CommonTag.w + "shd",
                                                                                      new XAttribute(CommonTag.w + "val", "thinReverseDiagStripe"),
                                                                                      new XAttribute(CommonTag.w + "color", "C0C0C0"),
                                                                                      new XAttribute(CommonTag.w + "fill", "auto"))),
                                                            new XElement(Text.t, table.TableTemplate.TextWhenHidden)));
                            parentParagraph.Add(bkEnd);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the remaining elements are still
                // processed.
                GaldalinTrace.WriteLine("~~~~~ Error Processing Table during reneding ~~~~~~~");
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
