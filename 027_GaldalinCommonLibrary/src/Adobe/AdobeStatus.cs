/*
 * Reports whether Adobe Acrobat or Reader is present, where its plug-in folder lies and which
 * version is installed, all from HKEY_LOCAL_MACHINE. Install checks and plug-in paths read the App
 * Paths entries for Acrobat.exe and AcroRd32.exe through RegistryHelper. Version methods first
 * call the matching install check, then scan the Adobe product key, and return "Not installed"
 * rather than null when nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;

namespace Galdalin.CommonLibrary.Adobe
{
    /// <summary>
    /// Status of adobe.
    /// </summary>
    public class AdobeStatus
    {
        /// <summary>
        /// Determines whether [is acrobat installed 64bit].
        /// </summary>
        public static bool IsAcrobatInstalled()
        {
            // A 64-bit process inserts Wow6432Node after SOFTWARE so the lookup targets the 32-bit
            // view of the App Paths key; a 32-bit process uses the path as is.
            string prefix = (Environment.Is64BitProcess ? @"Wow6432Node\" : String.Empty);
            // Passes an empty value name and an empty fallback, so any non-blank string read for
            // Acrobat.exe counts as installed.
            return (!String.IsNullOrWhiteSpace(RegistryHelper.GetStringSafelyTheRightWay(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + prefix + @"Microsoft\Windows\CurrentVersion\App Paths\Acrobat.exe", String.Empty, String.Empty)));
        }

        /// <summary>
        /// Determines whether [is reader installed 64bit].
        /// </summary>
        public static bool IsReaderInstalled()
        {
            string prefix = (Environment.Is64BitProcess ? @"Wow6432Node\" : String.Empty);
            return (!String.IsNullOrWhiteSpace(RegistryHelper.GetStringSafelyTheRightWay(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + prefix + @"Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe", String.Empty, String.Empty)));
        }


        /// <summary>
        /// Gets the acrobat plugin file path.
        /// </summary>
        public static string GetAcrobatPluginFilePath()
        {
            string prefix = (Environment.Is64BitProcess ? @"Wow6432Node\" : String.Empty);
            string path = RegistryHelper.GetStringSafelyTheRightWay(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + prefix + @"Microsoft\Windows\CurrentVersion\App Paths\Acrobat.exe", "Path", string.Empty);
            // Reads the Path value; an empty or missing result gives null, otherwise the plug_ins
            // folder beneath it.
            return (string.IsNullOrEmpty(path) ? null : Path.Combine(path, "plug_ins"));
        }


        /// <summary>
        /// Gets the reader plugin file path.
        /// </summary>
        public static string GetReaderPluginFilePath()
        {
            string prefix = (Environment.Is64BitProcess ? @"Wow6432Node\" : String.Empty);
            string path = RegistryHelper.GetStringSafelyTheRightWay(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + prefix + @"Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe", "Path", string.Empty);
            return (string.IsNullOrEmpty(path) ? null : Path.Combine(path, "plug_ins"));
        }

        /// <summary>
        /// Gets the acrobat version.
        /// </summary>
        public static string GetAcrobatVersion()
        {
            if (!IsAcrobatInstalled()) return "Not installed";

            // Opens the WOW6432Node path directly whatever the process bitness, unlike the install
            // check above.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Adobe\Adobe Acrobat"))
            {
                if (key == null) return "Not installed";

                var acrobatVersions = new List<decimal>();

                // Subkey names that parse as invariant-culture numbers are collected as versions;
                // the first other subkey that holds an Installer key ends the scan.
                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    if (decimal.TryParse(subKeyName, NumberStyles.Number, CultureInfo.InvariantCulture, out var decimalValue)) acrobatVersions.Add(decimalValue);
                    else
                    {
                        var innerkey = key.OpenSubKey(subKeyName);
                        if (innerkey != null)
                        {
                            var innerInnerKey = innerkey.OpenSubKey("Installer");
                            if (innerInnerKey != null)
                            {
                                if (innerInnerKey.GetValue("FirstInstallVersion") != null)
                                {
                                    // Takes the first five characters of FirstInstallVersion as a
                                    // number; the result is collected but the return below does
                                    // not use it.
                                    if (decimal.TryParse(innerInnerKey.GetValue("FirstInstallVersion").ToString().Substring(0, 5), out decimalValue)) acrobatVersions.Add(decimalValue);
                                }
                                // Returns the subkey's own name, not a number, so numeric subkeys
                                // later in the enumeration are never read.
                                return subKeyName;
                            }
                        }
                    }
                }
                // With subkeys 10.0 and 11.0 only, the list holds 10.0 and 11.0 and the result is
                // "11.0"; with no numeric subkeys it is "Not installed".
                return (acrobatVersions.Count == 0 ? "Not installed" : acrobatVersions.ToArray().Max().ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Gets the reader version.
        /// </summary>
        public static string GetReaderVersion()
        {
            if (!IsReaderInstalled()) return "Not installed";
            
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Adobe\Acrobat Reader"))
            {
                if (key == null) return "Not installed";

                var acrobatVersions = new List<decimal>();

                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    if (decimal.TryParse(subKeyName, NumberStyles.Number, CultureInfo.InvariantCulture, out var decimalValue)) acrobatVersions.Add(decimalValue);
                    else
                    {
                        RegistryKey innerkey = key.OpenSubKey(subKeyName);
                        if (innerkey != null)
                        {
                            RegistryKey innerInnerKey = innerkey.OpenSubKey("Installer");
                            if (innerInnerKey != null)
                            {
                                if (innerInnerKey.GetValue("FirstInstallVersion") != null)
                                {
                                    if (decimal.TryParse(innerInnerKey.GetValue("FirstInstallVersion").ToString().Substring(0, 5), NumberStyles.Number, CultureInfo.InvariantCulture, out decimalValue)) acrobatVersions.Add(decimalValue);
                                }
                                // Returns the subkey name, a space and, only when exactly one
                                // version has been collected so far, that version; e.g. DC after a
                                // lone numeric subkey 11.0 and no FirstInstallVersion gives "DC
                                // 11.0", otherwise "DC " with a trailing space.
                                return subKeyName + " " + (acrobatVersions.Count == 1 ? acrobatVersions.First().ToString(CultureInfo.InvariantCulture) : "");
                            }
                        }
                    }
                }
                // Same fallback as the Acrobat version: the largest numeric subkey name, or "Not
                // installed".
                return (acrobatVersions.Count == 0 ? "Not installed" : acrobatVersions.ToArray().Max().ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
