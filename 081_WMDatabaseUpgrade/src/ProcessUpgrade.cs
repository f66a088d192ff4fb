/*
 * Upgrades the admin and bin databases on the host's PROFXENGAGEMENT SQL Server instance by
 * running script files, logging every batch. UpgradeDatabases sets the static credentials,
 * connection and log stream that the other methods use, so it runs first. It probes master for the
 * admin databases, upgrades each listed bin database in its own transaction, then runs the admin
 * script on the admin databases under one shared transaction. A database is scripted only when its
 * stored version equals the from version, skipped at the target version, and otherwise rejected.
 * Results are ReturnValue codes, with details written to the log.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using GaldalinEngInstall_cs;

namespace WMDatabaseUpgrade
{
    public class ProcessUpgrade
    {
        /// <summary>
        /// Parsed command-line values: the version strings are compared with each database's stored
        /// version, and the script paths come from here.
        /// </summary>
        readonly UpgradeRequest _request;

        public ProcessUpgrade(UpgradeRequest request)
        {
            _request = request;
        }

        /// <summary>
        /// Returns Success only when every bin and admin upgrade succeeded. A SqlException maps to
        /// FailedWithSqlError and any other exception to UnknownError, after the admin transaction
        /// is rolled back.
        /// </summary>
        public ReturnValue UpgradeDatabases()
        {
            // Starts null so the catch and finally blocks can tell whether the admin transaction
            // was ever begun.
            SqlTransaction transaction = null;
            try
            {
                // Get superadmin password
                SaPassword = PasswordManager.GetSAPassword("210FD72E-5E49-4A90-8A52-041593F196DA");
                
                // Get the sql server name
                StrSqlServerHostName = _request.HostName.TrimEnd();

                BShowMessageBox = !_request.SilentMode;

                // Establish Log File

                String logPath = _request.LogFilePath;
                // One previous log is kept: an existing log is renamed to its path plus ".1",
                // replacing any older ".1" file, e.g. upgrade.log becomes upgrade.log.1.
                String logPathOld = _request.LogFilePath + ".1";

                if (File.Exists(logPath))
                {
                    // The read-only flag is cleared first so it does not block the delete. A
                    // missing .1 file is skipped by RemoveReadOnlyAttribute, and File.Delete does
                    // not throw for it.
                    RemoveReadOnlyAttribute(logPathOld);
                    File.Delete(logPathOld);
                    RemoveReadOnlyAttribute(logPath);
                    File.Move(logPath, logPathOld);
                }

                // The log path is free at this point, so a new file is created. This must come
                // before anything writes to LogStream, HandleErrors included.
                LogStream = new StreamWriter(logPath);
                LogStream.WriteLine();
                LogStream.WriteLine("Start Upgrading Engagement WM databases on: " + System.DateTime.Now);
                LogStream.WriteLine($"Attempting to upgrade from {_request.FromVersionString} to {_request.TargetVersionString}");
                LogStream.WriteLine();

                //Identify which databases are supported in their current deployment and setup connection string accordingly

                var returnValue = EnableOptionsOnDb();
                // EnableOptionsOnDb has set both Enable flags and left Conn disposed, which is why
                // a new master connection is built below. Its error is already logged, and the
                // finally block still closes the log.
                if (returnValue != ReturnValue.Success)
                {
                    return returnValue;
                }
                

                // Connect to the default database, which should always exist and 
                // always point to the SQL Server.

                Conn = new SqlConnection("Server=" + StrSqlServerHostName  + "\\PROFXENGAGEMENT;" + "DataBase=master;" + "User ID=sa;" + "Password=" + SaPassword + ";Trusted_Connection=False");
                // The admin databases are reached later through ChangeDatabase on this one
                // connection rather than through new connections, so both can share one
                // transaction.
                Conn.Open();

                //Check if the LocalAdmin or CentralAdmin is installed on the local system
                if(EnableCentralDb)
                {
                    LogStream.WriteLine("Looking for CentralBin Databases to upgrade from " + _request.FromVersionString + " To " + _request.TargetVersionString);
                    // Bin databases are upgraded before the admin transaction begins, each
                    // committed on its own connection, so a later admin failure does not undo
                    // them. Central bins go first, then local ones.
                    returnValue = UpgradeBinDBs("CentralAdmin");
                    if (returnValue != ReturnValue.Success)
                    {
                        LogStream.Close();
                        return returnValue;
                    }
                }

                if(EnableLocalDb)
                {
                    LogStream.WriteLine("Looking for LocalBin Databases to upgrade from " + _request.FromVersionString + " To " + _request.TargetVersionString);
                    returnValue = UpgradeBinDBs("LocalAdmin");
                    if (returnValue != ReturnValue.Success)
                    {
                        return returnValue;
                    }
                }

                // Start the transaction
                transaction = Conn.BeginTransaction();
                // One transaction on Conn covers both admin databases, so a failure in LocalAdmin
                // also rolls back the CentralAdmin script. ConfigureDatabaseSettings works on its
                // own connection outside this transaction, so its owner and TRUSTWORTHY changes
                // remain after a rollback.
                LogStream.WriteLine("Admin Databases SQL Transaction is Started.");
                
                // Upgrade CentralAdmin Database
                if (EnableCentralDb)
                {
                    LogStream.WriteLine("Switching to CentralAdmin Database....");
                    // UpgradeAdminDb and the two-argument HandleErrors read Conn.Database, so this
                    // switch decides which database is checked, scripted and named in errors.
                    Conn.ChangeDatabase("CentralAdmin");

                    returnValue = ConfigureDatabaseSettings("CentralAdmin");
                    if (returnValue != ReturnValue.Success)
                    {
                        transaction.Rollback();
                        LogStream.WriteLine("SQL Transaction is being rolled back.");
                        return returnValue;
                    }
                    LogStream.WriteLine("Looking for CentralAdmin database to upgrade from " + _request.FromVersionString + " To " + _request.TargetVersionString);
                    returnValue = UpgradeAdminDb(transaction);
                    if (returnValue != ReturnValue.Success)
                    {
                        transaction.Rollback();
                        LogStream.WriteLine("SQL Transaction is being rolled back.");
                        return returnValue;
                    }
                }

                // Upgrade LocalAdmin Database
                if (EnableLocalDb)
                {
                    LogStream.WriteLine("Switching to LocalAdmin Database....");
                    Conn.ChangeDatabase("LocalAdmin");

                    returnValue = ConfigureDatabaseSettings("LocalAdmin");
                    if (returnValue != ReturnValue.Success)
                    {
                        transaction.Rollback();
                        LogStream.WriteLine("SQL Transaction is being rolled back.");
                        return returnValue;
                    }
                    LogStream.WriteLine("Looking for LocalAdmin database to upgrade from " + _request.FromVersionString + " To " + _request.TargetVersionString);
                    returnValue = UpgradeAdminDb(transaction);
                    if (returnValue != ReturnValue.Success)
                    {
                        transaction.Rollback();
                        LogStream.WriteLine("SQL Transaction is being rolled back.");
                        return returnValue;
                    }

                }

                // Commit the transaction, if we got this far. 
                transaction.Commit();
                LogStream.WriteLine("SQL Transaction is committed.");
                LogStream.WriteLine("Upgrade Completed successfully.");

                // This is still the Success from EnableOptionsOnDb when neither admin database
                // exists; an empty transaction is then begun and committed.
                return returnValue;
            }
            catch (SqlException sex) // Handle sql exception
            {
                // Rolls back only if the admin transaction was begun; bin databases committed
                // earlier are not affected.
                transaction?.Rollback();

                HandleErrors(sex.Message, ReturnValue.FailedWithSqlError);
                return ReturnValue.FailedWithSqlError;
            }
            catch (Exception ex)  // Handle all exceptions
            {
                transaction?.Rollback();

                HandleErrors(ex.Message, ReturnValue.UnknownError);
                return ReturnValue.UnknownError;
            }
            finally
            {
                // Runs on every return path, the early ones included, disposing the transaction
                // and closing Conn and the log.
                transaction?.Dispose();

                if (Conn != null)
                {
                    Conn.Close();
                    Conn.Dispose();                    
                }

                if (LogStream != null)
                {
                    LogStream.Close();
                    LogStream.Dispose();
                }

            }
        }
 
    /// <summary>
    /// Makes sa the owner of the named database and sets TRUSTWORTHY ON, using a fresh master
    /// connection that is closed before returning. Only SqlException is caught; any other exception
    /// reaches the caller's catch.
    /// </summary>
    private static ReturnValue ConfigureDatabaseSettings(string database)
    {
      SqlConnection databaseConnection = null;
      SqlCommand command = null;
      
      try
      {
        databaseConnection = new SqlConnection(@"Server=" + StrSqlServerHostName + "\\PROFXENGAGEMENT;" + "DataBase=master;" + "User ID=sa;" + "Password=" + SaPassword + ";Trusted_Connection=False");
        databaseConnection.Open();

        // Doubling ']' keeps the name valid inside the brackets, e.g. a]b becomes [a]]b].
        string quotedDatabase = database.Replace("]", "]]");

        command = new SqlCommand { Connection = databaseConnection, CommandTimeout = SqlQueryCommandTimeout, CommandText = "ALTER AUTHORIZATION ON DATABASE::[" + quotedDatabase + "]  TO sa" };
        command.ExecuteNonQuery();

        command.CommandText = "ALTER DATABASE [" + quotedDatabase + "] SET TRUSTWORTHY ON";
        command.ExecuteNonQuery();

        return ReturnValue.Success;
      }
      catch (SqlException sex) // Handle sql exception
      {
        HandleErrors(sex.Message, ReturnValue.FailedWithSqlError);
        return ReturnValue.FailedWithSqlError;
      }
      finally
      {
        if (databaseConnection != null)
        {
          databaseConnection.Close();
          databaseConnection.Dispose();
        }

        command?.Dispose();

      }
    }
 
        /// <summary>
        /// Sets EnableLocalDb and EnableCentralDb according to whether a ydbversion table exists in
        /// LocalAdmin and CentralAdmin, queried by three-part name from master. Conn is disposed in
        /// the finally block, so callers must create a new one afterwards.
        /// </summary>
        private static ReturnValue EnableOptionsOnDb()
        {
            try
            {
                Conn = new SqlConnection(@"Server=" + StrSqlServerHostName + "\\PROFXENGAGEMENT;" + "DataBase=master;" + "User ID=sa;" + "Password=" + SaPassword + ";Trusted_Connection=False");
                Conn.Open();

                //EnableLocalDB
                Sqlcmd = new SqlCommand();
                Sqlcmd.Connection = Conn;
                Sqlcmd.CommandTimeout = SqlQueryCommandTimeout; //maximum time is 30 min

                // object_id gives NULL when the table is absent, and COALESCE turns that into the
                // text 'NULL'. A found table gives its id as text, e.g. '1234', which sets the
                // flag true.
                Sqlcmd.CommandText = "select COALESCE(CAST(object_id('Localadmin..ydbversion') AS VARCHAR(100)), 'NULL')";

                IDataReader myReader = Sqlcmd.ExecuteReader();

                // A SELECT without FROM returns one row, and only that first row is read.
                while (myReader.Read())
                {
                    EnableLocalDb = (myReader.GetValue(0).ToString() != "NULL");
                    break;
                }
                Conn.Close();

                //EnableCentralDb
                Conn.Open();
                Sqlcmd.CommandText = "select COALESCE(CAST(object_id('Centraladmin..ydbversion') AS VARCHAR(100)), 'NULL')";
                Sqlcmd.CommandTimeout = SqlQueryCommandTimeout; //maximum time is 30 min

                myReader = Sqlcmd.ExecuteReader();

                while (myReader.Read())
                {
                    EnableCentralDb = (myReader.GetValue(0).ToString() != "NULL");
                    break;
                }

                return ReturnValue.Success;
            }
            catch (SqlException sex) // Handle sql exception
            {
                HandleErrors(sex.Message, ReturnValue.FailedWithSqlError);
                return ReturnValue.FailedWithSqlError;
            }
            finally
            {
                if (Conn != null)
                {
                    Conn.Close();
                    Conn.Dispose();
                }
                Sqlcmd?.Dispose();
            }
        }

        /// <summary>
        /// Stores the first row's versionname into CurrentVersion, trimmed and cut to 7 characters,
        /// e.g. "2019.1.05" gives "2019.1.". A value shorter than 7 characters throws and returns
        /// UnknownError, and so does a table with no rows.
        /// </summary>
        public ReturnValue CheckDbVersion(string dbName)
        {
            SqlDataReader reader = null;
            SqlConnection dbConn = null;

            try
            {
                // Connects straight to dbName, so ydbversion is read without a database prefix.
                dbConn = new SqlConnection(@"Server=" + StrSqlServerHostName + "\\PROFXENGAGEMENT;" + "DataBase=" + dbName + ";" + "User ID=sa;" + "Password=" + SaPassword + ";Trusted_Connection=False");
                dbConn.Open();
                Sqlcmd = new SqlCommand();
                Sqlcmd.Connection = dbConn;

                Sqlcmd.CommandTimeout = SqlQueryCommandTimeout; //maximum time is 30 min
                Sqlcmd.CommandText = "select versionname from ydbversion";

                reader = Sqlcmd.ExecuteReader();
                // Cleared before reading so a value from a previously checked database is not
                // reused when this one has no row.
                CurrentVersion = String.Empty;
                if (reader.Read())
                {
                    CurrentVersion = reader.GetValue(0).ToString();
                }

                CurrentVersion = CurrentVersion.Trim().Substring(0, 7);

                return ReturnValue.Success;

            }
            catch (SqlException sex) // Handle sql exception
            {
                HandleErrors(sex.Message, ReturnValue.FailedWithSqlError, dbName);
                return ReturnValue.FailedWithSqlError;
            }
            catch (Exception ex) // Handle generic exceptions
            {
                HandleErrors(ex.Message, ReturnValue.UnknownError, dbName);
                return ReturnValue.UnknownError;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                if (dbConn != null)
                {
                    dbConn.Close();
                    dbConn.Dispose();
                }
                // Sqlcmd is the shared static field replaced above, so after this returns it holds
                // this disposed command, also when called from UpgradeAdminDb.
                Sqlcmd.Dispose();
            }

        }

        /// <summary>
        /// Reads the first ProductID of dbName's Product table, cast to at most two characters,
        /// into CurrentEdition. With no row the previous value stays, initially '0'. Exceptions are
        /// not caught here.
        /// </summary>
        public void CheckDbEdition(string dbName)
        {
            SqlConnection dbConn = new SqlConnection(@"Server=" + StrSqlServerHostName + "\\PROFXENGAGEMENT;" + "DataBase=" + dbName + ";" + "User ID=sa;" + "Password=" + SaPassword + ";Trusted_Connection=False");
            dbConn.Open();
            Sqlcmd = new SqlCommand();
            Sqlcmd.Connection = dbConn;
            Sqlcmd.CommandText = "select CAST(ProductID AS VARCHAR(2)) from Product";
            Sqlcmd.CommandTimeout = SqlQueryCommandTimeout; //maximum time is 30 min

            using (SqlDataReader myReader = Sqlcmd.ExecuteReader())
            {
                if (myReader.Read())
                {
                    CurrentEdition = myReader.GetValue(0).ToString();
                }
            }

            dbConn.Close();
            dbConn.Dispose();
            Sqlcmd.Dispose();
        }

        /// <summary>
        /// Upgrades whichever admin database Conn is currently switched to, running the admin
        /// script on Conn inside the given transaction. Expects UpgradeDatabases to have opened
        /// Conn, begun the transaction and opened LogStream.
        /// </summary>
        public ReturnValue UpgradeAdminDb(SqlTransaction transaction)
        {
            try
            {
                // Execute the script that will upgrade Admin DB to latest versions.
                Sqlcmd = new SqlCommand();
                Sqlcmd.Connection = Conn;
                Sqlcmd.CommandTimeout = SqlQueryCommandTimeout; //maximum time is 30 min

                // The version is read over a separate connection opened by database name, not
                // through Conn.
                var returnValue = CheckDbVersion(Conn.Database);
                if (returnValue != ReturnValue.Success)
                {
                    return returnValue;
                }

                

                // The comparison is exact and case-sensitive against a value of at most seven
                // characters, so a longer version given on the command line never matches.
                if (CurrentVersion == _request.FromVersionString)
                {
                    LogString = $"Executing {_request.AdminScript} on {Conn.Database} database";
                LogStream.WriteLine("");LogStream.WriteLine(LogString);LogStream.WriteLine("");
                    // The script's result becomes this method's result; the completion line below
                    // is logged whether or not it succeeded.
                    returnValue = ExecuteScriptFile(_request.AdminScript, transaction, Conn);
                    LogString = $"Execution Complete on {_request.AdminScript}";
                LogStream.WriteLine("");LogStream.WriteLine(LogString);LogStream.WriteLine("");
                }
                else if (CurrentVersion == _request.TargetVersionString) {
                    returnValue = ReturnValue.Success;
                }
                else
                {
                    var errorMessage = "Database Version of " + CurrentVersion + " in [" + Conn.Database + "] is not valid for this upgrade. Expected Database Version: " + _request.FromVersionString;
                    returnValue = ReturnValue.DatabaseVersionIsInvalidForUpgrade;
                    HandleErrors(errorMessage, returnValue);

                    return returnValue;
                }


                return returnValue;
            }
            catch (Exception ex) // Handle generic exceptions
            {
                // Reported against Conn's current database through the two-argument HandleErrors.
                HandleErrors(ex.Message, ReturnValue.UnknownError);
                return ReturnValue.UnknownError;
            }
            finally
            {
                Sqlcmd.Dispose();
            }
        }

        /// <summary>
        /// Splits the text at lines that are only GO and sends each piece to RunSingleSqlBatch on
        /// the given connection and transaction, stopping at the first failed batch. Text with no
        /// statements returns Success.
        /// </summary>
        static ReturnValue RunSingleSqlScript(String sqlScriptText, SqlTransaction transaction, SqlConnection sqlcnn)
        {
            try
            {
                ReturnValue returnValue = ReturnValue.Success;
                string command = "";

                // Every occurrence of the exact, case-sensitive text 'EXEC sp_dbcmptlevel' gets a
                // '--' prefix, turning the rest of that line into a comment that is not run.
                sqlScriptText = sqlScriptText.Replace("EXEC sp_dbcmptlevel", "--EXEC sp_dbcmptlevel");
                using (StringReader reader = new StringReader(sqlScriptText))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // A separator is GO alone on its line, in any case, with surrounding
                        // whitespace ignored; 'GO 2' or 'GO -- end' stays part of the statement
                        // text.
                        if (line.Trim().ToUpper() == "GO")
                        {
                            returnValue = RunSingleSqlBatch(command, transaction, sqlcnn);
                            command = "";
                            if (returnValue != ReturnValue.Success)
                            {
                                break;
                            }
                        }
                        else
                        {
                            // Lines are rejoined with CRLF, keeping the batch's line structure for
                            // SQL Server and for the log.
                            command = command + line + "\r\n";
                        }
                    }
                    // This is added to handle the last batch of statements.
                    // If the user's script has a single command terminating the script without a GO
                    // then the command will be in the command string at the end of the script. We need to execute that too
                    if (returnValue == ReturnValue.Success && command.Trim().Length > 0)
                    {
                        returnValue = RunSingleSqlBatch(command, transaction, sqlcnn);
                    }
                }
                return returnValue;
            }
            catch (Exception ex) // Handle generic exceptions
            {
                HandleErrors(ex.Message, ReturnValue.UnknownError, sqlcnn.Database);
                return ReturnValue.UnknownError;
            }
        }

        /// <summary>
        /// Executes one batch, logs its text followed by GO, and reports failures as a code instead
        /// of throwing.
        /// </summary>
        static ReturnValue RunSingleSqlBatch(String sqlScriptText, SqlTransaction transaction, SqlConnection sqlcnn)
        {
            SqlCommand sqlcmd = null;
            SqlConnection dbConn = null;

            try
            {
                sqlcmd = new SqlCommand();
                // SQL Server does not allow ALTER DATABASE inside a user transaction. Such batches
                // therefore run on a fresh connection to the same database without the
                // transaction, and a later rollback does not undo them. Batches also containing
                // CREATE PROC stay on the transaction. Both text tests are case-sensitive.
                if ((sqlScriptText.Contains("ALTER DATABASE")) && (!sqlScriptText.Contains("CREATE PROC")))
                {
                    string db = sqlcnn.Database;
                    dbConn = new SqlConnection(@"Server=" + StrSqlServerHostName + "\\PROFXENGAGEMENT;" + "DataBase=" + db + ";" + "User ID=sa;" + "Password=" + SaPassword + ";Trusted_Connection=False");
                    dbConn.Open();
                    sqlcmd.Connection = dbConn;
                }
                else
                {
                    // All other batches join the caller's transaction, so a later failure rolls
                    // them back.
                    sqlcmd.Connection = sqlcnn;
                    sqlcmd.Transaction = transaction;
                }

                sqlcmd.CommandTimeout = SqlQueryCommandTimeout; //maximum time is 30 min

                // An empty batch is not sent and counts as Success.
                if (sqlScriptText.Length > 0)
                {
                LogStream.WriteLine("");LogStream.WriteLine(sqlScriptText);LogStream.WriteLine("GO");
                    sqlcmd.CommandText = sqlScriptText;
                    if (sqlScriptText.Contains("Artificial Error"))
                    {
                    LogStream.WriteLine("");
                    }
                    sqlcmd.ExecuteNonQuery();
                LogStream.WriteLine("");LogStream.WriteLine("");
                }
                return ReturnValue.Success;

            }
            catch (SqlException sex) // Handle sql exception
            {
                // Errors name sqlcnn's database; the separate connection points at that same
                // database.
                HandleErrors(sex.Message, ReturnValue.FailedWithSqlError, sqlcnn.Database);
                return ReturnValue.FailedWithSqlError;
            }
            catch (Exception ex) // Handle generic exceptions
            {
                HandleErrors(ex.Message, ReturnValue.UnknownError, sqlcnn.Database);
                return ReturnValue.UnknownError;
            }
            finally
            {
                // Only the extra connection opened for an ALTER DATABASE batch is closed; sqlcnn
                // belongs to the caller and stays open.
                sqlcmd?.Dispose();

                if (dbConn != null)
                {
                    dbConn.Close();
                    dbConn.Dispose();
                }
            }
        }
        /// <summary>
        /// Reports against Conn's current database, or none when Conn is null.
        /// </summary>
        private static void HandleErrors(String errorText, ReturnValue returnValue)
        {
            HandleErrors(errorText, returnValue, Conn?.Database);
        }

        /// <summary>
        /// Errors are only written to the log, and nothing is written when LogStream is null. Any
        /// exception while logging is swallowed, so the caller still returns its own code.
        /// </summary>
        private static void HandleErrors(String errorText, ReturnValue returnValue, String databaseName)
        {
            try
            {
                String strErrorMessage = ComposeErrorMessage(errorText, returnValue, databaseName);

                LogStream?.Write(strErrorMessage);
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Builds ID, code and database lines, then the description, e.g. FailedWithSqlError gives
        /// 'Error ID: 2' and 'Error Code: FailedWithSqlError'. The database name is printed only
        /// while Conn is non-null; otherwise that line is left blank.
        /// </summary>
        private static String ComposeErrorMessage(String errorText, ReturnValue retVal, String databaseName)
        {
            try
            {
                StringWriter messageWritter = new StringWriter();

                string Database = string.Empty;
                if (Conn != null)
                {
                    Database = databaseName;
                }

                messageWritter.Write($"Error ID: {Convert.ToInt32(retVal)}" + messageWritter.NewLine);
                messageWritter.Write($"Error Code: {retVal}" + messageWritter.NewLine);
                messageWritter.Write($"Database: {Database}" + messageWritter.NewLine);

                // Write the error to the user
                messageWritter.Write(messageWritter.NewLine + "Description: " + errorText);

                return messageWritter.ToString();
            }
            catch (Exception)
            {
                // Any failure yields an empty message, so HandleErrors writes nothing for it.
                return String.Empty;
            }
        }

        /// <summary>
        /// Reads the script file line by line, splits it at GO lines, and passes each chunk to
        /// RunSingleSqlScript on the given connection and transaction, stopping at the first
        /// failure.
        /// </summary>
        private static ReturnValue ExecuteScriptFile(string scriptPath, SqlTransaction transaction, SqlConnection sqlcnn)
        {
            TextReader reader = null;
            try
            {
                ReturnValue returnValue;
                // make sure the script exists
                if (!File.Exists(scriptPath))
                {
                    // A missing file is reported as SqlScriptFilesNotFound without touching the
                    // database.
                    returnValue = ReturnValue.SqlScriptFilesNotFound;
                    HandleErrors("The Script file " + scriptPath + " could not be found.", returnValue, sqlcnn.Database);
                    return returnValue;
                }

                reader = new StreamReader(scriptPath);

                String command = "";
                string line = reader.ReadLine();
                while (line != null)
                {
                    if (line.TrimEnd().TrimStart().ToUpper() == "GO")
                    {
                        // Chunks passed from here contain no GO lines, so RunSingleSqlScript runs
                        // each as a single batch.
                        returnValue = RunSingleSqlScript(command, transaction, sqlcnn);
                        if (returnValue != ReturnValue.Success)
                        {
                            return returnValue;
                        }
                        command = "";
                    }
                    else
                    {
                        command = command + line + "\r\n";
                    }
                    line = reader.ReadLine();
                }
                // This is added to handle the last batch of statements.
                // If the user's script has a single command terminating the script without a GO
                // then the command will be in the command string at the end of the script. We need to execute that too
                returnValue = RunSingleSqlScript(command, transaction, sqlcnn);
                return returnValue;
            }
            catch (Exception ex) // Handle generic exceptions
            {
                HandleErrors(ex.Message, ReturnValue.UnknownError, sqlcnn.Database);
                return ReturnValue.UnknownError;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }

        }

        /// <summary>
        /// Upgrades every bin database listed in the named admin database's bin table, one at a
        /// time while the reader stays open on its own connection. The first failure stops the loop
        /// and leaves the earlier ones committed. An empty list gives Success.
        /// </summary>
        public ReturnValue UpgradeBinDBs(string adminDatabaseName)
        {
            SqlDataReader sqlreader = null;
            SqlConnection sqlBinLocalConnection = null;
            SqlCommand command = null;

            try
            {
                ReturnValue returnValue = ReturnValue.Success;
                sqlBinLocalConnection = new SqlConnection(@"Server=" + StrSqlServerHostName + "\\PROFXENGAGEMENT;" + "DataBase=" + adminDatabaseName + ";" + "User ID=sa;" + "Password=" + SaPassword + ";Trusted_Connection=False");
                sqlBinLocalConnection.Open();

                // The join with master..sysdatabases drops bin entries whose database does not
                // exist on the server.
                command = new SqlCommand { Connection = sqlBinLocalConnection, CommandText = "select BinDBName FROm bin INNER JOIN master..sysdatabases d on (bin.BinDBName = d.name)" };

                sqlreader = command.ExecuteReader();

                while (sqlreader.Read())
                {
                    string binLocalDbName = sqlreader.GetValue(0).ToString();
                    // UpgradeSingleBinDb opens its own connections, so it can run while this
                    // reader is still open.
                    returnValue = UpgradeSingleBinDb(binLocalDbName);
                    if (returnValue != ReturnValue.Success)
                    {
                        return returnValue;
                    }
                }

                return returnValue;
            }
            catch (Exception ex) // Handle generic exceptions
            {
                HandleErrors(ex.Message, ReturnValue.UnknownError, adminDatabaseName);
                return ReturnValue.UnknownError;
            }
            finally
            {
                if (sqlreader != null)
                {
                    sqlreader.Close();
                    sqlreader.Dispose();
                }

                if (sqlBinLocalConnection != null)
                {
                    sqlBinLocalConnection.Close();
                    sqlBinLocalConnection.Dispose();
                }

                command?.Dispose();
            }

        }

        /// <summary>
        /// Upgrades one bin database under its own transaction on its own connection, then shrinks
        /// that database's log file. Returns the script's result, Success for a database already at
        /// the target version, or DatabaseVersionIsInvalidForUpgrade for any other version.
        /// </summary>
        public ReturnValue UpgradeSingleBinDb(string binDbName)
        {
            SqlConnection binLocalConn = null;
            SqlTransaction transaction = null;
            bool useTransaction = false;

            try
            {
                var returnValue = CheckDbVersion(binDbName);
                if (returnValue != ReturnValue.Success)
                {
                    return returnValue;
                }

                binLocalConn = new SqlConnection(@"Server=" + StrSqlServerHostName + "\\PROFXENGAGEMENT;" +
                                                                    "DataBase=" + binDbName + ";"
                                                                    + "User ID=sa;"
                                                                    + "Password=" + SaPassword + ";"
                                                                    + "Trusted_Connection=False");
                binLocalConn.Open();

                

                if (CurrentVersion == _request.FromVersionString)
                {
                    // Owner and TRUSTWORTHY are set on a separate connection before the
                    // transaction starts, so they remain even if the script is rolled back.
                    returnValue = ConfigureDatabaseSettings(binDbName);
                    if (returnValue != ReturnValue.Success)
                    {
                        return returnValue;
                    }


                    // Start the transaction
                    transaction = binLocalConn.BeginTransaction();
                    // useTransaction marks a transaction that is begun but not finished. It turns
                    // false once the transaction is committed or rolled back, so the catch does
                    // not roll it back again. For example, if ShrinkLogFile throws after a commit,
                    // the result is UnknownError while the script stays committed.
                    useTransaction = true;

                    var logString = $"Executing {_request.BinScript} on {binDbName} database";
                LogStream.WriteLine("");LogStream.WriteLine(logString);LogStream.WriteLine("");
                    returnValue = ExecuteScriptFile(_request.BinScript, transaction, binLocalConn);

                    if (returnValue == ReturnValue.Success)
                    {
                        transaction.Commit();
                        useTransaction = false;
                    }
                    else
                    {
                        transaction.Rollback();
                        useTransaction = false;
                    }

                    logString = "Shrinking Log Files for " + binDbName + " database";
                LogStream.WriteLine("");LogStream.WriteLine(logString);LogStream.WriteLine("");
                    // Runs after the transaction has ended, whatever the script's result; an
                    // exception here goes to the catch below.
                    ShrinkLogFile(binLocalConn);

                    LogString = $"Execution Complete on {_request.BinScript}";
                LogStream.WriteLine("");LogStream.WriteLine(LogString);LogStream.WriteLine("");
                    
                }
                else if(CurrentVersion == _request.TargetVersionString)
                {
                    returnValue = ReturnValue.Success;
                }
                else
                {
                    var errMsg = "Database Version of " + CurrentVersion + " in [" + binDbName + "] is not valid for upgrade. Expected Database Version: " + _request.FromVersionString;
                    returnValue = ReturnValue.DatabaseVersionIsInvalidForUpgrade;
                    HandleErrors(errMsg, returnValue, binDbName);
                    return returnValue;
                }

                return returnValue;
            }
            catch (Exception ex) // Handle generic exceptions
            {
                if (transaction != null)
                {
                    if (useTransaction)
                    {
                        transaction.Rollback();
                    }
                }

                HandleErrors(ex.Message, ReturnValue.UnknownError, binDbName);
                return ReturnValue.UnknownError;
            }
            finally
            {

                if (binLocalConn != null)
                {
                    binLocalConn.Close();
                    binLocalConn.Dispose();
                }

                transaction?.Dispose();
            }
        }

        /// <summary>
        /// Shrinks the log file of the database conn points to; type 1 in sys.database_files marks
        /// a log file. Exceptions are not caught and reach the caller.
        /// </summary>
        private static void ShrinkLogFile(SqlConnection conn)
        {
            SqlCommand sqlcmd = null;

            try
            {
                sqlcmd = new SqlCommand { Connection = conn, CommandTimeout = SqlQueryCommandTimeout, CommandText = @"
                DECLARE @file_id int
                SELECT @file_id=file_id 
                  FROM sys.database_files 
                 WHERE type = 1
                DBCC SHRINKFILE(@file_id)" };
                sqlcmd.ExecuteNonQuery();
            }
            finally
            {
                sqlcmd?.Dispose();
            }
        }

        /// <summary>
        /// Clears only the read-only flag of an existing file and leaves its other attributes; a
        /// missing file is ignored.
        /// </summary>
        private static void RemoveReadOnlyAttribute(String sFileName)
        {
            if (!File.Exists(sFileName))
            {
                return;
            }

            var currFileAttr = File.GetAttributes(sFileName);
            if ((currFileAttr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                currFileAttr = RemoveAttribute(currFileAttr, FileAttributes.ReadOnly);
                File.SetAttributes(sFileName, currFileAttr);
            }
        }

        private static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            // e.g. ReadOnly | Archive with ReadOnly removed leaves Archive; removing a flag that
            // is not set changes nothing.
            return attributes & ~attributesToRemove;
        }

        /// <summary>
        /// In seconds, as CommandTimeout expects: 1800 is 30 minutes. Every command here uses it
        /// except the bin-list query in UpgradeBinDBs, which keeps the default.
        /// </summary>
        public const int SqlQueryCommandTimeout = 1800;


        public const string ErrorMessageTitle = "Database Upgrade";
        public static bool BShowMessageBox = true;
        /// <summary>
        /// Written by CheckDbVersion and compared by its caller right after. Being static, it holds
        /// the value for the last database checked.
        /// </summary>
        public static string CurrentVersion = String.Empty;
        public static string LogString = String.Empty;
        public static string CurrentEdition = "0";
        public static SqlCommand Sqlcmd;
        /// <summary>
        /// The master connection from UpgradeDatabases, also created and disposed by
        /// EnableOptionsOnDb. The two-argument HandleErrors and ComposeErrorMessage read it to name
        /// the database.
        /// </summary>
        public static SqlConnection Conn;
        /// <summary>
        /// Set by EnableOptionsOnDb; each flag decides whether that admin database and its bin
        /// databases are upgraded.
        /// </summary>
        public static bool EnableLocalDb;
        public static bool EnableCentralDb;
        /// <summary>
        /// Opened by UpgradeDatabases and closed in its finally block. HandleErrors tolerates null,
        /// while the other writers expect it to be open.
        /// </summary>
        public static StreamWriter LogStream;
        /// <summary>
        /// Set at the start of UpgradeDatabases; every connection string is built from this and
        /// SaPassword.
        /// </summary>
        public static String StrSqlServerHostName = String.Empty;
        public static String SaPassword = String.Empty;
    }
}
