/*
 * Reads, creates and counts binders in the bin database through stored procedures, with the
 * procedure and its parameters chosen by the bin mode on MainWindow. GetBinders turns each result
 * row into a BinderInfo, reads extra columns only in the modes that return them, and reports an
 * integer code. CreateBinder inserts a binder with a randomly generated ID and name. The two count
 * methods fetch history, notes and workpaper counts through output parameters. Each method opens
 * its own connection through the inherited Connect and traces any exception instead of rethrowing
 * it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;

namespace DBBinMgr
{
	/// <summary>
	/// Summary description for DBBinders.
	/// </summary>
	public class DBBinders : BinDatabase
	{
		public DBBinders()
		{
		}

		/// <summary>
		/// Rows are appended to arBinders without clearing it first. Return codes are -1 when the
		/// connection fails, -2 when the procedure reports a nonzero status (rows already appended
		/// stay in the list), -3 when any exception is caught, and otherwise the list count.
		/// strBinGUID is sent as text in WM mode but parsed as an integer bin ID in KC and TB
		/// modes, where a non-numeric value makes Convert.ToInt32 throw and yields -3.
		/// </summary>
		public int GetBinders(string strBinGUID, ref ArrayList arBinders)
		{
			try
			{
				if (!Connect())
					return -1;

				// retrieve from database the binders
				SqlCommand dbCommand;
				SqlParameter dbParam;

				// for PB_BIN - these are the special stored procedures
				if (BinMgr.MainWindow.m_binMode == BinMgr.BinMode.WM)
				{
					dbCommand = new SqlCommand("USP_Admin_BinGetBinders", m_conn);
					dbCommand.Parameters.Add("@i_BinGuid", SqlDbType.VarChar, 128);
					dbCommand.Parameters[ "@i_BinGuid" ].Value = strBinGUID;
					// In WM mode the status comes back through an output parameter, and in the
					// other two modes it is the procedure's return value. Every branch points
					// dbParam at it, so the check after the read is shared.
					dbParam = dbCommand.Parameters.Add("@o_RetVal", SqlDbType.Int);
					dbParam.Direction = ParameterDirection.Output;
				}
				else if (BinMgr.MainWindow.m_binMode == BinMgr.BinMode.KC)
				{
					dbCommand = new SqlCommand("USP_KC_Admin_BinGetBinders", m_conn);
					dbParam = dbCommand.Parameters.Add("@o_RetVal", SqlDbType.Int);
					dbParam.Direction = ParameterDirection.ReturnValue;
					dbCommand.Parameters.Add("@i_BinIntID", SqlDbType.Int);
					dbCommand.Parameters[ "@i_BinIntID" ].Value = Convert.ToInt32(strBinGUID);
				}
				else
				{
					dbCommand = new SqlCommand("USP_TB_Admin_BinGetBinders", m_conn);
					dbParam = dbCommand.Parameters.Add("@o_RetVal", SqlDbType.Int);
					dbParam.Direction = ParameterDirection.ReturnValue;
					dbCommand.Parameters.Add("@i_BinIntID", SqlDbType.Int);
					dbCommand.Parameters[ "@i_BinIntID" ].Value = Convert.ToInt32(strBinGUID);

				}
			
				dbCommand.CommandType = CommandType.StoredProcedure;
				dbCommand.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;

				IDataReader reader = dbCommand.ExecuteReader();

				while(reader.Read())
				{
					BinderInfo tmpBndrInfo = new BinderInfo();

					tmpBndrInfo.BID = reader[ "BID" ].ToString();
					tmpBndrInfo.LFRGUID = reader[ "lfrguid" ].ToString();
					tmpBndrInfo.CFRGUID = reader[ "cfrid" ].ToString();
					tmpBndrInfo.BinderName = reader[ "Name" ].ToString();
					tmpBndrInfo.ID = reader[ "BndIndex" ].ToString();
					tmpBndrInfo.Type = reader[ "BndType" ].ToString();
					// A NULL in YeDate or EndDate makes Convert.ToDateTime throw, which ends the
					// whole read with -3 and leaves the earlier rows in the list.
					tmpBndrInfo.YearEnd = Convert.ToDateTime(reader["YeDate"]);
					tmpBndrInfo.PeriodEnd = Convert.ToDateTime(reader["EndDate"]);
					tmpBndrInfo.DestCFR = reader[ "DestCFR" ].ToString();
					tmpBndrInfo.Status = reader[ "Status" ].ToString();
					tmpBndrInfo.ClientName = reader[ "ClientName" ].ToString();
					tmpBndrInfo.ClientID = reader[ "ClientID" ].ToString();
					
					// these don't exist if we're in wpCFR mode
					if (!BinMgr.MainWindow.m_bCFR)
					{
						// When these are skipped, ProfileName and StaffGUID keep their
						// empty-string defaults.
						tmpBndrInfo.ProfileName = reader[ "Profile" ].ToString();
						tmpBndrInfo.StaffGUID = reader[ "StaffGuid" ].ToString();
					}

					tmpBndrInfo.CFRSharePath = reader[ "CFRWPpath" ].ToString();

					// Only TB-mode result sets are read for the trial balance columns; in other
					// modes the three TB properties stay empty.
					if (BinMgr.MainWindow.m_binMode == BinMgr.BinMode.TB)
					{
						tmpBndrInfo.TBIndex = reader[ "TBIndex" ].ToString();
						tmpBndrInfo.TBName = reader[ "TBName" ].ToString();
						tmpBndrInfo.TBGuid = reader[ "TrialBalanceGuid" ].ToString();
					}

					arBinders.Add(tmpBndrInfo);
				}

				reader.Close();

				// Output and return values are only filled in once the reader is closed.
				int nRetVal = Convert.ToInt32(dbParam.Value);

				// The connection is released before the status check, so a -2 result also leaves
				// it disconnected.
				Disconnect();

				// now check return value
				if (nRetVal != 0)
					return -2;
			}
			catch(Exception excThrown)
			{
				GaldalinTrace.WriteException( excThrown );
				Trace.WriteLine(excThrown.Message);
				return -3;
			}
			return arBinders.Count;
		}

		/// <summary>
		/// Creates one binder under the given bin with a fresh upper-case GUID, a random four-digit
		/// ID and a random name, all generated before connecting. The same procedure runs in every
		/// bin mode and nothing is returned. A failed connection simply returns, and an exception
		/// is only traced, so the caller cannot tell whether the insert happened.
		/// </summary>
		public void CreateBinder(string strBinGUID)
		{
			try
			{
				// Seeded from the current tick count, so two calls made within the same tick
				// produce the same ID and name.
				Random rndBinderInfo = new Random((int)DateTime.Now.Ticks);
				string strBinderGuid = Guid.NewGuid().ToString().ToUpper();
    
				// Next(2000) gives 0 to 1999, padded to four digits; for example, 7 becomes "0007"
				// and 1234 stays as is.
				string nextIndex = rndBinderInfo.Next(2000).ToString();
				nextIndex = nextIndex.PadLeft(4,'0');
				string strBinderId = nextIndex;
				// Each letter is Next(25) + 65, a character code from 65 to 89, so the five
				// letters range from A to Y, giving a name such as "Binder KQAXD".
				string strBinderName = "Binder " + 	(char)(rndBinderInfo.Next(25)+65) +
					(char)(rndBinderInfo.Next(25)+65) +
					(char)(rndBinderInfo.Next(25)+65) +
					(char)(rndBinderInfo.Next(25)+65) +
					(char)(rndBinderInfo.Next(25)+65);

				if (!Connect())
					return;

				SqlCommand dbCommand = new SqlCommand("sp_CreateBinder",m_conn);
				dbCommand.Parameters.Add("@sBinGUID",SqlDbType.VarChar,128);
				dbCommand.Parameters.Add("@sBinderGUID",SqlDbType.VarChar,128);
				dbCommand.Parameters.Add("@sBinderID",SqlDbType.VarChar,8);
				dbCommand.Parameters.Add("@sBinderName",SqlDbType.VarChar,64);

				dbCommand.Parameters["@sBinGUID"].Value = strBinGUID;
				dbCommand.Parameters["@sBinderGUID"].Value = strBinderGuid;

				dbCommand.Parameters["@sBinderID"].Value = strBinderId;
				dbCommand.Parameters["@sBinderName"].Value = strBinderName;
				dbCommand.CommandType = CommandType.StoredProcedure;
				dbCommand.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;

				dbCommand.ExecuteNonQuery();

				Disconnect();
			} // end of try
			catch(Exception excThrown)
			{
				GaldalinTrace.WriteException( excThrown );
				string strErrMsg = "Failed to create bin in database: [" + excThrown.Message + "]";
				Trace.WriteLine(strErrMsg);
			}
		}
		#region "Binder Info class - added for Trial Balance"
		/// <summary>
		/// Holds one binder row as read by GetBinders. BID, BinderName, ID, Type, DestCFR and
		/// Status are trimmed when read. ID, Type, DestCFR and Status have no initial value, so
		/// reading them before they are set throws from Trim. The two move-binder error fields are
		/// not filled by GetBinders and start empty.
		/// </summary>
		public class BinderInfo
		{
			private string m_strGuid = "";
			private string m_strLFRGuid = "";
			private string m_strCFRGUID = "";
			private string m_strBinderName = "";
			private string m_strID;
			private string m_strType;
			private DateTime m_dtYearEnd;
			private DateTime m_dtPeriodEnd;
			private string m_strDestCFR;
			private string m_strStatus;
			private string m_strProfileName = "";
			private string m_strStaffGUID = "";
			private string m_strClientID = "";
			private string m_strClientName = "";
			private string m_strErrorMoveBinder = "";
			private string m_strErrorDetailsMoveBinder = "";

			private string m_strCFRSharePath = "";

			/// <summary>
			/// The three TB properties are backed by fields declared at the end of the class and
			/// are filled only in TB mode.
			/// </summary>
			public string TBGuid
			{
				get { return m_strTBGuid; }
				set { m_strTBGuid = value; }
			}

			public string TBIndex
			{
				get { return m_strTBIndex; }
				set { m_strTBIndex = value; }
			}

			public string TBName
			{
				get { return m_strTBName; }
				set { m_strTBName = value; }
			}

			public string BID
			{
				get{return m_strGuid.Trim();}
				set{m_strGuid = value;}
			}
			
			public string LFRGUID
			{
				get{return m_strLFRGuid;}
				set{m_strLFRGuid = value;}
			}

			public string CFRGUID
			{
				get{return m_strCFRGUID;}
				set{m_strCFRGUID = value;}
			}

			public string BinderName
			{
				get{return m_strBinderName.Trim();}
				set{m_strBinderName = value;}
			}
			
			public string ID
			{
				get{return m_strID.Trim();}
				set{m_strID = value;}
			}
			
			public string Type
			{
				get{return m_strType.Trim();}
				set{m_strType = value;}
			}

			public DateTime YearEnd
			{
				get{return m_dtYearEnd;}
				set{m_dtYearEnd = value;}
			}

			public DateTime PeriodEnd
			{
				get{return m_dtPeriodEnd;}
				set{m_dtPeriodEnd = value;}
			}
			
			public string DestCFR
			{
				get{return m_strDestCFR.Trim();}
				set{m_strDestCFR = value;}
			}
			
			public string Status
			{
				get{return m_strStatus.Trim();}
				set{m_strStatus = value;}
			}

			public string ProfileName
			{
				get{return m_strProfileName;}
				set{m_strProfileName = value;}
			}      

			public string StaffGUID
			{
				get{return m_strStaffGUID;}
				set{m_strStaffGUID = value;}
			}

			public string ClientID
			{
				get{return m_strClientID;}
				set{m_strClientID = value;}
			}

			public string ClientName
			{
				get{return m_strClientName;}
				set{m_strClientName = value;}
			}

			public string ErrorMoveBinder
			{
				get{return m_strErrorMoveBinder;}
				set{m_strErrorMoveBinder = value;}
			}

			
			public string ErrorDetailsMoveBinder
			{
				get{return m_strErrorDetailsMoveBinder;}
				set{m_strErrorDetailsMoveBinder = value;}
			}

			public string CFRSharePath
			{
				get{return m_strCFRSharePath;}
				set{m_strCFRSharePath = value;}
			}

			// this is the GUID for the TB
			private string m_strTBGuid = "";

			// this is the index of the TB within LFR
			private string m_strTBIndex = "";

			// name of the TB as the user created it
			private string m_strTBName = "";

		}
		#endregion

		#region "CL Specific Functions"

		// made specifically for KC
		// retrieve the history, notes and workpapers counts for a binder
		internal void GetCountsForKCBinder(ref int m_nHistory, ref int m_nNotes, ref int m_nWorkpapers, string bid, string lfrID)
		{
			// The ref arguments are assigned only after the procedure runs, so if Connect fails or
			// an exception is caught first they keep the caller's values. Because they are
			// assigned in order, a failed conversion leaves the earlier ones already updated.
			try
			{
				if (!Connect())
					return;

				SqlCommand dbCommand;

				dbCommand = new SqlCommand("USP_KC_Admin_BinGetCountsForBinder", m_conn);
				dbCommand.Parameters.Add("@i_BinderGuid", SqlDbType.VarChar, 128);
				dbCommand.Parameters.Add("@i_LfrGuid", SqlDbType.VarChar, 128);

				// All three counts are output parameters, read once ExecuteNonQuery has returned.
				SqlParameter historyParam = dbCommand.Parameters.Add("@o_HistoryCount", SqlDbType.Int);
				SqlParameter notesParam = dbCommand.Parameters.Add("@o_NotesCount", SqlDbType.Int);
				SqlParameter workpapersParam = dbCommand.Parameters.Add("@o_WorkPapersCount", SqlDbType.Int);
				historyParam.Direction = ParameterDirection.Output;
				notesParam.Direction = ParameterDirection.Output;
				workpapersParam.Direction = ParameterDirection.Output;
				dbCommand.Parameters[ "@i_BinderGuid"].Value = bid;
				dbCommand.Parameters[ "@i_LfrGuid" ].Value = lfrID;

				dbCommand.CommandType = CommandType.StoredProcedure;
				dbCommand.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;

				dbCommand.ExecuteNonQuery();

				m_nHistory = Convert.ToInt32(historyParam.Value);
				m_nNotes = Convert.ToInt32(notesParam.Value);
				m_nWorkpapers = Convert.ToInt32(workpapersParam.Value);
			}
			catch(Exception excThrown)
			{
				GaldalinTrace.WriteException( excThrown );
				Trace.WriteLine(excThrown.Message);
			}
		}

		// Retrieve counts for trial balance
		internal void GetCountsForTB(ref int m_nHistory, string bid, string lfrID)
		{
			// m_nHistory keeps the value passed in when Connect fails or an exception is caught.
			try
			{
				if (!Connect())
					return;

				SqlCommand dbCommand;

				// This binds the same three output parameters as the KC version, but only the
				// history count is handed back to the caller.
				dbCommand = new SqlCommand("USP_TB_Admin_BinGetCountsForBinder", m_conn);
				dbCommand.Parameters.Add("@i_BinderGuid", SqlDbType.VarChar, 128);
				dbCommand.Parameters.Add("@i_LfrGuid", SqlDbType.VarChar, 128);

				SqlParameter historyParam = dbCommand.Parameters.Add("@o_HistoryCount", SqlDbType.Int);
				SqlParameter notesParam = dbCommand.Parameters.Add("@o_NotesCount", SqlDbType.Int);
				SqlParameter workpapersParam = dbCommand.Parameters.Add("@o_WorkPapersCount", SqlDbType.Int);
				historyParam.Direction = ParameterDirection.Output;
				notesParam.Direction = ParameterDirection.Output;
				workpapersParam.Direction = ParameterDirection.Output;
				dbCommand.Parameters[ "@i_BinderGuid"].Value = bid;
				dbCommand.Parameters[ "@i_LfrGuid" ].Value = lfrID;

				dbCommand.CommandType = CommandType.StoredProcedure;
				dbCommand.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;

				dbCommand.ExecuteNonQuery();

				m_nHistory = Convert.ToInt32(historyParam.Value);
			}
			catch(Exception excThrown)
			{
				GaldalinTrace.WriteException( excThrown );
				Trace.WriteLine(excThrown.Message);
			}
		}

		#endregion

	} // end of class DBBinders
}
