/*
 * Reads one registry value and reports it as a (success, value, error) tuple instead of throwing,
 * turning a DWORD into decimal text.
 */
using System;

using Galdalin.CommonLibrary.Tracing;

using Microsoft.Win32;


namespace GaldalinConfigUtil
{
    public static class RegistryHelper
    {
        /// <summary>
        /// Only hive.Name is used, giving Registry.GetValue a full path such as
        /// "HKEY_LOCAL_MACHINE\&lt;strKey&gt;".
        /// </summary>
        public static (bool, string, string) ReadRegistryKeyValue(RegistryKey hive /* LocalMachine */, string strKey, string strSubkey, RegistryValueKind valType)
        {
            using (new FunctionTimer($"ReadRegistryKeyValue: {hive.Name}\\{strKey}\\{strSubkey}", null))
            {
                try
                {
                    if (valType == RegistryValueKind.DWord)
                    {
                        var val = Registry.GetValue(hive.Name + "\\" + strKey, strSubkey, null);
                        // A missing key and a missing value both give null here and report "not
                        // found".
                        if (val == null)
                            return (false, null, "not found");
                        // DWORD 1 becomes "1". A value of another kind fails the cast and is
                        // reported as "exception".
                        return (true, ((int)val).ToString(), null);
                    }
                    else if (valType == RegistryValueKind.String)
                    {
                        string val = (string)Registry.GetValue(hive.Name + "\\" + strKey, strSubkey, null);
                        if (val == null)
                            return (false, null, "not found");
                        return (true, val, null);
                    }
                    // Kinds other than DWord and String are refused without reading.
                    return (false, null, "unhandled registry value type"); // Not Handled
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return (false, null, "exception");
                }
            }
        }
    }
}
