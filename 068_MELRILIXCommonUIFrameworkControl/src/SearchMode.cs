/*
 * Instant or Delayed search; Instant is 0 and so the default value.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum SearchMode
    {
        Instant,
        Delayed
    }
}
