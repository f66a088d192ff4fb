/*
 * Moves tip content between two forms on a Word table: tips held by bookmarks that span whole
 * rows, and tips held on each workpaper row's TipsCollection. ConvertToTableTip reads each
 * prefixed bookmark's tip collection and writes it onto every row the bookmark fully covers.
 * ConvertToBookmarkTip walks the workpaper rows and creates bookmark tips over the matching Word
 * row ranges. Both reuse one TipAssociation: GetTipCollection fills its PracticePoints,
 * AuditAlerts, Examples, OptionalWorkpapers and Resources, which are then passed on, so each load
 * must come before the matching save or create.
 */
using System;
using System.Collections.Generic;

using Microsoft.Office.Interop.Word;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    public static class TipAssociationConvert
    {
        public static void ConvertToTableTip(Table wdTable, WorkpaperTable wpTable)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // Matching bookmarks are gathered into a list first, so the set processed is
                    // fixed before any per-bookmark call runs against the document.
                    List<Bookmark> resultsList = new List<Bookmark>();

                    foreach (Bookmark wdTableTipBookmark in wdTable.Range.Bookmarks)
                    {
                        if (wdTableTipBookmark.Name.StartsWith(GaldaLinConstants.PST_TIP_.ToString()))
                        {
                            resultsList.Add(wdTableTipBookmark);                            
                        }
                    }

                    TipAssociation tipAssociation = new TipAssociation();

                    foreach (Bookmark resultBookmark in resultsList)
                    {
                        WorkpaperTipsCollection currentTipCollection = Globals.ThisDocument.KTDataAccess.GetWorkpaperTipsCollectionNotInTable(resultBookmark.Name);
                        // The bookmark's bounds are read before DeleteBookmarkTipCollection runs,
                        // and the row test below uses these saved numbers.
                        int tableBookmarkStart = resultBookmark.Range.Start;
                        int tableBookmarkEnd = resultBookmark.Range.End;
                        tipAssociation.GetTipCollection(currentTipCollection);
                        tipAssociation.DeleteBookmarkTipCollection(currentTipCollection);

                        foreach (Row wdTableRow in wdTable.Rows)
                        {
                            // A row qualifies only if it lies wholly inside the bookmark: for a
                            // bookmark spanning 100 to 250, a row from 120 to 180 is included, but
                            // one from 240 to 260 is not.
                            if (tableBookmarkStart <= wdTableRow.Range.Start && tableBookmarkEnd >= wdTableRow.Range.End)
                            {
                                WorkpaperRow wpRow = WordToDataAccess.GetWorkpaperRow(wdTableRow);

                                // Word rows with no matching workpaper row are skipped.
                                if (wpRow != null)
                                {
                                    tipAssociation.CreateBlankRowTipCollection(wpRow);
                                    tipAssociation.SaveTipCollection(wpRow.TipsCollection, tipAssociation.PracticePoints, tipAssociation.AuditAlerts, tipAssociation.Examples, tipAssociation.OptionalWorkpapers, tipAssociation.Resources);
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        public static bool ConvertToBookmarkTip(Table wdTable, WorkpaperTable wpTable)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    TipAssociation tipAssociation = new TipAssociation();

                    foreach (WorkpaperRow wpRow in wpTable.Rows)
                    {
                        // Rows without a tip collection are skipped; rows whose Word row isn't
                        // found are loaded but create nothing.
                        if (wpRow.TipsCollection != null)
                        {
                            tipAssociation.GetTipCollection(wpRow.TipsCollection);
                            Row wdRow = DataAccessToWord.GetWordRow(wpRow);

                            if (wdRow != null)
                            {
                                tipAssociation.CreateBookmarkTipCollection(wdRow.Range, tipAssociation.PracticePoints, tipAssociation.AuditAlerts, tipAssociation.Examples, tipAssociation.OptionalWorkpapers, tipAssociation.Resources);
                            }
                        }
                    }
                    // The only return value is true; any failure is traced and rethrown instead of
                    // returning false.
                    return true;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }
    }
}
