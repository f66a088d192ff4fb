/*
 * Appends one tab-separated line per admin action to a text file in the application's admin share,
 * but only on a central data context and only if the file already exists. Each line records the
 * local time, action, result, the staff login found through Context, the machine name, the SQL
 * server and the reason.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.Data.Mappings.Commons;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.IO;

namespace Galdalin.Engagement.BL.Features.AdminLog
{
    public class AdminActivityLog : IActivityLogger
    {
        private readonly string _logFilePath;

        public AdminActivityLog()
        {
            _logFilePath = AdminRegistryLocalMachine.AppPath + "Admin Share\\ADMIN.txt";
        }

        public void Log(StaffGuid loggedInUserStaffGuid, string action, string result, string reason)
        {
            if (!Data.DataContext.SingletonIsCentral) return;
            // The file is never created here, so removing it turns this logging off.
            if (!File.Exists(_logFilePath)) return;

            var currentDate = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt");
            var fullname = GetCurrentLoggedInFullname(loggedInUserStaffGuid);
            var sqlServerAndDatabase = Data.DataContext.SingletonSqlComputerName;

            // The true argument opens the file in append mode.
            using (var streamWriter = new StreamWriter(_logFilePath, true))
            {
                var lineStr = currentDate + "\t" + action + "\t" + result + "\t" + fullname + "\t" + Environment.MachineName + "\t" + sqlServerAndDatabase + "\t" + reason;
                streamWriter.WriteLine(lineStr);
            }
        }

        private string GetCurrentLoggedInFullname(StaffGuid loggedInStaffGuid)
        {
            using (var context = Context.Instance)
            {
                // An unknown staff member gives a null login, which becomes an empty field in the
                // line.
                var login = context.GetStaff(loggedInStaffGuid)?.Login;
                return login;
            }
        }
    }
}
