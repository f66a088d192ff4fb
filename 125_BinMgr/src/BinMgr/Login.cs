using System;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using CommonLib;
using DBBinMgr;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.CommonLibrary.Tracing;


namespace BinMgr
{
	/// <summary>
	/// Summary description for Login.
	/// </summary>
	public class Login : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox comboBox_ComputerName;
		private System.Windows.Forms.Button button_Computer_Browse;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private int m_nRetry;
		protected SqlConnection m_conn;
		private System.Windows.Forms.RadioButton radio_CurrentServer;
		private System.Windows.Forms.RadioButton radio_AnotherServer;
		private System.Windows.Forms.RadioButton radio_CitrixServer;
		private System.Windows.Forms.Label label_Computer;
		private Button btnHelp;
		private Label lblSelect;
		private ComboBox cmbBins;

		// The current state of MOS License.
		private bool						m_bMOS;

		// strings that are shown in the Select Program combo box to determine if KC or TB
		// being launched.
		private const string m_KC = "Knowledge Coach";
		private const string m_TB = "Trial Balance";
		private const string m_WM = "Binder";

        // indicates if this is a CFR or LFR connection.
		private bool		m_bCFR = true;
        private string m_strServerName = "";

		// connection string to the project SQL Server.
		protected string 	m_strConnection = "server={0}\\PROFXENGAGEMENT;database={1};user=se;pwd={2};timeout=5"; 

		private string		m_strFirmGUID = "";
		private string		m_strLoginMachineName = "";
		private string		m_strLogin = "";
		private string		m_strTargetServer = "";

		public Login()
		{
			GaldalinResManager.SetThreadCulture();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public Login(string strFirmGUID, string strLoginMachineName, string strTargetServer, string strLogin, bool bMOS)
		{
			GaldalinResManager.SetThreadCulture();
			m_strFirmGUID = strFirmGUID;
			m_strLoginMachineName = strLoginMachineName;
			m_strTargetServer = strTargetServer;
			m_strLogin = strLogin;
			m_bMOS = bMOS;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radio_CitrixServer = new System.Windows.Forms.RadioButton();
            this.radio_AnotherServer = new System.Windows.Forms.RadioButton();
            this.radio_CurrentServer = new System.Windows.Forms.RadioButton();
            this.button_Computer_Browse = new System.Windows.Forms.Button();
            this.comboBox_ComputerName = new System.Windows.Forms.ComboBox();
            this.label_Computer = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblSelect = new System.Windows.Forms.Label();
            this.cmbBins = new System.Windows.Forms.ComboBox();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radio_CitrixServer);
            this.groupBox2.Controls.Add(this.radio_AnotherServer);
            this.groupBox2.Controls.Add(this.radio_CurrentServer);
            this.groupBox2.Controls.Add(this.button_Computer_Browse);
            this.groupBox2.Controls.Add(this.comboBox_ComputerName);
            this.groupBox2.Controls.Add(this.label_Computer);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // radio_CitrixServer
            // 
            resources.ApplyResources(this.radio_CitrixServer, "radio_CitrixServer");
            this.radio_CitrixServer.Name = "radio_CitrixServer";
            // 
            // radio_AnotherServer
            // 
            resources.ApplyResources(this.radio_AnotherServer, "radio_AnotherServer");
            this.radio_AnotherServer.Name = "radio_AnotherServer";
            // 
            // radio_CurrentServer
            // 
            resources.ApplyResources(this.radio_CurrentServer, "radio_CurrentServer");
            this.radio_CurrentServer.Name = "radio_CurrentServer";
            this.radio_CurrentServer.CheckedChanged += new System.EventHandler(this.radio_CurrentServer_CheckedChanged);
            // 
            // button_Computer_Browse
            // 
            resources.ApplyResources(this.button_Computer_Browse, "button_Computer_Browse");
            this.button_Computer_Browse.Name = "button_Computer_Browse";
            this.button_Computer_Browse.Click += new System.EventHandler(this.button_Computer_Browse_Click);
            // 
            // comboBox_ComputerName
            // 
            resources.ApplyResources(this.comboBox_ComputerName, "comboBox_ComputerName");
            this.comboBox_ComputerName.Name = "comboBox_ComputerName";
            this.comboBox_ComputerName.TextChanged += new System.EventHandler(this.OnComputerNameTextChanged);
            // 
            // label_Computer
            // 
            resources.ApplyResources(this.label_Computer, "label_Computer");
            this.label_Computer.Name = "label_Computer";
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblSelect
            // 
            resources.ApplyResources(this.lblSelect, "lblSelect");
            this.lblSelect.Name = "lblSelect";
            // 
            // cmbBins
            // 
            this.cmbBins.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBins.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBins, "cmbBins");
            this.cmbBins.Name = "cmbBins";
            // 
            // Login
            // 
            this.AcceptButton = this.button_OK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.cmbBins);
            this.Controls.Add(this.lblSelect);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Login";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OnLoad);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// turn wait cursor on...
			Cursor.Current = Cursors.WaitCursor;

			// Reject an IP Address entered instead of a computer name...
			if (this.IsValidComputerName())
			{
				// Will return False if we are making on Citrix connection and the Citrix
				// registry information did not exist a bin manager connection cannot be made
				// against the server.
				bool bOK = true;
				if (this.radio_CitrixServer.Checked)
				{
					bOK = this.ValidateCitrixInstall();
				}

				if(bOK == true)
				{
					if ((cmbBins.Text.Equals(m_KC)) && comboBox_ComputerName.Enabled)
					{
						if (!IsKCInstalled(comboBox_ComputerName.Text))
						{
							string message= string.Format(MainWindow.m_ResourceMgr.GetString("MSG_KC_NOT_INSTALLED_ON_SELECTED_COMPUTER"),comboBox_ComputerName.Text);
							MainWindow.m_ResourceMgr.DisplayMessageByString(this, message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
							PopulateInstalledBins(false, true, true);
							cmbBins.SelectedIndex = 0;
							return;
						}
					}
					if ((cmbBins.Text.Equals(m_TB)) && comboBox_ComputerName.Enabled)
					{
						if (!IsTBLicensed(comboBox_ComputerName.Text))
						{
							string message= string.Format(MainWindow.m_ResourceMgr.GetString("MSG_TB_NOT_INSTALLED_ON_SELECTED_COMPUTER"),comboBox_ComputerName.Text);
							MainWindow.m_ResourceMgr.DisplayMessageByString(this, message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
							PopulateInstalledBins(true,false, true);
							cmbBins.SelectedIndex = 0;
							return;
						}
					}

					// Set command timeout.
					try
					{
						Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\SelvarenEngagement30");
						Int32 nTimeout = Convert.ToInt32(key.GetValue("GaldalinTimeout"));
						if (nTimeout > 0)
							MainWindow.m_nCommandTimeout = nTimeout;
					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteException(ex);
						System.Diagnostics.Trace.WriteLine(ex.Message);
					}

					// Mimic the working flow of CFR.Net
					if (this.CheckLoginInformation())
						this.UnLoadForm(DialogResult.OK);
					else if (m_nRetry > 3)
					{					
						MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_INVALID_LOGIN_3_TIMES", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						this.UnLoadForm(DialogResult.Cancel);
					}
				}
			}

			// Restore the mouse cursor...
			Cursor.Current = Cursors.Default;
		}
		
		// Cancel button clicked
		//
		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			this.UnLoadForm(DialogResult.Cancel);
		}

		// close the dialog and return the value...
		private void UnLoadForm(DialogResult dResult)
		{	
			// close connection to database
			if (m_conn != null)
			{
				if (m_conn.State == ConnectionState.Open)
				{
					m_conn.Close();
					m_conn = null;
				}
			}
			this.DialogResult = dResult;			
		}


		private bool CheckLoginInformation()
		{
			// The USP_FirmSelAll check runs for every FirmGUID value
			bool bCheckFirmGUID = true;

			// Assume that everything is OK in the first place...
			bool bOK = true;
			bool bCFR = true;
			string strOfficeServerTitle = "";
			string strServerName = "";
			string strDBCatalog = "";
			string strPassword = "";
			string strDBConnection = "";	// the connection for the actual cfr data.
			string strLoginDBConnection = "";	// used to get into the CentralAdmin DB on all servers.

			// get some informaton required to connect to the DB.
			// get the computer name to connect to.
			if (this.radio_CurrentServer.Checked)
				strServerName = m_strLoginMachineName;
			else
				strServerName = comboBox_ComputerName.Text.Trim();

			if (radio_CitrixServer.Checked)
			{
				// set the database name for the Citrix connection
				switch (MainWindow.m_binMode)
				{
					case (BinMode.KC):
						strDBCatalog = "KC_LocalAdmin";
						break;
					case (BinMode.TB):
						strDBCatalog = "TB_LocalAdmin";
						break;
					case (BinMode.WM):
						strDBCatalog = "LocalAdmin";
						break;
					default:
						strDBCatalog = "LocalAdmin";
						break;
				}

				// Set the Citrix Mode flag
				bCFR = false;

				// set the general flag indicating that this is a Citrix connection.
				MainWindow.m_bCitrix = true;
			}
			else
			{					
				switch (MainWindow.m_binMode)
				{
					case (BinMode.KC):
						strDBCatalog = "KC_CentralAdmin";
						break;
					case (BinMode.TB):
						strDBCatalog = "TB_CentralAdmin";
						break;
					case (BinMode.WM):
						strDBCatalog = "CentralAdmin";
						break;
					default:
						strDBCatalog = "CentralAdmin";
						break;
				}
				bCFR = true;
			}
			MainWindow.m_strDBName = strDBCatalog;

			// get password to connect to the database...
			strPassword = Galdalin.CommonLibrary.DBPasswordManager.GetPassword(strServerName);
			
			//  generate the connection string...
			strDBConnection = string.Format(m_strConnection, strServerName, strDBCatalog, strPassword);

			// Create Login Connection if the client is connecting as a CFR connection.  If the client is connecting as a LFR connection and CFR environment
			// Central Admin is then the same as the LFR connection.
			strLoginDBConnection = "";
			if (bCFR)
				strLoginDBConnection = string.Format(m_strConnection, strServerName, "CentralAdmin", strPassword);
			else
				strLoginDBConnection = string.Format(m_strConnection, strServerName, "LocalAdmin", strPassword);

			try
			{
				if(m_conn == null)
				{	// if the connection is not open....open it now...
					m_conn = new SqlConnection(strLoginDBConnection);
					m_conn.Open();
				}
				else
				{
					// Determine if the connection needs to be opened...

					// 1.  If the servername does not equal the previous servername then the connection needs to be opened...
					if (m_strServerName.CompareTo(strServerName) != 0 || bCFR != m_bCFR)
					{
						// If the connection is not close it...
						if (m_conn.State == ConnectionState.Open)
						{
							m_conn.Close();
							m_conn.ConnectionString = strLoginDBConnection;
						}
						m_conn.Open();
					}
				}
			}
			catch( Exception mye )
			{
				GaldalinTrace.WriteException(mye);
				// clean up the connection string because it is not valid any more...
				m_conn = null;

				string strErrorMsg = "";
				if (bCFR)
				{
					strErrorMsg = MainWindow.m_ResourceMgr.GetString("MSG_UNABLE_CONNECT_CFR");
				}
				else
				{
					strErrorMsg= MainWindow.m_ResourceMgr.GetString("MSG_UNABLE_CONNECT_LFR");
				}
				strErrorMsg = string.Format(strErrorMsg, strServerName);

				EECommonLib.ErrorMessageDlg errDlg = new EECommonLib.ErrorMessageDlg();
				// Content in Error Message Details is Weird
				errDlg.bstrComMessage = mye.Message;
				errDlg.SetCaption(MainWindow.m_ResourceMgr.GetString("APPLICATION_CAPTION"));
				errDlg.SetUserMessage(strErrorMsg);
				errDlg.ShowDialog();
				return false;
			}

			try
			{
				// Determine that the connection is to the correct Firm
				if (bCheckFirmGUID)
				{
				
						SqlCommand cmd = new SqlCommand("USP_FirmSelAll", m_conn);
						cmd.CommandType = CommandType.StoredProcedure;

						// Create Timeout For the SPS
						cmd.CommandTimeout = MainWindow.m_nCommandTimeout;
						
						SqlDataReader dr = cmd.ExecuteReader();
						
						if (dr.Read())
						{
							string strDBFirmGUID = dr["Firmguid"].ToString();

							System.Guid dbFirmGUID = new Guid(strDBFirmGUID);
							System.Guid LogInFirmGUID = new Guid(m_strFirmGUID);

							if (dbFirmGUID != LogInFirmGUID)
							{
								MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_FIRMID_MISMATCH", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							
								bOK = false;
							}
						}
						else
						{
							if (!bCFR)
							{
								MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_FIRM_NOT_FOUND_CITRIX", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								bOK = false;;
							}
							else
							{
								string strMsg = String.Format(MainWindow.m_ResourceMgr.GetString("MSG_FIRM_NOT_FOUND"), comboBox_ComputerName.Text.Trim());
								MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
								bOK = false;;
							}
						}

						dr.Close();
				}

				// Determine if the Login User is an Admin
				//
				if (bOK)
				{
					m_strServerName = strServerName;
					m_bCFR = bCFR;
					string strSelectStaff = "SELECT s.staffguid, s.login, sg.rightsgroupid from staff s, staff_rightsgroup sg where s.login = @login and s.DBFlag & 1 <> 1 and s.staffguid = sg.staffguid and sg.rights_no = 0";
					SqlCommand cmd = new SqlCommand(strSelectStaff, m_conn);
					cmd.CommandType = CommandType.Text;
					cmd.Parameters.AddWithValue("@login", (object)m_strLogin ?? string.Empty);

					// Create Timeout For the SPS
					cmd.CommandTimeout = MainWindow.m_nCommandTimeout;
						
					SqlDataReader dr = cmd.ExecuteReader();
						
					if (dr.Read())
					{
						///////////////////////////////////////////////////////////////////////////////
						// This code retrieves the StaffGUID of the logged in user and stores it in 
						// the MainWindow.m_strStaffGUID above.  This is the identification of the
						// staff that is logged into Bin Manager and considered the one who is 
						// editing information, adding information, deleting information, etc.
						///////////////////////////////////////////////////////////////////////////////
						MainWindow.m_strStaffGUID = dr["staffguid"].ToString();

						int nRightsGroupID = Convert.ToInt32(dr["rightsgroupid"]);

						if ( nRightsGroupID != 0 )
						{
							MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_NON_ADMIN_LOGIN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						
							bOK = false;
						}
					}
					else
					{
						MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_INVALID_LOGIN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							
						bOK = false;
					}

					dr.Close();
				}

				// Determine if the BM program should connect to a Citrix or Client/Office connection.
				//
				if (bOK)
				{
					// set the global flag for CFR or LFR environment.
					MainWindow.m_bCFR = bCFR;

					// set the global value for the server name and database name to the TARGET values...
					MainWindow.m_strDBConnectioString = strDBConnection;

					// set the server name
					MainWindow.m_strServerName = strServerName;

					// set the office title
					if (bCFR)
					{
						DBBins bins = new DBBins();
						string strOfficeServerName = "";
						bool bMOS = true;
						bins.GetOfficeServerInfo(ref strOfficeServerName, ref strOfficeServerTitle, ref bMOS, strLoginDBConnection);
						
						// Set the Office Server Title - The Name to be displayed at the top of the form.
						MainWindow.m_strOfficeServerTitle = strOfficeServerTitle;
						
						// Set the current state of the MOS License.
						MainWindow.m_bMOS = bMOS;
					}
					else
					{
						MainWindow.m_strOfficeServerTitle = strServerName;
					}
				}
			}
			catch (Exception myerr)
			{
				GaldalinTrace.WriteException(myerr);
				bOK = false;
			}
			// the login information was not correct, increment the retry count...
			if (!bOK)
				m_nRetry += 1;

			return bOK;
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			cmbBins.SelectedIndexChanged += new EventHandler(cmbBins_SelectedIndexChanged);
			PopulateComputerComboBox();
			comboBox_ComputerName.Text = m_strTargetServer;
			PopulateBinComboBox();
			radio_AnotherServer.Enabled = m_bMOS;

			// Take care of the initial server connection type
			if(this.m_strLoginMachineName.ToUpper().CompareTo(this.m_strTargetServer.ToUpper()) == 0 || radio_AnotherServer.Enabled == false)
			{
				this.radio_CurrentServer.Checked  = true;
				this.label_Computer.Enabled = false;
				this.comboBox_ComputerName.Enabled = false;
				this.button_Computer_Browse.Enabled = false;
			}
			else
			{
				this.radio_AnotherServer.Checked  = true;
				this.label_Computer.Enabled = true;
				this.comboBox_ComputerName.Enabled = true;
				this.button_Computer_Browse.Enabled = true;
			}

			cmbBins.SelectedIndex = 0;
		}

		private void cmbBins_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch(cmbBins.Text)
			{
				case (m_KC):
					MainWindow.m_binMode = BinMode.KC;
					break;
				case (m_TB):
					MainWindow.m_binMode = BinMode.TB;
					break;
				case (m_WM):
					MainWindow.m_binMode = BinMode.WM;
					break;
				default:
					MainWindow.m_binMode = BinMode.WM;
					break;
			}

		}

		private void PopulateBinComboBox()
		{
			bool bKC = IsKCInstalled(m_strTargetServer);
			bool bTB = IsTBLicensed(m_strTargetServer);
			bool bWM = true;
			PopulateInstalledBins(bKC, bTB, bWM);
			
		}

		private bool IsTBLicensed(string serverName)
		{
			bool bIsTBLicensed;

			// set database login information...
			string strDBName	= "CentralAdmin";
			string strPassword	= Galdalin.CommonLibrary.DBPasswordManager.GetPassword(serverName);
			string strDBConnection = string.Format(m_strConnection, serverName, strDBName, strPassword);
			
			try
			{
				SqlConnection conn= new SqlConnection(strDBConnection);
				try
				{
					conn.Open();
				}
				catch(Exception)
				{
					strDBConnection = string.Format(m_strConnection, serverName, "LocalAdmin", strPassword);
					conn.ConnectionString = strDBConnection;
					GaldalinTrace.WriteLine(string.Format(m_strConnection, serverName, "LocalAdmin", "*****"));
					conn.Open();
				}

				string strSQL = "SELECT count(1) as [count] from LU_LicenseType where licensetypeid = '420A9901-7939-11D4-BD34-0050DAB66630' and licensecount is not null and AccountNo > 0";
				
				SqlCommand cmd = new SqlCommand(strSQL, conn);
				cmd.CommandType = CommandType.Text;
				cmd.CommandTimeout = MainWindow.m_nCommandTimeout;
						
				using (SqlDataReader dr = cmd.ExecuteReader())
				{
					dr.Read();
					int n = System.Convert.ToInt32(dr["count"]);
					if (n > 0)
					{
						bIsTBLicensed = true;
					}
					else
					{
						bIsTBLicensed = false;
					}
				}
			}
			catch (Exception)
			{
				bIsTBLicensed = false;
			}

			return bIsTBLicensed;
		}
		private bool IsKCInstalled(string serverName)
		{
			bool bIsKCLicensed;

			// set database login information...
			string strDBName	= "CentralAdmin";
			string strPassword	= Galdalin.CommonLibrary.DBPasswordManager.GetPassword(serverName);
			string strDBConnection = string.Format(m_strConnection, serverName, strDBName, strPassword);
			
			try
			{
				SqlConnection conn= new SqlConnection(strDBConnection);
				try
				{
					conn.Open();
				}
				catch(Exception)
				{
					strDBConnection = string.Format(m_strConnection, serverName, "LocalAdmin", strPassword);
					conn.ConnectionString = strDBConnection;
					GaldalinTrace.WriteLine(string.Format(m_strConnection, serverName, "LocalAdmin", "*****"));
					conn.Open();
				}

				string strSQL = "SELECT count(1) as [count] from LU_LicenseType where licensetypeid = '450a0000-7939-11d4-bd34-0050dab66630' and licensecount is not null and AccountNo > 0";
				
				SqlCommand cmd = new SqlCommand(strSQL, conn);
				cmd.CommandType = CommandType.Text;
				cmd.CommandTimeout = MainWindow.m_nCommandTimeout;
						
				using (SqlDataReader dr = cmd.ExecuteReader())
				{
					dr.Read();
					int n = System.Convert.ToInt32(dr["count"]);
					if (n > 0)
					{
						bIsKCLicensed = true;
					}
					else
					{
						bIsKCLicensed = false;
					}
				}
			}
			catch (Exception)
			{
				bIsKCLicensed = false;
			}

			return bIsKCLicensed;
		}


		private void PopulateInstalledBins(bool kc, bool tb, bool wm)
		{
			// Reset selection
			cmbBins.Items.Clear();
			if(wm)
			{
				cmbBins.Items.Add(m_WM);
			}
			if(kc)
			{
                cmbBins.Items.Add(m_KC);
			}
			if(tb)
			{
                cmbBins.Items.Add(m_TB);
			}
		}

		private void OnComputerNameTextChanged(object sender, EventArgs e)
		{
			// Enable the OK button based upon if the Computer Name Text Box has
			// zero characters in it...
			string strConnection = this.comboBox_ComputerName.Text.Trim();
			if (strConnection.Length > 0)
			{
				this.button_OK.Enabled = true;
			}
			else
			{
				this.button_OK.Enabled = false;
			}

		}

		private void button_Computer_Browse_Click(object sender, System.EventArgs e)
		{
            EECommonLib.IGaldalinOfficeBrowser 	officeBrowser = (EECommonLib.IGaldalinOfficeBrowser)new EECommonLib.GaldalinOfficeBrowser();
			// LFR Selected...
			bool bSelectOfficeServers = false;
			if (radio_AnotherServer.Checked)
			{
				bSelectOfficeServers = true;
			}

			string strServerName = officeBrowser.ShowOfficeServersBrowser("Bin Manager", "", bSelectOfficeServers);
			strServerName = strServerName.Trim();

			// LFR Selection...
			//
			if ( strServerName.Length > 0)
			{
				// Populate the drop down box with the Server (local SE) Selected...
				comboBox_ComputerName.Text = strServerName;
			}
		}

		private void PopulateComputerComboBox()
		{
			// This will populate the combo box created with the 10 
			// computers that the user can connect to if a CFR environment
			// and the current computer if a LFR environment.  It will then set the 
			// value to the current computer.
			try
			{
				bool bCFRNameExist = false;

				Microsoft.Win32.RegistryKey localmachine = Microsoft.Win32.Registry.LocalMachine;
				Microsoft.Win32.RegistryKey subkey = localmachine.OpenSubKey("SOFTWARE\\SelvaRenENGAGEMENT30\\Admin");
				
				// Get the main registry name
				string strMain = subkey.GetValue("CFR Server Name").ToString();

				// Get the CFR Servers for a CFR connection
				for (int i = 0; i < 10; i++)
				{
					string strName = "CFR Server Name";
					strName = strName + " " + (i + 1).ToString();
					string strReturn = subkey.GetValue(strName).ToString();
					if (strReturn.Length > 0)
					{
						comboBox_ComputerName.Items.Add(strReturn);

						// DO this so that the Items.Add does not get affected
						// if strMain could not be found.
						bCFRNameExist = true;
					}
				}

				// If no CFR connection was found in the if loop search above,
				// then use the computer name from strMain (Default) name.
				if (bCFRNameExist == false && strMain.Length > 0)
					comboBox_ComputerName.Items.Add(strMain);

				// set the text to the first item
				if (this.comboBox_ComputerName.Items.Count > 0)
				{
					comboBox_ComputerName.SelectedIndex = 0;
				}

				subkey.Close();
				localmachine.Close();
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);		
				comboBox_ComputerName.Text = Environment.MachineName;
			}
		}

		private void radio_CurrentServer_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.radio_CurrentServer.Checked)
			{
				this.label_Computer.Enabled = false;
				this.comboBox_ComputerName.Enabled = false;
				this.button_Computer_Browse.Enabled = false;
				this.PopulateBinComboBox();
				this.cmbBins.SelectedIndex = 0;
			}
			else
			{
				this.label_Computer.Enabled = true;
				this.comboBox_ComputerName.Enabled = true;
				this.button_Computer_Browse.Enabled = true;
			}
		}

		private bool IsValidComputerName()
		{
    		bool bValidServerName = false;
			// Test if a Ip Address has been entered for a computer
			// name instead of just a machine ip address.
			if (!this.radio_CurrentServer.Checked)
			{
				try
				{
					System.Net.IPAddress test = System.Net.IPAddress.Parse(this.comboBox_ComputerName.Text.Trim());

					// Tell the customer state why they could not connect to the 
					// Office Server if and only if they did not already have
					// the connection type set to the current server...
					//
					MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_IPADDRESS_INVALID", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					
					bValidServerName = false;
				}
				catch (Exception exx)
				{
					GaldalinTrace.WriteException(exx);
					bValidServerName = true;
				}
			
			}
			else
			{
				// Setting the connection to the current machine...
				// Don't have to search.
				//
				return true;
			}
			return bValidServerName;
		}

		private bool ValidateCitrixInstall()
		{
			// Assume OK
			bool bValidCitrixInstall = true;
			try
			{
				string strReturn;
				PFXPPROXYLib.IPFXRegistry regReader = new PFXPPROXYLib.CPFXRegistry();
				strReturn = Convert.ToString(regReader.ReadGaldalinRegValue2(comboBox_ComputerName.Text.Trim(), "StandAlone", "WM"));

				int number = 0;
				if (strReturn.Trim().Length > 0)
				{
					number = System.Convert.ToInt32(strReturn);
				}
				if (number != 1)
				{
					MainWindow.m_ResourceMgr.DisplayMessage(this, "MSG_CITRIX_INSTALL_INVALID", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					bValidCitrixInstall = false;
				}
			}
			catch (COMException cex)
			{
				GaldalinTrace.WriteException(cex);
				bValidCitrixInstall = false;

				string strMsg;
				if (cex.ErrorCode == -2147220961)
				{
					strMsg = String.Format(MainWindow.m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"), comboBox_ComputerName.Text.Trim());
				}
				else
				{
					strMsg = string.Format("An unknown error occurred while retrieving the registry settings on the Office Server [{0}].  Please try again.\r\nCode:  {1}\r\nSource:  {2}\r\nDescription:  {3}", (comboBox_ComputerName.Text.Trim()), cex.ErrorCode, cex.Source, cex.Message);
                }
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				bValidCitrixInstall = false;
				string strMsg = string.Format("An unknown error occurred while retrieving the registry settings on the Office Server [{0}].  Please try again.\r\nSource:  {1}\r\nDescription:  {2}", (comboBox_ComputerName.Text.Trim()), ex.Source, ex.Message);
				MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return bValidCitrixInstall;
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, (int)Html5Help.Html5HelpTopics.cBinMgrLogonCmbBins);
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, (int)Html5Help.Html5HelpTopics.cBinMgrLogonCmbBins);
			}
		}
	}
}
