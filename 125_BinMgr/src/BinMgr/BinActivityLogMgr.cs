/*
 * Appends one tab-separated line for each bin administration action to a shared admin log on the
 * configured server. Initialize, called directly or through the two-argument constructor, sets the
 * server, log path and login; until it runs, every write is silently skipped. Each public Log
 * method builds an action description, FormatLogMessage adds the timestamp, result, user, server,
 * reason and current bin mode, and WriteLog appends the line. Failures go to the trace output
 * instead of being thrown.
 */
using System;
using System.Runtime.InteropServices;

using Galdalin.CommonLibrary.Tracing;
using System.IO;

namespace BinMgr
{
    [Guid("239D66AA-987E-46fc-BF8F-9244B6DE527F")]
    public class	BinActivityLogMgr
	{
		private bool			m_bInitialized	=false;
		private string			m_strServerName	="";
		private string			m_strLogFile	="";
		private string			m_strLogin		="";

		public BinActivityLogMgr()
		{
		}

		public BinActivityLogMgr(string strServerName, string strLogin)
		{
			Initialize(strServerName, strLogin);
		}

		public void Initialize(string strServerName, string strLogin)
		{
			m_strServerName	=strServerName;
			// For a server named SRV1 this yields \\SRV1\Admin Share\Admin.txt, so the log lives
			// on the server being administered.
			m_strLogFile	=string.Format(@"\\{0}\Admin Share\Admin.txt",m_strServerName);
			m_strLogin		=strLogin;

			m_bInitialized	=true;
		}

		protected void WriteLog(string strLogMessage)
		{
			// After only the default constructor the log path is still empty, so this guard makes
			// logging a no-op until Initialize has been called.
			if (!m_bInitialized)
				return;

			try
			{
				StreamWriter log;

				// Create log file if it doesn't exist.

				if (File.Exists(m_strLogFile))
				{
					log = File.AppendText(m_strLogFile);     
				}
				else
				{
					// The column header is written only when this call creates the file, so it
					// appears once, at the top.
					log = File.CreateText(m_strLogFile);     

					// Write Header ;

					string strHeader = "Date                  \tAction        \tResult\tUser\tComputer\tOffice Server\tReason\r\n";
					log.Write(strHeader);
				}

				log.Write(strLogMessage);
				log.Flush();
				log.Close();
			}
			catch (Exception err)
			{
				// An IO error while opening or writing the log is traced and swallowed, so callers
				// never see a logging failure.
				GaldalinTrace.WriteException(err);
			}
		}

		protected string FormatLogMessage(string strAction, bool bSuccess, string strReason)
		{
			string	strLogMessage ="";

			// hh with tt gives a 12-hour time with an AM/PM marker, such as 03:05:09 PM.
			string strDate		=System.DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt");
			string strMode;

			// Any mode not listed falls back to WM.
			switch (MainWindow.m_binMode)
			{
				case BinMode.WM:
					strMode ="WM";
					break;
				case BinMode.KC:
					strMode ="KC";
					break;
				case BinMode.TB:
					strMode ="TB";
					break;
				default:
					strMode ="WM";
					break;
			}

			
			// Index 4 is used twice, so the server name fills both the Computer and Office Server
			// columns, and the bin mode comes after the reason as an extra trailing field.
			strLogMessage = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{4}\t{5}\t{6}\r\n",
											strDate, strAction,
											bSuccess ? "Success" : "Error",
											m_strLogin, m_strServerName, strReason,strMode);
			return strLogMessage;
		}

		public void LogMoveBinder(string strBinderName, string strBinderID, string strBinderCurrentPeriodEndDate, string strFromBin, string strToBin, 
							bool bSuccess, string strReason)
		{
			try
			{
				// Placeholder 3 repeats the server name on both sides, for example From: [SRV1,
				// Bin A] To: [SRV1, Bin B].
				string strAction = string.Format("Move Binder to Different Bin: [{0} - {1} - {2}]; From: [{3}, {4}] To: [{3}, {5}]",
					strBinderName, strBinderID, strBinderCurrentPeriodEndDate, 
					m_strServerName, strFromBin, 
					strToBin);

				WriteLog(FormatLogMessage(strAction,bSuccess,strReason));
			}
			catch (Exception err)
			{
				GaldalinTrace.WriteException(err);
			}
		}

		public void LogCreateBin(string strBinName, 
									bool bSuccess, string strReason)
		{
			try
			{
				string strAction = string.Format("Create Bin: [{0}, {1}]",
					m_strServerName, strBinName);
				WriteLog(FormatLogMessage(strAction,bSuccess,strReason));
			}
			catch (Exception err)
			{
				GaldalinTrace.WriteException(err);
			}
		}

		public void LogModifyBin(string strBinName, bool bSuccess, string strReason)
		{
			try
			{
				string strAction = string.Format("Update Bin Properties: [{0}, {1}]",
					m_strServerName, strBinName);
				WriteLog(FormatLogMessage(strAction,bSuccess,strReason));
			}
			catch (Exception err)
			{
				GaldalinTrace.WriteException(err);
			}
		}

		public void LogDeleteBin(string strBinName, bool bSuccess, string strReason)
		{
			try
			{
				string strAction = string.Format("Delete Bin: [{0}, {1}]",
					m_strServerName, strBinName);
				WriteLog(FormatLogMessage(strAction,bSuccess,strReason));
			}
			catch (Exception err)
			{
				GaldalinTrace.WriteException(err);
			}
		}


		public void LogUpdateGlobalBinSettings(bool bSuccess,  string strReason)
		{
			try
			{
				string strAction = "Update Global Bin Settings";
				WriteLog(FormatLogMessage(strAction,bSuccess,strReason));
			}
			catch (Exception err)
			{
				GaldalinTrace.WriteException(err);
			}
		}
	}
}
