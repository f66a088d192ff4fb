/*
 * Renders one workpaper paragraph into the Word document at a named bookmark. It works in one of
 * two ways: it rewrites the bookmarked paragraph's WordprocessingML through the workpaper helper,
 * or it inserts plain text. Refresh drives the cycle. DeleteContent clears what the bookmark holds
 * and leaves it Normal-styled and italic, then the base Delete runs, then AddContent puts new
 * content back unless the paragraph is hidden. The path is chosen by whether the paragraph's
 * template carries non-blank OpenXML; that path wraps the interop bookmark in a VSTO bookmark
 * control and calls ModifyWordML. Errors inside each step are traced rather than thrown.
 */
using System;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.CommonLibrary.Tracing;

using WdBookMark = Microsoft.Office.Interop.Word.Bookmark;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public class WordParagraph : WordWorkpaperElement
    {
        #region constructor
        public WordParagraph(WdBookMark paragraphBookmar, IWorkpaperUI workpaperUI)
            : base(paragraphBookmar, workpaperUI, true) { }

        #endregion


        #region public methods

        public override WordElementType Type
        {
            get { return WordElementType.Paragraph; }
        }

        public override void Delete()
        {
            base.Delete();
        }

        #endregion
        #region Public Method
        /// <summary>
        /// Order matters: content is cleared before the element is deleted and re-added, so a
        /// hidden paragraph ends with its content removed and nothing inserted. A null paragraph
        /// makes DeleteContent throw ArgumentNullException, which this catch traces instead of
        /// passing on.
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
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Does nothing when the element has no bookmark. Any failure after the null check is
        /// traced and swallowed, so callers get no signal that insertion failed.
        /// </summary>
        public void AddContent(WorkpaperParagraph paragraph)
        {
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }

            try
            {
                if (this.ElementBookmark != null)
                {
                    WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");

                    // The OpenXML path runs only when the template text is non-null and not just
                    // whitespace; otherwise Data.Text is inserted as plain text.
                    if (paragraph.ParagraphTemplate != null && paragraph.ParagraphTemplate.ParagraphTemplateOpenXML != null && paragraph.ParagraphTemplate.ParagraphTemplateOpenXML.Trim().Length > 0)
                    {
                        string bookname = this.ElementBookmarkName;
                        Microsoft.Office.Tools.Word.Bookmark objbookmark;

                        // Reuses the VSTO bookmark control already registered under this name, or
                        // else registers one over the interop bookmark, so the same name is not
                        // added to Controls twice.
                        if (this.Word.WorkPaperDocument.Controls.Contains(bookname))
                        {
                            objbookmark = this.Word.WorkPaperDocument.Controls[bookname] as Microsoft.Office.Tools.Word.Bookmark;
                        }
                        else
                        {
                            objbookmark = this.Word.WorkPaperDocument.Controls.AddBookmark(this.ElementBookmark, bookname);
                        }
                        //add double space for word-wrap issue
                        WordLibrary.AddDoubleSpaceBetweenBookmark(objbookmark.Paragraphs[1], base.Word);
                        ModifyWordML(paragraph, ModifyWordMLCommands.Insertion);
                    }
                    else
                    {
                        Microsoft.Office.Interop.Word.Range objrange = this.ElementBookmark.Range;
                        WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");

                        // The text goes after the bookmark's current range, and that range is
                        // selected so the bookmark can be rebuilt over it.
                        objrange.InsertAfter(paragraph.Data.Text);
                        objrange.Select();
                        WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");

                        Object Range = this.Document.Application.Selection.Range;
                        // Re-adding the bookmark under its own name over the selection's range
                        // makes it cover the inserted text, so a later DeleteContent removes that
                        // text.
                        this.Document.Bookmarks.Add(this.ElementBookmark.Name, ref Range);
                        WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");

                    }
                }

            }
            catch (Exception ex) { GaldalinTrace.WriteException(ex); }

        }


        /// <summary>
        /// Leaves the bookmark in place but either emptied (plain-text path) or with its
        /// WordprocessingML rewritten for deletion (template path). In both cases the first
        /// paragraph of its range is then set to the Normal style and italic.
        /// </summary>
        public void DeleteContent(WorkpaperParagraph paragraph)
        {
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }
            try
            {
                if (this.ElementBookmark != null)
                {
                    Object oStyle;
                    if (paragraph.ParagraphTemplate != null && paragraph.ParagraphTemplate.ParagraphTemplateOpenXML != null && paragraph.ParagraphTemplate.ParagraphTemplateOpenXML.Trim().Length > 0)
                    {
                        string bookname = this.ElementBookmarkName;
                        Microsoft.Office.Tools.Word.Bookmark objbookmark;
                        if (this.Word.WorkPaperDocument.Controls.Contains(bookname))
                        {
                            objbookmark = this.Word.WorkPaperDocument.Controls[bookname] as Microsoft.Office.Tools.Word.Bookmark;
                        }
                        else
                        {
                            objbookmark = this.Word.WorkPaperDocument.Controls.AddBookmark(this.ElementBookmark, bookname);
                        }
                        //add double space for word-wrap issue
                        WordLibrary.AddDoubleSpaceBetweenBookmark(objbookmark.Paragraphs[1], base.Word);
                        ModifyWordML(paragraph, ModifyWordMLCommands.Deletion);
                    }
                    else
                    {
                        WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");

                        // Name and start are saved first because deleting the range's content can
                        // take the bookmark with it. The bookmark is then re-added under the same
                        // name as an empty range at the old start.
                        string name = this.ElementBookmark.Name;
                        Object start = this.ElementBookmark.Start;
                        WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");

                        this.ElementBookmark.Range.Delete(ref missing, ref missing);

                        Microsoft.Office.Interop.Word.Range objrange = this.Document.Range(ref start, ref start);
                        WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");

                        // The new bookmark object replaces ElementBookmark, so later calls work on
                        // it rather than on the old reference.
                        this.ElementBookmark = objrange.Bookmarks.Add(name, ref missing);
                        WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");
                    }

                    oStyle = "Normal";
                    this.ElementBookmark.Range.Paragraphs[1].set_Style(ref oStyle);
                    this.ElementBookmark.Range.Font.Italic = 1;


                }

            }
            catch (Exception ex) { GaldalinTrace.WriteException(ex); }
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Reads the first paragraph of the bookmarked range as a WordprocessingML package, lets
        /// the workpaper helper rewrite it for the given command, and inserts the result back at
        /// the bookmark.
        /// </summary>
        private void ModifyWordML(WorkpaperParagraph paragraph, ModifyWordMLCommands command)
        {
            try
            {

                Microsoft.Office.Interop.Word.Range range = this.ElementBookmark.Range;
                Object error = range.Start;

                WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");
                this.Word.WorkPaperDocument.Range(ref error, ref error);
                WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");

                string xml = null;

                // A failed read of WordOpenXML is tried once more; a second failure reaches the
                // outer catch and nothing is changed.
                try
                {
                    xml = range.Paragraphs[1].Range.WordOpenXML;
                }
                catch (Exception )
                {
                    xml = range.Paragraphs[1].Range.WordOpenXML;
                }

                XElement docufrag = XElement.Parse(xml);

                // The bookmark id handed to the helper starts at the document's current bookmark
                // count and is passed by reference.
                int bookmarkId = this.Document.Bookmarks.Count;
                WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");

                // Content controls in the range are unlocked before their XML is replaced.
                if (range.ContentControls != null && range.ContentControls.Count > 0)
                {
                    WordLibrary.UnLock(range.ContentControls);
                }


                string result = this.Word.WorkpaperHelper.ModifyWordXML(paragraph, ElementBookmark.Name, docufrag, ref bookmarkId, command);


                WordLibrary.InsertXML(ElementBookmark, this.Word, result);

                WordLibrary.SetStatusBar(this.Word, "Msg_RefreshParagraphNoitification");

                // Clears Word's undo list after the rewrite, so the XML replacement cannot be
                // undone from the document.
                this.Document.UndoClear();

            }
            catch (Exception ex) { GaldalinTrace.WriteException(ex); }
        }

        #endregion
    }
}
