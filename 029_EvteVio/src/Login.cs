using System;
using System.Windows.Forms;
using ActiveDirLib;
using Galdalin.CommonLibrary.Tracing;

namespace EvteVio
{
    /// <summary>
    /// The directory sign-in window (not in the tree): what ConfigurationFrm and the others use of it. It signs the
    /// user in to the directory domain through the caller's ActiveDir object (OK only when that succeeds), and holds
    /// the part's string table, which every window of the part reads through Login.resMgr.
    /// </summary>
    public class Login : Form
    {
        /// <summary>The part's strings (EvteVio.GaldalinResources, as the product's other libraries name theirs).</summary>
        public static GaldalinResManager resMgr = new GaldalinResManager("EvteVio.GaldalinResources", typeof(Login).Assembly);

        private readonly ActiveDir m_ad;
        private readonly TextBox DomainInputCtrl = new TextBox { Name = "DomainInputCtrl" };
        private readonly TextBox textLogin = new TextBox { Name = "textLogin" };
        private readonly TextBox textPassword = new TextBox { Name = "textPassword", UseSystemPasswordChar = true };
        private readonly CheckBox checkWinAuth = new CheckBox { Name = "checkWinAuth", Text = "Windows authentication" };
        private readonly Button buttonOK = new Button { Name = "buttonOK", Text = "OK" };
        private readonly Button buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };

        /// <summary>The domain typed in, which the import writes to its log.</summary>
        public TextBox DomainInput
        {
            get { return DomainInputCtrl; }
        }

        public Login(string strMOSServerName, ref ActiveDir myAD)
        {
            m_ad = myAD;
            Text = strMOSServerName;
            Control[] controls = { DomainInputCtrl, textLogin, textPassword, checkWinAuth, buttonOK, buttonCancel };
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].SetBounds(10, 10 + 28 * i, 220, 24);
                Controls.Add(controls[i]);
            }
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            buttonOK.Click += (s, e) => SignIn();
        }

        /// <summary>Signs in with what was typed; closes with OK when the directory accepts it.</summary>
        public bool SignIn()
        {
            try
            {
                if (m_ad.Authenticate(DomainInputCtrl.Text.Trim(), textLogin.Text.Trim(), textPassword.Text, checkWinAuth.Checked))
                {
                    DialogResult = DialogResult.OK;
                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            MessageBox.Show(this, resMgr.GetString("LOGIN_FAILED"), resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
