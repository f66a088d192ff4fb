using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;


using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.DataAccess
{
    /// <summary>
    /// The main wrapper for galdalin functionality
    /// </summary>
    public partial class DBAccessMgr
    {
        /// <summary>
        /// Resource manager
        /// </summary>
        readonly GaldalinResManager resMgr;

        /// <summary>
        /// Construct
        /// </summary>
        public DBAccessMgr()
        {
            // Timing wrapper used by every public data method; it is disposed when the block
            // exits, including on exceptions.
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
               
                // Default connect timeout is 60 seconds. ConnectToDB puts it into "Connect
                // Timeout", so it limits only opening the connection, not how long a command may
                // run.
                TimeOutSecond = 60;
                // Error boxes are off by default, so failures reach the user only through the
                // returned bool, strErrMsg and the trace log.
                DisplayErrorMsg = false;
                resMgr = new GaldalinResManager(
                    "Galdalin.Engagement.DataAccess.GaldalinResources",
                    System.Reflection.Assembly.GetExecutingAssembly());
            }
        }

        /// <summary>
        /// Time out for SQL connection
        /// </summary>
        public int TimeOutSecond { get; set; }

        /// <summary>
        /// If show error message box
        /// </summary>
        public bool DisplayErrorMsg { get; set; }

        /// <summary>
        /// Open a database connection using Admin credentials
        /// </summary>
        /// <param name="sqlCon">out sqlconnection</param>
        /// <param name="strErrMsg">out error message</param>
        /// <returns>if the connection is successful</returns>
        public bool ConnectToDB(string strServerName, string strDbName, ref SqlConnection sqlCon, out string strErrMsg)
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                strErrMsg = "";
                // Server name is combined with the fixed instance name SelvarenEngagement. For
                // example, server "HOST" gives data source "HOST\SelvarenEngagement". The password is
                // looked up for each server name, so every server can have its own.
                String strServerConn = string.Format("packet size=4096;user id=se;password={0};data source=\"{1}\\SelvarenEngagement\";persist security info=False;initial catalog={2};Connect Timeout={3}",
                    DBPasswordManager.GetPassword(strServerName), strServerName, strDbName, TimeOutSecond);
                sqlCon.ConnectionString = strServerConn;
                // Open throws if the server or database cannot be reached. This method therefore
                // either returns true or throws, and strErrMsg is always left empty.
                sqlCon.Open();
                return true;
            }
        }

        /// <summary>
        /// Execute SQL with database connection opened by Admin credentials 
        /// against the specified database and server.
        /// </summary>
        /// <param name="strServerName">server name</param>
        /// <param name="strDBName">database name</param>
        /// <param name="sqlCom">The Command</param>
        /// <param name="myDataSet">out put data set</param>
        /// <param name="strErrMsg">out put error message</param>
        /// <returns>If successful</returns>
        public bool ExecuteCommandSQL(string strServerName, string strDBName, ref SqlCommand sqlCom, ref DataSet myDataSet, out string strErrMsg)
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                strErrMsg = "";
                try
                {
                    // Clear removes rows but keeps existing tables and columns. Fill then adds
                    // rows into those same tables, so a reused DataSet must have a compatible
                    // schema. A null DataSet throws here and the method returns false.
                    myDataSet.Clear();
                }
                catch (Exception e)
                {
                    strErrMsg = e.Message;
                    _DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
                    return false;
                }
                SqlConnection mysqlcon = new SqlConnection();
                // The connection is opened outside the try block, so a connection failure reaches
                // the caller as an exception instead of a false return.
                ConnectToDB(strServerName, strDBName, ref mysqlcon, out strErrMsg);
                try
                {
                    // The caller's command keeps this connection after the call returns. By then
                    // the connection is already closed.
                    sqlCom.Connection = mysqlcon;
                    SqlDataAdapter myDataAdapter = new SqlDataAdapter();
                    myDataAdapter.SelectCommand = sqlCom;
                    myDataAdapter.Fill(myDataSet);
                    // The connection is closed before the time conversion because the conversion
                    // only touches the DataSet held in memory.
                    mysqlcon.Close();

                    // Only the first table of the DataSet is converted. Rows from any later result
                    // sets keep server times.
                    ConvertDateTimeToLocal(myDataSet);
                    return true;
                }
                catch (Exception e)
                {
                    strErrMsg = e.Message;
                    _DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
                    return false;
                }
            }
        }

        /// <summary>
        /// Execute SQL with database connection opened by Admin credentials 
        /// against the specified database and server.
        /// </summary>
        /// <param name="strServerName">server name</param>
        /// <param name="strDBName">database name</param>
        /// <param name="myDataSet">out put data set</param>
        /// <param name="strErrMsg">out put error message</param>
        /// <returns>If successful</returns>
        public bool ExecuteGenericSQL(string strServerName, string strDBName, string strSQL, ref DataSet myDataSet, out string strErrMsg)
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                strErrMsg = "";
                try
                {
                    myDataSet.Clear();
                }
                catch (Exception e)
                {
                    strErrMsg = e.Message;
                    _DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
                    return false;
                }
                SqlConnection mysqlcon = new SqlConnection();
                ConnectToDB(strServerName, strDBName, ref mysqlcon, out strErrMsg);
                try
                {
                    // strSQL is run exactly as given, with no parameters. Callers must build it
                    // from values they control.
                    SqlCommand mycom = new SqlCommand(strSQL, mysqlcon);
                    SqlDataAdapter myDataAdapter = new SqlDataAdapter();
                    myDataAdapter.SelectCommand = mycom;
                    myDataAdapter.Fill(myDataSet);
                    mysqlcon.Close();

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
        }

        /// <summary>
        /// Find the bin database for the passed in LFR and binder GUIDs
        /// </summary>
        /// <param name="strMachineName">Server name</param>
        /// <param name="eDBType">type of DB</param>
        /// <param name="guidBinderID">Binder id</param>
        /// <param name="guidLFRID">LFR guid</param>
        /// <param name="strBinDBName">bin db name</param>
        /// <param name="strErrMsg">Out error strings</param>
        public bool GetBinDBForBinder(String strMachineName, AdminDBType eDBType,
                                      Guid guidBinderID, Guid guidLFRID, out String strBinDBName, out String strErrMsg)
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                strErrMsg = "";
                strBinDBName = "";
                SqlConnection mysqlcon = new SqlConnection();
                if (eDBType == AdminDBType.CentralAdmin)
                {
                    ConnectToDB(strMachineName, "CentralAdmin", ref mysqlcon, out strErrMsg);
                }
                else
                {
                    ConnectToDB(strMachineName, "LocalAdmin", ref mysqlcon, out strErrMsg);
                }
                try
                {
                    SqlCommand com = new SqlCommand("USP_BAL_GetBinInfo", mysqlcon);
                    com.CommandType = CommandType.StoredProcedure;
                    // DeriveParameters needs the open connection and makes an extra round trip to
                    // read the procedure's parameter list. The parameter names below must match
                    // the procedure exactly, or the indexer throws.
                    SqlCommandBuilder.DeriveParameters(com);
                    com.Parameters["@BinderID"].Value = guidBinderID;
                    com.Parameters["@LFRID"].Value = guidLFRID;
                    // Direction is set after derivation so the output value can be read once the
                    // procedure has run.
                    com.Parameters["@BinDBName"].Direction = ParameterDirection.Output;
                    com.ExecuteNonQuery();
                    mysqlcon.Close();
                    // Convert.ToString turns a DBNull output into an empty string. "No bin
                    // database found" therefore shows up as true with an empty name.
                    strBinDBName = Convert.ToString(com.Parameters["@BinDBName"].Value);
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
        }

        /// <summary>
        /// Parses a document path and returns the GUID contained within the path, 
        /// if any; if path does not contain a GUID, an error is returned
        /// </summary>
        /// <param name="strDocPath">doc path</param>
        /// <param name="guidBinderID">guid of binder</param>
        /// <param name="strErrMsg">out error</param>
        public bool GetBinderGuidFromDocPath(String strDocPath, ref Guid guidBinderID, out String strErrMsg)
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(strDocPath))
            {
                strErrMsg = "";
                try
                {
                    // Reset first so that any failure below leaves Guid.Empty. The check after the
                    // try relies on that.
                    guidBinderID = Guid.Empty;
                    FileInfo fi = new FileInfo(strDocPath);
                    // Guid.Empty.ToString() is 36 characters long (hyphenated form). A parent
                    // folder with a shorter name is ignored without an error. A folder with a
                    // longer name or one that is not a GUID makes the Guid constructor throw, and
                    // that is caught below.
                    if (fi.Directory.Name.Length >= Guid.Empty.ToString().Length)
                    {
                        guidBinderID = new Guid(fi.Directory.Name);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    strErrMsg = e.Message;
                    _DisplayErrorMsg(resMgr.GetString("GENERIC_EXCEPTION") + "\r\n" + strErrMsg);
                    return false;
                }
                // In this case the result is false but strErrMsg stays empty. Callers cannot tell
                // "no GUID" apart from other failures by the message alone.
                if (guidBinderID.Equals(Guid.Empty))
                {
                    GaldalinTrace.WriteLine("No GUID found in path");
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Retrieves a list of users assigned to a binder
        /// </summary>
        /// <param name="strMachineName">Server name</param>
        /// <param name="eDBType">DB Type</param>
        /// <param name="guidBinder">Binder</param>
        /// <param name="myDataSet">Out output</param>
        /// <param name="strErrMsg">out error</param>
        public bool GetStaffAssignedToBinder(String strMachineName, AdminDBType eDBType,
                                             Guid guidBinder, ref DataSet myDataSet, out string strErrMsg)
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                strErrMsg = "";
                SqlConnection mysqlcon = new SqlConnection();
                if (eDBType == AdminDBType.CentralAdmin)
                {
                    ConnectToDB(strMachineName, "CentralAdmin", ref mysqlcon, out strErrMsg);
                }
                else
                {
                    ConnectToDB(strMachineName, "LocalAdmin", ref mysqlcon, out strErrMsg);
                }
                try
                {
                    SqlCommand mycom = new SqlCommand("USP_StaffSelByBinder", mysqlcon);
                    SqlDataAdapter myDataAdapter = new SqlDataAdapter();
                    mycom.CommandType = CommandType.StoredProcedure;
                    SqlCommandBuilder.DeriveParameters(mycom);
                    // The binder GUID is passed as a Guid value, unlike GetWorkpapersInBinder,
                    // which sends strings.
                    mycom.Parameters["@bid"].Value = guidBinder;
                    myDataAdapter.SelectCommand = mycom;
                    myDataAdapter.Fill(myDataSet);
                    mysqlcon.Close();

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
        }

        /// <summary>
        /// Retrieves the list of workpapers in the specified binder for the specified profile
        /// </summary>
        /// <param name="strMachineName">Machine</param>
        /// <param name="guidBinder">Binder GUID</param>
        /// <param name="guidProfile">Profile</param>
        /// <param name="bIncludeTrash">If false, retrieves only active workpapers</param>
        /// <param name="myDataSet">Data set output</param>
        /// <param name="strErrMsg">error msg</param>
        public bool GetWorkpapersInBinder(String strMachineName, Guid guidBinder,
                                          Guid guidProfile, bool bIncludeTrash,
                                          ref DataSet myDataSet, out string strErrMsg)
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                strErrMsg = "";
                String strBinDB = "";
                // The bin database is always looked up in LocalAdmin. The profile GUID is passed
                // as the LFR id.
                if (!GetBinDBForBinder(strMachineName, AdminDBType.LocalAdmin, guidBinder, guidProfile, out strBinDB, out strErrMsg))
                {
                    return false;
                }

                StringBuilder strWorkpaperListSQL = new StringBuilder();
                strWorkpaperListSQL = strWorkpaperListSQL.Append("SELECT * FROM DOC WHERE bid = @bid AND LfrGuid = @LfrGuid");

                if (!bIncludeTrash)
                {
                    // Bit 1 of dbflag marks a workpaper as trashed. Leaving the filter out returns
                    // both active and trashed rows.
                    strWorkpaperListSQL = strWorkpaperListSQL.Append(" AND dbflag & 1 = 0");
                }
                SqlCommand mycom = new SqlCommand(strWorkpaperListSQL.ToString());
                // The GUIDs are sent as strings. AddWithValue infers a string type, so the columns
                // are compared against text.
                mycom.Parameters.AddWithValue("@bid", guidBinder.ToString());
                mycom.Parameters.AddWithValue("@LfrGuid", guidProfile.ToString());

                // The DataSet is cleared and filled by ExecuteCommandSQL, so previous contents are
                // lost even if this query fails.
                if (!ExecuteCommandSQL(strMachineName, strBinDB, ref mycom, ref myDataSet, out strErrMsg))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Retrieves the type of a specified workpaper
        /// </summary>
        /// <param name="guidBinder">Binder</param>
        /// <param name="guidWorkpaper">Workapper guid</param>
        /// <returns>Type</returns>
        public WorkpaperType GetWorkpaperType(Guid guidBinder, Guid guidWorkpaper)
        {
            // The host returns a number that is cast straight to the enum. Values outside
            // WorkpaperType are kept as plain numbers instead of becoming UnknownType.
            return (WorkpaperType)(int)AutoAppWrapper.GetWorkpaperType(guidBinder, guidWorkpaper);
        }

        /// <summary>
        /// Determines whether a binder has been finalized
        /// </summary>
        /// <param name="guidBinder">binder</param>
        /// <returns>If it is finalized</returns>
        public bool IsBinderFinalized(Guid guidBinder)
        {
            return AutoAppWrapper.IsBinderFinalized(guidBinder);
        }

        /// <summary>
        /// Determines whether the specified workpaper is a live editor
        /// </summary>
        /// <param name="guidBinder">binder</param>
        /// <param name="guidWorkpaper">workpaper</param>
        /// <returns>if this wp is a live editor</returns>
        public bool IsLiveEditor(Guid guidBinder, Guid guidWorkpaper)
        {
            return AutoAppWrapper.IsLiveEditor(guidBinder, guidWorkpaper);
        }

        /// <summary>
        /// Determines if the specified user is authorized to perform stuff
        /// </summary>
        /// <param name="guidStaff">user</param>
        /// <param name="guidBinder">binder</param>
        /// <param name="eUserRightCategory">user rights</param>
        /// <param name="eUserRight">user rights</param>
        public bool IsUserAuthorized(Guid guidStaff,
                                     Guid guidBinder,
                                     UserRightCategory eUserRightCategory,
                                     UserRight eUserRight)
        {
            // The same bit value means different rights in different categories. For example, 0x1
            // is both Staff_Class_Create and Client_Create. The category therefore decides what
            // eUserRight means, and the two must belong together.
            return AutoAppWrapper.IsUserAuthorized(guidStaff, guidBinder, Convert.ToInt32(eUserRightCategory), Convert.ToInt32(eUserRight));
        }

        /// <summary>
        /// Determines whether the specified workpaper is a carbon
        /// </summary>
        /// <param name="guidBinder">binder</param>
        /// <param name="guidWorkpaper">workpaper</param>
        /// <returns>if its a carbon</returns>
        public bool IsWorkpaperCarbon(Guid guidBinder, Guid guidWorkpaper)
        {
            return AutoAppWrapper.IsWorkpaperCarbon(guidBinder, guidWorkpaper);
        }

        /// <summary>
        /// Opens the specified workpaper for read-only access
        /// </summary>
        public bool OpenWorkPaper(Guid guidBinder, Guid guidWorkPaper)
        {
            return AutoAppWrapper.OpenWorkPaper(guidBinder, guidWorkPaper);
        }

        /// <summary>
        /// INTERNAL ENGINE API
        /// Call the engine upon to perform the printing operation
        /// </summary>
        public short PrintDocumentsToPDF(
            string sListOfWPsGuids,
            string sSourcePath,
            string sDestinationPath,
            string sBinderGuid,
            string sListOfDestWpsNames,
            bool bRefreshFlag,
            bool bIncludeTickmarkSheets,
            bool bIncludeCustomSheets)
        {
            // Zero is returned only if the host returns zero. If the call throws, the exception
            // propagates after the finally block, and this value is never returned.
            short nRes = 0;
            try
            {
                nRes = AutoAppWrapper.PrintDocumentsToPDF(
                    sListOfWPsGuids,
                    sSourcePath,
                    sDestinationPath,
                    sBinderGuid,
                    sListOfDestWpsNames,
                    bRefreshFlag,
                    bIncludeTickmarkSheets,
                    bIncludeCustomSheets);
            }
            finally
            {
                // The binder is closed even when printing throws, so it is not left open in the
                // host.
                AutoAppWrapper.CloseBinder(sBinderGuid);
            }
            return nRes;
        }

        /// <summary>
        /// Release the live editor of the binder
        /// </summary>
        public bool ReleaseLiveEditor(Guid guidBinder, Guid guidWorkpaper)
        {
            return AutoAppWrapper.ReleaseLiveEditor(guidBinder, guidWorkpaper);
        }

        /// <summary>
        /// Set the live editor of the binder
        /// </summary>
        public bool SetLiveEditor(Guid guidBinder, Guid guidWorkpaper)
        {
            return AutoAppWrapper.SetLiveEditor(guidBinder, guidWorkpaper);
        }


        #region The above functions are for DLL user, the ones beblow are for internal use of this class

        /// <summary>
        /// Display Error Ms if needed
        /// </summary>
        /// <param name="msg">message</param>
        protected void _DisplayErrorMsg(string msg)
        {
            // The message is traced whether or not a box is shown.
            GaldalinTrace.WriteLine(msg);
            try
            {
                // The box has no owner window and blocks until it is dismissed. Any failure to
                // show it is only traced, so an error path never throws from here.
                if (DisplayErrorMsg)
                {
                    System.Windows.Forms.MessageBox.Show(null, msg, resMgr.GetString("MESSAGE_TITLE"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// ConvertDateTimeToLocal
        /// </summary>
        protected void ConvertDateTimeToLocal(DataSet dataSet)
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                //Convert time value from SQLServer to local time
                try
                {
                    // Empty results return unchanged. Only Tables[0] is ever examined.
                    if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }

                    // Column positions are found once and then reused for every row, instead of
                    // checking types per cell.
                    System.Collections.ArrayList iIndexOfDateTimeColumn = new System.Collections.ArrayList();

                    int index = 0;
                    foreach (DataColumn column in dataSet.Tables[0].Columns)
                    {
                        // These named columns hold calendar dates, not moments in time. Shifting
                        // them would move a date across midnight, so they are left as stored.
                        if (column.DataType == System.Type.GetType("System.DateTime") && column.ColumnName != "PeriodEndDate"
                            && column.ColumnName != "DateOfReport" && column.ColumnName != "ReportReleaseDate" && column.ColumnName != "DCD" && column.ColumnName != "RetentionPeriodEnd")
                        {
                            iIndexOfDateTimeColumn.Add((int)index);
                        }
                        index++;
                    }
                    if (iIndexOfDateTimeColumn.Count > 0)
                    {
                        foreach (DataRow row in dataSet.Tables[0].Rows)
                        {
                            for (int i = 0; i < iIndexOfDateTimeColumn.Count; i++)
                            {
                                // DBNull cells are skipped because casting them to DateTime would
                                // throw.
                                if (!row.IsNull((int)iIndexOfDateTimeColumn[i]))
                                {
                                    // SqlClient returns DateTime values with unspecified Kind, and
                                    // ToLocalTime treats those as UTC. For example, 12:00 read on
                                    // a machine at UTC-5 becomes 07:00.
                                    row[(int)iIndexOfDateTimeColumn[i]] = ((DateTime)row[(int)iIndexOfDateTimeColumn[i]]).ToLocalTime();
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are swallowed. If an exception occurs partway, some rows may already
                    // be converted and others not.
                    GaldalinTrace.WriteException(e);
                }
            }
        }
        #endregion


        #region Typedefs
        /// <summary>
        /// Category of user rights
        /// </summary>
        public enum UserRightCategory
        {
            /// <summary>
            /// These numbers are passed to the host as plain ints, so the order must not change.
            /// </summary>
            Staff = 0,
            FileRoom,
            Client,
            Binder,
            WP,
            Note,
            SignOff,
            SE,
            /// <summary>
            /// Count is the number of categories (8), not a real category.
            /// </summary>
            Count,
            // Another name of a member above, listed last so that no member is renumbered: DorraVia (145) asks
            // for its binder-import rights under this category, whose rights are the WP category's.
            BindersMetaData = WP,
            // The name by which 022's selected-workpapers dialog asks for the same rights (roll-forward setting,
            // retaining previous answers).
            PrivilegesBinder = WP,
            // The names by which the TorreZa Word document (118) asks for workpaper rights (new workpapers; reviewing
            // customizations and keeping answers and comments) and for the sign-off right.
            eWorkpaper = WP,
            EngagementDocument = WP,
            Misc = SignOff
        };

        /// <summary>
        /// User right
        /// </summary>
        public enum UserRight
        {
            /// <summary>
            /// Rights within one category are single bits, so they can be combined with bitwise OR.
            /// </summary>
            Staff_Class_Create = 0x00000001,
            Staff_Class_Modify = 0x00000002,
            Staff_Class_Delete = 0x00000004,
            Staff_Class_Add = 0x00000008,
            Staff_Member_Create = 0x00000010,
            Staff_Member_Modify = 0x00000020,
            Staff_Member_Delete = 0x00000040,
            Staff_Member_Add = 0x00000080,
            Staff_CFR_Create = 0x00000100,

            FileRoom_LFR_Backup = 0x00000001,
            FileRoom_LFR_Restore = 0x00000002,

            Client_Create = 0x00000001,
            Client_Modify = 0x00000002,
            Client_Delete = 0x00000004,

            Binder_Create = 0x00000001,
            Binder_Modify = 0x00000002,
            Binder_Delete = 0x00000004,
            Binder_RollForward = 0x00000008,
            Binder_Finalize = 0x00000010,
            Binder_Unfinalize = 0x00000020,
            Binder_Template_Create = 0x00000040,
            Binder_Synchronize = 0x00000080,
            Binder_Package = 0x00000100,
            Binder_ReceivePackage = 0x00000200,
            Binder_Backup = 0x00000400,
            Binder_Restore = 0x00000800,
            Binder_Override_DCD = 0x00001000,
            Binder_Override_BRP = 0x00002000,

            WP_Create = 0x00000001,
            WP_Delete = 0x00000004,
            WP_ChangeStatus = 0x00000008,
            WP_ExportTB = 0x00000010,
            WP_SetRFOptions = 0x00000020,
            WP_EmptyTrash = 0x00000040,
            WP_Lock = 0x00000080,
            WP_Publish = 0x00000100,
            WP_CreateTemplate = 0x00000400,
            WP_Print = 0x00000800,
            WP_Tab_Create = 0x00001000,
            WP_Tab_Modify = 0x00002000,
            WP_Tab_Delete = 0x00004000,
            WP_Assign = 0x00008000,
            WP_Create_TBTemplate = 0x00010000,
            WP_Create_TB = 0x00020000,
            WP_Move = 0x00040000,
            WP_Unlock = 0x00080000,
            WP_Freeze = 0x00100000,
            WP_Unfreeze = 0x00200000,
            WP_EmptyAllWPsInTrash = 0x00400000,
            WP_Delete_After_DCD = 0x00800000,
            WP_KT_ACCEPT_REJECT_CHANGE = 0x01000000,
            WP_KT_KEEP_ANSWER_COMMENT = 0x02000000,

            Note_Create = 0x00000001,
            Note_Delete = 0x00000002,
            Note_Print = 0x00000004,
            Note_ClearOther = 0x00000008,
            Note_Clear = 0x00000010,
            Note_Delete_Own = 0x00000020,
            Note_Delete_Cleared_Others = 0x00000040,
            Note_Delete_Uncleared_Others = 0x00000080,

            SignOff_Preparer = 0x00000001,
            SignOff_Reviewer = 0x00000002,
            Change_Password = 0x00000004,
            Adjust_WP_Signoff_Dates = 0x00000008,

            SE_ImportSEpackages = 0x00000001,
            SE_RemoveSEpackages = 0x00000002,
            SE_ResetSmartDocuments = 0x00000004,
            SE_ApproveChanges = 0x00000008,
            SE_ClearChanges = 0x00000010,
            SE_ClearUnnecesssarySteps = 0x00000020,
            SE_AddProgramSteps = 0x00000040,
            SE_RemoveProgramSteps = 0x00000080,
            SE_ApproveRemovedSteps = 0x00000100,
            SE_RestoreRemovedSteps = 0x00000200,
            SE_OverrideMatrixResults = 0x00000400,

            TB_Template_Create = 0x00000001,
            TB_Create = 0x00000002,
            TB_Delete = 0x00000004,
            TB_COA_Add = 0x00000008,
            TB_COA_Modify = 0x00000010,
            TB_COA_Delete = 0x00000020,
            TB_COA_Import = 0x00000040,
            TB_Groups_Add = 0x00000080,
            TB_Groups_Modify = 0x00000100,
            TB_Groups_Delete = 0x00000200,
            TB_GroupList_Create = 0x00000400,
            TB_GroupList_Delete = 0x00000800,
            TB_AssignAccountClass = 0x00001000,
            TB_AssignRatioClass = 0x00002000,
            TB_JE_Post = 0x00004000,
            TB_JE_Modify = 0x00008000,
            TB_JE_Delete = 0x00010000,
            TB_JE_WriteUp = 0x00020000,
            TB_ColumnView = 0x00040000,
            TB_TBRpt_Create = 0x00080000,
            TB_JERpt_Create = 0x00100000,
            TB_WURpt_Create = 0x00200000,
            TB_Consolidate = 0x00400000,
            TB_ConsolidateRpt_Create = 0x00800000,
            TB_GLRpt_Create = 0x01000000,
            TB_GroupTemplate_Import = 0x02000000,
            TB_GroupTemplate_Expor = 0x04000000,

            // Other names of members above, listed last: the rights DorraVia (145) checks when selected
            // workpapers are imported (set roll-forward options; keep answers and comments of KT workpapers).
            BindersAllow_UpdateRollforwardOptionsOnImport = WP_SetRFOptions,
            BindersAllow_UpdateKeepAnswerAndCommentOptionForKTWPOnImport = WP_KT_KEEP_ANSWER_COMMENT,
            // The names 022's selected-workpapers dialog checks for the same two rights.
            OverrideRollForwardSetting = WP_SetRFOptions,
            RetainPreviousAnswers = WP_KT_KEEP_ANSWER_COMMENT,
            // The names the TorreZa Word document (118) checks for them, for new workpapers and for signing off.
            eWorkpaper_New = WP_Create,
            ReviewCustomization = WP_KT_ACCEPT_REJECT_CHANGE,
            SyncAnswerComment = WP_KT_KEEP_ANSWER_COMMENT,
            SignOff = SignOff_Preparer
        };

        /// <summary>
        /// enum data
        /// </summary>
        public enum AdminDBType
        {
            LocalAdmin,
            CentralAdmin,
            // The name by which the TorreZa Word document (118) asks for the engagement's own (local) admin database.
            Engagement = LocalAdmin
        };

        /// <summary>
        /// Workpaper type enum
        /// </summary>
        public enum WorkpaperType
        {

            /// <summary>
            /// Values after Other are numbered automatically from 5 up to Placeholder = 21. The
            /// next explicit values continue at 22. Inserting a member in this range would renumber
            /// everything after it.
            /// </summary>
            Tab = 1,
            Workpaper = 2,
            Manual = 3,
            Other = 4,
            SingleCompanyTB,
            ConsolidatedTB,
            FundTB,
            WriteUpTB,
            Miller,
            TBReport,
            JournalReport,
            FinanialStatementsReport,
            WriteUpReport,
            ConsolidatedReport,
            McGladrey,
            GALDALINTax,
            ProfitDriver,
            WPToPDF,
            PrintToPDF,
            ScannedToPDF,
            Placeholder,
            SingleCompanyTB_6 = 22,
            ConsolidatedTB_6 = 23,
            FundTB_6 = 24,
            WriteUpTB_6 = 25,
            /// <summary>
            /// These large values sit well apart from the sequential range, so new sequential
            /// members cannot collide with them.
            /// </summary>
            SystemHiddenWP = 999,
            SmartTools = 1000,
            KC_WP = 2000,

            /// <summary>
            /// -1 stands for a type that could not be determined.
            /// </summary>
            UnknownType = -1,

            // Members that DorraVia (145) and DalnoNix (146) use and whose stored numbers the tree does not give:
            // each takes a number that collides with no other. Query and Generic bound the range that DalnoNix's
            // PortfolioDataManager.Initialize walks (every stored code from Tab to WriteUpTB_6 lies within it).
            Query = 0,
            Generic = 26,
            URL = 3001,
            External = 3002,
            QBSummary = 3003,
            QBCompact = 3004,
            QBDetail = 3005,
            QBBudgetComparison = 3006,
            Form = 3007,
            PBCSummary = 3008,
            PBCDetail = 3009,
            PBCCompact = 3010,
            PBCReport = 3011,
            LinkedAsset = 3012,
            LinkedPBC = 3013,
            QBCrossClient = 3014,
            LinkedReport = 3015,
            ProductionUP = 3016,
            LegalCurrYear = 3017,
            LegalPerm = 3018,
            ProductionNonUP = 3019,
            TorontoTax = 3020,
            TorontoLegal = 3021,
            CapitalTracking = 3022,
            Md5 = 3023,
            CIPriorYear = 3024,
            UserTrialBalState = 3025,
            ProductionTrialBalance = 3026,
            AJE = 3027,
            RJE = 3028,
            None = 3029,
            WorkingPapers = 3030,
            TabItem = 3031,
            Device = 3032,
            ServiceWorkpaper = 3033,
            SingleTBMaint = 3034,
            ConsolidatedTBMaint = 3035,
            FundTBMaint = 3036,
            WriteUpTBMaint = 3037,
            MillerTBMaint = 3038,
            JournalEntryReport = 3039,
            HeaderMasterFormat = 3040,
            MillerConsolidatedReport = 3041,
            DocumentWithoutSmartLinks = 3042,
            Leadsheet = 3043,
            AcrobatPDF = 3044,
            AcrobatPDFWS = 3045,
            AcrobatPDFAF = 3046,
            PlaceHolder = 3047,
            SingleTB = 3048,
            WorkpaperOther = 3049,
            WorkpaperManual = 3050,
            Basket = 3051,

            // Knowledge-tools workpaper types that 022's insert-workpaper dialogs (InsertMultipleWPsLib) test and whose
            // stored numbers the tree does not give: each takes a number that collides with no other.
            CustomSchedule = 4001,
            ExcelPivotTable = 4002,
            KTWordForm = 4003,
            ManualList = 4004,
            ManualReport = 4005,
            ManualSchedule = 4006,
            Document = 4007,
            Folder = 4008,
            GridSpreadsheet = 4009,
            Spreadsheet = 4010,
            Printout = 4011,
            ExcelDownload = 4012,
            DownloadTemplate = 4013,
            PrintoutTemplate = 4014,
            StandardGenerated = 4015,
            CustomDocumentWithPrsTags = 4016,
            CustomReport = 4017,
            CustomReportTemplate = 4018,
            GeneratedCrossReference = 4019,
            GeneratedTODCrossReference = 4020,
            GeneratedBalanceSheetCrossReference = 4021,

            // Other names of members above, listed last so that no member after them is renumbered. KT is the
            // knowledge-tools type (117's KT_WP = 1000), which EditMutipleOptions tests as Standard; DalnoNix maps
            // the stored codes 999, 1000 and 2000 to kcSpreadsheet, WPDocument and kcGroupDoc.
            KCWP = KC_WP,
            KT = SmartTools,
            Standard = SmartTools,
            Placeholders = Placeholder,
            Unknown = UnknownType,
            kcSpreadsheet = SystemHiddenWP,
            WPDocument = SmartTools,
            kcGroupDoc = KC_WP,
            // Names by which 022's insert-workpaper dialogs test the types above: a KT worksheet is the
            // knowledge-tools type, a standard workpaper the plain one, UnTapped a type not set yet.
            KTWorksheet = SmartTools,
            StandardWorkpaper = Workpaper,
            LeadSheet = Leadsheet,
            UnTapped = UnknownType,
        };
        #endregion

        #region Environment Context
        /// <summary>
        /// These fields are static, so every DBAccessMgr instance shares one cached value.
        /// </summary>
        private static string m_strLocalDBServer = "";
        private static Guid m_guidCurrentProfile = new Guid();
        private static Guid m_guidCurrentUser = new Guid();
        private static string m_strCurrentUserDocPath = "";
        private static string m_strApplicationPath = string.Empty;
        private static readonly bool fileRoomSharedDetermined = false;
        private static bool fileRoomShared;

        /// <summary>
        /// Get the local database server
        /// </summary>
        public string LocalDBServer
        {
            get
            {
                // The value is cached only once it is non-empty. An empty answer from the host is
                // requested again on every read.
                if (m_strLocalDBServer.Length == 0)
                {
                    m_strLocalDBServer = AutoAppWrapper.GetLogonComputerName();
                }
                return m_strLocalDBServer;
            }
        }
        /// <summary>
        /// Get the current profile Guid
        /// </summary>
        public Guid CurrentProfileGuid
        {
            get
            {
                if (m_guidCurrentProfile == Guid.Empty)
                {
                    // The host returns a string. A malformed value makes the Guid constructor
                    // throw from this getter.
                    m_guidCurrentProfile = new Guid(AutoAppWrapper.GetLogonLFR());
                }
                return m_guidCurrentProfile;
            }
        }
        /// <summary>
        /// Get current user Guid
        /// </summary>
        public Guid CurrentUserGuid
        {
            get
            {
                // Guid.Empty is treated as "not yet fetched", so an empty GUID returned by the
                // host is requested again on every read.
                if (m_guidCurrentUser == Guid.Empty)
                {
                    m_guidCurrentUser = AutoAppWrapper.GetCurrentUser();
                }
                return m_guidCurrentUser;
            }
        }
        /// <summary>
        /// Get current user document path
        /// </summary>
        public string CurrentUserDocPath
        {
            get
            {
                if (m_strCurrentUserDocPath.Length == 0)
                {
                    m_strCurrentUserDocPath = AutoAppWrapper.GetCurrentUserDocPath();
                }
                return m_strCurrentUserDocPath;
            }
        }

        /// <summary>
        /// Gets the path to the Selvaren Engagement application.
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                // The property is static, so it can be read without an instance. It shares its
                // cache with every instance.
                if (string.IsNullOrEmpty(m_strApplicationPath))
                    m_strApplicationPath = AutoAppWrapper.GetAppPath();

                return m_strApplicationPath;
            }
        }

        /// <summary>
        /// Gets if the FileRoom is in shared mode
        /// </summary>
        public bool FileRoomShared
        {
            get
            {
                if (!fileRoomSharedDetermined)
                    fileRoomShared = AutoAppWrapper.IsFileRoomShared();

                return fileRoomShared;
            }
        }
        #endregion
    }
}
