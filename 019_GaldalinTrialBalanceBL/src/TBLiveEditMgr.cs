#region Imports

using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Aspects;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using UpgradeHelpers.WinAPI.PInvoke.SafeNative;

#endregion

namespace Galdalin.TrialBalance.BL
{
    /// <summary>
    /// This component used to TB live edit while in a shared autolink file room.
    /// Note: this component can be used in VB6 code.
    /// </summary>
    [ExceptionTraceAspect]
    public class TBLiveEditMgr : ITBLiveEditMgr
    {
        #region Private fields

        private const int GenericWrite = 0x40000000;
        private const int FileShareRead = 1;
        private const int CreateAlways = 2;
        private const int OpenAlways = 4;
        private const int FileAttributeNormal = 128;

        private string _oldWorkpaperGuid;
        private int _lockFileHandle = -1;
        private int _tbEditLockFileHandle = -1;
        private bool _isLiveEditor;
        private string _parentWorkpaperGuid;

        private enum EnumFileAccessType
        {
            eWrite = 1,
            eRead = 2,
            eAppend = 3
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This method process unload Share TB.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        [ExceptionDisplayAspect]
        [ExceptionDiscardAspect]
        public void ProcessUnloadShareTB(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            if (!string.IsNullOrEmpty(binderGuid) && !string.IsNullOrEmpty(workpaperGuid))
            {
                // The parent workpaper is skipped here because its lock belongs to TB edit mode
                // and is released through ProcessUnloadShareTbEditMode.
                if (CurrentUserEntity.IsLogonLfrShared && (WorkpaperGuid) _parentWorkpaperGuid != workpaperGuid)
                {
                    // This is a shared room.
                    if (IsFileLocked(binderGuid, workpaperGuid) && IsLiveEditor(binderGuid, workpaperGuid))
                    {
                        // The live editor flag is released only when no TB edit mode lock remains
                        // for this workpaper, so the edit mode holder keeps the flag.
                        if (ClearLockState(binderGuid, workpaperGuid) && !IsFileLocked(binderGuid, workpaperGuid, true))
                        {
                            ReleaseLiveEditor(binderGuid, workpaperGuid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method process when user select a workpaper from the workpaper list combo box.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        /// <returns>Return true if success;otherwise, false.</returns>
        [ExceptionDisplayAspect]
        [ExceptionDiscardAspect]
        public bool ProcessComboBoxShareTB(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            var isSucceed = false;
            if (string.IsNullOrEmpty(binderGuid) || string.IsNullOrEmpty(workpaperGuid))
            {
                return false;
            }
            // Outside a shared room there is nothing to lock, so selection always succeeds.
            if (!CurrentUserEntity.IsLogonLfrShared)
            {
                return true;
            }

            // For the parent workpaper, the lock held for the previously selected workpaper is
            // released first. If this user is already the live editor, no new lock is taken.
            if ((WorkpaperGuid) _parentWorkpaperGuid == workpaperGuid)
            {
                if (!string.IsNullOrEmpty(_oldWorkpaperGuid))
                {
                    ProcessUnloadShareTB(binderGuid, _oldWorkpaperGuid);
                }
                if (_isLiveEditor)
                {
                    _oldWorkpaperGuid = workpaperGuid;
                    return true;
                }
            }
            else
            {
                // Releases the previous workpaper unless it is the parent, or unless the parent is
                // empty and the same workpaper is selected again.
                if (_parentWorkpaperGuid != _oldWorkpaperGuid || ((WorkpaperGuid) _oldWorkpaperGuid != workpaperGuid && !string.IsNullOrEmpty(_oldWorkpaperGuid) && _parentWorkpaperGuid == string.Empty))
                {
                    ProcessUnloadShareTB(binderGuid, _oldWorkpaperGuid);
                }
            }

            // Check live editor.
            if (!CheckLiveEditor(binderGuid, workpaperGuid))
            {
                if (SetLockfile(binderGuid, workpaperGuid))
                {
                    // Set user as live editor.
                    isSucceed = SetLiveEditor(binderGuid, workpaperGuid);                        
                }
            }
            else if (IsLiveEditor(binderGuid, workpaperGuid))
            {
                isSucceed = true;
            }
            // Recorded even on failure, so the next selection tries to release this workpaper.
            _oldWorkpaperGuid = workpaperGuid;
            return isSucceed;
        }

        /// <summary>
        /// Initialize TB live edit manager.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        public void Initialize(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            Initialize(binderGuid.ToString(), workpaperGuid.ToString());
        }

        /// <summary>
        /// Check whether the file room is for an Autolink shared file room.
        /// </summary>
        /// <returns>Returns True, if the Autolink file room is shared; False, otherwise.</returns>
        bool ITBLiveEditMgr.IsFileRoomShared()
        {
            return IsFileRoomShared();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Set lock file.
        /// </summary>
        /// <param name="binderGuid">Binder guid</param>
        /// <param name="workpaperGuid">Workpaper guid</param>
        /// <param name="isTbEditMode">True: Is in TB edit mode;False: Otherwise</param>
        /// <returns>True if successful.</returns>
        [ExceptionDisplayAspect]
        [ExceptionDiscardAspect]
        private bool SetLockfile(string binderGuid, string workpaperGuid, bool isTbEditMode = false)
        {
            // Locking only after a free probe keeps two opens from this process from stacking
            // handles; the check and the open are still two separate steps.
            return IsFileLocked(binderGuid, workpaperGuid, isTbEditMode) ? false : LockFile(binderGuid, workpaperGuid, isTbEditMode);
        }

        /// <summary>
        /// Clear the lock state.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        /// <param name="isTbEditMode">True: Is in TB edit mode;False: Otherwise</param>
        /// <returns>True if success.</returns>
        [ExceptionDiscardAspect]
        private bool ClearLockState(string binderGuid, string workpaperGuid, bool isTbEditMode = false)
        {
            var lockFileName = ConstructLockFileName(binderGuid, workpaperGuid, isTbEditMode);
            // The held handle must be closed first, or the write open below fails against our own
            // share-read handle and the lock can never be cleared.
            if (isTbEditMode)
            {
                CloseLockFileHandle(ref _tbEditLockFileHandle);
            }
            else
            {
                CloseLockFileHandle(ref _lockFileHandle);
            }
            // CreateAlways truncates or creates the file; success means no other user holds it, so
            // it can be deleted.
            var fHandle = OpenLockFile(EnumFileAccessType.eWrite, binderGuid, workpaperGuid, isTbEditMode);
            if (fHandle != -1)
            {
                kernel32.CloseHandle(fHandle);
                // The file is deleted only after our handle is closed; deleting a file with an
                // open handle would not remove it right away.
                File.Delete(lockFileName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Constructs the lock file name.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        /// <param name="isTbEditMode">True: Is in TB edit mode;False: Otherwise</param>
        /// <returns>File name.</returns>
        private string ConstructLockFileName(string binderGuid, string workpaperGuid, bool isTbEditMode)
        {
            // Example: binder "B1", workpaper "W1" gives "B1_W1.lck", or "B1_W1_TBEditMode.lck" in
            // TB edit mode. The two names are separate locks for the same workpaper.
            return Path.Combine(CurrentUserEntity.DocPath,
                                string.Format("{0}_{1}{2}.lck", binderGuid, workpaperGuid, isTbEditMode ? "_TBEditMode" : string.Empty));
        }

        /// <summary>
        /// Determine whether the file is locked/opened by others.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        /// <param name="isTbEditMode">True: Is in TB edit mode;False: Otherwise</param>
        /// <returns>True if the file is locked.</returns>
        [ExceptionDiscardAspect]
        private bool IsFileLocked(string binderGuid, string workpaperGuid, bool isTbEditMode = false)
        {
            var lockFileName = ConstructLockFileName(binderGuid, workpaperGuid, isTbEditMode);
            // Probing with OpenAlways and write access fails (-1) while another handle holds the
            // file with share-read only, which is how "locked" is detected.
            var fHandle = OpenLockFile(EnumFileAccessType.eAppend, binderGuid, workpaperGuid, isTbEditMode);
            if (fHandle != -1)
            {
                kernel32.CloseHandle(fHandle);
                File.Delete(lockFileName);
                return false;
            }
            // Any failure to open counts as locked, including an empty DocPath, since OpenLockFile
            // returns -1 then.
            return true;
        }

        /// <summary>
        /// Lock a file.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        /// <param name="isTbEditMode">True: Is in TB edit mode;False: Otherwise</param>
        /// <returns>True if successful.</returns>
        private bool LockFile(string binderGuid, string workpaperGuid, bool isTbEditMode = false)
        {
            var fHandle = OpenLockFile(EnumFileAccessType.eAppend, binderGuid, workpaperGuid, isTbEditMode);
            if (fHandle != -1)
            {
                // The handle is kept open on purpose: while it lives, other users' write probes
                // fail and they see the file as locked. The normal and TB edit mode locks are
                // tracked in separate handles.
                if (isTbEditMode)
                {
                    _tbEditLockFileHandle = fHandle;
                }
                else
                {
                    _lockFileHandle = fHandle;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Open lock file.
        /// </summary>
        /// <param name="eAccessType">Access flag</param>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        /// <param name="isTbEditMode">True: Is in TB edit mode;False: Otherwise</param>
        /// <returns>Returns the lock file handle.Returns -1 if failure.</returns>
        [FunctionTraceAspect]
        [ExceptionDiscardAspect]
        private int OpenLockFile(EnumFileAccessType eAccessType, string binderGuid, string workpaperGuid, bool isTbEditMode = false)
        {
            int ret = -1;
            // Without a document folder there is no lock location, so every open reports failure.
            if (string.IsNullOrEmpty(CurrentUserEntity.DocPath))
            {
                return ret;
            }
            var lockFileName = ConstructLockFileName(binderGuid, workpaperGuid, isTbEditMode);
            switch (eAccessType)
            {
                case EnumFileAccessType.eWrite:
                    ret =
                        (int)
                        kernel32.CreateFile(ref lockFileName,
                                            GenericWrite, FileShareRead,
                                            0, CreateAlways, FileAttributeNormal, 0);
                    break;
                case EnumFileAccessType.eAppend:
                    ret =
                        (int)
                        kernel32.CreateFile(ref lockFileName,
                                            GenericWrite, FileShareRead,
                                            0, OpenAlways, FileAttributeNormal, 0);
                    break;
                default:
                    ret =
                        (int)
                        kernel32.CreateFile(ref lockFileName,
                                            Win32API.GENERIC_READ, FileShareRead,
                                            0, OpenAlways,
                                            FileAttributeNormal, 0);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Close the given lock file handle and mark it as closed.
        /// </summary>
        private void CloseLockFileHandle(ref int handle)
        {
            if (handle != -1)
            {
                kernel32.CloseHandle(handle);
                handle = -1;
            }
        }

        /// <summary>
        /// Check whether is the user is live editor.
        /// </summary>
        /// <param name="binderGuid">Parent binder Guid</param>
        /// <param name="workpaperGuid">Parent workpaper Guid</param>
        /// <returns>True: if is live editor.</returns>
        [ExceptionDisplayAspect]
        [ExceptionDiscardAspect]
        private bool IsUserLiveEditor(string binderGuid, string workpaperGuid)
        {
            // Both the file lock and the shared flag must agree; either alone is not enough.
            return IsFileLocked(binderGuid, workpaperGuid) && IsLiveEditor(binderGuid, workpaperGuid) ? true : false;
        }

        /// <summary>
        /// Initialize TB live edit mgr.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        [ExceptionDisplayAspect]
        [ExceptionDiscardAspect]
        public void Initialize(string binderGuid, string workpaperGuid)
        {
            if (string.IsNullOrEmpty(binderGuid) || string.IsNullOrEmpty(workpaperGuid))
            {
                return;
            }
            if (CurrentUserEntity.IsLogonLfrShared)
            {
                // Only a confirmed live editor records the parent workpaper, which later stops
                // ProcessUnloadShareTB from releasing it.
                _isLiveEditor = IsUserLiveEditor(binderGuid, workpaperGuid);
                if (_isLiveEditor)
                {
                    _parentWorkpaperGuid = workpaperGuid;
                }
            }
        }

        /// <summary>
        /// Check whether the file room is for an Autolink shared file room.
        /// </summary>
        /// <returns>Returns True, if the Autolink file room is shared; False, otherwise.</returns>
        public static bool IsFileRoomShared()
        {
            return CurrentUserEntity.IsLogonLfrShared;
        }

        /// <summary>
        /// Determine whether this workpaper is live edit editor.
        /// </summary>
        /// <param name="binderGuid">Binder GUI</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        /// <returns>True if Live Editor 'TBEDITMODE' exists else false.</returns>
        private bool IsLiveEditor(string binderGuid, string workpaperGuid)
        {
            return AutoAppProxy.IsLiveEditor(binderGuid, workpaperGuid);
        }

        /// <summary>
        /// Set the workpaper to live edit mode.
        /// </summary>
        /// <param name="binderGuid">binderGuid GUID</param>
        /// <param name="workpaperGuid">workpaperGuid GUID</param>        
        /// <returns>True if the set workpaper into live edit mode successfully; Otherwise, false.</returns>
        private bool SetLiveEditor(string binderGuid, string workpaperGuid)
        {
            return AutoAppProxy.SetLiveEditor(binderGuid, workpaperGuid);
        }

        /// <summary>
        /// Clear the workpaper to live edit mode.
        /// </summary>
        /// <param name="binderGuid">binderGuid GUID</param>
        /// <param name="workpaperGuid">workpaperGuid GUID</param>
        private void ReleaseLiveEditor(string binderGuid, string workpaperGuid)
        {
            AutoAppProxy.ReleaseLiveEditor(binderGuid, workpaperGuid);
        }
        /// <summary>
        /// Check live editor.
        /// </summary>
        /// <param name="binderGuid">Binder guid</param>
        /// <param name="workpaperGuid">Workpaper guid</param>
        /// <returns>True if a live editor holds the workpaper.</returns>
        [ExceptionDisplayAspect]
        [ExceptionDiscardAspect]
        private bool CheckLiveEditor(string binderGuid, string workpaperGuid)
        {
            // A held TB edit mode lock always counts as taken. If the live editor flag is set and
            // the normal lock is free, the normal lock is also taken again here.
            if (IsFileLocked(binderGuid, workpaperGuid, true)) 
            {
                if (IsLiveEditor(binderGuid, workpaperGuid) && !IsFileLocked(binderGuid, workpaperGuid))
                {
                    SetLockfile(binderGuid, workpaperGuid);                        
                }
                return true;
            }
            // A normal lock with no live editor flag does not count as held, so the caller may try
            // to lock it.
            if (IsFileLocked(binderGuid, workpaperGuid) && IsLiveEditor(binderGuid, workpaperGuid))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is tb edit option is turn on.
        /// </summary>
        /// <returns>True: Tb edit is turn on;False: Otherwise.</returns>
        [ExceptionDisplayAspect]
        [ExceptionDiscardAspect]
        private bool IsTbEditModeOn()
        {
            if (string.IsNullOrEmpty(CurrentUserEntity.DocPath))
            {
                return false;
            }
            // Any held TB edit mode lock in the shared DocPath blocks entry, for every binder and
            // workpaper.
            foreach (var file in Directory.GetFiles(CurrentUserEntity.DocPath))
            {
                var fileName = Path.GetFileName(file);
                if (fileName.ToUpper().Contains("_TBEditMode".ToUpper()))
                {
                    // Relies on the lock file name layout binder_workpaper_TBEditMode.lck, so a
                    // GUID containing '_' would shift these parts.
                    var arr = fileName.Split('_');
                    var binderGuid = arr[0];
                    var workpaperGuid = arr[1];
                    // A leftover TB edit mode file that no one holds is deleted by this probe
                    // rather than blocking the load.
                    if (IsLiveEditor(binderGuid, workpaperGuid) && IsFileLocked(binderGuid, workpaperGuid, true))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region TBEDITMODE

        /// <summary>
        /// This method process unload Share TB.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        [ExceptionDisplayAspect]
        [ExceptionDiscardAspect]
        public void ProcessUnloadShareTbEditMode(string binderGuid, string workpaperGuid)
        {
            if (!string.IsNullOrEmpty(binderGuid) && !string.IsNullOrEmpty(workpaperGuid))
            {
                if (CurrentUserEntity.IsLogonLfrShared)
                {
                    // This is a shared room.
                    if (IsFileLocked(binderGuid, workpaperGuid,true) && IsLiveEditor(binderGuid, workpaperGuid))
                    {
                        // Releases the live editor flag only once the normal lock is also free, so
                        // a user still editing the workpaper keeps the flag.
                        if (ClearLockState(binderGuid, workpaperGuid,true) && !IsFileLocked(binderGuid, workpaperGuid))
                        {
                            ReleaseLiveEditor(binderGuid, workpaperGuid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Process load share TB.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        /// <returns>True: Successfull;False: Otherwise.</returns>
        [ExceptionDisplayAspect]
        [ExceptionDiscardAspect]
        public bool ProcessLoadShareTB(string binderGuid, string workpaperGuid)
        {
            // Cleared before any check, so a failed or non-shared load leaves no parent workpaper
            // from an earlier session.
            _parentWorkpaperGuid = string.Empty;
            if (string.IsNullOrEmpty(binderGuid) || string.IsNullOrEmpty(workpaperGuid))
            {
                return false;
            }
            if (!CurrentUserEntity.IsLogonLfrShared)
            {
                return true;
            }
            if (IsTbEditModeOn())
            {
                AppMessageBox.Show(Localizer.GetMessage(MessageId.k_AnotherUserIsCurrentlyActiveInTBEditMode_6054), Localizer.GetMessage(MessageId.k_TrialBalance_4030), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            var isSucceed = false;

            // The normal lock being held is accepted only if the live editor flag is set; then the
            // TB edit mode lock is added on top.
            if (IsFileLocked(binderGuid, workpaperGuid))
            {
                if (IsLiveEditor(binderGuid, workpaperGuid) && SetLockfile(binderGuid, workpaperGuid, true))
                {
                    isSucceed = true;
                }
            }
            else
            {
                // Free workpaper: take the TB edit mode lock first, then claim the live editor
                // flag. If the flag fails, the lock handle stays open.
                if (SetLockfile(binderGuid, workpaperGuid, true))
                {
                    // Set user as live editor.
                    isSucceed = SetLiveEditor(binderGuid, workpaperGuid);
                }
            }
            if (!isSucceed)
            {
                AppMessageBox.Show(Localizer.GetMessage(MessageId.k_CannotEnterTBEditModeAnotherUserIsPreventingTB_6051), Localizer.GetMessage(MessageId.k_TrialBalance_4030), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return isSucceed;
        }

        /// <summary>
        /// Process load share TB for tb edit mode.
        /// </summary>
        /// <param name="binderGuid">Binder GUID</param>
        /// <param name="workpaperGuid">Workpaper GUID</param>
        /// <returns>True: Successfull;Fasle: Otherwise.</returns>
        [ExceptionDisplayAspect]
        [ExceptionDiscardAspect]
        public bool ProcessLoadShareTbEditMode(string binderGuid, string workpaperGuid)
        {
            if (string.IsNullOrEmpty(binderGuid) || string.IsNullOrEmpty(workpaperGuid))
            {
                return false;
            }
            if (!CurrentUserEntity.IsLogonLfrShared)
            {
                return true;
            }
            if (IsTbEditModeOn())
            {
                AppMessageBox.Show(Localizer.GetMessage(MessageId.k_AnotherUserIsCurrentlyActiveInTBEditMode_6054), Localizer.GetMessage(MessageId.k_TrialBalance_4030), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            var isSucceed = false;

            // Same steps as ProcessLoadShareTB, but the parent workpaper is left unchanged.
            if (IsFileLocked(binderGuid, workpaperGuid))
            {
                if (IsLiveEditor(binderGuid, workpaperGuid) && SetLockfile(binderGuid, workpaperGuid, true))
                {
                    isSucceed = true;
                }
            }
            else
            {
                if (SetLockfile(binderGuid, workpaperGuid, true))
                {
                    // Set user as live editor.
                    isSucceed = SetLiveEditor(binderGuid, workpaperGuid);
                }
            }
            if (!isSucceed)
            {
                AppMessageBox.Show(Localizer.GetMessage(MessageId.k_CannotEnterTBEditModeAnotherUserIsPreventingTB_6051), Localizer.GetMessage(MessageId.k_TrialBalance_4030), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return isSucceed;
        }

        #endregion
    }
}
