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
                // Always ends with a backslash so callers can append a file name directly.
                string result = Path.Combine(WmRegistryLocalMachine.ApplicationPath, "Graphics") + @"\";

                return result;
            }
        }

        public static string AppPath
        {
            get
            {
                // Read from the local machine registry on every access, so it is not cached.
                string result = WmRegistryLocalMachine.ApplicationPath;

                return result;
            }
        }

        public static string WorkpapersPath
        {
            get
            {
                string result = WmRegistryLocalMachine.WorkpapersPath;

                return result;
            }
        }

        public static string AoConvertMdbPath
        {
            get
            {
                // Data files sit directly in the application folder.
                string result = Path.Combine(AppPath, "AoConvert.mdb");

                return result;
            }
        }

        public static string AoptxMdbPath
        {
            get
            {
                string result = Path.Combine(AppPath, "Aoptx.mdb");

                return result;
            }
        }

        public static string TaxGroupingUpdateMdbPath
        {
            get
            {
                string result = Path.Combine(AppPath, "TaxGroupingUpdate.mdb");

                return result;
            }
        }

        /// <summary>
        /// Builds a UNC path with trailing backslash, e.g. "SRV01" gives \\SRV01\Admin Share\.
        /// </summary>
        public static string GetAdminShareDir(string machineName)
        {
            string result = string.Format(@"\\{0}\{1}\", machineName, "Admin Share");

            return result;
        }
    }
}
