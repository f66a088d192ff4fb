using System;
using System.IO;
using System.Runtime.InteropServices;
using UpgradeHelpers.WinAPI.PInvoke.SafeNative;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.BL;

/// <summary>
/// Manage Working Paper of Binder, Excel and Word state
/// </summary>
[ComVisible(false)]
public class TBStateMgr
{
    #region Member Variables
    private const string BinderStateFileName = "TBStateBinder.txt";
    private const string ExcelStateFileName = "TBStateExcel.txt";
    private const string WordStateFileName = "TBStateWord.txt";
    private const string TbStateInfoSeparator = ",";
    private bool _disposed;
    private enum EnumFileAccessType
    {
        Write = 1,
        Lock,
        Read
    }
    private int _binderSpecificFileHandleLock;
    private int _fileHandleLock;
    private string _binderGuid;
    private string _shareTbStatePath;
    #endregion

    #region Construction & Destruction
    /// <summary>
    /// Default constructor
    /// </summary>
    public TBStateMgr()
    {
        _fileHandleLock = -1;
        _binderSpecificFileHandleLock = -1;
        _shareTbStatePath = string.Empty;
        _binderGuid = string.Empty;
    }
    #endregion

    #region Methods
    /// <summary>
    /// When Binder are released (removed)- remove all state files
    /// </summary>
    /// <returns>success / failure</returns>
    public bool RemoveTBStateFile()
    {
        try
        {
            //  remove StateFiles
            string binderDir;

            if (TBLiveEditMgr.IsFileRoomShared())
            {
                binderDir = GetShareTbStatePath();
            }
            else
            {
                binderDir = CurrentUserEntity.DocPath;
            }

            // With no directory there is nothing to remove, and the method reports failure.
            if (binderDir == string.Empty)
            {
                return false;
            }

            var missingFileToDelTBState = Path.Combine(binderDir, GetTbStateFile(TBLocation.eTBBinder));
            TryToRemoveFile(missingFileToDelTBState);

            missingFileToDelTBState = Path.Combine(binderDir, GetTbStateFile(TBLocation.eTBExcel));
            TryToRemoveFile(missingFileToDelTBState);

            missingFileToDelTBState = Path.Combine(binderDir, GetTbStateFile(TBLocation.eTBWord));
            TryToRemoveFile(missingFileToDelTBState);

            if (_binderGuid != string.Empty)
            {
                // Remove binder private state file(s)
                missingFileToDelTBState = Path.Combine(binderDir, _binderGuid + GetTbStateFile(TBLocation.eTBBinder));
                TryToRemoveFile(missingFileToDelTBState);

                missingFileToDelTBState = Path.Combine(binderDir, _binderGuid + GetTbStateFile(TBLocation.eTBExcel));
                TryToRemoveFile(missingFileToDelTBState);

                missingFileToDelTBState = Path.Combine(binderDir, _binderGuid + GetTbStateFile(TBLocation.eTBWord));
                TryToRemoveFile(missingFileToDelTBState);
            }

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Delete failures are ignored. A file that is still locked by another process stays in place.
    /// </summary>
    private void TryToRemoveFile(string filePath)
    {
        try
        {
            File.Delete(filePath);
        }
        catch { }
    }

    public static string GetErrorMessage(TBProcess process)
    {
        var errorMessage = ErrorHandler.GetMessage(GetMessageId(process));
        GaldalinTrace.WriteLineWithContext($"{process}: {errorMessage}");
        return errorMessage;
    }
    private static MessageId GetMessageId(TBProcess process)
    {
        // This relies on the MessageId values for each process following
        // ErrTrialBalanceTitleLocked in the same order as TBProcess.
        return MessageId.ErrTrialBalanceTitleLocked + (int)process;
    }

    /// <summary>
    /// Clear the state of Binder or Excel or Word
    /// </summary>
    /// <param name="location">Binder or Excel or Word</param>
    /// <returns>T / F</returns>
    public bool ClearTBState(TBLocation location)
    {
        try
        {
            GaldalinTrace.WriteLineWithContext(location.ToString());
            // The location only goes to the trace. Both lock handles held by this instance are
            // closed whichever location is passed.
            CloseStateFileHandle();
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Set the state of Binder or Excel or Word
    /// </summary>
    /// <param name="state">TBStateInfo to be set</param>
    /// <returns>T / F</returns>
    public bool SetTBState(TBStateInfo state)
    {
        try
        {
            //  check if the state file already locked - it should not happens
            if (IsTbStateFileLocked(state.eTBLocation, false, string.Empty))
            {
                ErrorHandler.DisplayMessageBox(MessageId.ErrTrialBalanceAnotherInstanceStarting, MsgBoxStyle.OkCancel);
                return false;
            }

            if (!string.IsNullOrEmpty(state.binderGuid))
            {
                //  check if the state file already locked - it should not happens
                if (IsTbStateFileLocked(state.eTBLocation, true, state.binderGuid))
                {
                    ErrorHandler.DisplayMessageBox(MessageId.ErrTrialBalanceAnotherInstanceStarting, MsgBoxStyle.OkCancel);
                    return false;
                }
            }

            // set the state file & Get the StateFile to lock.
            if (!WriteTbStateToFile(state, false, string.Empty))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(state.binderGuid))
            {
                if (!WriteTbStateToFile(state, true, state.binderGuid))
                {
                    return false;
                }
            }

            // The lock is taken after writing and is kept in a field. Holding it open keeps the
            // state file alive until ClearTBState or Dispose closes it.
            if (!LockTbStateFile(state.eTBLocation, false, string.Empty))
            {
                ErrorHandler.DisplayMessageBox(MessageId.ErrTrialBalanceCouldNotWriteStateFile, MsgBoxStyle.OkCancel);
                return false;
            }
            if (!string.IsNullOrEmpty(state.binderGuid))
            {
                if (!LockTbStateFile(state.eTBLocation, true, state.binderGuid))
                {
                    ErrorHandler.DisplayMessageBox(MessageId.ErrTrialBalanceCouldNotWriteStateFile, MsgBoxStyle.OkCancel);
                    return false;
                }
            }

            // The guid is remembered so RemoveTBStateFile can also delete the binder-specific
            // files.
            _binderGuid = state.binderGuid;
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Finds the first TBStateInfo which would stop concurrent process in a given location from occurring
    /// </summary>
    /// <param name="requestedLocation">  Binder or Excel or Word </param>
    /// <param name="requestedProcess">Trial balance process</param>
    /// <param name="binderGuid">Identifies the Binder session</param>
    /// <returns>T / F</returns>
    public TBStateInfo FindTBStateWhichPreventsRequest(TBLocation requestedLocation, TBProcess requestedProcess, string binderGuid)
    {
        try
        {
            var state = new TBStateInfo();
            InitTBStateInfo(ref state);

            //  Check Binder state file first
            state = FindTBStateWhichPreventsRequest(TBLocation.eTBBinder, requestedLocation, requestedProcess, binderGuid);
            if (state.eTBProcess != TBProcess.eTBNoProcess)
            {
                return state;
            }

            //  Then Excel state file
            state = FindTBStateWhichPreventsRequest(TBLocation.eTBExcel, requestedLocation, requestedProcess, binderGuid);
            if (state.eTBProcess != TBProcess.eTBNoProcess)
            {
                return state;
            }

            // and Word
            state = FindTBStateWhichPreventsRequest(TBLocation.eTBWord, requestedLocation, requestedProcess, binderGuid);
            return state;
        }
        catch
        {
            // The outer Invoke reads eTBProcess from the result without a null check, so this null
            // return leads to an exception there.
            return null;
        }
    }

    /// <summary>
    /// Find the 'conflict' state
    /// </summary>
    /// <param name="locationToCheck">Binder or Excel or Word</param>
    /// <param name="locationRequested">Current location</param>
    /// <param name="processRequested">Current process</param>
    /// <param name="binderGuid">Identifies the Binder session</param>
    /// <returns>T / F</returns>
    private TBStateInfo FindTBStateWhichPreventsRequest(TBLocation locationToCheck, TBLocation locationRequested, TBProcess processRequested, string binderGuid)
    {
        TBStateInfo state = null;

        try
        {
            state = GetTBState(locationToCheck, binderGuid);

            if (state != null && state.eTBProcess != TBProcess.eTBNoProcess)
            {
                //  If the state is locked, then check if it will conflict with the location requested.  If
                //  it does not conflict with 'location requested', then return a state of 'no conflict'
                if (locationToCheck != locationRequested)
                {
                    if (!TbMatrix.IsConflictDisabled(locationToCheck, state.eTBProcess, locationRequested, processRequested))
                    {
                        state.eTBProcess = TBProcess.eTBNoProcess;	// set 'no conflict'
                    }
                }
            }
        }
        catch
        {
            return null;
        }
        finally
        {
            if (state != null)
            {
                GaldalinTrace.WriteLineWithContext(Galdalin.CommonLibrary.Tracing.Level.Level5, $"Result: {state.eTBLocation},{state.eTBProcess},{state.binderGuid}");
            }
        }
        return state;
    }

    /// <summary>
    /// Get share Tb State folder path
    /// </summary>
    /// <returns>share Tb State folder path</returns>
    private string GetShareTbStatePath()
    {
        try
        {
            if (_shareTbStatePath == String.Empty)
            {
                // The value is cached after the first call. Later changes to the staff guid or the
                // workpapers path are not picked up.
                _shareTbStatePath = GlobalPaths.WorkpapersPath + CurrentUserEntity.StaffGuid;
            }

            return _shareTbStatePath;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Get state of Binder or Excel or Word
    /// </summary>
    /// <param name="location">Binder or Excel or Word</param>
    /// <param name="binderGuid">Identifies the Binder session</param>
    /// <returns>TBStateInfo associated with location</returns>
    public TBStateInfo GetTBState(TBLocation location, string binderGuid)
    {
        try
        {
            var state = new TBStateInfo();
            InitTBStateInfo(ref state, location);

            // emptyState and state refer to the same object. A failed read has already reset it
            // through InitTBStateInfo, so returning emptyState returns that reset object.
            var emptyState = state;

            // The shared state file takes precedence. The binder-specific file is read only when
            // the shared one is not locked and a guid is given. A state file that is unlocked, or
            // cannot be read, reports eTBNoProcess.
            if (IsTbStateFileLocked(location, false, string.Empty))
            {
                if (!ReadTbStateFromFile(ref state, false, string.Empty))
                {
                    return emptyState;
                }
            }
            else if (binderGuid.Length != 0 && IsTbStateFileLocked(location, true, binderGuid))
            {
                if (!ReadTbStateFromFile(ref state, true, binderGuid))
                {
                    return emptyState;
                }
            }
            else
            {
                return emptyState;
            }

            return state;
        }
        catch
        {
        }
        // Reached only after an exception. Callers then receive null.
        return null;
    }

    /// <summary>
    /// Determine if file is locked
    /// </summary>
    /// <param name="location">Binder or Excel or Word</param>
    /// <param name="binderSpecific">binderSpecific</param>
    /// <param name="binderGuid">Identifies the Binder session</param>
    /// <returns>T / F</returns>
    private bool IsTbStateFileLocked(TBLocation location, bool binderSpecific, string binderGuid)
    {
        var locked = false;

        // Locking is tested by trying to take the lock handle. Success means nobody holds the
        // file, so the probe handle is closed again at once. Because the handle was opened with
        // delete-on-close, closing it also deletes a file the probe just created.
        var fileHandle = OpenTbStateFile(EnumFileAccessType.Lock, location, binderSpecific, binderGuid);
        // Any failure to open counts as locked, including an empty path.
        if (fileHandle != -1)
        {
            kernel32.CloseHandle(fileHandle);
        }
        else
        {
            locked = true;
        }
        return locked;
    }

    /// <summary>
    /// Lock TB state files
    /// </summary>
    /// <param name="location">Binder or Excel or Word</param>
    /// <param name="binderSpecific">binderSpecific</param>
    /// <param name="binderGuid">Identifies the Binder session</param>
    /// <returns>T / F</returns>
    private bool LockTbStateFile(TBLocation location, bool binderSpecific, string binderGuid)
    {
        try
        {
            var fileHandle = OpenTbStateFile(EnumFileAccessType.Lock, location, binderSpecific, binderGuid);
            if (fileHandle == -1)
            {
                return false;
            }

            if (binderSpecific)
            {
                _binderSpecificFileHandleLock = fileHandle;
            }
            else
            {
                _fileHandleLock = fileHandle;
            }

            return true;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Init state info object
    /// </summary>
    /// <param name="state">TBStateInfo to be inited</param>
    /// <param name="location">location</param>
    private void InitTBStateInfo(ref TBStateInfo state, TBLocation location = TBLocation.eTBBinder)
    {
        try
        {
            state.eTBLocation = location;
            state.eTBProcess = TBProcess.eTBNoProcess;
            state.binderGuid = string.Empty;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Parse state info
    /// </summary>
    /// <param name="stateText">state info text</param>
    /// <param name="state">TBStateInfo to be parsed</param>
    /// <returns>T / F</returns>
    private bool ParseTBStateInfo(string stateText, ref TBStateInfo state)
    {
        try
        {
            //  Trim leading and following spaces
            var tmpState = stateText.Trim();

            //  Check whether the contents of this file are blank
            if (string.IsNullOrEmpty(tmpState.Replace(Strings.Chr(0).ToString(), string.Empty)))
            {
                return false;
            }

            //  Find the comma which seperates the two processes
            int pos;
            // pos is one-based. IndexOf returns -1 when there is no separator, and -1 + 1 = 0
            // marks a file with no separator.
            if ((pos = tmpState.IndexOf(TbStateInfoSeparator, StringComparison.CurrentCultureIgnoreCase) + 1) == 0)
            {
                ErrorHandler.DisplayMessageBox(MessageId.ErrTrialBalancePropertyFileCorrupt, MsgBoxStyle.OkCancel);
                return false;
            }
            //  Retrieve locked process
            var tmp = Strings.Mid(tmpState, 1, pos - 1);
            state.eTBProcess = (TBProcess)GaldalinConvert.ToInt32(tmp);
            //  Retrieve BinderGuid
            tmp = tmpState.Substring(pos);
            state.binderGuid = tmp;

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Seriaize state info object to string
    /// </summary>
    /// <param name="state">TBStateInfo to be serializet</param>
    /// <returns>serialized string format</returns>
    private static string SerialTbStateInfo(TBStateInfo state)
    {
        try
        {
            var tmp = (int)state.eTBProcess;
            // The format is "<process number>,<binderGuid>", which ParseTBStateInfo splits at the
            // first comma. An empty guid gives, for example, "3,".
            var ret = tmp + TbStateInfoSeparator + state.binderGuid;
            return ret.Trim();
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Read state info from file
    /// </summary>
    /// <param name="state">TBStateInfo object</param>
    /// <param name="binderSpecific">binderSpecific</param>
    /// <param name="binderGuid">Identifies the Binder session</param>
    /// <returns>T / F</returns>
    private bool ReadTbStateFromFile(ref TBStateInfo state, bool binderSpecific, string binderGuid)
    {
        try
        {
            var stateText = string.Empty;

            //  Retrieve file containing state data
            var path = GetTbStateFilePath(state.eTBLocation, binderSpecific, binderGuid);
            if (!string.IsNullOrEmpty(path))
            {
                // Read in both processes & TBAccessChanged flag
                using (var fileStream = File.Open(path,FileMode.Open, FileAccess.Read, FileShare.Read|FileShare.Write|FileShare.Delete))
                using (var file = new StreamReader(fileStream))
                {
                    // The lines are joined with no separator, so a value that spans several lines
                    // is read as one string.
                    while (!file.EndOfStream)
                    {
                        stateText += file.ReadLine();
                    }
                }
                if (!ParseTBStateInfo(stateText, ref state))
                {
                    InitTBStateInfo(ref state, state.eTBLocation);
                    return false;
                }
            }
            else
            {
                ErrorHandler.DisplayMessageBox(MessageId.ErrTrialBalanceUnableOpenPropertyFile, MsgBoxStyle.OkCancel);
                return false;
            }

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Write state info to file
    /// </summary>
    /// <param name="state">TBStateInfo object</param>
    /// <param name="binderSpecific">binderSpecific</param>
    /// <param name="binderGuid">Identifies the Binder session</param>
    /// <returns>T / F</returns>
    private bool WriteTbStateToFile(TBStateInfo state, bool binderSpecific, string binderGuid)
    {
        try
        {
            //  Retrieve file to save state data to
            var path = GetTbStateFilePath(state.eTBLocation, binderSpecific, binderGuid);
            if (!string.IsNullOrEmpty(path))
            {
                var line = SerialTbStateInfo(state);

                // Write line to file
                var file = File.CreateText(path);
                file.WriteLine(line);
                file.Close();
            }
            else
            {
                ErrorHandler.DisplayMessageBox(MessageId.ErrTrialBalanceUnableWritePropertyFile, MsgBoxStyle.OkCancel);
                return false;
            }

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Open state file
    /// </summary>
    /// <param name="accessType">Write, Lock, or Read access</param>
    /// <param name="location">Binder or Excel or Word</param>
    /// <param name="binderSpecific">binderSpecific</param>
    /// <param name="binderGuid">Identifies the Binder session</param>
    /// <returns>file handle of task state</returns>
    private int OpenTbStateFile(EnumFileAccessType accessType, TBLocation location, bool binderSpecific, string binderGuid)
    {
        try
        {
            var path = GetTbStateFilePath(location, binderSpecific, binderGuid);
            if (string.IsNullOrEmpty(path))
            {
                // An empty path returns -1, which callers treat the same as a failed open.
                return -1;
            }

            int fileHandle;
            switch (accessType)
            {
                case EnumFileAccessType.Write:
                    const int GENERIC_WRITE = unchecked((int)0x40000000);
                    const int FILE_SHARE_READ = 1;
                    const int CREATE_ALWAYS = 2;
                    const int FILE_ATTRIBUTE_NORMAL = 0x80;
                    fileHandle = kernel32.CreateFile(ref path, GENERIC_WRITE, FILE_SHARE_READ, 0, CREATE_ALWAYS, FILE_ATTRIBUTE_NORMAL, 0);
                    break;
                case EnumFileAccessType.Lock:
                    const int OPEN_ALWAYS = 4;
                    // The lock handle deletes the file when it is closed, so closing the handle,
                    // or ending the process, removes the state file and frees the location.
                    const int FILE_FLAG_DELETE_ON_CLOSE = 0x04000000;
                    // A lock is an open handle that shares only reading. While one is held, a
                    // second lock attempt on the same path fails and returns -1, and
                    // IsTbStateFileLocked reads that failure as "locked".
                    fileHandle = kernel32.CreateFile(ref path, GENERIC_WRITE, FILE_SHARE_READ, 0, OPEN_ALWAYS, FILE_FLAG_DELETE_ON_CLOSE | FILE_ATTRIBUTE_NORMAL, 0);
                    break;
                default: // Read
                    const int FILE_SHARE_READ_WRITE = 1 | 2 | 4;
                    const int OPEN_EXISTING = 3;
                    // Read access shares read, write and delete, so it can open a state file that
                    // another process holds with its lock handle.
                    fileHandle = kernel32.CreateFile(ref path, Win32API.GENERIC_READ, FILE_SHARE_READ_WRITE, 0, OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, 0);
                    break;
            }
            return fileHandle;
        }
        catch
        {
        }
        // The catch path returns 0, not -1, so callers that only compare with -1 take 0 as a
        // usable handle.
        return 0;
    }

    /// <summary>
    /// Get file path
    /// </summary>
    /// <param name="location">Binder or Excel or Word</param>
    /// <param name="binderSpecific">binderSpecific</param>
    /// <param name="binderGuid">Identifies the Binder session</param>
    /// <returns>file path</returns>
    private string GetTbStateFilePath(TBLocation location, bool binderSpecific, string binderGuid)
    {
        try
        {
            var path = string.Empty;
            string binderDir;
            if (TBLiveEditMgr.IsFileRoomShared())
            {
                binderDir = GetShareTbStatePath();
            }
            else
            {
                binderDir = CurrentUserEntity.DocPath;
            }
            if (!string.IsNullOrEmpty(binderDir))
            {
                path = Path.Combine(binderDir, binderSpecific ? (binderGuid + GetTbStateFile(location)) : GetTbStateFile(location));
            }
            return path;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Close the file handle
    /// </summary>
    private void CloseStateFileHandle()
    {
        try
        {
            if (_fileHandleLock != -1)
            {
                kernel32.CloseHandle(_fileHandleLock);
                _fileHandleLock = -1;
            }
            if (_binderSpecificFileHandleLock != -1)
            {
                kernel32.CloseHandle(_binderSpecificFileHandleLock);
                _binderSpecificFileHandleLock = -1;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Get file name from location
    /// </summary>
    /// <param name="location">Binder or Excel or Word</param>
    /// <returns>string file name</returns>
    private static string GetTbStateFile(TBLocation location)
    {
        try
        {
            var file = string.Empty;

            switch (location)
            {
                case TBLocation.eTBBinder:
                    file = BinderStateFileName;
                    break;
                case TBLocation.eTBExcel:
                    file = ExcelStateFileName;
                    break;
                case TBLocation.eTBWord:
                    file = WordStateFileName;
                    break;
            }

            return file;
        }
        catch
        {
            throw;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposing twice does nothing, because of the _disposed flag.
    /// </summary>
    protected virtual void Dispose(bool bIgnored)
    {
        try
        {
            if (!_disposed)
            {
                CloseStateFileHandle();
                _disposed = true;
            }
        }
        catch
        {
        }
    }

    public static void Run(ICommandContext commandContext, TBProcess process, Action actionToRun)
    {
        try
        {
            Run(commandContext.BinderGuid, commandContext.TBLocation, process, actionToRun);
        }
        catch
        {
            throw;
        }
    }

    public static void Run(string binderGuid, TBLocation location, TBProcess process, Action actionToRun)
    {
        try
        {
            GlobalInstance.Invoke(
                binderGuid,
                location,
                process,
                actionToRun
            );
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Run the action when no other state prevents the process, holding the state while it runs
    /// </summary>
    private void Invoke(string binderGuid, TBLocation location, TBProcess process, Action actionToRun)
    {
        try
        {
            // The action runs only when no location blocks it. The state is released in finally
            // even when the action throws. The action does not run when taking the lock fails,
            // unless there is no folder for the state files, where it runs without a lock.
            var state = FindTBStateWhichPreventsRequest(location, process, binderGuid);
            if (state.eTBProcess == TBProcess.eTBNoProcess)
            {
                state.binderGuid = binderGuid;
                state.eTBProcess = process;
                state.eTBLocation = location;
                try
                {
                    if (!SetTBState(state) && !string.IsNullOrEmpty(GetTbStateFilePath(location, false, string.Empty)))
                    {
                        return;
                    }
                    actionToRun();
                    return;
                }
                finally
                {
                    ClearTBState(location);
                }
            }

            // The message id is found by offset from the blocking process. GetMessageId adds the
            // process value to ErrTrialBalanceTitleLocked.
            ErrorHandler.DisplayMessageBox(GetMessageId(state.eTBProcess));
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Global TBStateMgr
    /// </summary>
    private static TBStateMgr _globalInstance;
    /// <summary>
    /// This is a lazily created single instance, without any thread synchronisation.
    /// </summary>
    public static TBStateMgr GlobalInstance { get { return _globalInstance ?? (_globalInstance = new TBStateMgr()); } }

    /// <summary>
    /// Test if binder syncing
    /// </summary>
    /// <param name="binderGuid">binderGuid</param>
    /// <param name="process">TBProcess</param>
    /// <returns>T / F</returns>
    public static bool IsBinderSyncing(string binderGuid, TBProcess process)
    {
        try
        {
            //  Check the Binder State first
            TBStateInfo state = GlobalInstance.FindTBStateWhichPreventsRequest(TBLocation.eTBBinder, process, binderGuid);
            // Only a Binder-to-Binder sync blocks here. Other conflicts found by the search return
            // false.
            if (state.eTBProcess == TBProcess.eTBSyncFromBinderToBinder)
            {
                ErrorHandler.DisplayMessageBox(0, MsgBoxStyle.OkOnly, GetErrorMessage(state.eTBProcess));
                return true;
            }
            else
            {
                return false;
            }
        }
        catch
        {
            throw;
        }
    }

    public static void ClearTBState(ICommandContext commandContext)
    {
        try
        {
            //  Can be called even if manager questionable
            switch (commandContext.TBLocation)
            {
                case TBLocation.eTBExcel:
                case TBLocation.eTBWord:
                    GlobalInstance.ClearTBState(commandContext.TBLocation);
                    break;
            }
        }
        catch
        {
            throw;
        }
    }
    #endregion
}
