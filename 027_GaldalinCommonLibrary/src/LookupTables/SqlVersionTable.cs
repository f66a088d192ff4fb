/*
 * Turns a dotted SQL Server version string into a product name by matching its first two parts
 * against a fixed table, and falls back to the raw version when no entry fits.
 */
using System;

namespace Galdalin.CommonLibrary.LookupTables
{
    public class SqlVersionTable
    {
        /// <summary>
        /// Expects the version to have at least two dot-separated parts, and null, empty or
        /// whitespace-only input returns before the split is reached.
        /// </summary>
        public static String SqlName(string version)
        {
            string[] sqlVer;

            if ( String.IsNullOrWhiteSpace(version) == true)
                return "Not installed";

            sqlVer = version.Split('.');

            // Only major and minor form the key, so build and revision are ignored: "10.50.1600.1"
            // gives the key "10.50" and returns "SQL Server 2008 R2".
            switch (sqlVer[0] + "." + sqlVer[1])
            {
                case "7.0":
                    return "SQL Server 7.0";
                case "8.0":
                    return "SQL Server 2000";
                case "9.0":
                    return "SQL Server 2005";
                case "10.0":
                case "10.1":
                case "10.2":
                case "10.3":
                case "10.4":
                    return "SQL Server 2008";
                case "10.50":
                case "10.51":
                case "10.52":
                case "10.53":
                case "10.54":
                    return "SQL Server 2008 R2";
                case "11.0":
                case "11.1":
                case "11.2":
                case "11.3":
                case "11.4":
                    return "SQL Server 2012";
                case "12.0":
                case "12.1":
                case "12.2":
                case "12.3":
                case "12.4":
                    return "SQL Server 2014";
                case "13.0":
                case "13.1":
                case "13.2":
                case "13.3":
                case "13.4":
                    return "SQL Server 2016";
                case "14.0":
                case "14.1":
                case "14.2":
                case "14.3":
                case "14.4":
                    return "SQL Server 2017";
                case "15.0":
                case "15.1":
                case "15.2":
                case "15.3":
                case "15.4":
                    return "SQL Server 2019";
                default:
                    // Unlisted keys keep the full original string, so "16.0.1000.6" returns "SQL
                    // Server 16.0.1000.6".
                    return "SQL Server " + version;
            }
        }
    }
}
