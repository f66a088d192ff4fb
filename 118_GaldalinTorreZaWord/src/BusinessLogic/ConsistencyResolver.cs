/*
 * Finds and resolves mismatches between the Word document's tables and their data-access tables,
 * keeping the errors in one static list that all methods share. The constructor accepts pending
 * delete revisions, converts each Word table into a WorkpaperTable and builds the list from both
 * sides, and InitializeErrorList can add a single table later. Resolve archives a mismatched row's
 * data, then removes the row from either the document or the data layer. RetainData later
 * reinserts an archived document row and pastes its cells back. Deleting and inserting rows shifts
 * Word's 1-based row positions, so the two SetDocRowIndex overloads correct the stored
 * DocumentRowIndex of affected errors. Most public methods catch exceptions, trace them and show
 * the message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper;
using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
	using Word = Microsoft.Office.Interop.Word;

	public class ConsistencyResolver
	{
		/// <summary>
		/// Static, so it is shared by every caller; each constructor call replaces it, dropping
		/// earlier errors and their resolved flags.
		/// </summary>
		private static ConsistencyErrorList m_ErrorList;
		public static ConsistencyErrorList ErrorList
		{
			get {return ConsistencyResolver.m_ErrorList;}
			set {ConsistencyResolver.m_ErrorList = value;}
		}

		/// <summary>
		/// Constructor
		/// Set Error List
		/// </summary>
		public ConsistencyResolver()
		{
            try
            {
                //List all tables in the IE and Data Access Layer
                var lDataTableList = new List<WorkpaperTable>();
                // First pass: a table's revisions are accepted only when its first revision is a
                // deletion, but AcceptAll then accepts every revision in the table's range,
                // whatever its kind.
                foreach (var item in Globals.ThisDocument.Tables)
                {
                    var lTable = (Word.Table)item;
                    //Accept all the revisions before updating dal and
                    //get updated dal before getting statistical info. here. 
                    if (lTable.Range.Revisions != null && lTable.Range.Revisions.Count > 0 && lTable.Range.Revisions[1].Type ==Word.WdRevisionType.wdRevisionDelete)
                        lTable.Range.Revisions.AcceptAll();
                }
                // A separate second pass reads each table after all revisions are accepted, so no
                // data-access copy contains tracked deletions; list order follows
                // Globals.ThisDocument.Tables.
                foreach (var item in Globals.ThisDocument.Tables)
                {
                    var lTable = (Word.Table)item;
                    lDataTableList.Add(WordToDataAccess.GetWorkpaperTable(lTable));
                }
                //Create and initialize error list
                ConsistencyResolver.ErrorList = new ConsistencyErrorList();
                ConsistencyResolver.ErrorList.InitializeErrorList(Globals.ThisDocument.Tables, lDataTableList);
            }
            catch(Exception e)
            {
                // If the failure happens before the new list is created, ErrorList keeps its
                // previous value.
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }		
		}
		/// <summary>
		/// Initialize error list for one table
		/// </summary>
		public static void InitializeErrorList(Word.Table pDocTable,WorkpaperTable pDALTable)
		{
            try
            {
                // Created lazily so a single table can be checked without constructing a resolver;
                // otherwise the table is passed to the existing list.
                if (ConsistencyResolver.ErrorList == null)
                    ConsistencyResolver.ErrorList = new ConsistencyErrorList();
                ConsistencyResolver.ErrorList.InitializeErrorList(pDocTable, pDALTable);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }		
		}
		/// <summary>
		/// Show resolve consistency errors dialog
		/// </summary>
		public static void ShowResolveConsistencyDialog()
		{
            try
            {
                ResolveConsistencyError lResolveConsistencyError = new ResolveConsistencyError();
                // Show is modeless, so this returns at once while the dialog stays open.
                lResolveConsistencyError.Show();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }			
		}
		/// <summary>
		/// Resolve Inconsistency errors
		/// </summary>
		public static void Resolve(ConsistencyError pError,bool pShowMessage)
		{
            try
            {
                // Resolved errors and column-level errors (any ColumnErrorSpecifier other than
                // Default) are left alone; only row mismatches are resolved by removing a row.
                if (pError.IsResolved)
                    return;
                if (pError.ColumnErrorSpecifier != ConsistencyErrorSpecifier.Default)
                    return;
                if (pError.Specifier == ConsistencyErrorSpecifier.DocumentRow)
                {
                    if (pShowMessage)
                    {
                        WordMessageBox.ShowInfo(Galdalin_TorreZa_Word_MessageResources.Msg_Consistency_Resolve_Wp);
                    }
                    // Protection is opened and tracking turned off so the row delete is not
                    // recorded as a revision; CopyData must run before the delete so RetainData
                    // has the content to restore.
                    DocumentProtection.ApplyOneEditorToEntireDocument();
                    WordTrackRevisions.SetTrackRevisions(false);
                    pError.CopyData();
                    // The 1-based position is saved before the delete, because the Row object is
                    // no longer usable afterwards and RetainData needs the position to reinsert.
                    pError.DocumentRowIndex = pError.DocumentRow.Index;
                    pError.DocumentTable.Rows[pError.DocumentRow.Index].Delete();
                    pError.IsResolved = true;

                    WordLibrary.LockDocument();
                    WordTrackRevisions.SetTrackRevisions(true);
                }
                else if (pError.Specifier == ConsistencyErrorSpecifier.DalRow)
                {
                    if (pShowMessage)
                    {
                        WordMessageBox.ShowInfo(Galdalin_TorreZa_Word_MessageResources.Msg_Consistency_Resolve_DAL);
                    }
                    // For a data-layer row only the DAL side changes, so no protection or tracking
                    // change is needed.
                    pError.CopyData();
                    pError.DALRow.Remove();
                    pError.IsResolved = true;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }		
		}
		/// <summary>
		/// Resolve all 
		/// </summary>
		public static void ResolveAll()
		{
            try
            {
                // The message is shown once, and each error is then resolved with pShowMessage
                // false so no per-error message appears.
                WordMessageBox.ShowInfo(Galdalin_TorreZa_Word_MessageResources.Msg_Consistency_Resolve_All);
                foreach (ConsistencyError lError in ConsistencyResolver.ErrorList)
                {
                    Resolve(lError, false);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }		
		}
	
		/// <summary>
		/// copy data
		/// </summary>
		public static void CopyData(ConsistencyError pError)
		{
            try
            {
                if (pError.IsResolved)
                    return;
                // An already resolved error is not archived again.
                pError.CopyData();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }	
		}	
		/// <summary>
		/// retain data
		/// </summary>
		public static void RetainData(ConsistencyError pError)
		{	
            try
            {
                // Only a document-row error with archived content can be restored; data-layer
                // errors and empty archives return without changes.
                if (pError.ArchiveData == null || pError.ArchiveData.Count == 0)
                    return;
                if (pError.Specifier != ConsistencyErrorSpecifier.DocumentRow)
                    return;
                // if there're multi-table errors, and only one has been resolved, 
                // Retain Data menu item seems won't work
                // it should retain multi-table errors at once.
                // if the user does not want to retain the multi-table errors, just return
                if (!ResolveAllErrorsInTable(pError.DALTable.TableGuid.ToString(), pError))
                    return;
                Word.Row lRow = null;
                int lRowCount = 0;
                DocumentProtection.ApplyOneEditorToEntireDocument();
                WordTrackRevisions.SetTrackRevisions(false);
                // Row 1 has nothing above it, so the new row is inserted above row 1 and becomes
                // row 1; otherwise the new row is inserted below row DocumentRowIndex-1 so it
                // lands at DocumentRowIndex (a row deleted at 4: select row 3, insert below, new
                // row is Rows[4]).
                if (pError.DocumentRowIndex == 1)
                {
                    lRow = pError.DocumentTable.Rows[1];
                    if (lRow != null)
                        lRow.Select();
                    lRowCount = pError.DocumentTable.Rows.Count;
                    InsertHandler.InsertRow(InsertDirection.Above, false);
                    // An unchanged row count means the insert did not happen, so nothing is
                    // pasted.
                    if (lRowCount == pError.DocumentTable.Rows.Count)
                        return;
                    lRow = pError.DocumentTable.Rows[1];
                }
                else
                {
                    // If rows were removed since the delete, the index is clamped so the new row
                    // is appended: a table of 5 rows with index 8 becomes 6, row 5 is selected and
                    // the new row is row 6.
                    if (pError.DocumentRowIndex > pError.DocumentTable.Rows.Count)
                        pError.DocumentRowIndex = pError.DocumentTable.Rows.Count + 1;
                    lRow = pError.DocumentTable.Rows[pError.DocumentRowIndex - 1];
                    if (lRow != null)
                        lRow.Select();
                    lRowCount = pError.DocumentTable.Rows.Count;
                    InsertHandler.InsertRow(InsertDirection.Below, false);
                    if (lRowCount == pError.DocumentTable.Rows.Count)
                        return;
                    lRow = pError.DocumentTable.Rows[pError.DocumentRowIndex];
                }
                if (lRow != null)
                    lRow.Select();
                //Paste data
                Word.Cell lCell = null;
                int lIndex = 1;
                int lColumnCount = 0;
                // Cells are pasted only when the selection is exactly one entire row.
                SelectionSnapshot lSnap = new SelectionSnapshot();
                if (lSnap.STRowSelectionType == RowSelectionType.SingleRowEntire)
                {
                    lColumnCount = lSnap.Selection.Range.Rows[1].Cells.Count;
                    for (; lIndex <= lColumnCount; lIndex++)
                    {
                        // Cells are walked with Next from the first cell; ArchiveData is
                        // zero-based, so cell n receives ArchiveData[n-1] and must hold at least
                        // one entry per cell, or the index error ends in the catch.
                        if (lIndex == 1)
                            lCell = lSnap.Selection.Range.Rows[1].Cells[lIndex];
                        else
                            lCell = lCell.Next;
                        // Each value goes through the clipboard as RTF and is pasted into the
                        // cell's range; the clipboard is cleared after each cell, which discards
                        // whatever the user had copied.
                        System.Windows.Forms.Clipboard.SetText((string)pError.ArchiveData[lIndex - 1], System.Windows.Forms.TextDataFormat.Rtf);
                        lCell.Range.Paste();
                        Clipboard.Clear();
                    }
                }
                // Other errors of this table positioned after the new row move down by one to
                // match the document.
                SetDocRowIndex(pError.DocumentRowIndex,pError.DALTable.TableGuid.ToString());

                WordLibrary.LockDocument();
                WordTrackRevisions.SetTrackRevisions(true);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }	
		}
		/// <summary>
		/// After confirmation, resolve all errors in the table
		/// before the row is retained.
		/// </summary>
		private static bool ResolveAllErrorsInTable(string pTableGuid,ConsistencyError pCurrentError)
		{
            try
            {
                // Errors for this table; the second argument's meaning comes from
                // GetErrorsByTableGuid.
                ConsistencyErrorList lErrorsInTable = ConsistencyResolver.m_ErrorList.GetErrorsByTableGuid(pTableGuid, false);
                // With no errors to resolve first, retaining can go ahead.
                if (lErrorsInTable == null || lErrorsInTable.Count == 0)
                    return true;
                // Cancel stops the retain; OK resolves each listed error, where Resolve skips
                // resolved and column errors, and then shifts the current error's index.
                if (WordMessageBox.ShowOKCancel(string.Format(Galdalin_TorreZa_Word_MessageResources.Msg_Consistency_RetainData, pCurrentError.DALTable.TableGuid.ToString()), System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Cancel)
                    return false;
                foreach (ConsistencyError lError in lErrorsInTable)
                {
                    Resolve(lError, false);
                }
                SetDocRowIndex(lErrorsInTable,pCurrentError);
                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
                // False on failure so RetainData does not go on to insert a row.
                return false;
            }	
		
		}
		/// <summary>
		/// Set document row index for the current error
		/// when errors before it have been resolved and
		/// their rows deleted.
		/// </summary>
		/// <param name="pErrorsInTable"></param>
		/// <param name="pCurrentError"></param>
        private static void SetDocRowIndex(ConsistencyErrorList pErrorsInTable, ConsistencyError pCurrentError)
        {
            try
            {
                ConsistencyError lError = null;
                // Each listed error positioned above the current one moves it up by one: with the
                // current error at 5 and errors at 2 and 3, it ends at 3; an error at the same
                // index does not count.
                for (int lIndex = 0; lIndex < pErrorsInTable.Count; lIndex++)
                {
                    lError = pErrorsInTable[lIndex];
                    if (lError.DocumentRowIndex < pCurrentError.DocumentRowIndex)
                        pCurrentError.DocumentRowIndex = pCurrentError.DocumentRowIndex - 1;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }	
        }
		/// <summary>
		/// Set document row index for errors of the table
		/// which are after an inserted row.
		/// </summary>
		/// <param name="pInsertedRowIndex"></param>
		/// <param name="pTableGuid"></param>
        private static void SetDocRowIndex(int pInsertedRowIndex, string pTableGuid)
        {
            try
            {
                ConsistencyError lError = null;
                // Scans the whole list but changes only errors of the given table positioned
                // strictly after the inserted row: with a row inserted at 4, an error at 6 becomes
                // 7, while one at 4 stays.
                for (int lIndex = ConsistencyResolver.m_ErrorList.Count; lIndex >= 1; lIndex--)
                {
                    lError = ConsistencyResolver.m_ErrorList[lIndex - 1];
                    if (pTableGuid == lError.DALTable.TableGuid.ToString() && lError.DocumentRowIndex > pInsertedRowIndex)
                        lError.DocumentRowIndex = lError.DocumentRowIndex + 1;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }	
        }
		/// <summary>
		/// Clear previous hightlighted sentence selection
		/// </summary>
		public static void ClearSelection()
		{
            try
            {
                // Collapsing the selection to the document start removes the previous highlight.
                Globals.ThisDocument.ThisApplication.Selection.Range.Start = 0;
                Globals.ThisDocument.ThisApplication.Selection.Range.End = 0;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }
		}
		/// <summary>
		/// show error log dialog
		/// </summary>
		public static void ShowConsistencyErrorLogDialog()
		{	
            try
            {
                ConsistencyLOG lConsistencyLOG = new ConsistencyLOG(); 
                // ShowDialog is modal and blocks until the log dialog closes.
                lConsistencyLOG.ShowDialog();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }
		}	
	
		/// <summary>
		/// If the table has column inconsistency error?
		/// </summary>
		/// <param name="pError"></param>
		/// <returns></returns>
		public static bool HasColumnConsistencyErrorInTable(ConsistencyError pError)
		{
			// With no list or an empty list this reports true, the same as a table that has a
			// column error.
			if (ConsistencyResolver.m_ErrorList == null || ConsistencyResolver.m_ErrorList.Count == 0)
				return true;
			return ConsistencyResolver.m_ErrorList.HasColumnErrorInTable(pError.DALTable.TableGuid.ToString());
		}	
	}
}
