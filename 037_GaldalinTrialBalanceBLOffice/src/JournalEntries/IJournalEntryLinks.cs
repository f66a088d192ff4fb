/*
 * Builds positive or negative variants of a base link string, and evaluates a link within a
 * binder, possibly to null.
 */
namespace Galdalin.TrialBalance.BL.Office.JournalEntries
{
    using Galdalin.TrialBalance.BL.Entities;

    public interface IJournalEntryLinks
    {
        string BuildPositiveLink(string baseLink);

        string BuildNegativeLink(string baseLink);

        decimal? EvaluateLink(IBinderEntity binder, string link);
    }
}
