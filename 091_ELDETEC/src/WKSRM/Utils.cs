/*
 * Keeps static logging settings and writes diagnostic messages. WriteLog appends to a per-user
 * file while logging is on. Whether or not logging is on, it always sends an XML-shaped SRMMessage
 * to the native library. The user name, output path and on switch are set beforehand through the
 * static setters.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace WKSRM
{
    public class Utils
    {
        private static string m_strUserName = "";
        private static string m_strOutputPath = "";
        private static string m_strLogFileName = "";
        private static bool   m_bLogOn = false;

        /// <summary>
        /// The native export WriteIAMLog is exposed under the name WriteSRMLog.
        /// </summary>
        [DllImport("NetBrg24.dll", EntryPoint = "WriteIAMLog", CallingConvention = CallingConvention.Cdecl)]
        public static extern void WriteSRMLog(string strLog);

        [DllImport("NetBrg24.dll", EntryPoint = "WriteSRMData", CallingConvention = CallingConvention.Cdecl)]
        public static extern void WriteSRMData(string strData);

        public static void WriteLog(Object method, string strLogMsg, bool bCritical)
        {
            string logFile = "";
            string strError = "";
            string strCritical = "ALL";
            
            if (m_bLogOn)
            {
                // With path C:\GFX\Diags and user DOMAIN_JOHN, the file is
                // C:\GFX\Diags\CCHSRM_DOMAIN_JOHN.log; an empty user gives CCHSRMDebug.log.
                if (!string.IsNullOrEmpty(m_strUserName))
                    logFile = string.Format("{0}\\CCHSRM_{1}.log", m_strOutputPath, m_strUserName);
                else
                    logFile = string.Format("{0}\\CCHSRMDebug.log", m_strOutputPath);
                try
                {
                    // Append creates the file if it is missing, and ReadWrite sharing lets other
                    // handles keep it open meanwhile.
                    using (StreamWriter sw = new StreamWriter(new FileStream(logFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)))
                    {
                        sw.WriteLine(string.Format("{0} - Method: {1}", DateTime.Now, method.ToString()));
                        sw.WriteLine(strLogMsg);
                        sw.WriteLine("");
                    }
                }
                catch (IOException ex)
                {
                    // Only IOException is caught; it is shown in a message box, and the native
                    // message below is still sent.
                    System.Windows.Forms.MessageBox.Show("Write to Log file, " + logFile + ", Error:" + ex.Message);
                }
            }
            // Critical messages are tagged "Error", all others "ALL".
            if (bCritical)
                strCritical = "Error";

            strError = string.Format("<SRMMessage type=\"{0}\" Method=\"{1}\" Data=\"{2}\"/>", strCritical, method.ToString(), strLogMsg);

            WriteSRMLog(strError);
        }

        public void DeleteLogFile()
        {
            string strLogFile = "";
            
            // With no file name set, this deletes "<path>\<user>.log".
            if (string.IsNullOrEmpty(m_strLogFileName))
                strLogFile = string.Format("{0}\\{1}.log", m_strOutputPath, m_strUserName);
            else
                strLogFile = string.Format("{0}\\{1}", m_strOutputPath, m_strLogFileName);
            if (File.Exists(strLogFile))
            {
                File.Delete(strLogFile);
            }
        }

        public static void SetUserName(string strUserName) 
        {
            // The name is stored upper-cased, so log file names are upper-case whatever the caller
            // passes.
            m_strUserName = strUserName.ToUpper();
        }

        public static void SetLogOn(bool bLogOn)
        {
            m_bLogOn = bLogOn;
        }

        public static void SetOutputPath(string strOutPath)
        {
            m_strOutputPath = strOutPath;
        }
        
        public void WriteSRMDataBack(string strData)
        {
            WriteSRMData(strData);
        }
    }
}
