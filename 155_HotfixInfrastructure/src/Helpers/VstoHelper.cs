/*
 * Deletes the Apps\2.0 folder in the local application data of every profile folder on the
 * machine, mapping the current user's local data path onto each profile name; failures are logged
 * and the loop moves on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Hotfix.Infrastructure.Helpers
{
    public class VstoHelper
    {
        public static void DeleteApp20FolderForAllUsers()
        {
            var allUserNames = GetAllUserNames();
            foreach (var userName in allUserNames)
            {
                string app2Dot0Dir = Path.Combine(GetUserLocalApplicationDataFolder(userName), @"Apps\2.0");
                DeleteDirectorySafely(app2Dot0Dir);
            }
        }

        public static IEnumerable<string> GetAllUserNames()
        {
            // Every directory beside the current user's profile counts, including folders that
            // belong to no account.
            var usersFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            var parentForAllUsersFolder = Directory.GetParent(usersFolder);
            var userDirectories =
                parentForAllUsersFolder.GetDirectories().Select(f => f.Name);

            return userDirectories;
        }

        public static void DeleteDirectorySafely(string dir)
        {
            try
            {
                if (Directory.Exists(dir))
                {
                    // Deletes recursively; an exception is logged and swallowed, so one failing
                    // folder does not stop the others.
                    Directory.Delete(dir, true);
                }
            }
            catch (Exception ex)
            {
                Messages.Logger.WriteException(ex);
            }
        }

        public static string GetUserLocalApplicationDataFolder(string userName)
        {
            // Moves the current local data path onto the named profile folder: C:\Users\me\AppData\Local
            // for "ann" gives C:\Users\ann\AppData\Local.
            var profileDir = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            var localDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (localDir.StartsWith(profileDir, StringComparison.OrdinalIgnoreCase))
            {
                return Path.Combine(Directory.GetParent(profileDir).FullName, userName) +
                    localDir.Substring(profileDir.Length);
            }
            // Fallback when the local data path is not under the profile: every occurrence of the
            // current user name in the path is replaced.
            return localDir.Replace(Environment.UserName, userName);
        }
    }
}
