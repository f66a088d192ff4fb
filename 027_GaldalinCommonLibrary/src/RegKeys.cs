/*
 * Builds registry key paths for the product's root, Common, WM, Admin and KT folders. The HKCU_
 * properties are fixed full paths under the current-user hive. The HKLM_ and unprefixed properties
 * insert Wow6432Node\ after SOFTWARE\ when the process is 64-bit, evaluated on every get. Full
 * paths starting with a hive name suit Registry.GetValue and Registry.SetValue. The unprefixed
 * ones are opened under a base key, as GaldalinResManager does with Registry.LocalMachine.
 */
using System;

namespace Galdalin.CommonLibrary
{

    /// <summary>
    /// Summary description for RegKeys.
    /// </summary>
    public static class RegKeys
    {
        /// <summary>
        /// Current-user paths never include Wow6432Node, whatever the process bitness.
        /// </summary>
        public static string HKCU_COMMON
        {
            get { return @"HKEY_CURRENT_USER\SOFTWARE\SelvaRenENGAGEMENT30\Common"; }
        }

        public static string HKCU_WM
        {
            get { return @"HKEY_CURRENT_USER\SOFTWARE\SelvaRenENGAGEMENT30\WM"; }
        }

        public static string HKCU_ADMIN
        {
            get { return @"HKEY_CURRENT_USER\SOFTWARE\SelvaRenENGAGEMENT30\Admin"; }
        }

        public static string HKCU_ENGAGEMENT30
        {
            get { return @"HKEY_CURRENT_USER\SOFTWARE\SelvaRenENGAGEMENT30"; }
        }

        public static string HKCU_KT
        {
            get { return @"HKEY_CURRENT_USER\SOFTWARE\SelvaRenENGAGEMENT30\KT"; }
        }

        public static string HKLM_COMMON
        {
            // Example: in a 64-bit process this yields HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\
            // followed by the product folder and Common; in a 32-bit process the middle segment is
            // empty.
            get { return @"HKEY_LOCAL_MACHINE\SOFTWARE\" + OptionalWow6432Node + @"SelvaRenENGAGEMENT30\Common"; }
        }

        public static string HKLM_WM
        {
            get { return @"HKEY_LOCAL_MACHINE\SOFTWARE\" + OptionalWow6432Node + @"SelvaRenENGAGEMENT30\WM"; }
        }

        public static string HKLM_ADMIN
        {
            get { return @"HKEY_LOCAL_MACHINE\SOFTWARE\" + OptionalWow6432Node + @"SelvaRenENGAGEMENT30\Admin"; }
        }

        public static string HKLM_ENGAGEMENT30
        {
            get { return @"HKEY_LOCAL_MACHINE\SOFTWARE\" + OptionalWow6432Node + @"SelvaRenENGAGEMENT30"; }
        }

        /// <summary>
        /// No hive prefix here, so these are subkey names relative to whichever base key the caller
        /// opens.
        /// </summary>
        public static string COMMON
        {
            get { return @"SOFTWARE\" + OptionalWow6432Node + @"SelvaRenENGAGEMENT30\Common"; }
        }

        public static string WM
        {
            get { return @"SOFTWARE\" + OptionalWow6432Node + @"SelvaRenENGAGEMENT30\WM"; }
        }

        public static string ADMIN
        {
            get { return @"SOFTWARE\" + OptionalWow6432Node + @"SelvaRenENGAGEMENT30\Admin"; }
        }

        public static string ENGAGEMENT30
        {
            get { return @"SOFTWARE\" + OptionalWow6432Node + @"SelvaRenENGAGEMENT30"; }
        }

        public static string KT
        {
            // KT has a current-user full path and this relative form, but no HKLM_ full path.
            get { return @"SOFTWARE\" + OptionalWow6432Node + @"SelvaRenENGAGEMENT30\KT"; }
        }

        // Return platform-specific path adjustment for the Wow6432Node
        // If it is a 32-bit process then nothing, otherwise set Wow6432Node value
        private static string OptionalWow6432Node => !Environment.Is64BitProcess ? string.Empty : @"Wow6432Node\";
    
    }
}
