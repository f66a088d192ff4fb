/*
 * Lists the scheduled task kinds; license update is 11, not 2.
 */
namespace Galdalin.Engagement.BL.Features.TaskScheduler.Enums
{
    public enum ScheduledTaskType
    {
        CentralBinMaintenance = 0,
        LocalBinMaintenance = 1,
        LicenseUpdate = 11
    }
}
