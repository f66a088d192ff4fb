/*
 * Dialog that checks a user ID and password and, on success, exposes the accepted login in StaffID
 * and closes with OK. A fixed support user name and password skips every database step. Otherwise
 * the staff row, an active profile and the password are checked in that order. The first failure
 * shows a message, moves focus to the relevant box and keeps the dialog open.
 */
using System;
using System.Windows.Forms;

using Galdalin.KnowledgeCoach.TitleInstall;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    public partial class Login : Form
    {
        /// <summary>
        /// Stays empty unless a login succeeds; Program reads it after ShowDialog returns OK.
        /// </summary>
        public string StaffID = string.Empty;

        public Login()
        {
            InitializeComponent();
            this.Text = ResourceHelper.GetMessageCaption();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (txtLogin.Text.IsStringEqual("support") && txtPassword.Text.IsStringEqual("SUPPORT_PASSWORD_PLACEHOLDER"))
            {
                StaffID = "support";
            }
            else
            {
                Staff staff = Staff.GetStaff(txtLogin.Text);

                if (staff == null)
                {
                    MessageBox.Show(ResourceHelper.GetString("msg_usernotfound"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtLogin.Focus();
                    return;
                }
                else
                {
                    if (staff.XMLData == null || !staff.IsProfileValid())
                    {
                        MessageBox.Show(ResourceHelper.GetString("msg_invalidstaffprofile"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtLogin.Focus();
                        return;
                    }

                    Authentication auth = new Authentication();
                    // Runs only after the row and profile checks pass, so an unknown user gets the
                    // not-found message whatever password was typed.
                    if (!auth.AuthenticateUserNoUi(CommonFunctions.GetLocalDBServerPath(), false, txtLogin.Text, txtPassword.Text))
                    {
                        MessageBox.Show(ResourceHelper.GetString("msg_incorrectpassword"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtPassword.Focus();
                        return;
                    }

                    // The login stored is the one read from the Staff table, not the typed text.
                    StaffID = staff.LoginID;
                }
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
    }
}
