/*
 * Starts a Windows Forms admin utility: it sets the culture, refuses to run if another copy is
 * open or Admin is not installed, then asks for credentials against the local database server. The
 * logged-in staff and the chosen server are kept in static properties, so the login in Main must
 * finish before LaunchOnAuthentication reads them. The admin view opens only for staff in the
 * admin rights group. Exceptions are traced at every level, but only Main also shows them to the
 * user.
 */
using System;
using System.Windows.Forms;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Commands;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Facade;
using Galdalin.Engagement.Infrastructure;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;

namespace AdminViews
{
    [ExceptionTrace]
    class Program
    {
        public const string UtilityName = "AdminViews";
        public const string UtilityTitle = "Admin Views Utility";
        public const string UtilityLabel1 = "Enter Engagement Admin credentials:";
        public const string UtilityLabel2 = "";

        /// <summary>
        /// Fixed name that ValidateStartup passes to the running-instance check, so every copy of
        /// the utility must use the same value for the check to find the other copy.
        /// </summary>
        public const string AdminViewsMutexName = "{CF1EE65D-5DFE-489B-A0FC-52CA0466797E}";

        private static IStaffEntity _loginStaff;
        public static IStaffEntity LoginStaff { get { return _loginStaff; } set { _loginStaff = value; } }

        private static string _staffFullname;
        public static string LoggedInUserFullName { get { return _staffFullname; } set { _staffFullname = value; } }

        private static string _selectedServer;
        public static string SelectedServer { get { return _selectedServer; } set { _selectedServer = value; } }

        [STAThread]
        [FunctionTrace]
        private static void Main()
        {
            try
            {
                Localization.SetCulture();

                if (ValidateStartup())
                {
                    // Initialize to blank value in case last execution left an invalid computer name
                    DataContext.SingletonSqlComputerName = null;

                    // The dialog has a cancel button, and a null result later skips both branches
                    // in LaunchOnAuthentication, so nothing opens and no message appears.
                    LoginStaff = LoginCommand.Invoke(AdminRegistryLocalMachine.LocalDbServer, cancelButtonVisible: true, labelText1: UtilityLabel1, labelText2: UtilityLabel2, formTitle: UtilityTitle);
                    // The server picked in the dialog is read afterwards from the command's static
                    // property, not from the returned staff.
                    SelectedServer = LoginCommand.SelectedServer;

                    //Load admin
                    LaunchOnAuthentication(LoginStaff);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message);
            }
        }

        [FunctionTrace]
        private static void LaunchOnAuthentication(IStaffEntity loggedInStaff)
        {
            try
            {
                // The context is disposed when the block ends, including when the admin view
                // throws.
                using (IContext cafeContext = Context.Instance)
                {
                    // These static settings must be set before AdminViewFacade.Invoke, which
                    // receives the same values.
                    DataContext.SingletonIsCentral = true;
                    DataContext.SingletonSqlComputerName = SelectedServer;

                    // Membership is decided by the staff group id alone, so non-admin accounts
                    // that log in successfully still get only the error message.
                    if (loggedInStaff != null && loggedInStaff.StaffGroup.StaffGroupId == Constants.AdminStaffGroupRightsId)
                    {
                        AdminViewFacade.Invoke(DataContext.SingletonSqlComputerName, DataContext.SingletonIsCentral, loggedInStaff.StaffGuid);
                    }
                    else if (loggedInStaff != null)
                    {
                        // User is valid, but is not a member of Admin StaffGroup
                        AppMessageBox.Show("You need Admin group rights in order to use this utility.  Contact your administrator.", UtilityTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is traced and then swallowed, so the user sees no message, unlike
                // the handler in Main.
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                // Runs even on failure, so the central flag never stays true after this method
                // returns.
                DataContext.SingletonIsCentral = false;
            }
        }

        [FunctionTrace]
        private static bool ValidateStartup()
        {
            // Starts as false, so an exception thrown during the checks also blocks startup.
            var isSuccessful = false;

            try
            {
                // Check if this utility is already running.
                if (AppUtils.IsCurrentAppRunning(AdminViewsMutexName))
                {
                    MessageBox.Show("Another instance of Admin Views Utility is open. Please close that instance and try again.", UtilityTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (string.IsNullOrEmpty(AdminRegistryLocalMachine.AppPath))
                {
                    // If Admin is not installed, it is not expected to have the local Sql instance.
                    MessageBox.Show("Engagement Admin must be installed to run this utility.", UtilityTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    isSuccessful = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return isSuccessful;
        }
    }
}
