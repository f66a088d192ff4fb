/*
 * Upgrades a set of SQL Server databases from version 7.50.00 to 7.50.20 by running SQL scripts
 * embedded as assembly resources, and writes each batch to a log file that is rotated on every
 * run. Main parses the command line and calls UpgradeDatabases. That method checks which of the
 * LocalAdmin and CentralAdmin databases exist and upgrades the bin databases each admin lists,
 * each bin in its own transaction. It then upgrades the admin databases together under one
 * transaction on the shared static connection. Version checks leave the trimmed version in the
 * static CurrentVersion field, which each caller reads straight after the check, and a database
 * already at the target version counts as a success. HandleErrors logs each failure, and the
 * failure travels back up as a ReturnValues code that becomes the process exit code.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.IO;
using System.Resources;
using System.Linq;
using GaldalinEngInstall_cs;

namespace WMDatabaseUgrade
{
    public class ProcessUpgrade
    {
     
        #region Common Activities

        /// <summary>
        /// SqlCommand.CommandTimeout is in seconds, so every command created here may run for up to
        /// 30 minutes before it times out.
        /// </summary>
        public const int SQL_QUERY_COMMAND_TIMEOUT = 1800;

        public const string ERROR_MESSAGE_TITLE = "Database Upgrade";

        /// <summary>
        /// Compared for exact equality with CurrentVersion, which CheckDBVersion cuts to its first
        /// 7 characters, so both version strings must be exactly 7 characters long to ever match.
        /// </summary>
        public static string VersionSupposedToBeUpgradedFrom = "7.50.00";
        public static string VersionToBeUpgradedTo = "7.50.20";

        /// <summary>
        /// Set from the silent-mode flag in UpgradeDatabases: false when the first argument was -s.
        /// </summary>
        public static bool bShowMessageBox = true;

        public static string UprgadeScriptFolder = string.Empty;
        /// <summary>
        /// Written by CheckDBVersion and read by UpgradeAdminDB and UpgradeSingleBinDB right after
        /// their call to it, so no other check may run between the two.
        /// </summary>
        public static string CurrentVersion = string.Empty;
        public static string logString = string.Empty;
        /// <summary>
        /// EnableOptionsOnDB opens and disposes its own connection in this field. UpgradeDatabases
        /// then replaces it with a new master connection that carries the admin transaction.
        /// ComposeErrorMessage only prints a database name while this field is non-null.
        /// </summary>
        public static SqlConnection conn = null; // one shared sqlconnection with all functions in this class

        /// <summary>
        /// Shared by several methods, and each of them overwrites it and disposes it. Nested calls
        /// such as UpgradeAdminDB calling CheckDBVersion therefore replace the command the outer
        /// method created.
        /// </summary>
        public static SqlCommand sqlcmd;

        /// <summary>
        /// Opened by UpgradeDatabases and used by every logging call in the class. Those calls
        /// assume it is open, apart from HandleErrors, which checks for null.
        /// </summary>
        public static System.IO.StreamWriter logStream;
        /// <summary>
        /// Set by EnableOptionsOnDB from whether LocalAdmin..ydbversion exists. It decides whether
        /// the LocalAdmin bins and the LocalAdmin database are upgraded at all.
        /// </summary>
        public static bool EnableLocalDB = false;
        /// <summary>
        /// Set by EnableOptionsOnDB from whether CentralAdmin..ydbversion exists. It decides
        /// whether the CentralAdmin bins and the CentralAdmin database are upgraded at all.
        /// </summary>
        public static bool EnableCentralDB = false;
        public static string strDBToUpgrade = "";
        public static string strTBDBToUpgrade = "";
        /// <summary>
        /// Overwritten by CheckDBEdition with the first ProductID read from the Product table.
        /// </summary>
        public static string CurrentEdition = "0";

        public static bool bUpgradeIfAlreadyIn61 = false;

        public static string strSQLServerHostName = string.Empty;
        public static string SAPassword = string.Empty;

        /// <summary>
        /// These numeric values are the exit codes Main returns, and they are also the Error ID
        /// written by ComposeErrorMessage.
        /// </summary>
        public enum ReturnValues
        {
            Success = 0,
            DatabaseVersionIsInvalidForUpgrade = 1,
            FailedWithSQLError = 2,
            InvalidArgument = 3,
            SQLScriptFilesNotFound = 4,
            UnknownError = 5
        };

        /// <summary>
        /// Runs the whole upgrade in a fixed order: rotate the log, detect the admin databases,
        /// upgrade the bins, then upgrade the admin databases in one transaction. Bin upgrades
        /// commit on their own, so a later admin failure does not undo them. The finally block
        /// disposes the transaction, the connection and the log on every path, including the early
        /// returns.
        /// </summary>
        public static ProcessUpgrade.ReturnValues UpgradeDatabases(bool bSilentMode, string LogFilePath, string SQLServerHostName)
        {
            SqlTransaction sqltrans = null;
            try
            {
                string GaldalinGUID = "210FD72E-5E49-4A90-8A52-041593F196DA";
                // The sa password is fetched once and reused in every connection string this class
                // builds.
                SAPassword = PasswordManager.GetSAPassword(GaldalinGUID);
                strSQLServerHostName = SQLServerHostName.TrimEnd();
                if (bSilentMode == true)
                { bShowMessageBox = false; }
                else
                { bShowMessageBox = true; }

                ProcessUpgrade.ReturnValues retval = ProcessUpgrade.ReturnValues.Success;

                string MyLogFilePath = LogFilePath;
                string MyLogFilePathOLD = LogFilePath + ".1";
                // Keeps one earlier log. The existing ".1" file is deleted and the current log is
                // renamed to it. Read-only flags are cleared first because File.Delete and
                // File.Move refuse read-only files.
                if (File.Exists(MyLogFilePath))
                {
                    RemoveReadOnlyAttribute(MyLogFilePathOLD);
                    File.Delete(MyLogFilePathOLD);
                    RemoveReadOnlyAttribute(MyLogFilePath);
                    File.Move(MyLogFilePath, MyLogFilePathOLD);
                }
                logStream = new System.IO.StreamWriter(MyLogFilePath);
                logStream.WriteLine();
                logStream.WriteLine("Start Upgrading Engagement WM databases from 7.5 to 7.5 Q4 on: " + DateTime.Now);
                logStream.WriteLine();

                // Must run before the upgrade steps because it sets EnableLocalDB and
                // EnableCentralDB. A failure here returns before the master connection below is
                // opened.
                retval = EnableOptionsOnDB();
                if (retval != ReturnValues.Success)
                {
                    return retval;
                }

                // The master connection kept in the static field. The admin transaction is begun
                // on it, and ChangeDatabase later points it at each admin database in turn.
                string connString = "Server=" + strSQLServerHostName + "\\PROFXENGAGEMENT;DataBase=master;User ID=sa;Password=" + SAPassword + ";Trusted_Connection=False";
                conn = new SqlConnection(connString);
                conn.Open();

                // Bins are upgraded before their admin database. Each bin commits separately, so
                // when a bin fails, the bins upgraded before it stay upgraded.
                if (EnableCentralDB == true)
                {
                    logStream.WriteLine("Upgrading CentralBin Databases from " + VersionSupposedToBeUpgradedFrom + " To " + VersionToBeUpgradedTo);
                    retval = UpgradeBinDBs("CentralAdmin");
                    if (retval != ReturnValues.Success)
                    {
                        logStream.Close();
                        return retval;
                    }
                }
                if (EnableLocalDB == true)
                {
                    logStream.WriteLine("Upgrading LocalBin Databases from " + VersionSupposedToBeUpgradedFrom + " To " + VersionToBeUpgradedTo);
                    retval = UpgradeBinDBs("LocalAdmin");
                    if (retval != ReturnValues.Success)
                    {
                        return retval;
                    }
                }

                // One transaction covers both admin databases. ChangeDatabase keeps the same
                // connection and therefore the same transaction, so CentralAdmin and LocalAdmin
                // commit or roll back together.
                sqltrans = conn.BeginTransaction();
                logStream.WriteLine("Admin Databases SQL Transaction is Started.");

                if (EnableCentralDB == true)
                {
                    logStream.WriteLine("Switching to CentralAdmin Database....");
                    conn.ChangeDatabase("CentralAdmin");

                    logStream.WriteLine("Upgrading CentralAdmin from " + VersionSupposedToBeUpgradedFrom + " To " + VersionToBeUpgradedTo);
                    retval = UpgradeAdminDB(sqltrans);
                    if (retval != ReturnValues.Success)
                    {
                        // Undoes the CentralAdmin work already done on this transaction. Bin
                        // databases upgraded earlier are not affected.
                        sqltrans.Rollback();
                        logStream.WriteLine("SQL Transaction is being rolled back.");
                        return retval;
                    }
                    
                }
                if (EnableLocalDB == true)
                {
                    logStream.WriteLine("Switching to LocalAdmin Database....");
                    conn.ChangeDatabase("LocalAdmin");
                    logStream.WriteLine("Upgrading LocalAdmin from " + VersionSupposedToBeUpgradedFrom + " To " + VersionToBeUpgradedTo);
                    retval = UpgradeAdminDB(sqltrans);
                    if (retval != ReturnValues.Success)
                    {
                        sqltrans.Rollback();
                        logStream.WriteLine("SQL Transaction is being rolled back.");
                        return retval;
                    }
                   
                }

                // Reached only when every enabled step returned Success.
                sqltrans.Commit();
                logStream.WriteLine("SQL Transaction is committed.");
                logStream.WriteLine("Upgrade Completed successfully.");
                return retval;
            }
            catch (SqlException ex)
            {
                // sqltrans is still null if the failure happened before the admin phase, for
                // example while opening the connection or upgrading bins, so there is nothing to
                // roll back.
                if (sqltrans != null)
                {
                    sqltrans.Rollback();
                }
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.FailedWithSQLError);
                return ProcessUpgrade.ReturnValues.FailedWithSQLError;
            }
            catch (Exception ex)
            {
                if (sqltrans != null)
                {
                    sqltrans.Rollback();
                }
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.UnknownError);
                return ProcessUpgrade.ReturnValues.UnknownError;
            }
            finally
            {
                if (sqltrans != null) sqltrans.Dispose();
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
                if (logStream != null)
                {
                    logStream.Close();
                    logStream.Dispose();
                }
            }
        }

        /*Enable Options based on which are the Admin Databases installed. Like if there is no LocalAdmin then the Local Bin's should not be upgraded*/
        private static ProcessUpgrade.ReturnValues EnableOptionsOnDB()
        {
            // Finds out whether LocalAdmin and CentralAdmin exist. object_id returns NULL when
            // either the database or its ydbversion table is missing, and COALESCE turns that into
            // the text 'NULL' so the query always returns one row to test. A SqlException gives
            // FailedWithSQLError; any other exception reaches the caller.
            try
            {
                ProcessUpgrade.ReturnValues retval = ProcessUpgrade.ReturnValues.Success;
                string strDBToSearch = string.Empty;
                string connString = "Server=" + strSQLServerHostName + "\\PROFXENGAGEMENT;DataBase=master;User ID=sa;Password=" + SAPassword + ";Trusted_Connection=False";
                conn = new SqlConnection(connString);
                conn.Open();

                sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandTimeout = SQL_QUERY_COMMAND_TIMEOUT;
                sqlcmd.CommandText = "select COALESCE(CAST(object_id('Localadmin..ydbversion') AS VARCHAR(100)), 'NULL')";
                IDataReader dr = sqlcmd.ExecuteReader();

                while (dr.Read())
                {
                    strDBToSearch = dr.GetValue(0).ToString();
                    if (strDBToSearch == "NULL")
                    {
                        EnableLocalDB = false;
                        break;
                    }
                    else
                    {
                        EnableLocalDB = true;
                        break;
                    }
                }

                // Closing the connection also closes the first data reader, which was never
                // closed. Only then can the same connection run the second query.
                conn.Close();
                conn.Open();

                sqlcmd.CommandText = "select COALESCE(CAST(object_id('Centraladmin..ydbversion') AS VARCHAR(100)), 'NULL')";
                sqlcmd.CommandTimeout = SQL_QUERY_COMMAND_TIMEOUT;
                dr = sqlcmd.ExecuteReader();
                while (dr.Read())
                {
                    strDBToSearch = dr.GetValue(0).ToString();
                    if (strDBToSearch == "NULL")
                    {
                        EnableCentralDB = false;
                        break;
                    }
                    else
                    {
                        EnableCentralDB = true;
                        break;
                    }
                }
                return retval;
            }
            catch (SqlException ex)
            {
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.FailedWithSQLError);
                return ProcessUpgrade.ReturnValues.FailedWithSQLError;
            }
            finally
            {
                // Disposes the static conn; UpgradeDatabases puts a fresh connection in the field
                // afterwards.
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
                if (sqlcmd != null) sqlcmd.Dispose();
            }

        }

        public static ProcessUpgrade.ReturnValues CheckDBVersion(string DBName)
        {
            SqlDataReader dr = null;
            SqlConnection sqlcnn = null;

            try
            {
                string connString = "Server=" + strSQLServerHostName + "\\PROFXENGAGEMENT;DataBase=" + DBName + ";User ID=sa;Password=" + SAPassword + ";Trusted_Connection=False";
                sqlcnn = new SqlConnection(connString);
                sqlcnn.Open();

                sqlcmd = new SqlCommand();
                sqlcmd.Connection = sqlcnn;
                sqlcmd.CommandTimeout = SQL_QUERY_COMMAND_TIMEOUT;
                sqlcmd.CommandText = "select versionname from ydbversion";
                dr = sqlcmd.ExecuteReader();

                // CurrentVersion is reset first so that a value from an earlier database cannot
                // survive when the table has no rows.
                CurrentVersion = string.Empty;
                while (dr.Read())
                {
                    CurrentVersion = dr.GetValue(0).ToString();
                    break;
                }
                // When there is no row or the value is shorter than 7 characters, Substring throws
                // ArgumentOutOfRangeException. The general catch turns that into UnknownError for
                // this database.
                CurrentVersion = CurrentVersion.Trim().Substring(0, 7);
                return ProcessUpgrade.ReturnValues.Success;
            }
            catch (SqlException ex)
            {
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.FailedWithSQLError, DBName);
                return ProcessUpgrade.ReturnValues.FailedWithSQLError;
            }
            catch (Exception ex)
            {
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.UnknownError, DBName);
                return ProcessUpgrade.ReturnValues.UnknownError;
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
                if (sqlcnn != null)
                {
                    sqlcnn.Close();
                    sqlcnn.Dispose();
                }
                sqlcmd.Dispose();
            }
        }

        /// <summary>
        /// Stores the first ProductID from the Product table in CurrentEdition, cast to at most two
        /// characters. It has no try block, so connection or query errors reach the caller. If the
        /// table is empty, CurrentEdition keeps its earlier value.
        /// </summary>
        public static void CheckDBEdition(string DBName)
        {
            SqlDataReader dr;
            string connString = "Server=" + strSQLServerHostName + "\\PROFXENGAGEMENT;DataBase=" + DBName + ";User ID=sa;Password=" + SAPassword + ";Trusted_Connection=False";
            SqlConnection sqlcnn = new SqlConnection(connString);
            sqlcnn.Open();

            sqlcmd = new SqlCommand();
            sqlcmd.Connection = sqlcnn;
            sqlcmd.CommandText = "select CAST(ProductID AS VARCHAR(2)) from Product";
            sqlcmd.CommandTimeout = SQL_QUERY_COMMAND_TIMEOUT;
            dr = sqlcmd.ExecuteReader();

            while (dr.Read())
            {
                CurrentEdition = dr.GetValue(0).ToString();
                break;
            }
            sqlcnn.Close();
            sqlcnn.Dispose();
            sqlcmd.Dispose();
        }

        /// <summary>
        /// Upgrades the database the shared conn currently points at, inside the caller's
        /// transaction. A database at VersionSupposedToBeUpgradedFrom runs
        /// Upgrade_Encrypted_Admin.sql. One already at VersionToBeUpgradedTo succeeds with no work,
        /// so the upgrade can be rerun. Any other version returns
        /// DatabaseVersionIsInvalidForUpgrade.
        /// </summary>
        public static ProcessUpgrade.ReturnValues UpgradeAdminDB(SqlTransaction Transaction)
        {
            try
            {
                ProcessUpgrade.ReturnValues retval = ProcessUpgrade.ReturnValues.Success;
                sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandTimeout = SQL_QUERY_COMMAND_TIMEOUT;
                // The version is read over a separate connection, not through the transaction, so
                // CheckDBVersion only sees ydbversion as it was committed.
                retval = CheckDBVersion(conn.Database);
                if (retval != ProcessUpgrade.ReturnValues.Success)
                {
                    return retval;
                }

                if (CurrentVersion == VersionSupposedToBeUpgradedFrom)
                {
                    logString = "Executing Upgrade_Encrypted_Admin.sql on " + strDBToUpgrade + " database";
                    logStream.WriteLine("");
                    logStream.WriteLine(logString);
                    logStream.WriteLine("");

                    // The script's result becomes this method's result, and the caller rolls back
                    // the shared transaction when it is not Success.
                    retval = ExecuteScriptFile("Upgrade_Encrypted_Admin.sql", Transaction, conn);

                    logString = "Execution Complete on " + "Upgrade_Encrypted_Admin.sql";
                    logStream.WriteLine("");
                    logStream.WriteLine(logString);
                    logStream.WriteLine("");
                }
                else
                {
                    if (CurrentVersion == VersionToBeUpgradedTo)
                    {
                        retval = ProcessUpgrade.ReturnValues.Success;
                    }
                    else
                    {
                        string ErrText = "Database Version of " + CurrentVersion + " in [" + conn.Database + "] is not valid for this upgrade." + " Expected Database Version: " + VersionSupposedToBeUpgradedFrom;
                        retval = ProcessUpgrade.ReturnValues.DatabaseVersionIsInvalidForUpgrade;
                        HandleErrors(ErrText, retval);
                    }
                }
                return retval;
            }
            catch (Exception ex)
            {
                ProcessUpgrade.ReturnValues retval = ProcessUpgrade.ReturnValues.UnknownError;
                HandleErrors(ex.Message, retval);
                return retval;
            }
            finally
            {
                sqlcmd.Dispose();
            }
        }

        //This function checks for "GO" tokens in the file and executes the SQL Commands one by one. Exec sp_dbcmptlevel is handled separately and not executed.
        private static ProcessUpgrade.ReturnValues RunSingleSQLScript(string SQLScriptText, SqlTransaction Transaction, SqlConnection sqlcnn)
        {
            // A script is split into batches because SqlCommand cannot execute the GO separator.
            // Example: "A\r\nGO\r\nB" runs the batch "A\r\n" and then "B\r\n". Batches run in
            // order, and the first one that fails stops the script and sets the result.
            try
            {
                ProcessUpgrade.ReturnValues retval = ProcessUpgrade.ReturnValues.Success;
                string SQLCode = "";

                // This is a case-sensitive exact match: only the text "EXEC sp_dbcmptlevel" is
                // turned into a comment, while other spellings run unchanged.
                SQLScriptText = SQLScriptText.Replace("EXEC sp_dbcmptlevel", "--EXEC sp_dbcmptlevel");
                

                using (StringReader sr = new StringReader(SQLScriptText))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // A line counts as a separator only when it holds nothing but GO after
                        // trimming, in any case. GO followed by anything else on the same line
                        // stays in the batch.
                        if (line.Trim().ToUpper() == "GO")
                        {
                            retval = RunSingleSQLBatch(SQLCode, Transaction, sqlcnn);
                            SQLCode = "";
                            // After a failure the loop ends, and the test below also keeps the
                            // unfinished trailing batch from running.
                            if (retval == ProcessUpgrade.ReturnValues.Success) continue; else break;
                        }
                        SQLCode = SQLCode + line + "\r\n";
                    }
                    // Handles a last batch that has no closing GO. Whitespace-only leftovers are
                    // skipped.
                    if (retval == ProcessUpgrade.ReturnValues.Success && SQLCode.Trim().Length > 0)
                    {
                        retval = RunSingleSQLBatch(SQLCode, Transaction, sqlcnn);
                    }
                }

                return retval;
            }
            catch (Exception ex)
            {
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.UnknownError, sqlcnn.Database);
                return ProcessUpgrade.ReturnValues.UnknownError;
            }
        }

        /// <summary>
        /// Executes one batch on the given connection and transaction. The result is Success when
        /// the batch is empty or runs without throwing. Exceptions are logged against the
        /// connection's database and turned into error codes.
        /// </summary>
        private static ProcessUpgrade.ReturnValues RunSingleSQLBatch(string SQLScriptText, SqlTransaction Transaction, SqlConnection sqlcnn)
        {
            SqlCommand sqlcmd = null;
            try
            {
                sqlcmd = new SqlCommand();
                sqlcmd.Connection = sqlcnn;
                sqlcmd.CommandTimeout = SQL_QUERY_COMMAND_TIMEOUT;
                // SqlClient rejects a command on a connection with a pending local transaction
                // unless the command is enlisted in it, so the transaction must be set before
                // execution.
                sqlcmd.Transaction = Transaction;

                if (SQLScriptText.Length > 0)
                {
                    logStream.WriteLine("");
                    // The batch is logged before the replacement below, so the log holds the
                    // marker text, not the text that is executed.
                    logStream.WriteLine(SQLScriptText);
                    logStream.WriteLine("GO");

                    // Every occurrence of the marker text is replaced with the fixed literal
                    // before the batch is sent to the server.
                    string SEPassword = SQLScriptText.Replace("****sepassword****", "SE_PASSWORD_PLACEHOLDER");
                    sqlcmd.CommandText = SEPassword;

                    if (SEPassword.Contains("Artificial Error"))
                    {
                        logStream.WriteLine("");
                    }
                    sqlcmd.ExecuteNonQuery();
                    logStream.WriteLine("");
                    logStream.WriteLine("");
                }

                return ProcessUpgrade.ReturnValues.Success;
            }
            catch (SqlException ex)
            {
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.FailedWithSQLError, sqlcnn.Database);
                return ProcessUpgrade.ReturnValues.FailedWithSQLError;
            }
            catch (Exception ex)
            {
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.UnknownError, sqlcnn.Database);
                return ProcessUpgrade.ReturnValues.UnknownError;
            }
            finally
            {
                if (sqlcmd != null) sqlcmd.Dispose();
            }
        }

        /// <summary>
        /// This overload takes the database name from the shared static connection, or none when
        /// conn is not set.
        /// </summary>
        private static void HandleErrors(string ErrorText, ProcessUpgrade.ReturnValues returnValue)
        {
            HandleErrors(ErrorText, returnValue, ProcessUpgrade.conn?.Database);
        }

        /// <summary>
        /// Writes the composed error text to the log when one is open. No exception leaves this
        /// method, so error reporting never adds a second failure to the one being reported.
        /// </summary>
        private static void HandleErrors(string ErrorText, ProcessUpgrade.ReturnValues returnValue, string DatabaseName)
        {
            string ErrorMessage = string.Empty;
            try
            {
                ErrorMessage = ComposeErrorMessage(ErrorText, returnValue, DatabaseName);
                if (logStream != null)
                {
                    logStream.Write(ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage.Equals(string.Empty);
            }
        }

        /// <summary>
        /// Builds the error text, for example FailedWithSQLError gives "Error ID: 2", "Error Code:
        /// FailedWithSQLError", "Database: &lt;name&gt;", a blank line, then "Description:
        /// &lt;text&gt;". The database name is only filled in while the static conn field is
        /// non-null. Any exception gives an empty string.
        /// </summary>
        private static string ComposeErrorMessage(string ErrorText, ProcessUpgrade.ReturnValues RetVal, string DatabaseName)
        {
            string ErrMessage;
            try
            {
                ErrMessage = string.Empty;
                string DBName = string.Empty;
                if (conn != null)
                {
                    DBName = DatabaseName;
                }

                ErrMessage = ErrMessage + "Error ID: " + Convert.ToInt32(RetVal).ToString() + "\r\n" + "Error Code: " + ((System.Enum)RetVal).ToString() + "\r\n" + "Database: " + DBName + "\r\n\r\n" + "Description: " + ErrorText;
                return ErrMessage;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Loads a SQL script embedded in this assembly and runs it through RunSingleSQLScript on
        /// the given connection and transaction. For example "Upgrade_Encrypted_Bin.sql" is looked
        /// up as "WMDBUpgradeFrom611To70.Resources.Upgrade_Encrypted_Bin.sql".
        /// </summary>
        private static ProcessUpgrade.ReturnValues ExecuteScriptFile(string ScriptName, SqlTransaction Transaction, SqlConnection sqlcnn)
        {
            System.IO.Stream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                ProcessUpgrade.ReturnValues retval = ProcessUpgrade.ReturnValues.Success;
                string SQLScriptText;

                string strResourceFileName = "WMDBUpgradeFrom611To70" + ".Resources." + ScriptName;
                Assembly myAssembly = Assembly.GetExecutingAssembly();
                string[] ManifestResourceNames = myAssembly.GetManifestResourceNames();

                // The name is checked against the manifest first so that a missing script is
                // reported as SQLScriptFilesNotFound and not as a general error.
                if (ManifestResourceNames.Contains(strResourceFileName) == false)
                {
                    string ErrText = "The Script file [" + ScriptName + "] is missing from the Resource.";
                    retval = ProcessUpgrade.ReturnValues.SQLScriptFilesNotFound;
                    HandleErrors(ErrText, retval, sqlcnn.Database);
                    return retval;
                }

                file = myAssembly.GetManifestResourceStream(strResourceFileName);
                if (file != null)
                {
                    sr = new StreamReader(file);
                    SQLScriptText = sr.ReadToEnd();

                    // The database name here comes from the static conn field, not from sqlcnn, so
                    // during bin upgrades it names whatever database the shared connection is on.
                    logString = "Executing " + ScriptName.ToString() + " on " + conn.Database + " database";
                    logStream.WriteLine("");
                    logStream.WriteLine(logString);
                    logStream.WriteLine("");

                    retval = RunSingleSQLScript(SQLScriptText, Transaction, sqlcnn);

                    logString = "Execution Complete on " + ScriptName.ToString();
                    logStream.WriteLine("");
                    logStream.WriteLine(logString);
                    logStream.WriteLine("");
                }
                return retval;
            }
            catch (Exception ex)
            {
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.UnknownError, sqlcnn.Database);
                return ProcessUpgrade.ReturnValues.UnknownError;
            }
            finally
            {
                if (file != null) file.Dispose();
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the bin database names from the admin database's bin table. The inner join with
        /// master..sysdatabases drops names that have no database on the server. Each bin is
        /// upgraded in turn, and the first non-Success result is returned at once. The reader stays
        /// open on this connection while each bin is upgraded, so UpgradeSingleBinDB opens its own
        /// connections.
        /// </summary>
        public static ProcessUpgrade.ReturnValues UpgradeBinDBs(string AdminDatabaseName)
        {
            SqlDataReader dr = null;
            SqlConnection sqlcnn = null;
            SqlCommand queryStatement = null;
            try
            {
                ProcessUpgrade.ReturnValues retval = ProcessUpgrade.ReturnValues.Success;

                /*to get admin's bin's*/

                string connString = "Server=" + strSQLServerHostName + "\\PROFXENGAGEMENT;DataBase=" + AdminDatabaseName + ";User ID=sa;Password=" + SAPassword + ";Trusted_Connection=False";
                sqlcnn = new SqlConnection(connString);
                sqlcnn.Open();

                queryStatement = new SqlCommand();
                queryStatement.Connection = sqlcnn;
                queryStatement.CommandText = "select BinDBName FROm bin INNER JOIN master..sysdatabases d on (bin.BinDBName = d.name)";
                dr = queryStatement.ExecuteReader();

                while (dr.Read())
                {
                    string BinDBName = dr.GetValue(0).ToString();

                    retval = UpgradeSingleBinDB(BinDBName);

                    if (retval != ProcessUpgrade.ReturnValues.Success)
                    {
                        /*3. Exit*/
                        return retval;
                    }
                }

                //Process Completed Successfully.
                return retval;
            }
            catch (Exception ex)
            {
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.UnknownError, AdminDatabaseName);
                return ProcessUpgrade.ReturnValues.UnknownError;
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
                if (sqlcnn != null)
                {
                    sqlcnn.Close();
                    sqlcnn.Dispose();
                }
                if (queryStatement != null) queryStatement.Dispose();
            }
        }

        /// <summary>
        /// Checks the bin's version and, when it equals VersionSupposedToBeUpgradedFrom, runs
        /// Upgrade_Encrypted_Bin.sql in a transaction local to this bin. The transaction is
        /// committed on success and rolled back otherwise. A bin already at the target version
        /// returns Success at once, and any other version returns
        /// DatabaseVersionIsInvalidForUpgrade.
        /// </summary>
        public static ProcessUpgrade.ReturnValues UpgradeSingleBinDB(string BinDBName)
        {
            // These locals hide the static conn and sqlcmd fields, so nothing here touches the
            // shared admin connection.
            SqlConnection conn = null;
            SqlCommand sqlcmd = null;
            SqlTransaction SQLTrans = null;
            bool bTransactionStarted = false;

            try
            {
                ProcessUpgrade.ReturnValues retval = ProcessUpgrade.ReturnValues.Success;

                retval = CheckDBVersion(BinDBName);
                if (retval != ProcessUpgrade.ReturnValues.Success)
                {
                    return retval;
                }

                string connString = "Server=" + strSQLServerHostName + "\\PROFXENGAGEMENT;DataBase=" + BinDBName + ";User ID=sa;Password=" + SAPassword + ";Trusted_Connection=False";
                conn = new SqlConnection(connString);
                conn.Open();

                if (CurrentVersion == VersionSupposedToBeUpgradedFrom)
                {
                    SQLTrans = conn.BeginTransaction();
                    // The flag records that the transaction is still open. Once it is committed or
                    // rolled back, the catch block must not call Rollback again, because
                    // SqlTransaction throws when rolled back a second time.
                    bTransactionStarted = true;

                    logString = "Executing Upgrade_Encrypted_Bin.sql on " + BinDBName + " database";
                    logStream.WriteLine("");
                    logStream.WriteLine(logString);
                    logStream.WriteLine("");

                    retval = ExecuteScriptFile("Upgrade_Encrypted_Bin.sql", SQLTrans, conn);
                    if (retval == ReturnValues.Success)
                    {
                        SQLTrans.Commit();
                        bTransactionStarted = false;
                    }
                    else
                    {
                        SQLTrans.Rollback();
                        bTransactionStarted = false;
                    }

                    
                    logString = "Shrinking Log Files for " + BinDBName + " database";
                    logStream.WriteLine("");
                    logStream.WriteLine(logString);
                    logStream.WriteLine("");

                    // The log file is shrunk whatever the script's result, and only after the
                    // transaction has ended, which allows ShrinkLogFile's command to run without
                    // being enlisted in a transaction.
                    ShrinkLogFile(conn);

                    logString = "Execution Complete on " + "Upgrade_Encrypted_Bin.sql";
                    logStream.WriteLine("");
                    logStream.WriteLine(logString);
                    logStream.WriteLine("");
                }
                else
                {
                    if (CurrentVersion == VersionToBeUpgradedTo)
                    {
                        return ProcessUpgrade.ReturnValues.Success;
                    }
                    else
                    {
                        string ErrText = "Database Version of " + CurrentVersion + " in [" + BinDBName + "] is not valid for upgrade." + " Expected Database Version: " + VersionSupposedToBeUpgradedFrom;
                        retval = ProcessUpgrade.ReturnValues.DatabaseVersionIsInvalidForUpgrade;
                        HandleErrors(ErrText, retval, BinDBName);                        
                    }
                    
                }
                // Still holds the script's result, so a failed bin returns that error even though
                // the shrink ran.
                return retval;
            }
            catch (Exception ex)
            {
                if (SQLTrans != null)
                {
                    if (bTransactionStarted == true)
                    {
                        SQLTrans.Rollback();
                    }
                }
                HandleErrors(ex.Message, ProcessUpgrade.ReturnValues.UnknownError, BinDBName);
                return ProcessUpgrade.ReturnValues.UnknownError;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }

                if (SQLTrans != null) SQLTrans.Dispose();
                if( sqlcmd != null) sqlcmd.Dispose();
            }
        }

        /// <summary>
        /// Shrinks the transaction log file of the connection's current database.
        /// sys.database_files type 1 is the log file, and DBCC SHRINKFILE gets no target size.
        /// Errors reach the caller, whose catch records UnknownError for the bin.
        /// </summary>
        private static void ShrinkLogFile(SqlConnection conn)
        {
            SqlCommand sqlcmd = null;
            try
            {
                sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandTimeout = SQL_QUERY_COMMAND_TIMEOUT;
                sqlcmd.CommandText =
                    @"
                DECLARE @file_id int
                SELECT @file_id=file_id 
                  FROM sys.database_files 
                 WHERE type = 1
                DBCC SHRINKFILE(@file_id)";

                sqlcmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sqlcmd != null) sqlcmd.Dispose();
            }
        }

        /// <summary>
        /// Clears only the ReadOnly flag and keeps the other attributes. A file that does not exist
        /// is ignored, so callers can pass a path that may not exist.
        /// </summary>
        private static void RemoveReadOnlyAttribute(string sFileName)
        {
            if(File.Exists(sFileName) == false)
                return;

            FileAttributes attribs = File.GetAttributes(sFileName);
            if ((attribs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {

                attribs = RemoveAttribute(attribs, FileAttributes.ReadOnly);
                File.SetAttributes(sFileName, attribs);
            }
        }

        /// <summary>
        /// Bitwise clear, for example ReadOnly|Archive (1|32 = 33) &amp; ~1 gives 32, just Archive.
        /// </summary>
        private static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }

        /// <summary>
        /// Expects exactly three positional arguments in this order: a mode flag where only "-s"
        /// (any case) means silent, "-l" followed by the log path, and "-h" followed by the SQL
        /// Server host name. For example "-s -lupgrade.log -hDBHOST" runs silently, logging to
        /// upgrade.log on host DBHOST. The exit code is the ReturnValues number.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                int argc = 0;
                bool bSilentMode = false;
                string LogFilePath = string.Empty;
                string HostName = string.Empty;

                // Counts the arguments, so the same as args.Length. Fewer than three gives
                // InvalidArgument before any index is read.
                foreach (string x in args)
                {
                    argc++;
                }
                if (argc < 3)
                    return (int)ProcessUpgrade.ReturnValues.InvalidArgument;

                string temp = string.Empty;
                string param1 = string.Empty;
                string param2 = string.Empty;
                

                temp = args[0];
                if (temp.ToLower() == "-s")
                { bSilentMode = true; }
                else
                    bSilentMode = false;

                param1 = args[1];
                // The prefix test ignores case and leading spaces, and Substring(2) keeps
                // everything after the first two characters of the argument as given.
                if (param1.Trim().ToLower().StartsWith("-l"))
                    LogFilePath = param1.Substring(2);
                else
                    return (int)ProcessUpgrade.ReturnValues.InvalidArgument;
                param2 = args[2];
                if (param2.Trim().ToLower().StartsWith("-h"))
                    HostName = param2.Substring(2);
                else
                    return (int)ProcessUpgrade.ReturnValues.InvalidArgument;

                // Exceptions that escape the upgrade, such as a log path that cannot be opened,
                // end in the catch below and return UnknownError.
                return (int)UpgradeDatabases(bSilentMode, LogFilePath, HostName);
            }
            catch
            {
                return (int)ProcessUpgrade.ReturnValues.UnknownError;
            }
        }

        #endregion
    }
}
