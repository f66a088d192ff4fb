/*
 * Declares a sink for sync status: progress percent, time remaining, status code, description,
 * binder guid as a string, central file room name, and offline and conversion flags, all
 * read-write, plus UpdateStatus.
 */
namespace Galdalin.Engagement.BL.Features.Sync
{
    public interface IStatusSink
    {
        int PercentComplete { get; set; }
        int TimeRemaining { get; set; }
        int Status { get; set; }
        string Description { get; set; }
        string BinderGuid { get; set; }
        string CentralFileRoomName { get; set; }
        bool Offline { get; set; }
        bool ConversionNeeded { get; set; }
        void UpdateStatus();
    }
}
