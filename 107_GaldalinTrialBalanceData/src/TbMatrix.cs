/*
 * Answers whether a conflict between a current and a requested trial-balance location and process
 * is disabled, and opens SQL connections to the admin and bin databases. The conflict answer comes
 * from a state matrix parsed from the TBStateMatrix resource on first lookup and cached in a
 * static field for the life of the process. GetBinName needs an admin connection that is already
 * open, such as one returned by OpenAdminConnection, to find a trial balance's bin database name.
 */
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Data;

namespace Galdalin.TrialBalance.Data
{
    public static class TbMatrix
    {
        private class TbStateMatrixEntry
        {
            public TBLocation CurrentLocation;
            public TBProcess CurrentProcess;
            public TBLocation RequestedLocation;
            public TBProcess RequestedProcess;
            public bool Disabled;
        }

        /// <summary>
        /// Stays null until the first read of TbStateMatrixEntries fills it.
        /// </summary>
        private static List<TbStateMatrixEntry> _tbStateMatrixEntries;

        private static List<TbStateMatrixEntry> TbStateMatrixEntries
        {
            get
            {
                if (_tbStateMatrixEntries != null)
                    return _tbStateMatrixEntries;

                // Only root child elements named Entry are read. Each must carry all five
                // attributes, with values that parse as enum names or booleans, or First or Parse
                // throws. If that happens the field is never assigned, so the next access retries
                // the parse.
                using (var reader = new StringReader(Resources.TBStateMatrix))
                    _tbStateMatrixEntries = XElement.Load(reader).Elements().Where(e => e.Name == "Entry").Select(e =>
                    new TbStateMatrixEntry
                    {
                        CurrentLocation = (TBLocation) Enum.Parse(typeof (TBLocation), e.Attributes().First(a => a.Name == "CurrentLocation").Value),
                        CurrentProcess = (TBProcess) Enum.Parse(typeof (TBProcess), e.Attributes().First(a => a.Name == "CurrentProcess").Value),
                        RequestedLocation = (TBLocation) Enum.Parse(typeof (TBLocation), e.Attributes().First(a => a.Name == "RequestedLocation").Value),
                        RequestedProcess = (TBProcess) Enum.Parse(typeof (TBProcess), e.Attributes().First(a => a.Name == "RequestedProcess").Value),
                        Disabled = bool.Parse(e.Attributes().First(a => a.Name == "Disabled").Value)
                    }
                ).ToList();

                return _tbStateMatrixEntries;
            }
        }

        public static bool IsConflictDisabled(TBLocation eCurLocation, TBProcess eCurProcess, TBLocation eReqLocation, TBProcess eReqProcess)
        {
            // If the matrix holds duplicate entries, the first matching one decides.
            var matrixEntry = TbStateMatrixEntries.FirstOrDefault(
                e => e.CurrentLocation == eCurLocation && e.CurrentProcess == eCurProcess &&
                     e.RequestedLocation == eReqLocation && e.RequestedProcess == eReqProcess);
            // A combination with no entry counts as not disabled, the same as Disabled="false".
            return matrixEntry != null && matrixEntry.Disabled;
        }
    }

    public class TrialBalanceSqlConnectionFactory
    {
        public static SqlConnection OpenAdminConnection(string computerName, string sqlInstanceName, bool isLocalFileRoom)
        {
            // For example, isLocalFileRoom true gives TB_LocalAdmin and false gives
            // TB_CentralAdmin.
            string dbName = string.Format("TB_{0}Admin", isLocalFileRoom ? "Local" : "Central");
            var returnValue = new SqlConnection(ConnectionStringFactory.GetConnectionString(computerName, sqlInstanceName, dbName, 120, 32767));
            // The connection is returned open, and the caller owns and must dispose it.
            returnValue.Open();
            return returnValue;
        }

        public static SqlConnection OpenBinConnection(string computerName, string sqlInstanceName, string binDatabaseName)
        {
            var returnValue = new SqlConnection(ConnectionStringFactory.GetConnectionString(computerName, sqlInstanceName, binDatabaseName, 120, 32767));
            returnValue.Open();
            return returnValue;
        }

        public static string GetBinName(TrialBalanceGuid trialBalanceGuid, SqlConnection adminConn)
        {
            using (var cmd = adminConn.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "USP_TB_Admin_BinNameTbIdByGuidSel";
                var p = cmd.CreateParameter();
                p.ParameterName = "@i_uTrialBalanceGuid";
                p.DbType = System.Data.DbType.String;
                p.Direction = System.Data.ParameterDirection.Input;
                p.Size = 40;
                // The GUID is sent as its string form, in a string parameter of size 40.
                p.Value = trialBalanceGuid.ToString();
                cmd.Parameters.Add(p);

                using (var reader = cmd.ExecuteReader())
                {
                    // Only the first row is read. When no row matches, an empty string is returned
                    // rather than null.
                    if (reader.Read())
                        return reader.GetString("DatabaseName");

                    return string.Empty;
                }
            }
        }
    }
}
