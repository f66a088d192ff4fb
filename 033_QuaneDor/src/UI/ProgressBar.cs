/*
 * Runs a bulk binder deletion on a background worker and shows its progress in a small fixed
 * dialog. When the form loads it sizes the progress control to the selected-row count and starts
 * the worker. The worker opens a deletion log and writes a header and the filter criteria. It then
 * walks the grid's selected rows, locking, deleting and unlocking each binder and logging one
 * entry per row. Progress updates are passed to the UI thread through Invoke. When the worker
 * finishes, the completion handler reads the success and failure counters, hides this form and
 * shows the summary dialog.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using PFXPPROXYLib;
using DevExpress.XtraGrid.Views.Grid;
using QuaneDor.Business;

namespace QuaneDor.UI
{
    public class ProgressBar : Form
    {
        /// <summary>
        /// One business-layer instance serves every row, both to build the binder path and to
        /// delete binders and empty clients.
        /// </summary>
        private readonly BinderOperations _boBinder = new BinderOperations();
        /// <summary>
        /// Snapshot of the static selected-row count, taken at construction; it is the total for
        /// the progress bar, the label and the log header.
        /// </summary>
        private readonly int _iBinderCount;
        /// <summary>
        /// The worker thread writes the two counters and the completion handler reads them
        /// afterwards, so nothing reads them while the loop is running.
        /// </summary>
        private int _bdBinderFailed;
        private int _bdBinderSuccessful;
        /// <summary>
        /// Set by the worker before the log is opened and later handed to the completion dialog, so
        /// the dialog receives the name even if log creation failed.
        /// </summary>
        private string _strLogFileName;
        /// <summary>
        /// Logged with every row. It is only reassigned when empty-client deletion is on, so a row
        /// can carry the previous row's outcome.
        /// </summary>
        private string _strDeleteClients = "Not applicable";

        private System.ComponentModel.IContainer components = null;
        private Label lblProgress;
        private System.ComponentModel.BackgroundWorker bgwDeletionProgress;
        private Galdalin.CommonControls.ProgressBarUserControl pbcProgress;

        public ProgressBar()
        {
            // BinderOperations.SelectedRows must already be set when this form is constructed,
            // because later changes are not seen here.
            _iBinderCount = BinderOperations.SelectedRows;
            _strLogFileName = "";
            InitializeComponent();
        }

        /// <summary>
        /// The caller must set both grid properties before the form loads, because the worker reads
        /// them as soon as Load starts it.
        /// </summary>
        public GridView GvBinders { get; set; }
        public GridCheckMarksSelection GvSelection { get; set; }

        //This is a separate worker thread
        private void bgwDeletionProgress_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            using (new FunctionTimer())
            {
                DataRowView drvEngagementInfo = null;
                int iEmptyClientsSuccessful = 0;
                int iEmptyClientsFailed = 0;

                try
                {
                    // The name is built from the current local time to the minute, so two runs in
                    // the same minute produce the same file name.
                    _strLogFileName = "Delete Binders Log " + DateTime.Now.ToString("MMddyyyyHHmm") + ".log";
                    // Removes any slash from the formatted name, so Path.Combine joins it as a
                    // single file name under the output folder.
                    _strLogFileName = _strLogFileName.Replace("/", "");
                    BinderDeletionLog.LogStream = new FileLogStream(Path.Combine(Program.OutputPath, _strLogFileName));

                    // If the log cannot be initialised, every selected binder is counted as failed
                    // and the worker returns without deleting anything; RunWorkerCompleted still
                    // fires and reports that count.
                    if (BinderDeletionLog.LogInit() == false)
                    {
                        _bdBinderFailed = _iBinderCount;
                        GaldalinTrace.WriteLine("Unable to create Log File " + Path.Combine(Program.OutputPath, _strLogFileName));
                        return;
                    }

                    // bResults is the negation of each log call's result, so it turns true on the
                    // first header write that fails. From then on the remaining header writes are
                    // skipped, and the loop below stops at the first selected row.
                    var bResults = false;

                    //Write header of the log information
                    if (bResults == false) bResults = !BinderDeletionLog.LogConversionStarted();
                    if (bResults == false) bResults = !BinderDeletionLog.LogLoginName(Program.LoggedInUserFullName);
                    if (bResults == false) bResults = !BinderDeletionLog.LogComputerName(Environment.MachineName);
                    if (bResults == false) bResults = !BinderDeletionLog.LogBinderCount(_iBinderCount);

                    //Write filter criteria information to the log file
                    if (bResults == false) bResults = !BinderDeletionLog.LogBinderInclude(BinderOperations.BinderTypes);
                    if (bResults == false) bResults = !BinderDeletionLog.LogBinderDateRange(BinderOperations.DateRange);
                    if (bResults == false) bResults = !BinderDeletionLog.LogBinderStartDate(BinderOperations.FilterStartDate);
                    if (bResults == false) bResults = !BinderDeletionLog.LogBinderEndDate(BinderOperations.FilterEndDate);

                    // Counts processed selected rows, independent of their grid position; for
                    // example, with selected rows at positions 2, 5 and 9 the bar receives 1, 2
                    // and 3.
                    int progressCounter = 0;

                    //Delete all the selected binders from the GridView
                    for (var iRowCounter = 0; iRowCounter < GvBinders.RowCount; iRowCounter++)
                    {
                        if (GvSelection.IsRowSelected(iRowCounter))
                        {
                            try
                            {
                                drvEngagementInfo = (DataRowView)GvBinders.GetRow(iRowCounter);

                                // The row is read before this check, so if a header write failed,
                                // the outer catch still knows nothing about this row, and the
                                // finally below still advances progress once.
                                if (bResults)
                                    break;

                                //DELETE the binder after we have checked to see if the user can lock it. We will release the lock after the binder is deleted.
                                var sDeleteErrorText = "Failed to delete binder due to uknown reason";
                                // The full path is the CFR folder returned for the CFR GUID
                                // followed by the binder GUID in braces format.
                                var sBinderPath = _boBinder.GetCfrPath(drvEngagementInfo["CFR_GUID"].ToString()) +
                                                 ((Guid)drvEngagementInfo["Binder_GUID"]).ToString("B");
                                
                                var bdBinder = new CPFXLock();
                                var sNameBinderCheckedOut = "";

                                // Deletion is only attempted when LockBinder returns 1; any other
                                // value is logged as the binder being locked by another user.
                                if (bdBinder.LockBinder(drvEngagementInfo["Binder_GUID"].ToString(),
                                                        drvEngagementInfo["CFR_GUID"].ToString(),
                                                        Guid.Empty.ToString(), Program.LoggedInUserFullName,
                                                        Environment.MachineName, "", 0, ref sNameBinderCheckedOut) ==
                                    1)
                                {
                                    try
                                    {
                                        // The deletion call returns false on failure, which
                                        // increments the failure counter and logs the fixed
                                        // unknown-reason text.
                                        if (_boBinder.DeleteBinders(drvEngagementInfo["Binder_GUID"].ToString(),
                                                                    drvEngagementInfo["CFR_GUID"].ToString(),
                                                                    sBinderPath))
                                        {
                                            //Delete empty clients
                                            if (BinderOperations.EmptyClients)
                                            {
                                                // The empty-client result is converted to text and
                                                // parsed. A positive number counts as success, and
                                                // zero or negative as failure. Non-numeric text
                                                // throws FormatException, which the outer catch
                                                // turns into one failure and ends the loop.
                                                if (Int32.Parse(
                                                        _boBinder.DeleteEmptyClients(drvEngagementInfo["CFR_GUID"].ToString(),
                                                                                  drvEngagementInfo["Client_GUID"]
                                                                                      .ToString())
                                                            .ToString()) > 0)
                                                {
                                                    iEmptyClientsSuccessful++;
                                                    _strDeleteClients = "Successful";
                                                }
                                                else
                                                {
                                                    iEmptyClientsFailed++;
                                                    _strDeleteClients = "Failed";
                                                }
                                            }

                                            // The counter is incremented before the log call, so
                                            // each entry shows running totals that include the
                                            // current row.
                                            _bdBinderSuccessful++;
                                            BinderDeletionLog.LogBinderDeletion("Successful", "",
                                                                      drvEngagementInfo["ClientName"].ToString(),
                                                                      drvEngagementInfo["ClientID"].ToString(),
                                                                      drvEngagementInfo["Client_GUID"].ToString(),
                                                                      _strDeleteClients,
                                                                      drvEngagementInfo["BinderName"].ToString(),
                                                                      drvEngagementInfo["BinderIndex"].ToString(),
                                                                      drvEngagementInfo["Binder_GUID"].ToString(),
                                                                      drvEngagementInfo["PeriodEndDate"].ToString(),
                                                                      _bdBinderSuccessful.ToString(),
                                                                      _bdBinderFailed.ToString(),
                                                                      iEmptyClientsSuccessful.ToString(),
                                                                      iEmptyClientsFailed.ToString());
                                        }
                                        else
                                        {
                                            _bdBinderFailed++;
                                            BinderDeletionLog.LogBinderDeletion("Unsuccessful", sDeleteErrorText,
                                                                      drvEngagementInfo["ClientName"].ToString(),
                                                                      drvEngagementInfo["ClientID"].ToString(),
                                                                      drvEngagementInfo["Client_GUID"].ToString(),
                                                                      _strDeleteClients,
                                                                      drvEngagementInfo["BinderName"].ToString(),
                                                                      drvEngagementInfo["BinderIndex"].ToString(),
                                                                      drvEngagementInfo["Binder_GUID"].ToString(),
                                                                      drvEngagementInfo["PeriodEndDate"].ToString(),
                                                                      _bdBinderSuccessful.ToString(),
                                                                      _bdBinderFailed.ToString(),
                                                                      iEmptyClientsSuccessful.ToString(),
                                                                      iEmptyClientsFailed.ToString());
                                        }
                                    }
                                    finally
                                    {
                                        // The lock is released in finally, so it is dropped even
                                        // when deletion or logging throws.
                                        bdBinder.UnlockBinder();
                                    }
                                }
                                else
                                {
                                    // When the lock is refused, the row is counted as failed, and
                                    // the delete and unlock calls are both skipped.
                                    _bdBinderFailed++;
                                    BinderDeletionLog.LogBinderDeletion("Unsuccessful",
                                                              "Failed to delete binder because it was locked for use by another user",
                                                              drvEngagementInfo["ClientName"].ToString(),
                                                              drvEngagementInfo["ClientID"].ToString(),
                                                              drvEngagementInfo["Client_GUID"].ToString(), _strDeleteClients,
                                                              drvEngagementInfo["BinderName"].ToString(),
                                                              drvEngagementInfo["BinderIndex"].ToString(),
                                                              drvEngagementInfo["Binder_GUID"].ToString(),
                                                              drvEngagementInfo["PeriodEndDate"].ToString(),
                                                              _bdBinderSuccessful.ToString(),
                                                              _bdBinderFailed.ToString(), iEmptyClientsSuccessful.ToString(),
                                                              iEmptyClientsFailed.ToString());
                                }
                            }
                            finally
                            {

                                // The finally block advances progress even when the row throws.
                                // The exception then reaches the outer catch, which ends the whole
                                // loop.
                                UpdateProgressBar(++progressCounter);

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception anywhere in the run adds exactly one failure and stops
                    // processing. The last row read is logged again with the exception message;
                    // that row may already have its own entry.
                    _bdBinderFailed++;
                    if (drvEngagementInfo != null)
                    {
                        BinderDeletionLog.LogBinderDeletion("Unsuccessful", ex.Message,
                                                  drvEngagementInfo["ClientName"].ToString(),
                                                  drvEngagementInfo["ClientID"].ToString(),
                                                  drvEngagementInfo["Client_GUID"].ToString(), _strDeleteClients,
                                                  drvEngagementInfo["BinderName"].ToString(),
                                                  drvEngagementInfo["BinderIndex"].ToString(),
                                                  drvEngagementInfo["Binder_GUID"].ToString(),
                                                  drvEngagementInfo["PeriodEndDate"].ToString(),
                                                  _bdBinderSuccessful.ToString(), _bdBinderFailed.ToString(),
                                                  iEmptyClientsSuccessful.ToString(), iEmptyClientsFailed.ToString());
                    }
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// RunWorkerCompleted is raised after DoWork returns, so the counters are final when it
        /// reads them. Hide keeps this form off screen while the summary dialog is shown modally,
        /// and Close follows once that dialog is dismissed.
        /// </summary>
        private void bgwDeletionProgress_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            using (new FunctionTimer())
            {

                try
                {
                    Hide();
                    var frmBinderDeletionComplete = new BinderDeletionComplete
                    {
                        LogName = _strLogFileName,
                        LogLocation = Program.OutputPath,
                        FailedBd = _bdBinderFailed,
                        SuccessfulBd = _bdBinderSuccessful
                    };
                    frmBinderDeletionComplete.ShowDialog();
                    Close();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Load is the only place the worker is started, so opening the form with ShowDialog begins
        /// deletion straight away.
        /// </summary>
        private void ProgressBar_Load(object sender, EventArgs e)
        {
            try
            {
                using (new FunctionTimer())
                {
                    // The second argument, the selected-row count, sets the range end of the
                    // progress control.
                    pbcProgress.ResetProgressStatus(1, _iBinderCount, 1);
                    pbcProgress.Visible = true;
                    bgwDeletionProgress.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        internal delegate void DelegateUpdateProgressBar(int iMinProgressRange);

        /// <summary>
        /// Invoked from the worker thread. Invoke re-enters this method on the UI thread and blocks
        /// the worker until the controls are updated.
        /// </summary>
        private void UpdateProgressBar(int iIncrement)
        {
            using (new FunctionTimer(iIncrement.ToString()))
            {

                try
                {
                    if (InvokeRequired)
                    {
                        Invoke(new DelegateUpdateProgressBar(UpdateProgressBar), new object[] { iIncrement });
                    }
                    else
                    {
                        // For example, with 4 selected binders the second processed row shows
                        // "Deleting 2 of 4 binders".
                        pbcProgress.ResetProgressStatus(0, _iBinderCount, iIncrement);
                        lblProgress.Text = "Deleting " + iIncrement + " of " + _iBinderCount + " binders";
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer wiring connects the worker's DoWork and RunWorkerCompleted handlers and the
        /// form's Load handler. ControlBox is false, so the user cannot close the dialog while the
        /// worker runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProgress = new System.Windows.Forms.Label();
            this.bgwDeletionProgress = new System.ComponentModel.BackgroundWorker();
            this.pbcProgress = new Galdalin.CommonControls.ProgressBarUserControl();
            this.SuspendLayout();
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(12, 12);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(129, 13);
            this.lblProgress.TabIndex = 1;
            this.lblProgress.Text = "Binder deletion progress...";
            // 
            // bgwDeletionProgress
            // 
            this.bgwDeletionProgress.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDeletionProgress_DoWork);
            this.bgwDeletionProgress.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwDeletionProgress_RunWorkerCompleted);
            // 
            // pbcProgress
            // 
            this.pbcProgress.Location = new System.Drawing.Point(12, 34);
            this.pbcProgress.Name = "pbcProgress";
            this.pbcProgress.Size = new System.Drawing.Size(366, 28);
            this.pbcProgress.TabIndex = 2;
            // 
            // ProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 74);
            this.ControlBox = false;
            this.Controls.Add(this.pbcProgress);
            this.Controls.Add(this.lblProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProgressBar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Delete Binders Utility";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ProgressBar_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
