/*
 * Maps a SQL Server version string to a product name by its first two dot-separated parts, so
 * "11.0.7001.0" gives "SQL Server 2012".
 */
using System;

namespace ApplicationChecker.LookupTables
{
    public static class SqlVersionTable
    {
        public static string SqlName(string version)
        {
            // Null, empty or blank input is reported as no install rather than looked up.
            if (string.IsNullOrWhiteSpace(version))
                return "Not installed";

            var numParts = version.Split('.');
            // The key joins the first two parts as text, so the input needs at least one dot, and
            // a minor part "5" does not match the "50" cases below.
            switch (numParts[0] + "." + numParts[1])
            {
                case "7.0": return "SQL Server 7.0";
                case "8.0": return "SQL Server 2000";
                case "9.0": return "SQL Server 2005";
                case "10.0":
                case "10.1":
                case "10.2":
                case "10.3":
                case "10.4":
                    return "SQL Server 2008";
                // This release is matched only by the two-digit minor numbers 50 to 54.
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
                // Unlisted versions keep the whole input, e.g. "15.0.2000.5" gives "SQL Server
                // 15.0.2000.5".
                default:
                    return "SQL Server " + version;
            }
        }
    }
}
