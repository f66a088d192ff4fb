/*
 * Runs a lowest-priority BackgroundWorker that polls a debounced refresh flag and raises
 * ProgressChanged when a refresh is due, so the handler given to the constructor can do the
 * task-pane refresh. Each true assignment to RefreshNeeded moves the due time 500 ms ahead, so a
 * burst of requests leads to one report about 500 ms after the last one. The worker reports only
 * after the document's DocumentActiveWaitEvent signals. It then blocks on ProgressChangeCompleted
 * until the handler or ThreadStop sets that event. ThreadStop cancels the worker, releases that
 * wait, and blocks until the worker's finally sets m_exitingDoWork. RefreshNeeded's setter guards
 * the flag, due time and counter with a mutex.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
  internal class DeferredTaskPaneRefreshThread
  {
    #region WORKER THREAD FIELDS

    /// <summary>
    /// Debounce delay in milliseconds. A request at 10:00:00.000 becomes due after 10:00:00.500.
    /// </summary>
    private const int m_nProcessRequestWaitTime = 500;
    /// <summary>
    /// Manual reset, so once the worker's finally sets it, every later wait in ThreadStop returns
    /// at once.
    /// </summary>
    private ManualResetEvent m_exitingDoWork = new ManualResetEvent(false);
    private DateTime m_dtProcessRequestAt = DateTime.MinValue;

    private BackgroundWorker m_bgw;
    private Mutex m_mutexRefreshNeeded;
    /// <summary>
    /// Auto reset: each Set releases one WaitOne and then clears itself.
    /// </summary>
    private AutoResetEvent m_eventProgressChangeCompleted = new AutoResetEvent(false);

    /// <summary>
    /// Counts true assignments since the last false; a false assignment resets it to 0.
    /// </summary>
    private long m_nRequests;
    /// <summary>
    /// Stays 0 until ThreadDoWork starts on the worker thread.
    /// </summary>
    private int m_nManagedThreadId;
    private bool m_bRefreshNeeded;

    #endregion

    #region WORKER THREAD PROPERTIES

    public long Requests
    {
      get { return m_nRequests; }
    }

    public AutoResetEvent ProgressChangeCompleted
    {
      get { return m_eventProgressChangeCompleted; }
    }

    public int ManagedThreadId
    {
      get { return m_nManagedThreadId; }
    }

    public bool RefreshNeeded
    {
      get
      {
        bool bIsRefreshNeeded = false;

        // Reports false whenever the worker is not running or is cancelling, whatever the flag
        // says. It reads the flag and due time without taking the mutex.
        if (m_bgw != null && m_bgw.IsBusy && !m_bgw.CancellationPending)
        {
          try
          {
            if (m_bgw != null && m_bgw.IsBusy && !m_bgw.CancellationPending)
            {
              // Strictly after the due time. With a due time of .500, a read at .400 gives false
              // and a read at .600 gives true.
              if (m_bRefreshNeeded == true && DateTime.Now > m_dtProcessRequestAt)
              {
                bIsRefreshNeeded = true;
              }
            }
          }
          catch (Exception exc)
          {
            GaldalinTrace.WriteException(exc);
          }
        }

        return bIsRefreshNeeded;
      }
      set
      {
        using (FunctionTimer oFunctionTimer = new FunctionTimer(value.ToString(), "Thread " + ManagedThreadId))
        {
          // Assignments made before the worker starts, or after cancellation begins, are dropped.
          if (m_bgw != null && m_bgw.IsBusy && !m_bgw.CancellationPending)
          {
            // Waits up to one second for the mutex. On timeout the value is not stored and the
            // timeout is only traced.
            if (m_mutexRefreshNeeded.WaitOne(1000, false))
            {
              try
              {
                if (m_bgw != null && m_bgw.IsBusy && !m_bgw.CancellationPending)
                {
                  m_bRefreshNeeded = value;

                  if (m_bRefreshNeeded == true)
                  {
                    // Each true assignment pushes the due time forward, which restarts the 500 ms
                    // wait.
                    m_dtProcessRequestAt = DateTime.Now.AddMilliseconds(m_nProcessRequestWaitTime);

                    GaldalinTrace.WriteLine(TraceLevels.TomSawyer, "DeferredTaskPaneRefreshThread.RefreshNeeded AFTER " + m_dtProcessRequestAt.ToString());

                    m_nRequests++;
                  }
                  else
                  {
                    m_nRequests = 0;
                  }
                }
              }
              catch (Exception oException)
              {
                GaldalinTrace.WriteException(oException);
              }
              finally
              {
                // The mutex is released in finally, so an exception cannot leave it held.
                m_mutexRefreshNeeded.ReleaseMutex();
              }
            }
            else
            {
              GaldalinTrace.WriteLine("Timeout waiting for mutex in RefreshNeeded.set()");
            }
          }
        }
      }
    }

    #endregion

    #region WORKER THREAD METHODS

    public DeferredTaskPaneRefreshThread(Control ctrlHost, ProgressChangedEventHandler hProgressChangedEventHandler)
    {
      using (FunctionTimer oFunctionTimer = new FunctionTimer())
      {
        try
        {
          // Create the low priority background worker thread

          m_bgw = new BackgroundWorker();
          // ReportProgress needs progress reporting enabled, and CancelAsync needs cancellation
          // support.
          m_bgw.WorkerReportsProgress = true;
          m_bgw.WorkerSupportsCancellation = true;
          m_bgw.DoWork += new DoWorkEventHandler(ThreadDoWork);

          // BackgroundWorker raises ProgressChanged through the synchronization context that is
          // current when RunWorkerAsync runs. Because the worker is started through
          // ctrlHost.BeginInvoke, that is the host control's thread.
          m_bgw.ProgressChanged += hProgressChangedEventHandler;

          // Create a mutex to synchronize access to thread data

          m_mutexRefreshNeeded = new Mutex();

          // Start the thread asynchronously on a new control/message pump so that we do not block Word's operations
          ctrlHost.BeginInvoke(new MethodInvoker(m_bgw.RunWorkerAsync));
        }
        catch (Exception e)
        {
          GaldalinTrace.WriteException(e);
          // Rethrown after logging, so a failed setup reaches whoever constructs the object.
          throw;
        }
      }
    }

    private void ThreadDoWork(Object sender, DoWorkEventArgs e)
    {
      using (FunctionTimer oFunctionTimer = new FunctionTimer())
      {
        BackgroundWorker bgw;

        try
        {
          // Set our thread priority low so that it does not interfere with the UI

          Thread.CurrentThread.Priority = ThreadPriority.Lowest;

          // Keep the managedthreadid so that we can check if we need to perform a safe update or an unsafe update

          m_nManagedThreadId = Thread.CurrentThread.ManagedThreadId;

          bgw = sender as BackgroundWorker;

          // The outer loop checks for a due refresh every 250 ms until cancellation.
          while (bgw.IsBusy && !bgw.CancellationPending)
          {
            Thread.Sleep(250);

            // While a refresh is due, this loop retries the document wait in 250 ms slices.
            while (RefreshNeeded && bgw.IsBusy && !bgw.CancellationPending)
            {
              // This wait is required to ensure the prior refresh is ready for process (not underway)

              if (Globals.ThisDocument.DocumentActiveWaitEvent.WaitOne(250, false) == true)
              {
                // The percentage 0 carries no meaning; the event itself is the signal.
                bgw.ReportProgress(0);

                // Blocks with no timeout; if neither the handler nor ThreadStop sets this event the
                // loop stalls.
                ProgressChangeCompleted.WaitOne();

                // Returns to the outer loop, so the next check comes at least 250 ms later.
                break;
              }
            }
          }

          // Set on the normal exit path, so a RunWorkerCompleted handler would see the run as
          // cancelled.
          e.Cancel = true;
        }
        catch (ThreadAbortException threadAbortException)
        {
          GaldalinTrace.WriteException(threadAbortException);
          // Cancels the abort so the thread does not rethrow ThreadAbortException when this catch
          // ends.
          Thread.ResetAbort();
        }
        catch (Exception exc)
        {
          GaldalinTrace.WriteLine("Exception in ThreadDoWork");
          GaldalinTrace.WriteException(exc);
        }
        finally
        {
          // Puts the worker's thread back at AboveNormal rather than leaving it at Lowest.
          Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;

          GaldalinTrace.WriteLine("Calling m_exitingDoWork.Set()");

          // Set in finally so ThreadStop wakes up on every exit path, including exceptions.
          m_exitingDoWork.Set();
        }
      }
    }

    public void ThreadStop()
    {
      using (FunctionTimer oFunctionTimer = new FunctionTimer())
      {
        try
        {
          // Returns at once without waiting when the worker is absent or not running.
          if (m_bgw != null && m_bgw.IsBusy)
          {
            m_bgw.CancelAsync();
            // Release a worker waiting on ProgressChangeCompleted so it can see the cancellation
            m_eventProgressChangeCompleted.Set();

            GaldalinTrace.WriteLine("Calling m_exitingDoWork.WaitOne()");

            // Waits without a timeout until ThreadDoWork finishes. The worker may be in a 250 ms
            // sleep or wait first, so stopping can take that long.
            m_exitingDoWork.WaitOne();
          }
        }
        catch (Exception e)
        {
          GaldalinTrace.WriteException(e);
          // Rethrown after logging, so stop failures reach the caller.
          throw;
        }
      }
    }

    #endregion
  }
}
