/*
 * Records each run of the scheduled report task in a history table through stored procedures. It
 * also checks whether a successful run already exists and whether an admin sync process is
 * running. InsertBeginLog inserts an Incomplete row and keeps the instance id returned by the
 * database; the caller then sets Status, and InsertEndLog completes that same row. The id, the
 * status and the start and end times are held in fields between these calls, so they must run in
 * that order on one instance. Each database method opens its own connection through the
 * ReportManager's DBAccessManager, server and database name, and closes it in finally. Failure
 * texts come from the localized resource manager.
 */
using System;
using System.Text;

using System.Data;
using System.Data.SqlClient;

using System.Reflection;
using System.Threading;


using CommonLib;
using Galdalin.CommonLibrary.Tracing;

namespace DCDScheduledReport
{
    class ExecutionManager
    {
        private ReportManager m_oReportMgr = null;
        private const int  m_iTaskId = (int)CommonLib.CommonUtil.eTaskID.CreateDCDReport;
        private DateTime m_startTime;
        private DateTime m_endTime;
        private int m_iStatus;
        private int m_iInstanceId = -1;
        private DateTime m_NullDate = new DateTime(1901, 2, 2);

        /// <summary>
        /// Supplies the MSG_FAILED, MSG_SUCCEEDED and MSG_ADMIN_SYNC_RUNNING texts used in history
        /// messages.
        /// </summary>
        public GaldalinResManager m_resMgr = 
            new GaldalinResManager("DCDScheduledReport.DCDSchedResource", Assembly.GetExecutingAssembly());

        public ExecutionManager(ReportManager oReport)
        {
            m_oReportMgr = oReport; 
        }

        /// <summary>
        /// The caller sets this before InsertEndLog; InsertBeginLog also sets it to Error when its
        /// insert fails.
        /// </summary>
        public int Status
        {
            get { return m_iStatus; }

            set { m_iStatus = value; }
        }

        /// <param name="sMsg"></param>
        public bool IsAdminSyncRunning(out string sMsg)
        {
            GaldalinTrace.WriteLine("DCDReport IsAdminSyncRunning");
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;

                bool bTrue = false;
                Mutex mutex = null;
                sMsg = string.Empty;

                try
                {
                    // createdNew is true only when no mutex of this name existed, meaning no sync
                    // holds it, so bOk becomes its negation. If the constructor throws, bOk keeps
                    // its initial true and the run counts as sync running.
                    mutex = new Mutex(true, "fensaTia!AdminCFRSyncMutex", out bTrue);

                    bOk = !bTrue;
                    // The handle is closed at once; the mutex only serves to test whether the name
                    // is in use.
                    mutex.Close();
                    mutex = null;

                    if (bOk)
                    {
                        sMsg = string.Format("{0}: {1}", m_resMgr.GetString("MSG_FAILED"), m_resMgr.GetString("MSG_ADMIN_SYNC_RUNNING"));
                        // Thrown so the catch below stores the text in sMsg and traces it; the
                        // method still returns true.
                        throw new Exception(sMsg);
                    }
                }
                catch (Exception ex)
                {
                    sMsg = ex.Message;
                    GaldalinTrace.WriteException(ex);
                }

                return bOk;
            }
        }

        /// <param name="bGenerated"></param>
        /// <param name="sMsg"></param>
        public bool ReportAlreadyGenerated(out bool bGenerated, out string sMsg)
        {
            // Runs the check procedure and reports through bGenerated whether a succeeded instance
            // exists. The return value only tells whether the query itself worked.
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;
                string sErrMsg = string.Empty;


                string sSqlQry = "USP_Admin_CheckSucceededDCDReportTask";

                SqlConnection sqlConn = null;

                SqlCommand sqlCommand = null;

                SqlParameter sqlParameter = null;

                // Initialize the output

                bGenerated = false;

                sMsg = string.Empty;
                try
                {
                    sqlConn = new SqlConnection();

                    if (m_oReportMgr.DBAccessManager.ConnectToDB(m_oReportMgr.ServerName, m_oReportMgr.DBName,
                                    ref sqlConn, out sErrMsg))
                    {

                        sqlCommand = new SqlCommand(sSqlQry, sqlConn);
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.CommandTimeout = 600;

                        sqlParameter = sqlCommand.Parameters.Add("@o_SuccessInstanceFound", SqlDbType.Bit);
                        sqlParameter.Direction = ParameterDirection.Output;


                        // The bit output parameter is read only after execution. A DBNull value
                        // makes the bool cast throw, so bGenerated keeps false and the catch
                        // reports the failure.
                        int iRowsAffected = sqlCommand.ExecuteNonQuery();

                        // Get SP output value

                        bGenerated = (bool)sqlCommand.Parameters["@o_SuccessInstanceFound"].Value;


                    }

                    else
                    {

                        // Log Error

                        throw new Exception(sErrMsg);
                    }

                }

                catch (Exception ex)
                {
                    // On any failure bGenerated stays false, so Main goes on to generate the
                    // report.
                    bOk = false;

                    GaldalinTrace.WriteException(ex);
                    sMsg = $"{m_resMgr.GetString("MSG_FAILED")}: {ex.Message}";
                }

                finally
                {
                    // Runs whether ConnectToDB failed, the command threw or all went well.
                    if (sqlConn.State != ConnectionState.Closed)

                        sqlConn.Close();

                }


                return bOk;
            }
        }

        /// <param name="sMsg"></param>
        public bool InsertBeginLog(ref string sMsg)
        {
            // Inserts the run's row with state Incomplete, status Succeeded, the caller's message,
            // the start time and the fixed end date. It keeps the returned instance id for
            // InsertEndLog.
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;
                string sErrMsg = string.Empty;


                string sSqlQry = "USP_Admin_SchTaskHistoryIns";

                SqlConnection sqlConn = null;

                SqlCommand sqlCommand = null;

                SqlParameter sqlParameter = null;
                try
                {
                    // Initialize the output

                    if (! (sMsg.Length>0))
                        sMsg = string.Empty;

                    // Taken before connecting, so the start time includes connection time.
                    m_startTime = DateTime.Now;


                    sqlConn = new SqlConnection();



                    if (m_oReportMgr.DBAccessManager.ConnectToDB(m_oReportMgr.ServerName, m_oReportMgr.DBName,
                                   ref sqlConn, out sErrMsg))
                    {
                        sqlCommand = new SqlCommand(sSqlQry, sqlConn);
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.CommandTimeout = 600;

                        sqlCommand.Parameters.AddWithValue("@i_TaskID", m_iTaskId);
                        sqlCommand.Parameters.AddWithValue("@i_Status", (int)CommonLib.CommonUtil.eSchTaskStatus.Succeeded);
                        sqlCommand.Parameters.AddWithValue("@i_Message", sMsg);
                        sqlCommand.Parameters.AddWithValue("@i_StartTime", m_startTime);
                        sqlCommand.Parameters.AddWithValue("@i_EndTime", m_NullDate);
                        sqlCommand.Parameters.AddWithValue("@i_State", (int)CommonLib.CommonUtil.eSchTaskState.Incomplete);

                        sqlParameter = sqlCommand.Parameters.Add("@o_InstanceID", SqlDbType.Int);
                        sqlParameter.Direction = ParameterDirection.Output;


                        // The instance id in @o_InstanceID is read right after this call, once the
                        // output parameter is filled.
                        int iRowsAffected = sqlCommand.ExecuteNonQuery();

                        // Get SP output value

                        m_iInstanceId = (int)sqlCommand.Parameters["@o_InstanceID"].Value;



                    }

                    else
                    {
                        // Log Error

                        throw new Exception(sErrMsg);

                    }

                }

                catch (Exception ex)
                {
                    // Marks the run as Error; if no id came back, m_iInstanceId keeps its earlier
                    // value, -1 on a fresh instance.
                    m_iStatus = (int)CommonLib.CommonUtil.eSchTaskStatus.Error;
                    bOk = false;
                    GaldalinTrace.WriteException(ex);
                    sMsg = $"{m_resMgr.GetString("MSG_FAILED")}: {ex.Message}";
                }
                finally
                {
                    if (sqlConn.State != ConnectionState.Closed)
                    {
                        sqlConn.Close();

                    }

                }
                return bOk;
            }
        }

        /// <param name="sMsg"></param>
        public bool InsertEndLog(ref string sMsg)
        {
            // Updates the row named by m_iInstanceId with the status, message and end time, and
            // marks it Completed.
            using (new FunctionTimer()) // Time this function
            {
                bool bOk = true;
                string sErrMsg = string.Empty;


                string sSqlQry = "USP_Admin_SchTaskHistoryUpd";

                SqlConnection sqlConn = null;

                SqlCommand sqlCommand = null;


                // On Succeeded, or when the message is empty, the caller's text is replaced by the
                // localized success text. The caller's message is therefore kept only for
                // non-success runs that have one.
                try
                {
                    // Initialize the output

                    if (m_iStatus==(int)CommonLib.CommonUtil.eSchTaskStatus.Succeeded || !(sMsg.Length>0))
                        sMsg = m_resMgr.GetString("MSG_SUCCEEDED");


                    m_endTime = DateTime.Now;

                    sqlConn = new SqlConnection();



                    if (m_oReportMgr.DBAccessManager.ConnectToDB(m_oReportMgr.ServerName, m_oReportMgr.DBName,
                                   ref sqlConn, out sErrMsg))
                    {
                        sqlCommand = new SqlCommand(sSqlQry, sqlConn);
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.CommandTimeout = 600;

                        sqlCommand.Parameters.AddWithValue("@i_InstanceID", m_iInstanceId);
                        sqlCommand.Parameters.AddWithValue("@i_Status", m_iStatus);

                        // Keeps only the first 1999 characters; a 2500-character error is cut to
                        // 1999.
                        if (sMsg.Length > 1999)
                            sMsg = sMsg.Substring(0, 1999);

                        sqlCommand.Parameters.AddWithValue("@i_Message", sMsg);
                        sqlCommand.Parameters.AddWithValue("@i_EndTime", m_endTime);
                        sqlCommand.Parameters.AddWithValue("@i_State", (int)CommonLib.CommonUtil.eSchTaskState.Completed);

                        int iRowsAffected = sqlCommand.ExecuteNonQuery();




                    }

                    else
                    {
                        // Log Error

                        throw new Exception(sErrMsg);
                    }

                }

                catch (Exception ex)
                {
                    // Status is left as it was; the returned message now describes the logging
                    // failure instead of the run.
                    bOk = false;
                    GaldalinTrace.WriteException(ex);
                    sMsg = $"{m_resMgr.GetString("MSG_FAILED")}: {ex.Message}";
                }

                finally
                {
                    if (sqlConn.State != ConnectionState.Closed)
                    {
                        sqlConn.Close();
                    }

                }

                return bOk;
            }
        }
    }
}
