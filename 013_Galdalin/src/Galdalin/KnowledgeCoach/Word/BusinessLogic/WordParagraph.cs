/*
 * Renders a WorkpaperParagraph into its element bookmark. The constructor passes true, so the base
 * class registers a tools bookmark control and forwards its events. Refresh clears the old
 * content, raises the delete event and adds the content again unless the paragraph is hidden.
 * AddContent picks one of two paths. With non-blank template OpenXML, ModifyWordML reads the first
 * paragraph's OpenXML, unlocks content controls, inserts the XML rewritten by ModifyWordXML and
 * clears undo. Otherwise the paragraph's plain text is appended and the bookmark is re-added over
 * it.
 */
using System;
using Galdalin.CCW;
using Galdalin.CCW.BusinessLogic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Microsoft.Office.Interop.Word;
using System.Xml.Linq;
using Microsoft.Office.Tools.Word;
using Galdalin.KnowledgeCoach.DataObjects;
using ms = System;
namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    /// <summary>
    /// This class is used for the Word Paragraph control.
    /// </summary>
    public partial class WordParagraph : WordWorkpaperElement
    {
        public WordParagraph(Microsoft.Office.Interop.Word.Bookmark paragraphBookmar, IWorkpaperUI workpaperUI)
            : base(paragraphBookmar, workpaperUI, true)
        {
        }
        public override WordElementType Type
        {
            get
            {
                return WordElementType.Paragraph;
            }
        }
        /// <summary>
        /// Only defers to the base, which raises OnWordElementDeleted; no document text is changed
        /// here.
        /// </summary>
        public override void Delete()
        {
 	        base.Delete();
        }
        /// <summary>
        /// Order matters: content is cleared first and the delete event raised before re-adding, so
        /// a paragraph with HideElement true ends up with an empty bookmark. Exceptions are traced
        /// and swallowed.
        /// </summary>
        public void Refresh(WorkpaperParagraph paragraph)
        {
            try
            {
                DeleteContent(paragraph);
                Delete();
                if (!paragraph.HideElement)
                {
                    AddContent(paragraph);
                }                
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }
        #region AddContent
        /// <summary>
        /// A null paragraph throws; nothing happens when ElementBookmark is null, and other errors
        /// are traced and swallowed.
        /// </summary>
        public void AddContent(WorkpaperParagraph paragraph)
        {
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }
            try
            {
                if (ElementBookmark != null)
                {
                    WordLibrary.SetStatusBar("Msg_RefreshParagraphNoitification");

                    // The template path needs OpenXML that is non-null and not blank after Trim;
                    // for example "   " falls through to the plain-text path.
                    if (paragraph.ParagraphTemplate != null && paragraph.ParagraphTemplate.ParagraphTemplateOpenXML != null && paragraph.ParagraphTemplate.ParagraphTemplateOpenXML.Trim().Length > 0)
                    {
                        //Create or get the bookmark.
                        string bkName = ElementBookmarkName;
                        Microsoft.Office.Tools.Word.Bookmark wordBookmark;
                        if (Globals.WorkPaperDocument.Controls.Contains(bkName))
                        {
                            wordBookmark = Globals.WorkPaperDocument.Controls[bkName] as Microsoft.Office.Tools.Word.Bookmark;
                        }
                        else
                        {
                            wordBookmark = Globals.WorkPaperDocument.Controls.AddBookmark(ElementBookmark, bkName);
                        }
                        // Check if there are other paragraphs present in Bookmark, if other paragraph is not there then place a space.
                        WordLibrary.AddDoubleSpaceBetweenBookmark(wordBookmark.Paragraphs[1]);
                        // Called with ModifyWordMLCommands.None, so the template XML is rendered
                        // without any extra command.
                        this.ModifyWordML(paragraph, ModifyWordMLCommands.None);
                    }
                    else
                    {
                        // InsertAfter makes the range grow over the appended text, and selecting
                        // it lets the new extent be read back from the selection.
                        Range range = ElementBookmark.Range;
                        WordLibrary.SetStatusBar("Msg_RefreshParagraphNoitification");
                        range.InsertAfter(paragraph.Data.Text);
                        range.Select();
                        WordLibrary.SetStatusBar("Msg_RefreshParagraphNoitification");
                        Range renderedRange = Document.Application.Selection.Range;
                        object objRenderedRange = renderedRange;
                        // Adding a bookmark under ElementBookmark.Name again makes that name span
                        // the range including the inserted text.
                        Document.Bookmarks.Add(ElementBookmark.Name, ref objRenderedRange);
                        WordLibrary.SetStatusBar("Msg_RefreshParagraphNoitification");
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }
        #endregion end of AddContent
        #region Private Methods
        /// <summary>
        /// Collapses the selection to the bookmark start before reading, so the cursor is moved as
        /// a side effect. Any failure is traced and swallowed, leaving the bookmark as it was
        /// unless InsertXML already ran.
        /// </summary>
        private void ModifyWordML(WorkpaperParagraph paragraph, ModifyWordMLCommands command)
        {
            try
            {
                Range range = ElementBookmark.Range;
                object objStart = range.Start;
                WordLibrary.SetStatusBar("Msg_RefreshParagraphNoitification");
                Globals.WorkPaperDocument.Range(ref objStart, ref objStart).Select();
                WordLibrary.SetStatusBar("Msg_RefreshParagraphNoitification");
                XElement renderedParaElement = null;
                string strRenderedParaElement = null;
				// This issue only comes when we leave the document open without touching it for an hour.
                try
                {

                    // A single retry: if the second read in the catch also throws, the outer
                    // handler traces it and the method returns without inserting anything.
                    strRenderedParaElement = range.Paragraphs[1].Range.WordOpenXML;
                }
                catch (ms.Exception)
                {
                    strRenderedParaElement = range.Paragraphs[1].Range.WordOpenXML;
                }
                // The string is the flat OpenXML package of the first paragraph only, so text in
                // later paragraphs of the bookmark is not part of the input to ModifyWordXML.
                renderedParaElement = XElement.Parse(strRenderedParaElement);

                // Seeded with the current bookmark count and passed by reference, so ModifyWordXML
                // may change it.
                int iBookmarkNameSuffix = Document.Bookmarks.Count;
                WordLibrary.SetStatusBar("Msg_RefreshParagraphNoitification");
                if (range.ContentControls != null && range.ContentControls.Count > 0)
                {
                    // Content controls are unlocked first so InsertXML can overwrite them.
                    WordLibrary.UnLock(range.ContentControls);
                }
                string openXml = Globals.WorkPaperDocument.WorkpaperHelper.ModifyWordXML(paragraph, ElementBookmark.Name, renderedParaElement, ref iBookmarkNameSuffix, command);
                WordLibrary.InsertXML(ElementBookmark, openXml);
                WordLibrary.SetStatusBar("Msg_RefreshParagraphNoitification");
                //To clear the Undo History
                Document.UndoClear();
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }
        #endregion end of private methods
    }
}
