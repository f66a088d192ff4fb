/*
 * Builds a plain-text diagnostic log in the temp folder at AppChecker.log and later moves it into
 * a shared folder. StartLogging creates or truncates the file and writes a timestamp banner and a
 * system profile. AppendLog adds Issues Detected or Issues Resolved sections. PublishLog moves the
 * file to the Exception Logs folder under WmRegistryLocalMachine.CommonPath, named with today's
 * date. Every method catches and discards any exception, so logging problems never reach the
 * caller.
 */
#region Usings
using PostSharp.Aspects;
using System;
using System.IO;
using System.Text;

using Galdalin.CommonLibrary.Adobe;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Enums;
using Galdalin.Engagement.BL.Features.AppChecker.Enums;
using Galdalin.Engagement.Common;
#endregion

namespace Galdalin.Engagement.BL.Features.AppChecker
{
    public class ErrorLogging
    {
        public static void StartLogging()
        {
            try
            {
                // FileMode.Create truncates any earlier log, so each run starts clean, and
                // FileShare.Read lets other processes read the file while it is open. TimeStamp
                // runs before ApplicationVersions, which fixes the order of sections at the top of
                // the file.
                using (var fileStream = new FileStream(Path.Combine(Path.GetTempPath(), "AppChecker.log"), FileMode.Create, System.IO.FileAccess.ReadWrite, FileShare.Read))
                {
                    TimeStamp(fileStream);
                    ApplicationVersions(fileStream);
                }
            }
            catch (Exception ex)
            {
            }
        }

        public static void AppendLog(string errorRepaired, Issue issue)
        {
            try
            {
                // FileMode.Append writes at the end and creates the file if it is missing, so
                // AppendLog also works when StartLogging did not run. Only write access is
                // allowed, which FileMode.Append requires.
                using (var fileStream = new FileStream(Path.Combine(Path.Combine(Path.GetTempPath(), "AppChecker.log")), FileMode.Append, System.IO.FileAccess.Write))
                {
                    // The two checks are independent, and any Issue value other than Detected or
                    // Resolved opens the file but writes nothing.
                    if (issue == Issue.Detected)
                        IssuesDetected(fileStream, errorRepaired);

                    if (issue == Issue.Resolved)
                        IssuesResolved(fileStream, errorRepaired);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private static void TimeStamp(FileStream fileStream)
        {
            try
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("********************************************************************************");
                // DateTime.Now is local time, formatted with the current culture's default format.
                stringBuilder.AppendLine($"Problem detected: {DateTime.Now}");
                stringBuilder.AppendLine("********************************************************************************");
                stringBuilder.AppendLine();

                AddText(fileStream, stringBuilder.ToString());
            }
            catch (Exception ex)
            {
            }
        }

        private static void ApplicationVersions(FileStream fileStream)
        {
            try
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("******************************** System Profile ********************************");
                stringBuilder.AppendLine($"Machine Name:\t{Environment.MachineName}");
                stringBuilder.AppendLine($"OS:\t\t{Environment.OSVersion.VersionString}");
                stringBuilder.AppendLine();

                stringBuilder.AppendLine($"Admin:\t{AdminRegistryLocalMachine.GetAdminVersion}");
                // When the version info is null, the null-conditional produces empty text after
                // the tab. Only the KC line below substitutes "Not Installed".
                stringBuilder.AppendLine($"WM:\t{CommonRegistryLocalMachine.WMVersionInfo?.Product3PartVersionString}");
                stringBuilder.AppendLine($"TB:\t{CommonRegistryLocalMachine.TBVersionInfo?.Product3PartVersionString}");
                stringBuilder.AppendLine($"KC:\t{CommonRegistryLocalMachine.KCVersionInfo?.Product3PartVersionString ?? "Not Installed"}");
                stringBuilder.AppendLine();

                stringBuilder.AppendLine($"Excel:\t{OfficeStatus.GetOfficeApplicationCurrentVersionFormatted(OfficeApplication.Excel)}");
                stringBuilder.AppendLine($"Word:\t{OfficeStatus.GetOfficeApplicationCurrentVersionFormatted(OfficeApplication.Word)}");
                stringBuilder.AppendLine($"Outlook:\t{OfficeStatus.GetOfficeApplicationCurrentVersionFormatted(OfficeApplication.Outlook)}");
                stringBuilder.AppendLine();

                // With only Acrobat installed this gives "Acrobat <version>". With both it gives
                // "Acrobat <version> and Reader <version>". With neither it gives the fixed
                // message. The installed checks are called again for each part rather than cached.
                stringBuilder.AppendLine($"Adobe\t{(!AdobeStatus.IsAcrobatInstalled() && !AdobeStatus.IsReaderInstalled() ? "Neither Adobe Acrobat or Reader is installed." : $"{(AdobeStatus.IsAcrobatInstalled() ? $"Acrobat {AdobeStatus.GetAcrobatVersion()}" : string.Empty)}{((AdobeStatus.IsAcrobatInstalled() && AdobeStatus.IsReaderInstalled()) ? " and " : string.Empty)}{(AdobeStatus.IsReaderInstalled() ? $"Reader {AdobeStatus.GetReaderVersion()}" : string.Empty)}")}");
                stringBuilder.AppendLine();

                AddText(fileStream, stringBuilder.ToString());
            }
            catch (Exception ex)
            {
            }
        }

        private static void IssuesDetected(FileStream fileStream, string issuesDetected)
        {
            try
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("******************************** Issues Detected *******************************");
                stringBuilder.AppendLine($"{issuesDetected}");
                stringBuilder.AppendLine("********************************************************************************");
                stringBuilder.AppendLine();

                AddText(fileStream, stringBuilder.ToString());
            }
            catch (Exception ex)
            {
            }
        }

        private static void IssuesResolved(FileStream fileStream, string issueResolved)
        {
            try
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("******************************** Issues Resolved *******************************");
                // Resolved entries carry their own timestamp after the text. Detected entries rely
                // on the banner written at start.
                stringBuilder.AppendLine($"{issueResolved} : {DateTime.Now}");
                stringBuilder.AppendLine("********************************************************************************");
                stringBuilder.AppendLine();

                AddText(fileStream, stringBuilder.ToString());
            }
            catch (Exception ex)
            {
            }
        }

        private static void AddText(FileStream fs, string value)
        {
            try
            {
                // GetBytes never emits a byte-order mark, even though the constructor flag is set,
                // so each call adds only the encoded text.
                byte[] bytes = new UTF8Encoding(true).GetBytes(value);
                fs.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
            }
        }

        public static void PublishLog()
        {
            try
            {
                if (File.Exists(Path.Combine(Path.GetTempPath(), "AppChecker.log")))
                {
                    // The yyyyMMdd format yields an eight-digit date, so there is one published
                    // log name per calendar day.
                    var logFilePath = Path.Combine(WmRegistryLocalMachine.CommonPath, "Exception Logs", $"AppChecker {DateTime.Today:yyyyMMdd}.log");

                    // File.Move fails when the target exists, so an earlier log from the same day
                    // is deleted first and replaced. After the move the temp log is gone until
                    // StartLogging or AppendLog recreates it.
                    if (File.Exists(logFilePath))
                        File.Delete(logFilePath);

                    File.Move(Path.Combine(Path.GetTempPath(), "AppChecker.log"), logFilePath);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
