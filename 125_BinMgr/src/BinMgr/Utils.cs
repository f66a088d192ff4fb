/*
 * Static helpers for bin database locations. Registry lookups, on the local machine or a named
 * server, detect installed components. IsBinPathValid checks and normalises a bin path through a
 * file-system proxy acting on MainWindow.m_strServerName. CreateBinPath builds that path one level
 * at a time. IsBinPathValid returns -1, 0 or 1, where 0 means a well-formed local path whose
 * folder does not exist yet, the case CreateBinPath handles. Both methods turn exceptions into
 * text in strError. Two IComparer classes sort list view rows by column and bin data by name.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Data.Common;
using System.Collections;
using System.Windows.Forms;
using CommonLib;
using PFXPPROXYLib;
using DBBinMgr;
using Galdalin.CommonLibrary.Tracing;


namespace BinMgr
{
	/// <summary>
	/// Summary description for Utils.
	/// </summary>
	public class Utils
	{
		public Utils()
		{
		}

		/// <summary>
		/// Detect if Engagement Admin is installed on the local machine.
		/// </summary>
		/// <param name="strServerName">Not used</param>
		/// <returns></returns>
		public static bool IsAdminInstalled(string strServerName)
		{
			bool bIsInstalled = false;
			try
			{
				// If the key is missing, OpenSubKey returns null and the next line throws; that is
				// caught, so the method returns false.
				Microsoft.Win32.RegistryKey oReg = 
					Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\SelvarenEngagement30\\Admin\\");

				string strValue = oReg.GetValue("AppPath").ToString();
				if(strValue.Length > 0)
					bIsInstalled = true;
			}
			catch(Exception e)
			{
				GaldalinTrace.WriteException(e);
				System.Console.WriteLine(e.Message);
			}
			return bIsInstalled;
		}

		/// <summary>
		/// Detect if Work Manager is installed on the local machine.
		/// </summary>
		/// <param name="strServerName">Not used</param>
		/// <returns></returns>
		public static bool IsWMInstalled(string strServerName)
		{
			bool bIsInstalled = false;
			try
			{
				Microsoft.Win32.RegistryKey oReg =
					Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\SelvarenEngagement30\\WM\\");

				string strValue = oReg.GetValue("AppPath").ToString();
				if(strValue.Length > 0)
					bIsInstalled = true;
			}
			catch(Exception e)
			{
				GaldalinTrace.WriteException(e);
				System.Console.WriteLine(e.Message);
			}
			return bIsInstalled;
		}

		/// <summary>
		/// Detect if KC is installed on the specified server.
		/// </summary>
		/// <param name="strServerName">Server to check</param>
		/// <returns></returns>
		public static bool IsKCInstalled(string strServerName)
		{
			bool bIsInstalled = false;
			try
			{
				// Opens HKLM on the named machine; an unreachable host, denied access or a missing
				// key or value all end as false.
				Microsoft.Win32.RegistryKey oReg = 
					Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(
					Microsoft.Win32.RegistryHive.LocalMachine,
					strServerName).OpenSubKey
					("SOFTWARE\\SelvarenEngagement30\\WM\\");

				string strValue = oReg.GetValue("KnowledgeCoachWPTemplates").ToString();
				// Only the exact string "1" counts as installed.
				if(strValue == "1")
					bIsInstalled = true;
			}
			catch(Exception e)
			{
				GaldalinTrace.WriteException(e);
				System.Console.WriteLine(e.Message);
			}
			return bIsInstalled;
		}

		/// <summary>
		/// Returns -1 for invalid (reason in strError), 0 when the folder is missing (strError
		/// holds the create prompt), and 1 when the folder exists and is writable.
		/// </summary>
		public static int IsBinPathValid(ref string strBinPath, ref string strError)
		{
			try
			{
				string strBinTrimmedPath = strBinPath.Trim();

				bool bBadPath = false;

				GALDALINFileSystem galdalinPProxy = new GALDALINFileSystem();

				if (strBinTrimmedPath.Length <= 2)
				{
					strError = MainWindow.m_ResourceMgr.GetString("MSG_BIN_PATH_INVALID");
					return -1;
				}

                // Backslash and colon are allowed here; the colon is checked separately below.
                int nLoc = strBinTrimmedPath.IndexOfAny(new char[] { '/', '*', '?', '"', '<', '>', '|' });

                if (nLoc != -1)
                {
                    strError = MainWindow.m_ResourceMgr.GetString("MSG_PATH_CAN_NOT_CONTAIN_CHARS") +
                        "\r\n\r\n / * ? \" < > |";
                    return -1;
                }
                {
                    nLoc = strBinTrimmedPath.IndexOf(":");
                    // The first colon must sit at index 1, as in "C:\Bins"; a UNC path like
                    // "\\srv\share" has none, so IndexOf gives -1 and fails.
                    if (nLoc != 1)
                        bBadPath = true;
                    else
                    {
                        //Check for more colons
                        nLoc = strBinTrimmedPath.IndexOf(":", nLoc + 1);
                        if (nLoc != -1)
                            bBadPath = true;
                        else
                        {
                            //Check for periods
                            nLoc = strBinTrimmedPath.IndexOf(".");
                            if (nLoc == 0)
                                bBadPath = true;
                            else
                            {
                                nLoc = strBinTrimmedPath.LastIndexOf(".");
                                if (nLoc == strBinTrimmedPath.Length - 1)
                                    bBadPath = true;
                                else
                                {
                                    //Look for \.
                                    nLoc = 0;
                                    // Rejects a period next to a backslash, as in "C:\Bins\.x" or
                                    // "C:\Bins.\x"; the ++ in the condition resumes the search
                                    // just past each period.
                                    while ((
                                            nLoc = strBinTrimmedPath.IndexOf(".", nLoc)
                                        ) != -1)
                                    {
                                        if (
                                                strBinTrimmedPath[nLoc - 1] == '\\' ||
                                                strBinTrimmedPath[++nLoc] == '\\'
                                            )
                                        {
                                            bBadPath = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

				if(bBadPath)
				{
					strError = MainWindow.m_ResourceMgr.GetString("MSG_BIN_PATH_INVALID");
					return -1;
				}

				// replace all \\ with \ 
				int nItr = 0;
				// nItr is not advanced after a removal, so any run collapses fully: "C:\\\Bins"
				// becomes "C:\Bins".
				while((nItr = strBinTrimmedPath.IndexOf(@"\\", nItr)) != -1)
				{
					strBinTrimmedPath = strBinTrimmedPath.Remove(nItr, 1);
				}

				// if there is not a \ at the end of strBinTrimmedPath, add one
				if(strBinTrimmedPath.Substring(strBinTrimmedPath.Length - 1) != @"\")
					strBinTrimmedPath += @"\";

				// The caller's string is replaced before the remaining checks, so a later -1 still
				// returns the normalised path.
				strBinPath = strBinTrimmedPath;

				// Confim that this is a local path
				System.Uri oUri = new System.Uri(strBinPath);
				// After normalisation the first three characters are the root, such as "C:\",
				// which is passed to the drive-type query on the server.
				string strDrive = strBinPath.Substring(0,3);
				int nType = galdalinPProxy.GetDriveType(MainWindow.m_strServerName, strDrive);
				if(oUri.IsUnc || nType != 3 /* DRIVE_FIXED */)
				{
					strError = MainWindow.m_ResourceMgr.GetString("MSG_BIN_PATH_NOT_LOCAL");
					return -1;
				}

				// Check the remote path
				if(galdalinPProxy.DirExists(MainWindow.m_strServerName, strBinPath) <= 0)
				{
					// A bare root such as "C:\" is reported as invalid instead of being offered
					// for creation.
					if(strBinPath.Length < 4)
					{
						strError = MainWindow.m_ResourceMgr.GetString("MSG_BIN_PATH_INVALID");
						return -1;
					}
					strError = string.Format(
						MainWindow.m_ResourceMgr.GetString("MSG_DIR_NOT_FOUND_CREATE_NOW"),
						strBinPath);
					return 0;
				}

				// verify additional access
				if(galdalinPProxy.VerifyWriteAccess(MainWindow.m_strServerName, strBinPath) <= 0)
				{
					strError = string.Format(
						MainWindow.m_ResourceMgr.GetString("MSG_BIN_PATH_NO_WRITE_ACCESS"),
						MainWindow.m_strServerName);
					return -1;
				}
			}
			catch(COMException ecom)
			{
				GaldalinTrace.WriteException(ecom);
				// This one COM error code gets the message naming the server; any other code gets
				// generic text with the code, source and message.
				if(ecom.ErrorCode == -2147220961)
				{
					strError = string.Format(
						MainWindow.m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"),
						MainWindow.m_strServerName);
				}
				else
				{
					strError = string.Format(
						"An unknown error occurred while validating the bin database path.\r\nCode:  {1}\r\nSource:  {2}\r\nDescription:  {3}",
						MainWindow.m_strServerName,
						ecom.ErrorCode,
						ecom.Source,
						ecom.Message);
				}
				return -1;
			}
			catch(Exception e)
			{
				GaldalinTrace.WriteException(e);
				strError = e.Message;
				return -1;
			}
			return 1;
		}

		public static bool CreateBinPath(ref string strBinPath, ref string strError)
		{
			try
			{
				GALDALINFileSystem galdalinPProxy = new GALDALINFileSystem();

				// confirm C:\ or (x):\

				if(
					strBinPath.Length < 3 ||
					strBinPath[1] != ':' ||
					strBinPath[2] != '\\'
					)
				{
					strError = MainWindow.m_ResourceMgr.GetString("MSG_BIN_PATH_INVALID");
					return false;
				}

				// Starts from the drive, e.g. "C:", and for "C:\Bins\Data\" creates "C:\Bins" then
				// "C:\Bins\Data" if missing; the drive segment and empty or blank segments are
				// skipped, and segments are trimmed.
				string strCreatePath = strBinPath.Substring(0, 2);
				string [] arrDirs = strBinPath.Split('\\');
				foreach(string strNext in arrDirs)
				{
					if(strNext.Length > 1 && strNext[1] == ':')
						continue;	// this is drive
					if(strNext.Trim().Length > 0)
					{
						strCreatePath += @"\";
						strCreatePath += strNext.Trim();
						if(galdalinPProxy.DirExists(MainWindow.m_strServerName, strCreatePath) <= 0)
							galdalinPProxy.CreateDir(MainWindow.m_strServerName, strCreatePath);
					}
				}
				// Checks the whole path again afterwards, so a CreateDir that did not create the
				// folder without throwing is still reported.
				if(galdalinPProxy.DirExists(MainWindow.m_strServerName, strBinPath) <= 0)
				{
					strError = string.Format(
						MainWindow.m_ResourceMgr.GetString("MSG_DIR_NOT_CREATED"),
						strBinPath);
					return false;
				}
		
				// verify additional access
				if(galdalinPProxy.VerifyWriteAccess(MainWindow.m_strServerName, strBinPath) <= 0)
				{
					strError = string.Format(
						MainWindow.m_ResourceMgr.GetString("MSG_BIN_PATH_NO_WRITE_ACCESS"),
						MainWindow.m_strServerName);
					return false;
				}
			}
			catch(COMException ecom)
			{
				GaldalinTrace.WriteException(ecom);
				if(ecom.ErrorCode == -2147220961)
				{
					strError = string.Format(
						MainWindow.m_ResourceMgr.GetString("MSG_SYNC_SERVICE_NOT_RUNNING"),
						MainWindow.m_strServerName);
				}
				else
				{
					strError = string.Format(
						"An unknown error occurred while creating the bin database path.\r\nCode:  {1}\r\nSource:  {2}\r\nDescription:  {3}",
						MainWindow.m_strServerName,
						ecom.ErrorCode,
						ecom.Source,
						ecom.Message);
				}
				return false;
			}
			catch(Exception e)
			{
				GaldalinTrace.WriteException(e);
				strError = e.Message;
				return false;
			}
			return true;
		}

	}

	/// <summary>
	/// CurrentColumn must be a valid subitem index for every item compared, or the indexer throws.
	/// </summary>
	public class ColumnSorter : IComparer
	{
		public int CurrentColumn = 0;
		public bool m_bAscending = true;
		public bool m_bNumber;
		public ColumnSorter()
		{
		}

		public int Compare(Object x, Object y)
		{
			// convert the incoming objects to ListViewItems for access to the subitems
			// we'll be comparing
			ListViewItem item1 = (ListViewItem) x;
			ListViewItem item2 = (ListViewItem) y;

			// lets find out what the text values of the current sub-items are
			string xValue = item1.SubItems[CurrentColumn].Text;
			string yValue = item2.SubItems[CurrentColumn].Text;

			// now do our comparison, dependant on the sorting order
			long nX = 0, nY = 0;
			// Both texts are compared as numbers only if m_bNumber is set and both start with a
			// digit and parse as long; "9" then sorts before "10". If either fails, for example
			// "n/a", a culture-sensitive string comparison puts "10" before "9".
			bool bNumbers = m_bNumber && xValue.Length > 0 && yValue.Length > 0 && char.IsNumber(xValue,0) && char.IsNumber(yValue,0) && long.TryParse(xValue, out nX) && long.TryParse(yValue, out nY);
			if(m_bAscending)
			{
				if(bNumbers)
					return nX.CompareTo(nY);
				else
					return string.Compare(xValue, yValue);
			}
			else
			{
				// Descending order swaps the operands instead of negating the result.
				if(bNumbers)
					return nY.CompareTo(nX);
				else
					return string.Compare( yValue, xValue);
			}
		}
	}

	/// <summary>
	/// Used for sorting a list of binders by their display name.
	/// </summary>
	public class BinNameComparer : IComparer
	{
		int IComparer.Compare(object x, object y) {
			BinDatabase.DBBinData obj1 = (BinDatabase.DBBinData)x;
			BinDatabase.DBBinData obj2 = (BinDatabase.DBBinData)y;

			// Orders bins by BinName, ignoring case under the current culture.
			return new CaseInsensitiveComparer().Compare(obj1.BinName, obj2.BinName);
		}
	}
}
