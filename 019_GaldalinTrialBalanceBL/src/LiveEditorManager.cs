/*
 * Decides whether the current user is the live editor of a workpaper by combining a database flag
 * with a lock file held open in the user's document folder. The constructor decides once, and
 * IsLiveEditor reports the result. Dispose clears the flag and deletes the file only if this
 * instance opened that file.
 */
using System;
using System.IO;
using Galdalin.Engagement.DataAccess;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    public class LiveEditorManager : IDisposable
    {
        private readonly DBAccessMgr _dbAccessMgr;
        private Guid _binderGuid;
        private Guid _workpaperGuid;
        /// <summary>
        /// Stays null when another holder already had the lock, which makes disposal skip all
        /// cleanup.
        /// </summary>
        private FileStream _lockFile;
        private bool _isLiveEditor;
        private bool _disposed;

        public LiveEditorManager(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            _dbAccessMgr = new DBAccessMgr();
            _binderGuid = binderGuid;
            _workpaperGuid = workpaperGuid;
            SetLiveEditor();
        }

        public bool IsLiveEditor
        {
            get { return _isLiveEditor; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        #endregion

        private void SetLiveEditor()
        {
            // A held TBEditMode lock blocks taking over unless the database already names this
            // user and the plain lock is free. Short-circuiting means the file is opened only when
            // both checks pass.
            if (IsFileLocked(true))
            {
                //Allow the opening of a workpaper to close this one due to TBEditMode
                if (_dbAccessMgr.IsLiveEditor(_binderGuid, _workpaperGuid) && !IsFileLocked(false) && LockFile(false))
                {
                    _isLiveEditor = true;
                }
            }
            else if (IsFileLocked(false))
            {
                // Another holder has the plain lock, so no file is taken and the result rests on
                // the database alone.
                _isLiveEditor = _dbAccessMgr.IsLiveEditor(_binderGuid, _workpaperGuid);
            }
            else
            {
                if (LockFile(false))
                {
                    _dbAccessMgr.SetLiveEditor(_binderGuid, _workpaperGuid);
                    _isLiveEditor = _dbAccessMgr.IsLiveEditor(_binderGuid, _workpaperGuid);
                }
            }
        }

        private void ClearLiveEditor()
        {
            if (_lockFile != null)
            {
                // The database claim stays while another holder keeps the TBEditMode lock, but the
                // plain lock file is still closed and deleted.
                if (!IsFileLocked(true))
                {
                    _dbAccessMgr.ReleaseLiveEditor(_binderGuid, _workpaperGuid);
                }
                _lockFile.Close();
                _lockFile.Dispose();
                File.Delete(GetLockFilePath(false));
            }
        }

        private string GetLockFilePath(bool tbEditMode)
        {
            // Names look like {BINDERGUID}_{WORKPAPERGUID}.lck, with _TBEditMode before the
            // extension for the edit-mode variant.
            return Path.Combine(_dbAccessMgr.CurrentUserDocPath, _binderGuid.ToString("B").ToUpper() + "_" +
                _workpaperGuid.ToString("B").ToUpper() + (tbEditMode ? "_TBEditMode" : "") + ".lck");
        }

        private bool IsFileLocked(bool tbEditMode)
        {
            if (File.Exists(GetLockFilePath(tbEditMode)))
            {
                try
                {
                    // Opening for write fails while another handle, including this instance's own
                    // _lockFile, is writing, and any exception is read as locked.
                    using (File.Open(GetLockFilePath(tbEditMode), FileMode.Open, FileAccess.Write, FileShare.Read))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return true;
                }
            }
            return false;
        }

        private bool LockFile(bool tbEditMode)
        {
            try
            {
                _lockFile = File.Open(GetLockFilePath(tbEditMode), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read);
            }
            catch(Exception)
            {
                return false;
            }
            return true;
        }

        protected virtual void Dispose(bool bIgnored)
        {
            if (!_disposed)
            {
                ClearLiveEditor();
                _disposed = true;
            }
        }
    }
}
