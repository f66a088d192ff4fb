/*
 * Walks the user through a chain of dependent selections (staff login, client, binder, trial
 * balance document, then a source and a destination account grouping list inside that trial
 * balance). It then runs one SQL batch that copies the source list's groupings, classifications
 * and account mappings onto the destination. Each step is an event handler that queries SQL Server
 * and writes its result into a visible box plus hidden controls holding keys such as GUIDs,
 * integer IDs and a database name, which later handlers read back as query parameters. Writing a
 * key into a hidden text box fires its TextChanged handler, so one selection cascades through
 * several lookups, while each Enter handler reloads its list and clears what lies below it. The
 * top-to-bottom order is enforced by enabling each combo box only after the lookup before it
 * succeeds.
 */
using Galdalin.CommonLibrary;
using Tracing = Galdalin.CommonLibrary.Tracing;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TaxRegrouping
{
    public partial class FormTaxRegrouping : Form
    {
        /// <summary>
        /// Caption of every message box this form shows.
        /// </summary>
        private const string UtilityName = "TaxRegrouping";
        private IContainer components;
        private Label labelInformation;
        private Label labelSelectLogin;
        private Label labelSelectClient;
        private Label labelSelectBinder;
        private Label labelFullLogin;
        private Label labelFullClient;
        private Label labelFullBinder;
        private Label labelFullPeriod;
        private Label labelFullTB;
        private Label labelSelectTB;
        private TextBox textBoxLogin;
        private TextBox textBoxClient;
        private TextBox textBoxBinder;
        private TextBox textBoxPeriod;
        private TextBox textBoxTB;
        private ComboBox comboBoxLogin;
        private ComboBox comboBoxClient;
        private ComboBox comboBoxBinder;
        private ComboBox comboBoxTB;
        private Label labelSelectSource;
        private Label labelSelectDestination;
        private ComboBox comboBoxSource;
        private ComboBox comboBoxDestination;
        private GroupBox groupBoxChange;
        private Button buttonCopy;
        private Button buttonReset;
        private Button buttonCancel;
        /// <summary>
        /// Hidden list kept index-aligned with comboBoxClient: entry i is the upper-cased GUID of
        /// display entry i, so selecting a client by position also selects its key.
        /// </summary>
        private ComboBox comboBoxClientGUID;
        /// <summary>
        /// Hidden list of upper-cased binder GUIDs, index-aligned with comboBoxBinder in the same
        /// way as the client pair.
        /// </summary>
        private ComboBox comboBoxBinderGUID;
        private ComboBox comboBoxSourceID;
        private ComboBox comboBoxDestinationID;
        /// <summary>
        /// Holds the binder's bin GUID read from bin_binder; the trial balance queries connect to
        /// the database named "LocalBin_" followed by this value.
        /// </summary>
        private TextBox textBoxLocalbin;
        /// <summary>
        /// Holds the trial balance's bin integer ID; writing it triggers the lookup of the trial
        /// balance database name.
        /// </summary>
        private TextBox textBoxTBbinID;
        private TextBox textBoxTBbinTbGUID;
        /// <summary>
        /// Holds the selected login's LFR GUID, the filter for binder, bin and document queries.
        /// </summary>
        private TextBox textBoxLFRguid;
        /// <summary>
        /// Hidden list of document IDs (did), index-aligned with comboBoxTB.
        /// </summary>
        private ComboBox comboBoxLocalbinTbGUID;
        /// <summary>
        /// Holds the trial balance database name read from the TB bin table; used as the Database
        /// of every connection from the source list onward.
        /// </summary>
        private TextBox textBoxTBbinGUID;
        private HelpProvider helpProviderInstruction;
        /// <summary>
        /// When checked, each subgroup the copy inserts receives the source subgroup's account and
        /// ratio class IDs; when cleared both are passed as NULL.
        /// </summary>
        private CheckBox cbCopySubgroupClassifications;
        /// <summary>
        /// When checked, the copy batch begins with the step that overwrites destination
        /// group-level classes with the source's.
        /// </summary>
        private CheckBox cbCopyGroupClassifications;

        /// <summary>
        /// Only builds the controls; every data load happens later in the Enter and change
        /// handlers.
        /// </summary>
        public FormTaxRegrouping()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Load and only sets the explanatory text; nothing is read from the database until
        /// the login box receives focus.
        /// </summary>
        public void Form_Load(object sender, EventArgs e)
        {
            this.labelInformation.Text = "This utility allows an account group mapping to be duplicated on another grouping in the same trial balance.";
        }

        /// <summary>
        /// Reloads the login list each time the box gains focus, first clearing the list, the full
        /// name and the LFR GUID. It lists logins of active staff with an enabled local LFR, sorted
        /// by login. A failure to open the connection shows a message; a failure while reading is
        /// only traced and leaves the list empty.
        /// </summary>
        private void comboBoxLogin_Enter(object sender, EventArgs e)
        {
            this.comboBoxLogin.Items.Clear();
            this.textBoxLogin.Text = string.Empty;
            this.textBoxLFRguid.Text = string.Empty;
            // Connects as Uid=se with the password DBPasswordManager returns for the configured
            // instance; the database is LocalAdmin.
            string connectionString = "SERVER = " + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
            // Only staff with dbflag 0 and active 1 whose LFR has localflag 1 and disabled 0 are
            // listed; the same four conditions recur in every LocalAdmin lookup below.
            string selectString = "select S.login AS 'Staff Login' from [LocalAdmin]..staff as S INNER JOIN [LocalAdmin]..LFR AS L ON L.staffguid = S.staffguid where (S.dbflag=0) and (S.active=1) and (L.localflag=1) and (L.disabled=0) order by S.login";
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);

                    DataSet openDataSet = new DataSet();

                    connection.Open();

                    try
                    {
                        // Fill opens nothing itself here because the connection is already open,
                        // and it leaves the connection open for the close that follows.
                        dataAdapter.Fill(openDataSet, "login");

                        foreach (DataRow dataRow in openDataSet.Tables[0].Rows.Cast<DataRow>())
                        {
                            // Entries are upper-cased, so any later match against them must also
                            // be in upper case.
                            this.comboBoxLogin.Items.Add(dataRow[0].ToString().ToUpper());
                        }

                        // For a logged-in user the list is narrowed to that user: setting
                        // SelectedItem fires SelectedIndexChanged, which fills the full name and
                        // through it the LFR GUID, and the box is then locked. The selection only
                        // takes when Globals.LoginName exactly equals an upper-cased entry.
                        if (Globals.IsLoggedIn)
                        {
                            this.comboBoxLogin.SelectedItem = Globals.LoginName;
                            this.comboBoxLogin.Enabled = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while reading is only traced; the user sees an empty list with
                        // no message.
                        Tracing.GaldalinTrace.WriteException(ex);
                    }

                    openDataSet.Clear();
                }
                catch (Exception ex)
                {
                    // Reached when building the adapter or opening the connection fails; this is
                    // the only path that tells the user.
                    Tracing.GaldalinTrace.WriteException(ex);
                    connection.Close();

                    MessageBox.Show("Error: Unable to connect to the database for the login name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                connection.Close();
            }

        }

        /// <summary>
        /// Resolves the chosen login to a display name shaped "(Last), (First)  [Init]", writes it
        /// upper-cased into textBoxLogin and enables client selection. Writing textBoxLogin fires
        /// textBoxLogin_TextChanged, which fetches the LFR GUID. The empty-text guard skips the
        /// work while the list is being cleared.
        /// </summary>
        private void comboBoxLogin_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxLogin.Text != "")
            {
                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                string selectString = "select '(' + S.lastname + '), (' + S.firstname + ')  [' + staffinitial + ']' AS 'Staff Last,First' from [LocalAdmin]..staff as S INNER JOIN [LocalAdmin]..LFR AS L ON L.staffguid = S.staffguid where (S.dbflag=0) and (S.active=1) and (L.localflag=1) and (L.disabled=0) and (S.login = @login)";
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        // The login is passed as a VarChar(16) parameter and not spliced into the
                        // SQL text; the fourth argument is a source column name, which only
                        // matters for adapter updates, and the value is set directly on the next
                        // line.
                        dataAdapter.SelectCommand.Parameters.Add("@login", SqlDbType.VarChar, 16, "login");
                        dataAdapter.SelectCommand.Parameters["@login"].Value = this.comboBoxLogin.Text;

                        DataSet fetchDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(fetchDataSet);

                            // Rows[0] throws when the login has no matching staff row, which lands
                            // in the inner catch and shows the not-found message instead of
                            // enabling the client box.
                            this.textBoxLogin.Text = fetchDataSet.Tables[0].Rows[0].ItemArray[0].ToString().ToUpper();

                            this.comboBoxClient.Enabled = true;
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                            MessageBox.Show("Error: Unable to locate the full login name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                        fetchDataSet.Clear();
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the full login name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Fires whenever the full-name box changes, including when it is cleared; the guard keeps
        /// a cleared box from querying. It looks up the LFR GUID for the login selected in
        /// comboBoxLogin and stores it upper-cased in the hidden textBoxLFRguid. Read failures are
        /// only traced, so the GUID can stay empty and the later binder and document queries then
        /// find nothing for this login.
        /// </summary>
        private void textBoxLogin_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxLogin.Text != "")
            {
                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                string selectString = "select L.lfrguid from [LocalAdmin]..staff as S INNER JOIN [LocalAdmin]..LFR AS L ON L.staffguid = S.staffguid where (S.dbflag=0) and (S.active=1) and (L.localflag=1) and (L.disabled=0) and S.login = @login ";
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        dataAdapter.SelectCommand.Parameters.Add("@login", SqlDbType.VarChar, 16, "login");
                        // The value comes from the login combo box and not from the text box that
                        // raised the event, because the text box holds the formatted full name.
                        dataAdapter.SelectCommand.Parameters["@login"].Value = this.comboBoxLogin.Text;
                        DataSet openDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(openDataSet, "login");
                            // Only the first row is used; if the login had several qualifying LFR
                            // rows, the first one returned wins.
                            this.textBoxLFRguid.Text = openDataSet.Tables[0].Rows[0][0].ToString().ToUpper();
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                        }

                        openDataSet.Clear();
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the full login name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Reloads the clients linked to the login's LFR each time the box gains focus. Display
        /// text "clientid - name" goes into comboBoxClient and the GUID into comboBoxClientGUID
        /// within the same loop, so the two lists share indexes; the GUID is upper-cased like every
        /// other key on the form.
        /// </summary>
        private void comboBoxClient_Enter(object sender, EventArgs e)
        {
            this.comboBoxClient.Items.Clear();
            this.comboBoxClientGUID.Items.Clear();
            this.textBoxClient.Text = string.Empty;

            this.comboBoxClientGUID.Items.Clear();
            this.comboBoxClientGUID.Text = string.Empty;

            string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
            // Rows are ordered by client ID then name; column 1 is the client GUID rendered as
            // 36-character text.
            string selectString = "select C.clientid + ' - ' + C.name AS 'Client ID-Name' ,(CONVERT(varchar(36), C.clientguid))" +
                                  "from [LocalAdmin]..staff as S INNER JOIN [LocalAdmin]..LFR AS L ON L.staffguid = S.staffguid INNER JOIN [LocalAdmin]..LFR_Client AS LC ON LC.lfrguid = L.lfrguid INNER JOIN [LocalAdmin]..Client AS C ON C.clientguid = LC.clientguid where (S.dbflag=0) and (S.active=1) and (L.localflag=1) and (L.disabled=0) and (S.login = @login) order by C.clientID, C.name";

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                    dataAdapter.SelectCommand.Parameters.Add("@login", SqlDbType.VarChar, 16, "login");
                    // Only the login filters the clients here; the LFR GUID is not needed until
                    // the binder step.
                    dataAdapter.SelectCommand.Parameters["@login"].Value = this.comboBoxLogin.Text;
                    DataSet openDataSet = new DataSet();

                    connection.Open();

                    try
                    {
                        dataAdapter.Fill(openDataSet, "client");

                        foreach (DataRow dataRow in openDataSet.Tables[0].Rows.Cast<DataRow>())
                        {
                            this.comboBoxClient.Items.Add(dataRow[0]);
                            // Both lists gain one entry per row in the same iteration, which is
                            // what keeps index i in the display list paired with index i in the
                            // key list.
                            this.comboBoxClientGUID.Items.Add((dataRow[1].ToString()).ToUpper());
                        }
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                    }

                    openDataSet.Clear();
                }
                catch (Exception ex)
                {
                    Tracing.GaldalinTrace.WriteException(ex);
                    connection.Close();

                    MessageBox.Show("Error: Unable to connect to the database for the client identifier.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                connection.Close();
            }

        }
        /// <summary>
        /// Copies the selected position into the hidden GUID list: choosing the third client gives
        /// index 2, so comboBoxClientGUID selects entry 2 and its Text becomes that client's GUID.
        /// That selection raises comboBoxClientGUID_SelectedIndexChanged, which does the lookup.
        /// Converting the index to a string and back yields the same integer.
        /// </summary>
        private void comboBoxClient_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxClient.Text != "")
            {
                this.comboBoxClientGUID.SelectedIndex = (Convert.ToInt32(this.comboBoxClient.SelectedIndex.ToString()));
            }
        }

        /// <summary>
        /// Runs when the hidden GUID list changes. It locks the login box, checks the client is
        /// linked to the login by querying with both the login and the GUID, shows "(id) - (name)"
        /// upper-cased in textBoxClient and enables binder selection. If no row comes back, Rows[0]
        /// throws, the not-found message is shown and the binder box stays disabled.
        /// </summary>
        private void comboBoxClientGUID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxClient.Text != "")
            {
                // Once a client is chosen the login can no longer change, since everything below
                // is keyed to it; Reset is the way back.
                this.comboBoxLogin.Enabled = false;

                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                string selectString = "select '(' + C.clientid + ') - (' + C.name + ')' AS 'Client ID-Name' ,(CONVERT(varchar(36), C.clientguid))" +
                                      "from [LocalAdmin]..staff as S INNER JOIN [LocalAdmin]..LFR AS L ON L.staffguid = S.staffguid INNER JOIN [LocalAdmin]..LFR_Client AS LC ON LC.lfrguid = L.lfrguid INNER JOIN [LocalAdmin]..Client AS C ON C.clientguid = LC.clientguid where (S.dbflag=0) and (S.active=1) and (L.localflag=1) and (L.disabled=0) and (S.login = @login) and (C.clientguid = @clientGuid)";

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        dataAdapter.SelectCommand.Parameters.Add("@login", SqlDbType.VarChar, 16, "login");
                        dataAdapter.SelectCommand.Parameters["@login"].Value = this.comboBoxLogin.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@clientGuid", SqlDbType.VarChar, 40, "ClientGuid");
                        // The GUID is bound as VarChar(40) text and SQL Server converts it when
                        // comparing with the clientguid column.
                        dataAdapter.SelectCommand.Parameters["@clientGuid"].Value = this.comboBoxClientGUID.Text;

                        DataSet fetchDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(fetchDataSet);

                            // Column 0 is the bracketed "(id) - (name)" form, which differs from
                            // the "id - name" form shown in the drop-down list.
                            this.textBoxClient.Text = fetchDataSet.Tables[0].Rows[0].ItemArray[0].ToString().ToUpper();

                            this.comboBoxBinder.Enabled = true;
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                            MessageBox.Show("Error: Unable to locate the full client name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        fetchDataSet.Clear();
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the full client name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Entering the binder box resets everything from the binder down: binder lists, trial
        /// balance lists and keys, and the source and destination lists. Each combo box is cleared
        /// before the text box whose TextChanged handler checks it, so clearing textBoxBinder and
        /// textBoxTBbinTbGUID runs no lookup. It then lists binders of the selected client owned by
        /// the login's LFR, filling the display and hidden GUID lists in step.
        /// </summary>
        private void comboBoxBinder_Enter(object sender, EventArgs e)
        {
            this.comboBoxBinder.Items.Clear();
            this.comboBoxBinder.Text = string.Empty;

            this.comboBoxTB.Items.Clear();
            this.comboBoxTB.Text = string.Empty;

            this.comboBoxSourceID.Items.Clear();
            this.comboBoxSourceID.Text = string.Empty;

            this.comboBoxDestination.Items.Clear();
            this.comboBoxDestination.Text = string.Empty;

            // textBoxTBbinID's TextChanged handler checks its own text, so clearing it here runs
            // no query.
            this.textBoxTBbinID.Text = string.Empty;
            this.textBoxTB.Text = string.Empty;

            this.comboBoxSource.Items.Clear();
            this.comboBoxSource.Text = string.Empty;

            this.comboBoxBinderGUID.Items.Clear();
            this.comboBoxBinderGUID.Text = string.Empty;

            this.comboBoxLocalbinTbGUID.Items.Clear();
            this.comboBoxLocalbinTbGUID.Text = string.Empty;

            this.textBoxLocalbin.Text = string.Empty;
            this.textBoxPeriod.Text = string.Empty;
            this.textBoxBinder.Text = string.Empty;

            this.textBoxTBbinTbGUID.Text = string.Empty;
            this.textBoxTBbinGUID.Text = string.Empty;

            this.comboBoxDestinationID.Items.Clear();
            this.comboBoxDestinationID.Text = string.Empty;

            string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
            // A binder must match both the client and the LFR, so only binders owned by this
            // login's LFR appear; the query relies on the client GUID and LFR GUID set by the
            // earlier steps.
            string selectString = @"select B.bndindex + ' - ' + B.name AS 'Binder ID-Name'
                                    ,(CONVERT(varchar(36), B.bid))
                                    from [LocalAdmin]..staff as S
                                    INNER JOIN [LocalAdmin]..LFR AS L ON L.staffguid = S.staffguid
                                    INNER JOIN [LocalAdmin]..LFR_Client AS LC ON LC.lfrguid = L.lfrguid
                                    INNER JOIN [LocalAdmin]..Client AS C ON C.clientguid = LC.clientguid
                                    INNER JOIN [LocalAdmin]..Binder AS B ON B.clnt = C.clientguid and B.lfrguid = L.lfrguid 
                                    where (S.dbflag=0) and (S.active=1) and (L.localflag=1) and (L.disabled=0) and (S.login = @login) and (C.clientguid = @clientGuid) and (L.lfrguid = @lfrGuid)
                                    order by B.bndindex, B.name";

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                    dataAdapter.SelectCommand.Parameters.Add("@login", SqlDbType.VarChar, 16, "login");
                    dataAdapter.SelectCommand.Parameters["@login"].Value = this.comboBoxLogin.Text;
                    dataAdapter.SelectCommand.Parameters.Add("@clientGuid", SqlDbType.VarChar, 40, "ClientGuid");
                    dataAdapter.SelectCommand.Parameters["@clientGuid"].Value = this.comboBoxClientGUID.Text;
                    dataAdapter.SelectCommand.Parameters.Add("@lfrGuid", SqlDbType.VarChar, 40, "LfrGuid");
                    // The LFR GUID comes from the hidden box filled by textBoxLogin_TextChanged.
                    dataAdapter.SelectCommand.Parameters["@lfrGuid"].Value = this.textBoxLFRguid.Text;

                    DataSet openDataSet = new DataSet();

                    connection.Open();

                    try
                    {
                        dataAdapter.Fill(openDataSet, "binder");

                        foreach (DataRow dataRow in openDataSet.Tables[0].Rows.Cast<DataRow>())
                        {
                            this.comboBoxBinder.Items.Add(dataRow[0]);
                            // Same pairing rule as the client lists: one display entry and one
                            // upper-cased GUID per row, at the same index.
                            this.comboBoxBinderGUID.Items.Add((dataRow[1].ToString()).ToUpper());
                        }
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                    }
                    openDataSet.Clear();
                }
                catch (Exception ex)
                {
                    Tracing.GaldalinTrace.WriteException(ex);
                    connection.Close();

                    MessageBox.Show("Error: Unable to connect to the database for the binder identifier.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                connection.Close();
            }

        }
        /// <summary>
        /// Mirrors the binder position into comboBoxBinderGUID, whose own handler does the lookup,
        /// in the same way as the client pair.
        /// </summary>
        private void comboBoxBinder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxBinder.Text != "")
            {
                this.comboBoxBinderGUID.SelectedIndex = (Convert.ToInt32(this.comboBoxBinder.SelectedIndex.ToString()));
            }
        }

        /// <summary>
        /// Locks the client box, then reads the binder's bracketed display name together with a
        /// period and year text built from the period number (up to two characters) and the
        /// year-end date (up to eleven characters, upper-cased). Writing textBoxBinder fires
        /// textBoxBinder_TextChanged, which finds the local bin; the TB box is enabled only if a
        /// row was found.
        /// </summary>
        private void comboBoxBinderGUID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxBinder.Text != "")
            {
                // From here the client is fixed for the rest of the chain until Reset.
                this.comboBoxClient.Enabled = false;

                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                // Three columns come back; only the first two are read, the third being the binder
                // GUID already known.
                string selectString = @"select '(' + B.bndindex + ') - (' + B.name + ')' AS 'Binder ID-Name'
                                        , '(Period: ' + (CONVERT(varchar(2), B.periodnum)) + ') - (Year: ' + (UPPER(CONVERT(varchar(11), B.yedate))) + ')'
                                        ,(CONVERT(varchar(36), B.bid))
                                        from [LocalAdmin]..staff as S
                                        INNER JOIN [LocalAdmin]..LFR AS L ON L.staffguid = S.staffguid
                                        INNER JOIN [LocalAdmin]..LFR_Client AS LC ON LC.lfrguid = L.lfrguid
                                        INNER JOIN [LocalAdmin]..Client AS C ON C.clientguid = LC.clientguid
                                        INNER JOIN [LocalAdmin]..Binder AS B ON B.clnt = LC.clientguid 
                                        where (S.dbflag=0) and (S.active=1) and (L.localflag=1) and (L.disabled=0) and (S.login = @login)and (C.clientguid = @clientGuid)and (B.bid = @binderGuid)";

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        dataAdapter.SelectCommand.Parameters.Add("@login", SqlDbType.VarChar, 16, "login");
                        dataAdapter.SelectCommand.Parameters["@login"].Value = this.comboBoxLogin.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@clientGuid", SqlDbType.VarChar, 40, "ClientGuid");
                        dataAdapter.SelectCommand.Parameters["@clientGuid"].Value = this.comboBoxClientGUID.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@binderGuid", SqlDbType.VarChar, 40, "Bid");
                        dataAdapter.SelectCommand.Parameters["@binderGuid"].Value = this.comboBoxBinderGUID.Text;

                        DataSet fetchDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(fetchDataSet);

                            // Set before textBoxPeriod, so the bin lookup triggered by this
                            // assignment has already run when the period text appears.
                            this.textBoxBinder.Text = fetchDataSet.Tables[0].Rows[0].ItemArray[0].ToString().ToUpper();

                            this.textBoxPeriod.Text = fetchDataSet.Tables[0].Rows[0].ItemArray[1].ToString();

                            // Enabling the TB box is the gate for the next step; a failed lookup
                            // leaves it disabled.
                            this.comboBoxTB.Enabled = true;
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                            MessageBox.Show("Error: Unable to locate the full binder name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        fetchDataSet.Clear();
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the full binder name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Triggered by the binder name being written. Looks up the bin GUID in bin_binder for this
        /// LFR and binder and stores it upper-cased in textBoxLocalbin, from which the TB queries
        /// form the "LocalBin_" database name. The guard is on comboBoxBinder, so clearing this
        /// text box after the binder list has been emptied does nothing.
        /// </summary>
        private void textBoxBinder_TextChanged(object sender, EventArgs e)
        {
            if (this.comboBoxBinder.Text != "")
            {
                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                // Connects to LocalAdmin and reads bin_binder with a two-part name, which resolves
                // inside that database.
                string selectString = "select (CONVERT(varchar(36), BB.binguid)) from [LocalAdmin]..bin_binder as BB where (BB.lfrguid = @lfrGuid) and (BB.bid = @binderGuid)";

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        dataAdapter.SelectCommand.Parameters.Add("@lfrGuid", SqlDbType.VarChar, 40, "LfrGuid");
                        dataAdapter.SelectCommand.Parameters["@lfrGuid"].Value = this.textBoxLFRguid.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@binderGuid", SqlDbType.VarChar, 40, "bid");
                        dataAdapter.SelectCommand.Parameters["@binderGuid"].Value = this.comboBoxBinderGUID.Text;

                        DataSet openDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(openDataSet);

                            // A binder with no bin_binder row for this LFR makes Rows[0] throw,
                            // the user is told, and the later TB queries then target a database
                            // name with nothing after "LocalBin_".
                            this.textBoxLocalbin.Text = (openDataSet.Tables[0].Rows[0].ItemArray[0].ToString()).ToUpper();
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                            MessageBox.Show("Error: Unable to locate the binder bin name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                        openDataSet.Clear();
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);

                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the binder bin name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the trial balance documents of the selected binder from the local bin database,
        /// guarded on a chosen binder. It first clears the TB keys and everything below them,
        /// emptying comboBoxTB before textBoxTBbinTbGUID so that box's TextChanged handler sees no
        /// TB and skips its query.
        /// </summary>
        private void comboBoxTB_Enter(object sender, EventArgs e)
        {
            if (this.comboBoxBinder.Text != "")
            {
                this.comboBoxTB.Items.Clear();
                this.comboBoxTB.Text = string.Empty;
                this.textBoxTBbinTbGUID.Text = string.Empty;
                this.textBoxTBbinID.Text = string.Empty;
                this.textBoxTB.Text = string.Empty;
                this.textBoxTBbinGUID.Text = string.Empty;

                this.comboBoxLocalbinTbGUID.Items.Clear();
                this.comboBoxLocalbinTbGUID.Text = string.Empty;

                this.comboBoxSource.Items.Clear();
                this.comboBoxSource.Text = string.Empty;

                this.comboBoxSourceID.Items.Clear();
                this.comboBoxSourceID.Text = string.Empty;

                this.comboBoxDestination.Items.Clear();
                this.comboBoxDestination.Text = string.Empty;

                this.comboBoxDestinationID.Items.Clear();
                this.comboBoxDestinationID.Text = string.Empty;

                // Database appears twice in this string; for SqlClient the later keyword wins, so
                // the connection opens the LocalBin_ database and reaches LocalAdmin and
                // TB_LocalAdmin through three-part names in the SQL.
                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se;Database=LocalBin_" + this.textBoxLocalbin.Text + ";Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                // A document is listed only if it is not deleted, belongs to and is checked out to
                // this LFR, has a TrialBalance row linking it to TB_LocalAdmin, and has no
                // DocConflict row for this binder and LFR.
                string selectString = @"Select D.indx + ' - ' + D.name AS 'Full TB Name'
                                        ,(CONVERT(varchar(36), D.did))
                                        from Doc AS D
                                        INNER JOIN [LocalAdmin]..[Binder] AS B ON B.bid = D.bid
                                        INNER JOIN [LocalAdmin]..[LFR] AS L ON L.lfrguid = B.lfrguid
                                        INNER JOIN TrialBalance AS LBTB ON LBTB.bid = B.bid AND LBTB.did=D.did and LBTB.lfrguid = L.lfrguid
                                        INNER JOIN [TB_LocalAdmin]..[trialbalance] AS TBLA ON TBLA.trialbalanceguid = LBTB.trialbalanceguid
                                        INNER JOIN [LocalAdmin]..[Staff] AS S ON S.staffguid = L.staffguid
                                        INNER JOIN [LocalAdmin]..[LFR_Client] AS LC ON LC.lfrguid = L.lfrguid
                                        INNER JOIN [LocalAdmin]..[Client] AS C ON C.clientguid = LC.clientguid
                                        where (S.dbflag=0) and (S.active=1) and (L.localflag=1) and (L.disabled=0) and (D.deleted=0)   
                                        and (L.lfrguid = @lfrGuid)and (C.clientguid = @clientGuid) and (B.bid = @binderGuid) and (B.lfrguid = @lfrGuid) and (D.lfrguid = @lfrGuid) and (D.checkoutlocation = @lfrGuid) and (D.did NOT IN (Select DocDC.did from DocConflict AS DocDC where (DocDC.bid = @binderGuid) and (DocDC.lfrguid = @lfrGuid)))  
                                        order by D.indx, D.name";
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        dataAdapter.SelectCommand.Parameters.Add("@lfrGuid", SqlDbType.VarChar, 40, "LfrGuid");
                        dataAdapter.SelectCommand.Parameters["@lfrGuid"].Value = this.textBoxLFRguid.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@clientGuid", SqlDbType.VarChar, 40, "ClientGuid");
                        dataAdapter.SelectCommand.Parameters["@clientGuid"].Value = this.comboBoxClientGUID.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@binderGuid", SqlDbType.VarChar, 40, "Bid");
                        // @lfrGuid is bound once but used in five places in the query, including
                        // the DocConflict subquery.
                        dataAdapter.SelectCommand.Parameters["@binderGuid"].Value = this.comboBoxBinderGUID.Text;

                        DataSet openDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(openDataSet, "trialbalance");

                            foreach (DataRow dataRow in openDataSet.Tables[0].Rows.Cast<DataRow>())
                            {
                                this.comboBoxTB.Items.Add(dataRow[0].ToString());
                                // Document IDs are upper-cased into the hidden list at the same
                                // index as their display text.
                                this.comboBoxLocalbinTbGUID.Items.Add((dataRow[1].ToString()).ToUpper());
                            }
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                            // Unlike the earlier list loads, a read failure here also shows a
                            // message.
                            MessageBox.Show("Error: Unable to locate the full trial balance document identifier.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        openDataSet.Clear();

                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the full trial balance document identifier.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Mirrors the TB position into comboBoxLocalbinTbGUID, which carries the document ID and
        /// triggers the identifier lookup.
        /// </summary>
        private void comboBoxTB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxTB.Text != "")
            {
                this.comboBoxLocalbinTbGUID.SelectedIndex = (Convert.ToInt32(this.comboBoxTB.SelectedIndex.ToString()));
            }
        }

        /// <summary>
        /// Re-applies the document filter to the one selected document ID and reads two numbers
        /// from TB_LocalAdmin: the trial balance integer ID into textBoxTBbinTbGUID and the bin
        /// integer ID into textBoxTBbinID. Each assignment fires that text box's TextChanged
        /// handler at once, so before this method returns the full TB name is shown, the source box
        /// is enabled and the trial balance database name is known.
        /// </summary>
        private void comboBoxLocalbinTbGUID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxTB.Text != "")
            {
                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se;Database=LocalBin_" + this.textBoxLocalbin.Text + ";Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                // Same joins and filters as the list query, narrowed by @tbGuid to the selected
                // document.
                string selectString = "Select (CONVERT(varchar(20), TBLA.trialbalanceintid)) , (CONVERT(varchar(10), TBLA.binintid)) from [Doc] AS D INNER JOIN [LocalAdmin]..[Binder] AS B ON B.bid = D.bid INNER JOIN [LocalAdmin]..[LFR] AS L ON L.lfrguid = B.lfrguid INNER JOIN [trialbalance] AS LBTB ON LBTB.bid = B.bid AND LBTB.did=D.did and LBTB.lfrguid = L.lfrguid INNER JOIN [TB_LocalAdmin]..[trialbalance] AS TBLA ON TBLA.trialbalanceguid = LBTB.trialbalanceguid INNER JOIN [LocalAdmin]..[Staff] AS S ON S.staffguid = L.staffguid INNER JOIN [LocalAdmin]..[LFR_Client] AS LC ON LC.lfrguid = L.lfrguid INNER JOIN [LocalAdmin]..[Client] AS C ON C.clientguid = LC.clientguid where (S.dbflag=0) and (S.active=1) and (L.localflag=1) and (L.disabled=0) and (D.deleted=0) and (D.did = @tbGuid)  and (L.lfrguid = @lfrGuid)and (C.clientguid = @clientGuid) and (B.bid = @binderGuid) and (D.did NOT IN (Select DocDC.did from [DocConflict] AS DocDC where (DocDC.bid = @binderGuid) and (DocDC.lfrguid = @lfrGuid)))  ";

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        dataAdapter.SelectCommand.Parameters.Add("@lfrGuid", SqlDbType.VarChar, 40, "LfrGuid");
                        dataAdapter.SelectCommand.Parameters["@lfrGuid"].Value = this.textBoxLFRguid.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@clientGuid", SqlDbType.VarChar, 40, "ClientGuid");
                        dataAdapter.SelectCommand.Parameters["@clientGuid"].Value = this.comboBoxClientGUID.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@binderGuid", SqlDbType.VarChar, 40, "bid");
                        dataAdapter.SelectCommand.Parameters["@binderGuid"].Value = this.comboBoxBinderGUID.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@tbGuid", SqlDbType.VarChar, 40, "Did");
                        dataAdapter.SelectCommand.Parameters["@tbGuid"].Value = this.comboBoxLocalbinTbGUID.Text;

                        DataSet openDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(openDataSet, "trialbalance");

                            // Both columns are converted to varchar in SQL, so they arrive as text
                            // ready to be bound back as numeric parameters later.
                            this.textBoxTBbinTbGUID.Text = (openDataSet.Tables[0].Rows[0][0]).ToString();
                            // Assigned second, so the database name lookup runs after the full TB
                            // name lookup and after the source box is enabled; both finish before
                            // the user can act.
                            this.textBoxTBbinID.Text = (openDataSet.Tables[0].Rows[0][1]).ToString();
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                            MessageBox.Show("Error: Unable to locate the full trial balance identifier2.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                        openDataSet.Clear();
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);

                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the full trial balance identifier2.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Triggered by the trial balance integer ID being written. Fetches "(indx) - (name)" for
        /// the selected document, upper-cased into textBoxTB, and enables the source box. The guard
        /// on comboBoxTB stops a lookup when the ID is cleared after the TB list has been emptied.
        /// </summary>
        private void textBoxTBbinTbGUID_TextChanged(object sender, EventArgs e)
        {
            if (this.comboBoxTB.Text != "")
            {
                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se;Database=LocalBin_" + this.textBoxLocalbin.Text + ";Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                // The filters repeat the list query, so a document that stopped qualifying since
                // the list was loaded yields no row and the not-found message.
                string selectString = "Select '(' + D.indx + ') - (' + D.name + ')' AS 'Full TB Name' from [Doc] AS D INNER JOIN [LocalAdmin]..[Binder] AS B ON B.bid = D.bid INNER JOIN [LocalAdmin]..[LFR] AS L ON L.lfrguid = B.lfrguid INNER JOIN [trialbalance] AS LBTB ON LBTB.bid = B.bid AND LBTB.did=D.did and LBTB.lfrguid = L.lfrguid INNER JOIN [TB_LocalAdmin]..[trialbalance] AS TBLA ON TBLA.trialbalanceguid = LBTB.trialbalanceguid INNER JOIN [LocalAdmin]..[Staff] AS S ON S.staffguid = L.staffguid INNER JOIN [LocalAdmin]..[LFR_Client] AS LC ON LC.lfrguid = L.lfrguid INNER JOIN [LocalAdmin]..[Client] AS C ON C.clientguid = LC.clientguid where (S.dbflag=0) and (S.active=1) and (L.localflag=1) and (L.disabled=0) and (D.deleted=0) and (D.did = @tbGuid)  and (L.lfrguid = @lfrGuid) and (C.clientguid = @clientGuid) and (B.bid = @binderGuid) and (D.did NOT IN (Select DocDC.did from [DocConflict] AS DocDC where (DocDC.bid = @binderGuid) and (DocDC.lfrguid = @lfrGuid)))  ";

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        dataAdapter.SelectCommand.Parameters.Add("@lfrGuid", SqlDbType.VarChar, 40, "LfrGuid");
                        dataAdapter.SelectCommand.Parameters["@lfrGuid"].Value = this.textBoxLFRguid.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@clientGuid", SqlDbType.VarChar, 40, "ClientGuid");
                        dataAdapter.SelectCommand.Parameters["@clientGuid"].Value = this.comboBoxClientGUID.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@binderGuid", SqlDbType.VarChar, 40, "bid");
                        dataAdapter.SelectCommand.Parameters["@binderGuid"].Value = this.comboBoxBinderGUID.Text;
                        dataAdapter.SelectCommand.Parameters.Add("@tbGuid", SqlDbType.VarChar, 40, "Did");
                        dataAdapter.SelectCommand.Parameters["@tbGuid"].Value = this.comboBoxLocalbinTbGUID.Text;

                        DataSet fetchDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(fetchDataSet);
                            this.textBoxTB.Text = fetchDataSet.Tables[0].Rows[0].ItemArray[0].ToString().ToUpper();

                            // The source box is enabled here, before textBoxTBbinGUID is filled by
                            // the next handler in the same synchronous chain.
                            this.comboBoxSource.Enabled = true;
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                            MessageBox.Show("Error: Unable to locate the full trial balance name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        fetchDataSet.Clear();
                    }

                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the full trial balance name.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Triggered by the bin integer ID being written. Reads the trial balance database name for
        /// that bin from TB_LocalAdmin and stores it upper-cased in textBoxTBbinGUID. The source,
        /// destination and copy connections use this value as their Database, so if this lookup
        /// fails those steps cannot connect to the right database.
        /// </summary>
        private void textBoxTBbinID_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxTBbinID.Text != "")
            {
                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=LocalAdmin;Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                string selectString = "Select (CONVERT(varchar(60), TBLAB.databasename)) from [TB_LocalAdmin]..[bin] AS TBLAB where (TBLAB.binintid = @tbBinIntId)";

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        dataAdapter.SelectCommand.Parameters.Add("@tbBinIntId", SqlDbType.Int, 4, "BinIntId");
                        // The parameter is typed Int while the value is the text box string; the
                        // conversion happens when the command runs, and text that is not a number
                        // fails there and is caught by the inner handler.
                        dataAdapter.SelectCommand.Parameters["@tbBinIntId"].Value = this.textBoxTBbinID.Text;

                        DataSet openDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(openDataSet, "trialbalance");

                            this.textBoxTBbinGUID.Text = (openDataSet.Tables[0].Rows[0][0].ToString()).ToUpper();
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                            MessageBox.Show("Error: Unable to locate the full trial balance bin.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                        openDataSet.Clear();
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);

                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the full trial balance bin.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Lists candidate source grouping lists for the trial balance, guarded on a chosen TB,
        /// after clearing both source and destination lists. A grouping list qualifies only if at
        /// least one of its groupings appears in MapAccountGrouping, meaning it already has
        /// accounts mapped. Display text is the name followed by the ID in brackets, for example
        /// "Tax [7]" for list 7, and the bare ID goes into comboBoxSourceID at the same index.
        /// </summary>
        private void comboBoxSource_Enter(object sender, EventArgs e)
        {
            if (this.comboBoxTB.Text != "")
            {
                this.comboBoxSource.Items.Clear();
                this.comboBoxSource.Text = string.Empty;

                this.comboBoxSourceID.Items.Clear();
                this.comboBoxSourceID.Text = string.Empty;

                this.comboBoxDestination.Items.Clear();
                this.comboBoxDestination.Text = string.Empty;

                this.comboBoxDestinationID.Items.Clear();
                this.comboBoxDestinationID.Text = string.Empty;

                // Connects straight to the trial balance database found by
                // textBoxTBbinID_TextChanged, so the unqualified [dbo] tables below live there.
                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=" + this.textBoxTBbinGUID.Text + ";Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                // Every level of the nested query is also filtered on the trial balance ID, so
                // lists, groupings and mappings of other trial balances in the same database are
                // ignored.
                string selectString = @"SELECT  TBLBGL.[Name] + ' [' + (Convert(varchar(20), TBLBGL.[GroupingListIntID])) + ']' AS 'GroupingList',
                                                (Convert(varchar(20), TBLBGL.[GroupingListIntID]))
                                                FROM [dbo].[GroupingList] AS TBLBGL 
                                                WHERE [TrialBalanceIntID] = @TrialBalanceIntId 
                                                AND (TBLBGL.[GroupingListIntID] IN (SELECT DISTINCT TBLBG.[GroupingListIntID] 
                                                FROM [dbo].[Grouping] AS TBLBG WHERE TBLBG.[TrialBalanceIntID] = @TrialBalanceIntId 
                                                AND TBLBG.[GroupingIntID] IN (SELECT DISTINCT TBLBMAG.[GroupingIntID] 
                                                FROM [dbo].[MapAccountGrouping] AS TBLBMAG 
                                                WHERE TBLBMAG.[TrialBalanceIntID] = @TrialBalanceIntId)))order by TBLBGL.[Name]";
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        // textBoxTBbinTbGUID holds the trial balance integer ID, bound as BigInt.
                        dataAdapter.SelectCommand.Parameters.Add("@TrialBalanceIntId", SqlDbType.BigInt, 8, "TrialBalanceIntId");
                        dataAdapter.SelectCommand.Parameters["@TrialBalanceIntId"].Value = this.textBoxTBbinTbGUID.Text;

                        DataSet openDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(openDataSet, "sourcegroup");

                            foreach (DataRow dataRow in openDataSet.Tables[0].Rows.Cast<DataRow>())
                            {
                                this.comboBoxSource.Items.Add(dataRow[0].ToString());
                                // The ID is stored as text; the copy binds it back as Int.
                                this.comboBoxSourceID.Items.Add(dataRow[1].ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                            MessageBox.Show("Error: Unable to locate the source account group names.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        openDataSet.Clear();
                    }

                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the source account group names.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Mirrors the source position into comboBoxSourceID, whose handler enables the destination
        /// box.
        /// </summary>
        private void comboBoxSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxSource.Text != "")
            {
                this.comboBoxSourceID.SelectedIndex = (Convert.ToInt32(this.comboBoxSource.SelectedIndex.ToString()));
            }
        }

        /// <summary>
        /// Enabling the destination box is the only effect; the source ID is read later by the
        /// copy.
        /// </summary>
        private void comboBoxSourceID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxSource.Text != "")
            {
                this.comboBoxDestination.Enabled = true;
            }
        }

        /// <summary>
        /// Lists grouping lists for the destination, guarded on a chosen source. The query is the
        /// source query with IN turned into NOT IN, so only lists with no mapped accounts appear: a
        /// list can never be offered as both source and destination, and one that already has
        /// mappings cannot be a destination.
        /// </summary>
        private void comboBoxDestination_Enter(object sender, EventArgs e)
        {
            if (this.comboBoxSource.Text != "")
            {
                this.comboBoxDestination.Items.Clear();
                this.comboBoxDestination.Text = string.Empty;

                this.comboBoxDestinationID.Items.Clear();
                this.comboBoxDestinationID.Text = string.Empty;

                // Same trial balance database as the source list.
                string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=" + this.textBoxTBbinGUID.Text + ";Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";
                string selectString = @"SELECT  TBLBGL.[Name] + ' [' + (Convert(varchar(20), TBLBGL.[GroupingListIntID])) + ']' AS 'GroupingList',
                                                (Convert(varchar(20), TBLBGL.[GroupingListIntID]))
                                                FROM [dbo].[GroupingList] AS TBLBGL 
                                                WHERE [TrialBalanceIntID] = @TrialBalanceIntId 
                                                AND (TBLBGL.[GroupingListIntID] NOT IN (SELECT DISTINCT TBLBG.[GroupingListIntID] 
                                                FROM [dbo].[Grouping] AS TBLBG WHERE TBLBG.[TrialBalanceIntID] = @TrialBalanceIntId 
                                                AND TBLBG.[GroupingIntID] IN (SELECT DISTINCT TBLBMAG.[GroupingIntID] 
                                                FROM [dbo].[MapAccountGrouping] AS TBLBMAG 
                                                WHERE TBLBMAG.[TrialBalanceIntID] = @TrialBalanceIntId)))order by TBLBGL.[Name]";
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    try
                    {
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(selectString, connection);
                        dataAdapter.SelectCommand.Parameters.Add("@TrialBalanceIntId", SqlDbType.BigInt, 8, "TrialBalanceIntId");
                        // Bound from the same hidden trial balance ID as the source query, so both
                        // lists always come from one trial balance.
                        dataAdapter.SelectCommand.Parameters["@TrialBalanceIntId"].Value = this.textBoxTBbinTbGUID.Text;

                        DataSet openDataSet = new DataSet();

                        connection.Open();

                        try
                        {
                            dataAdapter.Fill(openDataSet, "destinationgroup");

                            foreach (DataRow dataRow in openDataSet.Tables[0].Rows.Cast<DataRow>())
                            {
                                this.comboBoxDestination.Items.Add(dataRow[0].ToString());
                                this.comboBoxDestinationID.Items.Add(dataRow[1].ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            Tracing.GaldalinTrace.WriteException(ex);
                            MessageBox.Show("Error: Unable to locate the destination account group names.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        openDataSet.Clear();
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                        connection.Close();

                        MessageBox.Show("Error: Unable to connect to the database for the destination account group names.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Mirrors the destination position into comboBoxDestinationID, whose handler enables Copy.
        /// </summary>
        private void comboBoxDestination_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxDestination.Text != "")
            {
                this.comboBoxDestinationID.SelectedIndex = (Convert.ToInt32(this.comboBoxDestination.SelectedIndex.ToString()));
            }
        }

        /// <summary>
        /// Choosing a destination is the last selection and is the only place Copy gets enabled.
        /// </summary>
        private void comboBoxDestinationID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxDestination.Text != "")
            {
                this.buttonCopy.Enabled = true;
            }
        }

        /// <summary>
        /// Builds one T-SQL batch from up to three parts and runs it on the trial balance database
        /// with three parameters: the trial balance ID and the source and destination grouping list
        /// IDs. The parts run in order: the optional group-level class copy, insertion of missing
        /// subgroups followed by a resort, then copying of account mappings. Mappings go last
        /// because they are matched to destination groupings that the subgroup step may have just
        /// created. On success the source and destination selections are cleared and Copy is
        /// disabled.
        /// </summary>
        private void buttonCopy_Click(object sender, EventArgs e)
        {
            // The batch starts by declaring @i_TrialBalanceIntID, which each later part sets from
            // @TrialBalanceIntId before passing it to a stored procedure.
            string query = "DECLARE @i_TrialBalanceIntID BIGINT";

            // Runs against the trial balance database named in textBoxTBbinGUID.
            string connectionString = "SERVER=" + Globals.SqlServerInstanceName + "\\PROFXENGAGEMENT;Database=" + this.textBoxTBbinGUID.Text + ";Uid=se; Pwd=" + DBPasswordManager.GetPassword(Globals.SqlServerInstanceName) + ";";

            // Group-level step: a cursor walks the source list's top-level groupings
            // (SecondLevelIndex IS NULL) by FirstLevelIndex. When the destination has a top-level
            // grouping with the same FirstLevelIndex, its AccountClassIntID and RatioClassIntID
            // are overwritten with the source values and LastUpdatedDtTm is set to the current UTC
            // time; groups missing from the destination are skipped, not created. Each IF/ELSE
            // pair sets its variable either to the source value or explicitly to NULL, so a NULL
            // in the source clears the destination and no value carries over from the previous
            // row.
            string UpdateParenttaxLineClasses = @" Declare @SourceFirstLevelIndexParent varchar(32) 
Declare @ExportAccClassNumParent int 

Declare @ExportRatioClassNumParent int 
Declare Parentgroup_Cursor Cursor local 
FOR SELECT TBLBGs.[FirstLevelIndex] 
FROM [dbo].[Grouping] AS TBLBGs 
where (TBLBGs.[GroupingListIntID] = @sourceGroupingListIntId) 
and (TBLBGs.[SecondLevelIndex] IS NULL) 
and (TBLBGs.[TrialBalanceIntID] = @TrialBalanceIntId) 
ORDER BY TBLBGs.[FirstLevelIndex] 
Open Parentgroup_Cursor 
Fetch next from Parentgroup_Cursor into @SourceFirstLevelIndexParent 
While @@Fetch_STATUS = 0 
Begin 
IF EXISTS (SELECT TBLBGdestA.[FirstLevelIndex] 
FROM [dbo].[Grouping] AS TBLBGdestA 
where TBLBGdestA.GroupingListIntID = @destinationGroupingListIntId 
and TBLBGdestA.TrialBalanceIntID = @TrialBalanceIntId 
and TBLBGdestA.[FirstLevelIndex] = @SourceFirstLevelIndexParent 
and TBLBGdestA.[SecondLevelIndex] IS NULL) 
Begin 
IF (Select TBLBGclass.AccountClassIntID from [dbo].[Grouping] AS TBLBGclass where TBLBGclass.GroupingListIntID = @sourceGroupingListIntId AND TBLBGclass.FirstLevelIndex = @SourceFirstLevelIndexParent AND TBLBGclass.SecondLevelIndex IS NULL  AND TBLBGclass.TrialbalanceIntID = @TrialBalanceIntId) IS NOT NULL 
Begin 
Set @ExportAccClassNumParent = (Select TBLBGclass.AccountClassIntID from [dbo].[Grouping] AS TBLBGclass where TBLBGclass.GroupingListIntID = @sourceGroupingListIntId AND TBLBGclass.FirstLevelIndex = @SourceFirstLevelIndexParent AND TBLBGclass.SecondLevelIndex IS NULL  AND TBLBGclass.TrialbalanceIntID = @TrialBalanceIntId) 
End 
ELSE 
IF (Select TBLBGclass.AccountClassIntID from [dbo].[Grouping]  AS TBLBGclass where TBLBGclass.GroupingListIntID = @sourceGroupingListIntId AND TBLBGclass.FirstLevelIndex = @SourceFirstLevelIndexParent AND TBLBGclass.SecondLevelIndex IS NULL  AND TBLBGclass.TrialbalanceIntID = @TrialBalanceIntId) IS NULL 
Begin 
Set @ExportAccClassNumParent = NULL 
End 

IF (Select TBLBGratio.RatioClassIntID from [dbo].[Grouping] AS TBLBGratio  where TBLBGratio.GroupingListIntID = @sourceGroupingListIntId AND TBLBGratio.FirstLevelIndex = @SourceFirstLevelIndexParent  AND TBLBGratio.SecondLevelIndex IS NULL AND TBLBGratio.TrialbalanceIntID = @TrialBalanceIntId) IS NOT NULL 
Begin 
Set @ExportRatioClassNumParent = (Select TBLBGratio.RatioClassIntID from [dbo].[Grouping] AS TBLBGratio where TBLBGratio.GroupingListIntID = @sourceGroupingListIntId AND TBLBGratio.FirstLevelIndex = @SourceFirstLevelIndexParent AND TBLBGratio.SecondLevelIndex IS NULL  AND TBLBGratio.TrialbalanceIntID = @TrialBalanceIntId) 
End 
ELSE 
IF (Select TBLBGratio.RatioClassIntID from [dbo].[Grouping] AS TBLBGratio where TBLBGratio.GroupingListIntID = @sourceGroupingListIntId AND TBLBGratio.FirstLevelIndex = @SourceFirstLevelIndexParent AND TBLBGratio.SecondLevelIndex IS NULL AND TBLBGratio.TrialbalanceIntID = @TrialBalanceIntId ) IS NULL 
Begin 
Set @ExportRatioClassNumParent = NULL 
End 

update [dbo].[Grouping] set AccountClassIntID = @ExportAccClassNumParent, RatioClassIntID = @ExportRatioClassNumParent, LastUpdatedDtTm = GETUTCDATE() 
where GroupingListIntID = @destinationGroupingListIntId AND FirstLevelIndex = @SourceFirstLevelIndexParent AND SecondLevelIndex IS NULL AND TrialbalanceIntID = @TrialBalanceIntId 
End 
Fetch next from Parentgroup_Cursor into @SourceFirstLevelIndexParent 
End 
Close Parentgroup_Cursor 
Deallocate Parentgroup_Cursor 
";

            // Subgroup step: a cursor walks the source list's second-level groupings in index
            // order. A subgroup is inserted only if the destination lacks that FirstLevelIndex and
            // SecondLevelIndex pair but does have some grouping with that FirstLevelIndex;
            // existing subgroups are left unchanged and subgroups whose parent index is absent
            // from the destination are skipped. The new grouping ID is the destination list's
            // highest GroupingIntID plus one, recomputed on every iteration; a highest ID of 40
            // gives 41. The name and both class IDs are read from the source subgroup using the
            // same NULL-or-value pattern as the group step.
            string UpdateSubtaxLineClasses = @" Declare @SourceFirstLevelIndex varchar(32) 
Declare @SourceSecondLevelIndex varchar(32) 
Declare @SourceName varchar(256) 
Declare @NextGroupNumber int 
Declare @NextTaxLine int 
Declare @ExportAccClassNum int 
Declare @ExportRatioClassNum int 
Declare @ExportDescription varchar(256) 
Declare Subgroup_Cursor Cursor local 
FOR SELECT TBLBGs.[FirstLevelIndex], TBLBGs.[SecondLevelIndex], TBLBGs.[Name] 
FROM [dbo].[Grouping] AS TBLBGs 
where (TBLBGs.[GroupingListIntID] = @sourceGroupingListIntId) and (TBLBGs.[SecondLevelIndex] IS NOT NULL) 
and (TBLBGs.[TrialBalanceIntID] = @TrialBalanceIntId) 
ORDER BY TBLBGs.[FirstLevelIndex], TBLBGs.[SecondLevelIndex] 
Open Subgroup_Cursor 
Fetch next from Subgroup_Cursor into @SourceFirstLevelIndex, @SourceSecondLevelIndex, @SourceName 
While @@Fetch_STATUS = 0 
Begin 
IF NOT EXISTS (SELECT TBLBGdestA.[FirstLevelIndex], TBLBGdestA.[SecondLevelIndex] 
,TBLBGdestA.[Name], TBLBGdestA.[GroupingIndex] 
FROM [dbo].[Grouping] AS TBLBGdestA 
where TBLBGdestA.GroupingListIntID = @destinationGroupingListIntId and TBLBGdestA.TrialBalanceIntID = @TrialBalanceIntId 
and TBLBGdestA.[FirstLevelIndex] = @SourceFirstLevelIndex and TBLBGdestA.[SecondLevelIndex] = @SourceSecondLevelIndex) 
Begin 
IF EXISTS (SELECT TBLBGdestB.[FirstLevelIndex], TBLBGdestB.[SecondLevelIndex] 
,TBLBGdestB.[Name], TBLBGdestB.[GroupingIndex] 
FROM [dbo].[Grouping] AS TBLBGdestB 
where TBLBGdestB.GroupingListIntID = @destinationGroupingListIntId and TBLBGdestB.TrialBalanceIntID = @TrialBalanceIntId 
and TBLBGdestB.[FirstLevelIndex] = @SourceFirstLevelIndex) 
Begin  
Set @NextGroupNumber = (select MAX(MaxNumGroupInt.GroupingIntID) from [dbo].[Grouping] AS MaxNumGroupInt where MaxNumGroupInt.TrialBalanceIntID = @TrialBalanceIntId and MaxNumGroupInt.GroupingListIntID = @destinationGroupingListIntId) 
Set @NextGroupNumber = @NextGroupNumber + 1 
Set @ExportDescription = (Select TBLBGclass.Name from [dbo].[Grouping] AS TBLBGclass where TBLBGclass.GroupingListIntID = @sourceGroupingListIntId AND TBLBGclass.FirstLevelIndex = @SourceFirstLevelIndex AND TBLBGclass.SecondLevelIndex = @SourceSecondLevelIndex AND TBLBGclass.TrialbalanceIntID = @TrialBalanceIntId) 
IF (Select TBLBGclass.AccountClassIntID from [dbo].[Grouping] AS TBLBGclass where TBLBGclass.GroupingListIntID = @sourceGroupingListIntId AND TBLBGclass.FirstLevelIndex = @SourceFirstLevelIndex AND TBLBGclass.SecondLevelIndex = @SourceSecondLevelIndex AND TBLBGclass.TrialbalanceIntID = @TrialBalanceIntId) IS NOT NULL 
Begin 
Set @ExportAccClassNum = (Select TBLBGclass.AccountClassIntID from [dbo].[Grouping] AS TBLBGclass where TBLBGclass.GroupingListIntID = @sourceGroupingListIntId AND TBLBGclass.FirstLevelIndex = @SourceFirstLevelIndex AND TBLBGclass.SecondLevelIndex = @SourceSecondLevelIndex AND TBLBGclass.TrialbalanceIntID = @TrialBalanceIntId) 
End 
ELSE 
IF (Select TBLBGclass.AccountClassIntID from [dbo].[Grouping] AS TBLBGclass where TBLBGclass.GroupingListIntID = @sourceGroupingListIntId AND TBLBGclass.FirstLevelIndex = @SourceFirstLevelIndex AND TBLBGclass.SecondLevelIndex = @SourceSecondLevelIndex AND TBLBGclass.TrialbalanceIntID = @TrialBalanceIntId) IS NULL 
Begin 
Set @ExportAccClassNum = NULL 
End 
IF (Select TBLBGratio.RatioClassIntID from [dbo].[Grouping] AS TBLBGratio where TBLBGratio.GroupingListIntID = @sourceGroupingListIntId AND TBLBGratio.FirstLevelIndex = @SourceFirstLevelIndex AND TBLBGratio.SecondLevelIndex = @SourceSecondLevelIndex AND TBLBGratio.TrialbalanceIntID = @TrialBalanceIntId) IS NOT NULL 
Begin 
Set @ExportRatioClassNum = (Select TBLBGratio.RatioClassIntID from [dbo].[Grouping] AS TBLBGratio where TBLBGratio.GroupingListIntID = @sourceGroupingListIntId AND TBLBGratio.FirstLevelIndex = @SourceFirstLevelIndex AND TBLBGratio.SecondLevelIndex = @SourceSecondLevelIndex AND TBLBGratio.TrialbalanceIntID = @TrialBalanceIntId) 
End 
ELSE 
IF (Select TBLBGratio.RatioClassIntID from [dbo].[Grouping] AS TBLBGratio where TBLBGratio.GroupingListIntID = @sourceGroupingListIntId AND TBLBGratio.FirstLevelIndex = @SourceFirstLevelIndex AND TBLBGratio.SecondLevelIndex = @SourceSecondLevelIndex AND TBLBGratio.TrialbalanceIntID = @TrialBalanceIntId) IS NULL 
Begin 
Set @ExportRatioClassNum = NULL 
End 
Set @NextTaxLine = 0 
IF (Select TBLBGLtax.TaxEntityNumber from [dbo].[GroupingList] AS TBLBGLtax where TBLBGLtax.GroupingListIntID = @destinationGroupingListIntId and TBLBGLtax.TrialbalanceIntID = @TrialBalanceIntId) IS NOT NULL 
Begin 
Set @NextTaxLine = (Select MAX(TBLBGtax.LineNumInTaxReturn) from [dbo].[Grouping] AS TBLBGtax where TBLBGtax.GroupingListIntID = @destinationGroupingListIntId AND TBLBGtax.FirstLevelIndex = @SourceFirstLevelIndex AND TBLBGtax.TrialbalanceIntID = @TrialBalanceIntId) 
End 
Set @NextTaxLine = @NextTaxLine + 1 
";
            // The checkbox only decides which insert call is appended: checked passes the copied
            // account and ratio class IDs, unchecked passes NULL for both; grouping ID, indexes,
            // name and tax line are the same either way.
            if (cbCopySubgroupClassifications.Checked)
            {
                UpdateSubtaxLineClasses += @"                         

                        SET @i_TrialBalanceIntID = @TrialBalanceIntId
                        EXEC [dbo].[USP_TB_Bin_GroupingIns] @i_iTrialBalanceIntID                           = @i_TrialBalanceIntID, 
                                                            @o_iGroupingIntID                               = @NextGroupNumber, 
                                                            @i_iGroupingListIntID                           = @destinationGroupingListIntId, 
                                                            @i_sFirstLevelIndex                             = @SourceFirstLevelIndex, 
                                                            @i_sSecondLevelIndex                            = @SourceSecondLevelIndex, 
                                                            @i_sName                                        = @ExportDescription, 
                                                            @i_sGroupingIndex                               = '', 
                                                            @i_iGroupingLevel                               = 2, 
                                                            @i_iSequence                                    = 0, 
                                                            @i_iAccountClassIntID                           = @ExportAccClassNum, 
                                                            @i_iRatioClassIntID                             = @ExportRatioClassNum, 
                                                            @i_sOptionCode                                  = '', 
                                                            @i_iPropertyNum                                 = 0, 
                                                            @i_cFinancialStatementItemFlg                   = 'F', 
                                                            @i_cDoNotModifyFlag                             = 'F', 
                                                            @i_cDisplayAsLineItemInFinancialStatementFlg    = 'F', 
                                                            @i_cSendDataToTaxFlg                            = 'F', 
                                                            @i_cTaxCodeIsOverrideFlg                        = 'F', 
                                                            @i_iPageNumInTaxReturn                          = 0, 
                                                            @i_iLineNumInTaxReturn                          = @NextTaxLine, 
                                                            @i_iVendorTypeIntID                             = NULL, 
                                                            @i_sWorkpaperReferenceLink                      = ''
            ";
            }
            else
            {
                // Positional form of the same procedure call; the arguments must stay in the
                // procedure's parameter order, with the tenth and eleventh (account and ratio
                // class) passed as NULL.
                UpdateSubtaxLineClasses += @" 
                    SET @i_TrialBalanceIntId = @TrialBalanceIntId
                    EXEC [dbo].[USP_TB_Bin_GroupingIns] @i_TrialBalanceIntId, @NextGroupNumber, @destinationGroupingListIntId, @SourceFirstLevelIndex, @SourceSecondLevelIndex, @ExportDescription, '', 2, 0, NULL, NULL, '', 0, 'F', 'F', 'F', 'F', 'F', 0, @NextTaxLine, NULL, '' 
                ";
            }
            // Closes the two IF blocks and the cursor loop, then calls the resort procedure once
            // for the destination list after all inserts; this part is appended whatever the
            // checkboxes say.
            UpdateSubtaxLineClasses += @" End 
End 
Fetch next from Subgroup_Cursor into @SourceFirstLevelIndex, @SourceSecondLevelIndex, @SourceName 
End 
Close Subgroup_Cursor 
Deallocate Subgroup_Cursor 
SET @i_TrialBalanceIntID = @TrialBalanceIntId 
EXEC [dbo].[USP_TB_Bin_TGUWResortGrouping] @i_iTrialBalanceIntID = @i_TrialBalanceIntID, @i_iGroupingListIntID = @destinationGroupingListIntId 
";

            // Mapping step: a cursor selects each account mapping of the source list whose
            // grouping has a destination counterpart at the same GroupingLevel with the same
            // FirstLevelIndex and either the same SecondLevelIndex or both SecondLevelIndex NULL.
            // The separate NULL branch is needed because NULL = NULL is not true in SQL, so
            // top-level groupings would never match on equality alone. For each row the matching
            // destination grouping ID is looked up and the account is inserted there through the
            // mapping insert procedure.
            string CopyTaxAccountMappingsSprc = @" DECLARE @CMD1 NVARCHAR(512) 
DECLARE @SourceGroupingFolder int 
DECLARE @COAccount int 
DECLARE @DestionationGroupingFolder int 
DECLARE @DupeGrouping_Cursor Cursor 
SET @DupeGrouping_Cursor = Cursor local FOR (SELECT TBLBMAG.GroupingIntID, TBLBMAG.AccountIntID 
FROM [dbo].[MapAccountGrouping] AS TBLBMAG 
INNER JOIN [dbo].[Grouping] AS TBLBG ON TBLBG.TrialBalanceIntID = TBLBMAG.TrialBalanceIntID AND TBLBG.GroupingIntID = TBLBMAG.GroupingIntID 
WHERE (TBLBG.[TrialBalanceIntID] = @TrialBalanceIntId) 
and (TBLBG.GroupingListIntID = @sourceGroupingListIntId) 
and (TBLBMAG.GroupingIntID IN 
(select TBLBGx.GroupingIntID AS 'FolderID_Source' 
FROM [dbo].[Grouping] AS TBLBGx 
,[dbo].[Grouping] AS TBLBGy 
where TBLBGx.GroupingListIntID = @sourceGroupingListIntId 
and TBLBGy.GroupingListIntID = @destinationGroupingListIntId 
and TBLBGx.GroupingLevel = TBLBGy.GroupingLevel 
and TBLBGx.TrialBalanceIntID = @TrialBalanceIntId 
and TBLBGy.TrialBalanceIntID = @TrialBalanceIntId 
and ((TBLBGx.FirstLevelIndex = TBLBGy.FirstLevelIndex 
and TBLBGx.SecondLevelIndex = TBLBGy.SecondLevelIndex) 
or (TBLBGx.FirstLevelIndex = TBLBGy.FirstLevelIndex 
and (TBLBGx.SecondLevelIndex IS NULL) 
and (TBLBGy.SecondLevelIndex IS NULL)))))) 
Open @DupeGrouping_Cursor 
Fetch next from @DupeGrouping_Cursor into @SourceGroupingFolder, @COAccount 
While @@Fetch_STATUS = 0 
Begin 
Set @DestionationGroupingFolder = (select TBLBGy.GroupingIntID AS 'FolderID_Destination' 
FROM [dbo].[Grouping] AS TBLBGx 
,[dbo].[Grouping] AS TBLBGy 
where TBLBGx.GroupingListIntID = @sourceGroupingListIntId 
and TBLBGy.GroupingListIntID = @destinationGroupingListIntId 
and TBLBGx.GroupingLevel = TBLBGy.GroupingLevel 
and TBLBGx.GroupingIntID = @SourceGroupingFolder 
and TBLBGx.TrialBalanceIntID = @TrialBalanceIntId 
and TBLBGy.TrialBalanceIntID = @TrialBalanceIntId 
and ((TBLBGx.FirstLevelIndex = TBLBGy.FirstLevelIndex 
and TBLBGx.SecondLevelIndex = TBLBGy.SecondLevelIndex) 
or (TBLBGx.FirstLevelIndex = TBLBGy.FirstLevelIndex 
and (TBLBGx.SecondLevelIndex IS NULL) 
and (TBLBGy.SecondLevelIndex IS NULL)))) 
SET @i_TrialBalanceIntID = @TrialBalanceIntId 
EXEC dbo.USP_TB_Bin_MapAccountGroupingIns @i_iTrialBalanceIntID = @i_TrialBalanceIntID, @i_iGroupingIntID = @DestionationGroupingFolder, @i_iAccountIntID = @COAccount 
FETCH NEXT FROM @DupeGrouping_Cursor INTO @SourceGroupingFolder, @COAccount 
End 
Close @DupeGrouping_Cursor 
Deallocate @DupeGrouping_Cursor";

            // The group-level step is prepended only when its checkbox is set; the subgroup and
            // mapping steps always run.
            if (cbCopyGroupClassifications.Checked)
            {
                query += UpdateParenttaxLineClasses;
            }
            // Order of concatenation is the execution order, so the class update, subgroup
            // inserts, resort and mapping copy run in that sequence within one command.
            query += UpdateSubtaxLineClasses + CopyTaxAccountMappingsSprc;

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    // The batch is run through a data adapter's Fill; any rows it returns are
                    // discarded, and reaching the success message means the batch completed
                    // without raising an error.
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(query, connection);

                    dataAdapter.SelectCommand.Parameters.Add("@TrialBalanceIntId", SqlDbType.BigInt, 8, "TrialBalanceIntId");
                    // All three values come from hidden controls as text and are converted to
                    // BigInt and Int when the command runs.
                    dataAdapter.SelectCommand.Parameters["@TrialBalanceIntId"].Value = this.textBoxTBbinTbGUID.Text;
                    dataAdapter.SelectCommand.Parameters.Add("@sourceGroupingListIntId", SqlDbType.Int, 4, "GroupingListIntId");
                    // Source and destination share the GroupingListIntId source column name, which
                    // only matters for adapter updates; the values differ.
                    dataAdapter.SelectCommand.Parameters["@sourceGroupingListIntId"].Value = this.comboBoxSourceID.Text;
                    dataAdapter.SelectCommand.Parameters.Add("@destinationGroupingListIntId", SqlDbType.Int, 4, "GroupingListIntId");
                    dataAdapter.SelectCommand.Parameters["@destinationGroupingListIntId"].Value = this.comboBoxDestinationID.Text;

                    DataSet openDataSet = new DataSet();

                    connection.Open();

                    try
                    {
                        dataAdapter.Fill(openDataSet, "destinationgroup");

                        // Only source and destination are reset after success; login, client,
                        // binder and TB stay selected so another pair in the same trial balance
                        // can be copied by entering the source box again.
                        MessageBox.Show("The copy has completed.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        this.comboBoxSource.Items.Clear();
                        this.comboBoxSource.Text = string.Empty;

                        this.comboBoxSourceID.Items.Clear();
                        this.comboBoxSourceID.Text = string.Empty;

                        this.comboBoxDestination.Items.Clear();
                        this.comboBoxDestination.Text = string.Empty;

                        this.comboBoxDestinationID.Items.Clear();
                        this.comboBoxDestinationID.Text = string.Empty;

                        // Copy stays disabled until a new destination is chosen, so the same batch
                        // cannot be rerun by a second click.
                        this.buttonCopy.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                        Tracing.GaldalinTrace.WriteException(ex);
                        // Any SQL error inside the batch lands here; the selections are kept so
                        // the user can see what was chosen.
                        MessageBox.Show("Error: Unable to update the destination account group folders.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    openDataSet.Clear();
                }
                catch (Exception ex)
                {
                    Tracing.GaldalinTrace.WriteException(ex);
                    connection.Close();

                    MessageBox.Show("Error: Unable to connect to the database for updating the destination account group folders.", UtilityName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                connection.Close();
            }
        }

        /// <summary>
        /// Clears the trial balance, binder and grouping selections with their hidden keys and
        /// disables those boxes, leaving the checkboxes as they are. Login and client are reset
        /// only for an admin user, who gets the login box back; a logged-in user keeps the login
        /// and has the client box re-enabled and emptied. When both flags are set the second block
        /// runs last and leaves the client box enabled.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            this.comboBoxDestination.Enabled = false;
            this.comboBoxDestination.Items.Clear();
            this.comboBoxDestination.Text = string.Empty;
            this.comboBoxDestinationID.Items.Clear();
            this.comboBoxDestinationID.Text = string.Empty;

            this.comboBoxSource.Enabled = false;
            this.comboBoxSource.Items.Clear();
            this.comboBoxSource.Text = string.Empty;
            this.comboBoxSourceID.Items.Clear();
            this.comboBoxSourceID.Text = string.Empty;

            // comboBoxTB is emptied before textBoxTBbinTbGUID so that box's TextChanged guard sees
            // no TB.
            this.comboBoxTB.Enabled = false;
            this.comboBoxTB.Items.Clear();
            this.comboBoxTB.Text = string.Empty;
            this.textBoxTB.Text = string.Empty;

            this.textBoxTBbinTbGUID.Text = string.Empty;
            this.textBoxTBbinGUID.Text = string.Empty;
            this.textBoxTBbinID.Text = string.Empty;

            // comboBoxBinder is emptied before textBoxBinder, so clearing the binder name triggers
            // no bin lookup.
            this.comboBoxBinder.Enabled = false;
            this.comboBoxBinder.Items.Clear();
            this.comboBoxBinder.Text = string.Empty;
            this.comboBoxBinderGUID.Text = string.Empty;

            this.comboBoxBinderGUID.Items.Clear();
            this.textBoxBinder.Text = string.Empty;
            this.textBoxPeriod.Text = string.Empty;

            this.comboBoxLocalbinTbGUID.Items.Clear();
            this.comboBoxLocalbinTbGUID.Text = string.Empty;

            this.textBoxLocalbin.Text = string.Empty;

            // For an admin the whole chain is reopened from the login; textBoxLogin is cleared
            // after the login list, and its own guard stops the LFR lookup.
            if (Globals.IsAdminUser)
            {
                this.comboBoxClient.Enabled = false;
                this.comboBoxClient.Items.Clear();
                this.comboBoxClient.Text = string.Empty;
                this.comboBoxClientGUID.Text = string.Empty;
                this.comboBoxClientGUID.Items.Clear();
                this.textBoxClient.Text = string.Empty;

                this.comboBoxLogin.Enabled = true;
                this.comboBoxLogin.Items.Clear();
                this.comboBoxLogin.Text = string.Empty;
                this.textBoxLogin.Text = string.Empty;
                this.textBoxLFRguid.Text = string.Empty;
            }
            // A logged-in user's login stays locked, so the chain restarts at the client box.
            if (Globals.IsLoggedIn)
            {
                this.comboBoxClient.Enabled = true;
                this.comboBoxClient.Items.Clear();
                this.comboBoxClient.Text = string.Empty;
                this.comboBoxClientGUID.Text = string.Empty;
                this.comboBoxClientGUID.Items.Clear();
                this.textBoxClient.Text = string.Empty;
            }
        }

        /// <summary>
        /// Closes the form; the button is also the form's CancelButton, so pressing Esc does the
        /// same.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region "Designer generated code"
        /// <summary>
        /// Disposes the component container when disposing is true and it exists, then lets the
        /// base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires every handler used above. The key-holding
        /// controls are created disabled and invisible, and the client, binder, TB, source and
        /// destination boxes start disabled, which is what forces the top-to-bottom selection
        /// order; both classification checkboxes start checked. The source and destination boxes
        /// hold placeholder items that their Enter handlers clear before loading.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TaxRegrouping.FormTaxRegrouping));
            this.labelInformation = new Label();
            this.labelSelectLogin = new Label();
            this.labelSelectClient = new Label();
            this.labelSelectBinder = new Label();
            this.labelFullLogin = new Label();
            this.labelFullClient = new Label();
            this.labelFullBinder = new Label();
            this.labelFullPeriod = new Label();
            this.labelFullTB = new Label();
            this.labelSelectTB = new Label();
            this.textBoxLogin = new TextBox();
            this.textBoxClient = new TextBox();
            this.textBoxBinder = new TextBox();
            this.textBoxPeriod = new TextBox();
            this.textBoxTB = new TextBox();
            this.comboBoxLogin = new ComboBox();
            this.comboBoxClient = new ComboBox();
            this.comboBoxBinder = new ComboBox();
            this.comboBoxTB = new ComboBox();
            this.labelSelectSource = new Label();
            this.labelSelectDestination = new Label();
            this.comboBoxSource = new ComboBox();
            this.comboBoxDestination = new ComboBox();
            this.groupBoxChange = new GroupBox();
            this.buttonCopy = new Button();
            this.buttonReset = new Button();
            this.buttonCancel = new Button();
            this.comboBoxClientGUID = new ComboBox();
            this.comboBoxBinderGUID = new ComboBox();
            this.comboBoxSourceID = new ComboBox();
            this.comboBoxDestinationID = new ComboBox();
            this.textBoxLocalbin = new TextBox();
            this.textBoxTBbinID = new TextBox();
            this.textBoxTBbinTbGUID = new TextBox();
            this.textBoxLFRguid = new TextBox();
            this.comboBoxLocalbinTbGUID = new ComboBox();
            this.textBoxTBbinGUID = new TextBox();
            this.helpProviderInstruction = new HelpProvider();
            this.cbCopyGroupClassifications = new CheckBox();
            this.cbCopySubgroupClassifications = new CheckBox();
            this.groupBoxChange.SuspendLayout();
            base.SuspendLayout();
            this.labelInformation.AutoSize = true;
            this.labelInformation.Location = new System.Drawing.Point(12, 9);
            this.labelInformation.Name = "labelInformation";
            this.labelInformation.Size = new System.Drawing.Size(0, 13);
            this.labelInformation.TabIndex = 0;
            this.labelSelectLogin.AutoSize = true;
            this.labelSelectLogin.Location = new System.Drawing.Point(16, 32);
            this.labelSelectLogin.Name = "labelSelectLogin";
            this.labelSelectLogin.Size = new System.Drawing.Size(36, 13);
            this.labelSelectLogin.TabIndex = 1;
            this.labelSelectLogin.Text = "&Login:";
            this.labelSelectClient.AutoSize = true;
            this.labelSelectClient.Location = new System.Drawing.Point(16, 59);
            this.labelSelectClient.Name = "labelSelectClient";
            this.labelSelectClient.Size = new System.Drawing.Size(36, 13);
            this.labelSelectClient.TabIndex = 5;
            this.labelSelectClient.Text = "&Client:";
            this.labelSelectBinder.AutoSize = true;
            this.labelSelectBinder.Location = new System.Drawing.Point(12, 86);
            this.labelSelectBinder.Name = "labelSelectBinder";
            this.labelSelectBinder.Size = new System.Drawing.Size(40, 13);
            this.labelSelectBinder.TabIndex = 9;
            this.labelSelectBinder.Text = "&Binder:";
            this.labelFullLogin.AutoSize = true;
            this.labelFullLogin.Location = new System.Drawing.Point(327, 32);
            this.labelFullLogin.Name = "labelFullLogin";
            this.labelFullLogin.Size = new System.Drawing.Size(80, 13);
            this.labelFullLogin.TabIndex = 3;
            this.labelFullLogin.Text = "Full Name [Init]:";
            this.labelFullClient.AutoSize = true;
            this.labelFullClient.Location = new System.Drawing.Point(349, 59);
            this.labelFullClient.Name = "labelFullClient";
            this.labelFullClient.Size = new System.Drawing.Size(58, 13);
            this.labelFullClient.TabIndex = 7;
            this.labelFullClient.Text = "ID - Name:";
            this.labelFullBinder.AutoSize = true;
            this.labelFullBinder.Location = new System.Drawing.Point(349, 86);
            this.labelFullBinder.Name = "labelFullBinder";
            this.labelFullBinder.Size = new System.Drawing.Size(58, 13);
            this.labelFullBinder.TabIndex = 11;
            this.labelFullBinder.Text = "ID - Name:";
            this.labelFullPeriod.AutoSize = true;
            this.labelFullPeriod.Location = new System.Drawing.Point(336, 113);
            this.labelFullPeriod.Name = "labelFullPeriod";
            this.labelFullPeriod.Size = new System.Drawing.Size(71, 13);
            this.labelFullPeriod.TabIndex = 15;
            this.labelFullPeriod.Text = "Period - Year:";
            this.labelFullTB.AutoSize = true;
            this.labelFullTB.Location = new System.Drawing.Point(349, 139);
            this.labelFullTB.Name = "labelFullTB";
            this.labelFullTB.Size = new System.Drawing.Size(58, 13);
            this.labelFullTB.TabIndex = 19;
            this.labelFullTB.Text = "ID - Name:";
            this.labelSelectTB.AutoSize = true;
            this.labelSelectTB.Location = new System.Drawing.Point(28, 139);
            this.labelSelectTB.Name = "labelSelectTB";
            this.labelSelectTB.Size = new System.Drawing.Size(24, 13);
            this.labelSelectTB.TabIndex = 17;
            this.labelSelectTB.Text = "&TB:";
            this.textBoxLogin.Location = new System.Drawing.Point(413, 29);
            this.textBoxLogin.Name = "textBoxLogin";
            this.textBoxLogin.ReadOnly = true;
            this.textBoxLogin.Size = new System.Drawing.Size(209, 20);
            this.textBoxLogin.TabIndex = 4;
            this.textBoxLogin.TabStop = false;
            this.textBoxLogin.TextChanged += new System.EventHandler(this.textBoxLogin_TextChanged);
            this.textBoxClient.Location = new System.Drawing.Point(413, 56);
            this.textBoxClient.Name = "textBoxClient";
            this.textBoxClient.ReadOnly = true;
            this.textBoxClient.Size = new System.Drawing.Size(209, 20);
            this.textBoxClient.TabIndex = 8;
            this.textBoxClient.TabStop = false;
            this.textBoxBinder.Location = new System.Drawing.Point(413, 83);
            this.textBoxBinder.Name = "textBoxBinder";
            this.textBoxBinder.ReadOnly = true;
            this.textBoxBinder.Size = new System.Drawing.Size(209, 20);
            this.textBoxBinder.TabIndex = 12;
            this.textBoxBinder.TabStop = false;
            this.textBoxBinder.TextChanged += new System.EventHandler(this.textBoxBinder_TextChanged);
            this.textBoxPeriod.Location = new System.Drawing.Point(413, 110);
            this.textBoxPeriod.Name = "textBoxPeriod";
            this.textBoxPeriod.ReadOnly = true;
            this.textBoxPeriod.Size = new System.Drawing.Size(209, 20);
            this.textBoxPeriod.TabIndex = 16;
            this.textBoxPeriod.TabStop = false;
            this.textBoxTB.Location = new System.Drawing.Point(413, 136);
            this.textBoxTB.Name = "textBoxTB";
            this.textBoxTB.ReadOnly = true;
            this.textBoxTB.Size = new System.Drawing.Size(209, 20);
            this.textBoxTB.TabIndex = 20;
            this.textBoxTB.TabStop = false;
            this.comboBoxLogin.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLogin.FormattingEnabled = true;
            this.comboBoxLogin.Location = new System.Drawing.Point(58, 29);
            this.comboBoxLogin.Name = "comboBoxLogin";
            this.comboBoxLogin.Size = new System.Drawing.Size(263, 21);
            this.comboBoxLogin.TabIndex = 2;
            this.comboBoxLogin.SelectedIndexChanged += new System.EventHandler(this.comboBoxLogin_SelectedIndexChanged);
            this.comboBoxLogin.Enter += new System.EventHandler(this.comboBoxLogin_Enter);
            this.comboBoxClient.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxClient.Enabled = false;
            this.comboBoxClient.FormattingEnabled = true;
            this.comboBoxClient.Location = new System.Drawing.Point(58, 56);
            this.comboBoxClient.Name = "comboBoxClient";
            this.comboBoxClient.Size = new System.Drawing.Size(263, 21);
            this.comboBoxClient.TabIndex = 6;
            this.comboBoxClient.SelectedIndexChanged += new System.EventHandler(this.comboBoxClient_SelectedIndexChanged);
            this.comboBoxClient.Enter += new System.EventHandler(this.comboBoxClient_Enter);
            this.comboBoxBinder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBinder.Enabled = false;
            this.comboBoxBinder.FormattingEnabled = true;
            this.comboBoxBinder.Location = new System.Drawing.Point(58, 83);
            this.comboBoxBinder.Name = "comboBoxBinder";
            this.comboBoxBinder.Size = new System.Drawing.Size(263, 21);
            this.comboBoxBinder.TabIndex = 10;
            this.comboBoxBinder.SelectedIndexChanged += new System.EventHandler(this.comboBoxBinder_SelectedIndexChanged);
            this.comboBoxBinder.Enter += new System.EventHandler(this.comboBoxBinder_Enter);
            this.comboBoxTB.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTB.Enabled = false;
            this.comboBoxTB.FormattingEnabled = true;
            this.comboBoxTB.Location = new System.Drawing.Point(58, 136);
            this.comboBoxTB.Name = "comboBoxTB";
            this.comboBoxTB.Size = new System.Drawing.Size(263, 21);
            this.comboBoxTB.TabIndex = 18;
            this.comboBoxTB.SelectedIndexChanged += new System.EventHandler(this.comboBoxTB_SelectedIndexChanged);
            this.comboBoxTB.Enter += new System.EventHandler(this.comboBoxTB_Enter);
            this.labelSelectSource.AutoSize = true;
            this.labelSelectSource.Location = new System.Drawing.Point(29, 22);
            this.labelSelectSource.Name = "labelSelectSource";
            this.labelSelectSource.Size = new System.Drawing.Size(153, 13);
            this.labelSelectSource.TabIndex = 22;
            this.labelSelectSource.Text = "&Source Account Grouping [ID]:";
            this.labelSelectDestination.AutoSize = true;
            this.labelSelectDestination.Location = new System.Drawing.Point(10, 49);
            this.labelSelectDestination.Name = "labelSelectDestination";
            this.labelSelectDestination.Size = new System.Drawing.Size(172, 13);
            this.labelSelectDestination.TabIndex = 24;
            this.labelSelectDestination.Text = "&Destination Account Grouping [ID]:";
            this.comboBoxSource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSource.Enabled = false;
            this.comboBoxSource.FormattingEnabled = true;
            this.comboBoxSource.Items.AddRange(new object[]
            {
                "SourceAGT"
            });
            this.comboBoxSource.Location = new System.Drawing.Point(188, 19);
            this.comboBoxSource.Name = "comboBoxSource";
            this.comboBoxSource.Size = new System.Drawing.Size(416, 21);
            this.comboBoxSource.TabIndex = 23;
            this.comboBoxSource.SelectedIndexChanged += new System.EventHandler(this.comboBoxSource_SelectedIndexChanged);
            this.comboBoxSource.Enter += new System.EventHandler(this.comboBoxSource_Enter);
            this.comboBoxDestination.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDestination.Enabled = false;
            this.comboBoxDestination.FormattingEnabled = true;
            this.comboBoxDestination.Items.AddRange(new object[]
            {
                "DestinationAGT"
            });
            this.comboBoxDestination.Location = new System.Drawing.Point(188, 46);
            this.comboBoxDestination.Name = "comboBoxDestination";
            this.comboBoxDestination.Size = new System.Drawing.Size(416, 21);
            this.comboBoxDestination.TabIndex = 25;
            this.comboBoxDestination.SelectedIndexChanged += new System.EventHandler(this.comboBoxDestination_SelectedIndexChanged);
            this.comboBoxDestination.Enter += new System.EventHandler(this.comboBoxDestination_Enter);
            this.groupBoxChange.Controls.Add(this.cbCopySubgroupClassifications);
            this.groupBoxChange.Controls.Add(this.cbCopyGroupClassifications);
            this.groupBoxChange.Controls.Add(this.comboBoxSource);
            this.groupBoxChange.Controls.Add(this.labelSelectSource);
            this.groupBoxChange.Controls.Add(this.labelSelectDestination);
            this.groupBoxChange.Controls.Add(this.comboBoxDestination);
            this.groupBoxChange.Location = new System.Drawing.Point(12, 162);
            this.groupBoxChange.Name = "groupBoxChange";
            this.groupBoxChange.Size = new System.Drawing.Size(610, 117);
            this.groupBoxChange.TabIndex = 21;
            this.groupBoxChange.TabStop = false;
            this.buttonCopy.Enabled = false;
            this.buttonCopy.Location = new System.Drawing.Point(200, 285);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(75, 23);
            this.buttonCopy.TabIndex = 28;
            this.buttonCopy.Text = "C&opy";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            this.buttonReset.Location = new System.Drawing.Point(281, 285);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 29;
            this.buttonReset.Text = "&Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(362, 285);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 30;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.comboBoxClientGUID.DropDownStyle = ComboBoxStyle.Simple;
            this.comboBoxClientGUID.Enabled = false;
            this.comboBoxClientGUID.FormattingEnabled = true;
            this.comboBoxClientGUID.Location = new System.Drawing.Point(145, 110);
            this.comboBoxClientGUID.Name = "comboBoxClientGUID";
            this.comboBoxClientGUID.Size = new System.Drawing.Size(40, 20);
            this.comboBoxClientGUID.TabIndex = 29;
            this.comboBoxClientGUID.TabStop = false;
            this.comboBoxClientGUID.Visible = false;
            this.comboBoxClientGUID.SelectedIndexChanged += new System.EventHandler(this.comboBoxClientGUID_SelectedIndexChanged);
            this.comboBoxBinderGUID.DropDownStyle = ComboBoxStyle.Simple;
            this.comboBoxBinderGUID.Enabled = false;
            this.comboBoxBinderGUID.FormattingEnabled = true;
            this.comboBoxBinderGUID.Location = new System.Drawing.Point(185, 110);
            this.comboBoxBinderGUID.Name = "comboBoxBinderGUID";
            this.comboBoxBinderGUID.Size = new System.Drawing.Size(40, 20);
            this.comboBoxBinderGUID.TabIndex = 30;
            this.comboBoxBinderGUID.TabStop = false;
            this.comboBoxBinderGUID.Visible = false;
            this.comboBoxBinderGUID.SelectedIndexChanged += new System.EventHandler(this.comboBoxBinderGUID_SelectedIndexChanged);
            this.comboBoxSourceID.DropDownStyle = ComboBoxStyle.Simple;
            this.comboBoxSourceID.Enabled = false;
            this.comboBoxSourceID.FormattingEnabled = true;
            this.comboBoxSourceID.Location = new System.Drawing.Point(537, 287);
            this.comboBoxSourceID.Name = "comboBoxSourceID";
            this.comboBoxSourceID.Size = new System.Drawing.Size(40, 21);
            this.comboBoxSourceID.TabIndex = 32;
            this.comboBoxSourceID.TabStop = false;
            this.comboBoxSourceID.Visible = false;
            this.comboBoxSourceID.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourceID_SelectedIndexChanged);
            this.comboBoxDestinationID.DropDownStyle = ComboBoxStyle.Simple;
            this.comboBoxDestinationID.Enabled = false;
            this.comboBoxDestinationID.FormattingEnabled = true;
            this.comboBoxDestinationID.Location = new System.Drawing.Point(583, 287);
            this.comboBoxDestinationID.Name = "comboBoxDestinationID";
            this.comboBoxDestinationID.Size = new System.Drawing.Size(40, 21);
            this.comboBoxDestinationID.TabIndex = 33;
            this.comboBoxDestinationID.TabStop = false;
            this.comboBoxDestinationID.Visible = false;
            this.comboBoxDestinationID.SelectedIndexChanged += new System.EventHandler(this.comboBoxDestinationID_SelectedIndexChanged);
            this.textBoxLocalbin.Enabled = false;
            this.textBoxLocalbin.Location = new System.Drawing.Point(65, 110);
            this.textBoxLocalbin.Name = "textBoxLocalbin";
            this.textBoxLocalbin.ReadOnly = true;
            this.textBoxLocalbin.Size = new System.Drawing.Size(40, 20);
            this.textBoxLocalbin.TabIndex = 34;
            this.textBoxLocalbin.TabStop = false;
            this.textBoxLocalbin.Visible = false;
            this.textBoxTBbinID.Enabled = false;
            this.textBoxTBbinID.Location = new System.Drawing.Point(105, 110);
            this.textBoxTBbinID.Name = "textBoxTBbinID";
            this.textBoxTBbinID.ReadOnly = true;
            this.textBoxTBbinID.Size = new System.Drawing.Size(40, 20);
            this.textBoxTBbinID.TabIndex = 35;
            this.textBoxTBbinID.TabStop = false;
            this.textBoxTBbinID.Visible = false;
            this.textBoxTBbinID.TextChanged += new System.EventHandler(this.textBoxTBbinID_TextChanged);
            this.textBoxTBbinTbGUID.Enabled = false;
            this.textBoxTBbinTbGUID.Location = new System.Drawing.Point(59, 287);
            this.textBoxTBbinTbGUID.Name = "textBoxTBbinTbGUID";
            this.textBoxTBbinTbGUID.ReadOnly = true;
            this.textBoxTBbinTbGUID.Size = new System.Drawing.Size(40, 20);
            this.textBoxTBbinTbGUID.TabIndex = 37;
            this.textBoxTBbinTbGUID.TabStop = false;
            this.textBoxTBbinTbGUID.Visible = false;
            this.textBoxTBbinTbGUID.TextChanged += new System.EventHandler(this.textBoxTBbinTbGUID_TextChanged);
            this.textBoxLFRguid.Enabled = false;
            this.textBoxLFRguid.Location = new System.Drawing.Point(25, 110);
            this.textBoxLFRguid.Name = "textBoxLFRguid";
            this.textBoxLFRguid.ReadOnly = true;
            this.textBoxLFRguid.Size = new System.Drawing.Size(40, 20);
            this.textBoxLFRguid.TabIndex = 38;
            this.textBoxLFRguid.TabStop = false;
            this.textBoxLFRguid.Visible = false;
            this.comboBoxLocalbinTbGUID.DropDownStyle = ComboBoxStyle.Simple;
            this.comboBoxLocalbinTbGUID.Enabled = false;
            this.comboBoxLocalbinTbGUID.FormattingEnabled = true;
            this.comboBoxLocalbinTbGUID.Location = new System.Drawing.Point(13, 287);
            this.comboBoxLocalbinTbGUID.Name = "comboBoxLocalbinTbGUID";
            this.comboBoxLocalbinTbGUID.Size = new System.Drawing.Size(40, 20);
            this.comboBoxLocalbinTbGUID.TabIndex = 39;
            this.comboBoxLocalbinTbGUID.TabStop = false;
            this.comboBoxLocalbinTbGUID.Visible = false;
            this.comboBoxLocalbinTbGUID.SelectedIndexChanged += new System.EventHandler(this.comboBoxLocalbinTbGUID_SelectedIndexChanged);
            this.textBoxTBbinGUID.Enabled = false;
            this.textBoxTBbinGUID.Location = new System.Drawing.Point(106, 287);
            this.textBoxTBbinGUID.Name = "textBoxTBbinGUID";
            this.textBoxTBbinGUID.ReadOnly = true;
            this.textBoxTBbinGUID.Size = new System.Drawing.Size(40, 20);
            this.textBoxTBbinGUID.TabIndex = 40;
            this.textBoxTBbinGUID.TabStop = false;
            this.textBoxTBbinGUID.Visible = false;
            this.helpProviderInstruction.HelpNamespace = "http://support.example/answerdoc.aspx?id=sw27621";
            this.cbCopyGroupClassifications.AutoSize = true;
            this.cbCopyGroupClassifications.Checked = true;
            this.cbCopyGroupClassifications.CheckState = CheckState.Checked;
            this.cbCopyGroupClassifications.Location = new System.Drawing.Point(188, 76);
            this.cbCopyGroupClassifications.Name = "cbCopyGroupClassifications";
            this.cbCopyGroupClassifications.Size = new System.Drawing.Size(351, 17);
            this.cbCopyGroupClassifications.TabIndex = 26;
            this.cbCopyGroupClassifications.Text = "Copy classifications for groups from source to destination grouping list";
            this.cbCopyGroupClassifications.UseVisualStyleBackColor = true;
            this.cbCopySubgroupClassifications.AutoSize = true;
            this.cbCopySubgroupClassifications.Checked = true;
            this.cbCopySubgroupClassifications.CheckState = CheckState.Checked;
            this.cbCopySubgroupClassifications.Location = new System.Drawing.Point(188, 99);
            this.cbCopySubgroupClassifications.Name = "cbCopySubgroupClassifications";
            this.cbCopySubgroupClassifications.Size = new System.Drawing.Size(368, 17);
            this.cbCopySubgroupClassifications.TabIndex = 27;
            this.cbCopySubgroupClassifications.Text = "Copy classifications for subgroups from source to destination grouping list";
            this.cbCopySubgroupClassifications.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new System.Drawing.Size(634, 320);
            base.Controls.Add(this.textBoxTBbinGUID);
            base.Controls.Add(this.comboBoxLocalbinTbGUID);
            base.Controls.Add(this.textBoxLFRguid);
            base.Controls.Add(this.textBoxTBbinTbGUID);
            base.Controls.Add(this.textBoxTBbinID);
            base.Controls.Add(this.textBoxLocalbin);
            base.Controls.Add(this.comboBoxDestinationID);
            base.Controls.Add(this.comboBoxSourceID);
            base.Controls.Add(this.comboBoxBinderGUID);
            base.Controls.Add(this.comboBoxClientGUID);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonReset);
            base.Controls.Add(this.buttonCopy);
            base.Controls.Add(this.groupBoxChange);
            base.Controls.Add(this.comboBoxTB);
            base.Controls.Add(this.comboBoxBinder);
            base.Controls.Add(this.comboBoxClient);
            base.Controls.Add(this.comboBoxLogin);
            base.Controls.Add(this.textBoxTB);
            base.Controls.Add(this.textBoxPeriod);
            base.Controls.Add(this.textBoxBinder);
            base.Controls.Add(this.textBoxClient);
            base.Controls.Add(this.textBoxLogin);
            base.Controls.Add(this.labelSelectTB);
            base.Controls.Add(this.labelFullTB);
            base.Controls.Add(this.labelFullPeriod);
            base.Controls.Add(this.labelFullBinder);
            base.Controls.Add(this.labelFullClient);
            base.Controls.Add(this.labelFullLogin);
            base.Controls.Add(this.labelSelectBinder);
            base.Controls.Add(this.labelSelectClient);
            base.Controls.Add(this.labelSelectLogin);
            base.Controls.Add(this.labelInformation);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.helpProviderInstruction.SetHelpKeyword(this, "F1");
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "FormTaxRegrouping";
            this.helpProviderInstruction.SetShowHelp(this, true);
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Tax Regrouping Utility - ProSystem fx Engagement";
            base.Load += new System.EventHandler(this.Form_Load);
            this.groupBoxChange.ResumeLayout(false);
            this.groupBoxChange.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        #endregion
    }
}
