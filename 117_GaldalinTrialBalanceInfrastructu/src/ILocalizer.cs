/*
 * Supplies localized message text by id, plus a Canada flag.
 */
namespace Galdalin.TrialBalance.Infrastructure
{
    public interface ILocalizer
    {
        bool IsCanada { get; }

        string GetMessage(MessageId messageId);
    }
}
