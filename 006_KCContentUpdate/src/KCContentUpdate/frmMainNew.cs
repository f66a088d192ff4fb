/*
 * Runs a content update as soon as the form loads, then closes the form. StartUpdate checks the
 * database connection, stops the service process if it is running, applies the patch steps, and
 * restarts the service if it had been running. The static PatchExecutor.ErrorOccurred flag is
 * reset before the run, set on any failure, and read afterwards to pick the result message. A
 * process name containing "SILENT" hides the form and suppresses result messages.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using KCContentUpdate.Properties;

namespace KCContentUpdate
{
    public partial class frmMainNew : Form
    {
        private bool IsSilent = false;
        public frmMainNew()
        {
            InitializeComponent();
            // The check ignores case, so a process named "KCContentUpdateSilent" runs in silent
            // mode.
            IsSilent = Process.GetCurrentProcess().ProcessName.Trim().ToUpper().Contains("SILENT");
        }
        private void frmMainNew_Shown(object sender, EventArgs e)
        {
            if (IsSilent)
            {
                this.Visible = false;
                this.Opacity = 100;
            }
        }
        private void frmMainNew_Load(object sender, EventArgs e)
        {
            try
            {
                if (IsSilent)
                {
                    // Zero opacity keeps the form from showing while the update runs inside Load.
                    this.Opacity = 0;
                }
                // The flag is static, so it is cleared here; otherwise an earlier failure would
                // change this run's message.
                PatchExecutor.ErrorOccurred = false;
                StartUpdate();
                if (!IsSilent)
                {
                    if (PatchExecutor.ErrorOccurred == false)
                        MessageBox.Show("Update ran successfully.", Resources.Meg_Caption, MessageBoxButtons.OK);
                    else
                        MessageBox.Show("Update ran successfully with error.", Resources.Meg_Caption, MessageBoxButtons.OK);
                }
                this.Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        private void StartUpdate()
        {
            CommonFunctions.StartLog();
            bool isStarted = false;
            try
            {

                if (!PatchExecutor.CheckDBConnection())
                {
                    PatchExecutor.ErrorOccurred = true;
                    return;
                }
                // Remembering the prior state means the service is restarted only if it was
                // running before.
                isStarted = CommonFunctions.IsEngagementRunning();
                if (isStarted)
                {
                    CommonFunctions.ShutDownServiceProcess();
                    CommonFunctions.LogInfo("Shutdown service process");
                }

                PatchExecutor.ExecuteUpdatesFromXML();
                PatchExecutor.DeleteKCDuplicateGuidWorkpapers();
                PatchExecutor.DeleteExtensions();
                PatchExecutor.RepairKCAppAndContentVersionInTitles();

                if (isStarted)
                {
                    CommonFunctions.HostServiceProcess();
                    CommonFunctions.LogInfo("Host service process");
                }
            }
            catch (Exception ex)
            {
                if (!IsSilent)
                    MessageBox.Show(ex.Message);
                CommonFunctions.LogInfo(ex.Message);
                PatchExecutor.ErrorOccurred = true;
                // The service is restarted on failure too, so a failed patch does not leave it
                // stopped.
                if (isStarted)
                {
                    CommonFunctions.HostServiceProcess();
                    CommonFunctions.LogInfo("Host service process");
                }
            }
            CommonFunctions.EndLog();
        }
    }
}
