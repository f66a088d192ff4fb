/*
 * Dialog that lets a user pick a staff member assigned to the current binder and confirm the
 * choice with that staff member's password. On load, SetUserList looks up the binder from the
 * document's path, loads its assigned staff, builds a display name for each and preselects the row
 * whose initials match the ones given to the constructor. OK authenticates the selected login
 * through ValidateSelectedUser; on success it fills retVal, userGuid and userInitials and closes,
 * on failure it counts the attempt and reports an error. The caller reads retVal and the user
 * fields after the form closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Microsoft.Office.Interop.Word;
using EngagementDataAccess = Galdalin.Engagement.DataAccess;
using MessageResources = Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.Word.Helper;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Interface;
using Galdalin.TorreZa.Word.Interop;

namespace Galdalin.TorreZa.Word.UserInterface
{
    internal class ConfigureSignOff : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so the count of failed attempts is shared by every instance of this dialog and
        /// carries over between openings; it goes back to 1 only after a successful check or after
        /// the limit is reached.
        /// </summary>
        static int passwordTryCount = 1;
        /// <summary>
        /// Result read by the caller after the form closes: true only after a successful password
        /// check, false after Cancel or too many failures.
        /// </summary>
        internal bool retVal;
        internal Guid userGuid = Guid.Empty;
        internal string userInitials = string.Empty;
        internal string currentUserInitials = string.Empty;

        /// <summary>
        /// Index of the staff row matching the constructor's initials, found in SetUserList; stays
        /// -1 if none matches, so resetting to it after a failed try clears the selection.
        /// </summary>
        int m_nCurrentUserSelectedIndex = -1;

        private string m_strHelpFilePath = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label selectStaff;
        private System.Windows.Forms.TextBox passwordEntry;
        private System.Windows.Forms.Label password;
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.Button cancel;
        private System.Windows.Forms.Button help;
        private System.Windows.Forms.ComboBox selectStaffList;

        #region Constructor

        public ConfigureSignOff(string CurrentUserInitials)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                currentUserInitials = CurrentUserInitials;

                this.InitializeComponent();

                m_strHelpFilePath = System.IO.Path.Combine(Globals.ThisDocument.ApplicationPath, HelpFileManager.m_strWMHelpFile);
            }
        }

        #endregion Constructor

        #region Window Events

        private void ConfigureSignOff_Load(object sender, EventArgs e)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // A failure while loading staff is shown as a message, and the form stays open
                    // with whatever list was bound, possibly none.
                    this.SetUserList();
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // ValidateSelectedUser also returns false when the engagement isn't running,
                    // so that case counts as a failed attempt too.
                    if (!this.ValidateSelectedUser())
                    {
                        // With the counter starting at 1, failures seen at counts 1, 2 and 3 raise
                        // it to 4, and the fourth failure takes this branch, resetting the counter
                        // and closing the form with retVal false.
                        if (ConfigureSignOff.passwordTryCount > 3)
                        {
                            this.retVal = false;
                            this.userInitials = string.Empty;

                            this.passwordEntry.Text = string.Empty;
                            ConfigureSignOff.passwordTryCount = 1;

                            this.Close();

                            // The form is closed first; the thrown message is then caught below
                            // and shown to the user.
                            throw new Exception(MessageResources.Msg_SignOff_MaxLogins);
                        }
                        else
                        {
                            // Restores the preselected staff member and clears the password for
                            // the next try; the exception carries the invalid password message to
                            // the catch below.
                            this.selectStaffList.SelectedIndex = m_nCurrentUserSelectedIndex;
                            this.passwordEntry.Text = string.Empty;
                            ConfigureSignOff.passwordTryCount = ConfigureSignOff.passwordTryCount + 1;
                            throw new Exception(MessageResources.Msg_SignOff_InvalidPassword);
                        }
                    }
                    else
                    {
                        this.retVal = true;
                        this.userGuid = new Guid(((DataRowView)(this.selectStaffList.SelectedItem))["staffguid"].ToString());
                        this.userInitials = ((DataRowView)(this.selectStaffList.SelectedItem))["staffinitial"].ToString();
                        
                        //remove commas from Sign Off/Perform by initials
                        this.userInitials = this.userInitials.Replace(",", "");

                        this.passwordEntry.Text = string.Empty;
                        // A success resets the shared counter so the next attempt starts from 1.
                        ConfigureSignOff.passwordTryCount = 1;
                    
                        this.Close();

                    }
                }
                catch (Exception exc)
                {
                    // Every error in this handler, including the two thrown on purpose above, ends
                    // here: traced and shown in a message box.
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // Detaching the data source empties the staff list before closing. This button
                    // is also the form's CancelButton, so Escape runs this handler.
                    this.selectStaffList.DataSource = null;
                    this.passwordEntry.Text = string.Empty;
                    this.retVal = false;
                    this.Close();
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private void help_Click(object sender, EventArgs e)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    HelpFileManager helpmanager = new HelpFileManager(m_strHelpFilePath);
                    // Opens the sign-off help topic; the F1 handler below opens the same topic.
                    helpmanager.ShowHTMLHelp(Convert.ToInt32(HelpFileManager.KT_HH_HelpTopic.TorreZa_Binder_How_Tos_Sign_off_and_unsign_off_a_workpaper_or_section), 0);
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private void SetUserList()
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // When the engagement isn't running nothing is loaded and the list stays
                    // empty.
                    if (KtMutexHelper.IsEngagementRunning())
                    {
                        DataSet dsStaff = new DataSet();
                        EngagementDataAccess.DBAccessMgr dbMgr = new EngagementDataAccess.DBAccessMgr();

                        Guid binderGuid = Guid.Empty;
                        string strErrorMsg = string.Empty;
                        
                        // The binder is found from the document's full path; a false result here
                        // or from the staff query is raised as an exception carrying the returned
                        // error text.
                        bool isbinder = dbMgr.GetBinderGuidFromDocPath(Globals.ThisDocument.FullName, ref binderGuid, out strErrorMsg);

                        if (isbinder == false)
                        {
                            throw new Exception(strErrorMsg);
                        }

                        bool returnValue = dbMgr.GetStaffAssignedToBinder(dbMgr.LocalDBServer, EngagementDataAccess.DBAccessMgr.AdminDBType.Engagement, binderGuid, ref dsStaff, out strErrorMsg);

                        if (!returnValue)
                        {
                            throw new Exception(strErrorMsg);
                        }

                        // Load the names into full name format.
                        DataTable StaffTable = dsStaff.Tables["Table"];
                        // Adds a computed FullName column used as the display member: lastname
                        // "Last", firstname "First" and middlename "Middle" give "Last, First M.",
                        // and an empty middle name gives "Last, First".
                        StaffTable.Columns.Add("FullName");
                        for (int i = 0; i < StaffTable.Rows.Count; i++)
                        {
                            if (string.IsNullOrEmpty(StaffTable.Rows[i]["middlename"].ToString()))
                            {
                                StringBuilder builder = new StringBuilder();
                                builder.Append(StaffTable.Rows[i]["lastname"].ToString());
                                builder.Append(", ");
                                builder.Append(StaffTable.Rows[i]["firstname"].ToString());
                                StaffTable.Rows[i]["FullName"] = builder.ToString();
                            }
                            else
                            {
                                StringBuilder builder = new StringBuilder();
                                builder.Append(StaffTable.Rows[i]["lastname"].ToString());
                                builder.Append(", ");
                                builder.Append(StaffTable.Rows[i]["firstname"].ToString());
                                builder.Append(" ");
                                // Only the first character of the middle name is used, followed by
                                // a period.
                                builder.Append(StaffTable.Rows[i]["middlename"].ToString()[0]);
                                builder.Append(".");
                                StaffTable.Rows[i]["FullName"] = builder.ToString();
                            }
                        }


                        if (dsStaff.Tables.Count > 0)
                        {
                            // Items show FullName with staffguid as the value member; each item
                            // stays a DataRowView, from which the OK handler and
                            // ValidateSelectedUser read staffguid, staffinitial and login.
                            this.selectStaffList.DataSource = dsStaff.Tables["Table"];
                            this.selectStaffList.DisplayMember = "FullName";
                            this.selectStaffList.ValueMember = "staffguid";
                            // Selection starts cleared, then the loop picks the first row whose
                            // raw staffinitial equals the constructor's initials exactly, so case
                            // and commas must match.
                            this.selectStaffList.SelectedIndex = -1;

                            for (int count = 0; count < this.selectStaffList.Items.Count; count++)
                            {
                                if (((DataRowView)(this.selectStaffList.Items[count]))["staffinitial"].ToString() == this.currentUserInitials)
                                {
                                    this.selectStaffList.SelectedIndex = count;
                                    m_nCurrentUserSelectedIndex = count;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns true only if the engagement is running and the selected row's login
        /// authenticates with the trimmed password; errors are traced and rethrown to ok_Click.
        /// </summary>
        private Boolean ValidateSelectedUser()
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                Boolean bRet = false;
                try
                {
                    if (KtMutexHelper.IsEngagementRunning())
                    {
                        EngagementDataAccess.DBAccessMgr dbMgr = new EngagementDataAccess.DBAccessMgr();
                        bool isValid = dbMgr.AuthenticateUser(((DataRowView)(this.selectStaffList.SelectedItem))["login"].ToString(), this.passwordEntry.Text.Trim());

                        if (isValid)
                        {
                            bRet = true;
                        }
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
                return bRet;
            }
        }

        private void ConfigureSignOff_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so F1 reaches this handler even when a child control
            // has focus; help errors here are only traced, not shown.
            if (e.KeyCode == Keys.F1)
            {
                try
                {
                    HelpFileManager helpmanager = new HelpFileManager(m_strHelpFilePath);
                    helpmanager.ShowHTMLHelp(Convert.ToInt32(HelpFileManager.KT_HH_HelpTopic.TorreZa_Binder_How_Tos_Sign_off_and_unsign_off_a_workpaper_or_section), 0);
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }
        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK is the AcceptButton, so Enter runs ok_Click, and Cancel is the CancelButton; the
        /// staff list is a sorted drop-down that takes no typed text, and the password box masks
        /// input and accepts at most 16 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.selectStaff = new System.Windows.Forms.Label();
            this.passwordEntry = new System.Windows.Forms.TextBox();
            this.password = new System.Windows.Forms.Label();
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.help = new System.Windows.Forms.Button();
            this.selectStaffList = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // selectStaff
            // 
            this.selectStaff.AutoSize = true;
            this.selectStaff.Location = new System.Drawing.Point(13, 16);
            this.selectStaff.Name = "selectStaff";
            this.selectStaff.Size = new System.Drawing.Size(63, 13);
            this.selectStaff.TabIndex = 0;
            this.selectStaff.Text = "Sele&ct staff:";
            // 
            // passwordEntry
            // 
            this.passwordEntry.Location = new System.Drawing.Point(82, 50);
            this.passwordEntry.MaxLength = 16;
            this.passwordEntry.Name = "passwordEntry";
            this.passwordEntry.Size = new System.Drawing.Size(237, 20);
            this.passwordEntry.TabIndex = 3;
            this.passwordEntry.UseSystemPasswordChar = true;
            // 
            // password
            // 
            this.password.AutoSize = true;
            this.password.Location = new System.Drawing.Point(13, 53);
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(56, 13);
            this.password.TabIndex = 2;
            this.password.Text = "Password:";
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(82, 92);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 4;
            this.ok.Text = "OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(163, 92);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 5;
            this.cancel.Text = "Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // help
            // 
            this.help.Location = new System.Drawing.Point(244, 92);
            this.help.Name = "help";
            this.help.Size = new System.Drawing.Size(75, 23);
            this.help.TabIndex = 6;
            this.help.Text = "&Help";
            this.help.UseVisualStyleBackColor = true;
            this.help.Click += new System.EventHandler(this.help_Click);
            // 
            // selectStaffList
            // 
            this.selectStaffList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectStaffList.FormattingEnabled = true;
            this.selectStaffList.Location = new System.Drawing.Point(82, 13);
            this.selectStaffList.Name = "selectStaffList";
            this.selectStaffList.Size = new System.Drawing.Size(237, 21);
            this.selectStaffList.Sorted = true;
            this.selectStaffList.TabIndex = 1;
            // 
            // ConfigureSignOff
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(335, 128);
            this.Controls.Add(this.selectStaffList);
            this.Controls.Add(this.help);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.password);
            this.Controls.Add(this.passwordEntry);
            this.Controls.Add(this.selectStaff);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureSignOff";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Sign Off";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfigureSignOff_KeyDown);
            this.Load += new System.EventHandler(this.ConfigureSignOff_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
