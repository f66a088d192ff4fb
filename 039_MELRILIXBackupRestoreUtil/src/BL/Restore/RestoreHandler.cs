/*
 * Restores a group of SQL Server databases from full and transaction log backups through SMO,
 * using the wizard for connections, logging, progress and the lists of failed and succeeded
 * databases. RestoreOfficeServerFromTransactionLogs walks each DatabaseBackupChain, and
 * RestoreDatabaseFromBackupChain replays its selected sets through RestoreDatabase, keeping the
 * database in no-recovery state until the last selected set. A pass can restore into copies named
 * with TEMP_PREFIX or into the real names, and the temp pass is skipped once every chain records a
 * temp restore. After the loop, bin databases listed in central admin tables are checked against
 * the names missing from the last log backup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Infrastructure;
using MELRILIX.BackupRestoreUtil.BL;

namespace MELRILIX.BackupRestoreUtil.BL.Restore
{
    public class RestoreHandler
    {
        /// <summary>
        /// Prefixed to names in the temp pass, both for the restore target and for the central
        /// admin databases queried afterwards, so the two uses must stay in step.
        /// </summary>
        private const string TEMP_PREFIX = "Temp_";

        BackupRestoreWizard _wizard;
        internal BackupRestoreWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        /// <summary>
        /// Creates an instance of RestoreHandler.
        /// </summary>
        /// <param name="wizard">The wizard that drives the restore.</param>
        public RestoreHandler(BackupRestoreWizard wizard)
        {
            this.Wizard = wizard;
        }

        /// <summary>
        /// Runs the real-name pass, the same as passing false for restoreAsTempDatabases.
        /// </summary>
        internal void RestoreOfficeServerFromTransactionLogs(Server smosvr, List<DatabaseBackupChain> databaseBackupChains, List<string> missingBinsFromLastLogBackup)
        {
            RestoreOfficeServerFromTransactionLogs(smosvr, databaseBackupChains, missingBinsFromLastLogBackup, false);
        }

        internal void RestoreOfficeServerFromTransactionLogs(Server smosvr, List<DatabaseBackupChain> databaseBackupChains, List<string> missingBinsFromLastLogBackup, bool restoreAsTempDatabases)
        {

            // The RestoreOfficeServerFromTransactionLogs function get invoked twice (once with the restore as temp databases parameter
            // enabled and once disabled. In some senarios we might not have to try a repeated restore to the temp databases ...
            if (restoreAsTempDatabases == true)
            {
                // Returns only when no chain still has the temp flag false; an empty list also
                // returns here, because Exists on it gives false.
                if (databaseBackupChains.Exists(a => a.HasBennRestoredAsTempDatabase == false) == false)
                    return;
            }

            if (restoreAsTempDatabases == true)
                Wizard.pbStatus.Visible = true;

            ServerConnection DBCon = null;
            try
            {
                // Only the real pass records the version in master, opens a connection and takes
                // the server lock; on a failed lock the method returns, but the finally block
                // still runs its cleanup.
                if (restoreAsTempDatabases == false)
                {
                    Wizard.PreserveDatabaseVersionInMasterDatabase(smosvr);

                    Wizard.ConnectToDB(ref smosvr, ref DBCon, false);
                    GaldalinTrace.WriteLine(MaskPassword(DBCon.ConnectionString));

                    if (Wizard.LockCFRServer(DBCon) == false)
                        return;
                }


                // NoOfDBs counts only databases attempted in the real pass, because the temp pass
                // never increments it.
                Wizard.NoOfDBs = 0;

                Wizard.LogApp.WriteToLogFileByID("RESTORE_INCREMENTAL_INVOKED");
                Wizard.LogApp.SaveLogFile();

                foreach (DatabaseBackupChain databaseBackupChain in databaseBackupChains)
                {
                    // Don't promote a restore if there is no work to do (e.g. no valid backup to restore agains ...)
                    if (databaseBackupChain.BackupChain.Any(a => a.SelectedForRestore == true && a.FoundInPhysicaFile == true) == false)
                        continue;
                    
                    if (restoreAsTempDatabases == false)
                        Wizard.NoOfDBs++;

                    try
                    {
                        Wizard.LogApp.WriteToLogFile(string.Format(BackupRestoreWizard.resMgr.GetString("TRYING_TO_RESTORE_X"), databaseBackupChain.DatabaseName));
                        Wizard.LogApp.SaveLogFile();

                        // A false result marks the database failed in either pass, while success
                        // is recorded only in the real pass, so the temp pass can add failures but
                        // never successes.
                        if (RestoreDatabaseFromBackupChain(smosvr, databaseBackupChain, restoreAsTempDatabases) == false)
                            Wizard.AddToFailedDatabases(databaseBackupChain.DatabaseName);
                        else
                            if (restoreAsTempDatabases == false)
                                Wizard.AddToSuccessDatabases(databaseBackupChain.DatabaseName);


                    }
                    catch (Exception exp)
                    {
                        // Any exception from one chain, including the DisplayableException raised
                        // for a central admin COM failure, is logged here and the loop goes on to
                        // the next chain.
                        Wizard.LogApp.WriteToLogFile(exp.Message);
                        Wizard.AddToFailedDatabases(databaseBackupChain.DatabaseName);
                    }

                }

                // Runs even when every chain failed, with the same temp flag so it reads the
                // matching set of central admin databases; a DisplayableException from it leaves
                // this method after the finally block.
                CheckIfAnyDBMissingFromLastLogBackupAreInCatalog(smosvr, missingBinsFromLastLogBackup, restoreAsTempDatabases);
            }
            finally
            {
                // Best chance to clean up any used resources no matter what
                if (DBCon != null)
                    DBCon.Disconnect();
                
                // These cleanup calls run on both passes and after a failed lock; in the temp pass
                // DBCon stays null, so only these two calls do any work.
                Wizard.DeleteDatabaseVersionFromMasterDatabase(smosvr);
                Wizard.GrantAuthorizationToSELoginOnAllDatabases(false);
            }
        }

        /// <summary>
        /// Restores one backup set with SMO; the only value it returns is true, and every failure
        /// leaves by an exception.
        /// </summary>
        private bool RestoreDatabase(Server smosvr, BackupSet backupSet, bool noRecovery, bool restoreAsTempDatabases)
        {
            try
            {
                BackupFile backupFile = backupSet.BackupFile;

                Microsoft.SqlServer.Management.Smo.Restore restore = new Microsoft.SqlServer.Management.Smo.Restore();
                restore.Database = backupSet.DatabaseName;

                // In the temp pass a set for CentralAdmin restores into Temp_CentralAdmin, which
                // is the name the later bin query reads.
                if (restoreAsTempDatabases == true)
                    restore.Database = TEMP_PREFIX + restore.Database;

                restore.Devices.AddDevice(backupFile.FullPath, DeviceType.File);


                restore.NoRecovery = noRecovery;
                // FileNumber picks this set's position inside a file that may hold several
                // backups; GetDBPath below receives Position - 1, so position 3 is passed as 2.
                restore.FileNumber = backupSet.Position;

                if (backupSet.InternalBackupType == InternalBackupType.Full)
                {
                    restore.Action = RestoreActionType.Database;
                    // Lets the full restore overwrite an existing database of the same name, which
                    // a repeated pass depends on.
                    restore.ReplaceDatabase = true;

                    Wizard.GetDBPath(smosvr, restore, restore.Database, backupSet.Position - 1, backupFile.BackupHeader);
                    Wizard.LogApp.WriteToLogFile("Trying to restore database to [" + backupSet.DatabaseName + "] From Backup File:  '" + backupSet.BackupFile.FullPath + "'");
                    Wizard.LogApp.SaveLogFile();

                }
                else if (backupSet.InternalBackupType == InternalBackupType.TransactionLog)
                {
                    restore.Action = RestoreActionType.Log;
                    restore.ReplaceDatabase = false;
                    // A log set stops at the file's mark only when it is flagged for it and the
                    // mark name is non-empty.
                    if (backupSet.StopAtTransactionMarkWhenRestore == true && backupFile.TransactionMarkName != null && backupFile.TransactionMarkName.Length > 0)
                        restore.StopAtMarkName = backupFile.TransactionMarkName;

                    Wizard.LogApp.WriteToLogFile("Trying to restore Log to [" + restore.Database + "] From: '" + backupSet.BackupFile.FullPath + "'");
                    Wizard.LogApp.SaveLogFile();
                }
                else
                {
                    throw new DisplayableException(BackupRestoreWizard.resMgr.GetString("UNEXPECTED_DATABASE_BACKUP_TYPE_IS_ENCOUNTERED"));
                }

                // don't set restore to a marked tran point for restore files that are restored with no recover,  
                // but set it for tran logs that would make the DB usable ...
                if (noRecovery == false)
                    restore.StopAtMarkName = backupFile.TransactionMarkName;


                // Only full restores drop existing connections, since replacing a database needs
                // exclusive use; log restores apply to a database already left restoring.
                if (restore.Action == RestoreActionType.Database)
                {
                    // drop existing connection if exists
                    Wizard.ForceAllSQLConnectionsToBeDropped(smosvr, restore.Database);
                }

                // Handlers go onto this new Restore object only, so they do not pile up across
                // sets.
                restore.PercentComplete += new PercentCompleteEventHandler(Wizard.restore_PercentComplete);
                restore.PercentComplete += new PercentCompleteEventHandler(Wizard.UpdateDBName);
                restore.Complete += new ServerMessageEventHandler(Wizard.restore_Complete);
                restore.SqlRestore(smosvr);

                Wizard.LogApp.WriteToLogFile("Successfully restored to [" + restore.Database + "] From '" + backupSet.BackupFile.FullPath + "'");
                Wizard.LogApp.SaveLogFile();
            }
            catch (System.Runtime.InteropServices.COMException comExp)
            {
                // A COM failure on a database whose name starts with CENTRALADMIN, in any letter
                // case, becomes a DisplayableException with a localized message; any other
                // database is logged, marked failed and the original exception is rethrown.
                if (backupSet.DatabaseName.ToUpper().StartsWith("CENTRALADMIN"))
                {
                    Wizard.LogApp.WriteErrorMsg("RestoreOfficeServer", BackupRestoreWizard.resMgr.GetString("FAILED_RESTORE_CENTRAL_ADMIN") + comExp.Message);
                    throw new DisplayableException(BackupRestoreWizard.resMgr.GetString("FAILED_RESTORE_CENTRAL_ADMIN"));
                }
                else
                {
                    Wizard.LogApp.WriteException("RestoreOfficeServer", comExp);
                    Wizard.LogApp.SaveLogFile();

                    Wizard.AddToFailedDatabases(backupSet.DatabaseName);
                    throw;
                }
            }
            catch (DisplayableException)
            {
                throw;

            }
            catch (Exception exp)
            {
                Wizard.LogApp.WriteException("RestoreOfficeServer", exp);
                Wizard.LogApp.SaveLogFile();

                // The new exception is only logged; the bare throw below still rethrows the
                // original exception.
                exp = new Exception(string.Format(BackupRestoreWizard.resMgr.GetString("FAILED_TO_RESTORE_DATABASE_X"), backupSet.DatabaseName));
                Wizard.LogApp.WriteException("RestoreOfficeServer", exp);
                throw;
            }

            return true;
        }

        /// <summary>
        /// Replays the queue in order, restoring every selected non-dummy set with NoRecovery
        /// except the one equal to the last set that is selected and found; full, log, log
        /// therefore restores as NoRecovery, NoRecovery, then recovery.
        /// </summary>
        private bool RestoreDatabaseFromBackupChain(Server smosvr, DatabaseBackupChain databaseBackupChain, bool restoreAsTempDatabases)
        {
            bool noRecovery;
            Queue<BackupSet> backupChain = databaseBackupChain.BackupChain;

            bool trasactinLogHasBeenRestored = false;
            // Last throws when no set is both selected and found, which the caller prevents by
            // skipping such chains.
            BackupSet lastBackupSetToRestore = backupChain.Last(a => a.SelectedForRestore == true && a.FoundInPhysicaFile == true);

            foreach (BackupSet backupSet in backupChain)
            {
                if (backupSet.IsDummy == false && backupSet.SelectedForRestore == true)
                {
                    noRecovery = !backupSet.Equals(lastBackupSetToRestore);

                    if (backupSet.InternalBackupType == InternalBackupType.TransactionLog)
                        trasactinLogHasBeenRestored = true;

                    if (RestoreDatabase(smosvr, backupSet, noRecovery, restoreAsTempDatabases) == false)
                        return false;
                }
            }

            // The temp flag is set before the log check, so a chain with no log set still counts
            // as done for the temp pass's early return.
            if (restoreAsTempDatabases == true)
                databaseBackupChain.HasBennRestoredAsTempDatabase = true;

            // Without any log set the database is restored but false is returned, and the caller
            // then records it as failed.
            if (trasactinLogHasBeenRestored == false)
            {
                Wizard.LogApp.WriteToLogFile("A marked Transaction Log backup is missing for Database [" + databaseBackupChain.DatabaseName + "]. This database, although restored successfully, may not be fully in-sync with other databases.");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Opens its own connection, reads bin database names from three central admin databases,
        /// temp-prefixed in the temp pass, and marks failed each name whose trimmed, upper-cased
        /// form is in missingBinsFromLastLogBackup. Contains is case-sensitive, so only entries
        /// already stored trimmed and upper-case can match.
        /// </summary>
        private void CheckIfAnyDBMissingFromLastLogBackupAreInCatalog(Server smosvr, List<string> missingBinsFromLastLogBackup, bool restoreAsTempDatabases)
        {
            try
            {
                ServerConnection DBCon = null;
                if (Wizard.ConnectToDB(ref smosvr, ref DBCon, false) == false)
                {
                    Wizard.LogApp.WriteToLogFile("ConnectToDB failed");
                    Wizard.LogApp.SaveLogFile();

                    Wizard.ShowMessageBoxSafely(BackupRestoreWizard.resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"), BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Wizard.LogApp.WriteErrorMsgByID("ConnectToDB", "FAILED_CONNECT_SQLSVR2005_Express");
                    // On a failed connection it shows a message and returns without checking, so
                    // the caller goes on as if the check had passed.
                    return;
                }

                string strSQL;
                if (restoreAsTempDatabases == true)
                {
                    // UNION also drops names repeated across the three tables, so each bin
                    // database is reported at most once.
                    strSQL = @"
                                SELECT BinDBName FROM " + TEMP_PREFIX + @"CentralAdmin..Bin (NOLOCK) 
                                UNION 
                                SELECT DatabaseName FROM " + TEMP_PREFIX + @"TB_CENTRALADMIN..Bin
                                UNION
                                SELECT DatabaseName FROM " + TEMP_PREFIX + @"KC_CENTRALADMIN..Bin
                                ";
                }
                else
                {
                    strSQL = @"
                                SELECT BinDBName FROM CentralAdmin..Bin (NOLOCK) 
                                UNION 
                                SELECT DatabaseName FROM TB_CENTRALADMIN..Bin
                                UNION
                                SELECT DatabaseName FROM KC_CENTRALADMIN..Bin
                                ";
                }

                using (SqlDataReader DBReader = DBCon.ExecuteReader(strSQL))
                {
                    while (DBReader.Read())
                    {
                        string DBName = DBReader[0].ToString();

                        if (missingBinsFromLastLogBackup.Contains(DBName.Trim().ToUpper()))
                        {
                            Wizard.AddToFailedDatabases(DBName);
                            Wizard.LogApp.WriteToLogFile(string.Format(BackupRestoreWizard.resMgr.GetString("DATABASE_WAS_NOT_FULLY_RESTORED_TO_THE_LATEST_STATE_AS_ORIGINAL_X"), DBName));
                            Wizard.LogApp.SaveLogFile();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any error, including a missing table in one of the three databases, becomes a
                // DisplayableException that ends the calling pass after its cleanup.
                Wizard.LogApp.WriteToLogFile(exp.Message);

                string errMsg = BackupRestoreWizard.resMgr.GetString("FAILED_TO_CHECK_INTEGRITY_OF_THE_BIN_DATABASES");
                Wizard.LogApp.WriteToLogFile(errMsg);
                throw new DisplayableException(errMsg);
            }
        }

        /// <summary>
        /// Sets lastchangeddate on every row of CentralAdmin..downloadtable to the current UTC
        /// time; only COM exceptions are caught, and any other error propagates.
        /// </summary>
        private void ConfigureDatabases(Server smosvr)
        {
            ServerConnection DBCon = null;

            try
            {
                Wizard.ConnectToDB(ref smosvr, ref DBCon, false);
                GaldalinTrace.WriteLine(MaskPassword(DBCon.ConnectionString));

                Wizard.LogApp.WriteToLogFileByID("TRYING_UPDATE_DOWNLOADTABLE");
                Wizard.LogApp.SaveLogFile();

                // Set all new databases' lastchangeddate
                string strSQL = @"UPDATE CentralAdmin..downloadtable set lastchangeddate = getUTCDate()";

                DBCon.ExecuteNonQuery(strSQL);

                Wizard.LogApp.WriteToLogFileByID("SUCCESSFULLY_UPDATED_DOWNLOADTABLE");
                Wizard.LogApp.SaveLogFile();

            }
            catch (System.Runtime.InteropServices.COMException comExp)
            {
                Wizard.LogApp.WriteException("RestoreOfficeServer", comExp);
                Wizard.ShowMessageBoxSafely(comExp.Message, BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Returns the connection string with any password replaced, so Password=secret becomes
        /// Password=*****; if the builder cannot parse the string, an empty string is returned
        /// instead of the raw text.
        /// </summary>
        private static string MaskPassword(string connectionString)
        {
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
                if (!string.IsNullOrEmpty(builder.Password))
                    builder.Password = "*****";
                return builder.ConnectionString;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

    }
}
