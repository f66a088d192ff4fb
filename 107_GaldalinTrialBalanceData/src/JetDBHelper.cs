/*
 * Opens password-protected Access database files over OLE DB. Each open builds a connection string
 * from a provider and an OLE DB Services value picked by process bitness, plus a password the
 * caller passes or that is chosen from the file path. OpenMdbFile creates a new OleDbConnection,
 * while OpenJetDB fills in one the caller supplies.
 */
using System;
using System.Data;
using System.Data.OleDb;
using PostSharp.Extensibility;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data
{
	
	public class JetDBHelper
	{
		
		public static string Provider
		{
			get
			{
				string result;
				// 32-bit processes use the Jet 4.0 provider and 64-bit processes use ACE 12.0,
				// since Jet has no 64-bit build.
				if (!Environment.Is64BitProcess)
				{
					result = "Microsoft.Jet.OLEDB.4.0";
				}
				else
				{
					result = "Microsoft.ACE.OLEDB.12.0";
				}
				return result;
			}
		}
		
		private static string OleDbServices
		{
			get
			{
				string result;
				if (!Environment.Is64BitProcess)
				{
					result = "-4";
				}
				else
				{
					result = "-12";
				}
				return result;
			}
		}
		
		public static void OpenJetDB(string dataSource, IDbConnection dbConnection)
		{
			JetDBHelper.OpenJetDB(dataSource, JetDBHelper.GetPassword(dataSource), dbConnection);
		}

		public static void OpenJetDB(string dataSource, string password, IDbConnection dbConnection)
		{
			// A null connection is skipped without error and nothing is opened; otherwise any
			// existing connection string is replaced before Open.
			if (dbConnection != null)
			{
				dbConnection.ConnectionString = JetDBHelper.FormatConnectionString(dataSource, password);
				dbConnection.Open();
			}
		}
		
		public static OleDbConnection OpenMdbFile(string filePath)
		{
			OleDbConnection mdbFileConnection;
			mdbFileConnection = JetDBHelper.OpenMdbFile(filePath, JetDBHelper.GetPassword(filePath));
			return mdbFileConnection;
		}
		
		public static OleDbConnection OpenMdbFile(string filePath, string password)
		{
			OleDbConnection mdbFileConnection;
			// The connection comes back already open, so the caller owns it and must close or
			// dispose it.
			mdbFileConnection = new OleDbConnection();
			JetDBHelper.OpenJetDB(filePath, password, mdbFileConnection);
			return mdbFileConnection;
		}
		
		private static string FormatConnectionString(string dataSource, string password)
		{
			string connectionString;
			connectionString = "Provider=" + JetDBHelper.Provider + ";OLE DB Services=" + JetDBHelper.OleDbServices + ";Data Source=" + dataSource + ";Jet OLEDB:Database Password=" + password + ";";
			return connectionString;
		}
		
		private static string GetPassword(string dataSource)
		{
			string result;
			// The match ignores case, so a path such as c:\data\aomain.mdb gets the second
			// password and any other path gets the first.
			if (!dataSource.ToUpper().Contains("AOMAIN"))
			{
				result = "<DEFAULT_DB_PASSWORD>";
			}
			else
			{
				result = "<MAIN_DB_PASSWORD>";
			}
			return result;
		}
	}
}
