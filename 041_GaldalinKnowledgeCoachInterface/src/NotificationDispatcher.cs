using System;

using Galdalin.KnowledgeCoach.DataStore;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;
using System.IO;
using Galdalin.CommonLibrary.Xml;
using System.Threading;

namespace Galdalin.KnowledgeCoach.Interface
{
    #region Class NotificationDispatcher
    /// <summary>
    /// This class determines how refresh has to be notified based on the task the user tries to perform
    /// </summary>
    public class NotificationDispatcher : IDisposable
    {
        /// <summary>
        /// Every flag starts out true, so the first notification for each pane writes its file
        /// without waiting for the threshold.
        /// </summary>
        public NotificationDispatcher(WorkpaperDataStore workPaperDataStore)
        {
            WorkpaperDataStore = workPaperDataStore;

            //Initialize all the refresh flags to true
            WorkpaperRefreshNotification = true;
            ProgramStepPaneRefreshNotification = true;
            DiagnosticPaneRefreshNotification = true;
            RiskPaneRefreshNotification = true;
            RFSummaryRefreshNotification = true;

            //Initialize all the change counts to 0
            WorkpaperChangeCount = 0;
            ProgramStepPaneChangeCount = 0;
            DiagnosticPaneChangeCount = 0;
            RiskPaneChangeCount = 0;
        }

        public WorkpaperDataStore WorkpaperDataStore
        {
            get;
            set;
        }

        public bool WorkpaperRefreshNotification
        {
            get;
            set;
        }

        public bool ProgramStepPaneRefreshNotification
        {
            get;
            set;
        }

        public bool DiagnosticPaneRefreshNotification
        {
            get;
            set;
        }

        public bool RiskPaneRefreshNotification
        {
            get;
            set;
        }

        public bool RFSummaryRefreshNotification
        {
            get;
            set;
        }

        /// <summary>
        /// This property keeps track of how many times the workpaper has changed since the last refresh
        /// </summary>
        public int WorkpaperChangeCount
        {
            get;
            set;
        }

        /// <summary>
        /// This property keeps track of how many times the program step pane has changed since the last refresh
        /// </summary>
        public int ProgramStepPaneChangeCount
        {
            get;
            set;
        }

        /// <summary>
        /// This property keeps track of how many times the diagnostic pane has changed since the last refresh
        /// </summary>
        public int DiagnosticPaneChangeCount
        {
            get;
            set;
        }

        /// <summary>
        /// This property keeps track of how many times the risk pane has changed since the last refresh
        /// </summary>
        public int RiskPaneChangeCount
        {
            get;
            set;
        }

        /// <summary>
        /// Resets all the change counts and refresh flags to default values.
        /// i.e. change counts are set to 0 and refresh flags are set to false.
        /// </summary>
        public void Reset()
        {
            // Reset all the change counts
            ProgramStepPaneChangeCount = 0;
            // RFSummaryRefreshNotification is not cleared here. Once set, it stays true across
            // resets.
            ProgramStepPaneRefreshNotification = false;
            WorkpaperChangeCount = 0;
            WorkpaperRefreshNotification = false;
            DiagnosticPaneChangeCount = 0;
            DiagnosticPaneRefreshNotification = false;
            RiskPaneChangeCount = 0;
            RiskPaneRefreshNotification = false;
        }

        /// <summary>
        /// Checks the counts in a fixed order and writes the notification files that are due. The
        /// workpaper is notified first, so the diagnostic check below sees the count after
        /// NotifyWorkpaper has incremented it.
        /// </summary>
        public void DispatchNotification()
        {
            try
            {
                // If Any Counts has crossed the refresh threshold(minimum number of changes required for refresh)
                if (WorkpaperChangeCount >= WorkpaperDataStore.MinimumNumberOfChangesRequiredForRefresh)
                {
                    // Notify the whole workpaper to refresh
                    WorkpaperRefreshNotification = true;
                    // NotifyWorkpaper increments WorkpaperChangeCount again, so each dispatch past
                    // the threshold grows the count further until Reset. The pane notifications
                    // below increment their own counts the same way.
                    NotifyWorkpaper();
                }

                // The panes use a count above 0 rather than the threshold, so a single pane change
                // is enough to notify them.
                if (ProgramStepPaneChangeCount > 0)
                {
                    // Notify the program step pane to refresh
                    ProgramStepPaneRefreshNotification = true;
                    NotifyProgramStepPane();
                }
                if (DiagnosticPaneChangeCount > 0)
                {
                    // Enable the diagnostic pane refresh
                    DiagnosticPaneRefreshNotification = true;

                    // The diagnostic pane is notified one change earlier than the workpaper. For
                    // example, with a minimum of 5, it fires from a count of 4 while the workpaper
                    // waits for 5. A minimum of 0 or 1 makes this condition true for any
                    // non-negative count.
                    if (WorkpaperChangeCount >= (WorkpaperDataStore.MinimumNumberOfChangesRequiredForRefresh - 1))
                    {
                        // Notify the diagnostic log pane to refresh
                        NotifyDiagnosticPane();
                    }
                }
                if (RiskPaneChangeCount > 0)
                {
                    // Notify the risk pane to refresh
                    RiskPaneRefreshNotification = true;
                    NotifyRiskPane();
                }
                // This only sets the flag. The RF file is written when NotifyRFSummaryPane is
                // called separately, and that method never touches any change count.
                if (WorkpaperChangeCount >= WorkpaperDataStore.MinimumNumberOfChangesRequiredForRefresh)
                {
                    // Enable the summary pane refresh
                    RFSummaryRefreshNotification = true;
                }
            }
            catch (System.Exception exceptionObject)
            {
                GaldalinTrace.WriteException(exceptionObject);
            }
        }

        /// <summary>
        /// Increments the WorkpaperChangeCount and, if the
        /// WorkpaperRefreshNotification flag is set, notifies the components.
        /// </summary>
        public void NotifyWorkpaper()
        {
            try
            {
                // While rules are running, nothing is counted or written, so changes made during a
                // rule run never count toward the threshold.
                if (this.WorkpaperDataStore.BinderDataStore.IsRuleRunInProgress)
                {
                    return;
                }
                // First set the change count
                WorkpaperChangeCount++;

                // Check if WorkpaperRefreshNofification is set
                if (WorkpaperRefreshNotification == true)
                {
                    // Notify all the component
                    string filepath = Path.Combine(this.WorkpaperDataStore.BinderDataStore.Path,  "AutoRefreshNotification\\" + WorkpaperDataStore.InstanceID + ".xml");
                    NotifyComponents(filepath);
                }
            }
            catch (Exception exceptionObject)
            {
                GaldalinTrace.WriteException(exceptionObject);
            }
        }

        /// <summary>
        /// Increments the ProgramStepPaneChangeCount and, if the
        /// ProgramStepPaneRefreshNotification flag is set, notifies the components.
        /// </summary>
        public void NotifyProgramStepPane()
        {
            try
            {
                if (this.WorkpaperDataStore.BinderDataStore.IsRuleRunInProgress)
                {
                    return;
                }
                // First set the change count
                ProgramStepPaneChangeCount++;

                // Check if ProgramStepPaneRefreshNotification is set
                if (ProgramStepPaneRefreshNotification == true)
                {
                    // Notify all the component
                    string filepath = Path.Combine(this.WorkpaperDataStore.BinderDataStore.Path, "AutoRefreshNotification\\PS_" + WorkpaperDataStore.InstanceID +".xml");
                    NotifyComponents(filepath);
                }
            }
            catch (Exception exceptionObject)
            {
                GaldalinTrace.WriteException(exceptionObject);
            }
        }
        /// <summary>
        /// Increments the RiskPaneChangeCount and, if the
        /// RiskPaneRefreshNotification flag is set, notifies the components.
        /// </summary>
        public void NotifyRiskPane()
        {
            try
            {
                if (this.WorkpaperDataStore.BinderDataStore.IsRuleRunInProgress)
                {
                    return;
                }
                // First set the change count
                RiskPaneChangeCount++;

                // Check if RiskPaneRefreshNotification is set
                if (RiskPaneRefreshNotification == true)
                {
                    // Notify all the component
                    string filepath = Path.Combine(this.WorkpaperDataStore.BinderDataStore.Path, "AutoRefreshNotification\\Risk_" + WorkpaperDataStore.InstanceID + ".xml");
                    NotifyComponents(filepath);
                }
            }
            catch (Exception exceptionObject)
            {
                GaldalinTrace.WriteException(exceptionObject);
            }
        }

        public void NotifyDiagnosticPane()
        {
            try
            {
                if (this.WorkpaperDataStore.BinderDataStore.IsRuleRunInProgress)
                {
                    return;
                }
                //Increment the diagnostic pane change count
                DiagnosticPaneChangeCount++;

                //If diagnostic pane refresh flag is set
                if (DiagnosticPaneRefreshNotification == true)
                {
                    string diagnosticFilePath = Path.Combine(this.WorkpaperDataStore.BinderDataStore.Path,  "AutoRefreshNotification\\DG_" + WorkpaperDataStore.InstanceID + ".xml");
                    NotifyComponents(diagnosticFilePath);

                    // The shared dsdiagrefresh.xml file is only notified together with this
                    // instance's DG_ file, and only when the diagnostic flag is set.
                    NotifyDiagnosticSummary();
                }
            }
            catch (Exception exceptionObject)
            {
                GaldalinTrace.WriteException(exceptionObject);
            }
        }

        /// <summary>
        /// Marks the diagnostic summary notification file for refresh, retrying while the file is locked
        /// </summary>
        private void NotifyDiagnosticSummary()
        {
            try
            {
                string diagnosticFilePath = Path.Combine(this.WorkpaperDataStore.BinderDataStore.Path,  "AutoRefreshNotification\\dsdiagrefresh.xml");
                int retryAttempts = 0;
                while (true)
                {
                    try
                    {
                        // A missing summary file ends the loop immediately and is never retried;
                        // only IOExceptions lead to a retry.
                        if (File.Exists(diagnosticFilePath) == false)
                        {
                            return;
                        }
                        XmlDocument notificationDocument = new XmlDocument();
                        FileInfo fileInfo = new FileInfo(diagnosticFilePath);
                        bool isReadOnly = false;
                        isReadOnly = fileInfo.IsReadOnly;
                        if (isReadOnly)
                        {
                            // The read-only attribute is cleared on every attempt, before the
                            // stream is opened. A retry after a lock therefore sees the attribute
                            // as already cleared and records false as the original value.
                            fileInfo.IsReadOnly = false; // temporarily remove the read only attribute
                        }

                        using (FileStream notificationStream = new FileStream(diagnosticFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                        {
                            notificationDocument.Load(notificationStream);
                            // Only the root element's Refresh attribute is changed; the rest of
                            // the file is written back unchanged. A root without a Refresh
                            // attribute throws a NullReferenceException here, and that is not an
                            // IOException, so the outer handler logs it and no retry happens.
                            notificationDocument.DocumentElement.Attributes["Refresh"].Value = Boolean.TrueString;
                            notificationStream.Seek(0, SeekOrigin.Begin);
                            // Truncating before saving is needed because the new XML can be
                            // shorter than the old content. Without SetLength(0), bytes from the
                            // old file would be left after the new root element and the file would
                            // no longer parse.
                            notificationStream.SetLength(0);
                            notificationDocument.Save(notificationStream);
                            notificationStream.Close();
                            notificationStream.Dispose();
                            notificationDocument = null;
                        }
                        fileInfo.IsReadOnly = isReadOnly; // reset the read only attribute
                        break;
                    }
                    catch (IOException)
                    {
                        // The sleep-and-retry runs 7 times, so the whole wait is about 7 seconds.
                        // On the 8th IOException the loop gives up silently and the summary file
                        // is left unchanged. This blocks the calling thread for the full wait.
                        if (retryAttempts > 6)
                        {
                            break;
                        }
                        retryAttempts++;
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception exceptionObject)
            {
                GaldalinTrace.WriteException(exceptionObject);
            }
        }

        /// <summary>
        /// For notifying further notification for audit plan pane
        /// </summary>
        public void NotifyRFSummaryPane()
        {
            try
            {
                if (this.WorkpaperDataStore.BinderDataStore.IsRuleRunInProgress)
                {
                    return;
                }
                // Check if RFSummaryRefreshNotification is set
                if (RFSummaryRefreshNotification == true)
                {
                    // Notify all the component
                    string filepath = Path.Combine(this.WorkpaperDataStore.BinderDataStore.Path,  "AutoRefreshNotification\\RF_" + WorkpaperDataStore.InstanceID + ".xml");
                    NotifyComponents(filepath);
                }
            }
            catch (Exception exceptionObject)
            {
                GaldalinTrace.WriteException(exceptionObject);
            }
        }

        #region Interface Methods
        /// <summary>
        /// Dropping the store reference makes every later Notify call throw a
        /// NullReferenceException. Each method catches and logs it, so after Dispose these calls do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Release the workpaper data store reference
                WorkpaperDataStore = null;
            }
            catch (Exception exceptionObject)
            {
                GaldalinTrace.WriteException(exceptionObject);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Sets Refresh="True" on the root of an existing notification file so other views watching
        /// it reload. A missing file is a no-op. Unlike NotifyDiagnosticSummary, a locked file is
        /// not retried: the IOException is logged and the notification is lost.
        /// </summary>
        private void NotifyComponents(string autoRefreshNotificationPath)
        {
            try
            {
                if (File.Exists(autoRefreshNotificationPath) == false)
                {
                    return;
                }
                XmlDocument notificationDocument = new XmlDocument();
                FileInfo fileInfo = new FileInfo(autoRefreshNotificationPath);
                bool isReadOnly = false;
                isReadOnly = fileInfo.IsReadOnly;
                if (isReadOnly)
                {
                    fileInfo.IsReadOnly = false; // temporarily remove the read only attribute
                }

                // FileShare.ReadWrite lets other open views keep reading or writing this file
                // while it is rewritten. Read-write access with FileMode.Open never creates the
                // file; a missing file has already returned above.
                using ( FileStream notificationStream = new FileStream(autoRefreshNotificationPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    notificationDocument.Load(notificationStream);
                    notificationDocument.DocumentElement.Attributes["Refresh"].Value = Boolean.TrueString;
                    notificationStream.Seek(0, SeekOrigin.Begin);
                    notificationStream.SetLength(0);
                    notificationDocument.Save(notificationStream);

                    notificationStream.Close();
                    notificationStream.Dispose();

                    notificationDocument = null;
                }
                // This restores the attribute the file had before. If an exception is thrown after
                // the attribute was cleared, the file stays writable, because this line is
                // skipped.
                fileInfo.IsReadOnly = isReadOnly; // reset the read only attribute
            }
            catch (Exception exceptionObject)
            {
                GaldalinTrace.WriteException(exceptionObject);
            }
        }

        #endregion

    }
    #endregion


}
