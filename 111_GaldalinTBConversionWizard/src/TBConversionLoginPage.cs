/*
 * Runs the wizard step where the user picks a file room type and signs in before trial balance
 * conversion. The Load handler fills the file room list from the installed components and picks
 * the last entry. The TextChanged handler and OnSetActive enable Next only while a login name is
 * typed. OnWizardNext copies the choice into the wizard's conversion manager, resolves the
 * database server name and then runs two authentication checks. Any failure shows a message and
 * keeps the wizard on this page. Every handler traces exceptions instead of letting them escape.
 */
using System;
using System.Windows.Forms;

using SMS.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.Wizard.Lib;

using Galdalin.Engagement.Commands.Authentication;
using DBAccessLib;


namespace Galdalin.TB.Conversion.Wizard
{
    /// <summary>
    /// Summary description for TBConversionLoginPage.
    /// </summary>
    public class TBConversionLoginPage : GaldalinInteriorWizardPage
    {

        /// <summary>
        /// Parent wizard, cast in the Load handler; OnSetActive and OnWizardNext read and write the
        /// file room, login name, banner and conversion manager through it.
        /// </summary>
        TBConversionWizard wizard;

        private System.Windows.Forms.Label label_SelectFileroomType;
        private System.Windows.Forms.ComboBox comboBox_fileRoom;
        private System.Windows.Forms.Label label_EnterLoginInfo;
        private System.Windows.Forms.Label label_LoginName;
        private System.Windows.Forms.TextBox textBox_LoginName;
        private System.Windows.Forms.Label label_Password;
        private System.Windows.Forms.MaskedTextBox maskedTextBox_Password;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label asteriskLabel;

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer setup runs inside a try, so a failure is traced and the page is still
        /// constructed.
        /// </summary>
        public TBConversionLoginPage()
        {
            try 
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        private void TBConversionLoginPage_Load(object sender, System.EventArgs e)
        {
            try 
            {
                // The `as` cast gives null for any other parent, and the next line dereferences
                // it, so this page must be hosted in a TBConversionWizard.
                wizard = this.Parent as TBConversionWizard;
                wizard.LoadDataForRtfCtrl(ref this.richTextBox1, "STR_RTF_LOGIN");

                // Enter Authentication Information
                this.label_EnterLoginInfo.Text = Properties.Resources.STR_LOGIN_PAGE_ENTER_INFO_LABEL;

                // User Name Allowed Format: 16 Alphanumeric
                this.textBox_LoginName.MaxLength = 16;
                // Password Allowed Format: 128 - Hex
                this.maskedTextBox_Password.MaxLength = 128;

                // Central file room is added when the admin component is installed and local file
                // room when the WM component is; with both, the order is central then local.
                if (Utility.IsAdminInstalled())
                {
                    this.comboBox_fileRoom.Items.Add(Properties.Resources.STR_WIZARD_FORM_CFR);
                }
                if (Utility.IsWMInstalled())
                {
                    this.comboBox_fileRoom.Items.Add(Properties.Resources.STR_WIZARD_FORM_LFR);    
                }

                // Selects the last entry, so local file room is the default when both exist; with
                // neither installed the list stays empty and nothing is selected.
                if(this.comboBox_fileRoom.Items.Count>0)
                {
                    this.comboBox_fileRoom.SelectedIndex = this.comboBox_fileRoom.Items.Count-1;
                }

            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Shows the conversion time estimate as an informational message box.
        /// </summary>
        private void TBConversionLoginPage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {			
                string message = Properties.Resources.STR_MSG_LOGIN_PAGE_TIME_ESTIMATE;
                string caption = Properties.Resources.STR_CAPTION;

                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Next is offered only while the login name holds at least one character; an empty
        /// password does not disable it.
        /// </summary>
        private void TextboxLoginName_TextChanged(object sender, System.EventArgs e)
        {
            try 
            {
                if(textBox_LoginName.TextLength>0)
                {
                    Wizard.SetWizardButtons(WizardButton.Back | WizardButton.Next);					
                }
                else
                {
                    Wizard.SetWizardButtons(WizardButton.Back);
                }
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        private void TextBox_LoginName_Leave(object sender, System.EventArgs e)
        {
            try
            {
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Returns false if the base page refuses activation or an exception occurs; otherwise it
        /// restores the same button rule as the TextChanged handler, since the page can be
        /// re-entered with text already typed.
        /// </summary>
        protected override bool OnSetActive()
        {
            try
            {
                if(!base.OnSetActive())
                    return false;

                if (this.textBox_LoginName.TextLength>0)
                {
                    Wizard.SetWizardButtons(WizardButton.Back | WizardButton.Next);
                }
                else
                {
                    Wizard.SetWizardButtons(WizardButton.Back);
                }
   				// Uses the wizard field set in the Load handler.
   				wizard.BannerText = Properties.Resources.STR_BINDER_LOGIN_PAGE_BANNER;

                return true;
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return false;
        }

        protected override bool OnKillActive()
        {
            try
            {
                return base.OnKillActive();
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return false;
        }

        /// <summary>
        /// Returning this.Name keeps the wizard on this page; only the base result moves on. The
        /// steps run in order: file room, database and local flag, computer name, registry
        /// override, credential check, setup check.
        /// </summary>
        protected override string OnWizardNext()
        {
            try
            {
                // With an empty list SelectedItem is null, so ToString throws; the outer catch
                // then traces it and the page stays put.
                wizard.SelectedFileroom = this.comboBox_fileRoom.SelectedItem.ToString();
                // Set computerName with connection string value from registry
                if(wizard.SelectedFileroom.Equals(Properties.Resources.STR_WIZARD_FORM_CFR))
                {
                    // Any selection other than the central file room string falls to the local
                    // branch.
                    wizard.ConvertManager.DatabaseName = DBAccessMgr.AdminDBType.CentralAdmin.ToString();
                    wizard.ConvertManager.LocalFileRoom = false;
                }
                else
                {
                    wizard.ConvertManager.DatabaseName = DBAccessMgr.AdminDBType.LocalAdmin.ToString();
                    wizard.ConvertManager.LocalFileRoom = true;
                }

                // Default server name for the chosen file room type; the registry value below
                // replaces it when present.
                wizard.ConvertManager.ComputerName = Utility.GetComputerName(wizard.ConvertManager.LocalFileRoom);

                #region The Connection string is added under the Admin key in registry is used to set the computer name
                // If the key or its SqlCxnName value is missing, the name from Utility is kept.
                string registryPath = @"Software\SelvarenEngagement30\Admin\";
                using(Microsoft.Win32.RegistryKey aKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryPath))
                {
                    if (aKey != null)
                    {
                        object connectionString = aKey.GetValue("SqlCxnName");
                        if (connectionString != null)
                        {
                            wizard.ConvertManager.ComputerName = connectionString.ToString();
                        }
                    }
                }
                #endregion

                // Use the logical user name 
                string loginName = this.textBox_LoginName.Text.Trim().ToUpperInvariant();
                // The password is trimmed but keeps its case, while the login name is upper-cased.
                string password = this.maskedTextBox_Password.Text.Trim();

                // Starts as unknown error, so an exception thrown by InvokeNoUi ends up as the
                // unknown error message.
                LoginError loginResult = LoginError.eUnknownError;
                try
                {
                    // The second argument is true for the central file room, the inverse of the
                    // local flag.
                    if (AuthenticateUserCommand.InvokeNoUi(wizard.ConvertManager.ComputerName, !wizard.ConvertManager.LocalFileRoom, loginName, password))
                    {
                        loginResult = LoginError.eOk;
                    }
                    else
                    {
                        // A plain false from the credential check is reported as an invalid user
                        // name.
                        loginResult = LoginError.eUserNameError;
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
                
                if (loginResult != LoginError.eOk)
                {
                    DisplayAuthenticationErrorMessage(loginResult);
                    return this.Name;
                }
                
                // Reset so that an exception in SetupAuthenticateUser reports unknown error
                // instead of the eOk left by the first check.
                loginResult = LoginError.eUnknownError;
                try
                {
                    // The second check returns its own LoginError, for example eAdminGroupError,
                    // which is shown as invalid admin credentials.
                    loginResult = wizard.ConvertManager.SetupAuthenticateUser(loginName);
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
                if (loginResult != LoginError.eOk)
                {
                    DisplayAuthenticationErrorMessage(loginResult);
                    return this.Name;
                }

                // Stored only after both checks return eOk.
                wizard.LoginName = loginName;
                return base.OnWizardNext();
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return this.Name;
        }

        /// <summary>
        /// Maps the LoginError to a resource key and shows that resource's text with a stop icon.
        /// </summary>
        private static void DisplayAuthenticationErrorMessage(LoginError loginResult)
        {
            try
            {
                string error = string.Empty;
                switch (loginResult)
                {
                    case LoginError.eUserNameError:
                        error = "STR_ERR_LOGIN_INVALID_USER_NAME";
                        break;
                        
                    case LoginError.eAdminGroupError:
                        error = "STR_ERR_LOGIN_INVALID_ADMIN_CREDENTIALS";
                        break;

                    case LoginError.eUnknownError:
                        error = "STR_ERR_LOGIN_UNKNOWN_ERROR";
                        break;
                }

                string caption = Properties.Resources.STR_CAPTION;
                MessageBox.Show(Properties.Resources.ResourceManager.GetString(error), caption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Returns null if the base call throws.
        /// </summary>
        protected override string OnWizardBack() 
        {
            try
            {
                return base.OnWizardBack();
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return null;
        }

        /// <summary>
        /// Returns false when the base page refuses to finish or an exception occurs.
        /// </summary>
        protected override bool OnWizardFinish()
        {
            try
            {
                if(!base.OnWizardFinish())
                    return false;

                return true;
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return false;
        }


        // Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            try
            {
                // The designer container is released only on explicit disposal; the base Dispose
                // runs in both cases.
                if( disposing )
                {
                    if (components != null) 
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            try 
            {
                this.label_SelectFileroomType = new System.Windows.Forms.Label();
                this.comboBox_fileRoom = new System.Windows.Forms.ComboBox();
                this.label_EnterLoginInfo = new System.Windows.Forms.Label();
                this.label_LoginName = new System.Windows.Forms.Label();
                this.textBox_LoginName = new System.Windows.Forms.TextBox();
                this.label_Password = new System.Windows.Forms.Label();
                this.maskedTextBox_Password = new System.Windows.Forms.MaskedTextBox();
                this.richTextBox1 = new System.Windows.Forms.RichTextBox();
                this.asteriskLabel = new System.Windows.Forms.Label();
                ((System.ComponentModel.ISupportInitialize)(this.m_headerPicture)).BeginInit();
                this.SuspendLayout();
                // 
                // m_titleLabel
                // 
                this.m_titleLabel.Location = new System.Drawing.Point(-23, -102);
                // 
                // m_subtitleLabel
                // 
                this.m_subtitleLabel.Location = new System.Drawing.Point(-2, -87);
                // 
                // m_headerPanel
                // 
                this.m_headerPanel.Location = new System.Drawing.Point(-43, -112);
                // 
                // m_headerPicture
                // 
                this.m_headerPicture.Location = new System.Drawing.Point(126, -107);
                // 
                // label_SelectFileroomType
                // 
                this.label_SelectFileroomType.AutoSize = true;
                this.label_SelectFileroomType.Location = new System.Drawing.Point(20, 22);
                this.label_SelectFileroomType.Name = "label_SelectFileroomType";
                this.label_SelectFileroomType.Size = new System.Drawing.Size(384, 13);
                this.label_SelectFileroomType.TabIndex = 5;
                this.label_SelectFileroomType.Text = "Select the type of file &room where the trial balances to be converted are locat" +
                    "ed:";
                // 
                // comboBox_fileRoom
                // 
                this.comboBox_fileRoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.comboBox_fileRoom.FormattingEnabled = true;
                this.comboBox_fileRoom.Location = new System.Drawing.Point(23, 39);
                this.comboBox_fileRoom.Name = "comboBox_fileRoom";
                this.comboBox_fileRoom.Size = new System.Drawing.Size(161, 21);
                this.comboBox_fileRoom.TabIndex = 6;
                // 
                // label_EnterLoginInfo
                // 
                this.label_EnterLoginInfo.AutoSize = true;
                this.label_EnterLoginInfo.Location = new System.Drawing.Point(25, 77);
                this.label_EnterLoginInfo.Name = "label_EnterLoginInfo";
                this.label_EnterLoginInfo.Size = new System.Drawing.Size(62, 13);
                this.label_EnterLoginInfo.TabIndex = 7;
                this.label_EnterLoginInfo.Text = "Enter the....";
                // 
                // label_LoginName
                // 
                this.label_LoginName.AutoSize = true;
                this.label_LoginName.Location = new System.Drawing.Point(34, 102);
                this.label_LoginName.Name = "label_LoginName";
                this.label_LoginName.Size = new System.Drawing.Size(65, 13);
                this.label_LoginName.TabIndex = 8;
                this.label_LoginName.Text = "&Login name:";
                // 
                // textBox_LoginName
                // 
                this.textBox_LoginName.Location = new System.Drawing.Point(36, 119);
                this.textBox_LoginName.Name = "textBox_LoginName";
                this.textBox_LoginName.Size = new System.Drawing.Size(184, 20);
                this.textBox_LoginName.TabIndex = 9;
                this.textBox_LoginName.TextChanged += new System.EventHandler(this.TextboxLoginName_TextChanged);
                this.textBox_LoginName.Leave += new System.EventHandler(this.TextBox_LoginName_Leave);
                // 
                // label_Password
                // 
                this.label_Password.AutoSize = true;
                this.label_Password.Location = new System.Drawing.Point(34, 153);
                this.label_Password.Name = "label_Password";
                this.label_Password.Size = new System.Drawing.Size(56, 13);
                this.label_Password.TabIndex = 10;
                this.label_Password.Text = "&Password:";
                // 
                // maskedTextBox_Password
                // 
                this.maskedTextBox_Password.Location = new System.Drawing.Point(36, 170);
                this.maskedTextBox_Password.Name = "maskedTextBox_Password";
                this.maskedTextBox_Password.PasswordChar = '*';
                this.maskedTextBox_Password.Size = new System.Drawing.Size(184, 20);
                this.maskedTextBox_Password.TabIndex = 11;
                // 
                // richTextBox1
                // 
                this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.richTextBox1.Enabled = false;
                this.richTextBox1.Location = new System.Drawing.Point(34, 216);
                this.richTextBox1.Name = "richTextBox1";
                this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
                this.richTextBox1.Size = new System.Drawing.Size(488, 24);
                this.richTextBox1.TabIndex = 12;
                this.richTextBox1.Text = "";
                this.richTextBox1.Visible = false;
                // 
                // asteriskLabel
                // 
                this.asteriskLabel.AutoSize = true;
                this.asteriskLabel.ForeColor = System.Drawing.Color.Red;
                this.asteriskLabel.Location = new System.Drawing.Point(26, 103);
                this.asteriskLabel.Name = "asteriskLabel";
                this.asteriskLabel.Size = new System.Drawing.Size(11, 13);
                this.asteriskLabel.TabIndex = 13;
                this.asteriskLabel.Text = "*";
                // 
                // TBConversionLoginPage
                // 
                this.Controls.Add(this.asteriskLabel);
                this.Controls.Add(this.richTextBox1);
                this.Controls.Add(this.maskedTextBox_Password);
                this.Controls.Add(this.label_Password);
                this.Controls.Add(this.label_LoginName);
                this.Controls.Add(this.label_EnterLoginInfo);
                this.Controls.Add(this.comboBox_fileRoom);
                this.Controls.Add(this.label_SelectFileroomType);
                this.Controls.Add(this.textBox_LoginName);
                this.Name = "TBConversionLoginPage";
                this.Load += new System.EventHandler(this.TBConversionLoginPage_Load);
                this.Controls.SetChildIndex(this.textBox_LoginName, 0);
                this.Controls.SetChildIndex(this.label_SelectFileroomType, 0);
                this.Controls.SetChildIndex(this.comboBox_fileRoom, 0);
                this.Controls.SetChildIndex(this.label_EnterLoginInfo, 0);
                this.Controls.SetChildIndex(this.label_LoginName, 0);
                this.Controls.SetChildIndex(this.label_Password, 0);
                this.Controls.SetChildIndex(this.maskedTextBox_Password, 0);
                this.Controls.SetChildIndex(this.richTextBox1, 0);
                this.Controls.SetChildIndex(this.asteriskLabel, 0);
                this.Controls.SetChildIndex(this.m_headerPicture, 0);
                this.Controls.SetChildIndex(this.m_subtitleLabel, 0);
                this.Controls.SetChildIndex(this.m_titleLabel, 0);
                this.Controls.SetChildIndex(this.m_headerPanel, 0);
                this.Controls.SetChildIndex(this.m_headerSeparator, 0);
                ((System.ComponentModel.ISupportInitialize)(this.m_headerPicture)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();

            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }
        #endregion


    }
}
