/*
 * Wraps the bin administration calls the admin tool makes against SQL Server: reading and saving
 * server-wide bin settings, refreshing a bin's size and statistics, moving a binder between bins,
 * and reading the maintenance schedule and the server edition or version. Most database operations
 * pick one of three stored-procedure or function families by MainWindow.m_binMode: WM passes
 * string GUID keys, while KC and every other mode pass integer bin IDs parsed from the same string
 * fields. Most methods open and close their own connection from MainWindow.m_strDBConnectioString,
 * but GetCentralBinDBName and MoveBinder run on the shared m_conn, so Connect must succeed before
 * them and Disconnect must follow. Exceptions are caught and traced, then surface as false, an
 * error code or an unchanged output. The nested DBBinGlobalData and DBBinData classes carry server
 * settings and per-bin values in and out of these calls.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;
using BinMgr;
using Galdalin.CommonLibrary.Tracing;

namespace DBBinMgr
{
    /// <summary>
    /// The only instance state is m_conn; every other method works from MainWindow settings and a
    /// connection it opens itself.
    /// </summary>
    public class BinDatabase
    {
        /// <summary>
        /// Server-wide bin configuration. GetGlobalSettings fills it from the configuration row,
        /// GetBinMaintenanceJobSchedule sets SpaceCalculationStartTime, and UpdateGlobalSettings
        /// sends back only ServerID, ActiveBin, the two thresholds and DBSizeIsLimited; no method
        /// here writes the other values back.
        /// </summary>
        public class DBBinGlobalData   
        {
            /// <summary>
            /// ServerID is kept as text and UpdateGlobalSettings parses it with Convert.ToInt32, so
            /// a null value is sent as 0 and non-digit text makes the save fail with a
            /// FormatException reported through strError.
            /// </summary>
            private string  m_strServerID;
            private string  m_strServerName;
            private bool m_bSingleBin;
            private bool m_bDBSizeIsLimited;
            private int  m_nMaxDBSizeInMB;
            private int  m_nMaxBinders;
            private DateTime m_dtLastChangedDate;
            private string m_strActiveBin;
            private int  m_nWarnThreshold;
            private int  m_nAlertThreshold;
            /// <summary>
            /// Defaults to today at 03:00 local time, fixed when the object is built; a later
            /// GetBinMaintenanceJobSchedule call replaces it, storing DateTime.MinValue when the
            /// schedule helper returns no time.
            /// </summary>
            private DateTime m_dtSpaceCalculationStartTime =
                new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day,
                             3, 0, 0);
            private int  m_nSpaceCalculationInterval = 1440;     // 24 hours in minutes

            public string ServerID
            {
                get { return m_strServerID; }
                set { m_strServerID = value; }
            }
            public string ServerName
            {
                get { return m_strServerName; }
                set { m_strServerName = value; }
            }
            public bool SingleBin
            {
                get { return m_bSingleBin; }
                set { m_bSingleBin = value; }
            }
            public bool DBSizeIsLimited
            {
                get { return m_bDBSizeIsLimited; }
                set { m_bDBSizeIsLimited = value; }
            }
            public int MaxDBSizeInMB
            {
                get { return m_nMaxDBSizeInMB; }
                set { m_nMaxDBSizeInMB = value; }
            }
            public int MaxBinders
            {
                get { return m_nMaxBinders; }
                set { m_nMaxBinders = value; }
            }
            /// <summary>
            /// The date is exchanged as text: the getter uses ToLongDateString, so the time of day
            /// is lost, and the setter parses with Convert.ToDateTime, which throws FormatException
            /// on text it cannot read, such as the empty string Convert.ToString yields for a NULL
            /// column.
            /// </summary>
            public string LastChangedDate
            {
                get { return m_dtLastChangedDate.ToLongDateString(); }
                set { m_dtLastChangedDate = Convert.ToDateTime(value); }
            }
            /// <summary>
            /// In WM mode this holds a bin GUID; in the other modes it holds an integer bin ID as
            /// text, which GetGlobalSettings fills and UpdateGlobalSettings parses back with
            /// Convert.ToInt32.
            /// </summary>
            public string ActiveBin
            {
                get { return m_strActiveBin; }
                set { m_strActiveBin = value; }
            }
            public int WarnThreshold
            {
                get { return m_nWarnThreshold; }
                set { m_nWarnThreshold = value; }
            }
            public int AlertThreshold
            {
                get { return m_nAlertThreshold; }
                set { m_nAlertThreshold = value; }
            }
            public DateTime SpaceCalculationStartTime
            {
                get { return m_dtSpaceCalculationStartTime; }
                set { m_dtSpaceCalculationStartTime = value; }
            }
            public int SpaceCalculationInterval
            {
                get { return m_nSpaceCalculationInterval; }
                set { m_nSpaceCalculationInterval = value; }
            }
        }

        /// <summary>
        /// Values for one bin. BinGUID carries the key in both styles: a GUID string in WM mode, or
        /// the decimal text of the integer bin ID in other modes, where SetBinSpaceUsage parses it
        /// with Convert.ToInt32, so a non-numeric value there makes that call return false.
        /// </summary>
        public class DBBinData
        {
            private string     m_strBinGUID = "";       // if binMode is WM, BinGuid serves as a primary key. 
                                                        // Otherwise BinIdIx serves as a primary key.
            private string     m_strBinName = "";
            private string     m_strBinDBName;
            private string     m_strBinServerGUID = "";
            private string     m_strBinPath = "";
            /// <summary>
            /// Both timestamps start as the UTC time at which the object is built, until a setter
            /// replaces them.
            /// </summary>
            private DateTime   m_dtBinCreateDateTime = DateTime.UtcNow;
            private DateTime   m_dtBinLastChangedDate = DateTime.UtcNow;
            private short      m_nBinDBFlag;
            private int        m_nBinMDBSize;
            private int        m_nBinMaxBinders = 3000;
            private bool       m_bBinOffline;
            private bool       m_bBinFull;
            private int        m_nCapacityStatus;
            /// <summary>
            /// The three percentage defaults 30, 55 and 15 add up to 100; they are only starting
            /// values, and nothing in this class checks that later values keep that sum.
            /// </summary>
            private int        m_iAddThresholdPercent = 30;
            private int        m_iUpdateThresholdPercent = 55;
            private int        m_iSpillThresholdPercent = 15;
            private int        m_iAddUsedSpace;
            private int        m_iUpdateUsedSpace;
            private int        m_iSpillUsedSpace;
            private int        m_iBinID;
            private int        m_iUsedPages;
            private int        m_iAllocatedExtents;
            private int        m_iLogSpaceUsed;
            private int        m_iLogFileSize;
            private long       m_lBinderCount;
            
            /// <summary>
            /// Created empty by the constructor, so a new instance never starts with a null list;
            /// the field is public and can still be replaced from outside.
            /// </summary>
            public ArrayList    m_arBinders;

            public DBBinData()
            {
                m_arBinders = new ArrayList();
            }

            public string BinGUID
            {
                get { return m_strBinGUID; }
                set { m_strBinGUID = value; }
            }
            /// <summary>
            /// Returns BinName, which is "" until set, so an unnamed bin renders as an empty
            /// string.
            /// </summary>
            public override string ToString() 
            {
                return BinName;
            }
            public string BinName
            {
                get { return m_strBinName; }
                set { m_strBinName = value; }
            }
            public string BinDBName
            {
                get { return m_strBinDBName; }
                set { m_strBinDBName = value; }
            }
            public string BinServerGUID
            {
                get { return m_strBinServerGUID; }
                set { m_strBinServerGUID = value; }
            }
            public string BinPath
            {
                get { return m_strBinPath; }
                set { m_strBinPath = value; }
            }
            /// <summary>
            /// Like LastChangedDate, the creation time is exchanged as text: ToShortDateString on
            /// read drops the time, and Convert.ToDateTime on write throws for unreadable text.
            /// </summary>
            public string BinCreateDateTime
            {
                get { return m_dtBinCreateDateTime.ToShortDateString(); }
                set { m_dtBinCreateDateTime = Convert.ToDateTime(value); }
            }
            public DateTime BinLastChangedDate
            {
                get { return m_dtBinLastChangedDate; }
                set { m_dtBinLastChangedDate = value; }
            }
            public short BinDBFlag
            {
                get { return m_nBinDBFlag; }
                set { m_nBinDBFlag = value; }
            }
            public int BinMDBSize
            {
                get { return m_nBinMDBSize; }
                set { m_nBinMDBSize = value; }
            }
            public int BinMaxBinders
            {
                get { return m_nBinMaxBinders; }
                set { m_nBinMaxBinders = value; }
            }
            public bool BinOffline
            {
                get { return m_bBinOffline; }
                set { m_bBinOffline = value; }
            }
            public bool BinFull
            {
                get { return m_bBinFull; }
                set { m_bBinFull = value; }
            }
            public int CapacityStatus
            {
                get { return m_nCapacityStatus; }
                set { m_nCapacityStatus = value; }
            }
            public int AddThresholdPercent
            {
                get { return m_iAddThresholdPercent; }
                set { m_iAddThresholdPercent = value; }
            }
            public int UpdateThresholdPercent
            {
                get { return m_iUpdateThresholdPercent; }
                set { m_iUpdateThresholdPercent = value; }
            }
            public int SpillThresholdPercent
            {
                get { return m_iSpillThresholdPercent; }
                set { m_iSpillThresholdPercent = value; }
            }
            public int AddUsedSpace
            {
                get { return m_iAddUsedSpace; }
                set { m_iAddUsedSpace = value; }
            }
            public int UpdateUsedSpace
            {
                get { return m_iUpdateUsedSpace; }
                set { m_iUpdateUsedSpace = value; }
            }
            public int SpillUsedSpace
            {
                get { return m_iSpillUsedSpace; }
                set { m_iSpillUsedSpace = value; }
            }
            /// <summary>
            /// Index reads and writes m_iBinID; no other property touches that field.
            /// </summary>
            public int Index
            {
                get { return m_iBinID; }
                set { m_iBinID = value; }
            }
            public int UsedPages
            {
                get { return m_iUsedPages; }
                set { m_iUsedPages = value; }
            }
            public int AllocatedExtents
            {
                get { return m_iAllocatedExtents; }
                set { m_iAllocatedExtents = value; }
            }
            public int LogSpaceUsed
            {
                get { return m_iLogSpaceUsed; }
                set { m_iLogSpaceUsed = value; }
            }
            public int LogFileSize
            {
                get { return m_iLogFileSize; }
                set { m_iLogFileSize = value; }
            }
            public long BinBinderCount
            {
                get { return m_lBinderCount; }
                set { m_lBinderCount = value; }
            }
        }

        /// <summary>
        /// Shared connection used only by GetCentralBinDBName and MoveBinder. Connect creates it on
        /// first use, and Disconnect closes it and sets it back to null, so that pair governs its
        /// whole lifetime.
        /// </summary>
        protected SqlConnection m_conn = null;

        public BinDatabase()
        {
        }

        /// <summary>
        /// Opens m_conn with the given string. If m_conn already exists it is reused and conString
        /// is ignored; calling Open on an already open SqlConnection throws
        /// InvalidOperationException, which is traced and turned into false.
        /// </summary>
        public bool Connect(string conString)
        {
            bool bResult = false;

            try
            {
                if (m_conn == null) m_conn = new SqlConnection(conString);
                m_conn.Open();
                bResult = true;
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                Trace.WriteLine(e.Message);                
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Same as Connect(string), but takes the string from MainWindow.m_strDBConnectioString;
        /// when m_conn already exists, that setting is not read again.
        /// </summary>
        public bool Connect()
        {
            bool bResult = false;

            try
            {
                if (m_conn == null) m_conn = new SqlConnection(MainWindow.m_strDBConnectioString);
                m_conn.Open();
                bResult = true;
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                Trace.WriteLine(e.Message);                
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Must follow a Connect that created m_conn: with m_conn null, the Close call throws
        /// NullReferenceException, which nothing here catches. Resetting the field to null makes
        /// the next Connect build a fresh SqlConnection.
        /// </summary>
        public void Disconnect()
        {
            m_conn.Close();
            m_conn = null;
        }

        public bool SetBinSpaceUsage(ref DBBinData BinData)
        {
            bool bResult = true;
            string strError = "";

            try
            {
                SqlConnection spaceConn = new SqlConnection(MainWindow.m_strDBConnectioString);
                spaceConn.Open();

                SqlCommand   spaceCmd;
                SqlParameter param;
                SqlParameter RetValParam;
                if (MainWindow.m_binMode == BinMode.WM)
                {
                    // WM keys the bin by its GUID string and names the size output @o_MDBSize; the
                    // other two branches key by integer ID and use @o_DatabaseSize, so param must
                    // point at whichever output the chosen branch created.
                    spaceCmd = new SqlCommand("USP_Admin_BinUpdateSpaceUsageByKey", spaceConn);
                    spaceCmd.CommandType = CommandType.StoredProcedure;
                    spaceCmd.CommandTimeout = MainWindow.m_nCommandTimeout;
                    spaceCmd.Parameters.Add("@i_BinGuid", SqlDbType.VarChar, 128);
                    spaceCmd.Parameters["@i_BinGuid"].Value = BinData.BinGUID;
                    param = spaceCmd.Parameters.Add("@o_MDBSize", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    RetValParam = spaceCmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                    RetValParam.Direction = ParameterDirection.Output;
                    // always pass 1, since we want latest database size.
                    spaceCmd.Parameters.Add("@i_UpdateMDBSize", SqlDbType.Bit);
                    spaceCmd.Parameters["@i_UpdateMDBSize"].Value = true;
                }
                else if (MainWindow.m_binMode == BinMode.KC)
                {
                    spaceCmd = new SqlCommand("USP_KC_Admin_BinUpdateSpaceUsageByKey", spaceConn);
                    spaceCmd.CommandType = CommandType.StoredProcedure;
                    spaceCmd.CommandTimeout = MainWindow.m_nCommandTimeout;
                    spaceCmd.Parameters.Add("@i_BinIntID", SqlDbType.Int);
                    // Convert.ToInt32 throws FormatException for text such as a GUID, which the
                    // outer catch turns into false before any command runs.
                    spaceCmd.Parameters["@i_BinIntID"].Value = Convert.ToInt32(BinData.BinGUID);
                    param = spaceCmd.Parameters.Add("@o_DatabaseSize", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    RetValParam = spaceCmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                    RetValParam.Direction = ParameterDirection.Output;
                    // always pass true, since we want latest database size.
                    spaceCmd.Parameters.Add("@i_UpdateDatabaseSizeFlg", SqlDbType.Char, 1);
                    spaceCmd.Parameters["@i_UpdateDatabaseSizeFlg"].Value = 'T';
                }
                else
                {
                    spaceCmd = new SqlCommand("USP_TB_Admin_BinUpdateSpaceUsageByKey", spaceConn);
                    spaceCmd.CommandType = CommandType.StoredProcedure;
                    spaceCmd.CommandTimeout = MainWindow.m_nCommandTimeout;
                    spaceCmd.Parameters.Add("@i_BinIntID", SqlDbType.Int);
                    spaceCmd.Parameters["@i_BinIntID"].Value = Convert.ToInt32(BinData.BinGUID);
                    param = spaceCmd.Parameters.Add("@o_DatabaseSize", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    RetValParam = spaceCmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                    RetValParam.Direction = ParameterDirection.Output;
                    // always pass true, since we want latest database size.
                    spaceCmd.Parameters.Add("@i_UpdateDatabaseSizeFlg", SqlDbType.Char, 1);
                    spaceCmd.Parameters["@i_UpdateDatabaseSizeFlg"].Value = 'T';
                }

                spaceCmd.ExecuteNonQuery();

                // The size output is copied into BinData only when this return code is 0.
                int retVal = Convert.ToInt32(RetValParam.Value);

                if (retVal == 0)       // succeed
                {
                    BinData.BinMDBSize = Convert.ToInt32(param.Value);
                }
                else
                {
                    strError = String.Format("Unknown error.\r\nCode:  {0}", retVal);
                    bResult = false;
                }
                spaceConn.Close();

            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                Trace.WriteLine(e.Message);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Looks up the name of the bin database that holds a binder, using the shared m_conn, so
        /// Connect must have succeeded first. Returns String.Empty when no row matches or on any
        /// error; the caller cannot tell these two cases apart.
        /// </summary>
        public string GetCentralBinDBName(string strBinderGuid)
        {
            string strResult = String.Empty;
            try
            {

                // The text joins Bin to Bin_Binder and filters on the binder given in @i_Bid.
                // The first row the reader returns is used.
                string strQuery = "select BinDBName from Bin b Join Bin_Binder bb on b.BinGuid = bb.BinGuid where bb.Bid = @i_Bid";
                    
                SqlCommand objCmd = new SqlCommand(strQuery, m_conn);
                objCmd.Parameters.Add("@i_Bid", SqlDbType.VarChar, 128);
                // The binder GUID is bound as a parameter rather than spliced into the query text.
                objCmd.Parameters["@i_Bid"].Value = strBinderGuid;

                objCmd.CommandType = CommandType.Text;
                objCmd.CommandTimeout = MainWindow.m_nCommandTimeout;

                SqlDataReader reader = objCmd.ExecuteReader();
                if (reader.Read())
                {
                    // A NULL BinDBName converts to "" through ToString, the same result as finding
                    // no row.
                    strResult = reader["BinDBName"].ToString();
                }
                reader.Close();
                reader = null;
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                GaldalinTrace.WriteException(sqlEx);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }
        /// <summary>
        /// Asks the bin database named by strBinConn, not the central database, whether the binder
        /// still holds trial balance data not yet converted for strLFRGUID. Returns true only when
        /// the procedure's output is 'T'; any other output, and any error caught inside the try,
        /// gives false.
        /// </summary>
        public bool IsUnConvertedTBBinder(string strBinConn, DBBinders.BinderInfo binderInfo, string strBinderGuid,
                                           string strLFRGUID, string strDestBinGUID, ref string strError,
                                           ref string strErrorDetails)
        {
            //check source bin
            SqlConnection binConn = new SqlConnection(strBinConn);
            // Open runs before the try, so a failure to connect is not caught here and reaches the
            // caller as an exception instead of a false result.
            binConn.Open();
            bool bRetVal = true;
            int nErrCode = 0;
            int nSqlErrCode = 0;
            try
            {
                // check if there is new TB in binder not transferred yet with new bin database
                string strQuery = "USP_Bin_CheckIfNonConvertedTBExistsInBinder";

                SqlCommand spCmd = new SqlCommand(strQuery, binConn);
                spCmd.Parameters.Add("@i_Bid", SqlDbType.VarChar, 128);
                spCmd.Parameters["@i_Bid"].Value = strBinderGuid;
                spCmd.Parameters.Add("@i_LfrGuid", SqlDbType.VarChar, 128);
                spCmd.Parameters["@i_LfrGuid"].Value = strLFRGUID;
                SqlParameter unconvertedTBOutput = spCmd.Parameters.Add("@o_NonConvertedTBExists", SqlDbType.Char, 1);
                unconvertedTBOutput.Direction = ParameterDirection.Output;

                spCmd.CommandType = CommandType.StoredProcedure;
                spCmd.CommandTimeout = MainWindow.m_nCommandTimeout;

                spCmd.ExecuteNonQuery();
                // Convert.ToChar on a NULL output (DBNull) throws InvalidCastException, which the
                // generic catch turns into false.
                char strNewTB = Convert.ToChar(unconvertedTBOutput.Value);
                if (strNewTB == 'T')
                    bRetVal = true;
                else
                    bRetVal = false;
            }
            catch (SqlException sqlEx)
            {
                GaldalinTrace.WriteException(sqlEx);
                bRetVal = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                bRetVal = false;
            }
            finally
            {
                // The finally closes binConn on every path through the try, including the error
                // paths.
                binConn.Close();
            }
            return bRetVal;
        }
        /// <summary>
        /// Moves one binder to the destination bin through the mode-specific move procedure on the
        /// shared m_conn, so Connect must come first. Returns 0 on success, otherwise a
        /// DB.DBMoveErrorCode value cast to int. strError and strErrorDetails are written only on
        /// failure, so after a successful move they keep whatever text they held on entry.
        /// </summary>
        public int MoveBinder(DBBinders.BinderInfo binderInfo, string strBinderGuid,
                              string strLFRGUID, string strDestBinGUID, ref string strError,
                              ref string strErrorDetails)
        {
            int     nResult = 0;

            try
            {
                string strQuery;
                SqlCommand spCmd;
                SqlParameter param;
                int retVal;
                if (MainWindow.m_binMode == BinMode.WM)
                {
                    // WM sends the destination as a GUID string in @i_BinGuidDest; KC and the
                    // remaining mode send it as an integer in @i_BinIdDest, parsed from
                    // strDestBinGUID.
                    strQuery = "USP_Admin_BinMoveBinder";
        
                    spCmd = new SqlCommand(strQuery, m_conn);
                    spCmd.Parameters.Add("@i_Bid", SqlDbType.VarChar, 128);
                    spCmd.Parameters["@i_Bid"].Value = strBinderGuid;
                    spCmd.Parameters.Add("@i_LfrGuid", SqlDbType.VarChar, 128);
                    spCmd.Parameters["@i_LfrGuid"].Value = strLFRGUID;
                    spCmd.Parameters.Add("@i_BinGuidDest", SqlDbType.VarChar, 128);
                    spCmd.Parameters["@i_BinGuidDest"].Value = strDestBinGUID;
                    param = spCmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;

                    spCmd.CommandType = CommandType.StoredProcedure;
                    spCmd.CommandTimeout = MainWindow.m_nCommandTimeout;
                }
                else if (MainWindow.m_binMode == BinMode.KC)
                {
                    strQuery = "USP_KC_Admin_BinMoveBinder";

                    spCmd = new SqlCommand(strQuery, m_conn);
                    spCmd.Parameters.Add("@i_Bid", SqlDbType.VarChar, 128);
                    spCmd.Parameters["@i_Bid"].Value = strBinderGuid;
                    spCmd.Parameters.Add("@i_LfrGuid", SqlDbType.VarChar, 128);
                    spCmd.Parameters["@i_LfrGuid"].Value = strLFRGUID;
                    spCmd.Parameters.Add("@i_BinIdDest", SqlDbType.Int);
                    spCmd.Parameters["@i_BinIdDest"].Value = Convert.ToInt32(strDestBinGUID);
                    param = spCmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;

                    spCmd.CommandType = CommandType.StoredProcedure;
                    spCmd.CommandTimeout = MainWindow.m_nCommandTimeout;
                }
                else
                {
                    // Of the binderInfo values read here, only TBGuid reaches the procedure, as
                    // @i_TrialBalanceGuid. A null binderInfo makes these reads throw, which the
                    // generic catch reports as EDBERROR.
                    string strTBIndex = binderInfo.TBIndex;
                    string strTBName = binderInfo.TBName;
                    string strTBGuid = binderInfo.TBGuid;
                    strQuery = "USP_TB_Admin_BinMoveBinder";

                    spCmd = new SqlCommand(strQuery, m_conn);
                    spCmd.Parameters.Add("@i_Bid", SqlDbType.VarChar, 128);
                    spCmd.Parameters["@i_Bid"].Value = strBinderGuid;
                    spCmd.Parameters.Add("@i_LfrGuid", SqlDbType.VarChar, 128);
                    spCmd.Parameters["@i_LfrGuid"].Value = strLFRGUID;
                    spCmd.Parameters.Add("@i_TrialBalanceGuid", SqlDbType.VarChar, 128);
                    spCmd.Parameters["@i_TrialBalanceGuid"].Value = strTBGuid;
                    spCmd.Parameters.Add("@i_BinIdDest", SqlDbType.Int);
                    spCmd.Parameters["@i_BinIdDest"].Value = Convert.ToInt32(strDestBinGUID);
                    param = spCmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;

                    spCmd.CommandType = CommandType.StoredProcedure;
                    spCmd.CommandTimeout = MainWindow.m_nCommandTimeout;
                }

                spCmd.ExecuteNonQuery();

                retVal = Convert.ToInt32(param.Value);
                // The procedure reports expected failures through @o_RetVal instead of raising an
                // error, so a nonzero value is mapped to text here; for example, -9201 becomes
                // "The source and target bin cannot be the same."
                if (retVal != 0)       // error
                {
                    switch(retVal)
                    {
                        case -9201:
                            strError = "The source and target bin cannot be the same.";
                            break;
                        case -9202:
                            // The noun follows the mode: "trial balance" only when m_binMode is
                            // TB, and "binder" in WM and KC.
                            strError = String.Format("The specified {0} does not exist."
                                , MainWindow.m_binMode == BinMode.TB ? "trial balance" : "binder");
                            break;
                        case -9203:
                            strError = String.Format("The source bin does not contain the specified {0}."
                                , MainWindow.m_binMode == BinMode.TB ? "trial balance" : "binder");
                            break;
                        case -9204:
                            strError = "The target bin does not exist.";
                            break;
                        default:
                            strError = String.Format("Unknown error.\r\nCode:  {0}", retVal);
                            break;
                    }
                    // Every nonzero procedure code maps to EOFFICEERROR, and the specific code
                    // survives only in the text; for example, an unlisted -9999 yields "Unknown
                    // error." followed by a line with the code.
                    nResult = (int)DB.DBMoveErrorCode.EOFFICEERROR;
                    strErrorDetails = String.Format("Source:  {0}\r\nError code:  {1}\r\nDescription:  {2}",
                                                    @"USP_Admin_BinMoveBinder",
                                                    nResult,
                                                    strError);
                }

            }
            catch(SqlException sqlEx)
            {
                // Errors the server raises during the call land here instead of on the @o_RetVal
                // path, and map to EDBERROR.
                GaldalinTrace.WriteException(sqlEx);
                GaldalinTrace.WriteLine("MoveBinder() System.Data.SqlClient.SqlException sqlError");
                nResult = (int)DB.DBMoveErrorCode.EDBERROR;
                strError = sqlEx.Message;
                if (sqlEx.Number == 1105)      // error code of migrating primary file group to BinDBName2 (Secondary) file group
                    nResult = (int)DB.DBMoveErrorCode.ETBINTHEPRIMARY;
                // The details carry the SqlException number, severity class, state, procedure and
                // line, so the failure can be located in the server-side code.
                strErrorDetails = String.Format("Source:  {0}\r\nError code:  {1}\r\nMessage:  Msg {2}, Level {3}, State {4}, Procedure {5}, Line {6}\r\nDescription:  {7}",
                    sqlEx.Source, nResult, sqlEx.Number, sqlEx.Class, sqlEx.State, sqlEx.Procedure, sqlEx.LineNumber, strError);
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine("MoveBinder() Exception ex");
                // Any other failure, such as a non-numeric destination ID in KC or TB mode, is
                // reported as EDBERROR with the exception's own source and message.
                nResult = (int)DB.DBMoveErrorCode.EDBERROR;
                strError = ex.Message;
                strErrorDetails = String.Format("Source:  {0}\r\nError code:  {1}\r\nDescription:  {2}",
                    ex.Source, nResult, strError);            
            }

            return nResult;
        }

        /// <summary>
        /// Reads the configuration row for server ID 1 from the mode-specific procedure into
        /// globalData. When no row comes back, nothing changes; in non-WM modes MaxBinders is never
        /// read. On an exception, fields assigned before the failure keep their new values, later
        /// ones keep their old values, and the caller learns of it only through the trace.
        /// </summary>
        public void GetGlobalSettings(ref DBBinGlobalData globalData)
        {
            try
            {
                SqlConnection global_conn = new SqlConnection(MainWindow.m_strDBConnectioString);
                global_conn.Open();

                SqlCommand global_cmd;
                if (MainWindow.m_binMode == BinMode.WM)
                {
                    global_cmd = new SqlCommand("USP_Admin_BinConfigurationSelByKey", global_conn);
                }
                else if (MainWindow.m_binMode == BinMode.KC)
                {
                    global_cmd = new SqlCommand("USP_KC_Admin_BinConfigurationSelByKey", global_conn);
                }
                else
                {
                    global_cmd = new SqlCommand("USP_TB_Admin_BinConfigurationSelByKey", global_conn);
                }
                global_cmd.CommandType = CommandType.StoredProcedure;
                global_cmd.CommandTimeout = MainWindow.m_nCommandTimeout;
                global_cmd.Parameters.Add("@i_ServerId", SqlDbType.Int);
                // The server ID is fixed at 1 rather than taken from globalData.ServerID, which is
                // itself filled from this row.
                global_cmd.Parameters["@i_ServerId"].Value = 1;

                IDataReader dr1 = global_cmd.ExecuteReader();
                if (dr1.Read())
                {
                    globalData.ServerID       = Convert.ToString(dr1["ServerID"]);
                    globalData.ServerName     = Convert.ToString(dr1["ServerName"]);
                    if (MainWindow.m_binMode == BinMode.WM)
                    {
                        // The WM columns are typed booleans, and only WM supplies MaxBinders.
                        globalData.SingleBin      = Convert.ToBoolean(dr1["SingleBin"]);
                        globalData.DBSizeIsLimited= Convert.ToBoolean(dr1["DBSizeIsLimited"]);
                        globalData.MaxBinders     = Convert.ToInt32(dr1["MaxBinders"]);
                        globalData.LastChangedDate= Convert.ToString(dr1["LastChangedDate"]);
                        globalData.ActiveBin      = Convert.ToString(dr1["ActiveBin"]);
                    }
                    else
                    {
                        // The other modes store flags as text; after Trim, only exactly "T" counts
                        // as true, so "F", "t" or the empty string produced from NULL all give
                        // false.
                        globalData.SingleBin = dr1["SingleBinFlg"].ToString().Trim() == "T" ? true : false;
                        globalData.DBSizeIsLimited = dr1["DatabaseSizeIsLimitedFlg"].ToString().Trim() == "T" ? true : false;
                        // The timestamp column differs by mode; in either mode a NULL becomes ""
                        // and makes the LastChangedDate setter throw, ending the read before the
                        // thresholds are set.
                        globalData.LastChangedDate = Convert.ToString(dr1["LastUpdatedDtTm"]);
                        // In these modes the active bin is an integer ID stored as text, matching
                        // how UpdateGlobalSettings parses it back.
                        globalData.ActiveBin = Convert.ToString(dr1["ActiveBinIntID"]);                        
                    }                    
                    // Convert.ToInt32 on a NULL column throws InvalidCastException, so these three
                    // columns need values in every mode for the read to complete.
                    globalData.MaxDBSizeInMB  = Convert.ToInt32(dr1["MaxDBSizeInMB"]);
                    globalData.WarnThreshold  = Convert.ToInt32(dr1["WarnThreshold"]);
                    globalData.AlertThreshold = Convert.ToInt32(dr1["AlertThreshold"]);
                }

                global_conn.Close();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                Trace.WriteLine(e.Message);                
            }
        }

        /// <summary>
        /// Saves ServerID, ActiveBin, both thresholds, DBSizeIsLimited and the updateUnlimited flag
        /// through the mode-specific update procedure on a new connection. No return-code parameter
        /// is read, so only an exception counts as failure, and globalData itself is left
        /// unchanged.
        /// </summary>
        public bool UpdateGlobalSettings(ref DBBinGlobalData globalData, ref string strError,
                                         bool updateUnlimited)
        {
            bool bResult = true;
            try
            {
                SqlConnection gcon = new SqlConnection(MainWindow.m_strDBConnectioString);
                gcon.Open();

                SqlCommand gcmd;
                if (MainWindow.m_binMode == BinMode.WM)
                {
                    gcmd = new SqlCommand("USP_Admin_BinConfigurationUpd", gcon);
                }
                else if (MainWindow.m_binMode == BinMode.KC)
                {
                    gcmd = new SqlCommand("USP_KC_Admin_BinConfigurationUpd", gcon);
                }
                else
                {
                    gcmd = new SqlCommand("USP_TB_Admin_BinConfigurationUpd", gcon);
                }
                gcmd.CommandType = CommandType.StoredProcedure;
                gcmd.CommandTimeout = MainWindow.m_nCommandTimeout;
                gcmd.Parameters.Add("@i_ServerID", SqlDbType.Int);
                // @i_ActiveBin keeps the same name in every mode but changes SQL type: a
                // 128-character string in WM, and an int parsed from the text in the others, where
                // a non-numeric ActiveBin throws FormatException and the save returns false.
                if (MainWindow.m_binMode == BinMode.WM)
                {
                    gcmd.Parameters.Add("@i_ActiveBin", SqlDbType.VarChar, 128);
                    gcmd.Parameters["@i_ActiveBin"].Value = globalData.ActiveBin;
                }
                else
                {
                    gcmd.Parameters.Add("@i_ActiveBin", SqlDbType.Int);
                    gcmd.Parameters["@i_ActiveBin"].Value = Convert.ToInt32(globalData.ActiveBin);
                }
                gcmd.Parameters.Add("@i_WarnThreshold", SqlDbType.Int);
                gcmd.Parameters.Add("@i_AlertThreshold", SqlDbType.Int);
                gcmd.Parameters.Add("@i_AllowUnlimited", SqlDbType.Bit);
                gcmd.Parameters.Add("@i_UpdateUnlimited", SqlDbType.Bit);
                SqlParameter param = gcmd.Parameters.Add("@o_LastChangedDate", SqlDbType.DateTime);
                param.Direction = ParameterDirection.Output;

                gcmd.Parameters["@i_ServerID"].Value      = Convert.ToInt32(globalData.ServerID);
                gcmd.Parameters["@i_WarnThreshold"].Value = globalData.WarnThreshold;
                gcmd.Parameters["@i_AlertThreshold"].Value= globalData.AlertThreshold;
                gcmd.Parameters["@i_AllowUnlimited"].Value= globalData.DBSizeIsLimited;
                gcmd.Parameters["@i_UpdateUnlimited"].Value= updateUnlimited;

                gcmd.ExecuteNonQuery();

                gcon.Close();
            }
            catch(SqlException sqlError)
            {
                GaldalinTrace.WriteException(sqlError);
                // SQL errors are flattened into one multi-line string holding the message, source,
                // number, severity class, state, procedure and line.
                strError = String.Format("{0}\r\nSource:  {1}\r\nMessage:  Msg {2}, Level {3}, State {4}, Procedure {5}, Line {6}",
                                          sqlError.Message,
                                          sqlError.Source, sqlError.Number, sqlError.Class, sqlError.State, sqlError.Procedure, sqlError.LineNumber);
                bResult = false;
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                strError = ex.Message;
                bResult = false;
            }

            return bResult;
        }


        /// <summary>
        /// Reads the maintenance task's scheduled time for the current server from the
        /// scheduled-task helper and stores it in SpaceCalculationStartTime; no database connection
        /// is used. A null time is stored as DateTime.MinValue, and on an exception the field keeps
        /// its earlier value, by default today at 03:00.
        /// </summary>
        public void GetBinMaintenanceJobSchedule(ref DBBinGlobalData globalData)
        {
            try
            {
                SchTask.CBinMaintenanceSchTask objSchTask = new SchTask.CBinMaintenanceSchTask();
                // The file-room environment passed to the helper is FRNP when the MainWindow flag
                // is set and FRTest otherwise; UpdateBinMaintenanceJobSchedule makes the same
                // choice with the same server name.
                Galdalin.Engagement.Data.Enums.FileRoom frEnvironment = MainWindow.m_bCitrix ? Galdalin.Engagement.Data.Enums.FileRoom.FRNP : Galdalin.Engagement.Data.Enums.FileRoom.FRTest;
                DateTime? dt = objSchTask.GetSchTime(MainWindow.m_strServerName,frEnvironment);
                globalData.SpaceCalculationStartTime = dt.HasValue?dt.Value:DateTime.MinValue;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                Trace.WriteLine(e.Message);                
                Trace.WriteLine(e.ToString());

            }
        }

        /// <summary>
        /// Hands strStartTime to the scheduled-task helper for the current server and environment.
        /// Returns true unless the helper throws; a SqlException puts the detailed multi-line text
        /// in strError, and any other exception puts its message there.
        /// </summary>
        public bool UpdateBinMaintenanceJobSchedule(string strStartTime, int nInterval, ref string strError)
        {
            bool bResult = true;
            try
            {
                SchTask.CBinMaintenanceSchTask objSchTask = new SchTask.CBinMaintenanceSchTask();
                Galdalin.Engagement.Data.Enums.FileRoom frEnvironment;
                if (MainWindow.m_bCitrix)
                    frEnvironment = Galdalin.Engagement.Data.Enums.FileRoom.FRNP;
                else
                    frEnvironment = Galdalin.Engagement.Data.Enums.FileRoom.FRTest;
                objSchTask.ChangeTime(strStartTime, MainWindow.m_strServerName, frEnvironment);
            }
            catch(SqlException sqlError)
            {
                GaldalinTrace.WriteException(sqlError);
                strError = String.Format("{0}\r\nSource:  {1}\r\nMessage:  Msg {2}, Level {3}, State {4}, Procedure {5}, Line {6}",
                                          sqlError.Message,
                                          sqlError.Source, sqlError.Number, sqlError.Class, sqlError.State, sqlError.Procedure, sqlError.LineNumber);
                bResult = false;
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                strError = ex.Message;
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Runs the mode-specific scalar function and stores its integer result in nEdition. On any
        /// failure, including a NULL result that makes Convert.ToInt32 throw InvalidCastException,
        /// nEdition keeps the caller's value, so callers should preset a fallback.
        /// </summary>
        public void GetSQLServerEdition(ref int nEdition)
        {
            try
            {
                SqlConnection econ = new SqlConnection(MainWindow.m_strDBConnectioString);
                econ.Open();

                SqlCommand ecmd;
                if (MainWindow.m_binMode == BinMode.WM)
                {
                    ecmd = new SqlCommand("SELECT dbo.UF_Admin_SQLServerEdition()", econ);
                }
                else if (MainWindow.m_binMode == BinMode.KC)
                {
                    ecmd = new SqlCommand("SELECT dbo.UF_KC_Admin_SQLServerEdition()", econ);
                }
                else
                {
                    ecmd = new SqlCommand("SELECT dbo.UF_TB_Admin_SQLServerEdition()", econ);
                }
                ecmd.CommandType = CommandType.Text;
                ecmd.CommandTimeout = MainWindow.m_nCommandTimeout;

                nEdition = Convert.ToInt32(ecmd.ExecuteScalar());

                econ.Close();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                Trace.WriteLine(e.Message);  
            }
        }

        public void GetSQLSeverVersion(ref string strVersion)
        {
            try
            {
                SqlConnection econ = new SqlConnection(MainWindow.m_strDBConnectioString);
                econ.Open();

                SqlCommand ecmd;
                ecmd = new SqlCommand("select @@version as version", econ);
                ecmd.CommandType = CommandType.Text;
                ecmd.CommandTimeout = MainWindow.m_nCommandTimeout;

                string sTemp = ecmd.ExecuteScalar().ToString();
                sTemp = sTemp.Substring(21);
                // Trimming after the cut keeps extra spaces before the token from shifting the
                // four characters taken next.
                sTemp = sTemp.TrimStart(new Char[]{' '});
                strVersion = sTemp.Substring(0, 4);

                econ.Close();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                Trace.WriteLine(e.Message);  
            }
        }

        public bool UpdateBinStatistics(string strBinGUID,
                                        ref string strError)
        {
            bool bResult = true;

            try
            {
                SqlConnection con = new SqlConnection(MainWindow.m_strDBConnectioString);
                con.Open();

                SqlCommand cmd;
                if (MainWindow.m_binMode == BinMode.WM)
                {
                    cmd = new SqlCommand("USP_Admin_BinUpdateStatistics", con);
                    cmd.Parameters.Add("@i_BinGuid", SqlDbType.VarChar, 128);
                    cmd.Parameters["@i_BinGuid"].Value = strBinGUID;
                }
                else if (MainWindow.m_binMode == BinMode.KC)
                {
                    cmd = new SqlCommand("USP_KC_Admin_BinUpdateStatistics", con);
                    cmd.Parameters.Add("@i_BinId", SqlDbType.Int);
                    cmd.Parameters["@i_BinId"].Value = Convert.ToInt32(strBinGUID);
                }
                else
                {
                    cmd = new SqlCommand("USP_TB_Admin_BinUpdateStatistics", con);
                    cmd.Parameters.Add("@i_BinId", SqlDbType.Int);
                    cmd.Parameters["@i_BinID"].Value = Convert.ToInt32(strBinGUID);
                }
                cmd.Parameters.Add("@i_SampleLevel", SqlDbType.Int);
                cmd.Parameters["@i_SampleLevel"].Value = 2;     // default to 20% sample
                SqlParameter RetValParam = cmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                RetValParam.Direction = ParameterDirection.Output;

                cmd.CommandType = CommandType.StoredProcedure;
                // Allows thirty times the normal timeout; for example, 60 seconds becomes 1800. A
                // base of 0 stays 0, which SqlCommand treats as no time limit.
                cmd.CommandTimeout = MainWindow.m_nCommandTimeout * 30;

                cmd.ExecuteNonQuery();

                int retVal = Convert.ToInt32(RetValParam.Value);
                if (retVal != 0)       // error
                {
                    strError = String.Format("Unknown error.\r\nCode;  {0}", retVal);
                    bResult = false;
                }

                con.Close();
            }
            catch(SqlException sqlError)
            {
                GaldalinTrace.WriteException(sqlError);
                strError = String.Format("{0}\r\nSource:  {1}\r\nMessage:  Msg {2}, Level {3}, State {4}, Procedure {5}, Line {6}",
                                          sqlError.Message,
                                          sqlError.Source, sqlError.Number, sqlError.Class, sqlError.State, sqlError.Procedure, sqlError.LineNumber);
                bResult = false;
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                strError = ex.Message;
                bResult = false;
            }

            return bResult;
        }

        public bool CheckBinStatisticsStatus(string strBinGUID,
                                             ref bool   bUpdate,
                                             ref string strError)
        {
            bool bResult = true;

            try
            {
                SqlConnection con = new SqlConnection(MainWindow.m_strDBConnectioString);
                con.Open();

                SqlCommand cmd;
                if (MainWindow.m_binMode == BinMode.WM)
                {
                    cmd = new SqlCommand("USP_Admin_BinCheckStatisticsStatus", con);
                    cmd.Parameters.Add("@i_BinGuid", SqlDbType.VarChar, 128);
                    cmd.Parameters["@i_BinGuid"].Value = strBinGUID;
                }
                else if (MainWindow.m_binMode == BinMode.KC)
                {
                    cmd = new SqlCommand("USP_KC_Admin_BinCheckStatisticsStatus", con);
                    cmd.Parameters.Add("@i_BinId", SqlDbType.Int);
                    cmd.Parameters["@i_BinId"].Value = Convert.ToInt32(strBinGUID);
                }
                else
                {
                    cmd = new SqlCommand("USP_TB_Admin_BinCheckStatisticsStatus", con);
                    cmd.Parameters.Add("@i_BinId", SqlDbType.Int);
                    cmd.Parameters["@i_BinId"].Value = Convert.ToInt32(strBinGUID);
                }
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = MainWindow.m_nCommandTimeout;

                SqlParameter NeedUpdateParam = cmd.Parameters.Add("@o_NeedUpdate", SqlDbType.Bit);
                NeedUpdateParam.Direction = ParameterDirection.Output;

                SqlParameter RetValParam = cmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                RetValParam.Direction = ParameterDirection.Output;

                cmd.ExecuteNonQuery();

                // bUpdate is written before @o_RetVal is checked, so it is set even when the call
                // then returns false. A NULL output makes Convert.ToBoolean throw
                // InvalidCastException, which leaves bUpdate unchanged and the result false.
                bUpdate = Convert.ToBoolean(NeedUpdateParam.Value);

                int retVal = Convert.ToInt32(RetValParam.Value);
                if (retVal != 0)       // error
                {
                    strError = String.Format("Unknown error.\r\nCode;  {0}", retVal);
                    bResult = false;
                }

                con.Close();
            }
            catch(SqlException sqlError)
            {
                GaldalinTrace.WriteException(sqlError);
                strError = String.Format("{0}\r\nSource:  {1}\r\nMessage:  Msg {2}, Level {3}, State {4}, Procedure {5}, Line {6}",
                                          sqlError.Message,
                                          sqlError.Source, sqlError.Number, sqlError.Class, sqlError.State, sqlError.Procedure, sqlError.LineNumber);
                bResult = false;
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                strError = ex.Message;
                bResult = false;
            }

            return bResult;
        }
    }
}
