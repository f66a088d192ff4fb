/*
 * Attaches selection handlers and visual indicators to the Word bookmarks of the tip collections
 * that the data layer returns as non-table tips. InitializeBookmarkTips walks those collections.
 * For each one whose bookmark still exists, it calls InitializeBookmarkTip, which creates the
 * hosted bookmark, wires it through AddEventHandler, and then calls
 * InitializeBookmarkTipIndicator. That method places or reuses an indicator and wraps it in a
 * second hosted bookmark, named by swapping the tip prefix for the indicator prefix. Tips whose
 * bookmark is gone are removed from the data after the scan, and every method traces and rethrows
 * any exception.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using Microsoft.Office.Tools.Word.Extensions;

using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.UserInterface;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TorreZa.Word.BusinessLogic
{
    internal static class TipBookmarks
    {
        #region public members

        /// <summary>
        /// Hooks the hosted bookmark's Selected and Deselected events to the document's tip
        /// handlers; nothing is removed first, so each call adds one more subscription of each
        /// handler.
        /// </summary>
        public static void AddEventHandler(Microsoft.Office.Tools.Word.Bookmark bk)
        {
            using (FunctionTimer functiontimer = new FunctionTimer(4u))
            {
                try
                {
                    bk.Selected += new SelectionEventHandler(Globals.ThisDocument.Tip_BookmarkSelected);
                    bk.Deselected += new SelectionEventHandler(Globals.ThisDocument.Tip_BookmarkDeselected);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        //Function to initialize visual indicator for TIP bookmark
        public static void InitializeBookmarkTipIndicator(Microsoft.Office.Tools.Word.Bookmark bk)
        {
            using (FunctionTimer functiontimer = new FunctionTimer(4u))
            {
                try
                {
                    //TIV---
                    string TIVBookmarkName = bk.Name.Replace(GaldaLinConstants.PST_TIP_.ToString(), GaldaLinConstants.PST_TIV_.ToString());

                    // r starts as the tip bookmark's range and ends up as the range that the
                    // indicator bookmark will cover.
                    Range r = bk.Range;
                    // If an indicator bookmark already lies inside the tip range, its range is
                    // used as is instead of choosing a new insertion point.
                    Microsoft.Office.Interop.Word.Bookmark bkTIV = BookmarkManager.GetFirstTipVIBookmark(bk.Range);
                    if (bkTIV == null)
                    {
                        Object start = WdCollapseDirection.wdCollapseStart;
                        Object wunit = WdUnits.wdCharacter;
                        Object one = 1;
                        bool needBkTipMadeNarrower = false;
                        // A range ending with a whole cell gets the indicator one character before
                        // its end, ahead of the end-of-cell mark; e.g. a range 100–120 gives a
                        // collapsed point at 119.
                        if (WordRangeEval.EndsWithEntireCell(bk.Range))
                        {
                            Object start2 = r.End - 1;
                            Object end2 = r.End - 1;
                            r = Globals.ThisDocument.Range(ref start2, ref end2);
                        }
                        else if (WordRangeEval.EndsWithEntireRow(bk.Range)) //This is particularly to handle Total rows
                        {
                            // Stepping back two characters passes the end-of-row mark and the last
                            // cell's end mark; e.g. End 120 gives a collapsed point at 118.
                            object start2 = r.End - 2;
                            object end2 = r.End - 2;
                            r = Globals.ThisDocument.Range(ref start2, ref end2);
                        }
                        else
                        {
                            // Outside tables the indicator goes at the start of the tip range, and
                            // only in this case is the tip bookmark's end adjusted afterwards.
                            r.Collapse(ref start);
                            needBkTipMadeNarrower = true;
                        }
                        TipIndicator.AddToRange(r);

                        // Expanding the collapsed point by one character unit makes r span the
                        // single character at that point, which becomes the indicator bookmark's
                        // range.
                        r.Expand(ref wunit);

                        // Make bkTip narrower if outside table but leaving table
                        // untouched as in the old code -- worried from a debugging standpoint
                        // that keeping tip dots would be problematic
                        if (needBkTipMadeNarrower)
                        {
                            // Moves the tip bookmark's end by one character; ranges ending in a
                            // cell or row keep their bounds.
                            bk.MoveEnd(ref wunit, ref one);
                        }
                    }
                    else
                    {
                        TipIndicator.AddToRange(bkTIV.Range);
                        r = bkTIV.Range;
                    }

                    // The indicator bookmark takes the name derived above from the tip bookmark's
                    // name.
                    Microsoft.Office.Tools.Word.Bookmark bkTIV2 = BookmarkManager.CreateHostedBookmarkCarefully(r, TIVBookmarkName);

                    // Removing the handlers before adding them leaves one subscription each when
                    // this runs again and the same hosted bookmark comes back; removing a handler
                    // that is not attached has no effect.
                    bkTIV2.SelectionChange -= new SelectionEventHandler(Globals.ThisDocument.TipIndicator_BookmarkSelectionChange);
                    bkTIV2.Selected -= new SelectionEventHandler(Globals.ThisDocument.TipIndicator_BookmarkSelected);
                    bkTIV2.BeforeDoubleClick -= new ClickEventHandler(Globals.ThisDocument.TipIndicator_BookmarkBeforeDoubleClick);

                    //TIV--- //Event handler has to be added to all the tip indicator bookmarks
                    bkTIV2.SelectionChange += new SelectionEventHandler(Globals.ThisDocument.TipIndicator_BookmarkSelectionChange);
                    bkTIV2.Selected += new SelectionEventHandler(Globals.ThisDocument.TipIndicator_BookmarkSelected);
                    bkTIV2.BeforeDoubleClick += new ClickEventHandler(Globals.ThisDocument.TipIndicator_BookmarkBeforeDoubleClick);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// The order matters: the hosted tip bookmark must exist before the handlers and the
        /// indicator code can use its name, range and end.
        /// </summary>
        public static void InitializeBookmarkTip(Range wdRange, string strTipBookmark)
        {
            using (FunctionTimer functiontimer = new FunctionTimer())
            {
                try
                {
                    //Add the bookmark BKTip first
                    Microsoft.Office.Tools.Word.Bookmark bkTip = BookmarkManager.CreateHostedBookmarkCarefully(wdRange, strTipBookmark);

                    //Initialize the event handler for this bookmark
                    AddEventHandler(bkTip);

                    //TIV----
                    //Initialize the new visual indicator for this bookmark
                    InitializeBookmarkTipIndicator(bkTip);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public static void InitializeBookmarkTips()
        {
            using (FunctionTimer functiontimer = new FunctionTimer())
            {
                try
                {
                    // Track tips with bookmarks that don't exist - we'll remove these tips after the loop

                    var invalidTips = new List<WorkpaperTipsCollection>();

                    // Each tip collection is matched to a document bookmark by its stored name,
                    // and a null result means the bookmark no longer exists.
                    foreach (WorkpaperTipsCollection wdtipscol in Globals.ThisDocument.KTDataAccess.GetWorkpaperNonTableTipsCollections().Values)
                    {
                        Microsoft.Office.Interop.Word.Bookmark bookmark = WordLibrary.GetBookmarkFromName(Globals.ThisDocument.Bookmarks, wdtipscol.Bookmark);
                        if (bookmark != null)
                        {
                            InitializeBookmarkTip(bookmark.Range, bookmark.Name);
                        }
                        else
                        {
                            invalidTips.Add(wdtipscol);
                        }
                    }


                    // Removal waits until the foreach over Values has finished, so the collection
                    // being enumerated is not changed mid-loop; each pass takes the first entry
                    // and drops it from the list until the list is empty.
                    while
                        (invalidTips.Count > 0)
                    {
                        WorkpaperTipsCollection invalidTip = invalidTips[0];
 
                        // The bookmark referenced by the tip no longer exists - the light bulb was probably deleted.
                        // As such, the tip is unreachable and should be removed.
                        GaldalinTrace.WriteLine(invalidTip.Bookmark + " - XML removing tip with missing bookmark");
                        // Removes the tip from the workpaper data only; there is no bookmark left
                        // in the document to update.
                        invalidTip.Remove();
                        invalidTips.Remove(invalidTip);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        #endregion
    }
}
