/*
 * Builds file URIs for the main and admin help pages from install paths read through
 * registry-backed classes, and opens a help topic by writing a temporary HTML page that redirects
 * to the help file with a cshid fragment. GetHelpTopic writes that page, then opens it through the
 * shell and, on a background task, deletes it ten seconds later. Failures while creating,
 * launching or deleting the page are swallowed, so callers never see an exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Galdalin.Engagement.Common;

namespace Galdalin.CommonLibrary.HTML5Help
{
    public partial class Html5Help
    {
        private const string EeMain = "eemain.htm";
        private const string EeAdmin = "eeadmin.htm";

        public static string GetMainHelpPath
        {
            get
            {
                // Uri turns the local path into a file URI string, the form the bootstrapper page
                // later embeds in its redirect.
                return new Uri(Path.Combine(WmRegistryLocalMachine.ApplicationPath, "Help", EeMain)).ToString();
            }
        }

        public static string GetAdminHelpPath
        {
            get
            {
                return new Uri(Path.Combine(AdminRegistryLocalMachine.AppPath, "Help", EeAdmin)).ToString();
            }
        }

        public static void GetHelpTopic(string helpFilePath, int helpTopicId)
        {
            // This is null if the page could not be written; the launch then fails inside its own
            // try and nothing opens.
            var tempFileName = CreateHelpBootstrapperFile(helpFilePath, helpTopicId);
            LaunchHelpBootstrapper(tempFileName);
        }

        private static void LaunchHelpBootstrapper(string helpBootstrapperPath)
        {
            try
            {
                // UseShellExecute lets Windows open the .htm with its associated program instead
                // of running it as an executable.
                Process proc = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        FileName = helpBootstrapperPath,
                        Arguments = string.Empty,
                        UseShellExecute = true,
                        RedirectStandardOutput = false,
                        CreateNoWindow = false
                    }
                };

                proc.Start();

                // Deletion runs off the caller's thread so GetHelpTopic returns right after the
                // process starts.
                Task.Run(() =>
                {
                    DeleteBootstrapperFile(helpBootstrapperPath);
                });
            }
            catch { }
        }

        private static async void DeleteBootstrapperFile(string tempFileName)
        {
            try
            {
                // The delay gives the opened page time to load before its file disappears; as
                // async void, no caller observes completion or errors.
                await Task.Delay(10000);
                File.Delete(tempFileName);
            }
            catch { }
        }

        /// <summary>
        /// Creates an temporary bootstrapper file that helps with helpfile indexing, launching and focusing correct help topic
        /// </summary>
        private static string CreateHelpBootstrapperFile(string helpFilePath, int helpTopicId)
        {
            try
            {
                if (!Directory.Exists(Path.Combine(Path.GetTempPath(), "HelpBootstrappers")))
                {
                    Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "HelpBootstrappers"));
                }

                // A fresh GUID name keeps concurrent requests from writing to the same page.
                string tempFileName = Path.Combine(Path.GetTempPath(), "HelpBootstrappers", $"{Guid.NewGuid()}.htm");
                using (StreamWriter writer = new StreamWriter(tempFileName))
                {
                    // helpFilePath is inserted unescaped into a single-quoted script string, so
                    // the path must contain no single quote.
                    var tempFileContents = $@"
<!doctype html>
<html lang='en'>
<head>
<meta charset='utf-8'>
<title>Help Bootstrapper</title>
<meta name='description' content='Help Bootstrapper'>
<meta name='author' content='AlexK'>
</head>
<body onload = ""window.location.replace('{helpFilePath}#cshid={helpTopicId}');"">
</body>
</html>";
                    writer.WriteLine(tempFileContents);
                }

                return tempFileName;
            }
            catch { }

            return null;
        }
    }
}
