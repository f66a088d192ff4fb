/*
 * Exposes the SQL Server machine name for the current session through a lazy property. It uses the
 * logon SQL computer name reported by AutoAppProxy when that is non-empty, and otherwise the
 * machine name held in the local-machine registry.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.Infrastructure;

namespace Galdalin.Engagement.Data
{
    public static class CurrentWmDataSession
    {
        private static readonly LazyProperty<string> _sqlMachineName = new LazyProperty<string>();
        public static string SqlMachineName
        {
            get
            {
                return _sqlMachineName.Get(() =>
                {
                    string logonSqlComputerName = AutoAppProxy.GetLogonSqlComputerName();
                    if (!string.IsNullOrEmpty(logonSqlComputerName))
                    {
                        return logonSqlComputerName;
                    }
                    return WmRegistryLocalMachine.SqlMachineName;
                }, string.IsNullOrEmpty, WmRegistryLocalMachine.SqlMachineName);
            }
        }

    }
}
