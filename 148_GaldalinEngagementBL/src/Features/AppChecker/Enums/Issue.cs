/*
 * Issue states start at 1, which leaves 0 without a name.
 */
namespace Galdalin.Engagement.BL.Features.AppChecker.Enums
{
    public enum Issue
    {
        Detected = 1,
        Resolved = 2
    }
}
