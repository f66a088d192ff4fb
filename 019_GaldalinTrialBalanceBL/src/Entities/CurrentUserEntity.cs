/*
 * Exposes the current user's staff GUID, document path, shared temp folder and logon details as
 * static properties. Each value has its own static LazyProperty field, which is filled from a
 * query method. Some values are derived from others: SharedTempDir reads DocPath, and
 * IsLogonTerminalServices combines IsLogonLfrShared with LogonSqlComputerName.
 */
using System;
using static System.Environment;
using System.Diagnostics.CodeAnalysis;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Common;
using Galdalin.TrialBalance.BL.Queries;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class CurrentUserEntity : ICurrentUserEntity
    {
        private static readonly LazyProperty<string> _currentUser = new LazyProperty<string>();

        public static string StaffGuid => _currentUser.Get(CurrentUserEntityQueries.GetStaffGuid, String.IsNullOrEmpty, null);

        private static readonly LazyProperty<string> _currentUserDocPath = new LazyProperty<string>();

        public static string DocPath => _currentUserDocPath.Get(CurrentUserEntityQueries.GetDocPath, String.IsNullOrEmpty, null);

        private static readonly LazyProperty<string> _currentUserSharedTempDir = new LazyProperty<string>();

        public static string SharedTempDir => _currentUserSharedTempDir.Get(() =>
        {
            string docPath = DocPath;
            // An empty DocPath falls back to the registry workpapers path. For example, a DocPath
            // of D:\Docs gives D:\Docs\Temp.
            string sharedTempDir = System.IO.Path.Combine(String.IsNullOrEmpty(docPath) ? WmRegistryLocalMachine.WorkpapersPath : docPath, "Temp");

            // Creates the folder if it is missing, so callers get a path that already exists.
            if (!System.IO.Directory.Exists(sharedTempDir))
            {
                System.IO.Directory.CreateDirectory(sharedTempDir);
            }

            return sharedTempDir;
        }, null);

        private static readonly LazyProperty<bool?> _isLogonLfrShared = new LazyProperty<bool?>();

        /// <summary>
        /// A null result from the query is read as not shared.
        /// </summary>
        public static bool IsLogonLfrShared => _isLogonLfrShared.Get(LocalFileRoomEntityQueries.IsShared, value => value.HasValue == false, false) ?? false;

        private static readonly LazyProperty<string> _logonSqlComputerName = new LazyProperty<string>();

        public static string LogonSqlComputerName => _logonSqlComputerName.Get(CurrentUserEntityQueries.GetLogonSqlComputerName, String.IsNullOrEmpty, null);

        private static readonly LazyProperty<string> _logonLFR = new LazyProperty<string>();

        public static string LogonLfrGuid => _logonLFR.Get(CurrentUserEntityQueries.GetLogonLfrGuid, String.IsNullOrEmpty, null);

        public static bool IsLogonTerminalServices
        {
            get
            {
                // A shared local file room never counts as Terminal Services, whatever the SQL
                // host is.
                if (IsLogonLfrShared)
                    return false;

                // The comparison is ordinal and case-sensitive. For example, SQL host SRV1 on
                // machine PC7 gives true, while matching names give false.
                return LogonSqlComputerName != MachineName;
            }
        }
    }
}
