using Galdalin.CommonLibrary.Tracing;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
   internal class DeferredTipRefreshThread
   {
      // Public properties;
      public long Requests { get { return m_nRequests;} }
      public AutoResetEvent ProgressChangeCompleted { get { return m_eventProgressChangeCompleted; } }
      public int ManagedThreadId { get { return m_nManagedThreadId; } }
	  public bool RefreshNeeded              // Is a refresh of the visible column cells needed?
	  {
		 get
		 {
			bool bRefreshNeeded = false;
			// We have two sequences of events that we are trying to coordinate here:
			// 1) The RefreshNeeded flag must be set to true by the main[form] thread to indicate
			//    that a refresh request has been posted to the background thread.
			// 2) After waiting for some time (this prevents continuous receiving of refresh
			//    requests from doing additional unnecessary refreshes) the background thread
			//    does a refresh with whatever refresh requests have been posted.
			//
			// Note that if the background thread cannot get control to do (2), we should NOT
			// do the refresh ourselves. Allowing the background thread to finish the overhead
			// ensures that we do it as soon as possible.

			if (m_bgw != null   &&
				m_bgw.IsBusy    &&
				!m_bgw.CancellationPending   )
			{
			   try
			   {
				  // The getter reads the flag and time without taking the mutex, so a read may see
				  // a time from a concurrent write.
				  if (m_bgw != null)
				  {
					 if (m_bgw.IsBusy)
					 {
						if (!m_bgw.CancellationPending)
						{
						   if (m_bRefreshNeeded)
						   {
							  // A request made at time T is only reported once the clock passes T
							  // + 500 ms, and every new request pushes that time forward, so a
							  // burst yields one refresh after the last input.
							  if (DateTime.Now > m_dtProcessRequestAt)
							  {
								 bRefreshNeeded = true;
							  }
						   }
						}
					 }
				  }
			   }
			   catch (Exception ex)
			   {
				  GaldalinTrace.WriteException(ex);
			   }
			}

            return bRefreshNeeded;
		 }
		 set
		 {
         using (FunctionTimer ftSetData = new FunctionTimer(TraceLevel.Debug, value.ToString(), "Thread " + this.ManagedThreadId.ToString()))
         {
            if (m_bgw != null)
            {
               if (m_bgw.IsBusy)
               {
                  if (!m_bgw.CancellationPending)
                  {
                     // If the mutex is not obtained within 1000 ms the request is dropped and only
                     // traced; the caller gets no signal.
                     if (m_mutexRefreshNeeded.WaitOne(DEFAULT_REFRESH_NEEDED_MUTEX_TIMEOUT, false))
                     {
                        try
                        {
                           // Busy and cancellation state can change while waiting for the mutex,
                           // so they are checked again before writing.
                           if (m_bgw != null)
                           {
                              if (m_bgw.IsBusy)
                              {
                                 if (!m_bgw.CancellationPending)
                                 {
                                    m_bRefreshNeeded = value;
                                    if (m_bRefreshNeeded)
                                    {
                                       // Each true assignment restarts the 500 ms delay from now,
                                       // e.g. requests at 0 ms and 300 ms move the refresh point
                                       // from 500 ms to 800 ms.
                                       m_dtProcessRequestAt = DateTime.Now.AddMilliseconds(m_nProcessRequestWaitTime);
                                       GaldalinTrace.WriteLine(TraceLevel.Debug, "DeferredTaskPaneRefreshThread.RefreshNeeded AFTER " + m_dtProcessRequestAt.ToString());
                                       m_nRequests++;
                                    }
                                    else
                                    {
                                       // Setting false clears the pending count, so Requests
                                       // counts only the requests since the last reset.
                                       m_nRequests = 0;
                                    }
                                 }
                              }
                           }
                        }
                        catch (Exception ex)
                        {
                           GaldalinTrace.WriteException(ex);
                        }
                        finally
                        {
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
		 }
	  }

      #region Private constants
      /// <summary>
      /// Milliseconds the delay is pushed out from the latest request, not the first.
      /// </summary>
      private const int m_nProcessRequestWaitTime = 500; // Time to delay after first request is received to assure caller's operation is complete
      private const int DEFAULT_REFRESH_NEEDED_MUTEX_TIMEOUT = 1000; // Milliseconds to wait for m_mutexRefreshNeeded
      #endregion

      // Private data
      long m_nRequests = 0;
      /// <summary>
      /// Zero until ThreadDoWork starts on the worker thread.
      /// </summary>
      int m_nManagedThreadId = 0;
      System.ComponentModel.BackgroundWorker m_bgw = null;                               // Contains the background worker
      bool m_bRefreshNeeded = false;                                                     // RefreshCells request has been received
      Mutex m_mutexRefreshNeeded = null;                                                 // Mutex for access to m_bRefreshNeeded
      System.Threading.ManualResetEvent m_exitingDoWork = new ManualResetEvent(false);   // ThreadDoWork() is exiting
      DateTime m_dtProcessRequestAt = DateTime.MinValue;                                 // Process the request at this time
      AutoResetEvent m_eventProgressChangeCompleted = new AutoResetEvent(false);         // Initial state = not signaled

      #region Constructors and destructors
      public DeferredTipRefreshThread(Control ctrlHost, System.ComponentModel.ProgressChangedEventHandler hProgressChangedEventHandler)
      {
         using (FunctionTimer ftConstructor = new FunctionTimer())
         {
            try
            {
               // We need to create the background worker here so it will not be created on the TASK thread;
               // (a) we must create an event handler for the DoWork event and (b) CrossThread exceptions could occur with ctrlMyHost.BeginInvoke.
               m_bgw = new System.ComponentModel.BackgroundWorker();
               m_bgw.WorkerReportsProgress = true;
               m_bgw.WorkerSupportsCancellation = true;
               m_bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ThreadDoWork);
               // The handler runs on the UI thread and must call ProgressChangeCompleted.Set()
               // after each refresh.
               m_bgw.ProgressChanged += hProgressChangedEventHandler;
               m_mutexRefreshNeeded = new Mutex();
               // RunWorkerAsync is posted to the host control's thread so ProgressChanged is
               // raised on that thread; the host's handle must exist or BeginInvoke throws.
               ctrlHost.BeginInvoke(new MethodInvoker(m_bgw.RunWorkerAsync));
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }
      #endregion

      #region Background Task
      private void ThreadDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
      {
         using (FunctionTimer ftThreadDoWork = new FunctionTimer())
         {
            try
            {
               System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
               m_nManagedThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
               System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
               // IsBusy is true for the whole of DoWork, so in practice only cancellation ends
               // this loop.
               while (worker.IsBusy && !worker.CancellationPending)
               {
                  System.Threading.Thread.Sleep(250); // Check for pending requests every 250 milliseconds
                  while (RefreshNeeded && worker.IsBusy && !worker.CancellationPending)
                  {
                     // After waiting a bit, while the user is finished busily inputting stuff, do processing

                     // Report progress to the progress changed event handler
                     worker.ReportProgress(0);
                     // Wait for ProgressChanged method complete before doing another
                     ProgressChangeCompleted.WaitOne();
                     // Leaves the inner loop after one report so the outer loop sleeps 250 ms
                     // before checking RefreshNeeded again; the inner while acts as an if.
                     break;
                  }
               }
               // Marks the run as cancelled whenever the loop ends, whether by cancellation or
               // otherwise.
               e.Cancel = true;
            }
            catch (System.Threading.ThreadAbortException taEx)
            {
               GaldalinTrace.WriteException(taEx);
               // Cancels the abort so the finally block still signals m_exitingDoWork and
               // ThreadStop is released.
               System.Threading.Thread.ResetAbort();
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
            }
            finally
            {
               // The pooled thread is returned with this priority rather than the one it started
               // with.
               System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.AboveNormal;
               GaldalinTrace.WriteLine("Calling m_exitingDoWork.Set()");
               // Always set, even on exceptions, because ThreadStop waits on this event without a
               // timeout.
               m_exitingDoWork.Set();
            }

         }
      }
      #endregion

      #region Terminate background thread
      /// <summary>
      /// Blocks the caller until the worker loop exits; it can take up to about 250 ms, longer if a
      /// ProgressChanged handler has not completed.
      /// </summary>
      public void ThreadStop()
      {
         using (FunctionTimer ftThreadStop = new FunctionTimer())
         {
            try
            {
               if (m_bgw != null)
               {
                  if (m_bgw.IsBusy)
                  {
                     m_bgw.CancelAsync();
                     // Release a worker waiting on ProgressChangeCompleted so it can see the cancellation
                     m_eventProgressChangeCompleted.Set();
                     // Wait for ThreadDoWork to finish
                     GaldalinTrace.WriteLine("Calling m_exitingDoWork.WaitOne()");
                     // ProgressChangeCompleted is set above, so a worker waiting on it is released
                     // even when this runs on the UI thread.
                     m_exitingDoWork.WaitOne();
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
      #endregion
   }
}
