/*
 * Shows a login prompt against the local database server and keeps the returned staff entity in a
 * static property. The login is accepted only if that staff member's group id equals the admin
 * staff group id. Authenticate catches any exception, traces it, shows its message and returns
 * false. While the group check runs, DataContext.SingletonIsCentral is set to true, and the
 * finally block sets it back to false on every path.
 */
using CFRBinderCleanUp.ViewData;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Commands;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.Data;
using System;
using System.Windows.Forms;


namespace CFRBinderCleanUp.BL.Authentication
{
    public class Authenticator
    {
        public const string UtilityTitle = "CFR Binder Clean Up Utility";
        public const string UtilityLabel1 = "Enter Engagement Admin credentials:";
        public const string UtilityLabel2 = "";

        /// <summary>
        /// Static, so every instance shares it; it stays set to whatever the login returned, even
        /// when the group check rejects the user or the login returned null.
        /// </summary>
        public static IStaffEntity LoginStaff { get; set; }
        
        public bool Authenticate()
        {
            try
            {
                LoginStaff = LoginCommand.Invoke(AdminRegistryLocalMachine.LocalDbServer, true, UtilityTitle, UtilityLabel1, "", false);
                return LaunchOnAuthentication(LoginStaff);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message);
            }
            return false;
        }

        private bool LaunchOnAuthentication(IStaffEntity loggedInStaff)
        {
            try
            {
                // Set before the null check, so the finally block still resets it when the method
                // returns early.
                DataContext.SingletonIsCentral = true;

                if (loggedInStaff == null)
                {
                    return false;
                }

                // Only the group id decides access; any other group, however privileged, gets the
                // message and false.
                if (loggedInStaff.StaffGroup.StaffGroupId != Constants.AdminStaffGroupRightsId)
                {
                    AppMessageBox.Show("You need Admin group rights in order to use this utility.  Contact your administrator.", UtilityTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                return true;
            }
            finally
            {
                DataContext.SingletonIsCentral = false;
            }
        }
    }
}
