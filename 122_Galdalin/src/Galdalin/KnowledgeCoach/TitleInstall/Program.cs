/*
 * Starts the title installer only when CommonFunctions reports a non-empty installed KC version,
 * and chooses the identity the Install form runs under; otherwise it shows an error and exits.
 */
using System;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(params string[] staffid)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (CommonFunctions.GetKCInstalledVersion() == string.Empty)
            {
                MessageBox.Show(ResourceHelper.GetString("msg_kcnotinstalled"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            bool blnEngagementRunning = CommonFunctions.IsEngagementRunning();
            bool blnSupportEnabled = CommonFunctions.IsSupportEnabled();

            // A staff ID passed on the command line is used only while an engagement is running;
            // otherwise the support setting or the login dialog decides.
            if (staffid.Length > 0 && !string.IsNullOrEmpty(staffid[0]) && blnEngagementRunning)
            {
                CommonFunctions.LoggedInFromOutside = true;
                Application.Run(new Install(staffid[0]));
            }
            else if (blnSupportEnabled)
            {
                // With support enabled, the dialog is skipped and the fixed support identity is
                // used.
                Application.Run(new Install("support"));
            }
            else
            {
                Login login = new Login();

                // Closing the dialog, or an empty StaffID after OK, ends the program without
                // opening the Install form.
                if (login.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(login.StaffID))
                    {
                        Application.Run(new Install(login.StaffID));
                    }
                }
            }

        }
    }
}
