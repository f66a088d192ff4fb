/*
 * Keeps the WordParagraph objects of one workpaper, looked up by bookmark name without regard to
 * case. AddParagraph returns the existing entry when the name is already present. Otherwise it
 * looks the bookmark up in the workpaper document, builds a paragraph sharing this collection's
 * Word facade, raises OnParagraphAdded and appends it. Word should be set before paragraphs are
 * added, because each new paragraph copies the value it has at that moment.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.CommonLibrary.Tracing;

using WdBookMark = Microsoft.Office.Interop.Word.Bookmark;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public class WordParagraphCollection : List<WordParagraph>
    {
        #region private member variables
        /// <summary>
        /// Supplies the document whose bookmarks are searched, and is handed to each new paragraph.
        /// </summary>
        IWorkpaperUI m_WorkpaperUI;
        #endregion

        #region public method
        public Galdalin.KnowledgeCoach.VstoFacade.FacadeWord Word { get; set; }
        public event ParagraphAdded OnParagraphAdded;

        public WordParagraphCollection(IWorkpaperUI workpaperUI)
            : base()
        {
            m_WorkpaperUI = workpaperUI;
        }

        /// <summary>
        /// Compares upper-cased names, so "Para1" matches "PARA1". Returns null when nothing
        /// matches; a null id throws from ToUpper.
        /// </summary>
        public WordParagraph this[string paragraphID]
        {
            get
            {
                return Find(paragraph => paragraph.ElementBookmark.Name.ToUpper() == paragraphID.ToUpper());
            }
        }

        /// <summary>
        /// Never creates a duplicate: a name already in the list returns that entry. A bookmark
        /// missing from the document is reported as a rendering error and returns null, as does any
        /// exception, which is traced.
        /// </summary>
        public WordParagraph AddParagraph(string paragraphBookMarkID)
        {
            try
            {
                WordParagraph paragraph = null;

                //see if the paragraph already exists
                paragraph = this[paragraphBookMarkID];
                if (paragraph != null)
                    return paragraph;
                WdBookMark paragraphBookmar = WordLibrary.GetBookmark(m_WorkpaperUI.WorkPaperDocument.Bookmarks, paragraphBookMarkID);
                if (paragraphBookmar != null)
                {
                    paragraph = new WordParagraph(paragraphBookmar, m_WorkpaperUI) { Word = this.Word };
                    // The event is raised before the element joins the list, and only when
                    // something has subscribed to it.
                    if (OnParagraphAdded != null) OnParagraphAdded(paragraph);
                    Add(paragraph);
                }
                else
                {
                    WordProcessingLibrary.ShowRenderingError(" Bookmark not found in skeleton : " + paragraphBookMarkID);
                    GaldalinTrace.WriteLine("~~~~~~ Rendering Error : Paragraph ID not found in the skeleton (" + paragraphBookMarkID + ") ~~~~~~~");
                }

                return paragraph;
            }
            catch (Exception ex) { GaldalinTrace.WriteException(ex); }

            return null;
        }



        /// <summary>
        /// True only when the indexer finds a match; an exception, such as one from a null id, is
        /// traced and reported as false.
        /// </summary>
        public bool ContainsParagrpah(string paragraphBookmarkID)
        {
            try
            {
                if (this[paragraphBookmarkID] == null)
                { return false; }
                else
                { return true; }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        #endregion
    }
}
