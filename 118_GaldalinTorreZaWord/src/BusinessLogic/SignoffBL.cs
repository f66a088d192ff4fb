/*
 * Runs the sign-off workflow for workpaper tables in a Word document: signing a cell off, marking
 * it N/A, removing its entries, choosing the signing identity and restyling sign-off cells. Each
 * public action first checks the user's rights and, when multiple-editor protection is in use,
 * that no table is unprotected. It then finds the one enabled sign-off cell in the selection,
 * changes that cell's list of WorkpaperSignoff entries, and restyles and redraws the Word cell
 * through UpdateSignoffInWordCell. Static fields cache the signing initials and GUID between calls
 * and track which cells carry a sign-off or N/A, so RefreshRequiredSignOffs can restyle just those
 * cells after stand-alone options change.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.Office.Interop.Word;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper.Messages;
using Galdalin.TorreZa.Word.UserInterface;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// Static, so all cached identity and the tracked-cell list are shared by every caller for the
    /// life of the process, not reset per document.
    /// </summary>
    internal static class SignoffBL
    {
        /// <summary>
        /// Cached signing initials; empty means not yet resolved, so GetUserInitials looks them up
        /// again on its next call. ConfigureSignoff can overwrite them with a different user's
        /// initials.
        /// </summary>
        static string m_SignoffUserInitials = string.Empty;
        /// <summary>
        /// Cached signing user GUID; stays Guid.Empty outside engagement mode. IsUserAuthorized
        /// reads Guid.Empty as "use the database's current user".
        /// </summary>
        static Guid m_SignoffUserGuid = Guid.Empty;
        /// <summary>
        /// Cells known to hold a sign-off or N/A entry. Signoff and MarkNA add to it, RemoveSignoff
        /// removes from it, and RefreshSignoffs rebuilds it; the Contains checks before each Add
        /// keep every cell in it at most once.
        /// </summary>
        static System.Collections.ArrayList m_SignedCells = new System.Collections.ArrayList();

        /// <summary>
        /// Checks the database's logged-in user and not the identity cached by ConfigureSignoff.
        /// RemoveSignoff and ConfigureSignoff use this, while Signoff and MarkNA pass
        /// GetUserGuid().
        /// </summary>
        static bool IsCurrentUserAuthorized()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                return IsUserAuthorized(Guid.Empty);
            }
        }

        /// <summary>
        /// Decides sign-off rights for a staff GUID. Stand-alone documents always pass. When an
        /// engagement is running, the binder is looked up from the document's full path and the
        /// database is asked for the Misc/SignOff right. If neither mode applies, the result stays
        /// false.
        /// </summary>
        static bool IsUserAuthorized(Guid guidStaff)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    bool authorized = false;

                    // in standalone mode, give full rights to current user
                    if (Globals.ThisDocument.IsThisDocumentKTStandAlone)
                    {
                        return true;
                    }

                    // in engagement mode, check to see user has sign-off rights
                    if (KtMutexHelper.IsEngagementRunning())
                    {
                        // Get the Engagement and User Guids
                        Galdalin.Engagement.DataAccess.DBAccessMgr dbAccess = new Galdalin.Engagement.DataAccess.DBAccessMgr();
                        // Guid.Empty stands for the current database user, so
                        // IsCurrentUserAuthorized and an unconfigured GetUserGuid both resolve
                        // here.
                        if (guidStaff == Guid.Empty)
                        {
                            guidStaff = dbAccess.CurrentUserGuid;
                        }
                        Guid guidBinder = Guid.Empty;
                        string errorMessage = string.Empty;

                        // A failed binder lookup is turned into an exception carrying the data
                        // layer's message; the catch below logs it and rethrows, so the calling UI
                        // action aborts.
                        if (!dbAccess.GetBinderGuidFromDocPath(Globals.ThisDocument.FullName, ref guidBinder, out errorMessage))
                        {
                            throw new Exception(errorMessage);
                        }
                        authorized = dbAccess.IsUserAuthorized(guidStaff, guidBinder, Galdalin.Engagement.DataAccess.DBAccessMgr.UserRightCategory.Misc, Galdalin.Engagement.DataAccess.DBAccessMgr.UserRight.SignOff);
                    }

                    return authorized;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Resolves the signing initials lazily and caches them. Stand-alone mode reads them from
        /// the document's sign-off settings and prompts once if they are blank. A running
        /// engagement then overrides that with the database user's initials. If neither applies, it
        /// returns an empty string.
        /// </summary>
        static string GetUserInitials()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (String.IsNullOrEmpty(m_SignoffUserInitials))
                    {
                        if (Globals.ThisDocument.IsThisDocumentKTStandAlone)
                        {
                            // Only blank or whitespace initials trigger the dialog. If the user
                            // cancels, the stored value is still taken as is, so the cache may
                            // stay empty and the prompt appears again on the next call.
                            if (Globals.ThisDocument.StandAloneInfo.SignOffInfo.SignOffInitials.Trim() == string.Empty)
                            {
                                if (Globals.ThisDocument.StandAloneInfo.SignOffInfo.ShowUI() == DialogResult.OK)
                                {
                                    Globals.ThisDocument.StandAloneInfo.UpdateSignOffOptions();
                                }
                            }

                            m_SignoffUserInitials = Globals.ThisDocument.StandAloneInfo.SignOffInfo.SignOffInitials;
                        }

                        // Checked after the stand-alone branch, so when both conditions hold the
                        // engagement initials win.
                        if (KtMutexHelper.IsEngagementRunning())
                        {
                            // Get the Engagement and User Guids
                            Galdalin.Engagement.DataAccess.DBAccessMgr dbAccess = new Galdalin.Engagement.DataAccess.DBAccessMgr();
                            m_SignoffUserInitials = dbAccess.CurrentUserInitials;
                        }
                    }
                    return m_SignoffUserInitials;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the cached signing GUID, filling it from the engagement database on first use.
        /// Outside engagement mode it returns Guid.Empty.
        /// </summary>
        static Guid GetUserGuid()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (m_SignoffUserGuid == Guid.Empty)
                    {
                        if (KtMutexHelper.IsEngagementRunning())
                        {
                            // Get the Engagement and User Guids
                            Galdalin.Engagement.DataAccess.DBAccessMgr dbAccess = new Galdalin.Engagement.DataAccess.DBAccessMgr();
                            m_SignoffUserGuid = dbAccess.CurrentUserGuid;
                        }
                    }
                    return m_SignoffUserGuid;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the first enabled SignOff cell of the single selected row, or null after telling
        /// the user why. Zero or several selected rows show a "select one" error, worded for delete
        /// or sign-off by the flag. No tagged table, or a row without an enabled sign-off cell,
        /// shows "not available in this area". Callers must treat null as "already reported" and
        /// stop.
        /// </summary>
        static WorkpaperCell GetFirstEnabledSignoffWPCellInCurrentSelection(bool bCallFromRemoveSignOff)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    SelectionSnapshot ssCurrent = new SelectionSnapshot();
                    WorkpaperCell wpCell = null;

                    if (ssCurrent.HasTaggedTable)
                    {
                        // Any other count, including zero, goes to the else branch and its error.
                        // That branch returns early, so the "not available" message below is never
                        // shown as well.
                        if (ssCurrent.WpRows.Count == 1)
                        {
                            WorkpaperRow wpRow = ssCurrent.WpRow;

                            foreach (WorkpaperCell cell in wpRow.Cells)
                            {
                                if (cell.Type == CellType.SignOff && cell.IsEnabled)
                                {
                                    wpCell = cell;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (bCallFromRemoveSignOff)
                            {
                                WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_SelectOneForDelete);
                            }
                            else
                            {
                                WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_SelectOneForSignoff);
                            }
                            return null;
                        }
                    }

                    if (wpCell == null)
                    {
                        WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_NotAvailableInArea);
                        return null;
                    }

                    return wpCell;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// True only when the cell's value is a non-empty list whose first entry has a SignoffBy.
        /// Later entries are not inspected. Any exception, such as a first entry that is not a
        /// WorkpaperSignoff, is logged and reported as false instead of thrown.
        /// </summary>
        static bool IsSignedOff(WorkpaperCell wpCell)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    ArrayList signoffs = wpCell.Value as ArrayList;
                    if ((signoffs != null) && (signoffs.Count > 0))
                    {
                        WorkpaperSignoff initialSignoff = (WorkpaperSignoff)signoffs[0];
                        if (!String.IsNullOrEmpty(initialSignoff.SignoffBy))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Same shape as IsSignedOff but tests MarkedNABy on the first entry. Signoff refuses a
        /// cell for which this is true, and UpdateSignoffInWordCell uses it to pick the N/A style.
        /// </summary>
        static bool IsMarkedNA(WorkpaperCell wpCell)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    ArrayList signoffs = wpCell.Value as ArrayList;
                    if ((signoffs != null) && (signoffs.Count > 0))
                    {
                        WorkpaperSignoff initialSignoff = (WorkpaperSignoff)signoffs[0];
                        if (!String.IsNullOrEmpty(initialSignoff.MarkedNABy))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Scans every entry for one whose SignoffBy equals the current signing initials and
        /// returns the first match or null. Every list item is cast to WorkpaperSignoff by the
        /// foreach, so a foreign item throws. GetUserInitials is cached, so calling it per item
        /// costs one lookup at most.
        /// </summary>
        static WorkpaperSignoff GetSignOffForCurrentUser(WorkpaperCell wpCell)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    ArrayList cellValues = wpCell.Value as ArrayList;
                    WorkpaperSignoff signoff = null;

                    if ((cellValues != null) && (cellValues.Count > 0))
                    {
                        foreach (WorkpaperSignoff ws in cellValues)
                        {
                            if (ws.SignoffBy == GetUserInitials())
                            {
                                signoff = ws;
                                break;
                            }
                        }
                    }

                    return signoff;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Finds the current user's N/A entry. MarkNA stores the marker as "N/A," plus initials, so
        /// for initials "AB" an entry matches only when MarkedNABy is exactly "N/A,AB".
        /// </summary>
        static WorkpaperSignoff GetMarkNAForCurrentUser(WorkpaperCell wpCell)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    ArrayList cellValues = wpCell.Value as ArrayList;
                    WorkpaperSignoff signoff = null;

                    if ((cellValues != null) && (cellValues.Count > 0))
                    {
                        foreach (WorkpaperSignoff ws in cellValues)
                        {
                            if (ws.MarkedNABy == ("N/A," + GetUserInitials()))
                            {
                                signoff = ws;
                                break;
                            }
                        }
                    }

                    return signoff;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Restyles the Word cell behind a workpaper cell and redraws its contents from the stored
        /// value. Screen updating, revision tracking and document protection are switched off for
        /// the duration and restored when the UsingHelper is disposed. That lets the style and text
        /// change without being tracked and without the protection blocking the edit.
        /// </summary>
        static void UpdateSignoffInWordCell(WorkpaperCell wpCell)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                using (UsingHelper using1 = new UsingHelper(
                    new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed),
                    new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed),
                    new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No, DocumentProtectionMultipleEditors.IsUsed)
                    ))
                {
                    try
                    {
                        // The style is chosen from the cell's first entry only: N/A style when it
                        // is marked N/A, the normal sign-off style otherwise, including when the
                        // list is empty.
                        if (IsMarkedNA(wpCell))
                        {
                            WordLibrary.SetStyle(DataAccessToWord.GetWordCell(wpCell).Range, "GALDALIN SIGN-OFF NA");
                        }
                        else
                        {
                            WordLibrary.SetStyle(DataAccessToWord.GetWordCell(wpCell).Range, "GALDALIN SIGN-OFF");
                        }
                        CellValues.RefreshContentsOfWordCell(wpCell, 0);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Signs the selected cell off for the current identity. The checks run in order: rights,
        /// unprotected tables, a valid selected cell, no N/A on the cell. Only then is the value
        /// changed, the cell restyled, focus moved on and the cell tracked. Screen updating stays
        /// off for the whole action.
        /// </summary>
        public static void Signoff()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                using (KTCriticalAction kca = new KTCriticalAction())
                {
                    using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                    {
                        try
                        {
                            // Authorizes the identity chosen in ConfigureSignoff, which may differ
                            // from the logged-in user.
                            if (!IsUserAuthorized(GetUserGuid()))
                            {
                                // current user has no rights for signoff
                                WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_InsufficientRights);
                            }
                            else if (DocumentProtectionMultipleEditors.IsUsed && DocumentProtectionMultipleEditors.IsAnyTableUnprotected)
                            {
                                // One or more tables have been unlocked
                                WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_Signoff_UnprotectTable);
                            }
                            else
                            {
                                WorkpaperCell wpCell = SignoffBL.GetFirstEnabledSignoffWPCellInCurrentSelection(false);
                                if (wpCell != null)
                                {
                                    if (!IsMarkedNA(wpCell))
                                    {
                                        // avoid Word 2007 bug
                                        DataAccessToWord.GetWordCell(wpCell);

                                        WorkpaperSignoff wpSignoff = GetSignOffForCurrentUser(wpCell);
                                        // If a signoff already exists for this user, then just update the date,
                                        // else insert a new signoff for the user
                                        if (wpSignoff == null)
                                        {
                                            // From the matching MarkNA call, the third and fourth
                                            // arguments are the N/A marker and date, so empty and
                                            // MinValue here mean a plain sign-off with no N/A.
                                            wpCell.InsertSignoffValue(GetUserInitials(), DateTime.Now, string.Empty, DateTime.MinValue, string.Empty, DateTime.MinValue);
                                        }
                                        else
                                        {
                                            // Signing again as the same user only refreshes the
                                            // date on the existing entry, so one user never gets
                                            // two sign-off entries in a cell.
                                            wpSignoff.SignoffDT = DateTime.Now;
                                        }
                                        // The value change alone does not alter the document; the
                                        // restyle and redraw make the new entry visible.
                                        UpdateSignoffInWordCell(wpCell);

                                        CellValues.SetFocusToNextTabbableField(wpCell);

                                        // Add this cell to the cell array that tracks all cells with a signoff
                                        if (!m_SignedCells.Contains(wpCell))
                                        {
                                            m_SignedCells.Add(wpCell);
                                        }
                                    }
                                    else
                                    {
                                        WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_DeleteNABeforeSignoff);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks the selected cell N/A for the current identity, mirroring Signoff. It is refused
        /// when the cell's first entry is already signed off, and it runs without Signoff's
        /// critical-action and screen-updating wrappers.
        /// </summary>
        public static void MarkNA()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (!IsUserAuthorized(GetUserGuid()))
                    {
                        // current user has no rights for signoff
                        WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_InsufficientRights);
                    }
                    else if (DocumentProtectionMultipleEditors.IsUsed && DocumentProtectionMultipleEditors.IsAnyTableUnprotected)
                    {
                        // One or more tables have been unlocked
                        WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_Signoff_NA_UnprotectTable);
                    }
                    else
                    {
                        WorkpaperCell wpCell = SignoffBL.GetFirstEnabledSignoffWPCellInCurrentSelection(false);
                        if (wpCell != null)
                        {
                            if (!IsSignedOff(wpCell))
                            {
                                // Same Word cell lookup that Signoff does before touching the
                                // value; the result is unused, only the call matters.
                                DataAccessToWord.GetWordCell(wpCell);

                                WorkpaperSignoff wpSignoff = GetMarkNAForCurrentUser(wpCell);

                                // If a signoff already exists for this user, then just update the date,
                                // else insert a new signoff for the user
                                if (wpSignoff == null)
                                {
                                    // A new N/A entry leaves the sign-off name empty and its date
                                    // at MinValue, and records "N/A," plus initials with the
                                    // current time.
                                    wpCell.InsertSignoffValue(string.Empty, DateTime.MinValue, ("N/A," + GetUserInitials()), DateTime.Now, string.Empty, DateTime.MinValue);
                                }
                                else
                                {
                                    // Marking again as the same user only refreshes the N/A date
                                    // on the existing entry.
                                    wpSignoff.MarkedNADT = DateTime.Now;
                                }
                                UpdateSignoffInWordCell(wpCell);

                                CellValues.SetFocusToNextTabbableField(wpCell);

                                // Add this cell to the cell array that tracks all cells with a signoff
                                if (!m_SignedCells.Contains(wpCell))
                                {
                                    m_SignedCells.Add(wpCell);
                                }
                            }
                            else
                            {
                                WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_DeleteSignoffBeforeNA);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }


        /// <summary>
        /// Clears a selected sign-off cell after a yes/no confirmation. The confirmation wording
        /// depends on whether the cell holds one entry or several. The reset is not filtered by
        /// user, so entries made by others are cleared too.
        /// </summary>
        public static void RemoveSignoff()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (!IsCurrentUserAuthorized())
                    {
                        // current user has no rights for removing sign-off
                        WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_InsufficientRights);
                    }
                    else if (DocumentProtectionMultipleEditors.IsUsed && DocumentProtectionMultipleEditors.IsAnyTableUnprotected)
                    {
                        // One or more tables have been unlocked
                        WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_Signoff_Remove_UnprotectTable);
                    }
                    else
                    {
                        WorkpaperCell wpCell = SignoffBL.GetFirstEnabledSignoffWPCellInCurrentSelection(true);
                        if (wpCell != null)
                        {
                            ArrayList cellValues = wpCell.Value as ArrayList;
                            // A null or empty value list means nothing to remove; the user is told
                            // and nothing is changed or untracked.
                            if (cellValues == null || cellValues.Count == 0)
                            {
                                WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_NoSignoffToDelete);
                                return;
                            }
                            if (cellValues.Count == 1)
                            {
                                // Answering No leaves the cell and the tracked list untouched.
                                if (WordMessageBox.ShowYesNo(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_AskDeleteOneSignoff, MessageBoxIcon.Warning) == DialogResult.No)
                                    return;
                            }
                            else
                            {
                                if (WordMessageBox.ShowYesNo(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_AskDeleteAllSignoffs, MessageBoxIcon.Warning) == DialogResult.No)
                                    return;
                            }

                            // Clear the value
                            wpCell.ResetCellValue(3u);
                            // The cell has to be restyled after the reset so the Word text matches
                            // the now-empty value.
                            UpdateSignoffInWordCell(wpCell);

                            // Remove this cell from the cell array that tracks all cells with a signoff
                            if (m_SignedCells.Contains(wpCell))
                            {
                                m_SignedCells.Remove(wpCell);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Lets an authorized user change the signing identity. Outside stand-alone mode a dialog
        /// seeded with the current initials can replace both cached initials and GUID. These then
        /// drive later Signoff and MarkNA calls, including their authorization. In stand-alone mode
        /// the document's own sign-off settings dialog is used, and the tracked cells are restyled
        /// afterwards.
        /// </summary>
        public static void ConfigureSignoff()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (!IsCurrentUserAuthorized())
                    {
                        // current user has no rights for changing user/document options
                        WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SignOff_InsufficientRights);
                    }
                    else
                    {
                        // in library or engagement mode  
                        if (!Globals.ThisDocument.IsThisDocumentKTStandAlone)
                        {
                            // Get current settings and display them
                            string strUserInitials = GetUserInitials();
                            // Screen updating is turned on while the modal form is open and
                            // restored when it closes, which matters when a caller has switched it
                            // off.
                            using (new WordScreenUpdating(TempSetting.OnNow_RestoreWhenDisposed))
                            {
                                ConfigureSignOff frm = new ConfigureSignOff(strUserInitials);
                                frm.ShowInTaskbar = false;
                                frm.ShowDialog();

                                // Save user input if a valid one is entered.
                                if (frm.retVal == true)
                                {
                                    // Only a confirmed dialog replaces the cache; otherwise the
                                    // previous identity stays in effect.
                                    m_SignoffUserInitials = frm.userInitials;
                                    m_SignoffUserGuid = frm.userGuid;
                                }
                            }
                        }
                        else //  stand-alone mode
                        {
                            // The cache, the document's stored options and the tracked cells'
                            // styling are updated only on OK, in that order.
                            if (Globals.ThisDocument.StandAloneInfo.SignOffInfo.ShowUI() == DialogResult.OK)
                            {
                                m_SignoffUserInitials = Globals.ThisDocument.StandAloneInfo.SignOffInfo.SignOffInitials;
                                Globals.ThisDocument.StandAloneInfo.UpdateSignOffOptions();
                                RefreshRequiredSignOffs();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Restyles every sign-off cell in all workpaper tables and rebuilds the tracked-cell list,
        /// but only in Prepare mode and only when the current sign-off options differ from the
        /// value last saved in the document metadata. Saving the new value afterwards makes later
        /// calls skip the pass until the options change again.
        /// </summary>
        public static void RefreshSignoffs()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // The option value is read once so that the comparison and the value saved at
                    // the end are the same number.
                    int intSignoffOptionAlt = SignoffOptions.OptionsAsInteger;

                    // clear the collection
                    m_SignedCells.Clear();

                    // The list was cleared above, before this check. When the check fails, the
                    // list therefore stays empty until cells are signed or marked again.
                    if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Prepare && (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STProgStepSignOffOptions != intSignoffOptionAlt))
                    {
                        foreach (WorkpaperTable wpTable in Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection().Values)
                        {
                            foreach (WorkpaperRow wpRow in wpTable.Rows)
                            {
                                foreach (WorkpaperCell wpCell in wpRow.Cells)
                                {
                                    if (wpCell.Type == CellType.SignOff)
                                    {
                                        // Every sign-off cell is restyled, even unsigned ones;
                                        // only signed or N/A cells are tracked.
                                        UpdateSignoffInWordCell(wpCell);

                                        // If this signoff cell is signed off or marked NA, add it to the cell array that tracks all cells with a signoff or markedNA
                                        if (IsSignedOff(wpCell) || IsMarkedNA(wpCell))
                                        {
                                            if (!m_SignedCells.Contains(wpCell))
                                            {
                                                m_SignedCells.Add(wpCell);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Stored only after the loop completes, so an exception mid-loop leaves
                        // the old value and the next call tries the full pass again.
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STProgStepSignOffOptions = intSignoffOptionAlt;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Restyles just the tracked cells, used after stand-alone sign-off options change. Cells
        /// whose type is no longer SignOff are dropped from the list. Errors are logged and not
        /// rethrown, so ConfigureSignoff finishes even if a cell fails to update.
        /// </summary>
        static void RefreshRequiredSignOffs()
        {
            using (FunctionTimer ft = new FunctionTimer(3u))
            {
                try
                {
                    // Iterating over a ToArray copy lets the loop remove items from m_SignedCells
                    // without invalidating the enumeration.
                    foreach (WorkpaperCell wpSignedCell in m_SignedCells.ToArray())
                    {
                        if (wpSignedCell.Type == CellType.SignOff)
                        {
                            UpdateSignoffInWordCell(wpSignedCell);
                        }
                        else
                        {
                            m_SignedCells.Remove(wpSignedCell);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
