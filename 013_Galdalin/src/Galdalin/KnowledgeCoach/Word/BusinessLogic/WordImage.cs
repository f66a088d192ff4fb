/*
 * Renders a WorkpaperPicture into the element's Word bookmark, and replaces it with placeholder
 * text when it is removed. AddContent makes sure a tools bookmark control wraps the interop
 * bookmark and blanks the bookmark to one space. It then has WorkpaperHelper merge the picture
 * into the range's WordOpenXML, inserts the result, and reapplies the list template the first
 * paragraph had. DeleteContent deletes the bookmark and the content controls in its old range,
 * re-adds the bookmark over that range, and fills it with the template's hidden text. Inside both
 * methods errors are traced and swallowed; only a null picture throws.
 */
using System;
using Galdalin.CCW;
using Galdalin.CCW.BusinessLogic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using ms = System;
namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    /// <summary>
    /// This class is used for the Word Picture control.
    /// </summary>
    public class WordImage : WordWorkpaperElement
    {
        /// <summary>
        /// Passes false, so the base constructor neither registers a tools bookmark control nor
        /// wires selection and right-click events; the two content methods create the control on
        /// demand.
        /// </summary>
        public WordImage(Microsoft.Office.Interop.Word.Bookmark pictureBookmark, IWorkpaperUI workpaperUI)
            : base(pictureBookmark, workpaperUI, false)
        {
        }
        /// <summary>
        /// Pictures report Paragraph, the same value WordParagraph returns, so code that switches
        /// on Type treats them alike.
        /// </summary>
        public override WordElementType Type
        {
            get
            {
                return WordElementType.Paragraph;
            }
        }
        /// <summary>
        /// A null picture throws before the try block; any later failure is only written to the
        /// trace, so the caller sees no error and the bookmark may hold a partial change.
        /// </summary>
        public void AddContent(WorkpaperPicture wpPicture)
        {
            if (wpPicture == null)
            {
                throw new ArgumentNullException("wpPicture");
            }
            try
            {
                //Create or get the bookmark.
                string bkName = ElementBookmarkName;
                Microsoft.Office.Tools.Word.Bookmark wordBookmark;
                // Reuses the control already registered under the bookmark name, otherwise wraps
                // the interop bookmark in a new one, because Text and Paragraphs are reached
                // through the tools control.
                if (Globals.WorkPaperDocument.Controls.Contains(bkName))
                {
                    wordBookmark = Globals.WorkPaperDocument.Controls[bkName] as Microsoft.Office.Tools.Word.Bookmark;
                }
                else
                {
                    wordBookmark = Globals.WorkPaperDocument.Controls.AddBookmark(ElementBookmark, bkName);
                }
                // Check if there are other paragraphs present in Bookmark, if other paragraph is not there then place a space.
                wordBookmark.Text = " ";
                // Writing one space has replaced whatever the bookmark held, so the first
                // paragraph here is the one that now carries only that space.
                WordLibrary.AddDoubleSpaceBetweenBookmark(wordBookmark.Paragraphs[1]);
                //The document is rendered from Top to Bottom the reason we have to get the openxml after the space has been entered.
                WordLibrary.SetStatusBar("Msg_InsPicNoitification");
                // Read after the space is written, so the base XML reflects the emptied bookmark;
                // GetImageOpenXml merges the picture into it, given the bookmark name and the
                // current bookmark count.
                string OpenXML = ElementBookmark.Range.WordOpenXML;
                WordLibrary.SetStatusBar("Msg_InsPicNoitification");
                string totalOpenXML = WorkpaperHelper.GetImageOpenXml(wpPicture, OpenXML, ElementBookmark.Name, Document.Bookmarks.Count);
                Range range = ElementBookmark.Range;
                WordLibrary.SetStatusBar("Msg_InsPicNoitification");
                // The list template is captured before InsertXML replaces the range's content; it
                // stays null when the range has no paragraph or the paragraph is not in a list.
                ListTemplate lts = null;
                //Check that all the Word Bookmarks have atleast one paragraph
                if (range.Paragraphs != null && range.Paragraphs.Count > 0)
                {
                    Paragraph paras = range.Paragraphs[1];
                    lts = paras.Range.ListFormat.ListTemplate;
                }
                WordLibrary.SetStatusBar("Msg_InsPicNoitification");

                // Replaces the bookmark content with the merged picture XML.
                WordLibrary.InsertXML(ElementBookmark, totalOpenXML);
                WordLibrary.SetStatusBar("Msg_InsPicNoitification");
               
                if (lts != null)
                {
                    object lvl = true;
                    object applyTo = WdListApplyTo.wdListApplyToThisPointForward;                   
                    // Reapplies the saved template with continue-previous-list set to true, from
                    // this point forward, so numbering carries on from earlier items instead of
                    // restarting; missing fills the optional default-behaviour argument.
                    range.Paragraphs[1].Range.ListFormat.ApplyListTemplate(lts, ref lvl, ref applyTo, ref missing);
                }                
                WordLibrary.SetStatusBar("Msg_InsPicNoitification");
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }
        /// <summary>
        /// Clears the picture and leaves a shaded placeholder; nothing happens when ElementBookmark
        /// is null, and errors after the null check are traced and swallowed.
        /// </summary>
        public void DeleteContent(WorkpaperPicture wpPicture)
        {
            if (wpPicture == null)
            {
                throw new ArgumentNullException("wpPicture");
            }
            try
            {
                if (ElementBookmark != null)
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
                    // Start, end and name are copied before ElementBookmark.Delete, because the
                    // range and the re-added bookmark are rebuilt from them afterwards.
                    object start = ElementBookmark.Start;
                    object end = ElementBookmark.End;
                    string RenderedName = ElementBookmark.Name;                    
                    //Remove the ranges Bookmark
                    ElementBookmark.Delete();
                    Range toDelete = Document.Range(ref start, ref end);
                    // Removes every content control in the old span, so the picture's controls do
                    // not survive the delete.
                    WordLibrary.DeleteAllContentControls(toDelete);
                    Range deletedrange = toDelete;
                    //Re-create the bookmark, because we don't want the bookmark to be deleted. We will delete the range only
                    this.RecreateElementBookmar(deletedrange);

                    Microsoft.Office.Tools.Word.Bookmark wordbkmark;
                    // Looks the control up by the name saved before deletion; an entry still
                    // registered under it is reused, otherwise the newly created bookmark is
                    // wrapped.
                    if (Globals.WorkPaperDocument.Controls.Contains(RenderedName))
                    {
                        wordbkmark = Globals.WorkPaperDocument.Controls[RenderedName] as Microsoft.Office.Tools.Word.Bookmark;
                    }
                    else
                    {
                        wordbkmark = Globals.WorkPaperDocument.Controls.AddBookmark(ElementBookmark, RenderedName);
                    }
                    // The placeholder is the template's hidden text, in italic (1 is true) black
                    // type on diagonal-down shading with a 25 percent gray foreground.
                    wordbkmark.Text = wpPicture.ElementTemplate.TextWhenHidden;
                    wordbkmark.Font.Italic =1;
                    wordbkmark.Font.Color = WdColor.wdColorBlack;
                    wordbkmark.Shading.Texture = WdTextureIndex.wdTextureDiagonalDown;
                    wordbkmark.Shading.ForegroundPatternColor = WdColor.wdColorGray25;
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }
    }
}
