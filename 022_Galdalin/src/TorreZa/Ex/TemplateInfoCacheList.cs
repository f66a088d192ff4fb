/*
 * Holds an in-memory index of the files under a template folder, keyed by each full path trimmed
 * and upper-cased, and keeps it current with a FileSystemWatcher. A build claims
 * m_bIsCacheInProgress under a lock and sets up the watcher with events off. It then scans the
 * folder tree on the caller's thread or on a new one; the watcher is switched on only after the
 * scan ends, and both flags are cleared in a finally block. Clearing m_bIsCacheInProgress cancels
 * a scan at its next file or folder boundary. UnloadCache uses this, plus a bounded wait, before
 * it stops the watcher and empties the list. The watcher handlers add, rekey or remove entries.
 * Subclasses shape the entries through CreateTemplateInfo, FillOtherTemplateInformation and
 * GetFileWatcherFileFilter.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Ex
{
    [ComVisible(false)]
    public abstract class TemplateInfoCacheList : System.Collections.Generic.Dictionary<String, TemplateInfo>
    {
        #region Members/Fields/properties

        /// <summary>
        /// Root folder of the last build, read by the scan and by SetupFilewatcher.
        /// </summary>
        protected String					m_sTemplateFolder		= String.Empty;
        /// <summary>
        /// Set while a scan is starting or running; clearing it from another thread makes the scan
        /// stop at its next check.
        /// </summary>
        protected Boolean					m_bIsCacheInProgress	= false;
        protected System.IO.FileSystemWatcher	m_objFileSystemWatcher	= null;
        /// <summary>
        /// True while the four handlers are attached, so repeated setup calls never attach them
        /// twice.
        /// </summary>
        protected Boolean					m_bRegistered			= false;
        /// <summary>
        /// True only while the protected BuildCacheSynchronously is running, and polled by the wait
        /// thread; volatile so the polling thread sees each change.
        /// </summary>
        private volatile Boolean			m_bIsScanRunning		= false;
        /// <summary>
        /// Guards the check-and-set of m_bIsCacheInProgress so that two concurrent build calls
        /// cannot both start a scan.
        /// </summary>
        private readonly Object				m_objStartLock			= new Object();
        #endregion

        #region Consrtuctors & Destructors
        protected TemplateInfoCacheList(){}	

        #endregion
        #region Methods
        /// <summary>
        /// Returns at once if a scan is already starting or running. Otherwise the folder and
        /// watcher are set up here and the scan runs on a new thread, so this call does not wait
        /// for it.
        /// </summary>
        public void BuildCacheAsynchronously(String sTemplateFolder)
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    lock (m_objStartLock)
                    {
                        if (m_bIsCacheInProgress)
                        {
                            return;
                        }
                        m_bIsCacheInProgress = true;
                    }

                    // The folder is stored only after the claim succeeds, so a rejected call
                    // leaves a running scan's folder untouched.
                    m_sTemplateFolder = sTemplateFolder;
                    SetupFilewatcher();
                    Thread newThread = new Thread(new ThreadStart(this.BuildCacheSynchronously));
                    newThread.Start();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Makes the same claim as the asynchronous form, but runs the scan on the calling thread
        /// and returns when the scan ends or is cancelled.
        /// </summary>
        public void BuildCacheSynchronously(String sTemplateFolder)
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    lock (m_objStartLock)
                    {
                        if (m_bIsCacheInProgress)
                        {
                            return;
                        }
                        m_bIsCacheInProgress = true;
                    }

                    m_sTemplateFolder = sTemplateFolder;
                    SetupFilewatcher();
                    BuildCacheSynchronously();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// The order matters: the flag is cleared first so the scan stops early, and the wait then
        /// lets the scan exit before the watcher is stopped and the dictionary is emptied.
        /// </summary>
        public void UnloadCache()
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    StopBuildingCache();
                    WaitforCacheBuilding();
                    StopfileWatcher();
                    Clear();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Only clears the flag; the scan notices it after its current file or subfolder.
        /// </summary>
        public void StopBuildingCache()
        {
            m_bIsCacheInProgress = false;
        }

        public Boolean IsCacheInProgress()
        {
            return m_bIsCacheInProgress;
        }

        /// <summary>
        /// Hook for subclasses; returning null makes UpdateFileToList skip the file.
        /// </summary>
        public virtual TemplateInfo CreateTemplateInfo(String sFullPath)
        {
            return new TemplateInfo();
        }

        /// <summary>
        /// Filter handed to the watcher when it is first created; SetupFilewatcher does not apply
        /// it again to an existing watcher.
        /// </summary>
        public virtual String GetFileWatcherFileFilter()
        {
            return "*.*";
        }

        /// <summary>
        /// Runs after the path and dates are set, so overrides can read them.
        /// </summary>
        public virtual void FillOtherTemplateInformation(TemplateInfo objTemplateInfo)
        {
        }

        /// <summary>
        /// Stores the UTC creation and write times. If reading them fails, the exception is traced
        /// and the entry keeps default dates but is still added by the caller.
        /// </summary>
        protected void FillTemplateInformation(TemplateInfo objTemplateInfo, String sFullPath)
        {
            try
            {
                objTemplateInfo.FullPath = sFullPath;
                objTemplateInfo.CreatedDate = File.GetCreationTimeUtc(sFullPath);
                objTemplateInfo.LastModifiedDate = File.GetLastWriteTimeUtc(sFullPath);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Waits for any earlier scan, sets both flags, scans the whole tree and then enables
        /// watcher events. The finally block clears both flags even on error, which releases a
        /// waiting UnloadCache and lets the next build start.
        /// </summary>
        protected void BuildCacheSynchronously()
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    WaitforCacheBuilding();
                    m_bIsScanRunning = true;
                    m_bIsCacheInProgress = true;
                    BuildTemplateCacheFromFolder(m_sTemplateFolder, false);
                    StartfileWatcher();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
                finally
                {
                    m_bIsCacheInProgress = false;
                    m_bIsScanRunning = false;
                }
            }
        }

        /// <summary>
        /// Scans the files before the subfolders, recursing depth-first. With
        /// bIgnoreStopCacheBuildingCheck false, it checks the progress flag on entry and after each
        /// file and subfolder, and returns quietly once the flag is cleared. An unreadable folder
        /// is traced and ends only that folder's scan, so its siblings are still visited.
        /// </summary>
        protected void BuildTemplateCacheFromFolder(String sFolder, Boolean bIgnoreStopCacheBuildingCheck)
        {
            try
            {
                if (!bIgnoreStopCacheBuildingCheck && !m_bIsCacheInProgress)
                {
                    return;
                }

                String[] arrFiles;
                arrFiles = Directory.GetFiles(sFolder);

                foreach (String sFile in arrFiles)
                {
                    UpdateFileToList(sFile);

                    if (!bIgnoreStopCacheBuildingCheck && !m_bIsCacheInProgress)
                    {
                        return;
                    }
                }

                String[] arrSubFolders;
                arrSubFolders = Directory.GetDirectories(sFolder);

                foreach (String sFolderx in arrSubFolders)
                {
                    BuildTemplateCacheFromFolder(sFolderx, bIgnoreStopCacheBuildingCheck);

                    if (!bIgnoreStopCacheBuildingCheck && !m_bIsCacheInProgress)
                    {
                        return;
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Keys each file by its trimmed, upper-cased path; for example, 'c:\Tpl\a.dot ' becomes
        /// 'C:\TPL\A.DOT'. A new file gets a full entry, while a known one has only its
        /// LastModifiedDate refreshed, and only when the file's UTC write time differs.
        /// </summary>
        protected void UpdateFileToList(String sFile)
        {
            using (FunctionTimer tracing = new FunctionTimer((uint)5))
            {
                try
                {
                    TemplateInfo objTemplateInfo = null;

                    if (!ContainsKey(sFile.Trim().ToUpper()))
                    {
                        objTemplateInfo = CreateTemplateInfo(sFile);
                        if (objTemplateInfo != null)
                        {
                            FillTemplateInformation(objTemplateInfo, sFile);
                            FillOtherTemplateInformation(objTemplateInfo);
                            // The key comes from FullPath, which FillTemplateInformation set to
                            // sFile, so it matches the ContainsKey test above.
                            this.Add(objTemplateInfo.FullPath.Trim().ToUpper(), objTemplateInfo);
                        }
                    }
                    else
                    {
                        objTemplateInfo = this[sFile.Trim().ToUpper()];
                        DateTime dLastLwrite = File.GetLastWriteTimeUtc(sFile);

                        if (DateTime.Compare(dLastLwrite, objTemplateInfo.LastModifiedDate) != 0)
                        {
                            objTemplateInfo.LastModifiedDate = dLastLwrite;
                        }
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Blocks the caller until the running scan thread has exited, for at most the worker's
        /// timeout.
        /// </summary>
        protected void WaitforCacheBuilding()
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    // The wait runs on a separate thread that is joined at once, so the caller
                    // blocks until the scan flag clears or the poll gives up.
                    if (m_bIsScanRunning)
                    {
                        Thread newThread = new Thread(new ThreadStart(this.ThreadWaitforCacheBuilding));
                        newThread.Start();
                        newThread.Join();
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Polls the scan flag every 100 ms and gives up after 900 seconds (fifteen minutes),
        /// returning even if the scan is still running.
        /// </summary>
        protected void ThreadWaitforCacheBuilding()
        {
            try
            {
                DateTime dTimeOut = DateTime.Now;

                while (m_bIsScanRunning)
                {
                    if (DateTime.Now.Subtract(dTimeOut).TotalSeconds > 900)
                    {
                        break;
                    }

                    Thread.Sleep(100);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Creates the watcher once, with events off and the filter from GetFileWatcherFileFilter,
        /// covering subfolders and name, write and creation-time changes. A later call reuses it,
        /// disables events and repoints it when the folder differs, ignoring case and surrounding
        /// spaces. Events stay off until StartfileWatcher runs after a scan.
        /// </summary>
        protected void SetupFilewatcher()
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    if (m_objFileSystemWatcher == null)
                    {
                        m_objFileSystemWatcher = new FileSystemWatcher(m_sTemplateFolder, GetFileWatcherFileFilter());
                        m_objFileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.CreationTime;
                        m_objFileSystemWatcher.IncludeSubdirectories = true;
                        m_objFileSystemWatcher.EnableRaisingEvents = false;
                    }
                    else
                    {
                        m_objFileSystemWatcher.EnableRaisingEvents = false;
                        if (m_objFileSystemWatcher.Path.Trim().ToUpper() != m_sTemplateFolder.Trim().ToUpper())
                        {
                            m_objFileSystemWatcher.Path = m_sTemplateFolder;
                        }

                    }

                    RegisterUnRegisterFileWatcherEvent(true);
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }
        protected void StartfileWatcher()
        {
            try
            {
                if (m_objFileSystemWatcher != null)
                {
                    m_objFileSystemWatcher.EnableRaisingEvents = true;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Disables events before detaching the handlers; the watcher object is kept so a later
        /// build can reuse it.
        /// </summary>
        protected void StopfileWatcher()
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    if (m_objFileSystemWatcher != null)
                    {
                        m_objFileSystemWatcher.EnableRaisingEvents = false;
                    }
                    RegisterUnRegisterFileWatcherEvent(false);
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Attaches or detaches all four handlers together and tracks the state in m_bRegistered,
        /// so unbalanced calls never attach twice or detach handlers that were never attached.
        /// </summary>
        private void RegisterUnRegisterFileWatcherEvent(Boolean bRegister)
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    if (bRegister)
                    {
                        if (!m_bRegistered && m_objFileSystemWatcher != null)
                        {
                            m_objFileSystemWatcher.Renamed += new RenamedEventHandler(m_objFileSystemWatcher_Renamed);
                            m_objFileSystemWatcher.Created += new FileSystemEventHandler(m_objFileSystemWatcher_Created);
                            m_objFileSystemWatcher.Deleted += new FileSystemEventHandler(m_objFileSystemWatcher_Deleted);
                            m_objFileSystemWatcher.Changed += new FileSystemEventHandler(m_objFileSystemWatcher_Changed);
                            m_bRegistered = true;
                        }
                    }
                    else if (m_bRegistered && m_objFileSystemWatcher != null)
                    {
                        m_objFileSystemWatcher.Renamed -= new RenamedEventHandler(m_objFileSystemWatcher_Renamed);
                        m_objFileSystemWatcher.Created -= new FileSystemEventHandler(m_objFileSystemWatcher_Created);
                        m_objFileSystemWatcher.Deleted -= new FileSystemEventHandler(m_objFileSystemWatcher_Deleted);
                        m_objFileSystemWatcher.Changed -= new FileSystemEventHandler(m_objFileSystemWatcher_Changed);
                        m_bRegistered = false;
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }
        #endregion

        #region Events
        void m_objFileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
        }

        /// <summary>
        /// A path that is not a listed file is treated as a folder, and every entry under it is
        /// removed.
        /// </summary>
        void m_objFileSystemWatcher_Deleted(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (!this.ContainsKey(e.FullPath.Trim().ToUpper()))
                {
                    String sCompareString = e.FullPath.Trim().ToUpper();
                    String sDirectoryName = String.Empty;

                    Dictionary<String, TemplateInfo>.ValueCollection.Enumerator objIterator = this.Values.GetEnumerator();
                    // Matching keys are collected first and removed after the loop, because the
                    // dictionary cannot be changed while its values are being enumerated.
                    StringCollection objfilesToBeDel = new StringCollection();

                    if (objIterator.MoveNext())
                    {

                        // Runs once per entry, moving the enumerator forward at the end of each
                        // pass.
                        for (int iCount = this.Count - 1; iCount >= 0; iCount--)
                        {
                            // Takes the entry's parent folder; for example, C:\T\SUB\X\B.DOT gives
                            // C:\T\SUB\X, which matches a deleted C:\T\SUB.
                            sDirectoryName = objIterator.Current.FullPath.Trim().ToUpper();
                            sDirectoryName = Path.GetDirectoryName(sDirectoryName);
                            // The parent directory must be this folder or lie below it, so sibling
                            // folders sharing a name prefix do not match.
                            if ((sDirectoryName + Path.DirectorySeparatorChar).StartsWith(sCompareString + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                            {
                                objfilesToBeDel.Add(objIterator.Current.FullPath.Trim().ToUpper());
                            }
                            objIterator.MoveNext();
                        }

                    }

                    foreach (String sFileToDelete in objfilesToBeDel)
                    {
                        this.Remove(sFileToDelete);
                    }

                }
                else
                {
                    // The path is a listed file, so only its own entry is removed.
                    if (this.ContainsKey(e.FullPath.Trim().ToUpper()))
                    {
                        this.Remove(e.FullPath.Trim().ToUpper());
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Ignored while a build holds the flag, since that scan covers the folder. Otherwise a new
        /// folder is scanned in full, and a new file is added or has its date refreshed.
        /// </summary>
        void m_objFileSystemWatcher_Created(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (m_bIsCacheInProgress)
                {
                    return;
                }

                // A path that is a folder is scanned in full.
                if (Directory.Exists(e.FullPath))
                {
                    // Passing true skips the progress-flag checks, which would otherwise end the
                    // scan at once because the flag is false here.
                    BuildTemplateCacheFromFolder(e.FullPath, true);
                }
                else if (File.Exists(e.FullPath))
                {
                    UpdateFileToList(e.FullPath);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Moves the entry to its new key, keeping its dates. A renamed folder has no entry of its
        /// own, so the files under it are moved to keys under the new name; a file renamed from an
        /// unlisted name is added.
        /// </summary>
        void m_objFileSystemWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            try
            {
                if (this.ContainsKey(e.OldFullPath.Trim().ToUpper()))
                {
                    TemplateInfo objTemplateInfo = this[e.OldFullPath.Trim().ToUpper()];
                    this.Remove(e.OldFullPath.Trim().ToUpper());

                    objTemplateInfo.FullPath = e.FullPath;
                    this.Add(objTemplateInfo.FullPath.Trim().ToUpper(), objTemplateInfo);
                }
                else if (Directory.Exists(e.FullPath))
                {
                    // Entries are collected first and rekeyed afterwards, since the dictionary
                    // cannot change while Values is being enumerated.
                    String sOldPrefix = e.OldFullPath.Trim().ToUpper() + Path.DirectorySeparatorChar;
                    List<TemplateInfo> objMoved = new List<TemplateInfo>();
                    foreach (TemplateInfo objInfo in this.Values)
                    {
                        if (objInfo.FullPath.Trim().ToUpper().StartsWith(sOldPrefix, StringComparison.Ordinal))
                        {
                            objMoved.Add(objInfo);
                        }
                    }
                    foreach (TemplateInfo objInfo in objMoved)
                    {
                        this.Remove(objInfo.FullPath.Trim().ToUpper());
                        // Swaps the old folder prefix for the new one by length; for example, old
                        // C:\T\Old, new C:\T\New and entry C:\T\Old\a.dot give C:\T\New\a.dot.
                        objInfo.FullPath = e.FullPath + objInfo.FullPath.Trim().Substring(e.OldFullPath.Trim().Length);
                        this.Add(objInfo.FullPath.Trim().ToUpper(), objInfo);
                    }
                }
                else if (File.Exists(e.FullPath))
                {
                    UpdateFileToList(e.FullPath);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        } 
        #endregion
    }

    //------------------------------------------------------------

    [ComVisible(false)]
    public class TemplateInfo
    {
        /// <summary>
        /// Full path as the file system reported it; the dictionary key is this value trimmed and
        /// upper-cased.
        /// </summary>
        public String FullPath { get; set; }
        /// <summary>
        /// UTC write time, refreshed by UpdateFileToList when the file's time changes.
        /// </summary>
        public DateTime LastModifiedDate { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
