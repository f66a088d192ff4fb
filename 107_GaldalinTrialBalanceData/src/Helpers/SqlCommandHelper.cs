/*
 * Runs a statement that returns no rows on the caller's connection, which must already be open,
 * optionally with a longer command timeout such as ExtendedSqlTimeout (180 seconds).
 */
using System.Data.SqlClient;

namespace Galdalin.TrialBalance.Data.Helpers
{
    public class SqlCommandHelper
    {
        public const int ExtendedSqlTimeout = 180;

        public static void ExecuteNonQuery(string cmdText, SqlConnection sqlConnection)
        {
            ExecuteNonQuery(cmdText, sqlConnection, 0);
        }

        public static void ExecuteNonQuery(string cmdText, SqlConnection sqlConnection, int cmdTimeout)
        {
            // Empty command text is skipped without touching the connection.
            if (cmdText.Length > 0)
            {
                var cmd = sqlConnection.CreateCommand();
                cmd.CommandText = cmdText;
                // A timeout of zero or less keeps the command's default, which is what the
                // two-argument overload asks for.
                if (cmdTimeout > 0)
                {
                    cmd.CommandTimeout = cmdTimeout;
                }
                cmd.ExecuteNonQuery();
            }
        }
    }
}
