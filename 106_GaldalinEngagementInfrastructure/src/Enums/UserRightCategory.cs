/*
 * Holds one user right category, Workpaper, whose value is 4.
 */
namespace Galdalin.Engagement.Infrastructure.Enums
{
    public enum UserRightCategory
    {
        Workpaper = 4
    }
}
