/*
 * Puts a picture into a bookmarked element of a Word workpaper and, on removal, swaps it for
 * shaded placeholder text. Both public methods first find the VSTO Bookmark control registered
 * under the element's bookmark name, or add one over the interop bookmark. AddContent builds an
 * Open XML snippet from the picture and the range's current XML, inserts it, then restores list
 * numbering. DeleteContent saves the bookmark's bounds and name, deletes the bookmark and any
 * content controls in that span, recreates the bookmark, and fills it with the template's
 * hidden-state text. Errors after the null check are traced and swallowed.
 */
using System;
using System.Windows;
using Microsoft.Office.Tools.Word;
using Interop = Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.COMMonitoring;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.WPF;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Workpaper;
using Galdalin.KnowledgeCoach.Workpaper.BusinessLogicLayer;
using Galdalin.KnowledgeCoach.Workpaper.VSTO.Command;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    /// <summary>
    /// Bound to one interop bookmark, passed to the base with a false flag.
    /// </summary>
    public class WordImage : WordWorkpaperElement
    {
        public WordImage(Interop.Bookmark pictureBookmark, IWorkpaperUI workpaperUI)
            : base(pictureBookmark, workpaperUI, false)
        {
        }

        public override WordElementType Type
        {
            get { return WordElementType.Image; }
        }

        public void AddContent(WorkpaperPicture wpPicture)
        {
            // A null picture throws before the try, so unlike later errors it reaches the caller.
            if (null == wpPicture)
                throw new ArgumentNullException("wpPicture");

            try
            {
                //get element range
                string bmkName = ElementBookmarkName;
                Bookmark targetBookmark;
                // Reuses an existing control of that name, since adding a second control under the
                // same name is not attempted.
                if (Word.WorkPaperDocument.Controls.Contains(bmkName))
                {
                    targetBookmark = Word.WorkPaperDocument.Controls[bmkName] as Bookmark;
                }
                else
                {
                    targetBookmark = Word.WorkPaperDocument.Controls.AddBookmark(ElementBookmark, bmkName);
                }

                // Replaces whatever the bookmark held with a single space before the picture XML
                // is built.
                targetBookmark.Text = " ";
                WordLibrary.AddDoubleSpaceBetweenBookmark(targetBookmark.Paragraphs[1], Word);

                WordLibrary.SetStatusBar(this.Word, "Msg_InsPicNoitification");

                //format the picture to match the current run of text
                string result = ElementBookmark.Range.WordOpenXML;

                WordLibrary.SetStatusBar(this.Word, "Msg_InsPicNoitification");

                //load the picture xml snippet          
                string newSnippet = WorkpaperHelper.GetImageOpenXml(wpPicture, result, ElementBookmark.Name,
                                                                    Document.Bookmarks.Count);
                // This range is kept so its first paragraph can have its list template reapplied
                // after the insert.
                Interop.Range range = ElementBookmark.Range;

                //remember the numbering scheme at this range before picture is inserted
                WordLibrary.SetStatusBar(this.Word, "Msg_InsPicNoitification");

                Interop.ListTemplate listTemplate = null;
                // With no paragraphs the template stays null and the reapply step below is
                // skipped.
                if (range.Paragraphs != null && range.Paragraphs.Count > 0)
                {
                    listTemplate = range.Paragraphs[1].Range.ListFormat.ListTemplate;
                }

                //replace content with our picture xml   
                WordLibrary.SetStatusBar(this.Word, "Msg_InsPicNoitification");

                // Puts the snippet into the element bookmark.
                WordLibrary.InsertXML(ElementBookmark, this.Word, newSnippet);

                //re-apply the old numbering scheme because inserting picture blew it away
                WordLibrary.SetStatusBar(this.Word, "Msg_InsPicNoitification");

                if (listTemplate != null)
                {
                    // Passed as ContinuePreviousList, so numbering carries on from earlier list
                    // items rather than restarting.
                    object applyTo = true;
                    object applyToList = Interop.WdListApplyTo.wdListApplyToThisPointForward;
                    // Applies only from this paragraph onward, leaving earlier list items
                    // unchanged.
                    range.Paragraphs[1].Range.ListFormat.ApplyListTemplate(listTemplate, ref applyTo, ref applyToList, ref missing);
                }

                WordLibrary.SetStatusBar(this.Word, "Msg_InsPicNoitification");
            }
            catch (Exception e)
            {
                // Failures are only traced, so the caller gets no sign that the insert did not
                // complete.
                GaldalinTrace.WriteException(e);
            }
        }

        public void DeleteContent(WorkpaperPicture wpPicture)
        {
            if (null == wpPicture)
                throw new ArgumentNullException("wpPicture");

            try
            {
                // We may get here when deleting a note that includes a picture.  When we do 
                // that, the entire note, including the picture, gets deleted.  So, the bookmark
                // is no longer there.
                if (null == ElementBookmark)
                    return;

                //get element range
                string bmkName = ElementBookmarkName;
                Bookmark targetBookmark;
                // Same lookup-or-add as in AddContent, so a control exists before the paragraph
                // spacing call.
                if (Word.WorkPaperDocument.Controls.Contains(bmkName))
                {
                    targetBookmark = Word.WorkPaperDocument.Controls[bmkName] as Bookmark;
                }
                else
                {
                    targetBookmark = Word.WorkPaperDocument.Controls.AddBookmark(ElementBookmark, bmkName);
                }
                WordLibrary.AddDoubleSpaceBetweenBookmark(targetBookmark.Paragraphs[1], Word);

                // Start, end and name are read before Delete, because after deletion
                // ElementBookmark can no longer supply them.
                object errBkmkStart = ElementBookmark.Start;
                object errBkmkEnd = ElementBookmark.End;
                string elementBookmarkName = ElementBookmark.Name;
                //delete bookmark for error
                //since Managed-Add-in concept uses bookmark to bound content control to word doc
                ElementBookmark.Delete();

                // Rebuilds the span from the saved positions so content controls in it can be
                // removed.
                Interop.Range range = Document.Range(ref errBkmkStart, ref errBkmkEnd);
                WordLibrary.DeleteAllContentControls(range);
                Interop.Range currentRange = range;

                // Recreates the element bookmark over the cleared span so the placeholder text
                // below has a target.
                RecreateElementBookmar(currentRange);

                Bookmark screwJob;
                // Looks up the control by the saved name, adding one over the recreated bookmark
                // if none is registered.
                if (Word.WorkPaperDocument.Controls.Contains(elementBookmarkName))
                {
                    screwJob = Word.WorkPaperDocument.Controls[elementBookmarkName] as Bookmark;
                }
                else
                {
                    screwJob = Word.WorkPaperDocument.Controls.AddBookmark(ElementBookmark, elementBookmarkName);
                }
                // The text comes from the picture's element template, so each template decides
                // what shows in place of the picture.
                screwJob.Text = wpPicture.ElementTemplate.TextWhenHidden;
                screwJob.Font.Italic = 1;
                screwJob.Font.Color = Interop.WdColor.wdColorBlack;
                // Italic black text on gray diagonal shading marks the span as a placeholder.
                screwJob.Shading.Texture = Interop.WdTextureIndex.wdTextureDiagonalDown;
                screwJob.Shading.ForegroundPatternColor = Interop.WdColor.wdColorGray25;
            }
            catch (Exception e)
            {
                // As in AddContent, the error is traced and not rethrown.
                GaldalinTrace.WriteException(e);
            }
        }
    }
}
