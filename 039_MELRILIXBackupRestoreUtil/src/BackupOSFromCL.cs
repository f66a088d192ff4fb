/*
 * Runs an office-server database backup, health check or recovery-model reset from command-line
 * arguments. BackupOfficeServer creates a BackupRestoreWizard, loads the database version and
 * CFRServerTitle, and then calls ParseAndValidateArguments. That parse stores the backup type,
 * option flags, backup name and output file path in instance fields. BackupOfficeServer then reads
 * those fields to either set the databases to the SIMPLE recovery model or hand them to the
 * wizard's own BackupOfficeServer. Each result is reported as a ReturnValue, and most failures are
 * also written to the wizard's log.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace MELRILIX.BackupRestoreUtil
{
    public class BackupOSFromCL
    {
        /// <summary>
        /// Raw arguments kept from construction and read only when ParseAndValidateArguments runs.
        /// </summary>
        private string[] argsFromCL;
        /// <summary>
        /// Shared by all instances; strings are looked up by key from the named resource set in the
        /// executing assembly, as done for MSG_ADMIN_MUST_INSTALLED.
        /// </summary>
        static public ResourceManager resMgr = new ResourceManager("MELRILIX.BackupRestoreUtil.GaldalinResources", Assembly.GetExecutingAssembly());

        public BackupOSFromCL(string[] args)
        {
            argsFromCL = args;
        }

        /// <summary>
        /// Fills the instance fields from argsFromCL. It returns ValidArguments, or the first error
        /// it meets, scanning arguments left to right. Only _externalBackupType is reset here; the
        /// other flags keep values from any earlier call on the same instance. Uses
        /// wizard.CFRServerTitle, so GetDBVersionAndCFRServerName must have run first.
        /// </summary>
        private ReturnValue ParseAndValidateArguments(ref BackupRestoreWizard wizard)
        {
            int commandTotalIndex = 0;
            string commandString = "";
            DateTime dt = DateTime.Now;

            _externalBackupType = ExternalBackupType.None;

            // At most six arguments are accepted; this error is returned before anything is
            // logged.
            if (argsFromCL.Length > 6)
            {
                return ReturnValue.TooManyArgumentsSpecified;
            }

            foreach (string arg in argsFromCL)
            {
                // Switches must match exactly and are case-sensitive, so "/F" falls to the default
                // branch and is rejected; any argument without a leading slash is treated as the
                // output directory.
                if (arg.StartsWith("/"))
                {
                    switch (arg)
                    {
                        case "/f":
                            // /f, /d and /t are mutually exclusive; a second type switch fails
                            // even if it repeats the first one.
                            if (_externalBackupType != ExternalBackupType.None)
                            {
                                wizard.LogApp.WriteToLogFile("==========================================================");
                                wizard.LogApp.WriteToLogFile("ERROR: Function Name - BackupOfficeServer");
                                wizard.LogApp.WriteToLogFile("ERROR Message : Backup Type is Specified more than once.");
                                wizard.LogApp.WriteToLogFile("==========================================================");
                                wizard.LogApp.SaveLogFile();
                                wizard.LogApp.CloseLogFile();
                                return ReturnValue.BackupTypeSpecifiedMoreThanOnce;
                            }
                            // The trailing space separates the type prefix from the timestamp
                            // appended later, giving names like "<title>_Full <timestamp>".
                            commandString = wizard.CFRServerTitle + "_Full ";
                            _externalBackupType = ExternalBackupType.Full;
                            break;

                        case "/d":
                            if (_externalBackupType != ExternalBackupType.None)
                            {
                                wizard.LogApp.WriteToLogFile("==========================================================");
                                wizard.LogApp.WriteToLogFile("ERROR: Function Name - BackupOfficeServer");
                                wizard.LogApp.WriteToLogFile("ERROR Message : Backup Type is Specified more than once.");
                                wizard.LogApp.WriteToLogFile("==========================================================");
                                wizard.LogApp.SaveLogFile();
                                wizard.LogApp.CloseLogFile();
                                return ReturnValue.BackupTypeSpecifiedMoreThanOnce;
                            }
                            commandString = wizard.CFRServerTitle + "_Differential ";
                            _externalBackupType = ExternalBackupType.Differencial;
                            break;

                        case "/t":
                            if (_externalBackupType != ExternalBackupType.None)
                            {
                                wizard.LogApp.WriteToLogFile("==========================================================");
                                wizard.LogApp.WriteToLogFile("ERROR: Function Name - BackupOfficeServer");
                                wizard.LogApp.WriteToLogFile("ERROR Message : Backup Type is Specified more than once.");
                                wizard.LogApp.WriteToLogFile("==========================================================");
                                wizard.LogApp.SaveLogFile();
                                wizard.LogApp.CloseLogFile();
                                return ReturnValue.BackupTypeSpecifiedMoreThanOnce;
                            }
                            commandString = wizard.CFRServerTitle + "_Transaction_Log ";
                            _externalBackupType = ExternalBackupType.TransactionLog;
                            break;

                        // /b drops the health check, leaving backup only.
                        case "/b":
                            _performHealthCheck = false;
                            break;

                        // /h drops the backup, leaving health check only.
                        case "/h":
                            _performBackup = false;
                            break;

                        // /x stops a transaction log backup from falling back to a full backup
                        // when no full backup file name is found.
                        case "/x":
                            _performFullBackupIfLogBackupFails = false;
                            break;

                        // /s returns at once, so later arguments are not checked and
                        // _backupFilePath stays null; BackupOfficeServer handles this flag before
                        // it reads the path.
                        case "/s":
                            _resetSimpleRecoveryModel = true;
                            return ReturnValue.ValidArguments;

                        default:
                            wizard.LogApp.WriteToLogFile("==========================================================");
                            wizard.LogApp.WriteToLogFile("ERROR: Function Name - BackupOfficeServer");
                            wizard.LogApp.WriteToLogFile("ERROR Message : Invalid Argument Option is specified.");
                            wizard.LogApp.WriteToLogFile("==========================================================");
                            wizard.LogApp.SaveLogFile();
                            wizard.LogApp.CloseLogFile();
                            return ReturnValue.InvalidArgumentSpecified;
                    }
                }
                else
                {
                    // Each path-like argument is counted, but only the last one is kept in
                    // _backupDirectory.
                    commandTotalIndex++;
                    _backupDirectory = arg;
                }
            }

            // Giving both /b and /h would disable everything, so both actions are switched back
            // on, the same as giving neither.
            if (!_performBackup && !_performHealthCheck)
            {
                _performBackup = true;
                _performHealthCheck = true;
            }

            if (_performBackup)
            {
                // A backup needs an explicit type; a health check alone does not.
                if (_externalBackupType == ExternalBackupType.None)
                {
                    wizard.LogApp.WriteToLogFile("==========================================================");
                    wizard.LogApp.WriteToLogFile("ERROR: Function Name - BackupOfficeServer");
                    wizard.LogApp.WriteToLogFile("ERROR Message : Backup Type is Not Specified.");
                    wizard.LogApp.WriteToLogFile("==========================================================");
                    wizard.LogApp.SaveLogFile();
                    wizard.LogApp.CloseLogFile();
                    return ReturnValue.BackupTypeNotSpecified;
                }
            }
            else
            {
                // Health-check-only runs use this name, replacing any type prefix set by /f, /d or
                // /t.
                commandString = wizard.CFRServerTitle + "_Health_Check ";
            }

            // Two or more directory arguments fail here without a log entry; this is checked only
            // after the backup-type check, so a missing type is reported first.
            if (commandTotalIndex > 1)
            {
                return ReturnValue.PathSpecifiedMoreThanOnce;
            }

            bool isValidDirectory = false;

            BackupRestoreWizard.GetInstalledProductType();

            String strDateTime;
            // For en-AU installs the timestamp puts the day first (ddMMyyyy); other installs put
            // the month first (MMddyyyy). Spaces stand in for time separators because a colon
            // cannot appear in a Windows file name.
            if (BackupRestoreWizard.strInstalledProductType == "en-AU")
            {
                strDateTime = dt.ToString("ddMMyyyy HH mm ss");
            }
            else
            {
                strDateTime = dt.ToString("MMddyyyy HH mm ss");
            }

            commandString += strDateTime;

            try
            {
                // Quotes left in the argument by the shell are stripped, then trailing backslashes
                // are trimmed, so "\"D:\\Backups\\\"" becomes D:\Backups.
                _backupDirectory = _backupDirectory.Replace("\"", "");
                _backupDirectory = _backupDirectory.Replace("'", "");
                _backupDirectory = _backupDirectory.TrimEnd('\\');
                // A bare drive such as "E:", including "E:\" after trimming, gets its backslash
                // back, because GetFullPath on "E:" resolves to the current directory of that
                // drive rather than its root.
                if (_backupDirectory.EndsWith(":"))
                {
                    _backupDirectory += "\\";
                }
                // With no directory argument _backupDirectory is still empty, and GetFullPath
                // throws on an empty path. isValidDirectory then stays false and the error is
                // logged; the log is saved but not closed here.
                _backupDirectory = System.IO.Path.GetFullPath(_backupDirectory);
                isValidDirectory = true;
            }
            catch (Exception ex)
            {
                wizard.LogApp.WriteToLogFile("==========================================================");
                wizard.LogApp.WriteToLogFile("ERROR: Function Name - BackupOfficeServer");
                wizard.LogApp.WriteToLogFile("ERROR Message : Invalid Path Parameter is encountered: " + ex.Message + " - " + _backupDirectory);
                wizard.LogApp.WriteToLogFile("==========================================================");
                wizard.LogApp.SaveLogFile();
            }

            // if a transaction log backup is not performed, but instead automatically converted to a full backup,
            // then the file name resembles a full backup
            try
            {
                // Log backups are named after the last full CentralAdmin backup plus the next
                // suffix number, presumably so they sort after the full backup they extend.
                // Example: last full name N and suffix 3 give "N.3.Transaction_Log <timestamp>".
                if (_performBackup && _externalBackupType == ExternalBackupType.TransactionLog)
                {
                    isValidDirectory = true;
                    string fileName = wizard.LastFullBackupFileNameForDatabase("CentralAdmin", true);
                    fileName = fileName.Trim();
                    // Trim leaves an empty string when no full backup name is returned, so Any()
                    // is false and the full-backup fallback below is considered.
                    if (fileName.Trim().Any())
                    {
                        commandString = fileName + "." + wizard.NextTransactionLogBackupFileSuffixNumber(true) + ".Transaction_Log " + strDateTime;
                    }
                    else if (_performFullBackupIfLogBackupFails)
                    {
                        string backupName = "Perform a full backup because CentralAdmin or TB_CentralAdmin or KC_CentralAdmin full backup is missing";
                        // If the wizard reports a conversion under this backup name, the fallback
                        // is turned off and the name stays a transaction log name. Otherwise the
                        // run becomes a full backup: the name's type part is swapped and this text
                        // becomes the backup name.
                        if (wizard.TransactionLogBackupHasBeenConvertedToFullBackup(backupName))
                        {
                            _performFullBackupIfLogBackupFails = false;
                        }
                        else
                        {
                            commandString = commandString.Replace("_Transaction_Log ", "_Full ");
                            _externalBackupType = ExternalBackupType.Full;
                            _backupName = backupName;
                        }
                    }
                }

                // Final target, for example D:\Backups plus "T_Full <timestamp>" gives
                // "D:\Backups\T_Full <timestamp>.bak"; its directory is checked for existence
                // later, in BackupOfficeServer.
                _backupFilePath = Path.Combine(_backupDirectory, commandString + ".bak");
            }
            catch (Exception)
            {
                wizard.LogApp.WriteToLogFile("==========================================================");
                wizard.LogApp.WriteToLogFile("ERROR: Function Name - BackupOfficeServer");
                wizard.LogApp.WriteToLogFile("ERROR Message : Invalid output path");
                wizard.LogApp.WriteToLogFile("==========================================================");
                wizard.LogApp.SaveLogFile();
                wizard.LogApp.CloseLogFile();
                return ReturnValue.ExecutionFailed;
            }

            if (!isValidDirectory)
            {
                wizard.LogApp.WriteToLogFile("==========================================================");
                wizard.LogApp.WriteToLogFile("ERROR: Function Name - BackupOfficeServer");
                wizard.LogApp.WriteToLogFile("ERROR Message : Output Path is not specified or Not Valid ");
                wizard.LogApp.WriteToLogFile("==========================================================");
                wizard.LogApp.SaveLogFile();
                wizard.LogApp.CloseLogFile();
                return ReturnValue.PathNotSpecified;
            }

            return ReturnValue.ValidArguments;
        }

        /// <summary>Backup all Office Server databases to one specified backup file.
        /// </summary>
        public ReturnValue BackupOfficeServer()
        {
            // Entry point for the command-line run. A fresh wizard is created per call and owns
            // the log used by every step below.
            BackupRestoreWizard wizard = new BackupRestoreWizard();

            wizard.LogApp.WriteToLogFile("BackupOfficeServer() started");
            wizard.LogApp.SaveLogFile();

            // Server details must load before parsing, because the parse builds file names from
            // CFRServerTitle; if they fail, no arguments are examined.
            if (wizard.GetDBVersionAndCFRServerName())
            {
                ReturnValue result = ParseAndValidateArguments(ref wizard);
                if (result != ReturnValue.ValidArguments)
                {
                    // Parse errors are returned as they are; the parse has already done any
                    // logging.
                    return result;
                }
            }
            else
            {
                wizard.LogApp.WriteToLogFile("==========================================================");
                wizard.LogApp.WriteToLogFile("ERROR: Function Name - GetDBVersionAndCFRServerName");
                wizard.LogApp.WriteToLogFile(resMgr.GetString("MSG_ADMIN_MUST_INSTALLED"));
                wizard.LogApp.WriteToLogFile("==========================================================");
                wizard.LogApp.SaveLogFile();
                wizard.LogApp.CloseLogFile();
                return ReturnValue.ExecutionFailed;
            }

            // /s is handled on its own: it sets the recovery model, skips the backup entirely and
            // returns without calling CleanupWhenFinished.
            if (_resetSimpleRecoveryModel)
            {
                try
                {
                    string message = "Trying to set all databases to SIMPLE recovery model on the office server.";
                    wizard.LogApp.WriteToLogFile("==========================================================");
                    wizard.LogApp.WriteToLogFile(message);
                    wizard.LogApp.WriteToLogFile("==========================================================");
                    wizard.LogApp.SaveLogFile();

                    wizard.SetDatabasesRecoveryModelToSimple();

                    message = "Successfully set all databases to SIMPLE recovery model on the office server.";
                    wizard.LogApp.WriteToLogFile("==========================================================");
                    wizard.LogApp.WriteToLogFile(message);
                    wizard.LogApp.WriteToLogFile("==========================================================");
                    wizard.LogApp.SaveLogFile();

                    Console.WriteLine(message);
                }
                catch (Exception ex)
                {
                    string message = "Failed set all databases to SIMPLE recovery model on the office server.";
                    wizard.LogApp.WriteToLogFile("==========================================================");
                    wizard.LogApp.WriteToLogFile(message);
                    wizard.LogApp.WriteToLogFile(ex.Message);
                    wizard.LogApp.WriteToLogFile("==========================================================");
                    wizard.LogApp.SaveLogFile();

                    // The full exception, not just its message, is written to the console.
                    Console.WriteLine(ex);
                    return ReturnValue.ExecutionFailed;
                }

                return ReturnValue.Succeeded;
            }

            // GetFullPath only formed the path; this confirms the folder actually exists before
            // any backup work starts.
            if (!Directory.Exists(Path.GetDirectoryName(_backupFilePath)))
            {
                wizard.LogApp.WriteToLogFile("==========================================================");
                wizard.LogApp.WriteToLogFile("ERROR: Function Name - BackupOfficeServer");
                wizard.LogApp.WriteToLogFile("ERROR Message : output path does not exist");
                wizard.LogApp.WriteToLogFile("==========================================================");
                wizard.LogApp.SaveLogFile();

                return ReturnValue.ExecutionFailed;
            }

            // Every command-line backup gets the same description, and append is forced off, so
            // the wizard does not append to existing backup media.
            _backupDBDesc = "FromCL";
            _isAppendToMedia = false;

            // ExecutionFailed is returned when the wizard backup reports failure.
            bool backupResult = wizard.BackupOfficeServer(
                _backupName,
                _backupDBDesc,
                _backupFilePath,
                _isAppendToMedia,
                _externalBackupType,
                _performBackup,
                _performHealthCheck,
                true,
                _performFullBackupIfLogBackupFails
            );

            // Cleanup runs only after the wizard backup call returns; the earlier return paths
            // skip it.
            wizard.CleanupWhenFinished();

            return backupResult ? ReturnValue.Succeeded : ReturnValue.ExecutionFailed;
        }

        /// <summary>
        /// Null until ParseAndValidateArguments builds it; it remains null when /s ends parsing
        /// early.
        /// </summary>
        private string _backupFilePath = null;
        /// <summary>
        /// Empty until a non-switch argument is parsed; the parse then cleans it and expands it to
        /// a full path.
        /// </summary>
        private string _backupDirectory = string.Empty;
        /// <summary>
        /// Both actions default to true, so a run with neither /b nor /h does both a backup and a
        /// health check.
        /// </summary>
        private bool _performHealthCheck = true;
        private bool _performBackup = true;
        /// <summary>
        /// Cleared by /x, and also cleared when the wizard reports that a log backup has already
        /// been converted to a full backup.
        /// </summary>
        private bool _performFullBackupIfLogBackupFails = true;
        private string _backupDBDesc;
        private bool _isAppendToMedia = false;
        /// <summary>
        /// Stays empty unless a transaction log backup is converted to a full backup.
        /// </summary>
        private string _backupName = string.Empty;
        private bool _resetSimpleRecoveryModel = false;

        /// <summary>
        /// Set by /f, /d or /t; the parse may change TransactionLog to Full when no full backup
        /// file name is found.
        /// </summary>
        private ExternalBackupType _externalBackupType = ExternalBackupType.None;
    }
}
