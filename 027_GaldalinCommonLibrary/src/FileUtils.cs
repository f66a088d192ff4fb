/*
 * Copies a file onto a target path and resets a file's access rules to inherit from its parent
 * folder. Both methods pass every failure up to the caller unchanged.
 */
using System;
using System.IO;
using System.IO.Compression;

using Galdalin.LoggingAspects;

namespace Galdalin.CommonLibrary
{
    public class FileUtils
    {
        [LogTrace]
        public static void CopyFileSafely(string sourceFilePath, string targetFilePath)
        {
            try
            {
                if (File.Exists(targetFilePath) == false)
                {
                    File.Copy(sourceFilePath, targetFilePath);
                }
                else
                {
                    // An existing target is overwritten only inside a ScopedFileInfo scope on that
                    // path, and the scope is disposed even when the copy throws.
                    using (new ScopedFileInfo(targetFilePath, true, false))
                    {
                        File.Copy(sourceFilePath, targetFilePath, true);
                    }
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static void ResetFileSecurityToInherit(string fileName)
        {
            try
            {
                // The edited rules take effect only once the descriptor is written back with
                // SetAccessControl.
                System.Security.AccessControl.FileSecurity security = File.GetAccessControl(fileName);

                //Reset security
                security.SetAccessRuleProtection(false, true);

                //Apply changes to file
                File.SetAccessControl(fileName, security);
            }
            catch (Exception ex)
            {
                throw;
            }

        }
    }
}
