/*
 * Declares a result shape that exposes the integer id of a journal entry detail line.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public interface IJournalEntryDetailIdResult
    {
        int JournalEntryDetailIntId { get; }
    }
}
