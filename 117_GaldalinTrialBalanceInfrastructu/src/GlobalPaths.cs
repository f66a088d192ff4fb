/*
 * Builds file-system locations from the application and workpaper paths held by
 * WmRegistryLocalMachine, recomputing them on every read rather than caching them. The .mdb paths
 * sit directly under the application path.
 */
using System.IO;
using Galdalin.Engagement.Common;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class GlobalPaths
    {
        public static string GraphicsPath
        {
            get
            {
                // Unlike the other paths, this one ends with a backslash, so callers can append a
                // file name directly.
                return Path.Combine(WmRegistryLocalMachine.ApplicationPath, "Graphics") + @"\";
            }
        }

        public static string AppPath
        {
            get
            {
                return WmRegistryLocalMachine.ApplicationPath;
            }
        }

        public static string WorkpapersPath
        {
            get
            {
                return WmRegistryLocalMachine.WorkpapersPath;
            }
        }

        public static string AoConvertMdbPath
        {
            get
            {
                return Path.Combine(AppPath, "AoConvert.mdb");
            }
        }

        public static string AoptxMdbPath
        {
            get
            {
                return Path.Combine(AppPath, "Aoptx.mdb");
            }
        }

        public static string TaxGroupingUpdateMdbPath
        {
            get
            {
                return Path.Combine(AppPath, "TaxGroupingUpdate.mdb");
            }
        }

        /// <summary>
        /// For machine "SRV01" this gives "\\SRV01\Admin Share\", with a trailing backslash.
        /// </summary>
        public static string GetAdminShareDir(string machineName)
        {
            return string.Format(@"\\{0}\{1}\", machineName, "Admin Share");
        }
    }
}
