/*
 * Wraps one SQL Server connection to an admin database and offers load and save operations for
 * staff records, directory links, field mappings, configuration, rights groups, phone types and
 * licenses. Connect must run first: it opens the connection kept in m_sqlCon, which every other
 * method uses as it stands, and Disconnect closes and releases it. Most methods fill or read ref
 * collections or DataSets, return false on failure and put the exception message into a ref error
 * string. Every method except the constructor runs inside a ScopeTimer, and each save sends its
 * stored-procedure calls one by one with no enclosing transaction.
 */
using System;
using System.Data.SqlClient;
using CommonLib;
using System.Data;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using ActiveDirLib;
using LandeTia;

namespace EvteVio
{
    /// <summary>
    /// Holds one open connection for a single server name; callers pair Connect and Disconnect
    /// around the load and save calls.
    /// </summary>
    public class AccessMgr
    {
        /// <summary>
        /// Built in Connect from the stored password and server name; it is only assigned, not read
        /// again after the connection is created.
        /// </summary>
        private string              m_strDBConnString;
        /// <summary>
        /// Shared by every command in the class; it is null until Connect succeeds and again after
        /// Disconnect.
        /// </summary>
        private SqlConnection       m_sqlCon;
        private string              m_strServerName;

        //constructor
        public AccessMgr(string strServerName)
        {
            //init member object
            m_strServerName = strServerName;
        }

        /// <summary>
        /// Opens the connection lazily and is idempotent: a second call while connected does
        /// nothing and still returns true.
        /// </summary>
        public bool Connect()
        {
            // The timer covers the whole method, so the time spent in the password lookup and in
            // Open is included.
            using (new ScopeTimer("AccessMgr::Connect"))
            {
                // A new connection is built only when none is held, so repeated calls reuse the
                // open one rather than opening another.
                if (m_sqlCon == null)
                {
                    //get password
                    string strPassword = DBPasswordManager.GetPassword(m_strServerName);

                    // Builds a SQL login string against the SelvarenEngagement named instance on
                    // m_strServerName, catalog CentralAdmin.
                    m_strDBConnString = String.Format(
                        "packet size=4096;user id=se;password={0};data source=\"{1}\\SelvarenEngagement\";persist security info=False;initial catalog=CentralAdmin",
                        strPassword, m_strServerName);

                    //create a sql connection
                    SqlConnection sqlCon = new SqlConnection(m_strDBConnString);

                    //open connection
                    sqlCon.Open();
                    // The field is assigned only after Open returns, so if Open throws, m_sqlCon
                    // stays null and the exception goes to the caller instead of a false return.
                    m_sqlCon = sqlCon;
                }

                // This method never returns false; failures appear only as exceptions.
                return true;
            }
        }

        /// <summary>
        /// Requires a held connection from Connect; with m_sqlCon null the Close call would throw a
        /// NullReferenceException.
        /// </summary>
        public void Disconnect()
        {
            // The Close and the reset to null share one timed scope, so a later Connect builds a
            // fresh connection.
            using (new ScopeTimer("AccessMgr::Disconnect"))
            {
                //close connection
                m_sqlCon.Close();

                //release connection
                m_sqlCon = null;
            }
        }

        /// <summary>
        /// Answers whether this server has a CFRServer row with mainflag set to 1, looked up by the
        /// server name given to the constructor.
        /// </summary>
        public bool IsTargetMOS()
        {
            using (new ScopeTimer("AccessMgr::IsTargetMOS"))
            {
                // Any failure, such as no open connection, gives false, the same answer as no
                // matching row, so callers can't tell the two apart.
                try
                {
                    // The query selects all columns but only the presence of a row is used.
                    SqlCommand sqlCmd = 
                        new SqlCommand("select * from CFRServer where servername=@servername and mainflag=1", m_sqlCon);
                    // The server name goes in as a parameter rather than being pasted into the SQL
                    // text.
                    sqlCmd.Parameters.Add("@servername", SqlDbType.VarChar).Value = m_strServerName;

                    //execute the SQL statement
                    SqlDataReader dr = sqlCmd.ExecuteReader();

                    // HasRows is checked without reading; one matching row or many both give true.
                    if (dr.HasRows)
                    {
                        // The reader is closed on both return paths before leaving, because the
                        // connection can run only one open reader at a time.
                        dr.Close();
                        return true;
                    }

                    // Reached when no row matches the server name and mainflag filter.
                    dr.Close();
                    return false;
                }
                catch (Exception ex)
                {
                    // Exceptions are traced and turned into false; no error text is returned to
                    // the caller.
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Fills the caller's dictionary with every staff row from USP_Admin_AD_StaffSelAll, keyed
        /// by staff guid text.
        /// </summary>
        public bool LoadAllStaff(
            ref GaldalinDictionary   dic, 
            ref string          err)
        {
            // The timer is disposed however the method leaves, including the early false return.
            using (new ScopeTimer("AccessMgr::LoadAllStaff"))
            {
                // Rows added before a failure stay in the caller's dictionary when false is
                // returned.
                try
                {
                    // err is cleared first, so on success it is always empty.
                    err = "";
                    // The call runs as an "exec" text command instead of
                    // CommandType.StoredProcedure, so the procedure takes no parameters here.
                    SqlCommand sqlCmd = new SqlCommand("exec USP_Admin_AD_StaffSelAll", m_sqlCon);

                    //execute the SQL statement
                    SqlDataReader dr = sqlCmd.ExecuteReader();

                    // Each row becomes one StaffInfo built from the reader's current row; the key
                    // is m_strStaffGuid converted to text.
                    while (dr.Read())
                    {
                        //construct a new StaffInfo object
                        StaffInfo staffInfo = new StaffInfo(dr);

                        //add the object to array list
                        dic.Add(staffInfo.m_strStaffGuid.ToString(), staffInfo);
                    }

                    //close data reader
                    dr.Close();
                }
                catch (Exception ex)
                {
                    // The exception is traced and its message is handed back through err.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Fills the caller's DataSet with the linked staff rows under the table name "AD_Staff".
        /// </summary>
        public bool LoadLinkedStaff(
            ref DataSet ds,
            ref string err)
        {
            // The DataSet overload runs the same procedure as the dictionary overload below, so
            // both views show the same rows.
            using (new ScopeTimer("AccessMgr::LoadLinkedStaff"))
            {
                // err is cleared before the try, so it is empty on success even though the adapter
                // might throw.
                err = "";

                // The adapter opens and closes nothing itself here because the connection is
                // already open, so it stays open afterwards.
                try
                {
                    // Text "exec" command, the same procedure as the dictionary overload below.
                    SqlCommand sqlCmd = new SqlCommand("exec USP_Admin_AD_StaffSelAllLinked", m_sqlCon);

                    //execute the SQL statement
                    SqlDataAdapter da = new SqlDataAdapter();
                    // Only a select command is set, so the adapter is used for reading alone.
                    da.SelectCommand = sqlCmd;

                    //fill-in the dataset
                    da.Fill(ds, "AD_Staff");
                }
                catch (Exception ex)
                {
                    // Any rows already filled into ds remain there after a failure.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }
                // ds may already hold an "AD_Staff" table from an earlier fill; Fill then adds
                // rows to it instead of replacing it.
                return true;
            }
        }

        /// <summary>
        /// Builds a dictionary of linked staff keyed by directory guid text, leaving out rows whose
        /// directory guid matches nullGuid.
        /// </summary>
        public bool LoadLinkedStaff(
            ref GaldalinDictionary dictLinkedStaffKeyByADGuid,
            ref string err)
        {
            // Same timer label as the DataSet overload, so both overloads are timed under one
            // name.
            using (new ScopeTimer("AccessMgr::LoadLinkedStaff"))
            {
                // Cleared up front so a successful call always leaves err empty.
                err = "";

                // Entries added before an exception remain in the dictionary when false is
                // returned.
                try
                {
                    //first check if this is an old version, that means the value of
                    //AD_Staff.AD_StaffGuid is null

                    string nullGuid = "00000000-0000-0000-0000-000000000000";
                    // Runs the same procedure as the DataSet overload, but reads row by row so the
                    // key can be chosen and rows filtered.
                    SqlCommand sqlCmd = new SqlCommand("exec USP_Admin_AD_StaffSelAllLinked", m_sqlCon);

                    //execute the SQL statement
                    SqlDataReader dr = sqlCmd.ExecuteReader();
                    // Every row becomes a StaffInfo, but only rows that pass the guid check below
                    // get added.
                    while (dr.Read())
                    {
                        //construct a new StaffInfo object
                        StaffInfo staffInfo = new StaffInfo(dr);

                        //add the StaffInfo to GaldalinDictionary
                        //change to check null string
                        if (nullGuid != staffInfo.m_strADGuid.ToString())
                        {
                            // Keyed by directory guid text, whereas LoadAllStaff keys by staff
                            // guid, so the two dictionaries are looked up differently.
                            dictLinkedStaffKeyByADGuid.Add(staffInfo.m_strADGuid.ToString(), staffInfo);
                        }
                    }

                    //close data reader
                    dr.Close();
                }
                catch (Exception ex)
                {
                    // Traced, and the message is returned through err.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    // Reader cleanup is left to the normal path; on this path the method just
                    // reports failure.
                    return false;
                }
                // True even when no row passed the filter and the dictionary stayed unchanged.
                return true;
            }
        }

        /// <summary>
        /// Writes the link between each staff guid and its directory guid, plus both modified
        /// dates, by calling USP_Admin_AD_AD_StaffUpd once for each dictionary entry.
        /// </summary>
        public bool SaveStaffLinkInfo(
            ref GaldalinDictionary dic,
            ref string err)
        {
            // All entries are sent inside one timed scope.
            using (new ScopeTimer("AccessMgr::SaveStaffLinkInfo"))
            {
                // Updates sent before a failing entry are already committed; the loop stops at the
                // first exception.
                try
                {
                    // Cleared before the loop so success leaves err empty.
                    err = "";

                    //enumate all items in dictionary
                    DateTime dtPlaceHolder = new DateTime(2005, 1, 1);
                    // Each entry's Value must be a StaffInfo; the cast throws for anything else,
                    // which ends the loop and returns false.
                    foreach (System.Collections.DictionaryEntry data in dic)
                    {
                        //get a staffinfo object
                        StaffInfo staffInfo = (StaffInfo)data.Value;

                        //create a SqlCommand object
                        SqlCommand sqlCmd = new SqlCommand();

                        //initialize the SqlCommand object
                        sqlCmd.Connection = m_sqlCon;

                        // The procedure name is set with CommandType.StoredProcedure, so the named
                        // parameters below bind by name.
                        sqlCmd.CommandText = "USP_Admin_AD_AD_StaffUpd";
                        sqlCmd.CommandType = CommandType.StoredProcedure;

                        //add parameters########################################
                        sqlCmd.Parameters.Add("@i_StaffGuid", SqlDbType.UniqueIdentifier).Value =
                            new Guid(staffInfo.m_strStaffGuid);
                        // new Guid throws FormatException when the text isn't a guid, which stops
                        // the loop at that entry.
                        sqlCmd.Parameters.Add("@i_AD_StaffGuid", SqlDbType.UniqueIdentifier).Value =
                            new Guid(staffInfo.m_strADGuid);
                        // Both dates are passed as they are held in StaffInfo, with no time-zone
                        // conversion.
                        sqlCmd.Parameters.Add("@i_AD_LastModifiedDate", SqlDbType.DateTime).Value =
                            staffInfo.m_dtADLastModified;
                        // The local last-modified date is sent beside the directory one.
                        sqlCmd.Parameters.Add("@i_LastModifiedDate", SqlDbType.DateTime).Value =
                            staffInfo.m_dtLocalLastModified;

                        //execute the SQL statement
                        sqlCmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // The message of the first failing update is returned; later entries are not
                    // tried.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }

                // Reached only after every entry was written.
                return true;
            }
        }

        /// <summary>
        /// Writes each row of the "AD_FieldMap" table in the DataSet back through
        /// USP_Admin_AD_FieldMapUpd, one call per row.
        /// </summary>
        public bool SaveFieldMapData(ref DataSet dsFieldMaps, ref string errorMsg)
        {
            // There is no try/catch here, so a missing table, a bad guid or a SQL error throws to
            // the caller instead of returning false, and errorMsg is never set.
            using (new ScopeTimer("AccessMgr::SaveFieldMapData"))
            {
                //updates the admin db with the user field maps from the ui
                foreach (DataRow dr in dsFieldMaps.Tables["AD_FieldMap"].Rows)
                {
                    // Each admin field name and its mapped directory field name are written to the
                    // console before the row is saved.
                    Console.WriteLine(dr["Admin_FieldName"].ToString());
                    // Printed alongside the admin field name for the same row.
                    Console.WriteLine(dr["AD_FieldName"].ToString());
                    // FieldMapInfo reads its values from the DataRow, which gives the guid and
                    // names used below.
                    FieldMapInfo fmInfo = new FieldMapInfo(dr);

                    //create a SqlCommand object
                    SqlCommand sqlCmd = new SqlCommand();

                    //initialize the SqlCommand object
                    sqlCmd.Connection = m_sqlCon;

                    // One stored-procedure call for each row; earlier rows stay written if a later
                    // one throws.
                    sqlCmd.CommandText = "USP_Admin_AD_FieldMapUpd";
                    // Set as a stored procedure so the parameter names below bind directly.
                    sqlCmd.CommandType = CommandType.StoredProcedure;

                    //add parameters
                    sqlCmd.Parameters.Add("@i_Guid", SqlDbType.UniqueIdentifier).Value = new Guid(fmInfo.m_strGuid);
                    // The table, field and directory names are all sent as varchar.
                    sqlCmd.Parameters.Add("@i_AdminTableName", SqlDbType.VarChar).Value = fmInfo.m_strAdminTable;
                    // Admin field name from the mapping row.
                    sqlCmd.Parameters.Add("@i_AdminFieldName", SqlDbType.VarChar).Value = fmInfo.m_strAdminField;
                    // Directory field name that the admin field maps to.
                    sqlCmd.Parameters.Add("@i_ADFieldName", SqlDbType.VarChar).Value = fmInfo.m_strADField;

                    //execute the SQL statement
                    sqlCmd.ExecuteNonQuery();
                }

                // Always true when the loop finishes, including when the table has no rows.
                return true;
            }
        }

        /// <summary>
        /// Reads every AD_FieldMap row into the caller's dictionary keyed by admin field name, one
        /// FieldMapInfo per row.
        /// </summary>
        public bool LoadFieldMappingData(
            ref GaldalinDictionary   dic, 
            ref string          err)
        {
            // Same timer label as the DataSet overload.
            using (new ScopeTimer("AccessMgr::LoadFieldMappingData"))
            {
                // Mappings added before a failure remain in the dictionary.
                try
                {
                    // Cleared before any work so success leaves it empty.
                    err = "";
                    // Columns are named explicitly so that the ordinals 0 to 3 below match Guid,
                    // Admin_TableName, Admin_FieldName and AD_FieldName.
                    SqlCommand sqlCmd = new SqlCommand(
                        "select Guid, Admin_TableName, Admin_FieldName, AD_FieldName from AD_FieldMap", 
                        m_sqlCon);

                    //execute the SQL statement
                    SqlDataReader dr = sqlCmd.ExecuteReader();

                    // Every row of AD_FieldMap is read and added as a mapping. GetString will throw if Guid is stored as
                    // uniqueidentifier or any column is NULL; the error is then returned in err.
                    while (dr.Read())
                    {
                        //construct a new FieldMapInfo object
                        FieldMapInfo fieldInfo = new FieldMapInfo();
                        // Ordinal 0 is the Guid column.
                        fieldInfo.m_strGuid = dr.GetString(0);
                        // Ordinal 1 is Admin_TableName.
                        fieldInfo.m_strAdminTable = dr.GetString(1);
                        // Ordinal 2 is Admin_FieldName, which also becomes the dictionary key.
                        fieldInfo.m_strAdminField = dr.GetString(2);
                        // Ordinal 3 is AD_FieldName.
                        fieldInfo.m_strADField = dr.GetString(3);

                        //add the object to array list
                        dic.Add(fieldInfo.m_strAdminField, fieldInfo);
                    }

                    //close data reader
                    dr.Close();
                }
                catch (Exception ex)
                {
                    // Traced, and the message is passed back through err.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }
                // True also when the table is empty and nothing was added.
                return true;
            }
        }

        /// <summary>
        /// Fills ds with the same four AD_FieldMap columns under the table name "AD_FieldMap", the
        /// name SaveFieldMapData reads back.
        /// </summary>
        public bool LoadFieldMappingData(
            ref DataSet ds,
            ref string err)
        {
            // Same label as the dictionary overload.
            using (new ScopeTimer("AccessMgr::LoadFieldMappingData"))
            {
                // Set before the try so success leaves it empty.
                err = "";

                // The select text matches the dictionary overload, so both give the same columns.
                try
                {
                    // Explicit column list, the same as the dictionary overload.
                    SqlCommand sqlCmd = new SqlCommand(
                        "select Guid, Admin_TableName, Admin_FieldName, AD_FieldName from AD_FieldMap",
                        m_sqlCon);

                    //execute the SQL statement
                    SqlDataAdapter da = new SqlDataAdapter();
                    // Only a select command is set; the adapter reads and fills.
                    da.SelectCommand = sqlCmd;

                    //fill-in the dataset
                    da.Fill(ds, "AD_FieldMap");
                }
                catch (Exception ex)
                {
                    // Partially filled rows stay in ds on failure.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }
                // True when the fill finished, even with zero rows.
                return true;
            }
        }

        /// <summary>
        /// Loads the first AD_Configuration row into config, then finds the rights group whose id
        /// matches and copies its name into m_strImportStaffGroup.
        /// </summary>
        public bool LoadConfigurationData(
            ref GaldalinConfiguration    config, 
            ref string              err)
        {
            // Both queries run in sequence inside one timed scope.
            using (new ScopeTimer("AccessMgr::LoadConfigurationData"))
            {
                // Declared outside the try so the catch can close whichever reader is open.
                SqlDataReader dr = null;
                // Both readers are closed before the method returns, on both the success path and
                // the failure path.
                try
                {
                    // Cleared at the start so success leaves it empty.
                    err = "";
                    // Column order sets the ordinals 0 to 5 used below.
                    SqlCommand sqlCmd = new SqlCommand(
                        "select Guid, GroupName, DomainName, GroupGuid, LastImportedDateTime, rightsgroupid from AD_Configuration", 
                        m_sqlCon);

                    //execute the SQL statement
                    dr = sqlCmd.ExecuteReader();

                    // With no configuration row, config keeps its earlier values, but the
                    // rights-group lookup still runs with the old m_nGaldalinRightsGroupID.
                    if (dr.HasRows)
                    {
                        // Fallback for a null Guid column so m_strGuid is never left null.
                        Guid guid = new Guid("{00000000-0000-0000-0000-000000000000}");

                        // Only the first row is read; any further rows are ignored.
                        dr.Read();

                        // Null-safe: a null column gives the fallback guid text.
                        config.m_strGuid = dr.IsDBNull(0) ? guid.ToString() : dr.GetGuid(0).ToString();
                        // Null-safe: a null group name gives an empty string.
                        config.m_strADGroupName = dr.IsDBNull(1) ? "" : dr.GetString(1);
                        // Null-safe: a null domain gives an empty string.
                        config.m_strDefaultDomain = dr.IsDBNull(2) ? "" : dr.GetString(2);
                        // Not null-checked: a null GroupGuid throws, which goes to the catch and
                        // returns false.
                        config.m_guidADGroupID = dr.GetGuid(3);
                        // Not null-checked either; a null LastImportedDateTime also fails the
                        // whole load.
                        config.m_ADLastImportedDate = dr.GetDateTime(4);
                        // A null rights group id becomes 0; otherwise the smallint value is kept.
                        config.m_nGaldalinRightsGroupID = Convert.ToInt16(dr.IsDBNull(5) ? 0 : dr.GetInt16(5));
                    }

                    //close data reader
                    dr.Close();

                    // The reader from the first query must be closed before this one runs, since
                    // the connection allows one open reader at a time.
                    sqlCmd = new SqlCommand("USP_LU_RightsGroup_Sel", m_sqlCon);
                    // Named procedure with no parameters.
                    sqlCmd.CommandType = CommandType.StoredProcedure;

                    //execute the SQL statement
                    dr = sqlCmd.ExecuteReader();
                    // Scans the rights groups in order and stops at the first match.
                    while (dr.Read())
                    {
                        // Column 0 is read as a smallint id, and a null id counts as 0.
                        int nRightsID = Convert.ToInt16(dr.IsDBNull(0) ? 0 : dr.GetInt16(0));

                        // For example, with m_nGaldalinRightsGroupID 3, only the row whose id is 3
                        // sets the group name; if no row matches, m_strImportStaffGroup keeps its
                        // previous value.
                        if (nRightsID == config.m_nGaldalinRightsGroupID)
                        {
                            //get the name of the galdalin group
                            config.m_strImportStaffGroup = dr.IsDBNull(1) ? "" : dr.GetString(1);
                            // Leaves the loop after the first match, so later rows with the same
                            // id are not read.
                            break;
                        }
                    }
                    // Closed before returning so the connection is free for the next command.
                    dr.Close();
                }
                catch (Exception ex)
                {
                    // Fields already set in config before the failure keep their new values.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    // The guard avoids closing a reader that is null or already closed, for
                    // example when ExecuteReader itself threw.
                    if (dr != null && !dr.IsClosed)
                        dr.Close();
                    // The false return follows the reader cleanup.
                    return false;
                }
                // True once both queries finish.
                return true;
            }
        }

        /// <summary>
        /// Fills dsPhoneTypes with the id, name and description of every LU_PhoneType row, under
        /// the table name "LU_PhoneTypes".
        /// </summary>
        public bool LoadPhoneTypeData(
            ref DataSet dsPhoneTypes, 
            ref string err)
        {
            // Timed as one scope.
            using (new ScopeTimer("AccessMgr::LoadPhoneTypeData"))
            {
                // Rows filled before a failure remain in the DataSet.
                try
                {
                    // Cleared before the query.
                    err = "";
                    // Only three columns are selected.
                    SqlCommand sqlCmd = 
                        new SqlCommand(
                        "select phonetypeid, name, description from LU_PhoneType",
                        m_sqlCon);

                    //execute the SQL statement
                    SqlDataAdapter da = new SqlDataAdapter();
                    // The adapter is used only to read.
                    da.SelectCommand = sqlCmd;

                    //fill-in the dataset
                    da.Fill(dsPhoneTypes, "LU_PhoneTypes");
                }
                catch (Exception ex)
                {
                    // Traced, and the message is returned.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }

                // True also for an empty lookup table.
                return true;
            }
        }

        /// <summary>
        /// Adds one entry per column of strTable to the dictionary, keyed by column name with the
        /// DataColumn as value.
        /// </summary>
        public bool LoadTableColumns(
            string              strTable,
            ref GaldalinDictionary   dictTableColumns, 
            ref string          err)
        {
            // One timed scope for the query and the copy.
            using (new ScopeTimer("AccessMgr::LoadTableColumns"))
            {
                // Entries added before a failure stay in the dictionary.
                try
                {
                    // Cleared before any work.
                    err = "";

                    // "top 1" limits the fetch to at most one row; only the column schema of the
                    // result is used.
                    SqlCommand sqlCmd = new SqlCommand("select top 1 * from " + strTable, m_sqlCon);

                    // A fresh DataSet, so Tables[0] below is the table filled from strTable.
                    DataSet dsTable = new DataSet();
                    // A plain adapter reads the single-row result.
                    SqlDataAdapter da = new SqlDataAdapter();
                    // Only a select command is set.
                    da.SelectCommand = sqlCmd;
                    // The filled table is named after strTable.
                    da.Fill(dsTable, strTable);

                    // Every column in the result becomes one dictionary entry.
                    foreach (DataColumn de in dsTable.Tables[0].Columns)
                    {
                        // The key is the column name as the server returned it.
                        dictTableColumns.Add(de.ColumnName, de);
                    }
                }
                catch (Exception ex)
                {
                    // Traced, and the message is returned through err.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }

                // True once every column is added.
                return true;
            }
        }

        /// <summary>
        /// Writes the group name, group guid, domain, last import date and rights group id from
        /// config through USP_Admin_AD_ConfigurationUpd.
        /// </summary>
        public bool SaveConfiguration(
            ref GaldalinConfiguration    config, 
            ref string              err)
        {
            // A single stored-procedure call inside the timed scope.
            using (new ScopeTimer("AccessMgr::SaveConfiguration"))
            {
                // Unlike the load methods, err is not cleared here, so on success it keeps
                // whatever the caller passed in.
                try
                {
                    //create a SqlCommand object
                    SqlCommand sqlCmd = new SqlCommand();

                    //initialize the SqlCommand object
                    sqlCmd.Connection = m_sqlCon;

                    // Named procedure with name-bound parameters.
                    sqlCmd.CommandText = "USP_Admin_AD_ConfigurationUpd";
                    sqlCmd.CommandType = CommandType.StoredProcedure;

                    //add parameters
                    sqlCmd.Parameters.Add("@AD_GroupName", SqlDbType.VarChar).Value = config.m_strADGroupName;
                    // The group guid is sent as a Guid value, not as text.
                    sqlCmd.Parameters.Add("@AD_GroupGuid", SqlDbType.UniqueIdentifier).Value = config.m_guidADGroupID;
                    // Domain name as varchar.
                    sqlCmd.Parameters.Add("@DomainName", SqlDbType.VarChar).Value = config.m_strDefaultDomain;
                    // The import date is sent as it is held in config.
                    sqlCmd.Parameters.Add("@LastImportedDate", SqlDbType.DateTime).Value = config.m_ADLastImportedDate;
                    // The rights group id is sent as a smallint, matching how
                    // LoadConfigurationData reads it.
                    sqlCmd.Parameters.Add("@rightsgroupid", SqlDbType.SmallInt).Value = config.m_nGaldalinRightsGroupID;

                    //execute the SQL statement
                    sqlCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Traced, and the message is returned.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }

                // True after the single update runs.
                return true;
            }
        }

        /// <summary>
        /// Saves one staff record in two calls: the staff update, then the staff's rights-group
        /// assignment.
        /// </summary>
        public bool SaveStaffInfo(
            ref StaffInfo   staffInfo,
            ref string      err)
        {
            // Both calls share one timed scope.
            using (new ScopeTimer("AccessMgr::SaveStaffInfo"))
            {
                // The first call stays written if the second one throws, since there is no
                // transaction.
                try
                {
                    //create a SqlCommand object
                    SqlCommand sqlCmd = new SqlCommand();

                    //initialize the SqlCommand object
                    sqlCmd.Connection = m_sqlCon;

                    // The same procedure as the AD_UserInfo overload, but with typed guid, bit and
                    // date parameters.
                    sqlCmd.CommandText = "USP_Admin_AD_StaffUpd";
                    // Named procedure, so parameters bind by name.
                    sqlCmd.CommandType = CommandType.StoredProcedure;

                    //add parameters
                    sqlCmd.Parameters.Add("@i_staffguid", SqlDbType.UniqueIdentifier).Value = new Guid(staffInfo.m_strStaffGuid);
                    // The database's active flag is the inverse of m_bDisabled, so a disabled
                    // staff member is saved with active 0.
                    sqlCmd.Parameters.Add("@i_active", SqlDbType.Bit).Value = !staffInfo.m_bDisabled;
                    // Login text as varchar.
                    sqlCmd.Parameters.Add("@i_login", SqlDbType.VarChar).Value = staffInfo.m_strLogin;
                    // Name fields go in as varchar strings.
                    sqlCmd.Parameters.Add("@i_lastname", SqlDbType.VarChar).Value = staffInfo.m_strLastName;
                    // First name as varchar.
                    sqlCmd.Parameters.Add("@i_firstname", SqlDbType.VarChar).Value = staffInfo.m_strFirstName;
                    // Middle name as varchar.
                    sqlCmd.Parameters.Add("@i_middlename", SqlDbType.VarChar).Value = staffInfo.m_strMiddleName;
                    // Initials as varchar.
                    sqlCmd.Parameters.Add("@i_staffinitial", SqlDbType.VarChar).Value = staffInfo.m_strInitials;
                    // Title as varchar.
                    sqlCmd.Parameters.Add("@i_title", SqlDbType.VarChar).Value = staffInfo.m_strStaffTitle;
                    // Department as varchar.
                    sqlCmd.Parameters.Add("@i_dept", SqlDbType.VarChar).Value = staffInfo.m_strDepartment;
                    // Work email as varchar.
                    sqlCmd.Parameters.Add("@i_workemail", SqlDbType.VarChar).Value = staffInfo.m_strWorkEmail;
                    // Home email as varchar.
                    sqlCmd.Parameters.Add("@i_homeemail", SqlDbType.VarChar).Value = staffInfo.m_strHomeEmail;
                    // Phone as varchar.
                    sqlCmd.Parameters.Add("@i_phone", SqlDbType.VarChar).Value = staffInfo.m_strPhone;
                    // new Guid throws on text that isn't a guid, which ends the method with false
                    // before any call is sent.
                    sqlCmd.Parameters.Add("@i_AD_StaffGuid", SqlDbType.UniqueIdentifier).Value = new Guid(staffInfo.m_strADGuid);
                    // The directory modified date goes in unconverted here, while the second call
                    // below uses its UTC form.
                    sqlCmd.Parameters.Add("@i_AD_LastModifiedDate", SqlDbType.DateTime).Value = staffInfo.m_dtADLastModified;

                    //execute the SQL statement
                    sqlCmd.ExecuteNonQuery();

                    //insert user into group
                    sqlCmd = new SqlCommand();

                    //initialize the SqlCommand object
                    sqlCmd.Connection = m_sqlCon;

                    // A new command object so the first call's parameters aren't carried over.
                    sqlCmd.CommandType = CommandType.StoredProcedure;
                    // Adds the staff member to the rights group held in m_nRightsGroup.
                    sqlCmd.CommandText = "USP_Staff_RightsGroup_Ins";

                    // The same staff guid as the first call.
                    sqlCmd.Parameters.Add("@staffguid", SqlDbType.UniqueIdentifier).Value = new Guid(staffInfo.m_strStaffGuid);
                    // The rights group id as a smallint.
                    sqlCmd.Parameters.Add("@rightsgroupid", SqlDbType.SmallInt).Value = staffInfo.m_nRightsGroup;
                    // rights_no is always sent as 0.
                    sqlCmd.Parameters.Add("@rights_no", SqlDbType.TinyInt).Value = 0;
                    // The same date as above, converted with ToUniversalTime before it is sent.
                    sqlCmd.Parameters.Add("@datemodified", SqlDbType.DateTime).Value =
                        staffInfo.m_dtADLastModified.ToUniversalTime();

                    //execute the SQL statement
                    sqlCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Traced; err holds the message of whichever call failed.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }

                // True only when both calls ran.
                return true;
            }
        }

        /// <summary>
        /// Saves a staff record straight from directory user data through the same update
        /// procedure, passing every value as varchar text.
        /// </summary>
        public bool SaveStaffInfo(
            ref AD_UserInfo adUserInfo,
            ref string err)
        {
            // Same timer label as the StaffInfo overload.
            using (new ScopeTimer("AccessMgr::SaveStaffInfo"))
            {
                // One stored-procedure call; any failure returns false.
                try
                {
                    //create a SqlCommand object
                    SqlCommand sqlCmd = new SqlCommand();

                    //initialize the SqlCommand object
                    sqlCmd.Connection = m_sqlCon;

                    // The same procedure as the other overload, but here the server has to convert
                    // the text values to their column types.
                    sqlCmd.CommandText = "USP_Admin_AD_StaffUpd";
                    // Named procedure call.
                    sqlCmd.CommandType = CommandType.StoredProcedure;

                    //add parameters
                    sqlCmd.Parameters.Add("@i_staffguid", SqlDbType.VarChar).Value = adUserInfo.m_strGuid;
                    // Logon name as varchar.
                    sqlCmd.Parameters.Add("@i_login", SqlDbType.VarChar).Value = adUserInfo.m_strLogon;
                    // Last name as varchar.
                    sqlCmd.Parameters.Add("@i_lastname", SqlDbType.VarChar).Value = adUserInfo.m_strLastName;
                    // First name as varchar.
                    sqlCmd.Parameters.Add("@i_firstname", SqlDbType.VarChar).Value = adUserInfo.m_strFirstName;
                    // Middle name as varchar.
                    sqlCmd.Parameters.Add("@i_middlename", SqlDbType.VarChar).Value = adUserInfo.m_strMiddleName;
                    // Initials as varchar.
                    sqlCmd.Parameters.Add("@i_staffinitial", SqlDbType.VarChar).Value = adUserInfo.m_strInitials;
                    // Job title as varchar.
                    sqlCmd.Parameters.Add("@i_title", SqlDbType.VarChar).Value = adUserInfo.m_strJobTitle;
                    // Department as varchar.
                    sqlCmd.Parameters.Add("@i_dept", SqlDbType.VarChar).Value = adUserInfo.m_strDepartment;
                    // Work email as varchar.
                    sqlCmd.Parameters.Add("@i_workemail", SqlDbType.VarChar).Value = adUserInfo.m_strWorkEmail;
                    // Home email is always sent empty by this overload.
                    sqlCmd.Parameters.Add("@i_homeemail", SqlDbType.VarChar).Value = "";
                    // Telephone number as varchar.
                    sqlCmd.Parameters.Add("@i_phone", SqlDbType.VarChar).Value = adUserInfo.m_strTelephoneNumber;
                    // Directory guid, the same value as the staff guid.
                    sqlCmd.Parameters.Add("@i_AD_StaffGuid", SqlDbType.VarChar).Value = adUserInfo.m_strGuid;
                    // The modified date is passed as text, so its format must be one the server
                    // can convert.
                    sqlCmd.Parameters.Add("@i_AD_LastModifiedDate", SqlDbType.VarChar).Value = adUserInfo.m_strModifiedDate;

                    //execute the SQL statement
                    sqlCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Traced, and the message is returned.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }

                // No active flag or rights-group call here, unlike the StaffInfo overload.
                return true;
            }
        }

        /// <summary>
        /// Fills the dictionary with every rights group from USP_LU_RightsGroup_Sel, keyed by the
        /// "title" column.
        /// </summary>
        public bool LoadGaldalinRightsGroup(ref GaldalinDictionary dic, ref string err)
        {
            // One timed scope.
            using (new ScopeTimer("AccessMgr::LoadGaldalinRightsGroup"))
            {
                // Declared outside the try so the catch can close it.
                SqlDataReader sqlReadr = null;
                // Entries added before a failure remain in the dictionary.
                try
                {
                    // Cleared first.
                    err = "";
                    // Text "exec" call, the same procedure LoadConfigurationData runs as a stored
                    // procedure.
                    SqlCommand sqlCmd = new SqlCommand("exec USP_LU_RightsGroup_Sel", m_sqlCon);

                    //execute the SQL statement
                    sqlReadr = sqlCmd.ExecuteReader();

                    // One GaldalinGroupInfo per row, built from the current row.
                    while (sqlReadr.Read())
                    {
                        // Built from the reader's current row.
                        GaldalinGroupInfo grpInfo = new GaldalinGroupInfo(sqlReadr);

                        // The key is the title text, not the numeric id.
                        dic.Add(sqlReadr["title"].ToString(), grpInfo);
                    }

                    //close data reader
                    sqlReadr.Close();
                }
                catch (Exception ex)
                {
                    // Traced, and the message is returned.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;

                    // Closes the reader only when it exists and is still open.
                    if (sqlReadr != null && !sqlReadr.IsClosed)
                        sqlReadr.Close();
                    // False after the cleanup.
                    return false;
                }
                // True after every row is read.
                return true;
            }
        }


        //licensing **************************************************************************************

        public bool AssignStaffLicense(string strStaffGuid, string strLicenseGuid,
            string strLicenseTypeId, ref string err)
        {
            // Inserts one license row linking a staff guid to a license guid and type through
            // USP_LicenseIns, with a fixed placeholder modified date.
            using (new ScopeTimer("AccessMgr::AssignStaffLicense"))
            {
                // One stored-procedure call; any failure returns false.
                try
                {
                    // Fixed placeholder value used for @datemodified.
                    DateTime dtPlaceHolder = new DateTime(1900, 1, 1);

                    //create a SqlCommand object
                    SqlCommand sqlCmd = new SqlCommand();

                    //initialize the SqlCommand object
                    sqlCmd.Connection = m_sqlCon;
                    // Named procedure, parameters bound by name.
                    sqlCmd.CommandText = "USP_LicenseIns";
                    // Set so the parameter names bind directly.
                    sqlCmd.CommandType = CommandType.StoredProcedure;
                    // The guids are passed as varchar text exactly as given.
                    sqlCmd.Parameters.Add("@staffguid", SqlDbType.VarChar).Value = strStaffGuid;
                    // License guid text.
                    sqlCmd.Parameters.Add("@licenseguid", SqlDbType.VarChar).Value = strLicenseGuid;
                    // License type id text.
                    sqlCmd.Parameters.Add("@licensetypeid", SqlDbType.VarChar).Value = strLicenseTypeId;
                    // Every license inserted here gets the same fixed date.
                    sqlCmd.Parameters.Add("@datemodified", SqlDbType.DateTime).Value = dtPlaceHolder;


                    //execute the SQL statement
                    sqlCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Traced, and the message is returned.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    // err is set only on failure; on success it keeps the caller's value.
                    return false;
                }

                // True after the insert runs.
                return true;
            }
        }

        /// <summary>
        /// Deletes a license through USP_LicenseDel using licInfo's license guid as text.
        /// </summary>
        public bool RemoveStaffLicense(LicenseInfo licInfo, ref string err)
        {
            // One timed call.
            using (new ScopeTimer("AccessMgr::RemoveStaffLicense"))
            {
                // A null licInfo throws here and is returned as false.
                try
                {
                    // This date value is not passed to the delete call.
                    DateTime dtPlaceHolder = new DateTime(1900, 1, 1);

                    //create a SqlCommand object
                    SqlCommand sqlCmd = new SqlCommand();

                    //initialize the SqlCommand object
                    sqlCmd.Connection = m_sqlCon;
                    // Named procedure.
                    sqlCmd.CommandText = "USP_LicenseDel";
                    // Stored-procedure command type.
                    sqlCmd.CommandType = CommandType.StoredProcedure;
                    // The guid is turned into text before being sent as varchar.
                    sqlCmd.Parameters.Add("@licenseguid", SqlDbType.VarChar).Value = licInfo.m_guidLicense.ToString();

                    //execute the SQL statement
                    sqlCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Traced, and the message is returned.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    // err is left untouched on success.
                    return false;
                }

                // True after the delete runs.
                return true;
            }
        }

        /// <summary>
        /// Looks up the staff member's license of one fixed type that isn't flagged in DBFlag, and
        /// returns it through licInfo.
        /// </summary>
        public bool GetUserWMLicense(string strStaffGuid, ref LicenseInfo licInfo, ref string err)
        {
            // One timed scope.
            using (new ScopeTimer("AccessMgr::GetUserWMLicense"))
            {
                // Declared outside the try so the catch can close it.
                SqlDataReader sqlReadr = null;
                // The staff guid is bound as a parameter, while the license type id is fixed in
                // the text.
                try
                {
                    // DBFlag & 1 <> 1 leaves out rows whose lowest bit is set: DBFlag 3 gives 3 &
                    // 1 = 1 and is excluded, DBFlag 2 gives 0 and is kept.
                    string strSQL = string.Format(
                        "SELECT licenseguid, staffguid, licensetypeid from License where " +
                        "licensetypeid = '420A9900-7939-11D4-BD34-0050DAB66630' AND DBFlag & 1 <> 1 " +
                        "AND staffguid = @staffguid");
                    // Built on the shared connection.
                    SqlCommand sqlCmd = new SqlCommand(strSQL, m_sqlCon);
                    // The staff guid is sent as varchar text.
                    sqlCmd.Parameters.Add("@staffguid", SqlDbType.VarChar).Value = strStaffGuid;

                    //execute the SQL statement
                    sqlReadr = sqlCmd.ExecuteReader();

                    // Each row replaces licInfo, so with several matches the last row read wins;
                    // with none, licInfo keeps the caller's value and the method still returns
                    // true.
                    while (sqlReadr.Read())
                    {
                        // A new LicenseInfo built from the current row.
                        licInfo = new LicenseInfo(sqlReadr);
                    }

                    //close data reader
                    sqlReadr.Close();
                }
                catch (Exception ex)
                {
                    // Traced, and the message is returned.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    // Closes the reader only when it exists and is still open.
                    if (sqlReadr != null && !sqlReadr.IsClosed)
                        sqlReadr.Close();
                    // False after the cleanup.
                    return false;
                }
                // True whether or not a license was found; callers check licInfo to tell.
                return true;
            }
        }

        /// <summary>
        /// Loads each unflagged license type row of one fixed type, decrypts its license count and
        /// adds it to nTotalLicenses, storing each row in the dictionary under keys "1", "2" and so
        /// on.
        /// </summary>
        public bool LoadWMLicenseTypes(ref GaldalinDictionary dic, ref int nTotalLicenses,
            ref string err)
        {
            // One timed scope covers the query and every decryption.
            using (new ScopeTimer("AccessMgr::LoadWMLicenseTypes"))
            {
                // A failure partway through leaves earlier rows in dic and their counts already
                // added to nTotalLicenses.
                try
                {
                    // --- Load Security Object ---
                    fensaTiaSecurityObj m_objSecurity = new fensaTiaSecurityObj();
                    int m_len_uint32, m_len_rtguid, m_len_auchar;

                    // Cleared before the query.
                    err = "";
                    // Uses the same fixed type id and DBFlag filter as GetUserWMLicense;
                    // licensecount is column 2, which GetSqlBinary reads below.
                    string strSQL = string.Format(
                        "SELECT licensetypeid, modulename, licensecount, AccountNo, GroupCode, " +
                        "ProductCode from LU_LicenseType where licensetypeid = " +
                        "'420A9900-7939-11D4-BD34-0050DAB66630' AND DBFlag & 1 <> 1");
                    // No parameters are needed, since the filter is fixed text.
                    SqlCommand sqlCmd = new SqlCommand(strSQL, m_sqlCon);

                    //execute the SQL statement
                    SqlDataReader sqlReadr = sqlCmd.ExecuteReader();
                    // Keys start at 1 and go up by one for each row read, whether or not it has a
                    // count.
                    int nCount = 1;

                    // Every row is added to dic; only rows with a non-null count add to the total.
                    while (sqlReadr.Read())
                    {
                        // Built from the current row before the count is filled in.
                        LU_LicenseTypeInfo m_info = new LU_LicenseTypeInfo(sqlReadr);

                        // Read License count
                        if (sqlReadr["licensecount"].GetType() != typeof(DBNull))
                        {
                            // Marshal.SizeOf(typeof(Guid)) is 16, so the count is read starting at
                            // byte 16 of the decrypted data.
                            m_len_rtguid = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Guid));
                            // Marshal.SizeOf(typeof(int)) is 4, the number of bytes copied for the
                            // count.
                            m_len_uint32 = System.Runtime.InteropServices.Marshal.SizeOf(typeof(int));
                            m_len_auchar = System.Runtime.InteropServices.Marshal.SizeOf(typeof(char));


                            // The encrypted count comes in as binary from column 2.
                            byte[] byteLicencecount = (byte[])sqlReadr.GetSqlBinary(2);
                            // Decrypted through the security object before the count can be read.
                            byte[] byteDeccount = (byte[])m_objSecurity.DecryptDataStreamEx(byteLicencecount,
                                    "fensaTiaLicChallengeKey", "fensaTiaLicenseMagic");

                            // A 4-byte buffer that receives the count bytes.
                            byte[] byteLicence = new byte[m_len_uint32];
                            // Copies bytes 16 to 19 of the decrypted data; a result shorter than
                            // 20 bytes throws, which returns false.
                            Buffer.BlockCopy(byteDeccount, m_len_rtguid, byteLicence, 0, m_len_uint32);
                            // BitConverter reads the 4 bytes in the machine's byte order.
                            m_info.m_nLicenceCount = BitConverter.ToInt32(byteLicence, 0);

                            // nTotalLicenses is added to, not reset: starting from 0, counts of 5
                            // and 10 leave it at 15, but a caller starting from 7 gets 22.
                            nTotalLicenses += m_info.m_nLicenceCount;

                        }

                        // The key is the row's position in the read order, not its license type
                        // id.
                        dic.Add(nCount.ToString(), m_info);
                        // Goes up once for each row read, so the keys have no gaps.
                        nCount++;
                    }

                    //close data reader
                    sqlReadr.Close();
                }
                catch (Exception ex)
                {
                    // Traced, and the message is returned.
                    GaldalinTrace.WriteException(ex);
                    err = ex.Message;
                    return false;
                }

                // True after every row is read.
                return true;
            }
        }

    }


}
