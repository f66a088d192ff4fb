using System.Data.SqlClient;

namespace DeletePPBalances
{
    static class Helpers
    {
        /// <summary>
        /// The product's SQL instance on RemoteDbServer.InstanceName, this machine while that is empty. The queries
        /// name their databases themselves; LocalAdmin is the default.
        /// </summary>
        public static string ConnectionString()
        {
            var server = RemoteDbServer.InstanceName == "" ? "(local)" : RemoteDbServer.InstanceName;
            return new SqlConnectionStringBuilder
            {
                DataSource = server + @"\PROFXENGAGEMENT",
                InitialCatalog = "LocalAdmin",
                IntegratedSecurity = true
            }.ConnectionString;
        }
    }
}
