/*
 * Finds every embedded .sql resource under the patches' Resources namespace and runs each one that
 * DatabasePatch accepts for the target version. Each database an accepted patch names is kept only
 * if the installer property for that family says it is installed. Bin patches then fan out to
 * every bin database recorded in the matching admin database; other patches run against the named
 * database. Scripts are split on GO lines into batches run over an sa connection to the local
 * PROFXENGAGEMENT instance. ApplyPatches stores the Session statically; without it, logging is
 * skipped and the installed checks return false.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;

using Microsoft.Deployment.WindowsInstaller;

namespace GaldalinEngInstall_cs.CustomActionsFolder.DatabasePatches
{
    public class DatabasePatchEngine
    {
        /// <summary>
        /// Resource-name prefix, used both to filter resources and to cut the short name of each
        /// patch.
        /// </summary>
        private static readonly string Location = typeof(DatabasePatch).Namespace + ".Resources.";

        private static Session Session { get; set; }

        public static void ApplyPatches(Session session,string targetVersion)
        {
            Session = session;
            // Patches run in the order GetManifestResourceNames returns them; an exception while
            // applying one leaves the ForEach and stops the remaining patches.
            GetSQLScriptsFromResources(Location).ForEach(s =>
            {
                LogToSession("Loading patch: " + s.Substring(Location.Length));
                // Get the patch name from the resource name and validate it.
                DatabasePatch patch = new DatabasePatch(s,Location);
                
                LogToSession(("Validating the patch..."));
                if (patch.IsValidAndApplicable(session,targetVersion))
                {
                    LogToSession($" Patch is valid and applicable to version: {targetVersion}");
                    ApplySinglePatch(patch);
                }
            });
        }

        private static List<string> GetSQLScriptsFromResources(string resourceFileLocation)
        {
            // Load all the SQL files from the manifest.
            return Assembly
                   .GetExecutingAssembly()
                   .GetManifestResourceNames()
                   .Where(a => a.StartsWith(resourceFileLocation) && a.EndsWith(".sql"))
                   .ToList();
        }

        private static void ApplySinglePatch(DatabasePatch patch)
        {
            LogToSession("Applying Patch: " + patch.ShortName);
            patch.ApplyToDatabases.ForEach(d =>
            {
                // Databases whose family is not installed are skipped silently.
                if (!IsApplicableToDatabase(d)) return;

                ApplySinglePatch(patch, d);
            });
        }

        private static bool IsApplicableToDatabase(string database)
        {
            // KC always applies; other names need LOCAL with Local_DB equal to "1", or CENTRAL
            // with Admin_DB equal to "1", so a name with neither word never applies.
            if (database.ToUpper() != "KC")
            {
                if (database.ToUpper().Contains("LOCAL") && AreLocalDatabasesInstalled())
                    return true;
                return database.ToUpper().Contains("CENTRAL") && AreCentralDatabasesInstalled();
            }

            return true;
        }

        private static bool AreLocalDatabasesInstalled()
        {
            return Session?["Local_DB"] == "1";
        }

        private static bool AreCentralDatabasesInstalled()
        {
            return Session?["Admin_DB"] == "1";
        }

        private static void ApplySinglePatch(DatabasePatch patch, string database)
        {
            LogToSession("ApplySinglePatch(" + patch.ShortName + ", [" + database + "])");
            if (patch.IsBinDatabase)
            {
                // E.g. TB_LOCALBIN maps to TB_LOCALADMIN, whose bin table lists the databases to
                // patch.
                var adminDB = AdminDatabase(database);
                UpgradeBinDBs(adminDB, patch);
                return;
            }
            UpgradeSingleDatabase(database, patch);
        }

        private static string AdminDatabase(string binDatabase)
        {
            return binDatabase.ToUpper().Replace("BIN", "ADMIN");
        }

        public static void UpgradeBinDBs(string adminDatabase, 
                                               DatabasePatch patch)
        {
            LogToSession("UpgradeBinDBs("+adminDatabase+")");

            // Both upgrade paths get the sa password from PasswordManager and connect to the
            // PROFXENGAGEMENT instance on this machine.
            string password = PasswordManager.GetSAPassword();
            string connectionString = "Server=(local)\\PROFXENGAGEMENT;" +
                                      $"Database={adminDatabase};User Id=sa;Password={password}";  

            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand())
            {
                conn.Open();
                command.Connection = conn;
                // The unprefixed CENTRALADMIN and LOCALADMIN keep names in BinDBName, the prefixed
                // ones in DatabaseName; the join to sys.databases keeps only databases that exist
                // on the server.
                if (adminDatabase.ToUpper()=="CENTRALADMIN" || adminDatabase.ToUpper()=="LOCALADMIN")
                    command.CommandText =
                    @"
                    SELECT BinDBName 
                      FROM bin 
                     INNER JOIN sys.databases d 
                        ON (bin.BinDBName = d.name)";
                else 
                    command.CommandText =
                       @"
                    SELECT DatabaseName 
                      FROM bin 
                     INNER JOIN sys.databases d 
                        ON (bin.DatabaseName = d.name)";

                // Each listed database is patched on its own new connection while this reader and
                // connection stay open.
                using (SqlDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        UpgradeSingleDatabase(reader.GetValue(0).ToString(), patch);
            }
        }
        
        public static void UpgradeSingleDatabase(string databaseName, DatabasePatch patch)
        {
            List<string> batches = GetSqlBatches(patch.SqlScript);

            string password = PasswordManager.GetSAPassword();
            string connectionString = "Server=(local)\\PROFXENGAGEMENT;" +
                                      $"DataBase={databaseName};User Id=sa;Password={password}";  

            using (SqlConnection conn = new SqlConnection(connectionString))
            {                
                conn.Open();

                // Batches run in script order on one connection with no transaction, so a failing
                // batch throws and leaves the earlier batches applied.
                foreach (string batch in batches)
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.Connection = conn;
                        // Add a check not to run empty queries
                        if (string.IsNullOrWhiteSpace(batch)) continue;
                        command.CommandText = batch;
                        command.ExecuteNonQuery();
                    }
            }
        }

        

        private static void LogToSession(string message)
        {
            Session?.Log(message);
        }

        private static List<string> GetSqlBatches(string sqlScript)
        {
            List<string> batches = new List<string>();

            // Holds the text of the batch being built, not a pattern.
            string regex = "";
            StringReader reader = new StringReader(sqlScript);
            string line    = reader.ReadLine();
            while (line != null)
            {
                // Each GO line closes a batch. Lines after the final GO, or a script with no GO,
                // form the last batch.
                if (line.Trim().ToUpper() == "GO")
                {
                    batches.Add(regex);
                    regex = "";
                }
                else
                    regex = regex + line + "\r\n";

                line = reader.ReadLine();
            }

            // Example: "A", "GO", "B" yields "A\r\n" and "B\r\n"; a script ending in GO leaves an
            // empty last batch, which UpgradeSingleDatabase skips.
            batches.Add(regex);
            return batches;
        }
    }
}
