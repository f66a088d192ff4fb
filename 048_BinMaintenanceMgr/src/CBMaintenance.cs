/*
 * Runs scheduled maintenance on the admin and bin databases, then checks backup age and, on SQL
 * Express, database sizes, and emails any alerts. Main runs the bin pass first: it loops over
 * three databases, rotating the primary bin, refreshing space usage and updating statistics. Main
 * then runs the backup check, asks the server whether it is SQL Express, and only after that runs
 * the size check. Each task writes a start record and an end record to a task-history table
 * through procedures chosen by the shared static binMode, so every caller sets binMode before
 * logging. The two checks leave their alert text in static fields, and Main joins that text into
 * one email sent to the recipients stored in a global option.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BinMaintenanceMgr.Statistics;

using Microsoft.Win32;

using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Email;
using Galdalin.Engagement.BL.Features.GlobalOptions;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Enums;

using DconnString = Galdalin.Engagement.Data.ConnectionStringFactory;

namespace BinMaintenanceMgr
{
    /// <summary>
    /// Every member is static, and the steps pass state to each other through the static fields
    /// below rather than through parameters.
    /// </summary>
    internal class CBMaintenance
    {
        /// <summary>
        /// EndTime sent with each start record. On their normal path, tasks replace it with the
        /// real UTC end time before the end record is written.
        /// </summary>
        private static readonly DateTime _nullDate = Convert.ToDateTime("1901-02-02");
        /// <summary>
        /// Set only when the backup age exceeds the configured threshold. Main turns it into one
        /// bullet line of the email.
        /// </summary>
        private static string _backkupsEmailMessage = string.Empty;
        /// <summary>
        /// Set only when the size check finds a database reported above 9000. Main appends it after
        /// the backup line.
        /// </summary>
        private static string _sizeThresholdMessage = string.Empty;
        /// <summary>
        /// Settings deserialized from the maintenance-report option's XML. Each check reassigns it
        /// when its option is on, so the size check's copy is the one Main passes on for the
        /// recipient list. If neither check runs, the default-constructed instance is used.
        /// </summary>
        private static SendAlertDatabaseMaintenanceAndBackupItemData _itemData = new SendAlertDatabaseMaintenanceAndBackupItemData();
        /// <summary>
        /// The three display names that ProductName chooses between for the email subject and body.
        /// </summary>
        private static readonly string _product = "MELRILIX ProSystem fx Engagement";
        private static readonly string _productEncEna = "MELRILIX Engagement";
        private static readonly string _productEnu = "MELRILIX ProSystem fx Workpaper Manager";

        /// <summary>
        /// Names checked, in this order, by the size check, which stops at the first one over the
        /// limit. These central names are used whatever the command-line argument was.
        /// </summary>
        private static readonly string[] databaseNames = new string[] { "CentralAdmin", "TB_CentralAdmin", "KC_CentralAdmin", "KC" };

        /// <summary>
        /// The corporate-system flag is checked first. Otherwise Canada, English Australia and
        /// French Canada share the second name, and every other locale gets the default name.
        /// </summary>
        private static string ProductName
        {
            get
            {
                var productName = string.Empty;

                productName = Localization.IsCorpSystem ? _productEnu : (Localization.IsCanada || Localization.IsEnglishAustralia || Localization.IsFrenchCanada) ? _productEncEna : _product;

                return productName;
            }
        }

        private enum TaskIds
        {
            check_bin_database_space_usage = 1,
            update_bin_database_statistics = 2,
            check_latest_database_backup_status = 4,
            check_admin_and_kc_database_space_usage = 5
        };

        /// <summary>
        /// A start record always carries in_progress (2). The end record carries success (0) or
        /// failure (1).
        /// </summary>
        private enum TaskStatus
        {
            success = 0,
            failure,
            in_progress
        };

        /// <summary>
        /// Holds "WM", "TB" or "KC". LogStartEventInDatabase and LogEndEventInDatabase read it to
        /// pick their procedures, and any value other than WM or KC selects the TB procedures.
        /// </summary>
        private static string binMode;

        /// <summary>
        /// MaintainCentralBins can return early when no argument is given, and Main still goes on
        /// with the backup and size steps.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            using (new FunctionTimer())
            {
                try
                {
                    var emailMessageActualMessage = string.Empty;
                    // Runs before the DataContext flags are set. An exception thrown from it, such
                    // as a failed connection open, lands in the catch below and skips every later
                    // step.
                    MaintainCentralBins(args);
                    // These flags hold only for the backup, size and email steps. The finally
                    // block clears them even when a step throws.
                    DataContext.SingletonIsCentral = true;
                    DataContext.SingletonSqlComputerName = System.Windows.Forms.SystemInformation.ComputerName;
                    MaintainDatabaseBackups();
                    if (!string.IsNullOrEmpty(_backkupsEmailMessage))
                    {
                        // Each alert becomes one line starting with a dash and a tab. With both
                        // alerts present, the body gets two such lines, backup first.
                        emailMessageActualMessage = "-\t" + _backkupsEmailMessage + "\n";
                    }

                    // IsSqlExpress returns true when its query fails, so in that case the size
                    // check still runs.
                    if (IsSqlExpress())
                    {
                        MaintainSqlExpressSizeThreshold();
                        if (!string.IsNullOrEmpty(_sizeThresholdMessage))
                        {
                            emailMessageActualMessage = emailMessageActualMessage + "-\t" + _sizeThresholdMessage + "\n";
                        }
                    }

                    // No email is sent when neither check produced alert text.
                    if (!string.IsNullOrEmpty(emailMessageActualMessage))
                    {
                        SendNotificationIfNeeded(emailMessageActualMessage, _itemData);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    DataContext.SingletonSqlComputerName = string.Empty;
                    DataContext.SingletonIsCentral = false;
                }
            }
        }

        /// <summary>
        /// Reads two global options. Only when the backup option is "1" does it deserialize the
        /// settings, write a start record and fetch the day count. The result is then mapped to a
        /// message. Only the over-threshold message is copied to _backkupsEmailMessage for the
        /// email; the error cases reach only the history record. With the option off, the day count
        /// stays 0, the default case does nothing, and no history records are written.
        /// </summary>
        private static void MaintainDatabaseBackups()
        {
            int numberOfDaysSinceLastBackup = 0;
            var emailMessageActualMessage = string.Empty;
            var schtask = new SchTask
            {
                InstanceID = 0,
                TaskID = (int)TaskIds.check_latest_database_backup_status,
                Status = (int)TaskStatus.in_progress,
                StartTime = DateTime.Now.ToUniversalTime(),
                EndTime = _nullDate,
                Message = string.Empty
            };
            bool isCheckBackup = false;

            try
            {
                // The bin pass leaves binMode at "KC" after its last iteration, so it is reset
                // here to send the history records to the admin procedures.
                binMode = "WM";
                IGlobalOptionEntity globalOption = null;
                IGlobalOptionEntity sendAlertOnDBMaintenanceGO = null;
                using (var context = Context.Instance)
                {
                    globalOption = context.GetGlobalOption(GlobalOptionIds.SendAlertForDatabaseMaintenanceReport);
                    sendAlertOnDBMaintenanceGO = context.GetGlobalOption(GlobalOptionIds.SendAlertWhenDatabaseBackupsOlderThanThreshold);
                }
                // The flag is set as soon as the option is read. That way finally writes the end
                // record even if opening the connection or a later step throws.
                if (isCheckBackup = (sendAlertOnDBMaintenanceGO.Value == "1"))
                {
                    var serializer = new SendAlertDatabaseMaintenanceAndBackupItemDataSerializer();
                    // Replaces the shared settings, including the threshold and the recipient list
                    // used later by Main.
                    _itemData = serializer.Deserialize(globalOption.XMLData);
                    // A short-lived connection used only to write the start record. Its InstanceID
                    // comes back through ref for the end record.
                    using (var sqlcmd = new SqlCommand("", new SqlConnection(DconnString.GetWmConnectionString("CentralAdmin"))))
                    {
                        sqlcmd.CommandTimeout = 60;
                        sqlcmd.CommandType = CommandType.StoredProcedure;
                        sqlcmd.Connection.Open();
                        LogStartEventInDatabase(ref schtask, sqlcmd);
                    }
                    numberOfDaysSinceLastBackup = GetNumberOfDaysSinceLastBackup();
                }
                // -1001, -1 and -2 get fixed texts. Any other value goes to default, including the
                // -10 that GetNumberOfDaysSinceLastBackup returns on a database error.
                switch (numberOfDaysSinceLastBackup)
                {
                    case -1001:
                        emailMessageActualMessage = "Some Engagement Databases are missing, execution failed";
                        break;
                    case -1:
                        emailMessageActualMessage = "No good backups are found on any databases";
                        break;
                    case -2:
                        emailMessageActualMessage = "Some databases are missing from the last backup Set";
                        break;
                    default:
                        {
                            // Example: with BackupThresholdDays 7 and a day count of 9, the
                            // message reports 9 days and is kept for the email. A count of 7 gives
                            // no alert.
                            if (isCheckBackup && numberOfDaysSinceLastBackup > _itemData.BackupThresholdDays)
                            {
                                emailMessageActualMessage = String.Format("The most recent SQL database backup is {0} days old. Please run the Database Backup & Restore Utility." + Convert.ToChar(8203), numberOfDaysSinceLastBackup);
                                _backkupsEmailMessage = emailMessageActualMessage;
                            }
                            break;
                        }
                }
                // Stays empty when there is no alert, so the end record then carries an empty
                // message.
                schtask.Message = emailMessageActualMessage;
                schtask.EndTime = DateTime.Now.ToUniversalTime();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // The failure status survives finally, because only an in_progress status is
                // promoted to success.
                schtask.Status = (int)TaskStatus.failure;
            }
            finally
            {
                // End records are written only when the check was enabled, which matches when a
                // start record was attempted. If the start write failed, InstanceID is still 0
                // here.
                if (isCheckBackup)
                {
                    if (schtask.Status == (int)TaskStatus.in_progress)
                    {
                        schtask.Status = (int)TaskStatus.success;
                    }
                    using (var sqlcmd = new SqlCommand("", new SqlConnection(DconnString.GetWmConnectionString("CentralAdmin"))))
                    {
                        sqlcmd.CommandTimeout = 60;
                        sqlcmd.CommandType = CommandType.StoredProcedure;
                        sqlcmd.Connection.Open();
                        LogEndEventInDatabase(schtask, sqlcmd);
                    }
                }
            }
        }

        /// <summary>
        /// Gated by the maintenance-report option, not the backup option. It writes a start record
        /// and asks for the size of each name in databaseNames, stopping at the first one above
        /// 9000. It then sets the alert text and writes the end record, following the same status
        /// rules as the backup check.
        /// </summary>
        private static void MaintainSqlExpressSizeThreshold()
        {
            using (new FunctionTimer())
            {
                var emailMessageActualMessage = string.Empty;
                var schtask = new SchTask
                {
                    InstanceID = 0,
                    TaskID = (int)TaskIds.check_admin_and_kc_database_space_usage,
                    Status = (int)TaskStatus.in_progress,
                    StartTime = DateTime.Now.ToUniversalTime(),
                    EndTime = _nullDate,
                    Message = string.Empty
                };
                var isCheckSizeTreshold = false;
                var isThresholdBeingApproached = false;
                try
                {
                    // Reset for the same reason as in the backup check, so the records go to the
                    // admin history procedures.
                    binMode = "WM";
                    IGlobalOptionEntity globalOption = null;
                    IGlobalOptionEntity sendAlertOnDBMaintenanceGO = null;
                    using (var context = Context.Instance)
                    {
                        globalOption = context.GetGlobalOption(GlobalOptionIds.SendAlertForDatabaseMaintenanceReport);
                        sendAlertOnDBMaintenanceGO = context.GetGlobalOption(GlobalOptionIds.SendAlertWhenDatabaseBackupsOlderThanThreshold);
                    }
                    if (isCheckSizeTreshold = (globalOption.Value == "1"))
                    {
                        var serializer = new SendAlertDatabaseMaintenanceAndBackupItemDataSerializer();
                        // Runs after the backup check, so when both options are on, this
                        // deserialization is the one whose settings reach the email.
                        _itemData = serializer.Deserialize(globalOption.XMLData);
                        using (var sqlcmd = new SqlCommand("", new SqlConnection(DconnString.GetWmConnectionString("CentralAdmin"))))
                        {
                            sqlcmd.CommandTimeout = 60;
                            sqlcmd.CommandType = CommandType.StoredProcedure;
                            sqlcmd.Connection.Open();
                            LogStartEventInDatabase(ref schtask, sqlcmd);
                        }
                        foreach (var databaseName in databaseNames)
                        {
                            // Example: if the sizes come back as 120 and then 9100, the second
                            // name triggers the alert and the rest are not queried. A size query
                            // that fails returns 0, so that database counts as under the limit.
                            if (GetDatabaseSize(databaseName) > 9000)
                            {
                                isThresholdBeingApproached = true;
                                break;
                            }
                        }
                    }
                    // Both flags are true only when the option was on and some database crossed
                    // the limit.
                    if (isCheckSizeTreshold & isThresholdBeingApproached)
                    {
                        schtask.Message = "The size of one or more databases is approaching or over the 10GB limit of your SQL instance. Your firm should upgrade the SQL instance or reduce the size of the database.";
                        _sizeThresholdMessage = schtask.Message;
                    }
                    schtask.EndTime = DateTime.Now.ToUniversalTime();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    schtask.Status = (int)TaskStatus.failure;
                }
                finally
                {
                    // Same end-record rule as the backup check: a failure set in catch is kept,
                    // and in_progress becomes success.
                    if (isCheckSizeTreshold)
                    {
                        if (schtask.Status == (int)TaskStatus.in_progress)
                        {
                            schtask.Status = (int)TaskStatus.success;
                        }
                        using (var sqlcmd = new SqlCommand("", new SqlConnection(DconnString.GetWmConnectionString("CentralAdmin"))))
                        {
                            sqlcmd.CommandTimeout = 60;
                            sqlcmd.CommandType = CommandType.StoredProcedure;
                            sqlcmd.Connection.Open();
                            LogEndEventInDatabase(schtask, sqlcmd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls the space-usage procedure for one database name and reads its Int output. Any
        /// exception, including an output that cannot convert to Int32, is traced and gives 0. The
        /// int result is widened to long for the caller.
        /// </summary>
        private static long GetDatabaseSize(string databaseName)
        {
            using (new FunctionTimer())
            {
                long dbSize = 0;
                try
                {
                    using (var sqlcmd = new SqlCommand("", new SqlConnection(DconnString.GetWmConnectionString("CentralAdmin"))))
                    {
                        sqlcmd.CommandTimeout = 60;
                        sqlcmd.CommandType = CommandType.StoredProcedure;
                        sqlcmd.Connection.Open();
                        sqlcmd.CommandText = "USP_Admin_GetDatabaseSpaceUsage";
                        var parameter = sqlcmd.Parameters.AddWithValue("@i_DatabaseName", databaseName);

                        var outputParameter = sqlcmd.Parameters.Add("@o_DBSize", SqlDbType.Int);
                        outputParameter.Direction = ParameterDirection.Output;
                        sqlcmd.ExecuteNonQuery();
                        dbSize = Convert.ToInt32(outputParameter.Value);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return dbSize;
            }
        }

        /// <summary>
        /// Starts at true and only changes when the query succeeds, so a connection or query
        /// failure reports SQL Express.
        /// </summary>
        private static bool IsSqlExpress()
        {
            using (new FunctionTimer())
            {
                bool isSqlExpress = true;
                try
                {
                    using (var sqlcmd = new SqlCommand("", new SqlConnection(DconnString.GetWmConnectionString("CentralAdmin"))))
                    {
                        sqlcmd.CommandTimeout = 60;
                        sqlcmd.CommandType = CommandType.StoredProcedure;
                        sqlcmd.Connection.Open();
                        sqlcmd.CommandText = "UF_Admin_IsSQLExpress";
                        sqlcmd.Parameters.Clear();
                        // The answer is read from the procedure's return value, not from an output
                        // parameter or a result set.
                        var outparam = sqlcmd.Parameters.Add("@RetVal", SqlDbType.VarChar);
                        sqlcmd.Parameters["@RetVal"].Direction = ParameterDirection.ReturnValue;
                        sqlcmd.ExecuteNonQuery();
                        // Only the character 'T' gives true. Any other character gives false.
                        isSqlExpress = (Convert.ToChar(outparam.Value) == 'T');
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return isSqlExpress;
            }
        }
        /// <summary>
        /// The subject names the product. The body starts with the server name, then an
        /// introduction line, then the bullet lines collected by Main. The email goes to
        /// itemData.NotificationsEmailList. A send failure is traced and not rethrown, so the run
        /// still ends normally.
        /// </summary>
        private static void SendNotificationIfNeeded(string messageToBeReported, SendAlertDatabaseMaintenanceAndBackupItemData itemData)
        {
            try
            {
                String emailSubject;
                String emailMessage;
                ISmtpEmail email = new SmtpEmail();

                emailSubject = String.Format("{0} database maintenance alerts" + Convert.ToChar(8203), ProductName);

                emailMessage = String.Format("Server Name: {0}\n\n", System.Windows.Forms.SystemInformation.ComputerName);
                emailMessage += String.Format("This is to notify you that there are {0} database maintenance and/or database backup alerts that you should review.\n\n" + Convert.ToChar(8203), ProductName);
                emailMessage += messageToBeReported;

                email.SendEmail(emailSubject, emailMessage, itemData.NotificationsEmailList);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private static int GetNumberOfDaysSinceLastBackup()
        {
            // Returned unchanged only if no step below assigns a value. The callers' switch sends
            // it to the default case.
            int numberOFDays = -100;

            try
            {
                using (var sqlcmd = new SqlCommand("", new SqlConnection(DconnString.GetWmConnectionString("CentralAdmin"))))
                {
                    sqlcmd.CommandTimeout = 60;
                    sqlcmd.CommandType = CommandType.StoredProcedure;
                    sqlcmd.Connection.Open();
                    sqlcmd.CommandText = "USP_Admin_GetNumberOfDaysSinceLastSuccessfulDBBackup";
                    sqlcmd.Parameters.Clear();
                    var backupStatusParam = sqlcmd.Parameters.Add("@o_BackupStatus", SqlDbType.Int);
                    backupStatusParam.Direction = ParameterDirection.Output;
                    var numberOfDaysParam = sqlcmd.Parameters.Add("@o_NumberofDays", SqlDbType.Int);
                    numberOfDaysParam.Direction = ParameterDirection.Output;
                    // The result of ExecuteNonQuery is checked first. A value of -1001 is handed
                    // back as is, and the caller maps it to the missing-databases message.
                    numberOFDays = sqlcmd.ExecuteNonQuery();

                    if(numberOFDays == -1001)
                    {
                        return numberOFDays;
                    }

                    // A negative backup status, such as -1 or -2, is returned before the day count
                    // is read. The caller turns each of these into its own message.
                    numberOFDays = Convert.ToInt32(backupStatusParam.Value);
                    if (numberOFDays < 0)
                    {
                        return numberOFDays;
                    }

                    // The day count is read only when the status is zero or positive.
                    numberOFDays = Convert.ToInt32(numberOfDaysParam.Value);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                // Database error
                numberOFDays = -10;
            }
            return numberOFDays;
        }

        /// <summary>
        /// The first argument selects the database set: "1" uses the central names and "2" the
        /// local ones. The loop then handles the admin, TB and KC databases in that order. Each
        /// gets its own connection and two logged tasks: rotating the bin and updating space usage,
        /// then updating statistics. Logging failures are traced and ignored, but a failure to read
        /// the registry or open a connection leaves the method.
        /// </summary>
        private static void MaintainCentralBins(string[] args)
        {
            SchTask schtask;
            string connStrTemplate = "server={0}\\PROFXENGAGEMENT;database={1};Trusted_Connection=True;timeout=5";
            string serverName = GetServerName();
            string dbName = "";
            string wmDbName = "";
            string tbDbName = "";
            string kcDbName = "";
            DatabaseLocation databaseLocation = DatabaseLocation.Central;

            // Shows a message box and returns. Main still continues with its later steps.
            if (args.Length < 1)
            {
                System.Windows.Forms.MessageBox.Show("Need to set command line argument. 1 - CentralAdmin, 2 - LocalAdmin", "BinMaintenanceMgr");
                return;
            }

            // Any first argument other than "1" or "2" leaves the names empty, and the connection
            // strings are then built with an empty database name.
            if (args[0] == "1")
            {
                wmDbName = "CentralAdmin";
                kcDbName = "KC_CentralAdmin";
                tbDbName = "TB_CentralAdmin";
                databaseLocation = DatabaseLocation.Central;
            }
            if (args[0] == "2")
            {
                wmDbName = "LocalAdmin";
                kcDbName = "KC_LocalAdmin";
                tbDbName = "TB_LocalAdmin";
                databaseLocation = DatabaseLocation.Local;
            }

            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    binMode = "WM";
                    dbName = wmDbName;
                }
                else if (i == 1)
                {
                    binMode = "TB";
                    dbName = tbDbName;
                }
                else
                {
                    binMode = "KC";
                    dbName = kcDbName;
                }

                string connStr = String.Format(connStrTemplate, serverName, dbName);
                // The default is in seconds, used as the command timeout for all three commands.
                // The registry value replaces it when a DWORD is present, for example 7200 for two
                // hours.
                int sqlTimeout = 3600; // 60 Minutes
                int tempValueFromRegistry = 0;

                // ReadQueryTimeoutValueFromRegistry rethrows its exceptions, and this call is not
                // inside a try, so a registry error ends the whole bin pass.
                if (ReadQueryTimeoutValueFromRegistry(ref tempValueFromRegistry))
                {
                    sqlTimeout = tempValueFromRegistry;
                }

                // Opened outside any try, so a connection failure leaves the method and the
                // remaining iterations are skipped.
                SqlConnection conn = new SqlConnection(connStr);
                conn.Open();

                // Runs once per run, on the admin connection in the first iteration, before any
                // task is logged.
                if (i == 0)
                {
                    SetDatabaseCLRSecurity(conn);
                }

                // cmd1 runs the bin rotation. cmd2 carries the first task's history records and
                // the space-usage update. cmd3 carries the statistics task's history records.
                SqlCommand cmd1 = new SqlCommand("", conn);
                cmd1.CommandType = CommandType.Text;
                cmd1.CommandTimeout = sqlTimeout;

                SqlCommand cmd2 = new SqlCommand("", conn);
                cmd2.CommandType = CommandType.Text;
                cmd2.CommandTimeout = sqlTimeout;

                SqlCommand cmd3 = new SqlCommand("", conn);
                cmd3.CommandType = CommandType.Text;
                cmd3.CommandTimeout = sqlTimeout;

                // Assigning fields to a local that was never initialized compiles only for a
                // struct. That is why LogStartEventInDatabase takes it by ref: the InstanceID it
                // returns has to reach the end-record call.
                schtask.InstanceID = 0;
                schtask.TaskID = (int)TaskIds.check_bin_database_space_usage;
                schtask.Status = (int)TaskStatus.in_progress;
                schtask.StartTime = DateTime.Now.ToUniversalTime();
                schtask.EndTime = _nullDate;
                schtask.Message = "";
                try
                {
                    // If this start write fails, InstanceID stays 0 and the end record is still
                    // attempted with it.
                    LogStartEventInDatabase(ref schtask, cmd2);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                try
                {
                    if (binMode.Equals("WM"))
                    {
                        // The procedures match binMode, so the WM, KC and TB databases each run
                        // their own version.
                        cmd1.CommandText = "USP_Admin_BinRotatePrimaryBin";
                        cmd2.CommandText = "USP_Admin_BinUpdateSpaceUsageAll";
                    }
                    else if (binMode.Equals("KC"))
                    {
                        cmd1.CommandText = "USP_KC_Admin_BinRotatePrimaryBin";
                        cmd2.CommandText = "USP_KC_Admin_BinUpdateSpaceUsageAll";
                    }
                    else
                    {
                        cmd1.CommandText = "USP_TB_Admin_BinRotatePrimaryBin";
                        cmd2.CommandText = "USP_TB_Admin_BinUpdateSpaceUsageAll";
                    }
                    cmd1.CommandType = CommandType.StoredProcedure;
                    // The bin rotation runs before the space-usage update, and an exception in
                    // either one marks the whole task as failed.
                    cmd1.ExecuteNonQuery();

                    cmd2.CommandType = CommandType.StoredProcedure;
                    // LogStartEventInDatabase left its history parameters on cmd2, so they are
                    // cleared before the update's own parameters are added.
                    cmd2.Parameters.Clear();
                    cmd2.Parameters.Add("@i_CreatePrimaryBin", SqlDbType.Int);
                    cmd2.Parameters["@i_CreatePrimaryBin"].Value = 1;
                    cmd2.Parameters.Add("@i_UpdateMDBSize", SqlDbType.Int);
                    cmd2.Parameters["@i_UpdateMDBSize"].Value = 1;
                    cmd2.ExecuteNonQuery();

                    schtask.Status = (int)TaskStatus.success;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    schtask.Message = ex.Message;
                    schtask.Status = (int)TaskStatus.failure;
                }
                schtask.EndTime = DateTime.Now.ToUniversalTime();
                try
                {
                    // Reuses cmd2 after the update. LogEndEventInDatabase replaces the command
                    // text and parameters before it runs.
                    LogEndEventInDatabase(schtask, cmd2);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                // The same struct is reset for the second task. InstanceID goes back to 0 so the
                // start call can return a new one.
                schtask.InstanceID = 0;
                schtask.TaskID = (int)TaskIds.update_bin_database_statistics;
                schtask.Status = (int)TaskStatus.in_progress;
                schtask.StartTime = DateTime.Now.ToUniversalTime();
                schtask.EndTime = _nullDate;
                schtask.Message = "";
                try
                {
                    LogStartEventInDatabase(ref schtask, cmd3);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                try
                {
                    // Mirrors binMode, so the statistics update targets the same database as the
                    // rest of this iteration.
                    DatabaseType dbType;
                    if (binMode.Equals("WM"))
                    {
                        dbType = DatabaseType.WM;
                    }
                    else if (binMode.Equals("KC"))
                    {
                        dbType = DatabaseType.KC;
                    }
                    else
                    {
                        dbType = DatabaseType.TB;
                    }

                    // A new updater is created each iteration with the server name, and the
                    // location comes from the command-line argument.
                    using (var statsUpdator = new StatisticsUpdator(serverName))
                    {
                        statsUpdator.Update(dbType, databaseLocation);
                    }

                    schtask.Status = (int)TaskStatus.success;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    schtask.Message = ex.Message;
                    schtask.Status = (int)TaskStatus.failure;
                }
                schtask.EndTime = DateTime.Now.ToUniversalTime();
                try
                {
                    LogEndEventInDatabase(schtask, cmd3);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                cmd2.Dispose();
                cmd3.Dispose();
                conn.Close();
            }
        }

        /// <summary>
        /// Uses the machine's DNS host name unless the admin registry key holds a SqlCxnName value.
        /// In that case that value's text is used as the server part of the connection string.
        /// </summary>
        private static string GetServerName()
        {
            string serverName = System.Net.Dns.GetHostName();
            string keyName = @"Software\SelvarenEngagement30\Admin\";

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
            {
                if (key != null)
                {
                    object o = key.GetValue("SqlCxnName");
                    if (o != null)
                    {
                        serverName = o.ToString();
                    }
                }
            }

            return serverName;
        }

        /// <summary>
        /// Runs on the caller's open connection with the default command timeout. Exceptions are
        /// not caught here, so they reach MaintainCentralBins.
        /// </summary>
        private static void SetDatabaseCLRSecurity(SqlConnection sqlConn)
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = sqlConn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "USP_Admin_SetCLRSecurityOnAllDatabases";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Picks the insert procedure from binMode, clears the command's parameters and rebuilds
        /// them from the task. State is sent as 0. Only a return value of 0 or -9297 copies the new
        /// row's ID into the caller's struct; otherwise the InstanceID stays as it was, which is 0
        /// for every caller here.
        /// </summary>
        private static void LogStartEventInDatabase(ref SchTask schtask, SqlCommand sqlcmd)
        {
            int ret = 0;

            if (binMode.Equals("WM"))
            {
                sqlcmd.CommandText = "USP_Admin_SchTaskHistoryIns";
            }
            else if (binMode.Equals("KC"))
            {
                sqlcmd.CommandText = "USP_KC_Admin_SchTaskHistoryIns";
            }
            else
            {
                sqlcmd.CommandText = "USP_TB_Admin_SchTaskHistoryIns";
            }
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.Clear();
            sqlcmd.Parameters.Add("@i_TaskID", SqlDbType.Int);
            sqlcmd.Parameters["@i_TaskID"].Value = schtask.TaskID;
            sqlcmd.Parameters.Add("@i_Status", SqlDbType.Int);
            sqlcmd.Parameters["@i_Status"].Value = schtask.Status;
            sqlcmd.Parameters.Add("@i_Message", SqlDbType.VarChar, 2000);
            sqlcmd.Parameters["@i_Message"].Value = schtask.Message;
            sqlcmd.Parameters.Add("@i_StartTime", SqlDbType.DateTime);
            sqlcmd.Parameters["@i_StartTime"].Value = schtask.StartTime;
            sqlcmd.Parameters.Add("@i_EndTime", SqlDbType.DateTime);
            sqlcmd.Parameters["@i_EndTime"].Value = schtask.EndTime;
            sqlcmd.Parameters.Add("@i_State", SqlDbType.Bit);
            sqlcmd.Parameters["@i_State"].Value = 0;
            var outParam = sqlcmd.Parameters.Add("@o_InstanceID", SqlDbType.Int);
            outParam.Direction = ParameterDirection.Output;
            sqlcmd.Parameters.Add("@return_value", SqlDbType.Int);
            sqlcmd.Parameters["@return_value"].Direction = ParameterDirection.ReturnValue;
            sqlcmd.ExecuteNonQuery();
            // The cast unboxes the return value, so it must come back as an int.
            ret = (int)sqlcmd.Parameters["@return_value"].Value;
            if (ret != 0 && ret != -9297)
            {
                // We don't care about audit errors, so just keep going
            }
            else
            {
                schtask.InstanceID = Convert.ToInt32(outParam.Value);
            }
        }

        /// <summary>
        /// Picks the update procedure from binMode and identifies the row by the InstanceID that
        /// the start call returned. It sends the final status, message and end time with State 1.
        /// </summary>
        private static void LogEndEventInDatabase(SchTask schtask, SqlCommand sqlcmd)
        {
            int ret = 0;

            if (binMode.Equals("WM"))
            {
                sqlcmd.CommandText = "USP_Admin_SchTaskHistoryUpd";
            }
            else if (binMode.Equals("KC"))
            {
                sqlcmd.CommandText = "USP_KC_Admin_SchTaskHistoryUpd";
            }
            else
            {
                sqlcmd.CommandText = "USP_TB_Admin_SchTaskHistoryUpd";
            }
            sqlcmd.CommandType = CommandType.StoredProcedure;
            sqlcmd.Parameters.Clear();
            sqlcmd.Parameters.Add("@i_InstanceID", SqlDbType.Int);
            sqlcmd.Parameters["@i_InstanceID"].Value = schtask.InstanceID;
            sqlcmd.Parameters.Add("@i_Status", SqlDbType.Int);
            sqlcmd.Parameters["@i_Status"].Value = schtask.Status;
            sqlcmd.Parameters.Add("@i_Message", SqlDbType.VarChar, 2000);
            sqlcmd.Parameters["@i_Message"].Value = schtask.Message;
            sqlcmd.Parameters.Add("@i_EndTime", SqlDbType.DateTime);
            sqlcmd.Parameters["@i_EndTime"].Value = schtask.EndTime;
            sqlcmd.Parameters.Add("@i_State", SqlDbType.Bit);
            sqlcmd.Parameters["@i_State"].Value = 1;
            sqlcmd.Parameters.Add("@return_value", SqlDbType.Int);
            sqlcmd.Parameters["@return_value"].Direction = ParameterDirection.ReturnValue;
            sqlcmd.ExecuteNonQuery();
            ret = (int)sqlcmd.Parameters["@return_value"].Value;
        }

        /// <summary>
        /// To get the SQL Query timeout value from registry.
        /// </summary>
        /// <param name="nSqlQueryTimeout">SQL query timeout value</param>
        /// <returns>Return true if the value was read from registry</returns>
        private static bool ReadQueryTimeoutValueFromRegistry(ref int nSqlQueryTimeout)
        {
            // The value is read from this key under HKEY_LOCAL_MACHINE, opened read-only.
            const string NAME_Key = @"SOFTWARE\SelvaRenENGAGEMENT30";
            const string NAME_Property = @"SqlQueryTimeout";

            bool bRetValue = false;

            try
            {
                string sTimeout = @"";

                RegistryKey RegistryKeyLM = Registry.LocalMachine;
                RegistryKey rkSelect = RegistryKeyLM.OpenSubKey(NAME_Key, /* writable */ false);

                // A missing key or a key without values returns false, and the caller keeps its
                // default timeout.
                if (rkSelect == null)
                {
                    return false;
                }

                if (rkSelect.ValueCount == 0)
                {
                    return false;
                }

                // Scans the value names instead of reading the value directly, so a missing name
                // just ends the loop with false.
                foreach (String sValue in rkSelect.GetValueNames())
                {
                    if (sValue == NAME_Property)
                    {
                        String sKindName = @"";

                        sKindName = rkSelect.GetValueKind(NAME_Property).ToString();
                        // The DWord kind prints as "DWord", and uppercasing makes it match. Values
                        // stored as strings or QWORDs are skipped, which leaves false.
                        if (sKindName.ToUpper() == "DWORD")                    // Must be REG_DWORD 
                        {
                            sTimeout = rkSelect.GetValue(NAME_Property).ToString();
                            bRetValue = true;
                            // Example: a DWORD of 7200 sets the timeout to 7200 and returns true.
                            nSqlQueryTimeout = Convert.ToInt32(sTimeout);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                bRetValue = false;
                // The exception is rethrown, so the caller must handle registry or conversion
                // failures itself.
                throw;
            }
            return (bRetValue);
        }
    }
}
