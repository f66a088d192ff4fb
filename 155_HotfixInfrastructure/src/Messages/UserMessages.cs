/*
 * Holds fixed user-facing texts and builders for messages about the hotfix result and the detected
 * product version. GetLastLineOfMessageBox maps a ResultCode to the closing line of the result
 * dialog. Success and failure lines include the title, NotApplicable gives the fixed text, and the
 * two blocking cases give empty text. The version builders all begin with DetectedVersion's text,
 * for example "Detected version 1.2.3".
 */
using Hotfix.Infrastructure.Hotfix;

namespace Hotfix.Infrastructure.Messages
{
  public class UserMessages
  {
    public const string RunAsAdministrator = @"Must be run as administrator";
    public const string PleaseCloseEngagement = @"Please close Engagement before running the hotfix.";
    public const string EngagementNotInstalled = @"Engagement is not installed. Hotfix cannot be applied.";
    public const string HotfixNotApplicable = @"Hotfix is not applicable to the detected version of Engagement.";

    public static string GetLastLineOfMessageBox(ResultCode resultCode, string title)
    {
      switch (resultCode)
      {
        case ResultCode.Success:
          return SuccessfullyInstalled(title);
        case ResultCode.FailureToInstall:
        // Not running as administrator is reported with the same failure line as a failed install.
        case ResultCode.NotAdminstrator:
          return FailedToInstall(title);
        case ResultCode.NotApplicable:
          return HotfixNotApplicable;
        case ResultCode.EngagementNotInstalled:
        case ResultCode.EngagementOrAdminRunning:
          // These two codes produce no closing line.
          return string.Empty;
      }

      // Any other value also yields an empty line.
      return string.Empty;
    }

    public static string HotfixNotRequired(string versionDetected, string applicableOnlyTo)
    {
      // applicableOnlyTo is appended directly after the period, so any separating space must come
      // from the caller.
      return $"{DetectedVersion(versionDetected)}. Hotfix is not required for this version.{applicableOnlyTo}";
    }

    public static string HotfixWillBeReapplied(string versionDetected)
    {
      return $"{DetectedVersion(versionDetected)}. Hotfix will be re-applied. See the log details for further information.";
    }

    public static string HotfixWillBeApplied(string detectedVersion, string hotfixAppVersion)
    {
      return $"{DetectedVersion(detectedVersion)}. Hotfix will be applied. The new version will be {hotfixAppVersion} which can be seen in the log or Help/About.";
    }

    public static string SuccessfullyInstalled(string title)
    {
      return $"{title} was successfully applied.";
    }

    public static string FailedToInstall(string title)
    {
      return $"{title} failed to install.";
    }

    public static string DetectedVersion(string detectedVersion)
    {
      return $"Detected version {detectedVersion}";
    }
  }
}
