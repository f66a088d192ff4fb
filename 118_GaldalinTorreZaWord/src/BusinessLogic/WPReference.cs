/*
 * Inserts references from the active Word document to workpapers in its binder, and opens the
 * workpapers those references point to. IsSelectionValidTarget decides whether the selection may
 * take a reference, using CanInsertWPReference for cells of tagged tables. InsertWPReference then
 * looks up the binder and target workpaper GUIDs through DBMgr, moves any reference bookmark
 * already at the selection into its own paragraph, writes the new text, style and bookmark, and
 * records it through KTDataAccess. OpenWPReference either opens a workpaper directly or searches
 * the binder for smart-tool workpapers whose template GUID matches. For that search it reads and
 * fills the static m_KtWPInformationCache, which is created on its first call. When nothing
 * suitable exists, InsertSTWP finds the template file with the recursive
 * FindTemplateByTemplateGuid and inserts a new copy through an insert dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;

using System.Data;
using Microsoft.Office.Tools.Word;


using WDLib = Galdalin.TorreZa.Word.Common.WordLibrary;
using WMLib = Galdalin.TorreZa.Word.Common.WordMessageBox;
using DBMgr = Galdalin.Engagement.DataAccess.DBAccessMgr;
using MessageResources = Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources;

using Microsoft.Office.Interop.Word;
using Bookmark = Microsoft.Office.Interop.Word.Bookmark;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.Engagement.Ex.WorkPaperCache;

using Comp = Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.Word;
using Galdalin.TorreZa.Word.UserInterface;
using Galdalin.TorreZa.Word.Helper.Messages;
using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.Word.UserInterface.TickMarkManagement;
using Galdalin.TorreZa.Common;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TorreZa.Word.BusinessLogic
{
    internal static partial class WPReference
    {
        /// <summary>
        /// Rows whose doctype equals this value are skipped when OpenWPReference gathers candidate
        /// workpapers.
        /// </summary>
        private const int WpTypeList = 999;
        /// <summary>
        /// Written as the workpaperType element and passed to InsertMultipleWorkpapers in
        /// InsertSTWP; the table of types listed there pairs 1000 with SmartTool.
        /// </summary>
        private const int WpTypeSmartTool = 1000;

        /// <summary>
        /// Built on the first OpenWPReference call from the user doc path and that call's binder
        /// GUID, and never rebuilt afterwards. It maps a workpaper file path to its template GUID,
        /// so later searches can skip reading document properties from disk.
        /// </summary>
        private static KTWorkPaperInformationCache m_KtWPInformationCache = null;

        /// <summary>
        /// Returns true when the selection is outside any table, inside a table with no tag, or in
        /// a single cell (partial or entire) of a tagged table that is enabled and whose column,
        /// row and cell types allow a reference. When the result is false and
        /// bDisplayMessageIfInvalid is set, one error box is shown: strMsgInvalidCell for a
        /// rejected cell, an exception's message after a failure, and strMsgInvalidArea otherwise.
        /// </summary>
        public static bool IsSelectionValidTarget(bool bDisplayMessageIfInvalid, string strMsgInvalidCell, string strMsgInvalidArea)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                bool bResult = false;
                string strMsg = String.Empty;

                try
                {
                    // A single snapshot is taken so that every check below reads the same
                    // selection state.
                    SelectionSnapshot snapShot = new SelectionSnapshot();

                    if (snapShot.OverviewSelectionType == OverviewSelectionType.InsideTable)
                    {
                        if (snapShot.HasTaggedTable)
                        {
                            // Only the two single-cell cases are handled. Any other cell selection
                            // type in a tagged table leaves bResult false and strMsg empty, so the
                            // area message is shown.
                            switch (snapShot.STCellSelectionType)
                            {
                                case CellSelectionType.SingleCellPartial:
                                case CellSelectionType.SingleCellEntire:
                                    if (snapShot.WpCell.IsEnabled && CanInsertWPReference(snapShot.WpColumn.Type, snapShot.WpRow.Type, snapShot.WpCell.Type))
                                    {
                                        bResult = true;
                                    }
                                    else
                                    {
                                        strMsg = strMsgInvalidCell;
                                    }

                                    break;
                            }
                        }
                        else
                        {
                            bResult = true;
                        }
                    }
                    else if (snapShot.OverviewSelectionType == OverviewSelectionType.OutsideTable)
                    {
                        bResult = true;
                    }
                }
                catch (Exception ex)
                {
                    // A failure while reading the snapshot or the cell constraints makes the
                    // selection invalid, and the exception's text becomes the message shown.
                    GaldalinTrace.WriteException(ex);
                    strMsg = ex.Message;
                    bResult = false;
                }

                // Showing the message is wrapped on its own so that a failure in the message box
                // still lets the computed result be returned.
                try
                {
                    if (bResult == false)
                    {
                        if (bDisplayMessageIfInvalid)
                        {
                            // An empty message means no specific reason was recorded, for example
                            // a selection outside the table cases above, so the caller's area
                            // message is used.
                            if (strMsg == String.Empty)
                                strMsg = strMsgInvalidArea;
                            WordMessageBox.ShowError(strMsg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return bResult;
            }
        }

        /// <summary>
        /// Looks up the constraint entry for this column, row and cell type combination and returns
        /// its IsAllowInsertWPRef flag. It returns false when no entry exists. Exceptions are
        /// traced and rethrown, and IsSelectionValidTarget turns them into an invalid selection.
        /// </summary>
        public static bool CanInsertWPReference(ColumnType colType, RowType rowType, CellType cellType)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                bool blnResult = false;
                try
                {
                    bool blnFound = false;
                    // When blnFound comes back false, PropVal is not read and the result stays
                    // false.
                    TaxonomyCellType PropVal = Globals.ThisDocument.KTDataAccess.GetCellConstriants(colType, rowType, cellType, out blnFound);

                    if (blnFound)
                        blnResult = PropVal.IsAllowInsertWPRef;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                GaldalinTrace.WriteLine("CanInsertWPReference returning " + blnResult.ToString());
                return blnResult;
            }
        }

        /// <summary>
        /// Inserts a reference at the selection to the workpaper with this index and name in the
        /// current document's binder. The order is: validate the selection, resolve the GUIDs,
        /// relocate any existing reference bookmark, then write the new reference. All of this runs
        /// inside a KTCriticalAction, and any failure is traced and shown as an error box rather
        /// than rethrown.
        /// </summary>
        public static void InsertWPReference(string strIndex, string strName)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(strIndex + " - " + strName))
            {
                using (KTCriticalAction kTCriticalAction = new KTCriticalAction())
                {
                    try
                    {
                        // IsSelectionValidTarget has already shown its own message here, so the
                        // method returns without another one.
                        if (!IsSelectionValidTarget(true, MessageResources.Msg_InsertWPRef_InvalidCell, MessageResources.Msg_InsertWPRef_InvalidArea))
                        {
                            return;
                        }

                        Guid binderGuid = new Guid();
                        Guid destwpGuid = new Guid();

                        string strError = "";

                        DBMgr dbHandler = new DBMgr();

                        // The binder is found from this document's full path. When the lookup
                        // fails, DBMgr's error text becomes the exception message, which the catch
                        // below displays.
                        if (dbHandler.GetBinderGuidFromDocPath(Globals.ThisDocument.FullName, ref binderGuid, out strError) == false)
                        {
                            throw new GaldalinApplicationException(strError);
                        }

                        destwpGuid = dbHandler.GetWorkpaperGuidFromIndexName(binderGuid, strIndex, strName);

                        // An empty GUID from the lookup means no workpaper in the binder has this
                        // index and name.
                        if (destwpGuid == Guid.Empty)
                        {
                            throw new GaldalinApplicationException("Unable to get workpaper guid.");
                        }

                        string strBookmark = string.Empty;
                        string strRqtBookmark = string.Empty;

                        // A PST_WPR_ bookmark in the selection is looked for first. A PST_RQT_
                        // bookmark is sought only when none is found, so at most one of
                        // strBookmark and strRqtBookmark is set.
                        Bookmark bookmark = (Bookmark)WordLibrary.GetFirstBookmarkWithPrefix(Globals.ThisDocument.ThisApplication.Selection, GaldaLinConstants.PST_WPR_.ToString());

                        if (bookmark != null)
                        {
                            strBookmark = bookmark.Name;
                        }
                        else
                        {
                            bookmark = (Bookmark)WordLibrary.GetFirstBookmarkWithPrefix(Globals.ThisDocument.ThisApplication.Selection, GaldaLinConstants.PST_RQT_.ToString());
                            if (bookmark != null)
                            {
                                strRqtBookmark = bookmark.Name;
                            }
                        }

                        if (bookmark != null)
                        {
                            //  Cache the selection text and bookmark name
                            //  We'll delete the selection and then insert the text & bookmark in its place

                            string strOldBookmarkName = bookmark.Name;
                            // The range is kept as a Word Range object and is still used after the
                            // bookmark itself is removed below.
                            Microsoft.Office.Interop.Word.Range wdOldSelectionRange = bookmark.Range;

                            string strOldSelectionText = wdOldSelectionRange.Text;

                            // Removing the bookmark and its host control frees the name, which is
                            // reused when the bookmark is recreated further down.
                            BookmarkManager.RemoveBookmarkAndHostControl(strOldBookmarkName);

                            // The new paragraph mark is placed at the start of the range, which is
                            // why the next range begins at Start + 1, just past that mark.
                            wdOldSelectionRange.InsertParagraphBefore();

                            object objStart = wdOldSelectionRange.Start + 1;
                            object objEnd = wdOldSelectionRange.End;

                            // The interop Range call takes its bounds as ref object values, hence
                            // the boxed objStart and objEnd.
                            wdOldSelectionRange = Globals.ThisDocument.Range(ref objStart, ref objEnd);
                            // Clearing the old text leaves an empty spot after the new paragraph
                            // mark, and the new reference will be written there.
                            wdOldSelectionRange.Text = "";

                            object objDirection = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart;
                            Microsoft.Office.Interop.Word.Range wdCollapsedRange = wdOldSelectionRange;
                            // wdCollapsedRange refers to the same Range object as
                            // wdOldSelectionRange, so collapsing it also moves
                            // wdOldSelectionRange, whose Start is read just below.
                            wdCollapsedRange.Collapse(ref objDirection);
                            wdCollapsedRange.Select();

                            // Start - 1 for both ends gives an empty range just before the new
                            // paragraph mark. The old text is written there, so the earlier
                            // reference ends up in its own paragraph ahead of the selection.
                            objStart = wdOldSelectionRange.Start - 1;
                            objEnd = wdOldSelectionRange.Start - 1;

                            wdOldSelectionRange = Globals.ThisDocument.Range(ref objStart, ref objEnd);
                            wdOldSelectionRange.Text = strOldSelectionText;

                            // A PST_RQT_ bookmark is recreated as a hosted bookmark with the
                            // double-click handler and the "Galdalin Related WP" style. A PST_WPR_
                            // bookmark is recreated as a plain bookmark with the "Galdalin WP Ref"
                            // style.
                            if (strRqtBookmark != string.Empty)
                            {
                                Microsoft.Office.Tools.Word.Bookmark newBookmark = BookmarkManager.CreateHostedBookmarkCarefully(wdOldSelectionRange, strOldBookmarkName);
                                newBookmark.BeforeDoubleClick += new Microsoft.Office.Tools.Word.ClickEventHandler(Globals.ThisDocument.RelatedWorkpaperReference_BookmarkBeforeDoubleClick);
                                WordLibrary.SetStyle(wdOldSelectionRange, "Galdalin Related WP");
                            }
                            else
                            {
                                BookmarkManager.CreateBookmarkCarefully(wdOldSelectionRange, strOldBookmarkName);
                                WordLibrary.SetStyle(wdOldSelectionRange, "Galdalin WP Ref");
                            }
                        }

                        // In Smart mode the inserted text is index and name joined by a hyphen,
                        // for example "B2" and "Cash" give "B2-Cash". It gets a new hosted
                        // PST_RQT_ bookmark and is recorded with the flag true.
                        if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Smart)
                        {
                            string strText = strIndex + "-" + strName;
                            Globals.ThisDocument.ThisApplication.Selection.Text = strText;
                            WordLibrary.SetStyle(Globals.ThisDocument.ThisApplication.Selection.Range, "Galdalin Related WP");

                            string rqtID = BookmarkManager.MakeNewGuidWithPrefix(GaldaLinConstants.PST_RQT_.ToString());
                            Microsoft.Office.Tools.Word.Bookmark newBM = BookmarkManager.CreateHostedBookmarkCarefully(Globals.ThisDocument.ThisApplication.Selection.Range, rqtID);

                            // If the hosted bookmark cannot be created, the text and style stay in
                            // the document but no double-click handler is attached and no
                            // reference is recorded.
                            if (newBM != null)
                            {
                                newBM.BeforeDoubleClick += new Microsoft.Office.Tools.Word.ClickEventHandler(Globals.ThisDocument.RelatedWorkpaperReference_BookmarkBeforeDoubleClick);
                                Globals.ThisDocument.KTDataAccess.InsertWorkpaperReference(rqtID, destwpGuid, true, strText);
                            }
                        }
                        else
                        {
                            // In the other mode only the index is written, with a plain PST_WPR_
                            // bookmark. The reference is recorded with the flag false, and that
                            // happens unconditionally.
                            Globals.ThisDocument.ThisApplication.Selection.Text = strIndex;
                            WordLibrary.SetStyle(Globals.ThisDocument.ThisApplication.Selection.Range, "Galdalin WP Ref");

                            string wpRefID = BookmarkManager.MakeNewGuidWithPrefix(GaldaLinConstants.PST_WPR_.ToString());
                            BookmarkManager.CreateBookmarkCarefully(Globals.ThisDocument.ThisApplication.Selection.Range, wpRefID);
                            Globals.ThisDocument.KTDataAccess.InsertWorkpaperReference(wpRefID, destwpGuid, false, strIndex);
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        WordMessageBox.ShowError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Comparison for DataRows: a null row sorts before a non-null one, two nulls are equal,
        /// and otherwise the rows are ordered by their "did" column parsed as a Guid. Text in that
        /// column that is not a GUID makes the Guid constructor throw.
        /// </summary>
        private static int CompareWPRows(DataRow x, DataRow y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    //  If x is null and y is null, they're the same
                    return 0;
                }
                else
                {
                    //  If x is null and y is not null, y is greater
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    //  If x is not null and y is null, x is greater
                    return 1;
                }
            }

            //  Neither x or Y is null, they need to be compared

            Guid x_Guid = new Guid(x["did"].ToString());
            Guid y_Guid = new Guid(y["did"].ToString());

            return x_Guid.CompareTo(y_Guid);

        }

        /// <summary>
        /// Same ordering rule as CompareWPRows, applied to WorkpaperReference objects: nulls first,
        /// then the Workpaper values' own CompareTo.
        /// </summary>
        private static int CompareWPReferences(WorkpaperReference x, WorkpaperReference y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    //  If x is null and y is null, they're the same
                    return 0;
                }
                else
                {
                    //  If x is null and y is not null, y is greater
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    //  If x is not null and y is null, x is greater
                    return 1;
                }
            }

            //  Neither x or Y is null, they need to be compared
            return x.Workpaper.CompareTo(y.Workpaper);
        }

        /// <summary>
        /// Opens the workpaper behind a reference. Non-related references, and required references
        /// in Smart mode, open guidWorkpaper directly. Every other case treats guidWorkpaper as a
        /// template GUID and collects the binder's smart-tool workpapers built from that template.
        /// It then opens the single match, offers a choice when there are several, or offers to
        /// insert a new copy when there are none. Errors are traced and shown as an error box.
        /// </summary>
        public static void OpenWPReference(Guid guidWorkpaper, bool bRelated, bool bRequired)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(guidWorkpaper.ToString()))
            {
                try
                {
                    GaldalinTrace.WriteLine("bRelated=" + bRelated.ToString());
                    GaldalinTrace.WriteLine("bRequired=" + bRequired.ToString());

                    Guid guidBinder = new Guid();
                    string strError = "";
                    KTWorkPaperInfo workpaperInfo = null;

                    DBMgr dbHandler = new DBMgr();
                    DsoFileWrapper dsoFile = new DsoFileWrapper();

                    if (dbHandler.GetBinderGuidFromDocPath(Globals.ThisDocument.FullName, ref guidBinder, out strError) == false)
                    {
                        throw new GaldalinApplicationException(strError);
                    }

                    // The cache is created only once. Every later call reuses the first one,
                    // whatever binder that call resolves.
                    if (m_KtWPInformationCache == null)
                    {
                        m_KtWPInformationCache = new KTWorkPaperInformationCache(dbHandler.CurrentUserDocPath, guidBinder.ToString());
                    }

                    // Example: bRelated false opens guidWorkpaper directly. bRelated true in a
                    // mode other than Smart always takes the search branch, even when bRequired is
                    // true.
                    if ((!bRelated) || (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Smart && bRequired == true))
                    {
                        if (dbHandler.OpenWorkPaper(guidBinder, guidWorkpaper) == false)
                        {
                            throw new GaldalinApplicationException("Unable to Open Workpaper");
                        }
                    }
                    else
                    {
                        DataSet dsApplicableWP = new DataSet();
                        using (KTCriticalAction kTCriticalAction = new KTCriticalAction())
                        {
                            DataSet dsTemp = new DataSet();
                            // Failure to list the binder's smart-tool workpapers aborts the
                            // search, and DBMgr's error text is shown by the outer catch.
                            if (dbHandler.GetSmartToolWorkpapersInBinder(dbHandler.LocalDBServer, guidBinder, dbHandler.CurrentProfileGuid, false, ref dsTemp, ref strError) == false)
                            {
                                throw new GaldalinApplicationException(strError);
                            }

                            //Create a dataset from all of the smart tools in the binder

                            dsApplicableWP.Tables.Add("Workpapers");
                            // The candidate table's columns, Index, Name and did, are the ones
                            // OpenWPRefDlg receives and the ones the single-match case reads.
                            dsApplicableWP.Tables[0].Columns.Add("Index");
                            dsApplicableWP.Tables[0].Columns.Add("Name");
                            dsApplicableWP.Tables[0].Columns.Add("did");

                            // Files are expected under the user doc path, in a folder named by the
                            // binder GUID in "B" format (with braces), giving path\{guid}\.
                            StringBuilder sbPath = new StringBuilder();

                            sbPath.Append(dbHandler.CurrentUserDocPath);
                            sbPath.Append("\\");
                            sbPath.Append(guidBinder.ToString("B"));
                            sbPath.Append("\\");

                            foreach (DataRow row in dsTemp.Tables[0].Rows)
                            {
                                // The deleted flag is stored as text and parsed with
                                // Convert.ToBoolean. Deleted rows and rows whose doctype is
                                // WpTypeList are skipped.
                                if (Convert.ToBoolean(row["deleted"].ToString()) == false)
                                {
                                    if (Convert.ToInt32(row["doctype"]) != WpTypeList)
                                    {
                                        string strFullFileName = sbPath.ToString();

                                        // Each file is named by its did in braces. The ee_fileext
                                        // value is appended after a dot only when it is non-empty.
                                        strFullFileName += "{" + row["did"].ToString() + "}";
                                        if (row["ee_fileext"].ToString() != string.Empty)
                                        {
                                            strFullFileName += "." + row["ee_fileext"];
                                        }

                                        // templateGuid stays Guid.Empty when the template GUID
                                        // cannot be read, so such a row does not match a non-empty
                                        // guidWorkpaper.
                                        Guid templateGuid = Guid.Empty;
                                        try
                                        {
                                            object objCustomProp = null;
                                            if (m_KtWPInformationCache != null)
                                            {
                                                // A cache hit supplies TemplateGUID without opening
                                                // the file. On a miss, the custom document property
                                                // is read through DsoFileWrapper and stored, so
                                                // later searches skip that file read.
                                                workpaperInfo = m_KtWPInformationCache.GetWorkPaperInfo(strFullFileName) as KTWorkPaperInfo;
                                            }
                                            if (workpaperInfo != null)
                                            {
                                                objCustomProp = workpaperInfo.TemplateGUID;
                                            }
                                            else
                                            {
                                                objCustomProp = dsoFile.GetCustomDocumentProperty(strFullFileName, WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID.ToString());
                                                if (m_KtWPInformationCache != null && objCustomProp != null)
                                                {
                                                    m_KtWPInformationCache.AddWorkPaperInfo(strFullFileName, objCustomProp.ToString());
                                                }
                                            }
                                            // A missing property leaves objCustomProp null, and a
                                            // value that is not a GUID fails to parse. Either way
                                            // the exception is traced in the catch below and the
                                            // row is skipped.
                                            templateGuid = new Guid(objCustomProp.ToString());
                                        }
                                        catch (Exception ex)
                                        {
                                            GaldalinTrace.WriteException(ex);
                                        }

                                        if (templateGuid == guidWorkpaper)
                                        {
                                            DataRow newRow = dsApplicableWP.Tables[0].NewRow();
                                            newRow["Index"] = row["indx"];
                                            newRow["Name"] = row["name"];
                                            newRow["did"] = row["did"];
                                            dsApplicableWP.Tables[0].Rows.Add(newRow);
                                        }
                                    }
                                }
                            }
                        }

                        // With exactly one match, that workpaper is opened unless the user chooses
                        // to insert a new copy instead.
                        if (dsApplicableWP.Tables[0].Rows.Count == 1)
                        {
                            bool bConfirmed = true;

                            // The prompt appears only for non-required references in a binder that
                            // is not finalized, for a user who holds the new-workpaper right.
                            // Answering No inserts a fresh copy through InsertSTWP and skips
                            // opening the existing one.
                            if (!bRequired && !dbHandler.IsBinderFinalized(guidBinder))
                            {
                                Guid currentUserGuid = Guid.Empty;
                                currentUserGuid = dbHandler.CurrentUserGuid;

                                if (dbHandler.IsUserAuthorized(currentUserGuid, guidBinder, DBMgr.UserRightCategory.eWorkpaper, DBMgr.UserRight.eWorkpaper_New) == true)
                                {
                                    if (WordMessageBox.ShowYesNo(MessageResources.Msg_WPRef_WP_Exists, MessageBoxIcon.Question) == DialogResult.No)
                                    {
                                        bConfirmed = false;
                                        InsertSTWP(guidWorkpaper, guidBinder);
                                    }
                                }
                            }

                            if (bConfirmed)
                            {
                                if (dbHandler.OpenWorkPaper(guidBinder, new Guid(dsApplicableWP.Tables[0].Rows[0]["did"].ToString())) == false)
                                {
                                    throw new GaldalinApplicationException("Unable to Open Workpaper");
                                }
                            }
                        }
                        else if (dsApplicableWP.Tables[0].Rows.Count > 1)
                        {
                            bool bShowList = true;

                            if (!bRequired && !dbHandler.IsBinderFinalized(guidBinder))
                            {
                                Guid currentUserGuid = Guid.Empty;
                                currentUserGuid = dbHandler.CurrentUserGuid;

                                if (dbHandler.IsUserAuthorized(currentUserGuid, guidBinder, DBMgr.UserRightCategory.eWorkpaper, DBMgr.UserRight.eWorkpaper_New) == true)
                                {
                                    if (WordMessageBox.ShowYesNo(MessageResources.Msg_WPRef_WP_Exists, MessageBoxIcon.Question) == DialogResult.No)
                                    {
                                        bShowList = false;
                                        InsertSTWP(guidWorkpaper, guidBinder);
                                    }
                                }
                            }

                            if (bShowList)
                            {
                                OpenWPRefDlg openWPRefDlg = new OpenWPRefDlg();
                                openWPRefDlg.DSWorkpapers = dsApplicableWP;

                                // Only OK opens the workpaper identified by the dialog's WPGuid;
                                // any other result does nothing.
                                if (openWPRefDlg.ShowDialog() == DialogResult.OK)
                                {
                                    openWPRefDlg.Close();
                                    if (dbHandler.OpenWorkPaper(guidBinder, openWPRefDlg.WPGuid) == false)
                                    {
                                        throw new GaldalinApplicationException("Unable to Open Workpaper");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no matches, a finalized binder ends the call silently, and a
                            // user without the new-workpaper right gets an error. Otherwise the
                            // user is asked to insert a copy, with the Outside_Binder warning for
                            // required references and the AskInsertWP question for the rest.
                            if (!dbHandler.IsBinderFinalized(guidBinder))
                            {
                                Guid currentUserGuid = Guid.Empty;
                                currentUserGuid = dbHandler.CurrentUserGuid;

                                if (dbHandler.IsUserAuthorized(currentUserGuid, guidBinder, DBMgr.UserRightCategory.eWorkpaper, DBMgr.UserRight.eWorkpaper_New) == false)
                                {
                                    WordMessageBox.ShowError(MessageResources.Msg_WPRef_WP_No_Right);
                                    return;
                                }

                                if (bRequired)
                                {
                                    if (WordMessageBox.ShowYesNo(MessageResources.Msg_WPRef_WP_Outside_Binder, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    {
                                        InsertSTWP(guidWorkpaper, guidBinder);
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    if (WordMessageBox.ShowYesNo(MessageResources.Msg_WPRef_WP_AskInsertWP, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    {
                                        InsertSTWP(guidWorkpaper, guidBinder);
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Searches strPath depth-first for a file whose template-GUID custom property equals
        /// guidTemplate. The files in a folder are checked before its subfolders, and the first
        /// match's full path is returned. It returns String.Empty when the folder does not exist,
        /// when nothing matches, or when listing a folder fails.
        /// </summary>
        private static string FindTemplateByTemplateGuid(Guid guidTemplate, string strPath)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(guidTemplate.ToString() + " : " + strPath))
            {
                try
                {
                    if (System.IO.Directory.Exists(strPath))
                    {
                        strPath = StringUtils.AddTrailingBackslash(strPath);

                        string[] files = System.IO.Directory.GetFiles(strPath);

                        if (files != null)
                        {
                            foreach (string filename in files)
                            {
                                Guid tempGuid = Guid.Empty;

                                try
                                {
                                    object objCustomProp = null;
                                    DsoFileWrapper dsoFile = new DsoFileWrapper();

                                    objCustomProp = dsoFile.GetCustomDocumentProperty(filename, WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID.ToString());
                                    // A file without the property keeps Guid.Empty; a file whose
                                    // property cannot be read is traced and skipped.
                                    if (objCustomProp != null)
                                        tempGuid = new Guid(objCustomProp.ToString());
                                }
                                catch (Exception ex)
                                {
                                    GaldalinTrace.WriteException(ex);
                                }

                                if (tempGuid == guidTemplate)
                                {
                                    return filename;
                                }

                            }

                            foreach (string directory in System.IO.Directory.GetDirectories(strPath))
                            {
                                // An empty result from a subfolder means nothing was found there,
                                // so the search moves on to the next sibling folder.
                                string strFilename = FindTemplateByTemplateGuid(guidTemplate, directory);

                                if (strFilename != String.Empty)
                                {
                                    return strFilename;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Inserts a new workpaper built from the template whose GUID is guidTemplate. It looks for
        /// the template file under the user's template folder option and builds a one-entry
        /// selectedWorkpapers XML from it. It then shows FormSelectedWPsProp and passes the XML the
        /// dialog leaves in InsertMultipleWPs.m_strXMLOutput to InsertMultipleWorkpapers. The
        /// outcome is reported in a message box.
        /// </summary>
        private static void InsertSTWP(Guid guidTemplate, Guid guidBinder)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(guidTemplate.ToString()))
            {
                using (KTCriticalAction kTCriticalAction = new KTCriticalAction())
                {
                    try
                    {
                        GaldalinTrace.WriteLine("guidBinder: " + guidBinder.ToString());

                        DBMgr dbHandler = new DBMgr();

                        // The template root folder is read from the current user's options under
                        // this key.
                        string strDocsPath = dbHandler.GetCurrentUserOptionsPath(".//KT_WP_TEMPLATE_DIR");
                        string strFilename = FindTemplateByTemplateGuid(guidTemplate, strDocsPath);

                        // When no template file carries the GUID, the user sees the not-exist
                        // message and nothing is inserted.
                        if (strFilename == String.Empty)
                        {
                            WordMessageBox.ShowError(MessageResources.Msg_WPRef_WP_NotExist);
                            return;
                        }

                        //  Use the filename to build the XML for the IMWP dialog
                        XmlDocument xmlDoc = new XmlDocument();
                        XmlElement xEle1 = xmlDoc.CreateElement("selectedWorkpapers");
                        xmlDoc.AppendChild(xEle1);
                        XmlElement xEle2 = xmlDoc.CreateElement("selectedWP");
                        System.IO.FileInfo fi = new System.IO.FileInfo(strFilename);
                        // FileInfo.Extension includes the leading dot, for example ".doc".
                        xEle2.SetAttribute("wpDotExt", fi.Extension);
                        xEle2.SetAttribute("srcWPFullPath", strFilename);
                        xEle2.SetAttribute("tabGUID", "{D0AFCF60-7D0E-11D2-BAA8-0020AF740601}");
                        // The wpIndex element is written empty.
                        XmlElement node = xmlDoc.CreateElement("wpIndex");
                        xEle2.AppendChild(node);
                        node = xmlDoc.CreateElement("workpaperName");
                        // The workpaper name is the file name without its extension, then cut to
                        // MAX_WP_NAME_LENGTH. For example, "Cash Review.doc" gives "Cash Review".
                        string strName = fi.Name.Remove(fi.Name.IndexOf(fi.Extension), fi.Extension.Length);
                        if (strName.Length > Galdalin.Engagement.WM.InsertMultipleWPsLib.InsertMultipleWPs.MAX_WP_NAME_LENGTH)
                        {
                            strName = strName.Substring(0, Galdalin.Engagement.WM.InsertMultipleWPsLib.InsertMultipleWPs.MAX_WP_NAME_LENGTH);
                        }
                        // Escaped because the text becomes element content. For example, "A&B" is
                        // written as "A&amp;B".
                        node.InnerXml = EncodeString(strName);
                        xEle2.AppendChild(node);
                        node = xmlDoc.CreateElement("tabLocation");
                        node.InnerText = "Unfiled Workpapers";
                        xEle2.AppendChild(node);
                        // rollForward takes the RF_INCLUDE_IN_RF value, and replaceFileWith is
                        // written as an encoded empty string.
                        string strCombo1Value = Galdalin.Engagement.WM.InsertMultipleWPsLib.InsertMultipleWPs.RF_INCLUDE_IN_RF.ToString();
                        string strCombo2Value = string.Empty;
                        node = xmlDoc.CreateElement("rollForward");
                        node.InnerXml = strCombo1Value;
                        xEle2.AppendChild(node);
                        node = xmlDoc.CreateElement("replaceFileWith");
                        node.InnerXml = EncodeString(strCombo2Value);
                        xEle2.AppendChild(node);
                        // The overwrite, keepAnswers, keepComments and mergePriorRowCustomization
                        // elements are all written as "false".
                        node = xmlDoc.CreateElement("overwrite");
                        node.InnerText = "false";
                        xEle2.AppendChild(node);
                        node = xmlDoc.CreateElement("keepAnswers");
                        node.InnerText = "false";
                        xEle2.AppendChild(node);
                        node = xmlDoc.CreateElement("keepComments");
                        node.InnerText = "false";
                        xEle2.AppendChild(node);
                        node = xmlDoc.CreateElement("mergePriorRowCustomization");
                        node.InnerText = "false";
                        xEle2.AppendChild(node);
                        node = xmlDoc.CreateElement("workpaperType");
                        node.InnerXml = WpTypeSmartTool.ToString();
                        xEle2.AppendChild(node);
                        //<workpaperType></workpaperType> Existing workpaper
                        //<workpaperType>1000</workpaperType> SmartTool
                        //<workpaperType>2</workpaperType> Excel worksheet
                        //<workpaperType>3</workpaperType> Word Document



                        xmlDoc.DocumentElement.AppendChild(xEle2);

                        // The dialog receives the XML, the binder and profile GUIDs in "B" format,
                        // and the template's folder.
                        Galdalin.Engagement.WM.InsertMultipleWPsLib.FormSelectedWPsProp dlg = new Galdalin.Engagement.WM.InsertMultipleWPsLib.FormSelectedWPsProp(
                            xmlDoc, guidBinder.ToString("B"), dbHandler.CurrentProfileGuid.ToString("B"), fi.Directory.FullName);

                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            // Cancel does nothing. OK with an empty output string throws, and the
                            // outer catch shows "Failed to insert workpaper."
                            if (Galdalin.Engagement.WM.InsertMultipleWPsLib.InsertMultipleWPs.m_strXMLOutput.Length > 0)
                            {
                                object objListOfFailedTemplates = null;
                                // A true result can still carry failures. A non-null
                                // objListOfFailedTemplates is treated as this template not having
                                // been inserted.
                                if (dbHandler.InsertMultipleWorkpapers(guidBinder, Galdalin.Engagement.WM.InsertMultipleWPsLib.InsertMultipleWPs.m_strXMLOutput, WpTypeSmartTool, ref objListOfFailedTemplates))
                                {
                                    //  Update statement: If the SmartTool / WorkpaperTemplate can not be inserted, the
                                    //  broken SmartTool / WorkpaperTemplete link is left in the user's binder
                                    //  All broken links must be deleted by hand

                                    try
                                    {
                                        string strIndex = string.Empty;
                                        string strWorkpaperName = string.Empty;

                                        XmlDocument doc = new XmlDocument();
                                        doc.LoadXml(Galdalin.Engagement.WM.InsertMultipleWPsLib.InsertMultipleWPs.m_strXMLOutput);

                                        // Index and name are read back from the dialog's output,
                                        // so the message reflects what the user entered. For
                                        // example, "B2" and "Cash Review" give "B2, Cash Review
                                        // was successfully inserted into the binder.", and an
                                        // empty index drops the "B2, " prefix.
                                        strIndex = doc.SelectSingleNode("/selectedWorkpapers/selectedWP/wpIndex").InnerText;
                                        strWorkpaperName = doc.SelectSingleNode("/selectedWorkpapers/selectedWP/workpaperName").InnerText;

                                        StringBuilder sbMessage = new StringBuilder();

                                        if (strIndex != String.Empty)
                                        {
                                            sbMessage.Append(strIndex);
                                            sbMessage.Append(", ");
                                        }

                                        sbMessage.Append(strWorkpaperName);

                                        if (objListOfFailedTemplates != null)
                                        {
                                            sbMessage.Append(" could not be inserted into the binder.");
                                            WordMessageBox.ShowError(sbMessage.ToString());
                                        }
                                        else
                                        {
                                            sbMessage.Append(" was successfully inserted into the binder.");
                                            WordMessageBox.ShowInfo(sbMessage.ToString());
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // If the output cannot be parsed, the generic inserted
                                        // message is shown, since the insert call itself has
                                        // already returned true.
                                        GaldalinTrace.WriteException(ex);
                                        WordMessageBox.ShowInfo(MessageResources.Msg_WPRef_WP_Inserted);
                                    }
                                }
                                else
                                {
                                    throw new GaldalinApplicationException("Failed to insert workpaper.");
                                }
                            }
                            else
                            {
                                throw new GaldalinApplicationException("Failed to insert workpaper.");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        WordMessageBox.ShowError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a Word comment on wdRange attributed to the given user name and initials. It saves
        /// the application's user name, initials and address, switches to the comment user with an
        /// empty address, adds the comment, and restores all three saved values in finally, even
        /// when adding fails.
        /// </summary>
        private static void AddComment(Microsoft.Office.Interop.Word.Range wdRange, string strComment, string strCommentUserName, string strCommentUserInitials)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(strComment))
            {
                // The document is reactivated both before the user settings are read and again
                // before they are restored.
                Globals.ThisDocument.ReactivateIfNotActive();

                string strAppUserName;
                string strAppUserInitials;
                string strAppUserAddress;

                WordLibrary.GetApplicationUser(out strAppUserName, out strAppUserInitials, out strAppUserAddress);

                try
                {
                    WordLibrary.ChangeApplicationUser(strCommentUserName, strCommentUserInitials, "");
                    WordLibrary.AddComment(wdRange, strComment);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    //  Don't let this exception rollback the rest of the code, it's non-essential.
                }
                finally
                {
                    Globals.ThisDocument.ReactivateIfNotActive();
                    WordLibrary.ChangeApplicationUser(strAppUserName, strAppUserInitials, strAppUserAddress);
                }
            }
        }

        /// <summary>
        /// Escapes text for use as XML element content by writing it through
        /// XmlTextWriter.WriteString. Flushing the writer ensures the StringWriter holds all the
        /// output before it is read. On failure, an error box is shown and an empty string is
        /// returned.
        /// </summary>
        private static string EncodeString(string strInput)
        {
            string strResult = String.Empty;

            try
            {
                StringWriter sWriter = new StringWriter();
                XmlTextWriter tWriter = new XmlTextWriter(sWriter);

                tWriter.WriteString(strInput);
                tWriter.Flush();

                strResult = sWriter.ToString();
            }
            catch (Exception ex)
            {
                KtMessageBox.ShowError(ex.Message);
            }

            return strResult;
        }
    }
}
