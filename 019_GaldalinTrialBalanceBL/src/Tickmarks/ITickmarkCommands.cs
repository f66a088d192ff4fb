/*
 * Insert and update take a whole request model, while delete needs only the id.
 */
namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public interface ITickmarkCommands
    {
        void InsertNewTickmark(TickmarkRequestModel request);

        void DeleteTickmark(int tickmarkId);

        void UpdateTickkmark(TickmarkRequestModel request);
    }
}
