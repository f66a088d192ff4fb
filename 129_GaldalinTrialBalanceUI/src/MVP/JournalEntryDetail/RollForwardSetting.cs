/*
 * Lists how a journal entry is treated at roll forward: left out, carried forward, carried and
 * cleared, or carried and reversed.
 */
namespace Galdalin.TrialBalance.UI.MVP.JournalEntryDetail
{
    public enum RollForwardSetting
    {
        DoNotInclude,
        RollForward,
        RollForwardAndClear,
        RollForwardAndReverse
    }
}
