/*
 * Workpaper rights valued as single bits: 2^20 Freeze, 2^21 Unfreeze.
 */
namespace Galdalin.Engagement.Infrastructure.Enums
{
    public enum UserRightWorkpaper
    {
        Freeze = 1048576,       
        Unfreeze = 2097152,
    }
}
