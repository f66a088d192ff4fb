/*
 * Lets an operator change the share path recorded for an offline central file room in the
 * CentralAdmin database. On load the handler reads the local server's GUID into a hidden text box.
 * Entering the name combo fills two index-aligned combos: room names in the visible one, GUIDs in
 * the hidden one. Picking a name selects the matching GUID, whose handler loads the current path.
 * Browse converts the chosen folder to a network path where it can, the confirm box enables
 * Modify, and Modify writes the new path; each database step builds its own connection from the
 * server name read from the registry.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;

namespace CFRworkpaper
{
    public partial class FormCFRworkpaper : System.Windows.Forms.Form
    {
        /// <summary>
        /// Win32 call that returns the remote network name behind a local device name such as "Z:".
        /// The length argument passes the buffer size in characters, and a return of 0 means
        /// success.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int WNetGetConnection([MarshalAs(UnmanagedType.LPTStr)] string localName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName, ref int length);

        /// <summary>
        /// Turns a path on a mapped network drive into its UNC form and returns any other path
        /// unchanged. For example, with Z: mapped to \\srv\share, "Z:\Data\Work" becomes
        /// "\\srv\share\Data\Work".
        /// </summary>
        public static string GetUNCPath(string originalPath)
        {
            // The 512-character buffer receives the remote name, and its capacity is passed as the
            // size the call may fill.
            StringBuilder sb = new StringBuilder(512);
            int size = sb.Capacity;
            // Only paths of the form letter, colon and more are tried, so "Z:" on its own or a
            // path already starting with "\\" falls through to the unchanged return.
            if (originalPath.Length > 2 && originalPath[1] == ':')
            {
                char c = originalPath[0];
                if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z')
                {
                    // Any nonzero result, such as for a local disk that is not a network
                    // connection, skips the conversion and keeps the original path.
                    int error = WNetGetConnection(originalPath.Substring(0, 2), sb, ref size);
                    if (error == 0)
                    {
                        DirectoryInfo dir = new DirectoryInfo(originalPath);
                        // Takes the full path minus its root: "Z:\Data\Work" has root "Z:\" of
                        // length 3, leaving "Data\Work" to append to the remote share name.
                        string path = Path.GetFullPath(originalPath).Substring(Path.GetPathRoot(originalPath).Length);
                        return Path.Combine(sb.ToString().TrimEnd(), path);
                    }
                }
            }
            return originalPath;
        }

        public FormCFRworkpaper()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Finds the local office server's GUID, which every later query filters on. Only when it
        /// is found does the name combo become usable.
        /// </summary>
        private void FormCFRworkpaper_Load(object sender, System.EventArgs e)
        {
            string vServerGUIDtext;
            string vSqlCxnName = GetSeverName();

            // The connection string targets a named instance on the server returned by
            // GetSeverName, the CentralAdmin database and a SQL login whose password comes from
            // DBPasswordManager for that server name.
            string vConfigCxnString = "Data Source=" + vSqlCxnName + "\\PROFXENGAGEMENT" + ";Initial Catalog=CentralAdmin;"
                                    + "user id=se;password=" + DBPasswordManager.GetPassword(vSqlCxnName);
            SqlConnection vConfigCxn = new SqlConnection(vConfigCxnString);

            // Selects the server row flagged as local; if several match, only the first row is
            // read below.
            string vCommandServerGUIDtext = "Select CS.serverguid from [CentralAdmin]..cfrserver AS CS where CS.localflag = '1'";

            try
            {
                // Fill opens and closes a closed connection by itself, so no explicit Open is
                // needed here.
                SqlDataAdapter vServerGUIDDataAdapter = new SqlDataAdapter(vCommandServerGUIDtext, vConfigCxn);
                DataSet vServerGUIDDataSet = new DataSet();
                try
                {
                    vServerGUIDDataAdapter.Fill(vServerGUIDDataSet, "ServerGUID");
                    // An empty result throws on Rows[0]. The inner catch handles it, leaving the
                    // GUID box empty and the name combo disabled.
                    vServerGUIDtext = vServerGUIDDataSet.Tables[0].Rows[0].ItemArray[0].ToString();
                    textBoxServerGUID.Text = vServerGUIDtext.ToUpper();
                    comboBoxCFRname.Enabled = true;
                }
                catch
                {
                    MessageBox.Show("Error: Unable to locate the local office server.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                vServerGUIDDataSet.Clear();
                vServerGUIDDataAdapter = null;
                vConfigCxn.Close();
            }
            catch
            {
                vConfigCxn.Close();
                MessageBox.Show("Error: Unable to connect to the database for the local office server.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs every time focus enters the name combo. It clears all later choices and reloads the
        /// list, so the path, confirmation and Modify state can never refer to a room that is no
        /// longer selected.
        /// </summary>
        private void comboBoxCFRname_Enter(object sender, System.EventArgs e)
        {
            comboBoxCFRname.Items.Clear();
            comboBoxCFRname.Text = null;
            comboBoxCFRguid.Items.Clear();
            comboBoxCFRguid.Text = null;
            textBoxOldPath.Text = null;
            textBoxNewPath.Text = null;
            buttonModify.Enabled = false;
            buttonBrowse.Enabled = false;
            checkBoxConfirm.Checked = false;
            checkBoxConfirm.Enabled = false;
            checkBoxConfirm.Checked = false;

            string vCFRguidText;

            string vSqlCxnName = GetSeverName();

            string vConfigCxnString = "Data Source=" + vSqlCxnName + "\\PROFXENGAGEMENT" + ";Initial Catalog=CentralAdmin;"
                                    + "user id=se;password=" + DBPasswordManager.GetPassword(vSqlCxnName);
            SqlConnection vConfigCxn = new SqlConnection(vConfigCxnString);

            // Lists rooms on this server with offline = 1 and dbflag = 0; the path query and the
            // update below repeat the same filter.
            string vCommandCFRnameText = "Select C.cfrname, C.cfrguid from [CentralAdmin]..cfr AS C where (C.serverguid = @ServerGUID) and (C.offline = 1) and (C.dbflag = 0)";

            try
            {
                SqlDataAdapter vCFRnameDataAdapter = new SqlDataAdapter(vCommandCFRnameText, vConfigCxn);
                DataSet vCFRnameDataSet = new DataSet();
                try
                {
                    // SqlGuid parses the stored GUID text; text it cannot parse throws and shows
                    // the inner error message.
                    vCFRnameDataAdapter.SelectCommand.Parameters.Add("@ServerGUID", SqlDbType.UniqueIdentifier).Value = new SqlGuid(textBoxServerGUID.Text);
                    vCFRnameDataAdapter.Fill(vCFRnameDataSet, "CFRname");

                    int vCFRnameRows = vCFRnameDataSet.Tables[0].Rows.Count;
                    // Adds each name and its GUID at the same index in the two combos. The name
                    // handler depends on this alignment to find the GUID.
                    for (int vCFRnameRowIndex = 0; vCFRnameRowIndex < vCFRnameRows; vCFRnameRowIndex++)
                    {
                        comboBoxCFRname.Items.Add(vCFRnameDataSet.Tables[0].Rows[vCFRnameRowIndex][0].ToString());
                        vCFRguidText = vCFRnameDataSet.Tables[0].Rows[vCFRnameRowIndex][1].ToString();
                        comboBoxCFRguid.Items.Add(vCFRguidText.ToUpper());
                    }
                }
                catch
                {
                    MessageBox.Show("Error: Unable to locate inactive central file rooms.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                vCFRnameDataSet.Clear();
                vCFRnameDataAdapter = null;
                vConfigCxn.Close();
            }
            catch
            {
                vConfigCxn.Close();
                MessageBox.Show("Error: Unable to connect to the database for the inactive central file rooms.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Mirrors the chosen name's index onto the hidden GUID combo. Setting that index raises
        /// the GUID combo's SelectedIndexChanged, which loads the current path.
        /// </summary>
        private void comboBoxCFRname_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboBoxCFRname.Text != "" && comboBoxCFRname.Text != null)
            {
                comboBoxCFRguid.SelectedIndex = Convert.ToInt32(comboBoxCFRname.SelectedIndex.ToString());
            }
            buttonBrowse.Enabled = true;
        }

        /// <summary>
        /// Loads the current share path for the selected room. An empty GUID text, such as after a
        /// reset, skips the query.
        /// </summary>
        private void comboBoxCFRguid_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboBoxCFRguid.Text != "" && comboBoxCFRguid.Text != null)
            {
                string vSqlCxnName = GetSeverName();

                string vConfigCxnString = "Data Source=" + vSqlCxnName + "\\PROFXENGAGEMENT" + ";Initial Catalog=CentralAdmin;"
                                        + "user id=se;password=" + DBPasswordManager.GetPassword(vSqlCxnName);
                SqlConnection vConfigCxn = new SqlConnection(vConfigCxnString);

                string vCommandCFRpathText = "Select C.cfrsharepath from [CentralAdmin]..cfr AS C where (C.serverguid = @ServerGUID) and (C.offline = 1) and (C.dbflag = 0) and (C.cfrguid = @CFRguid)";
                try
                {
                    SqlDataAdapter vCFRpathDataAdapter = new SqlDataAdapter(vCommandCFRpathText, vConfigCxn);
                    DataSet vCFRpathDataSet = new DataSet();
                    try
                    {
                        vCFRpathDataAdapter.SelectCommand.Parameters.Add("@ServerGUID", SqlDbType.UniqueIdentifier).Value = new SqlGuid(textBoxServerGUID.Text);
                        vCFRpathDataAdapter.SelectCommand.Parameters.Add("@CFRguid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(comboBoxCFRguid.Text);
                        vCFRpathDataAdapter.Fill(vCFRpathDataSet, "CFRpath");
                        // Only the first row is shown. If no row matches, the Rows[0] access
                        // throws and the error message appears while the old path stays empty.
                        textBoxOldPath.Text = vCFRpathDataSet.Tables[0].Rows[0][0].ToString();
                        buttonBrowse.Enabled = true;
                    }
                    catch
                    {
                        MessageBox.Show("Error: Unable to locate inactive central file room path.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    vCFRpathDataSet.Clear();
                    vCFRpathDataAdapter = null;
                    vConfigCxn.Close();
                }
                catch
                {
                    vConfigCxn.Close();
                    MessageBox.Show("Error: Unable to connect to the database for the inactive central file room path.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Clears the new path and disables confirmation and Modify before the dialog, so a
        /// cancelled or rejected choice leaves nothing stale to submit.
        /// </summary>
        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            textBoxNewPath.Text = null;
            checkBoxConfirm.Checked = false;
            checkBoxConfirm.Enabled = false;
            buttonModify.Enabled = false;

            DialogResult folderResult;
            string folderPathResult;
            int folderPathResultLength;

            folderResult = folderBrowserDialogNewPath.ShowDialog();
            if (folderResult == DialogResult.OK)
            {
                // Converts a mapped drive to its network path, so the stored value names the share
                // rather than a drive letter.
                folderPathResult = GetUNCPath(folderBrowserDialogNewPath.SelectedPath);
                folderPathResultLength = folderPathResult.Length;
                if (folderPathResultLength > 0)
                {
                    // A path that already ends in "\" is a root such as "C:\" and is refused. Any
                    // other path gets a trailing "\" added, so "D:\Work" is stored as "D:\Work\".
                    if (folderPathResult.Substring(folderPathResultLength - 1, 1) != "\\")
                    {
                        textBoxNewPath.Text = folderPathResult + "\\";
                        checkBoxConfirm.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("The root folder is not allowed.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("The selected path is invalid.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                textBoxNewPath.Text = null;
                checkBoxConfirm.Checked = false;
                checkBoxConfirm.Enabled = false;
                buttonModify.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the new path for the selected room. It needs a GUID to be selected and is
        /// reachable only after Browse set a path and the box was checked.
        /// </summary>
        private void buttonModify_Click(object sender, System.EventArgs e)
        {
            if (comboBoxCFRguid.Text != "" && comboBoxCFRguid.Text != null)
            {
                string vSqlCxnName = GetSeverName();

                string vConfigCxnString = "Data Source=" + vSqlCxnName + "\\PROFXENGAGEMENT" + ";Initial Catalog=CentralAdmin;"
                                        + "user id=se;password=" + DBPasswordManager.GetPassword(vSqlCxnName);
                SqlConnection vConfigCxn = new SqlConnection(vConfigCxnString);

                // Updates both change timestamps to the current UTC time. The offline and dbflag
                // conditions mean the update touches only a row that still matches the filter used
                // to list it.
                string vCommandCFRupdateText = "Update [CentralAdmin]..cfr set cfrsharepath = @NewPath , lastchangeddate = getUTCdate() , majorinfolastchangeddate = getUTCdate() where "
                                             + "(serverguid = @ServerGUID) and (offline = 1) and (dbflag = 0) and (cfrguid = @CFRguid)";
                try
                {
                    // Unlike the data adapter, SqlCommand needs an open connection, so Open is
                    // called here; a failure lands in the outer catch.
                    vConfigCxn.Open();
                    SqlCommand vCFRupdateCommand = new SqlCommand(vCommandCFRupdateText, vConfigCxn);
                    vCFRupdateCommand.Parameters.Add("@NewPath", SqlDbType.VarChar, 2048).Value = textBoxNewPath.Text;
                    vCFRupdateCommand.Parameters.Add("@ServerGUID", SqlDbType.UniqueIdentifier).Value = new SqlGuid(textBoxServerGUID.Text);
                    vCFRupdateCommand.Parameters.Add("@CFRguid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(comboBoxCFRguid.Text);
                    try
                    {
                        vCFRupdateCommand.ExecuteNonQuery();
                        MessageBox.Show("The workpaper path update has completed.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // After success the same reset as on entering the name combo runs, so the
                        // list is reloaded only when the combo is entered again.
                        comboBoxCFRname.Items.Clear();
                        comboBoxCFRname.Text = null;
                        comboBoxCFRguid.Items.Clear();
                        comboBoxCFRguid.Text = null;
                        textBoxOldPath.Text = null;
                        textBoxNewPath.Text = null;
                        buttonModify.Enabled = false;
                        buttonBrowse.Enabled = false;
                        checkBoxConfirm.Checked = false;
                        checkBoxConfirm.Enabled = false;
                        checkBoxConfirm.Checked = false;
                    }
                    catch
                    {
                        MessageBox.Show("Error: Unable to update the inactive central file room path.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    vCFRupdateCommand = null;
                    vConfigCxn.Close();
                }
                catch
                {
                    vConfigCxn.Close();
                    MessageBox.Show("Error: Unable to connect to the database for updating the inactive central file room path.", "CFRworkpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Modify is enabled exactly while the confirmation box is checked; the box itself is
        /// enabled only once Browse accepts a path.
        /// </summary>
        private void checkBoxConfirm_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBoxConfirm.Checked == true)
            {
                buttonModify.Enabled = true;
            }
            else
            {
                buttonModify.Enabled = false;
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the help page in place of the form's context-help mode, and resets the cursor
        /// first.
        /// </summary>
        private void FormCFRworkpaper_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Cursor = Cursors.Default;
            System.Windows.Forms.Help.ShowHelp(this, "http://support.vendor.example/answerdoc.aspx?id=sw27620");
        }
        /// <summary>
        /// Returns the SQL server name stored in the local machine registry, or "(local)" when the
        /// key or the value is missing.
        /// </summary>
        private string GetSeverName()
        {
            string sqlInstance = "(local)";
            string regKeyLocation = string.Format(@"Software\SelvarenEngagement30\Admin\");
            // OpenSubKey returns null when the key does not exist, and the using block releases
            // the key handle.
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(regKeyLocation))
            {
                if (regKey != null)
                {
                    object value = regKey.GetValue("SqlCxnName");
                    if (value != null)
                    {
                        sqlInstance = value.ToString();
                    }
                }
            }

            return sqlInstance;
        }
    }
}
