/*
 * Exposes a SQL Server CLR stored procedure that reads one value from the Windows registry and
 * returns it to the caller as a single-row result set. A root hive is picked from a name string,
 * and the subkey path may be redirected under Wow6432Node when the process is 64-bit. A missing
 * key or value comes back as a negative return code and no row is sent.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using System.Security;
using Microsoft.Win32;
using Microsoft.SqlServer.Server;

public class WindowsRegistry
{
    /// <summary>
    /// Return codes: 0 when a row was sent, -1001 when the subkey does not open, -1002 when it has
    /// no values, -1003 when no value name matches; a null root name throws from ToUpper and the
    /// catch rethrows it.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static int RegRead32(
            string strRootKey,
            string strKey,
            string strValueName)
    {
        string strValueData;
        bool bValueFound = false;

        try
        {
            RegistryKey rootKey;

            // Root names compare case-insensitively, and any unrecognized name falls through to
            // HKEY_CURRENT_CONFIG.
            if (strRootKey.ToUpper() == "HKEY_CLASSES_ROOT")
            {
                rootKey = Registry.ClassesRoot;

            }
            else if (strRootKey.ToUpper() == "HKEY_CURRENT_USER")
            {
                rootKey = Registry.CurrentUser;

                // the pointer size tells the build: x86 or x64
                if (strKey.StartsWith("Software") && IntPtr.Size == 8)
                {
                    // Substring(8) strips the eight characters of "Software", so "Software\Foo"
                    // becomes "Software\Wow6432Node\Foo"; this check is case-sensitive, unlike the
                    // HKEY_LOCAL_MACHINE one below.
                    strKey = @"Software\Wow6432Node" + strKey.Substring(8);
                }

            }
            else if (strRootKey.ToUpper() == "HKEY_LOCAL_MACHINE")
            {
                rootKey = Registry.LocalMachine;

                // the pointer size tells the build: x86 or x64
                if (strKey.ToUpper().StartsWith("SOFTWARE") && IntPtr.Size == 8)
                {
                    strKey = @"Software\Wow6432Node" + strKey.Substring(8);
                }

            }
            else if (strRootKey.ToUpper() == "HKEY_USERS")
            {
                rootKey = Registry.Users;
            }
            else
            {
                rootKey = Registry.CurrentConfig;
            }

            RegistryKey sourceKey = rootKey.OpenSubKey(strKey);

            if (sourceKey == null)
            {
                //Registry Key Not Found
                return -1001;
            }
            else if (sourceKey.ValueCount == 0)
            {
                return -1002;
            }
            strValueData = "";
            foreach (string sourceKeyTest in sourceKey.GetValueNames())
            {
                // Names match case-insensitively; the value is then fetched by the caller's
                // spelling of the name and converted with ToString before being sent.
                if (sourceKeyTest.ToUpper() == strValueName.ToUpper())
                {
                    strValueData = sourceKey.GetValue(strValueName).ToString();
                    bValueFound = true;
                    break;
                }
            }

            if (!bValueFound)
            {
                return -1003;
            }

            //
            // Send the resultset: Windows Registry values
            //
            SqlMetaData metaValueName = new SqlMetaData("Value Name", SqlDbType.VarChar, 4096);
            SqlMetaData metaValueData = new SqlMetaData("Value Data", SqlDbType.VarChar, 4096);
            SqlDataRecord record = new SqlDataRecord(metaValueName, metaValueData);

            record.SetSqlString(0, strValueName);
            record.SetSqlString(1, strValueData);
            SqlContext.Pipe.Send(record);

            return 0;
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }
}
