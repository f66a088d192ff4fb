/*
 * Opens an sa connection to the PROFXENGAGEMENT instance on the given server and database, then
 * runs the class's Query text as a single command with a ten-minute timeout.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;

namespace GaldalinEngInstall_cs.CustomActionsFolder {
    internal partial class SsdtQuery
    {
        internal static void CompileAndCacheLargeSSDTQuery(string sqlserver,string database)
        {
            Trace.WriteLine("CompileAndCacheLargeSSDTQuery(" + sqlserver + "," + database + ")");
            // Failures in opening or executing are written to Trace and not rethrown, so the
            // caller gets no signal.
            try {
                SqlConnection conn=new SqlConnection("Data Source="+sqlserver+"\\PROFXENGAGEMENT;Initial Catalog="+database+";User Id=sa;Password=<sa-password>;");
                conn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandTimeout = 600; // 10 minutes.
                cmd.CommandType = System.Data.CommandType.Text;

                cmd.CommandText = Query;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e) {
                Trace.WriteLine("error starting process: "+e.Message);
            }

        }
    }
}
