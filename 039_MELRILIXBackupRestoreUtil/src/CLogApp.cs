/*
 * Writes timestamped lines to a text log, one file per run, in a folder found through the local
 * machine registry. The constructor resolves that folder, falling back to the current directory
 * after a message. OpenLogFile must be called before any write, since it creates the writer every
 * other method uses. The error helpers frame each message between separator lines and flush at
 * once, and WriteException walks an exception and each of its inner exceptions.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace MELRILIX.BackupRestoreUtil
{
	/// <summary>
	/// Writes the log file of a backup or restore run.
	/// </summary>
    public class CLogApp  : Form
    {
        private FileInfo fiLogFile;
        private StreamWriter writer;
        private String LogFileName = "";
        private String FilePath = "";
        string strFullFileName = "";

        public CLogApp()
        {
            this.LogFileName = "";
            // A null result means neither registry key was found.
            FilePath = GetBackupRestoreUtilPathFromReg();
            if (null == FilePath)
            {
                MessageBox.Show(this,
                    BackupRestoreWizard.resMgr.GetString("FAILED_TO_FIND_BACKUP_RESTORE"),
                    BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                // Without the registry folder, the log goes to the process's current directory.
                FilePath = Directory.GetCurrentDirectory();
            }
        }

        /// <summary>
        /// purpose: retrieve the 'AppPath' from registry and we will use it to find
        ///     where BackupRestoreUtil.exe is located and combine them to be the file
        ///     path for the log.
        /// </summary>
        /// <returns> the path for the BackupRestoreUtil.exe</returns>
        private string GetBackupRestoreUtilPathFromReg()
        {
            // The plain key is tried first, then the same key under Wow6432Node, so the folder is
            // found in whichever registry view holds it.
            string regPath = @"Software\SelvarenEngagement30\Admin";
            RegistryKey selvarenRegistryKey = Registry.LocalMachine.OpenSubKey(regPath);
            if (null != selvarenRegistryKey)
            {
                // The fixed subfolder is appended to the AppPath value to form the log folder.
                return selvarenRegistryKey.GetValue("AppPath").ToString() + @"\Utilities\Backup Restore";
            }

            regPath = @"Software\Wow6432Node\SelvarenEngagement30\Admin";
            selvarenRegistryKey = Registry.LocalMachine.OpenSubKey(regPath);
            if (null != selvarenRegistryKey)
            {
                return selvarenRegistryKey.GetValue("AppPath").ToString() + @"\Utilities\Backup Restore";
            }
            else
                return null;
        }

        /// <summary>
        /// Purpose: Get the log file started and named correctly based on the date and time of the file
        /// Parameters: None
        /// Returns: None
        /// </summary>
        public void OpenLogFile()
        {
            DateTime dtmToday = System.DateTime.Now;
            // The name holds month, day and four-digit year, then the 24-hour hour, minutes and
            // seconds separated by spaces. Runs opened in different seconds therefore get distinct
            // names, while two opens in the same second produce the same name, and CreateText
            // overwrites an existing file.
            LogFileName = "LogFileForBR" + dtmToday.ToString("MMddyyyy - HH mm ss") + ".txt";
            strFullFileName = FilePath + "\\" + LogFileName;

            try
            {
                // Create an instance of FileInfo 
                fiLogFile = new FileInfo(strFullFileName);

                // Create the file.
                writer = fiLogFile.CreateText();
            }
            catch(Exception ex)
            {
                // If the file cannot be created, the writer wraps Stream.Null, so later writes,
                // flushes and closes discard the text instead of failing on a null writer.
                writer = new StreamWriter(Stream.Null);
                MessageBox.Show(this,
                    ex.Message,
                    BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        public void WriteToLogFile(String LogString)
        {
            // Format "F" is the current culture's full date and long time pattern.
            writer.WriteLine(System.DateTime.Now.ToString("F")+" : "+ LogString);
        }

        public void WriteToLogFileByID(String msgID)
        {
            writer.WriteLine(System.DateTime.Now.ToString("F")+ " : " +BackupRestoreWizard.resMgr.GetString(msgID));
        }

        public void SaveLogFile()
        {
            writer.Flush();
        }

        public void CloseLogFile()
        {
            writer.Close();
        }

        public string GetLogFileName()
        {
            // This stays empty until OpenLogFile runs.
            return strFullFileName;
        }

        public void WriteException(string functionName, Exception ex)
        {
            try
            {
                // Each level of the chain becomes its own framed block, outermost first.
                while (ex != null)
                {
                    if (ex.Message != null)
                    {
                        WriteErrorMsg(functionName, ex.Message);
                    }
                    ex = ex.InnerException;
                }

                // Any failure while logging is swallowed, so reporting an exception never throws
                // to the caller.
                this.SaveLogFile();
            }
            catch (Exception)
            {
            }
        }

        public void WriteErrorMsg(string functionName,string errMsg)
        {
            this.WriteToLogFile("==========================================================");
            this.WriteToLogFile(BackupRestoreWizard.resMgr.GetString("ERROR_FUNCTION_NAME") + functionName);
            this.WriteToLogFile(BackupRestoreWizard.resMgr.GetString("ERROR_MESSAGE") + errMsg);
            this.WriteToLogFile("==========================================================");
            // Flushing after each block puts the error in the file without waiting for SaveLogFile
            // or CloseLogFile.
            this.SaveLogFile();
        }

        public void WriteErrorMsgByID(string functionName, String errMsgID)
        {
            this.WriteErrorMsg(functionName, BackupRestoreWizard.resMgr.GetString(errMsgID));
        }
    }
}
