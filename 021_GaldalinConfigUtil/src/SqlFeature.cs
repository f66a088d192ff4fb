using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;
using Galdalin.CommonLibrary.Tracing;


namespace GaldalinConfigUtil
{
    /// <summary>
    /// Reads and writes client alias and last-connect entries for the PROFXENGAGEMENT instance
    /// under HKLM. Writing needs rights to open these keys for write.
    /// </summary>
    public static class SqlFeature
    {
        // For 32-bit OR 64-bit machine:
        internal const string REG_KEY_SQL_INSTANCE_PATH = @"SOFTWARE\Microsoft\Microsoft SQL Server\PROFXENGAGEMENT";
        internal const string REG_KEY_SQL_CLIENT = @"SOFTWARE\Microsoft\MSSQLServer\Client";
        internal const string REG_KEY_SQL_LAST_CONNECT = @"SOFTWARE\Microsoft\MSSQLServer\Client\SNI11.0\LastConnect";

        internal const string REG_KEY_SQL_CURRENT_VERSION = @"SOFTWARE\Microsoft\Microsoft SQL Server\PROFXENGAGEMENT\MSSQLServer\CurrentVersion";
        internal const string REG_SUBKEY_SQL_CURRENT_VER = "CurrentVersion";

        /// <summary>
        /// The leading backslash makes alias names like "DBSRV\PROFXENGAGEMENT", and all matching
        /// below searches for this text.
        /// </summary>
        private const string InstanceName = "\\PROFXENGAGEMENT";


        public static bool AtLeastSqlInstance2005Exists()
        {
            var (success, value) = GetSqlInstanceVersion();
            if (!success)
                return false;
            int majorVersion;
            // Major version 9 or above counts, e.g. "15.0.2000.5" gives 15. A non-numeric first
            // part gives false.
            return Int32.TryParse(value.Split('.').FirstOrDefault(), out majorVersion) && majorVersion >= 9;
        }



        public static bool ConfigureSqlAlias(string serverName, string ipAddress, string strPort, IWin32Window windowOwner)
        {
            // DBMSSOCN,xxx.xxx.xxx.xxx,xxxxx  An ipaddress is defined as (256 * 256 * 256 * 256) combinations  (i.e. 2 to 4 billion)
            //                                 where xxx.xxx.xxx.xxx is from 0 to 255 for each number
            //                                 A port is xxxxx which is 65536 (i.e. 0 to 65,535) 

            // Fix the client networking

            // Does the REG key for SQL exist?
            using (var mainSqlSubkey = Registry.LocalMachine.OpenSubKey(REG_KEY_SQL_INSTANCE_PATH))
            {
                // With no local instance key, no alias is written.
                if (mainSqlSubkey == null)
                    return false;
            }

            var url = serverName + InstanceName;

            // Network address        ipAddress         strPort
            //                        v              v           v
            var protocolAndAddress = $"DBMSSOCN,{StringSpacesExtensions.RemoveSpaces(ipAddress)},{strPort}";

            using (var clientSubKey = Registry.LocalMachine.OpenSubKey(REG_KEY_SQL_CLIENT, true))
            {
                if (clientSubKey == null)
                    return false;

                // When the registry hasn't SOFTWARE\Microsoft\MSSQLServer\Client\ConnectTo
                // the key is not found at all - and needs to be created!
                var connectTo = clientSubKey.OpenSubKey("ConnectTo", true);
                if (connectTo == null)
                    connectTo = clientSubKey.CreateSubKey("ConnectTo");

                // Overwrites any existing alias with the same name.
                connectTo.SetValue(url, protocolAndAddress);
            }
            return true;
        }



        /// <summary>
        /// Returns the number of aliases deleted. Returns -1 when the instance key, the client key
        /// or ConnectTo is missing, or when an exception occurs.
        /// </summary>
        public static int DeleteSqlAliases(IWin32Window windowOwner)
        {
            try
            {
                using (var rkSqlInstanceRegKeyPath = Registry.LocalMachine.OpenSubKey(REG_KEY_SQL_INSTANCE_PATH))
                {
                    // rkSql should be "HKLM\SOFTWARE\Microsoft\Microsoft SQL Server\PROFXENGAGEMENT"
                    if (rkSqlInstanceRegKeyPath == null)
                        return -1;

                    using (var regKeyPathSqlConnect = Registry.LocalMachine.OpenSubKey(REG_KEY_SQL_CLIENT, true))
                    {
                        // rkSql should be "HKLM\SOFTWARE\Microsoft\MSSQLServer\Client"
                        if (regKeyPathSqlConnect == null)
                            return -1;
                        using (var galdalinSqlSubkey = regKeyPathSqlConnect.OpenSubKey("ConnectTo", true))
                            return DeleteConnectToes(galdalinSqlSubkey);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message);
                return -1;
            }
        }



        /// <summary>
        /// Returns the number of LastConnect entries deleted. Returns 0 when no instance of version
        /// 9 or above exists, or when nothing matches.
        /// </summary>
        public static int DeleteSqlLastConnectEntries(IWin32Window windowOwner)
        {
            // If there are any SqlServer 2005 or newer instances on the machine then we
            // will check the 2005+ registry database to see if has a client "Last Connected"
            // list that we can cleanup.

            if (!AtLeastSqlInstance2005Exists())
            {
                return 0;
            }

            // Are there any *profxengagement* instances listed in SOFTWARE\Microsoft\MSSQLServer\Client\SNI11.0\LastConnect?
            var keyNames = InstanceKeyNames(windowOwner, GaldalinConfigUtil.Properties.Resources.Form1_Text);
            if (keyNames.Any())
            {
                // Delete the instances, if any, that match
                return DeleteLastConnectToes(windowOwner, keyNames);
            }
            return 0;
        }



        public static (bool,string) GetSqlInstanceVersion()      
        {
            var (success, value, errorMessage) = RegistryHelper.ReadRegistryKeyValue(Registry.LocalMachine, REG_KEY_SQL_CURRENT_VERSION, REG_SUBKEY_SQL_CURRENT_VER, RegistryValueKind.String);
            if (!success)
                return (false, null);
            return (true, value);
        }
        


        /// <summary>
        /// The count starts at -1 and becomes 0 only when the key has values, so an empty key also
        /// returns -1. A value that fails to delete is logged and skipped. Matching here is
        /// case-sensitive, whereas the LastConnect paths upper-case the name first.
        /// </summary>
        private static int DeleteConnectToes(RegistryKey connectToSubKey)
        {
            if (connectToSubKey == null)
                return -1;

            // returns the quantity of entries deleted or -1 on exception/error

            int count = -1;
            var allValueNames = connectToSubKey.GetValueNames();

            if (allValueNames.Length > 0)
                count = 0;

            var valueNames = from n in allValueNames where n.Contains(InstanceName) select n;
            foreach (var valueName in valueNames)
            {
                try
                {
                    connectToSubKey.DeleteValue(valueName);
                    count += 1;
                }
                catch (Exception ex)
                {
                    var message = new StringBuilder();
                    message.AppendFormat("Error deleting registry key [{0}][{1}]", valueName, ex.Message);

                    // We will always log the fact that there was a problem
                    GaldalinTrace.WriteLine(message.ToString());
                }
            }

            return count;
        }



        /// <summary>
        /// Returns true only when the entry names the instance and was deleted. A failure is
        /// logged, shown as a warning and counted as not deleted.
        /// </summary>
        private static bool DeleteLastConnectTo(IWin32Window windowOwner, string entry, RegistryKey sqlLastConnectKey)
        {
            try
            {
                if (entry.ToUpper().Contains(InstanceName) == false)
                    return false;
                sqlLastConnectKey.DeleteValue(entry);
                return true;
            }
            catch (Exception ex)
            {
                var message = new StringBuilder();
                message.AppendFormat("Error deleting registry key [{0}][{1}]", entry, ex.Message);

                // We will always log the fact that there was a problem
                GaldalinTrace.WriteLine(message.ToString());

                // Stuff only for the UI
                {
                    message.AppendFormat("Error deleting registry key [{0}]", ex.Message);
                    MessageBox.Show(windowOwner, message.ToString(), GaldalinConfigUtil.Properties.Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
        }



        private static int DeleteLastConnectToes(IWin32Window windowOwner, string[] keyNames)
        {
            // NB: a 32 bit process only has access to 32-bit registry contents
            using (var sqlLastConnectKey = Registry.LocalMachine.OpenSubKey(REG_KEY_SQL_LAST_CONNECT, true))
            {
                if (sqlLastConnectKey == null)
                {
                    return 0;
                }

                // Counts only successful deletions.
                return keyNames.Count(entry => DeleteLastConnectTo(windowOwner, entry, sqlLastConnectKey));
            }
        }



        /// <summary>
        /// Returns the value names that contain the instance name. Returns an empty array when the
        /// key is missing or cannot be read.
        /// </summary>
        private static string[] InstanceKeyNames(IWin32Window windowOwner, string errorCaption)
        {
            using (var clientSubKey = Registry.LocalMachine.OpenSubKey(REG_KEY_SQL_LAST_CONNECT))
            {
                // NB: a 32 bit process only has access to 32-bit registry contents
                if (clientSubKey == null)
                {
                    return new string[]{};
                }

                try
                {
                    return clientSubKey
                        .GetValueNames()
                        .Where(i => i.ToUpper().Contains(InstanceName))
                        .ToArray();
                }
                catch (Exception ex)
                {
                    var message = "Error reading registry key [SOFTWARE\\Microsoft\\MSSQLServer\\Client\\SNI11.0\\LastConnect][" + ex.Message + "]";
                    GaldalinTrace.WriteLine(message);
                    MessageBox.Show(windowOwner, message, errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return new string[]{};
                }
            }
        }
    }
}
