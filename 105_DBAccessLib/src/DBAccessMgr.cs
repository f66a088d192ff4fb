/*
 * Runs SQL against databases on a named SQL Server instance and hands results back as DataSets,
 * row counts, a flag or an XML string. Each execute method opens its own connection, either
 * through ConnectToDB or inline, then runs the work and closes it. For DataSet results it then
 * shifts DateTime columns to local time with ConvertDateTimeToLocal. In the methods that go
 * through ConnectToDB, a connection failure is traced and rethrown, while a query failure is
 * traced, passed to _DisplayErrorMsg and reported as false with the message in strErrMsg. The
 * all-bin method reads a list of database names from an admin database, reruns the same SQL on
 * each and merges the rows into one table.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml;
using CommonLib;
using Galdalin.CommonLibrary;
using System.Reflection;

using System.Threading;
using Galdalin.CommonLibrary.Tracing;

namespace DBAccessLib
{
	public class DBAccessMgr
	{
		/// <summary>
		/// Selects the admin database that ExecuteGenericSQLonAllBinDB reads the bin database list
		/// from.
		/// </summary>
		public enum AdminDBType
		{
			LocalAdmin = 0,
			CentralAdmin = 1,
			// 137 (DCDScheduledReport) names its admin database by this member; the tree never numbers it: 2 collides with no other.
			AdminDB = 2,
		}

		private readonly GaldalinResManager resMgr;
   
		private string strDBPassword;
	
		/// <summary>
		/// Defaults are a 60 second connect timeout and no message boxes. The resource manager
		/// supplies the localized error texts and the box title.
		/// </summary>
		public DBAccessMgr()
		{

			strDBPassword = DBPasswordManager.GetPassword(null);

			this.TimeOutSecond = 60;
			this.DisplayErrorMsg = false;

			resMgr = new GaldalinResManager("DBAccessLib.GaldalinResources", Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Used as the Connect Timeout in both connection strings built here. It therefore limits
		/// how long opening a connection waits, not how long a query runs.
		/// </summary>
		public int TimeOutSecond {get; set;} 
		/// <summary>
		/// When true, _DisplayErrorMsg shows a modal error box; otherwise failures are only traced
		/// and returned in strErrMsg.
		/// </summary>
		public bool DisplayErrorMsg {get; set;} 

		/// <summary>
		/// Opens sqlCon on the given server and catalog, overwriting its ConnectionString, so the
		/// caller must pass a new, unopened connection. On success strErrMsg is empty and the
		/// result is true. On any failure the exception is traced and rethrown, so callers see an
		/// exception rather than false.
		/// </summary>
		public bool ConnectToDB( string strServerName, string strDBName, ref SqlConnection sqlCon, out string strErrMsg )
		{
            using(new FunctionTimer(strServerName + " " + strDBName))
            {
        		try			
                {
                    strErrMsg="";
                    // Targets the SelvarenEngagement named instance on the given server, using the
                    // password looked up for that server.
                    string strDBConn = String.Format("packet size=4096;user id=se;password={0};data source=\"{1}\\SelvarenEngagement\";persist security info=False;initial catalog={2};Connect Timeout={3}", DBPasswordManager.GetPassword(strServerName), strServerName, strDBName, TimeOutSecond);
                    sqlCon.ConnectionString = strDBConn;
                    sqlCon.Open();
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
		}

		/// <summary>
		/// Fills myDataSet by running the caller's command on a fresh connection, replacing the
		/// command's Connection. DataSet.Clear keeps existing tables but drops their rows, so the
		/// fill starts from empty tables. A connection failure propagates as an exception; a fill
		/// failure returns false with the message.
		/// </summary>
		public bool ExecuteCommandSQL(string strServerName, string strDBName, ref SqlCommand sqlCom, ref DataSet myDataSet, out string strErrMsg )
		{
			using (new FunctionTimer(strServerName + " " + strDBName + " : " + (sqlCom==null?"":sqlCom.ToString())))
			{
				try
				{
					strErrMsg = "";
					try
					{
						myDataSet.Clear();
					}
					catch (Exception e)
					{
						GaldalinTrace.WriteException(e);
						strErrMsg = e.Message;
						_DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
						return false;
					}
					SqlConnection dbCon = new SqlConnection();
					ConnectToDB(strServerName, strDBName, ref dbCon, out strErrMsg);
					try
					{
						sqlCom.Connection = dbCon;
						SqlDataAdapter dbComAdapter = new SqlDataAdapter();
						dbComAdapter.SelectCommand = sqlCom;
						dbComAdapter.Fill(myDataSet);
						// Fill leaves an already open connection open, so it is closed here before
						// the time conversion.
						dbCon.Close();
						ConvertDateTimeToLocal(myDataSet);
						return true;
					}
					catch (Exception e) 
					{
						GaldalinTrace.WriteException(e);
						strErrMsg = e.Message;
						_DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
                        return false;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Same flow as ExecuteCommandSQL, but the command is built from the SQL text passed in.
		/// </summary>
		public bool ExecuteGenericSQL( string strServerName, string strDBName, string strSQL, ref DataSet myDataSet, out string strErrMsg )
		{
			using(new FunctionTimer(strServerName + " " + strDBName + " : " + strSQL))
			{
				try
				{
					strErrMsg="";

					try
					{
						myDataSet.Clear();
					}
					catch (Exception e)
					{
						GaldalinTrace.WriteException(e);
						strErrMsg = e.Message;
						_DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
                        return false;
					}

					SqlConnection dbCon = new SqlConnection();
					ConnectToDB(strServerName, strDBName, ref dbCon, out strErrMsg);
					try
					{
						SqlCommand dbCom = new SqlCommand(strSQL, dbCon);
						SqlDataAdapter dbComAdapter = new SqlDataAdapter();
						dbComAdapter.SelectCommand = dbCom;
						dbComAdapter.Fill(myDataSet);
						dbCon.Close();
						ConvertDateTimeToLocal(myDataSet);
						return true;
					}
					catch (Exception e) 
					{
						GaldalinTrace.WriteException(e);
						strErrMsg = e.Message;
						_DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
                        return false;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}
        /// <summary>
        /// Runs strSQL on every bin database listed by USP_BINSelAll_GlobalProfileManager in the
        /// chosen admin database and returns the combined rows as one table in myDataSet. A bin
        /// database whose query fails or returns no rows is skipped without stopping the loop. A
        /// connection failure on any of them throws out of ExecuteGenericSQL and ends the call with
        /// false through the catch below.
        /// </summary>
        public bool ExecuteGenericSQLonAllBinDB(string strServerName, AdminDBType dbType, string strSQL, ref DataSet myDataSet, out string strErrMsg)
        {
            using (new FunctionTimer(strServerName +" "+dbType.ToString()+" : "+ strSQL))
            {
                try
                {
                    strErrMsg = "";

                    try
                    {
                        myDataSet.Clear();
                        DataSet ds = new DataSet();
                        SqlConnection dbCon = new SqlConnection();
                        string dbName = "";

                        // Only CentralAdmin selects the central database; LocalAdmin and AdminDB
                        // (2) both fall through to LocalAdmin.
                        if (dbType == AdminDBType.CentralAdmin)
                        {
                            dbName = "CentralAdmin";
                        }
                        else
                        {
                            dbName = "LocalAdmin";
                        }

                        if (!ExecuteGenericSQL(strServerName, dbName,
                                                    "exec USP_BINSelAll_GlobalProfileManager",
                                                    ref ds, out strErrMsg))
                        {
                            return false;
                        }
                        // An empty list counts as a failure and gets its own localized message.
                        if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                        {
                            strErrMsg = resMgr.GetString("NO_BIN_DB_FOUND");
                            _DisplayErrorMsg(strErrMsg);
                            return false;
                        }
                        DataTable t = new DataTable();
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            DataSet tds = new DataSet();
                            string dbname = dr["BinDBName"].ToString();
                            if (ExecuteGenericSQL(strServerName, dbname,
                                                        strSQL, ref tds, out strErrMsg) &&
                                         tds.Tables.Count > 0 && tds.Tables[0].Rows.Count > 0)
                            {
                                // The first non-empty result is copied along with its schema, and
                                // later results are imported row by row into that copy. For
                                // example, bins returning 3, 0 and 2 rows give one table of 5 rows
                                // shaped like the first result.
                                if (t.Rows == null || t.Rows.Count == 0)
                                {
                                    t = tds.Tables[0].Copy();
                                }
                                else
                                {
                                    foreach (DataRow trow in tds.Tables[0].Rows)
                                    {
                                        t.ImportRow(trow);
                                    }
                                }
                            }
                        }

                        // If no bin database returned rows, this adds an empty table with no
                        // columns and the call still returns true.
                        myDataSet.Tables.Add(t);
                        ConvertDateTimeToLocal(myDataSet);
                        return true;
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                        strErrMsg = e.Message;
                        _DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Reports the count from SqlCommand.ExecuteNonQuery, which is -1 for statements other than
        /// INSERT, UPDATE and DELETE. rowsAffected stays 0 when the command fails, and connection
        /// failures are rethrown.
        /// </summary>
        public bool ExecuteNonQuery(string strServerName, string strDBName, string strSQL, out Int32 rowsAffected, out string strErrMsg)
		{
			using(new FunctionTimer(strServerName + " " + strDBName + " : " + strSQL))
			{
				try
				{
					strErrMsg="";
					rowsAffected = 0;
					SqlConnection dbCon = new SqlConnection();
					ConnectToDB(strServerName, strDBName, ref dbCon, out strErrMsg);
					try
					{
						SqlCommand dbCom = new SqlCommand(strSQL, dbCon); 
						rowsAffected = dbCom.ExecuteNonQuery();
						dbCon.Close();
						return true;
					}
					catch (Exception e) 
					{
						GaldalinTrace.WriteException(e);
						strErrMsg = e.Message;
						_DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
						return false;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		
		/// <summary>
		/// Returns the XML produced by the USP_Admin_SchDCDReportHistoryXMLSel stored procedure in
		/// XMLData. The catalog is always CentralAdmin on a separately named instance, so strDBName
		/// appears only in the timer label. Every failure, including opening the connection, is
		/// caught and reported as false, and XMLData is left unchanged.
		/// </summary>
		public bool ExecuteSPForScheduledDCDLogInXML(string strServerName, string strDBName, ref string XMLData)
		{
			using(new FunctionTimer(strServerName + " " + strDBName))
			{
				try
				{
                    string strDBConn = String.Format("Data Source={0}\\profxengagement;Initial Catalog=CentralAdmin;User ID=se;Password={1};Connect Timeout={2}",
                                                              strServerName, DBPasswordManager.GetPassword(strServerName), this.TimeOutSecond);
								
					using (SqlConnection Conn = new SqlConnection(strDBConn))
					{
						Conn.Open();
							
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = Conn;
						myCommand.CommandText = "USP_Admin_SchDCDReportHistoryXMLSel";
						myCommand.CommandType = CommandType.StoredProcedure;

						// ExecuteXmlReader expects XML output from the procedure; loading it into
						// a document yields the whole result as one string.
						using (XmlReader xrdr = myCommand.ExecuteXmlReader())
						{
							XmlDocument mydoc = new XmlDocument();
							mydoc.Load(xrdr);
							XMLData = mydoc.OuterXml;
						}
					}
				}
				catch (Exception e) 
				{	
					GaldalinTrace.WriteException(e);
					string strErrMsg = e.Message;
					_DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
                    return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Returns true when the CFRServer table in the given database has a row for strServerName
		/// with mainflag 1. A query failure also returns false, so callers tell the two cases apart
		/// by a non-empty strErrMsg. A connection failure is rethrown.
		/// </summary>
		public bool IsServerMOS( string strMachineName, string strDBName, string strServerName, out string strErrMsg )
		{
			try
			{

				strErrMsg="";
				SqlConnection dbCon = new SqlConnection();
				ConnectToDB(strMachineName,strDBName,ref dbCon,out strErrMsg);
				try
				{

					string strSQL = @"
select * 
from 
    CFRServer 
where 
        servername=@serverName 
    and mainflag=1
";
					SqlCommand dbCom = new SqlCommand(strSQL,dbCon);

					// The server name is bound as a parameter instead of being placed in the SQL
					// text.
					dbCom.Parameters.AddWithValue("@serverName",strServerName);
					SqlDataReader dr = dbCom.ExecuteReader();
					if (dr.HasRows)
					{
						dr.Close();
						dbCon.Close();
						return true;
					}
					else
					{
						dbCon.Close();
						return false;
					}
				}
				catch (Exception e) 
				{
					GaldalinTrace.WriteException(e);
					strErrMsg = e.Message;
					_DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
					return false;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Shows msg in a modal error box with the localized title, but only when DisplayErrorMsg
		/// is true. A failure while showing it is traced and does not reach the caller.
		/// </summary>
		protected void _DisplayErrorMsg(string msg)
		{
			using(new FunctionTimer(msg))
			{
				try
				{
					if (DisplayErrorMsg)
					{
						MessageBox.Show(null, msg, resMgr.GetString("MESSAGE_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					return;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					return;
				}
			}
		}

		/// <summary>
		/// Converts DateTime values in place, in the first table only; any other tables are left as
		/// they are. DateTime.ToLocalTime treats values of Unspecified kind as UTC, so a stored
		/// 12:00 becomes 14:00 on a machine at UTC+2.
		/// </summary>
		protected void ConvertDateTimeToLocal ( DataSet dataSet ) 
		{
			using(new FunctionTimer())
			{
				try
				{
					// With no table or no rows there is nothing to convert.
					if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0) 
						return;
					ArrayList colDateTime = new ArrayList();
					int i = 0;

					//DateTime columns with any of the names below are not converted
					foreach (DataColumn col in dataSet.Tables[0].Columns) 
					{
						// Column positions are collected first so each row touches only the
						// selected ordinals. The name checks are case-sensitive, so a column named
						// EndDate would still be converted.
						if (col.DataType == Type.GetType("System.DateTime") &&
							col.ColumnName != "PeriodEndDate" &&
							col.ColumnName != "DateOfReport" &&
							col.ColumnName != "ReportReleaseDate" &&
							col.ColumnName != "DCD" &&
							col.ColumnName != "RetentionPeriodEnd" && 
							col.ColumnName != "yedate" && 
							col.ColumnName != "enddate" &&
							col.ColumnName != "RetentionPeriodEndDate")
						{
							colDateTime.Add(i);
						}
						i++;
					}
					if (colDateTime.Count > 0)
					{
						foreach (DataRow dr in dataSet.Tables[0].Rows) 
						{	
							for (int j = 0; j < colDateTime.Count; j++)
							{	
								try
								{
									// DBNull cells are left alone, since casting them to DateTime
									// would throw.
									if (!dr.IsNull((int)colDateTime[j]))
									{
										dr[(int)colDateTime[j]] = ((DateTime)dr[(int)colDateTime[j]]).ToLocalTime();
									}
								}
								catch (Exception ex)
								{
									//on error, report, but continue with other columns
									GaldalinTrace.WriteException(ex);
								}
							}
						}
					}
					return;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					return;
				}
			}
		}
	}
}
