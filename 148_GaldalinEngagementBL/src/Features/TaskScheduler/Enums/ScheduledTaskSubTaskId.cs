/*
 * Numbers the maintenance and license sub-tasks; the explicit values skip 3 and 6 to 10.
 */
namespace Galdalin.Engagement.BL.Features.TaskScheduler.Enums
{
    public enum ScheduledTaskSubTaskId
    {
        CheckBinDatabaseSpaceUsage = 1,
        UpdateBinDatabaseStatistics = 2,
        CheckLatestDatabaseBackupStatus = 4,
        CheckAdminAndKcDatabaseSpaceUsage = 5,
        DownloadAndUpdateLicense = 11
    }
}
