/*
 * Builds SQL Server connection strings for a named instance on a given computer. One form uses a
 * fixed login with a password looked up per computer; the other uses Windows integrated security.
 * The Wm variants read the computer and instance names from the shared data context and pass them
 * to the explicit builders.
 */
using System.Text;
using System.Data.SqlClient;
using Galdalin.CommonLibrary;

using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Data
{
    public class ConnectionStringFactory
    {
        public static string GetWmConnectionString(string databaseName)
        {
            using (ISqlDataContext context = DataContext.Instance)
            {
                return GetConnectionString(context.SqlComputerName, context.SqlInstanceName, databaseName);
            }
        }
        /// <summary>
        /// Uses the fixed instance name PROFXENGAGEMENT. For example, computer "srv" and database
        /// "db" give Data Source=srv\PROFXENGAGEMENT;Initial Catalog=db; followed by the login, the
        /// password and Packet Size=32767;.
        /// </summary>
        public static string GetConnectionString(string computerName, string databaseName, int timeout = 0, short packetSize = 32767)
        {
            return GetConnectionString(computerName, "PROFXENGAGEMENT", databaseName, timeout, packetSize);
        }
        public static string GetConnectionString(string computerName, string sqlInstanceName, string databaseName, int timeout = 0, short packetSize = 32767)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("Data Source={0}\\{1};", computerName, sqlInstanceName);
            stringBuilder.AppendFormat("Initial Catalog={0};", databaseName);
            stringBuilder.AppendFormat($"User Id=se;");
            // The password is looked up by computer name, so connections to different servers can
            // carry different passwords.
            var password = DBPasswordManager.GetPassword(computerName);
            stringBuilder.AppendFormat("Password={0};", password);
            // A timeout of zero or less adds no Connection Timeout key, which leaves the SqlClient
            // default in effect.
            if (timeout > 0)
            {
                stringBuilder.AppendFormat("Connection Timeout={0};", timeout);
            }
            stringBuilder.AppendFormat("Packet Size={0};", packetSize);

            return stringBuilder.ToString();
        }

        public static string GetTrustedtWmConnectionString(string databaseName)
        {
            using (ISqlDataContext context = DataContext.Instance)
            {
                return GetTrustedConnectionString(context.SqlComputerName, context.SqlInstanceName, databaseName);
            }
        }
        public static string GetTrustedConnectionString(string computerName, string sqlInstanceName, string databaseName, int timeout = 0, short packetSize = 32767)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("Data Source={0}\\{1};", computerName, sqlInstanceName);
            stringBuilder.AppendFormat("Initial Catalog={0};", databaseName);
            // The interpolation renders true as True, so this appends Integrated Security=True;
            // and no user or password is added.
            stringBuilder.AppendFormat($"Integrated Security={true};");
            if (timeout > 0)
            {
                stringBuilder.AppendFormat("Connection Timeout={0};", timeout);
            }
            stringBuilder.AppendFormat("Packet Size={0};", packetSize);
            return stringBuilder.ToString();
        }
    }
}
