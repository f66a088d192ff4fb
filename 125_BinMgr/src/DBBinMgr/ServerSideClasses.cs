/*
 * Reads and changes bin records on the Office Server for the bin manager window, and looks up
 * staff names. Create and delete go through a bin manager client that a factory builds for the
 * server named in MainWindow. Listing, editing, setting the active bin and name checks open a SQL
 * connection with the inherited Connect, run a stored procedure chosen by MainWindow.m_binMode,
 * and close it with Disconnect. The bin and staff methods catch exceptions, trace them and report
 * failure through their return value, most also through a ref error string. Server name, timeout,
 * file room flag and bin mode are read from static MainWindow fields on every call.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.BinManager;
using Galdalin.Engagement.BL.Features.BinManager.Models;
using Galdalin.Engagement.Data.Enums;
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

namespace DBBinMgr {
    /// <summary>
    /// Bin operations for the bin manager: client calls for create and delete, stored procedures on
    /// the inherited connection for the rest.
    /// </summary>
    public class DBBins : BinDatabase {

        /// <summary>
        /// Built once in the constructor; each create or delete asks it for a new client bound to
        /// the current MainWindow server name.
        /// </summary>
        private readonly IBinManagerClientFactory _binManagerClientFactory;

        public DBBins() {
            _binManagerClientFactory = new BinManagerClientFactory();
        }

        /// <summary>
        /// Asks the bin manager service to delete the bin; returns true with an empty error, or
        /// false with the exception message.
        /// </summary>
        public bool DeleteBin(ApplicationType applicationType, string strBinGuid, ref string strError) {
            try {
                // The using block disposes the client even when DeleteBin throws, before the catch
                // runs.
                using(var client = _binManagerClientFactory.BinManagerClient(BinMgr.MainWindow.m_strServerName)) {
                    var command = new DeleteBinCommandModel {
                        ApplicationType = applicationType,
                        Id = strBinGuid,
                        FileRoom = BinMgr.MainWindow.m_bCFR ? FileRoom.Central : FileRoom.Local
                    };
                    client.DeleteBin(command);
                }

                // Cleared on success so the caller never shows error text left from an earlier
                // call.
                strError = string.Empty;
                return true;
            } catch(SqlException e) {
                strError = e.Message;
                GaldalinTrace.WriteException(e);
            } catch(Exception e) {
                strError = e.Message;
                GaldalinTrace.WriteException(e);
            }

            return false;
        }

        /// <summary>
        ///    Lists the bins on the Office Server.
        /// </summary>
        /// <param name="arBins">
        ///    An array of DBBins.DBBinData objects.
        /// </param>
        /// <returns>Number of items in the list or -1 if unsuccessful.</returns>
        public int GetBins(ref ArrayList arBins) {
            int nRetVal;

            try {
                // Cleared first so the list holds only rows from this call, even when the
                // connection then fails.
                arBins.Clear();

                if(!this.Connect()) {
                    return -1;
                }

                SqlCommand cmd;
                // Any mode other than WM and KC falls through to the TB procedure, here and in the
                // other methods.
                if(BinMgr.MainWindow.m_binMode == BinMgr.BinMode.WM) {
                    cmd = new SqlCommand("USP_Admin_BinSelAll", m_conn);
                } else {
                    if(BinMgr.MainWindow.m_binMode == BinMgr.BinMode.KC) {
                        cmd = new SqlCommand("USP_KC_Admin_BinSelAll", m_conn);
                    } else {
                        cmd = new SqlCommand("USP_TB_Admin_BinSelAll", m_conn);
                    }
                }
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;
                IDataReader dr = cmd.ExecuteReader();

                int nAddDBSize;
                int nUpdateDBSize;
                int nToSpillDBSize;

                while(dr.Read()) {
                    DBBins.DBBinData bin = new DBBinData();

                    // WM rows carry the GUID, server, dates, flags and binder limit; rows from
                    // other modes read BinIntID into BinGUID and leave those other fields at their
                    // defaults.
                    if(BinMgr.MainWindow.m_binMode == BinMgr.BinMode.WM) {
                        bin.BinGUID = dr["BinGuid"].ToString();
                        bin.BinName = dr["BinName"].ToString();
                        bin.BinDBName = dr["BinDBName"].ToString();
                        bin.BinServerGUID = dr["ServerGUID"].ToString();
                        bin.BinPath = dr["Path"].ToString();
                        bin.BinCreateDateTime = dr["CreateDateTime"].ToString();
                        bin.BinLastChangedDate = Convert.ToDateTime(dr["LastChangedDate"]);
                        bin.BinDBFlag = Convert.ToInt16(dr["DBFlag"]);
                        bin.BinMDBSize = Convert.ToInt32(dr["MDBSize"]);
                        bin.BinMaxBinders = Convert.ToInt32(dr["MaxBinders"]);
                        // Convert.ToBoolean on a string accepts only "True" or "False" text, so
                        // any other column text throws and ends the whole listing.
                        bin.BinOffline = Convert.ToBoolean(dr["Offline"].ToString());
                        bin.BinFull = Convert.ToBoolean(dr["Full"].ToString());
                        bin.BinBinderCount = Convert.ToInt64(dr["BinderCount"]);
                        bin.SpillThresholdPercent = 0;
                    } else {
                        bin.BinGUID = dr["BinIntID"].ToString();
                        bin.BinName = dr["BinName"].ToString();
                        bin.BinMDBSize = Convert.ToInt32(dr["MDBSize"]);
                        // In the non-WM modes Full is a character flag: only "T", after trimming,
                        // means full.
                        bin.BinFull = (dr["Full"].ToString().Trim() == "T" ? true : false);
                        bin.BinBinderCount = Convert.ToInt32(dr["BinderCount"]);
                        bin.BinDBName = dr["BinDBName"].ToString();
                        bin.BinPath = dr["Path"].ToString();
                    }

                    nAddDBSize = 0;
                    nUpdateDBSize = 0;
                    nToSpillDBSize = 0;
                    // Space usage is recomputed only while MainWindow asks for it; the flag is
                    // cleared after the full pass, so later listings skip the update until it is
                    // set again.
                    if(BinMgr.MainWindow.m_bUpdateBinSpaceUsage) {
                        SetBinSpaceUsage(ref bin);
                    }

                    // Caps adds at a percentage of the binder limit and moves the excess into the
                    // spill total; with 80 percent of 1000 binders the cap is 800, so 950 adds
                    // would store 800 and spill 150.
                    int nMaxAdds = Convert.ToInt32((bin.AddThresholdPercent / 100.0) * bin.BinMaxBinders);
                    if(nMaxAdds < nAddDBSize) {
                        nToSpillDBSize = nToSpillDBSize + (nAddDBSize - nMaxAdds);
                        nAddDBSize = nMaxAdds;
                    }

                    // Same cap for updates, adding its excess to whatever spill the add check
                    // produced.
                    int nMaxUpdates = Convert.ToInt32((bin.UpdateThresholdPercent / 100.0) * bin.BinMaxBinders);
                    if(nMaxUpdates < nUpdateDBSize) {
                        nToSpillDBSize = nToSpillDBSize + (nUpdateDBSize - nMaxUpdates);
                        nUpdateDBSize = nMaxUpdates;
                    }

                    bin.AddUsedSpace = nAddDBSize;
                    bin.UpdateUsedSpace = nUpdateDBSize;
                    bin.SpillUsedSpace = nToSpillDBSize;

                    // Each bin's binder list is loaded into its own m_arBinders before the bin is
                    // added.
                    DBBinders bins = new DBBinders();
                    bins.GetBinders(bin.BinGUID, ref bin.m_arBinders);

                    arBins.Add(bin);
                }
                this.Disconnect();

                // Sorted by BinNameComparer so the caller gets bins in name order; a single bin
                // needs no sort.
                if(arBins.Count > 1) {
                    IComparer myComparer = new BinMgr.BinNameComparer();
                    arBins.Sort(myComparer);
                }

                if(BinMgr.MainWindow.m_bUpdateBinSpaceUsage) {
                    BinMgr.MainWindow.m_bUpdateBinSpaceUsage = false;
                }

                // The count returned equals the number of rows read, since each row adds one bin.
                nRetVal = arBins.Count;
            } catch(Exception e) {
                GaldalinTrace.WriteException(e);
                Trace.WriteLine(e.Message);
                return 0;
            }
            return nRetVal;
        }

        public bool CreateBin(ApplicationType applicationType, string strBinGuid, string strBinName, string strBinPath, bool setAsActiveBin, ref string strError) {
            try {
                using(var client = _binManagerClientFactory.BinManagerClient(BinMgr.MainWindow.m_strServerName)) {
                    var command = new CreateBinCommandModel {
                        ApplicationType = applicationType,
                        BinGuid = Guid.Parse(strBinGuid),
                        BinName = strBinName,
                        BinPath = strBinPath,
                        SetAsActiveBin = setAsActiveBin,
                        FileRoom = BinMgr.MainWindow.m_bCFR ? FileRoom.Central : FileRoom.Local
                    };
                    client.CreateBin(command);
                }

                strError = string.Empty;
                return true;
            } catch(SqlException e) {
                strError = e.Message;
                GaldalinTrace.WriteException(e);
            } catch(Exception e) {
                strError = e.Message;
                GaldalinTrace.WriteException(e);
            }

            return false;
        }

        /// <summary>
        /// Updates name, binder limit, offline and full flags, returning false with a message for a
        /// failed connection, a stored procedure error code or an exception.
        /// </summary>
        public bool EditBin(string strBinGUID, string strBinName, int nMaxBinders, bool bOffline, bool bFull, DateTime dtLastChangedDate, ref string strError) {
            bool bRetVal = true;
            try {
                bRetVal = this.Connect();
                if(!bRetVal) {
                    strError = string.Format("Unable to connect to the Office Server [{0}].  Please try again.", BinMgr.MainWindow.m_strServerName);
                    return bRetVal;
                }

                SqlCommand cmd;
                // WM keys the bin by its GUID string; the other modes need the id as an integer,
                // and a non-numeric id makes Convert.ToInt32 throw, which ends up in the general
                // catch.
                if(BinMgr.MainWindow.m_binMode == BinMgr.BinMode.WM) {
                    cmd = new SqlCommand("USP_Admin_BinUpdateBinProperties", m_conn);
                    cmd.Parameters.Add("@i_BinGuid", SqlDbType.VarChar, 128);
                    cmd.Parameters["@i_BinGuid"].Value = strBinGUID;
                } else if(BinMgr.MainWindow.m_binMode == BinMgr.BinMode.KC) {
                    cmd = new SqlCommand("USP_KC_Admin_BinUpdateBinProperties", m_conn);
                    cmd.Parameters.Add("@i_BinId", SqlDbType.Int);
                    cmd.Parameters["@i_BinId"].Value = Convert.ToInt32(strBinGUID);
                } else {
                    cmd = new SqlCommand("USP_TB_Admin_BinUpdateBinProperties", m_conn);
                    cmd.Parameters.Add("@i_BinId", SqlDbType.Int);
                    cmd.Parameters["@i_BinId"].Value = Convert.ToInt32(strBinGUID);
                }

                cmd.Parameters.Add("@i_BinName", SqlDbType.VarChar, 256);
                cmd.Parameters.Add("@i_MaxBinders", SqlDbType.Int);
                cmd.Parameters.Add("@i_Offline", SqlDbType.Bit);
                cmd.Parameters.Add("@i_Full", SqlDbType.Bit);
                // The caller's last-read change date goes in with the update; result code -9282
                // reports that the bin was changed in another session.
                SqlParameter pLastChangedDate = cmd.Parameters.Add("@o_LastChangedDate", SqlDbType.DateTime);
                pLastChangedDate.Direction = ParameterDirection.InputOutput;
                SqlParameter pRetVal = cmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                pRetVal.Direction = ParameterDirection.Output;

                cmd.Parameters["@i_BinName"].Value = strBinName;
                cmd.Parameters["@i_MaxBinders"].Value = nMaxBinders;
                cmd.Parameters["@i_Offline"].Value = bOffline;
                cmd.Parameters["@i_Full"].Value = bFull;
                cmd.Parameters["@o_LastChangedDate"].Value = dtLastChangedDate;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;

                cmd.ExecuteNonQuery();
                int result = Convert.ToInt32(pRetVal.Value);
                // Only 0 keeps the true result; each known code gets its own message and any other
                // code is shown as unknown with its number.
                switch(result) {
                    case 0:
                        break;
                    case -9282:
                        strError = "The bin properties have been changed in another Bin Manager session.  Please refresh the data and try again.";
                        bRetVal = false;
                        break;
                    case -9281:
                        strError = "The bin does not exist.  Please refresh the data and try again.";
                        bRetVal = false;
                        break;
                    default:
                        strError = string.Format("Unknown error.\r\nCode;  {0}", result);
                        bRetVal = false;
                        break;
                }

                this.Disconnect();
            } catch(SqlException se) {
                GaldalinTrace.WriteException(se);
                // SQL failures report the server's message with its number, severity, state,
                // procedure and line so the cause can be traced.
                strError = string.Format("{0}\r\nSource:  {1}\r\nMessage:  Msg {2}, Level {3}, State {4}, Procedure {5}, Line {6}",
                    se.Message, se.Source, se.Number, se.Class, se.State, se.Procedure, se.LineNumber);
                bRetVal = false;
            } catch(Exception e) {
                GaldalinTrace.WriteException(e);
                strError = e.Message;
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Makes the given bin the active one through the mode's stored procedure; a nonzero result
        /// code becomes a message and false.
        /// </summary>
        public bool SetActiveBin(string strBinGUID, ref string strError) {
            bool bRetVal = true;
            try {
                bRetVal = this.Connect();
                if(!bRetVal) {
                    strError = string.Format("Unable to connect to the Office Server [{0}].  Please try again.", BinMgr.MainWindow.m_strServerName);
                    return bRetVal;
                }

                SqlCommand cmd;
                if(BinMgr.MainWindow.m_binMode == BinMgr.BinMode.WM) {
                    cmd = new SqlCommand("USP_Admin_BinSetActiveBin", m_conn);
                    cmd.Parameters.Add("@i_BinGuid", SqlDbType.VarChar, 128);
                    cmd.Parameters["@i_BinGuid"].Value = strBinGUID;
                } else if(BinMgr.MainWindow.m_binMode == BinMgr.BinMode.KC) {
                    cmd = new SqlCommand("USP_KC_Admin_BinSetActiveBin", m_conn);
                    cmd.Parameters.Add("@i_BinIntID", SqlDbType.Int);
                    cmd.Parameters["@i_BinIntID"].Value = Convert.ToInt32(strBinGUID);
                } else {
                    cmd = new SqlCommand("USP_TB_Admin_BinSetActiveBin", m_conn);
                    cmd.Parameters.Add("@i_BinIntID", SqlDbType.Int);
                    cmd.Parameters["@i_BinIntID"].Value = Convert.ToInt32(strBinGUID);
                }

                SqlParameter pRetVal = cmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                pRetVal.Direction = ParameterDirection.Output;
                // Always sent as false, so this call never asks the procedure to set the primary
                // bin creation time.
                cmd.Parameters.Add("@i_SetPrimaryBinCreationTime", SqlDbType.Bit);
                cmd.Parameters["@i_SetPrimaryBinCreationTime"].Value = false;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;
                cmd.ExecuteNonQuery();

                int nResult = Convert.ToInt32(pRetVal.Value);
                // Codes -9271 to -9275 have their own messages; the bRetVal assignment after the
                // switch makes every nonzero code a failure.
                if(nResult != 0) {
                    switch(nResult) {
                        case -9271:
                            strError = "The bin does not exist.  Please refresh the data and try again.";
                            break;
                        case -9272:
                            strError = "The space used by the bin exceeds the maximum primary bin level.";
                            break;
                        case -9273:
                            strError = "Timeout expired while retrieving bin configuration data from the Office Server.  Please try again.";
                            break;
                        case -9274:
                            strError = "Unable to set the primary bin.";
                            break;
                        case -9275:
                            strError = "Another primary bin is being created.  Please try again later.";
                            break;
                        default:
                            strError = string.Format("Unknown error.\r\nCode:  {0}", nResult);
                            break;
                    }
                    bRetVal = false;
                }

                this.Disconnect();
            } catch(SqlException se) {
                GaldalinTrace.WriteException(se);
                strError = string.Format("{0}\r\nSource:  {1}\r\nMessage:  Msg {2}, Level {3}, State {4}, Procedure {5}, Line {6}",
                    se.Message, se.Source, se.Number, se.Class, se.State, se.Procedure, se.LineNumber);
                // Error message if primary bin threshold has been exceeded has changed.
                if(strError.Contains("Database Size Has Exceeded Primary Bin Threshold")) {
                    strError = "The space used by the bin exceeds the maximum primary bin level.";
                }
                bRetVal = false;
            } catch(Exception e) {
                GaldalinTrace.WriteException(e);
                strError = e.Message;
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Reports success in the return value and the name check in bUnique; a caller must check
        /// the return first, since bUnique stays true when the query fails.
        /// </summary>
        public bool VerifyUniqueBinName(string strBinName, ref bool bUnique, ref string strError) {
            bool bRetVal = true;
            // Assumed unique until a matching row is found.
            bUnique = true;

            try {
                bRetVal = this.Connect();
                if(!bRetVal) {
                    strError = string.Format("Unable to connect to the Office Server [{0}].  Please try again.",
                        BinMgr.MainWindow.m_strServerName);
                    return bRetVal;
                }

                SqlCommand cmd;
                if(BinMgr.MainWindow.m_binMode == BinMgr.BinMode.WM) {
                    cmd = new SqlCommand("USP_Admin_BinSelAll", m_conn);
                } else if(BinMgr.MainWindow.m_binMode == BinMgr.BinMode.KC) {
                    cmd = new SqlCommand("USP_KC_Admin_BinSelAll", m_conn);
                } else {
                    cmd = new SqlCommand("USP_TB_Admin_BinSelAll", m_conn);
                }

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;
                IDataReader dr = cmd.ExecuteReader();

                // Both names are upper-cased, so "Bin A" and "bin a" count as the same name; the
                // loop stops at the first match.
                while(dr.Read()) {
                    string strCompBinName = dr["BinName"].ToString().ToUpper();
                    if(strBinName.ToUpper() == strCompBinName) {
                        bUnique = false;
                        break;
                    }
                }
                this.Disconnect();
            } catch(SqlException se) {
                GaldalinTrace.WriteException(se);
                strError = string.Format("{0}\r\nSource:  {1}\r\nMessage:  Msg {2}, Level {3}, State {4}, Procedure {5}, Line {6}",
                    se.Message, se.Source, se.Number, se.Class, se.State, se.Procedure, se.LineNumber);
                bRetVal = false;
            } catch(Exception e) {
                GaldalinTrace.WriteException(e);
                strError = e.Message;
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Reads the local server's name, title and main flag using the given connection string
        /// instead of the default connection.
        /// </summary>
        public bool GetOfficeServerInfo(ref string strServerName, ref string strTitle, ref bool bMOS, string conString) {

            bool bRetVal = true;

            try {
                bRetVal = this.Connect(conString);
                if(!bRetVal) {
                    return false;
                }

                // A plain query, not a stored procedure, limited to rows whose LocalFlag is 1.
                SqlCommand cmd = new SqlCommand("Select ServerName, title, mainflag  from CFRServer where LocalFlag = 1", m_conn);
                cmd.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;

                SqlDataReader dr = cmd.ExecuteReader();
                // With several matching rows the last one wins; with none, the ref values keep
                // what the caller passed.
                while(dr.Read()) {
                    strServerName = dr.GetSqlString(0).ToString();
                    strTitle = dr.GetSqlString(1).ToString();
                    bMOS = dr.GetBoolean(2);
                }

                this.Disconnect();
            } catch(Exception e) {
                GaldalinTrace.WriteException(e);
                Trace.WriteLine(e.Message);
                return true;
            }
            return true;
        }
    }

    /// <summary>
    /// Staff lookups on the Office Server through the inherited connection.
    /// </summary>
    public class DBStaff : BinDatabase {

        public DBStaff() {
        }

        /// <summary>
        /// Builds a display name from the staff record's first, middle and last names.
        /// </summary>
        public bool GetStaffName(string strStaffGUID, ref string strStaffName, ref string strError) {
            bool bRetVal = true;

            try {
                bRetVal = this.Connect();
                if(!bRetVal) {
                    strError = string.Format("Unable to retrieve staff information on the Office Server [{0}].",
                                          BinMgr.MainWindow.m_strServerName);
                    return bRetVal;
                }

                SqlCommand cmd = new SqlCommand("USP_StaffSelByKey", m_conn);
                cmd.Parameters.Add("@staffguid", SqlDbType.VarChar, 128);
                cmd.Parameters["@staffguid"].Value = strStaffGUID;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;

                IDataReader dr = cmd.ExecuteReader();

                // Only the first row is used; when no row matches, the name is left as passed and
                // the method still returns true.
                if(dr.Read()) {
                    string strFName, strMName, strLName;
                    strLName = dr["lastname"].ToString();
                    strFName = dr["firstname"].ToString();
                    strMName = dr["middlename"].ToString();
                    // Keeps single spacing: "Ann", "B", "Lee" gives "Ann B Lee", and an empty
                    // middle name gives "Ann Lee".
                    if(strMName.Length > 0) {
                        strMName = string.Format(" {0} ", strMName);
                    } else {
                        strMName = " ";
                    }
                    strStaffName = string.Format("{0}{1}{2}", strFName, strMName, strLName);
                }

                this.Disconnect();
            } catch(SqlException se) {
                GaldalinTrace.WriteException(se);
                strError = se.Message;
                bRetVal = false;
            } catch(Exception e) {
                GaldalinTrace.WriteException(e);
                strError = e.Message;
                bRetVal = false;
            }
            return bRetVal;
        }
    }
}
