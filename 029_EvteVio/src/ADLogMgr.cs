/*
 * Writes an import log as HTML-like markup through an XmlTextWriter that sits on top of a
 * StreamWriter. Init must succeed first, because every writing method returns early while m_bInit
 * is false. The caller fills the import properties and calls SetHeaderData, then WriteHeaderData
 * writes the title and three info tables. Log queues lines in memory. Flush then writes the
 * counter summary and the queued lines, and pushes everything to disk. CloseXmlWriter or Dispose
 * close the writer, and the file with it.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Threading;
using System.IO;
using PFXPPROXYLib;


namespace EvteVio
{
	[Guid("B789FEFD-EA75-4670-BA04-CAE63A2DD97D")]
	 public class ADLogMgr : System.Windows.Forms.Form
	{
        /// <summary>
        /// Selects a naming branch in Init's switch; onefile, like any value not listed there, goes
        /// to the default branch.
        /// </summary>
        [Guid("A4A7621A-ABD4-4d2c-98B3-FA071922995D")]
        public enum LogFileFrequency
        {
            onefile,
            daily,
            weekly,
            monthly,
            yearly
        };

		/// <summary>
		/// Upper bound on the one-second polls in WaitForComplete; the constructor sets it to 5.
		/// </summary>
		private int m_nTimeoutSeconds;
		private string m_strFilePath;
		private string m_strErrorMsg;
		/// <summary>
		/// Opened by Init and wrapped by xmlWriter, so closing xmlWriter also closes this stream
		/// and the file.
		/// </summary>
		private StreamWriter m_sw;
		private XmlDocument xmlDoc;
        private XmlTextWriter xmlWriter;
        /// <summary>
        /// Lines queued by Log and written out by Flush; created in Init, so it stays null until
        /// Init gets that far.
        /// </summary>
        private ArrayList m_arrLogBuffer;
        /// <summary>
        /// Set only at the end of a successful Init and never cleared in the code shown;
        /// Initialized reports it to every writing method.
        /// </summary>
        private bool m_bInit;
        private bool isDocumentComplete;
        private string m_strImportType;
        /// <summary>
        /// Filled by SetHeaderData and printed by WriteHeaderData; it stays at its default value if
        /// SetHeaderData was never called.
        /// </summary>
        private DateTime m_dtStartTime;
        private string m_strGaldalinVersion;
        private string m_strOSNameAndVersion;
        private string m_strDomain;
        private string m_strUser;
        private string m_strADGroup;
        private string m_strStaffGroup;
        private string m_strStatus;

        /// <summary>
        /// Set by the caller through the properties below, printed by Flush and zeroed by
        /// ResetData.
        /// </summary>
        private int nUsersAddSuccess;
        private int nUsersAddFailed;
        private int nUsersUpdateSuccess;
        private int nUsersUpdateFailed;
        private int nUsersSkipped;

        private System.ComponentModel.Container components;

        public ADLogMgr()
		{
            CommonLib.GaldalinResManager.SetThreadCulture();

			InitializeComponent();
			xmlDoc = new XmlDocument();
            // No file or writer exists yet; until Init succeeds, Log returns false and Flush,
            // WriteHeaderData and the others write nothing.
            m_bInit = false;
            m_nTimeoutSeconds = 5;
		}
        /// <summary>
        /// These five counters only store values; Flush turns each success/failure pair into one
        /// summary cell.
        /// </summary>
        public int UsersAddFailed
        {
            get { return this.nUsersAddFailed; }
            set { nUsersAddFailed = value; }
        }

        public int UsersAddSucceeded
        {
            get { return this.nUsersAddSuccess; }
            set { nUsersAddSuccess = value; }
        }

        public int UsersUpdateFailed
        {
            get { return this.nUsersUpdateFailed; }
            set { nUsersUpdateFailed = value; }
        }

        public int UsersUpdateSucceeded
        {
            get { return this.nUsersUpdateSuccess; }
            set { nUsersUpdateSuccess = value; }
        }

        public int UsersSkipped
        {
            get { return this.nUsersSkipped; }
            set { nUsersSkipped = value; }
        }
        public string ImportStatus
        {
            get { return m_strStatus; }
            set { m_strStatus = value; }
        }
        public string ADGroup
        {
            get { return m_strADGroup; }
            set { m_strADGroup = value; }
        }
        public string ADDomain
        {
            get { return m_strDomain; }
            set { m_strDomain = value; }
        }
        public string ImportType
        {
            get { return m_strImportType; }
            set { m_strImportType = value; }
        }
        public string NewStaffGroup
        {
            get { return m_strStaffGroup; }
            set { m_strStaffGroup = value; }
        }
		public bool Initialized()
        {
               return m_bInit;
        }
		/// <summary>
		/// Zeroes the counters and closes the writer, which also closes the file. The xmlWriter
		/// field keeps its object and m_bInit stays as it was.
		/// </summary>
		public void ResetData()
		{
            nUsersUpdateFailed = 0;
            nUsersUpdateSuccess = 0;
            nUsersAddFailed = 0;
            nUsersAddSuccess = 0;
            nUsersSkipped = 0;
            if (null != xmlWriter)
            {
                xmlWriter.Close();
            }
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
                // The writer owns the StreamWriter, so closing it here also releases the log file.
                if(xmlWriter != null)
                    xmlWriter.Close();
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
			// 
			// ADLogMgr
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 357);
			this.Name = "ADLogMgr";
			this.Text = "ADLogMgr";
			this.Load += new System.EventHandler(this.ADLogMgr_Load);
		}
		#endregion

		/// <summary>
		/// Loading the form runs ResetData, which closes any writer that Init opened earlier.
		/// </summary>
		private void ADLogMgr_Load(object sender, System.EventArgs e)
		{
			ResetData();
		}

		/// <summary>
		/// Initializes the log manager
		/// </summary>
		/// <param name="strPath">Full or relative (to execution path) to the location where the log file will be stored</param>
		/// <param name="logFileFreq">LogFileFrequence determines how log files are to be named</param>
		/// <returns>True if operation succeeds, false otherwise</returns>
		public bool Init(string strPath, string logFileBaseName, LogFileFrequency logFileFreq)
		{
			// The result is false when any step below throws; the reason is kept in m_strErrorMsg
			// for GetErrorMessage and DisplayError.
			bool bRetVal = true;
			m_sw = null;
			try
			{
				// Initialize the path so that the file can be opened
				if (0 == strPath.Length)
				{
					// Current directory is the default path
					strPath = ".\\";
				}
				else if(false == System.IO.Directory.Exists(strPath))
				{
					// A folder that does not exist becomes an exception, so it goes through the
					// same catch path as I/O errors.
					m_strErrorMsg = Login.resMgr.GetString("UNABLE_ACCESS_ADMIN_SHARE");
					throw new Exception(m_strErrorMsg);
				}

				// Ensures the file name is joined as a child of the folder, e.g. "C:\\Logs"
				// becomes "C:\\Logs\\".
				if( false == strPath.EndsWith("\\") )
				{
					// Append backslash to the path just in case it's a path
					strPath += "\\";
				}

				// Create a file name based on the frequency and check to see if the file exists
				//  and if so, then append to the file
				switch(logFileFreq)
				{
				case LogFileFrequency.daily:
					{
						m_strFilePath = strPath + logFileBaseName + System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString() + ".log.html";
						break;
					}
				case LogFileFrequency.weekly:
				case LogFileFrequency.monthly:
					{
						m_strFilePath = strPath + logFileBaseName + System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + ".log.html";
						break;
					}
				case LogFileFrequency.yearly:
					{
						m_strFilePath = strPath + logFileBaseName + System.DateTime.Now.Year.ToString() + ".log.html";
						break;
					}
				default:
					{
						// Default is to create a single file called logFile.log.html if file name is empty
						if (0 == logFileBaseName.Length)
						{
							logFileBaseName = "log";
						}
                        m_strFilePath = strPath + logFileBaseName + ".log.html";
						break;
					}
				}
                // This assignment fixes the file that is opened below, e.g. "C:\\Logs\\" gives
                // "C:\\Logs\\Active Directory Import Log.html".
                m_strFilePath = strPath + "Active Directory Import Log.html";
                // An existing log is appended to, so each run adds its header and summary after
                // the earlier runs' output.
                if (System.IO.File.Exists(m_strFilePath))
                {
                    this.m_sw = System.IO.File.AppendText(m_strFilePath);
                }
                else
                {
                    this.m_sw = System.IO.File.CreateText(m_strFilePath);

                }
                m_arrLogBuffer = new ArrayList();

                // From here on all output goes through xmlWriter; m_sw is not written directly.
                xmlWriter = new XmlTextWriter(m_sw);

				m_bInit = true;
			}
			catch(Exception ex)
			{
                // Any failure, including a null strPath, ends here; m_bInit keeps its earlier
                // value.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				m_strErrorMsg = ex.Message;
				bRetVal = false;
			}
			return bRetVal;
		}

		public string GetErrorMessage()
		{
			return m_strErrorMsg;
		}

		/// <summary>
		/// Shows the text from the last failure, with the form as owner.
		/// </summary>
		public void DisplayError()
		{
			MessageBox.Show(this, m_strErrorMsg, Login.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

        /// <summary>
        /// Captures the start time at the moment of the call, so call it when the import begins and
        /// before WriteHeaderData.
        /// </summary>
        public void SetHeaderData()
        {
            IGaldalinResource resobj = new GaldalinResource();
            m_strGaldalinVersion = resobj.EngagementVersion();
            m_strOSNameAndVersion = resobj.OSNameAndVersion();
            m_dtStartTime = System.DateTime.Now;
            m_strUser = System.Windows.Forms.SystemInformation.UserName;
        }

        /// <summary>
        /// Returns false only when Init has not succeeded. Otherwise it writes the fixed header
        /// sections in order and returns true.
        /// </summary>
        public bool WriteHeaderData()
        {
            if(!this.Initialized())
                return false;

				this.xmlWriter.WriteElementString("title", Login.resMgr.GetString("LOG_ACTIVE_DIR_IMPORT"));
				this.xmlWriter.WriteElementString("H4 style='COLOR: darkred'", "------------------ " + Login.resMgr.GetString("LOG_ACTIVE_DIR_IMPORT") + " ---------------" );

                this.xmlWriter.WriteStartElement("TABLE border=0 cellPadding=1 cellSpacing=1 width=600");

                this.xmlWriter.WriteStartElement("TR");
					  this.xmlWriter.WriteElementString("TD width='250'", Login.resMgr.GetString("LOG_IMPORT_TYPE"));
					  // A null or empty value is replaced by the placeholder text, so the cell is
					  // never left empty.
					  this.xmlWriter.WriteElementString("TD", (null != m_strImportType && m_strImportType.Length > 0) ? m_strImportType : "&nbsp;");
                this.xmlWriter.WriteEndElement();
					

                
                this.xmlWriter.WriteStartElement("TR");
					  this.xmlWriter.WriteElementString("TD width='250'", Login.resMgr.GetString("LOG_START_TIME") );
					  // Formatted with the current culture's default date and time pattern.
					  this.xmlWriter.WriteElementString("TD", m_dtStartTime.ToString() );
                this.xmlWriter.WriteEndElement();
					
				this.xmlWriter.WriteStartElement("TR");
					this.xmlWriter.WriteElementString("TD width='250'", Login.resMgr.GetString("LOG_GALDALIN_VERSION") );
					this.xmlWriter.WriteElementString("TD", ( (null != m_strGaldalinVersion && m_strGaldalinVersion.Length > 0) ? m_strGaldalinVersion : "&nbsp;") );
                this.xmlWriter.WriteEndElement();
					
                this.xmlWriter.WriteStartElement("TR");
					this.xmlWriter.WriteElementString("TD width='250'", Login.resMgr.GetString("LOG_OS_VERSION"));
					this.xmlWriter.WriteElementString("TD", ( (null != m_strOSNameAndVersion && m_strOSNameAndVersion.Length > 0) ? m_strOSNameAndVersion : "&nbsp;"));
                this.xmlWriter.WriteEndElement();
					
                // Closes the TABLE opened above; each TR was closed right after its two cells, so
                // the nesting stays balanced.
                this.xmlWriter.WriteEndElement();	// end table
					
                this.xmlWriter.WriteElementString("H4", Login.resMgr.GetString("LOG_ACTIVE_DIR_INFO") );

                this.xmlWriter.WriteStartElement("TABLE border=0 cellPadding=1 cellSpacing=1 width=600");
					
                this.xmlWriter.WriteStartElement("TR");
					this.xmlWriter.WriteElementString("TD width='250'", Login.resMgr.GetString("LOG_DOMAIN"));
					this.xmlWriter.WriteElementString("TD", ( (null != m_strDomain && m_strDomain.Length > 0) ? m_strDomain : "&nbsp;") );
                this.xmlWriter.WriteEndElement();
					
                this.xmlWriter.WriteStartElement("TR");
					this.xmlWriter.WriteElementString("TD width='250'", Login.resMgr.GetString("LOG_USER"));
					this.xmlWriter.WriteElementString("TD", ((null != m_strUser && m_strUser.Length > 0) ? m_strUser : "&#160;"));
                this.xmlWriter.WriteEndElement();
					
				this.xmlWriter.WriteStartElement("TR");
					this.xmlWriter.WriteElementString("TD width='250'", Login.resMgr.GetString("LOG_GROUP_IMPORTED"));
					this.xmlWriter.WriteElementString("TD", (null != m_strADGroup && m_strADGroup.Length > 0) ? m_strADGroup : "&nbsp;");
                this.xmlWriter.WriteEndElement();
					
                this.xmlWriter.WriteEndElement();	// end table
					
                this.xmlWriter.WriteElementString("H4", Login.resMgr.GetString("LOG_ENGAGE_INFO") );
					
                this.xmlWriter.WriteStartElement("TABLE border=0 cellPadding=1 cellSpacing=1 width=600");

							
				this.xmlWriter.WriteStartElement("TR");
					this.xmlWriter.WriteElementString("TD width='250'", Login.resMgr.GetString("LOG_ENGAGE_GROUP_USED") );
					this.xmlWriter.WriteElementString("TD", (null != m_strStaffGroup && m_strStaffGroup.Length > 0) ? m_strStaffGroup : "&nbsp;");

                this.xmlWriter.WriteEndElement();
                // One end call closes the last TR and the next closes its TABLE.
                this.xmlWriter.WriteEndElement();	// end table
			

				return true;
			}

		/// <summary>
		/// This method writes to a log buffer which will be flushed (written to disk at a later time)
		/// </summary>
		/// <param name="strLog"></param>
		/// <returns></returns>
		public bool Log(string strLog)
		{
			if(!this.Initialized())
				return false;

			bool bRetVal = true;

			m_arrLogBuffer.Add(strLog);

			return bRetVal;
		}

		/// <summary>
		/// Does nothing before Init. It writes the summary table, then the queued lines, then
		/// flushes the writer so the text reaches the file.
		/// </summary>
		public void Flush()
		{
			if(!this.Initialized())
				return;

            // The same resource format is used for updates and adds, with the success count first
            // and the failure count second as arguments.
            string strSuccessFailedAdd = String.Format(Login.resMgr.GetString("LOG_SUCCESSFUL_FAILED"), nUsersAddSuccess.ToString(), nUsersAddFailed.ToString());
            string strSuccessFailedUpdate = String.Format(Login.resMgr.GetString("LOG_SUCCESSFUL_FAILED"), nUsersUpdateSuccess.ToString(), nUsersUpdateFailed.ToString());
            string strSkipped = String.Format(Login.resMgr.GetString("LOG_SKIPPED"), nUsersSkipped.ToString());
            
            this.xmlWriter.WriteElementString("P", " ");
		    this.xmlWriter.WriteStartElement("TABLE border=0 cellPadding=1 cellSpacing=1 width=600");
            this.xmlWriter.WriteStartElement("TR");
                // The TD is opened on its own so an H4 can sit inside it; the next WriteEndElement
                // closes that TD, not the row.
                this.xmlWriter.WriteStartElement("TD width='250'");
                    this.xmlWriter.WriteElementString("H4", Login.resMgr.GetString("LOG_NUM_USER_UPDATED"));
                    this.xmlWriter.WriteEndElement();
					this.xmlWriter.WriteElementString("TD", (null != strSuccessFailedUpdate && strSuccessFailedUpdate.Length > 0) ? strSuccessFailedUpdate : "&nbsp;");
            this.xmlWriter.WriteEndElement();
					
             this.xmlWriter.WriteStartElement("TR");
                this.xmlWriter.WriteStartElement("TD width='250'");
                    this.xmlWriter.WriteElementString("H4", Login.resMgr.GetString("LOG_NUM_USED_ADDED"));
                    this.xmlWriter.WriteEndElement();
					this.xmlWriter.WriteElementString("TD", (null != strSuccessFailedAdd && strSuccessFailedAdd.Length > 0) ? strSuccessFailedAdd : "&nbsp;");
             this.xmlWriter.WriteEndElement();
 
           this.xmlWriter.WriteStartElement("TR");
                this.xmlWriter.WriteStartElement("TD width='250'");
                    this.xmlWriter.WriteElementString("H4", Login.resMgr.GetString("LOG_NUM_USER_SKIPPED"));
                    this.xmlWriter.WriteEndElement();
					this.xmlWriter.WriteElementString("TD", ( (null != strSkipped && strSkipped.Length > 0) ? strSkipped : "&nbsp;"));

             this.xmlWriter.WriteEndElement();

             this.xmlWriter.WriteStartElement("TR");
                this.xmlWriter.WriteStartElement("TD width='250'");
                   this.xmlWriter.WriteElementString("H4", Login.resMgr.GetString("LOG_OVERALL_STATUS") );
                   this.xmlWriter.WriteEndElement();
					this.xmlWriter.WriteElementString("TD", (null != m_strStatus && m_strStatus.Length > 0) ? m_strStatus : "&nbsp;");

             this.xmlWriter.WriteEndElement();

             this.xmlWriter.WriteEndElement();

             this.xmlWriter.WriteElementString("P", " ");

            this.xmlWriter.WriteElementString("H4", Login.resMgr.GetString("LOG_UPDATE_ADD_FAILURES"));

			this.xmlWriter.WriteElementString("P", " ");

            // The table of queued lines is written only when Log queued at least one; otherwise
            // only the heading appears.
            if(0 < m_arrLogBuffer.Count)
            {
                this.xmlWriter.WriteStartElement("TABLE border=0 cellPadding=1 cellSpacing=1 width=600");
                foreach(string strLogToWrite in m_arrLogBuffer)
                {
                    this.xmlWriter.WriteStartElement("TR");
                    this.xmlWriter.WriteStartElement("TD width='598'");
                    // WriteString escapes markup characters such as < and &, so each entry appears
                    // as plain text.
                    this.xmlWriter.WriteString(strLogToWrite);
                    this.xmlWriter.WriteEndElement();
                    this.xmlWriter.WriteEndElement();
                }
                this.xmlWriter.WriteEndElement(); // end table
                this.xmlWriter.WriteElementString("P", " ");
            }

			// Pushes the buffered output through the StreamWriter to the file. Entries stay in
			// m_arrLogBuffer afterwards.
			this.xmlWriter.Flush();
		}

        // This method displays a log file on the screen using the default viewer
		public void DisplayLogFile()
		{
			if(!this.Initialized())
				return;

            try
            {
                // Checks the file on disk first, so a missing file gives a message box instead of
                // a failed process start.
                if (!File.Exists(m_strFilePath))
                {
                    MessageBox.Show(Login.resMgr.GetString("LOG_FILE_NOT_FOUND") );
                    return;
                }
                Process ieProcess = null; // IExplore.exe
                String strFilePath;
                strFilePath = "'" + m_strFilePath + "'";
                // Hands the log path to IExplore.exe as its command-line argument.
                ieProcess = Process.Start("IExplore.exe", m_strFilePath);

            }
            catch (Exception ex)
            {
                // A failed start is traced and shown to the user, not rethrown.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message);
            }
        }

		private void WaitForComplete()
		{
			// Polls once a second and stops as soon as isDocumentComplete is set, or after
			// m_nTimeoutSeconds checks (5 seconds with the constructor's value).
			for(int ctr=0; !isDocumentComplete && ctr != m_nTimeoutSeconds; ctr++)
			{
				Thread.Sleep(1000);
			}
		}

		private void IE_DocumentComplete( Object pDisp,
			ref Object URL )
			{
				isDocumentComplete = true;
			}

		/// <summary>
		/// The purpose of this method is to call the Close() method on the xmlWriter
		/// object so that the log log file can be edited.
		/// </summary>
		public void CloseXmlWriter()
		{
			// Releases the file so other programs can open it; Init must run again before anything
			// more is written.
			if(!this.Initialized())
				return;

            this.xmlWriter.Close();
            // Clearing the field keeps Dispose from closing the same writer a second time.
            this.xmlWriter = null;
			return;
		}
	}
}
