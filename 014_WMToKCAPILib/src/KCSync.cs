using System;
using System.Runtime.InteropServices;

namespace WMToKCAPILib
{
  /// <summary>
  /// The fixed Guid is the COM class identity that registered clients bind to, so changing it
  /// breaks existing callers until they are re-registered.
  /// </summary>
  [Guid("9470EAE1-F1E8-40a2-96CD-D6671AEE3ACB")]
  [ComVisible(true)]
  public class KCSync : IGaldalinKCSync, IDisposable
  {
    #region Constructor / Destructor

    /// <summary>
    /// Created with the object, so every member can use it without a null check until Dispose sets
    /// it to null; a call after Dispose fails with a NullReferenceException that is traced and
    /// rethrown.
    /// </summary>
    private Galdalin.KnowledgeCoach.Sync.SyncProcess _syncProcess = new Galdalin.KnowledgeCoach.Sync.SyncProcess();

    /// <summary>
    /// Empty construtor.
    /// </summary>       
    public KCSync()
    {
    }

    /// <summary>
    /// Destructor
    /// </summary>
    ~KCSync()
    {
      // The finalizer leaves the managed SyncProcess alone, since it may already have been
      // finalized; only explicit Dispose releases it.
      Dispose(false);
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Cleaning up managed resources
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
    }

    private void Dispose(bool disposing)
    {
      // The null check makes Dispose safe to call more than once from COM clients.
      if (disposing && _syncProcess != null)
      {
        _syncProcess.Dispose();
        // Clearing the field is what marks this instance as disposed for the next Dispose call.
        _syncProcess = null;
      }

      // Once disposed explicitly, the finalizer has nothing left to do, so it is suppressed.
      GC.SuppressFinalize(this);
    }

    #endregion

    #region IKCSync Members

    #region Configuration

    /// <summary>
    /// Create Local Data Access Layer.
    /// </summary>
    /// <param name="computerName">: Remote computer name.</param>
    /// <param name="isLocalOrCentral">: Manager (central) or Laptop (Local).</param>    
    public void CreateLocalDataAccessLayer(string computerName, bool isLocalOrCentral)
    {
      // The timer is disposed after the catch block runs, so a failing call is still timed and
      // traced before the exception leaves.
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          _syncProcess.CreateLocalDataAccessLayer(computerName, isLocalOrCentral);
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          // The exception is rethrown unchanged so the COM caller receives it as a failed HRESULT
          // after it has been traced.
          throw;
        }
      }
    }

    /// <summary>
    /// Creates Remote Data Access Layer.
    /// </summary>
    /// <param name="computerName">: Remote computer name.</param>
    /// <param name="isLocalOrCentral">: Manager (central) or Laptop (Local).</param>    
    public void CreateRemoteDataAccessLayer(string computerName, bool isLocalOrCentral)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          _syncProcess.CreateRemoteDataAccessLayer(computerName, isLocalOrCentral);
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Creates Remote Data Access Layer from XML.
    /// </summary>
    /// <param name="xmlPath">Xml File Path as string</param>
    public void CreateRemoteDataAccessLayerXml(string xmlPath)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          _syncProcess.CreateRemoteDataAccessLayerXml(xmlPath);
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Connects to the data source.
    /// </summary>
    /// <param name="error">Error.</param>
    /// <returns>Returns true, if it able to connect successfully, otherwise returns false.</returns>
    public bool Connect(out string error)
    {
      // Unlike the void members, Connect reports failure through its return value and message, so
      // a COM client can test for it without handling an exception.
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          // The out parameter must be assigned on every path; it is set before the call so the
          // success path returns an empty message.
          error = string.Empty;
          _syncProcess.Connect();
          return true;
        }
        catch (Exception e)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
          // Only the message crosses to the caller; the full exception with its stack is left in
          // the trace.
          error = e.Message;
          return false;
        }
      }
    }

    #endregion

    #region Transaction

    /// <summary>
    /// Start an Transaction.
    /// </summary>    
    public void BeginTransaction()
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          // Begin, commit and rollback are separate calls, so the caller must pair each
          // BeginTransaction with exactly one commit or rollback, and InTransaction reports which
          // state the session is in.
          _syncProcess.BeginTransaction();
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Commits an Transaction.
    /// </summary>    
    public void CommitTransaction()
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          _syncProcess.CommitTransaction();
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Rollback an Transaction.
    /// </summary>    
    public void RollbackTransaction()
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          _syncProcess.RollbackTransaction();
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Returns Transaction State.
    /// </summary>
    /// <returns>Returns true if Session isinTransaction, otherwise false.</returns>
    public bool InTransaction()
    {
      // This member has no FunctionTimer, unlike the rest, so state polling is not timed.
      try
      {
        return _syncProcess.InTransaction();
      }
      catch (Exception error)
      {
        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
        throw;
      }
    }

    #endregion

    #region Sync Process
           
    /// <summary>
    /// Method updates title and title version to remote.
    /// </summary>
    /// <param name="localbinder">Local Binder Id (Guid).</param>
    /// <param name="remotebinder">Remote Binder Id (Guid).</param>    
    public void SyncTitleVersion(string localbinder, string remotebinder)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          // COM passes identifiers as strings; new Guid throws FormatException on a malformed
          // value and ArgumentNullException on null, and both are traced and rethrown.
          _syncProcess.SyncTitleVersion(new Guid(localbinder), new Guid(remotebinder));
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Delete Binder from either PRODUCTION (Remote Client) or SALES (Local)..
    /// </summary>
    /// <param name="binder">Binder: Binder Id to Delete.</param>
    /// <param name="isLocal">isLocalstate: 1 for Sales/File or 0 for Production.</param>
    public void DeleteBinder(string binder, bool isLocal)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          _syncProcess.DeleteBinder(new Guid(binder), isLocal);
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Delete Workpaper from Either PRODUCTION or SALES.
    /// </summary>
    /// <param name="workpaper">Workpaper: Workpaper Id to Delete.</param>
    /// <param name="binder">Binder: Binder Id from where temlpate to deleted.</param> 
    /// <param name="isLocal">isLocalstate: 1 for Sales/File or 0 for Production.</param>
    public void DeleteWorkpaper(string workpaper, string binder, bool isLocal)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          _syncProcess.DeleteWorkpaper(new Guid(workpaper), new Guid(binder), isLocal);
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// UpdateSyncVersion is to update the binder version.
    /// </summary>
    /// <param name="binder">Binder: Binder Id.</param>
    /// <param name="workpaper">Workpaper: Workpaper Id.</param>
    /// <param name="isLocal">isLocalstate: 1 for Sales/File or 0 for Production.</param>
    /// <returns>Returns true if success, otherwise false.</returns>
    public bool UpdateSyncVersion(string binder, string workpaper, bool isLocal)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          // The bool result comes straight from SyncProcess; exceptions are not turned into false
          // here.
          return _syncProcess.UpdateSyncVersion(new Guid(binder), new Guid(workpaper), isLocal);
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Does New Content Exist.
    /// </summary>
    /// <returns>True, if content exist, otherwise False.</returns>
    public bool DoesNewContentExist()
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          return _syncProcess.DoesNewContentExist();
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Sync Production Content library to Sales Content library.
    /// </summary>
    /// <param name="error">Error.</param>
    /// <returns>Returns true, if Contents were downloaded successfully, otherwise returns false.</returns>
    public bool SyncContentLibrary(out string error)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          error = string.Empty;
          // A failure in the content download is reported as false with its message instead of
          // being thrown.
          _syncProcess.SyncContentLibrary();
          return true;
        }
        catch (Exception e)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
          error = e.Message;
          return false;
        }
      }
    }

    /// <summary>
    /// Sync Production Content library to Sales Content library for the matching binder.
    /// </summary>
    /// <param name="localBinder">LocalBinder: Local Binder id.</param>
    /// <param name="remoteBinder">RemoteBinder: Remote Binder id.</param>
    /// <param name="error">Error.</param>
    /// <returns>Returns true, if Content library successfully, otherwise returns false.</returns>
    public bool SyncContentLibraryForBinder(string localBinder, string remoteBinder, out string error)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          error = string.Empty;
          // A null or empty binder id maps to Guid.Empty rather than throwing, so either binder
          // may be left out; a malformed non-empty id still fails and returns false.
          _syncProcess.SyncContentLibraryForBinder(string.IsNullOrEmpty(localBinder) ? Guid.Empty : new Guid(localBinder), string.IsNullOrEmpty(remoteBinder) ? Guid.Empty : new Guid(remoteBinder));
          return true;
        }
        catch (Exception e)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
          error = e.Message;
          return false;
        }
      }
    }

    /// <summary>
    /// GetWorkpaperTitleInformation.
    /// </summary>
    /// <param name="binder">Binder ID.</param>
    /// <param name="workpaper">Workpaper ID.</param>
    /// <param name="isLocal">isLocalstate: 1 for Sales/File or 0 for Production.</param>
    /// <param name="titleName">Title Name.</param>
    /// <param name="titleVersion">Title Version.</param>
    public void GetWorkpaperTitleInformation(string binder, string workpaper, bool isLocal, out string titleName, out string titleVersion)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          // The out values come from SyncProcess; if it throws, the exception propagates and the
          // caller gets no values.
          _syncProcess.GetWorkpaperTitleInformation(new Guid(binder), new Guid(workpaper), isLocal, out titleName, out titleVersion);
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Does Worpaper Instance Exist for specified binder
    /// </summary>
    /// <param name="sourceWorkpaper">Source Workpaper</param>
    /// <param name="sourceBinder">Source Binder</param>
    /// <param name="targetBinder">Target Binder</param>
    /// <param name="isLocal">isLocal</param>
    /// <param name="targetWorkpaper">Target Workpaper</param>
    /// <returns>Returns true if exist</returns>
    public bool DoesWorkpaperInstanceExist(string sourceWorkpaper, string sourceBinder, string targetBinder, bool isLocal, out string targetWorkpaper)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          Guid target = new Guid();
          bool result = _syncProcess.DoesWorkpaperInstanceExist(new Guid(sourceWorkpaper), new Guid(sourceBinder), new Guid(targetBinder), isLocal, out target);
          // Guid.ToString uses the "D" format, for example "9470eae1-f1e8-40a2-96cd-d6671aee3acb",
          // in lower case and without braces.
          targetWorkpaper = target.ToString();
          return result;
        }
        catch (Exception error)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(error);
          throw;
        }
      }
    }

    /// <summary>
    /// Sync Single Workpaper
    /// </summary>
    /// <param name="workpaper">workpaper ID</param>
    /// <param name="localbinder">Local Binder ID</param>
    /// <param name="remotebinder">Remote Binder ID</param>
    /// <param name="direction">Sync direction</param>
    /// <param name="error">Error</param>
    /// <returns>Returns true, if the workpaper was synced successfully, otherwise returns false.</returns>
    public bool SyncSingleWorkpaper(string workpaper, string localbinder, string remotebinder, int direction, out string error)
    {
      using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
      {
        try
        {
          error = string.Empty;
          // The direction integer is passed through without checks; its meaning is set by
          // SyncProcess.
          _syncProcess.SyncSingleWorkpaper(new Guid(workpaper), new Guid(localbinder), new Guid(remotebinder), direction);
          return true;
        }
        catch (Exception e)
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
          error = e.Message;
          return false;
        }
      }
    }

    #endregion

    #endregion
  }
}
