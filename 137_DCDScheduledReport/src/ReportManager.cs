/*
 * Builds the report CSV file and keeps its folder in the Admin database. Initialize finds the
 * server, from a registry value or the machine name, and tests the connection. From the server
 * list it takes the row flagged local and reads the CSV folder from it, storing a default share
 * when none is set. GenerateReport first loads global filter options into the date range, the
 * start and end dates and the two inclusion flags. It then runs the report procedure with them and
 * writes a header block, the column captions and one quoted line per row. m_serverDatarow links
 * the path read to the path write, and the date fields link filter loading to the query and the
 * header.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.IO;

using Microsoft.Win32;

using Galdalin.CommonLibrary.Tracing;

using DBAccessLib;

namespace DCDScheduledReport
{
    internal class ReportManager
    {
        /// <summary>
        /// Opens connections and runs queries for this class; ExecutionManager uses the same
        /// instance through DBAccessManager.
        /// </summary>
        private DBAccessMgr m_accessMgr = null;
        /// <summary>
        /// Used only by Initialize to test that the database can be reached.
        /// </summary>
        private SqlConnection m_sqlConn = null;

        private string m_sServerName;
        private string m_sDBName;
        private string m_sCSVFilePath;
        /// <summary>
        /// Joined to CSVFilePath with a backslash to give the full output path.
        /// </summary>
        private string m_sFileName = "DCDReport.csv";
        /// <summary>
        /// SetCsvFilePathToDB writes only while this is true.
        /// </summary>
        private bool m_bUpdatePath;


        /// <summary>
        /// First server row whose localflag is true; null when no such row was found.
        /// </summary>
        private DataRow m_serverDatarow = null;

        private bool m_bIncludeBndTypes;
        private bool m_bIncludeFinalized;
        /// <summary>
        /// -1 matches none of the cases used below until LoadFilters sets it.
        /// </summary>
        private int m_iDateRange;

        /// <summary>
        /// Both dates start as DateTime.MinValue, the default, which LoadFilters treats as "not
        /// set" and replaces with defaults.
        /// </summary>
        private DateTime m_dtStart;
        private DateTime m_dtEnd;

        /// <summary>
        /// Both are filled through ref by ExecuteGenericSQL.
        /// </summary>
        public DataSet m_reportDataSet;
        public DataSet m_cfrServerDataSet;

        /// <summary>
        /// Exceptions are only traced, so a failed constructor can leave fields null and make later
        /// calls fail.
        /// </summary>
        public ReportManager()
        {
            try
            {
                
                m_accessMgr = new DBAccessMgr();
                m_sqlConn = new SqlConnection();

                m_accessMgr.DisplayErrorMsg = false;
                m_reportDataSet = new DataSet("Dcd Report");
                m_cfrServerDataSet = new DataSet("CFR Server");

                m_bIncludeBndTypes = false;
                m_bIncludeFinalized = false;
                m_iDateRange = -1;
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Create a report manager
        /// </summary>
        public bool Initialize()
        {
            GaldalinTrace.WriteLine("DCDReport Initialize ");
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;
                string sMsg = string.Empty;

                try
                {
                    // The machine name is used unless the SqlCxnName value exists under the admin
                    // key in HKLM.
                    m_sServerName = System.Environment.MachineName;
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(String.Format(@"Software\SelvarenEngagement30\Admin\")))
                    {
                        if (key != null)
                        {
                            object oValue = key.GetValue("SqlCxnName");
                            if (oValue != null)
                                m_sServerName = oValue.ToString();
                        }
                    }
                    // The database name is the enum member's name as text.
                    m_sDBName = DBAccessMgr.AdminDBType.AdminDB.ToString();

                    // Cleared first so that a path read from the database is not written straight
                    // back.
                    UpdatePath = false;
                    if (m_accessMgr.ConnectToDB(m_sServerName, m_sDBName, ref m_sqlConn, out sMsg))
                    {
                        GaldalinTrace.WriteLine("DCDReport ConnectToDB ");

                        // The connection served only as a reachability test; every later query
                        // opens its own.
                        m_sqlConn.Close();

                        // Get CSV file path from Database.
                        bOk = GetCsvFilePathFromDB();

                        // Reached when the path is empty or could not be read. For a server named
                        // SQL01 it becomes "\\SQL01\Admin Share" and is saved, and the save result
                        // is not checked.
                        if (string.IsNullOrEmpty(m_sCSVFilePath))
                        {
                            // Change CSV file path by local Admin Share.
                            m_sCSVFilePath = String.Format(@"\\{0}\Admin Share", m_sServerName);
                            UpdatePath = true;

                            // Save CSV file path to database.
                            SetCsvFilePathToDB();
                        }
                    }
                    else
                    {
                        bOk = false;
                        // Log Error
                        GaldalinTrace.WriteLine(sMsg);
                    }

                }
                catch (Exception ex)
                {
                    bOk = false;
                    GaldalinTrace.WriteException(ex);
                }
                return bOk;
            }

        }

        #region CFRServerTable

        /// <summary>
        /// GetCsvFilePathFromDB
        /// </summary>
        private bool GetCsvFilePathFromDB()
        {
            // Loads all server rows and takes the CSV folder from the first one flagged local. A
            // DBNull localflag makes the cast throw, and the method then returns false.
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;

                try
                {
                    if (LoadCFRServers())
                    {
                        if (m_cfrServerDataSet.Tables.Count > 0)
                        {
                            foreach (DataRow serverDatarow in m_cfrServerDataSet.Tables[0].Rows)
                            {
                                if ((bool)serverDatarow["localflag"])
                                {
                                    m_serverDatarow = serverDatarow;
                                    break;
                                }

                            }

                            if (m_serverDatarow != null)
                            {
                                // ToString turns DBNull into an empty string, which Initialize
                                // treats as no path.
                                m_sCSVFilePath = m_serverDatarow["DCDReportPath"].ToString();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    bOk = false;
                }
                return bOk;
            }
        }

        /// <summary>
        /// SetCsvFilePathToDB
        /// </summary>
        public bool SetCsvFilePathToDB()
        {
            GaldalinTrace.WriteLine("DCDReport SetCsvFilePathToDB");
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;

                // Returns true without touching the database when no change was flagged.
                if (! UpdatePath)
                {
                    return bOk;
                }
                

                string sMsg = string.Empty;

                SqlConnection sqlConn = new SqlConnection();


                try
                {
                    if (m_accessMgr.ConnectToDB(m_sServerName, m_sDBName, ref sqlConn, out sMsg))
                    {
                        GaldalinTrace.WriteLine("DCDReport ConnectToDB 2");

                        SqlCommand sqlCmd = new SqlCommand("USP_CFRServerUpd", sqlConn);
                        sqlCmd.CommandType = CommandType.StoredProcedure;
                        sqlCmd.CommandTimeout = 600;

                        // Insert parameters
                        sqlCmd.Parameters.AddWithValue("@ServerGuid", m_serverDatarow["ServerGuid"]);
                        // The local row's current values are passed alongside the new path. With
                        // no local row, m_serverDatarow is null, indexing it throws, and the
                        // method returns false.
                        sqlCmd.Parameters.AddWithValue("@ServerName", m_serverDatarow["ServerName"]);
                        sqlCmd.Parameters.AddWithValue("@title", m_serverDatarow["title"]);
                        sqlCmd.Parameters.AddWithValue("@Description", m_serverDatarow["Description"]);
                        sqlCmd.Parameters.AddWithValue("@mainflag", m_serverDatarow["mainflag"]);
                        sqlCmd.Parameters.AddWithValue("@localflag", m_serverDatarow["localflag"]);
                        sqlCmd.Parameters.AddWithValue("@offline", m_serverDatarow["offline"]);
                        sqlCmd.Parameters.AddWithValue("@DCDReportPath", CSVFilePath);

                        SqlParameter output = sqlCmd.Parameters.Add("@datemodified", SqlDbType.DateTime);
                        output.Direction = ParameterDirection.Output;

                        // Execute query
                        int iRet = sqlCmd.ExecuteNonQuery();

                    }
                    else
                    {
                        // Log Error
                        GaldalinTrace.WriteLine(sMsg);
                    }

                }
                catch (Exception ex)
                {
                    // Log Error
                    GaldalinTrace.WriteException(ex);
                    bOk = false;
                }
                finally
                {
                    // Closes the connection on every path, including a failed ConnectToDB.
                    sqlConn.Close();
                }
                return bOk;
            }
        }

        /// <summary>
        /// Fills defaults for both dates. DocCompletionDate and RetentionPeriod run from 12 months
        /// back to 60 days ahead, at midnight. YearEnd and PeriodEnd cover 1 January to 31 December
        /// of the current year. NoDateRange uses today for both. Any other value, such as -1,
        /// leaves the dates unchanged.
        /// </summary>
        private bool CalculateStartEndDates(int iDateRange)
        {
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;

                try
                {
                    DateTime now = DateTime.Now;

                    switch (iDateRange)
                    {
                        case (int)DCDReportLib.eDateRange.DocCompletionDate:
                        case (int)DCDReportLib.eDateRange.RetentionPeriod:
                            m_dtStart = now.AddMonths(-12).Date;
                            m_dtEnd = now.AddDays(60).Date;
                            break;

                        case (int)DCDReportLib.eDateRange.YearEnd:
                        case (int)DCDReportLib.eDateRange.PeriodEnd:
                            m_dtStart = new DateTime(now.Year, 1, 1);
                            m_dtEnd = new DateTime(now.Year, 12, 31);
                            break;

                        case (int)DCDReportLib.eDateRange.NoDateRange:
                            m_dtStart = DateTime.Now.Date;
                            m_dtEnd = DateTime.Now.Date;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    bOk = false;
                }
                return bOk;
            }
        }

        /// <summary>
        /// Get a list of CFR names from Admin DB
        /// </summary>
        private bool LoadCFRServers()
        {
            // Fills m_cfrServerDataSet with every server row; a failure is traced and returned as
            // false.
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;
                string sErrMsg = string.Empty;
                string sSqlQuery = "EXEC USP_CFRServerSelAll";


                try
                {
                    // Execute query
                    bOk = m_accessMgr.ExecuteGenericSQL(m_sServerName, m_sDBName,
                                             sSqlQuery, ref m_cfrServerDataSet, out sErrMsg);

                    if (!bOk)
                        GaldalinTrace.WriteLine(sErrMsg);
                }
                catch (Exception ex)
                {
                    // Log Error
                    GaldalinTrace.WriteException(ex);
                    bOk = false;
                }
                return bOk;

            }
        }

        /// <summary>
        /// Runs the report procedure with the current filters and fills m_reportDataSet. It
        /// rethrows any error, so GenerateReport's catch supplies the message.
        /// </summary>
        private bool LoadReportRecords()
        {
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;

                try //GenericAccess/USP_Admin_GetBinderWithDCDInPeriod
                {
                    string sSqlQuery;
                    string sErrMsg = null;
                    // Each value is put inside single quotes: dates in "s" format, such as
                    // 2000-01-01T00:00:00, and the flags as True or False.
                    sSqlQuery = string.Format("EXEC USP_Admin_GetBinderWithDCDInPeriod '{0}','{1}','{2}','{3}','{4}'",
                                            m_iDateRange,
                                            m_dtStart.Date.ToString("s"),
                                            m_dtEnd.Date.ToString("s"),
                                            m_bIncludeBndTypes,
                                            m_bIncludeFinalized);

                    bOk = m_accessMgr.ExecuteGenericSQL(m_sServerName, m_sDBName,
                                            sSqlQuery,
                                            ref m_reportDataSet,
                                            out sErrMsg);

                    if (!bOk)
                    {
                        throw new Exception(sErrMsg);
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    bOk = false;
                    throw;
                }

                return bOk;
            }
        }


        /// <summary>
        /// Load filter data from admin database.
        /// </summary>
        private bool LoadFilters()
        {
            // Reads the global options in row order. The DateRange row must come before the Start
            // and End rows, because their text is read as a day offset or an absolute date
            // depending on m_iDateRange. When m_iDateRange still has another value, neither branch
            // runs. Any error is traced and rethrown.
            bool bOk = true;
            string sMsg = string.Empty;

            using (new FunctionTimer()) // Time this function
            {
                DataSet filterOptions = new DataSet("DCD Filters");

                try
                {
                    string sSqlQuery;

                    // Initialize the global variables
                    sSqlQuery = "EXEC USP_GlobalOption_sel";

                    if (m_accessMgr.ExecuteGenericSQL(m_sServerName, m_sDBName, sSqlQuery,
                                                ref filterOptions, out sMsg))
                    {
                        // Get the filters
                        if (filterOptions.Tables.Count > 0)
                        {
                            foreach (DataRow rowData in filterOptions.Tables[0].Rows)
                            {
                                int iOptionId = (int)rowData["Optionid"];
                                switch (iOptionId)
                                {
                                    case (int)DCDReportLib.eGlobalOption.BinderType:
                                        // Only the exact text "1" turns the flag on; any other
                                        // value turns it off.
                                        m_bIncludeBndTypes = 0 == rowData["OptionValue"].ToString().CompareTo("1");
                                        break;

                                    case (int)DCDReportLib.eGlobalOption.UnFinalized:
                                        m_bIncludeFinalized = 0 == rowData["OptionValue"].ToString().CompareTo("1");
                                        break;

                                    case (int)DCDReportLib.eGlobalOption.DateRange:
                                        // Non-numeric text and Undefined both fall back to
                                        // DocCompletionDate.
                                        if (!int.TryParse(rowData["OptionValue"].ToString(), out m_iDateRange))
                                            m_iDateRange = (int)DCDReportLib.eDateRange.DocCompletionDate;

                                        if (m_iDateRange == (int)DCDReportLib.eDateRange.Undefined)
                                            m_iDateRange = (int)DCDReportLib.eDateRange.DocCompletionDate;

                                        break;

                                    case (int)DCDReportLib.eGlobalOption.Start:
                                        if ((m_iDateRange == (int)DCDReportLib.eDateRange.DocCompletionDate)
                                           || (m_iDateRange == (int)DCDReportLib.eDateRange.RetentionPeriod))
                                        {
                                            int iDelta;
                                            // The value is a day offset from today: "-30" gives
                                            // today minus 30 days. Text such as "abc" gives
                                            // MinValue, which later triggers the defaults.
                                            if (int.TryParse(rowData["OptionValue"].ToString(), out iDelta))
                                                m_dtStart = DateTime.Today.AddDays(iDelta);
                                            else
                                            {
                                                sMsg = string.Format("1- Failed to parse.  Invalid data for Start Date.  Start Date Delta: {0}  Date Range: {1}",
                                                                rowData["OptionValue"].ToString(),
                                                                m_iDateRange.ToString());

                                                GaldalinTrace.WriteLine(sMsg);

                                                m_dtStart = DateTime.MinValue;
                                            }
                                        }
                                        else if ((m_iDateRange == (int)DCDReportLib.eDateRange.YearEnd)
                                            || (m_iDateRange == (int)DCDReportLib.eDateRange.PeriodEnd))
                                        {
                                            // Parsed as an absolute date with the current culture;
                                            // failure gives MinValue.
                                            if (!DateTime.TryParse(rowData["OptionValue"].ToString(), out m_dtStart))
                                            {
                                                sMsg = string.Format("2- Failed to parse.  Invalid data for Start Date.  Start Date: {0}    Date Range: {1}",
                                                                rowData["OptionValue"].ToString(),
                                                                m_iDateRange.ToString());

                                                GaldalinTrace.WriteLine(sMsg);

                                                m_dtStart = DateTime.MinValue;
                                            }
                                        }
                                        break;

                                    case (int)DCDReportLib.eGlobalOption.End:
                                        if ((m_iDateRange == (int)DCDReportLib.eDateRange.DocCompletionDate)
                                           || (m_iDateRange == (int)DCDReportLib.eDateRange.RetentionPeriod))
                                        {
                                            int iDelta;
                                            if (int.TryParse(rowData["OptionValue"].ToString(), out iDelta))
                                                m_dtEnd = DateTime.Today.AddDays(iDelta);
                                            else
                                            {
                                                sMsg = string.Format("1- Failed to parse.  Invalid data for End Date.  End Date Delta: {0}  Date Range: {1}",
                                                                rowData["OptionValue"].ToString(),
                                                                m_iDateRange.ToString());

                                                GaldalinTrace.WriteLine(sMsg);
                                                m_dtEnd = DateTime.MinValue;
                                            }
                                        }
                                        else if ((m_iDateRange == (int)DCDReportLib.eDateRange.YearEnd)
                                            || (m_iDateRange == (int)DCDReportLib.eDateRange.PeriodEnd))
                                        {
                                            if (!DateTime.TryParse(rowData["OptionValue"].ToString(), out m_dtEnd))
                                            {
                                                sMsg = string.Format("2- Failed to parse.  Invalid data for End Date.  End Date: {0}    Date Range: {1}",
                                                                rowData["OptionValue"].ToString(),
                                                                m_iDateRange.ToString());

                                                GaldalinTrace.WriteLine(sMsg);
                                                m_dtEnd = DateTime.MinValue;
                                            }
                                        }
                                        break;
                                }
                            }

                            // If no start and end date defined in database is because this is a old version.
                            if (m_dtStart == DateTime.MinValue || m_dtEnd == DateTime.MinValue)
                            {
                                // A date is still MinValue when its row was missing, failed to
                                // parse, or came before DateRange. The trace is written only for
                                // ranges other than NoDateRange.
                                if (m_iDateRange != (int)DCDReportLib.eDateRange.NoDateRange)
                                {
                                    DCDReportLib.eDateRange dateRange = (DCDReportLib.eDateRange)m_iDateRange;
                                    sMsg = string.Format("*** Failed to load filters data. Defaults for Date Range {0} will be loaded. ***", dateRange.ToString());
                                    GaldalinTrace.WriteLine(sMsg);
                                }

                                // Replaces both dates, including one that parsed.
                                CalculateStartEndDates(m_iDateRange);
                            }
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine(sMsg);
                        bOk = false;
                        // Thrown and then rethrown by the catch, so GenerateReport reports this
                        // text.
                        throw new Exception(sMsg);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    bOk = false;
                    throw;
                }
                finally
                {
                    // Disposed on success and on failure.
                    filterOptions.Dispose();
                }

                return bOk;

            } // using (new FunctionTimer())
        }

        /// <summary>
        /// WriteFileHeader
        /// </summary>
        /// <param name="outFile"></param>
        private bool WriteFileHeader(StreamWriter outFile)
        {
            // Writes six "label,value" lines and then a blank line. The report date is in UTC, the
            // range label is empty for unknown values, and the start and end dates are blank for
            // NoDateRange. GenerateReport ignores the return value.
            GaldalinTrace.WriteLine("DCDReport WriteFileHeader");
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;
                string sMsg = string.Empty;
                string strRange = string.Empty;

                try
                {
                    switch (m_iDateRange)
                    {
                        case (int)DCDReportLib.eDateRange.DocCompletionDate:
                            strRange = "Document Completion Date";
                            break;
                        case (int)DCDReportLib.eDateRange.YearEnd:
                            strRange = "Year End";
                            break;
                        case (int)DCDReportLib.eDateRange.PeriodEnd:
                            strRange = "Period End";
                            break;
                        case (int)DCDReportLib.eDateRange.RetentionPeriod:
                            strRange = "Retention Period";
                            break;
                        case (int)DCDReportLib.eDateRange.NoDateRange:
                            strRange = "No Date Range";
                            break;
                    }

                    string strFmt = "Date of report:,{0}\r\nBinder types:,{1}\r\nFinalized binders:,{2}\r\nDate range:,{3}\r\nStart date:,{4}\r\nEnd date:,{5}";

                    // A true m_bIncludeBndTypes shows "Only DCD binders", otherwise "All Binders";
                    // dates use the short date format of the current culture.
                    sMsg = string.Format(strFmt, DateTime.Now.ToUniversalTime().ToString(),
                                                 m_bIncludeBndTypes ? "Only DCD binders" : "All Binders",
                                                 m_bIncludeFinalized ? "Yes" : "No",
                                                 strRange,
                                                 m_iDateRange == (int)DCDReportLib.eDateRange.NoDateRange ? "" : m_dtStart.Date.ToShortDateString(),
                                                 m_iDateRange == (int)DCDReportLib.eDateRange.NoDateRange ? "" : m_dtEnd.Date.ToShortDateString());

                    outFile.WriteLine(sMsg);
                    outFile.WriteLine("");
                    outFile.Flush();
                }
                catch (Exception ex)
                {
                    // Log Error
                    GaldalinTrace.WriteException(ex);
                    bOk = false;
                }
                return bOk;
            }
        }

        /// <param name="sErr"></param>
        public bool GenerateReport(out string sErr)
        {
            GaldalinTrace.WriteLine("DCDReport GenerateReport");

            using (new FunctionTimer()) // Time this function
            {
                sErr = string.Empty;
                bool bOk = true;

                // A folder "\\SQL01\Admin Share" gives "\\SQL01\Admin Share\DCDReport.csv".
                string sPath = string.Format(@"{0}\{1}", CSVFilePath, m_sFileName);
                GaldalinTrace.WriteLine(sPath);

                // The file is created and truncated only after the data has loaded, so a failed
                // load leaves the previous report in place.
                StreamWriter csvFile = null;

                try
                {
                    if (!LoadFilters())
                        throw new Exception("Failed to load report filters.");

                    if (!LoadReportRecords())
                        throw new Exception("Failed to load report records.");

                    // Passing false overwrites any existing file instead of appending.
                    csvFile = new StreamWriter(sPath, false);
                    GaldalinTrace.WriteLine("DCDReport csvFile");

                    WriteFileHeader(csvFile);


                    //
                    // Generate records
                    //
                    #region *** Generate Normal Report ***
                    if (bOk && m_reportDataSet.Tables.Count>0)
                    {
                        // Create header
                        string sLine = string.Empty;

                        // Column captions are joined by commas without quotes; for columns A, B
                        // and C the line is "A,B,C".
                        for (int iColumn = 0; iColumn < m_reportDataSet.Tables[0].Columns.Count; iColumn++)
                        {
                            bool bLastCell = (iColumn >= (m_reportDataSet.Tables[0].Columns.Count - 1));
                            sLine += m_reportDataSet.Tables[0].Columns[iColumn].Caption + (bLastCell ? "" : ",");
                        }

                        csvFile.WriteLine(sLine);

                        foreach (DataRow drCol in m_reportDataSet.Tables[0].Rows)
                        {
                            string line = string.Empty;
                            for (int iCell = 0; iCell < m_reportDataSet.Tables[0].Columns.Count; iCell++)
                            {
                                bool bLastCell = (iCell >= (m_reportDataSet.Tables[0].Columns.Count - 1));
                                // Each value is wrapped in double quotes as it stands, so a row of
                                // 5 and x becomes "5","x".
                                line += "\"" + drCol[iCell].ToString() + (bLastCell ? "\"" : "\",");
                            }
                            csvFile.WriteLine(line);
                        }
                    }
                    #endregion
                    GaldalinTrace.WriteLine("DCDReport GenerateReport Finished");
                }
                catch (Exception ex)
                {
                    // Log Error
                    sErr = ex.Message;
                    GaldalinTrace.WriteException(ex);
                    bOk = false;
                }
                finally
                {
                    // Closing also flushes, so rows written before an exception stay in the file.
                    if (csvFile != null)
                        csvFile.Close();
                }
                return bOk;
            }
        }

        /// <summary>
        /// Holds a folder, not a file; Main may replace it with the "-p" value.
        /// </summary>
        public string CSVFilePath
        {
            get { return m_sCSVFilePath; }
            set { m_sCSVFilePath = value; }
        }

        public bool UpdatePath
        {
            get { return m_bUpdatePath; }
            set { m_bUpdatePath = value; }
        }

        public string ServerName
        {
            get { return m_sServerName; }
        }

        public string DBName
        {
            get { return m_sDBName; }
        }

        /// <summary>
        /// The same instance used here, so both classes connect with the same settings.
        /// </summary>
        public DBAccessMgr DBAccessManager
        {
            get { return m_accessMgr; }
        }


    }

    #endregion // CFRServerTable
}
